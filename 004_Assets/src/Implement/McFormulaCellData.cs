/*
 * Holds one formula list entry: a local table row from the first constructor, or a downloaded
 * formula from the second. The constructor leaves the other source null, and the thumbnail path is
 * recorded only when one is given.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;

namespace Implement
{
    public class McFormulaCellData
    {
        /// <summary>
        /// Set only by the downloaded-formula constructor; for table entries it stays 0.
        /// </summary>
        public int ExtraID { get; private set; }
        public LD_McFormulasTable Table;
        /// <summary>
        /// 网络下载的公式
        /// </summary>
        public CustomFormula Extra;
        public bool isNeedExtraLittleIMG;
        public string ExtraLittleTexturePath = string.Empty;
        public McFormulaCellData(LD_McFormulasTable table)
        {
            Table = table;
            Extra = null;
        }
        public McFormulaCellData(Dto_ExtraClassicFormula formula)
        {
            Extra = new CustomFormula(formula);
            // An empty or null TexturePath leaves isNeedExtraLittleIMG false, so no thumbnail
            // download happens.
            if (!Rycommon.RyCommonExtend.IsNullOrEmpty(formula.TexturePath))
            {
                isNeedExtraLittleIMG = true;
                ExtraLittleTexturePath = formula.TexturePath;
            }
            ExtraID = formula.Id;
            Table = null;
        }
    }
}
