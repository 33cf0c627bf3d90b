using System.Collections.Generic;

namespace Rycommon.LocalData
{
    /// <summary>
    /// 本地数据表的一行：由表的 txt 文件（一行一条记录，字段以 '=' 分隔）创建，可深拷贝
    /// </summary>
    public interface IRyDeepCopyLocalData<T>
    {
        string ExcelFilePath { get; set; }

        /// <summary>
        /// txt 文件的 Resources 路径
        /// </summary>
        string TxtFilePath { get; }

        T CreateEntity(List<string> row);

        /// <summary>
        /// 读取整张表
        /// </summary>
        List<T> Init(string txtFilePath = null);

        string ToTxt();

        T DeepCopy();
    }

    /// <summary>
    /// 配置表：txt 文件一行一项，"类型_名称=值"
    /// </summary>
    public interface IRyConfig<T>
    {
        string ExcelFilePath { get; set; }

        string TxtFilePath { get; }

        T CreateConfigEntity(List<List<string>> row);
    }

    /// <summary>
    /// 可写回 txt 的配置
    /// </summary>
    public interface IRyToTxt
    {
        List<string> ToTxt();
    }
}
