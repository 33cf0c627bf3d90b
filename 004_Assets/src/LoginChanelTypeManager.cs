/*
 * Keeps the runtime config's last login type in step with the server. Data_LoginChanelType stores
 * the received LastLoginMode's name, and logout or App_ReturnInit resets the type to None and the
 * third-party token to "NULL". Each change is saved to the sandbox straight away. The per-thread
 * singleton joins the frame once through SetToFrame.
 */
using System;
using Velmelor.Manager;
using Velmelor.Frame;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Data;

	public class LoginChanelTypeManager:RyAbsManager
	{
		
		[ThreadStatic]
		static LoginChanelTypeManager _instance;
		LoginChanelTypeManager(){
		}
		public static LoginChanelTypeManager Instance{
			get{ 
				if(_instance==null){
					_instance=new LoginChanelTypeManager ();
				}
				return _instance;
			}
		}
		public static void SetToFrame ()
		{
			if (!RyAbsFrame.IsSetManager<LoginChanelTypeManager> ()) {
				var tempInstanc = Instance;
				tempInstanc.Init ();
				RyAbsFrame.SetRyManager (tempInstanc);
			} else {
				RyDebuger.Log (string.Format("{0} is inited,",Instance));
			}

		}

		protected override void RegisterCareEvent ()
		{
			//第一次进入游戏时从服务器得到登录类型的回调
			RyAbsFrame.StaticWatchEvent (EventCode.Data_LoginChanelType,OnLoginChanelType);
			//登出时清理三方登录类型数据
			RyAbsFrame.StaticWatchEvent (EventCode.Data_LogOutCleanData,OnCleanThrid);
			//重新游戏时清理三方登录类型数据
			RyAbsFrame.StaticWatchEvent (Rycommon.Event.RyEventCode.App_ReturnInit,OnCleanThrid);
		}
		void OnLoginChanelType(RyEventData eventData){
			// An unboxing cast, so Data must be a boxed LastLoginMode or it throws
			// InvalidCastException.
			var lastType=(LastLoginMode)eventData.Data;
			RyDebuger.LogError (string.Format("成功取得登录模式，当前模式为：{0}",lastType));
			// Stored as the enum's name string, e.g. "None".
			RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastLoginType=lastType.ToString();
			RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().SaveChangeToSanbox();
		}
		/// <summary>
		/// 清理不必要的缓存数据,比如登出,或者返回重新初始化
		/// </summary>
		/// <param name="eventData">Event data.</param>
		void OnCleanThrid(RyEventData eventData){
			var configer=RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>();
			configer.RtConfig.LastLoginType=LastLoginMode.None.ToString();
			// Cleared with the literal string "NULL", not a null reference.
			configer.RtConfig.LastThridToken="NULL";
			RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().SaveChangeToSanbox();
		}
	}
