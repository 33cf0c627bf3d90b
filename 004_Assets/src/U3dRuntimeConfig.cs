/*
 * Holds the runtime settings that come from one spreadsheet table and writes them back out as text
 * lines. CreateConfigEntity reads row i, column 1, of the parsed table into the i-th field,
 * converting ints, floats, bools and comma-separated lists, and ToTxt emits one "type_Name=value"
 * line per field in that same order. The two file paths are static, so every instance shares them,
 * including the object CreateConfigEntity returns. Adding or moving a setting means changing the
 * row index in CreateConfigEntity and the line position in ToTxt together, or later rows land on
 * the wrong fields.
 */
using System.Collections.Generic;
using System.Linq;
using Rycommon;
using Rycommon.LocalData;


/// <summary>
/// Static members are not part of an instance's serialized data, so only the public instance fields
/// below travel with a serialized object.
/// </summary>
[System.Serializable]
public class U3dRuntimeConfig : IRyConfig<U3dRuntimeConfig>, IRyToTxt
{
	// Excle文件路径
	private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/thirdcode/Ryeditor/BaseExcelTable/ConfigTable/U3dRuntimeConfig.xlsx";
	// txt文件目录位置
	private static string _txtFilePath = "LocalData/Txt/";

	// 服务器地址
	public string ServerUrl;  
	// assetbundle目录配置 view类型资源目录
	public string AssetBundleViewPath;  
	// assetbundle目录配置 音乐类型资源目录
	public string AssetBundleMusicPath; 
	// assetbundle目录配置 音效类型资源目录
	public string AssetBundleSoundEffectPath; 
	// assetbundle目录配置 场景类型资源目录
	public string AssetBundleScenePath; 
	// assetbundle目录配置 特效类型资源目录
	public string AssetBundleEffectsPath; 
	// assetbundle目录配置 视频类型资源目录
	public string AssetBundleVideoPath;

	// Resource目录配置 view类型资源目录
	public string ResourcesViewPath;  
	// Resource目录配置 音乐类型资源目录
	public string ResourcesMusicPath;  
	// Resource目录配置 音效类型资源目录
	public string ResourcesSoundEffectPath;  
	// Resource目录配置 场景类型资源目录
	public string ResourcesScenePath;  
	// Resource目录配置 特效类型资源目录
	public string ResourcesEffectsPath;  
	// Resource目录配置 视频类型资源目录
	public string ResourcesVideoPath;
	
	// Sandbox目录配置 view类型资源目录
	public string SandboxViewPath;  
	// Sandbox目录配置 音乐类型资源目录
	public string SandboxMusicPath;  
	// Sandbox目录配置 音效类型资源目录
	public string SandboxSoundEffectPath;  
	// Sandbox目录配置 场景类型资源目录
	public string SandboxScenePath;  
	// Sandbox目录配置 特效类型资源目录
	public string SandboxEffectsPath; 
	// Sandbox目录配置 视频类型资源目录
	public string SandboxVideoPath;

	// 游戏名称
	public string AppName; 
	// 客户端请求服务器传入的邮箱 不可为空字段 必须3个字
	public List<string> ClientMails; 
	// 最近一次登录用户姓名
	public string LastUserName; 
	// 最近一次登录用户密码
	public string LastPassword; 
	// 版本编号
	public string VersionId; 
	// 服务器类型 正式服，局域网服，本地服
	public int ServerType; 
	// 分辨率类型
	public int ResolutionType; 
	// 最近一个Il8n的版本号
	public int LastIl8nVersion; 
	// 音乐音量
	public float MusicVolume; 
	// 音效音量
	public float SoundEffectVolume; 
	// 是否无异常退出
	public bool IsNormalExit; 
	// 上次最新使用中的token
	public string LastTempToken;
	// 登录界面的视图id
	public string MainVIewId;
	// 第一个加载界面的视图id
	public string FirstViewId;
	// 启动动画视频资源路径
	public string StartVideoPath;

	// 运行时Monobehaviour的父类 实现类名称
	public string RuntimeFrameClassName;
	// excle中Se表的名字
	public string SeTxtName;
	// excle中Il8n表的名字
	public string Il8nTxtName;
	// 运行时加载的模块
	public List<string> RuntimeModules;
	// 服务端的入口地址
	public string ServerEntryFile;
	// 服务器调试模式下的版本服务器地址
	public string VersionServer;
	// 服务器调试模式下的内网服务器地址
	public string IntranetServer;
	// 服务器调试模式下的外网服务器地址
	public string InternetServer;
	// 服务器调试模式下的本地服务器地址
	public string LocalServer;
	// 不使用的服
	public string OrayServer;
	// 调试模式下是否是离线调试
	public bool IsOffLineTest;
	// 启动器日志显示
	public bool IsLauncherLog;
	// 游戏调试信息显示
	public bool IsDebugAble;
	// 是否开启启动视频的播放
	public bool IsPlayStartVideo;
	// 启动器对Lua模块的加载
	public bool IsLauncherLua;
	// 输出日志到屏幕上
	public bool IsPutLogToScreen;
	// 启动器启动Lua的Socket连接
	public bool IsLauncherSocket;
	// Lua中所有资源文件加载开关
	public bool IsResourceLoad;
	// 日志可以输出的最大长度
	public int LogMax;
	// 最后一次登录类型记录
	public string LastLoginType;
	// 最后一次第三方登录的授权Token
	public string LastThridToken;
	
	
	// 提供Excle文件路径
	public string ExcelFilePath {
		// Reads the static path, so every instance reports the same value.
		get {
			return localDataExcelFilePath;
		}
		// Assigning through any instance changes the static field, so the new path applies to all
		// instances at once, including ones created later.
		set {
			localDataExcelFilePath = value;
		}
	}
	// 提供Txt文件路径
	public string TxtFilePath {
		// Read-only and relative; with no setter, the text folder changes only through the static
		// field's initial value.
		get {
			return _txtFilePath;
		}
	}
	// 根据解析出来的数据创建自身
	public U3dRuntimeConfig CreateConfigEntity(List<List<string>> row)
	{
		// A fresh object is built and returned; the instance this is called on only serves as a
		// factory and keeps its own field values.
		var item = new U3dRuntimeConfig();
		// Only column 1 of each row is read. The table must have at least 55 rows (indices 0 to
		// 54) and each row at least two cells, or the list indexer throws
		// ArgumentOutOfRangeException.
		item.ServerUrl 							= row[0][1];  
		item.AssetBundleViewPath 				= row[1][1];  
		item.AssetBundleMusicPath 				= row[2][1]; 
		item.AssetBundleSoundEffectPath 		= row[3][1]; 
		item.AssetBundleScenePath 				= row[4][1]; 
		item.AssetBundleEffectsPath 			= row[5][1]; 
		item.AssetBundleVideoPath 				= row[6][1]; 
		item.ResourcesViewPath 					= row[7][1]; 
		item.ResourcesMusicPath 				= row[8][1]; 
		item.ResourcesSoundEffectPath 			= row[9][1]; 
		item.ResourcesScenePath 				= row[10][1]; 
		item.ResourcesEffectsPath 				= row[11][1]; 
		item.ResourcesVideoPath 				= row[12][1]; 
		item.SandboxViewPath 					= row[13][1]; 
		item.SandboxMusicPath 					= row[14][1]; 
		item.SandboxSoundEffectPath 			= row[15][1]; 
		item.SandboxScenePath 					= row[16][1]; 
		item.SandboxEffectsPath 				= row[17][1]; 
		item.SandboxVideoPath 					= row[18][1]; 
		item.AppName 							= row[19][1]; 
		// Split keeps empty parts and spaces: "a,b" gives ["a","b"], "a, b" gives ["a"," b"], and
		// an empty cell gives a one-item list holding an empty string.
		item.ClientMails 						= row[20][1].Split(',').ToList(); 
		item.LastUserName 						= row[21][1]; 
		item.LastPassword 						= row[22][1]; 
		item.VersionId 							= row[23][1]; 
		// Convert.ToInt32 turns a null cell into 0 and throws FormatException on text that is not
		// an integer, such as "1.5".
		item.ServerType 						= System.Convert.ToInt32(row[24][1]); 
		item.ResolutionType 					= System.Convert.ToInt32(row[25][1]); 
		item.LastIl8nVersion 					= System.Convert.ToInt32(row[26][1]); 
		// float.Parse uses the current culture, and ToTxt formats floats with that same culture,
		// so a write-then-read round trip stays consistent on one machine.
		item.MusicVolume 						= float.Parse(row[27][1]); 
		item.SoundEffectVolume 					= float.Parse(row[28][1]); 
		// Convert.ToBoolean accepts "True" or "False" in any case and with surrounding spaces,
		// returns false for null, and throws FormatException for text such as "1" or "yes".
		item.IsNormalExit 						= System.Convert.ToBoolean(row[29][1]); 
		item.LastTempToken 						= row[30][1];
		item.MainVIewId 						= row[31][1];
		item.FirstViewId 						= row[32][1];
		item.StartVideoPath 					= row[33][1];
		item.RuntimeFrameClassName 				= row[34][1];
		item.SeTxtName							= row[35][1];
		item.Il8nTxtName						= row[36][1];
		// Same comma split as ClientMails, so "ModA,ModB" yields two module names in that order.
		item.RuntimeModules						= row[37][1].Split(',').ToList();
		item.ServerEntryFile					= row[38][1];
		item.VersionServer						= row[39][1];
		item.IntranetServer						= row[40][1];
		item.InternetServer						= row[41][1];
		item.LocalServer						= row[42][1];
		item.OrayServer							= row[43][1];
		// Rows 44 to 51 are all flags and follow the same Convert.ToBoolean rules as row 29.
		item.IsOffLineTest						= System.Convert.ToBoolean(row[44][1]);
		item.IsLauncherLog						= System.Convert.ToBoolean(row[45][1]);
		item.IsDebugAble						= System.Convert.ToBoolean(row[46][1]);
		item.IsPlayStartVideo					= System.Convert.ToBoolean(row[47][1]);
		item.IsLauncherLua						= System.Convert.ToBoolean(row[48][1]);
		item.IsPutLogToScreen					= System.Convert.ToBoolean(row[49][1]);
		item.IsLauncherSocket					= System.Convert.ToBoolean(row[50][1]);
		item.IsResourceLoad						= System.Convert.ToBoolean(row[51][1]);
		item.LogMax								= System.Convert.ToInt32(row[52][1]);
        item.LastLoginType                      = row[53][1];
		// Row 54 is the last index read, which is what sets the 55-row minimum.
		item.LastThridToken						= row[54][1];
		return item;
	}

	/// <summary>
	/// Produces one line per field in the same order as the rows read by CreateConfigEntity; each
	/// line is the field's type, an underscore, its name, '=' and the value, so ServerType 2 gives
	/// "int_ServerType=2".
	/// </summary>
	public List<string> ToTxt()
	{
		List<string> resultList = new List<string>();
		string str = string.Empty;

		// Concatenating a null string adds nothing, so an unset field yields "string_ServerUrl="
		// rather than throwing.
		str = "string_ServerUrl=" 						+ 	ServerUrl;
		resultList.Add(str);
		str = "string_AssetBundleViewPath=" 			+ 	AssetBundleViewPath;
		resultList.Add(str);
		str = "string_AssetBundleMusicPath=" 			+ 	AssetBundleMusicPath;
		resultList.Add(str);
		str = "string_AssetBundleSoundEffectPath=" 		+ 	AssetBundleSoundEffectPath;
		resultList.Add(str);
		str = "string_AssetBundleScenePath=" 			+ 	AssetBundleScenePath;
		resultList.Add(str);
		str = "string_AssetBundleEffectsPath=" 			+ 	AssetBundleEffectsPath;
		resultList.Add(str);
		str = "string_AssetBundleVideoPath=" 			+ 	AssetBundleVideoPath;
		resultList.Add(str);
		str = "string_ResourcesViewPath=" 				+ 	ResourcesViewPath;
		resultList.Add(str);
		str = "string_ResourcesMusicPath=" 				+ 	ResourcesMusicPath;
		resultList.Add(str);
		str = "string_ResourcesSoundEffectPath=" 		+ 	ResourcesSoundEffectPath;
		resultList.Add(str);
		str = "string_ResourcesScenePath=" 				+ 	ResourcesScenePath;
		resultList.Add(str);
		str = "string_ResourcesEffectsPath=" 			+ 	ResourcesEffectsPath;
		resultList.Add(str);
		str = "string_ResourcesVideoPath=" 				+ 	ResourcesVideoPath;
		resultList.Add(str);
		str = "string_SandboxViewPath=" 				+ 	SandboxViewPath;
		resultList.Add(str);
		str = "string_SandboxMusicPath=" 				+ 	SandboxMusicPath;
		resultList.Add(str);
		str = "string_SandboxSoundEffectPath=" 			+ 	SandboxSoundEffectPath;
		resultList.Add(str);
		str = "string_SandboxScenePath=" 				+ 	SandboxScenePath;
		resultList.Add(str);
		str = "string_SandboxEffectsPath=" 				+ 	SandboxEffectsPath;
		resultList.Add(str);
		str = "string_SandboxVideoPath=" 				+ 	SandboxVideoPath;
		resultList.Add(str);
		str = "string_AppName=" 						+ 	AppName;
		resultList.Add(str);
		// List fields go through the Rycommon extension with "," as separator, matching the
		// Split(',') used when reading.
		str = "List<string>_ClientMails=" 				+ 	ClientMails.ConvertListStringToString(",");
		resultList.Add(str);
		str = "string_LastUserName=" 					+ 	LastUserName;
		resultList.Add(str);
		str = "string_LastPassword=" 					+ 	LastPassword;
		resultList.Add(str);
		str = "string_VersionId=" 						+ 	VersionId;
		resultList.Add(str);
		// Ints use their default text form, so 2 becomes "2", which Convert.ToInt32 reads back.
		str = "int_ServerType=" 						+ 	ServerType;
		resultList.Add(str);
		str = "int_ResolutionType=" 					+ 	ResolutionType;
		resultList.Add(str);
		str = "int_LastIl8nVersion=" 					+ 	LastIl8nVersion;
		resultList.Add(str);
		// Float text follows the current culture, the same culture float.Parse uses when reading.
		str = "float_MusicVolume=" 						+ 	MusicVolume;
		resultList.Add(str);
		str = "float_SoundEffectVolume=" 				+ 	SoundEffectVolume;
		resultList.Add(str);
		// Bools become "True" or "False", both of which Convert.ToBoolean accepts.
		str = "bool_IsNormalExit=" 						+ 	IsNormalExit;
		resultList.Add(str);
		str = "string_LastTempToken=" 					+ 	LastTempToken;
		resultList.Add(str);
		str = "string_MainVIewId=" 						+ 	MainVIewId;
		resultList.Add(str);
		str = "string_FirstViewId=" 					+ 	FirstViewId;
		resultList.Add(str);
		str = "string_StartVideoPath=" 					+ 	StartVideoPath;
		resultList.Add(str);
		str = "string_RuntimeFrameClassName=" 			+ 	RuntimeFrameClassName;
		resultList.Add(str);
		str = "string_SeTxtName=" 						+ 	SeTxtName;
		resultList.Add(str);
		str = "string_Il8nTxtName=" 					+ 	Il8nTxtName;
		resultList.Add(str);
		str = "List<string>_RuntimeModules=" 			+ 	RuntimeModules.ConvertListStringToString(",");
		resultList.Add(str);
		str = "string_ServerEntryFile=" 				+ 	ServerEntryFile;
		resultList.Add(str);
		str = "string_VersionServer=" 					+ 	VersionServer;
		resultList.Add(str);
		str = "string_IntranetServer=" 					+ 	IntranetServer;
		resultList.Add(str);
		str = "string_InternetServer=" 					+ 	InternetServer;
		resultList.Add(str);
		str = "string_LocalServer=" 					+ 	LocalServer;
		resultList.Add(str);
		str = "string_OrayServer=" 						+ 	OrayServer;
		resultList.Add(str);
		str = "bool_IsOffLineTest=" 					+ 	IsOffLineTest;
		resultList.Add(str);
		str = "bool_IsLauncherLog=" 					+ 	IsLauncherLog;
		resultList.Add(str);
		str = "bool_IsDebugAble=" 						+ 	IsDebugAble;
		resultList.Add(str);
		str = "bool_IsPlayStartVideo=" 					+ 	IsPlayStartVideo;
		resultList.Add(str);
		str = "bool_IsLauncherLua=" 					+ 	IsLauncherLua;
		resultList.Add(str);
		str = "bool_IsPutLogToScreen=" 					+ 	IsPutLogToScreen;
		resultList.Add(str);
		str = "bool_IsLauncherSocket=" 					+ 	IsLauncherSocket;
		resultList.Add(str);
		str = "bool_IsResourceLoad=" 					+ 	IsResourceLoad;
		resultList.Add(str);
		str = "int_LogMax=" 							+ 	LogMax;
		resultList.Add(str);
        str = "string_LastLoginType=" 					+ 	LastLoginType;
        resultList.Add(str);
		str = "string_LastThridToken=" 					+ 	LastThridToken;
		resultList.Add(str);
		
		// The list holds 55 entries, one per field.
		return resultList;
	}


}
