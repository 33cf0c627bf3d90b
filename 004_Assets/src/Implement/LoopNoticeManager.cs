/*
 * Turns the real-time notice inside each loop-update payload into two dictionaries, titles and
 * contents, keyed by the text before '~'. It keeps the latest result and the sender fields, then
 * broadcasts it. OnLoopUpdate parses via SpliteNotice and issues Data_LoopNoticeSplitecompletel
 * with the result, which is null if parsing failed. When the "isFirstLoop" flag is true, it also
 * saves the result as "FirstLoopNotice". GetNoticePlayer returns the nickname recorded by the last
 * parsed entry.
 */
using UnityEngine;
using Rycommon.Event;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Manager;
using Velmelor.Frame;
using Velmelor.Extend;
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Velmelor.Enum;

namespace Implement{
	public sealed class LoopNoticeManager:RyAbsManager
	{
		/// <summary>
		/// ThreadStatic gives each thread its own singleton.
		/// </summary>
		[ThreadStatic]
		static LoopNoticeManager m_Instance;
		RyIl8nVersion CurrentIl8nVerison;
		public int CurrentID;
		public string HeadImg;
		public Texture2D HeadTexture;
		public string CurrentMD5;
		public string CurrentName;

		public LoopNotice CurrentLoopNotice;//当前循环更新下拉获得的实时公告字典

		private LoopNoticeManager () {
		}
		public static LoopNoticeManager Instance { 
			get{
				return m_Instance??(m_Instance=new LoopNoticeManager());
			}
		}
		/// <summary>
		/// 对服务过来的DTO公告结构中的属性进行解析,返回按语言区分的标题和内容集合
		/// </summary>
		/// <param name="runtimeNotice">Runtime notice.</param>
		LoopNotice SpliteNotice (DtoRuntimeNotice runtimeNotice) {
			
			// The sender fields are set before parsing and keep these values even when parsing
			// fails.
			CurrentID = runtimeNotice.UserId;
			HeadImg = runtimeNotice.HeadImage;
			CurrentMD5 = runtimeNotice.PngHeadMd5;
			CurrentName = runtimeNotice.NickName;
			var titleDic=new Dictionary<string,string>();
			var contentDic=new Dictionary<string,string> ();
			if(runtimeNotice==null) return null;
			if(runtimeNotice.Title!=null){
				try{
					// Example: "2~Hi {0}$%NameA&&NameB" splits into key "2", template "Hi {0}" and
					// names ["NameA","NameB"], and String.Format yields "Hi NameA", with {1}
					// taking the second name. An entry with no '~' or '$%', or a repeated key,
					// throws, and the whole notice becomes null.
					var striptitle=runtimeNotice.Title.Split (new string[]{"##"},StringSplitOptions.RemoveEmptyEntries);
					//一条条字符串为【2~Title内容{0}$%玩家名称&&名字2】的格式
					striptitle.ToList().ForEach (title =>{

						var keyValuePair=title.Split ('~');
						var key=keyValuePair[0];
						var content=keyValuePair[1].Split(new string[]{"$%"},StringSplitOptions.None);
						var nickName=content[1].Split(new string[]{"&&"},StringSplitOptions.RemoveEmptyEntries);
						titleDic.Add (key.ToString (),String.Format(content[0],nickName));
						// Overwritten by every entry, titles first and then contents, so the last
						// entry's first name wins; it is empty when an entry has no names.
						CurrentNoticePlayer=nickName.Length==0?string.Empty:nickName[0];
					});
				}
				catch(Exception ex){
					RyDebuger.LogError (ex.Message);
					RyDebuger.LogError (string.Format("实时公告标题解析错误：{0}",runtimeNotice.Title));
					return null;
				}

			}

			if(runtimeNotice.Content!=null){
				try{
					var stripeContent=runtimeNotice.Content.Split(new string[]{"##"},StringSplitOptions.RemoveEmptyEntries);
					//一条条字符串为【2~Title内容{0}$%玩家名称&&名字2】的格式
					stripeContent.ToList().ForEach(content=>{
						
						var keyValuePair=content.Split('~');
						var key=keyValuePair[0];
						var _content=keyValuePair[1].Split(new string[]{"$%"},StringSplitOptions.None);
						var nickName=_content[1].Split(new string[]{"&&"},StringSplitOptions.RemoveEmptyEntries);
						contentDic.Add(key.ToString (),String.Format(_content[0],nickName));
						CurrentNoticePlayer=nickName.Length==0?string.Empty:nickName[0];
					});
				}
				catch(Exception){
					// A content error discards the already-parsed titles as well.
					RyDebuger.LogError (string.Format("实时公告内容解析错误：{0}",runtimeNotice.Content));
					return null;
				}
			}
			return new LoopNotice (titleDic,contentDic);
		}
		/// <summary>
		/// Registers the instance and then calls RegisterCareEvent directly; repeat calls do
		/// nothing and log nothing.
		/// </summary>
		public static void SetToFrame () {
			if (!RyAbsFrame.IsSetManager<LoopNoticeManager> ()) {
				var tempInstance = Instance;
				RyAbsFrame.SetRyManager (tempInstance);
				Instance.RegisterCareEvent ();
			}
		}
		public string GetNoticePlayer(){
			return CurrentNoticePlayer;
		}
		string CurrentNoticePlayer;
		void OnLoopUpdate (RyEventData eventData) {
			var runtimeNotice = (eventData.Data as DtoLoopUpdate).RuntimeNotice;//返回的循环更新协议中的实时公告
			if(runtimeNotice==null){
				RyDebuger.LogError ("循环更新下拉的实时公告空串");
				return;
			}
			CurrentLoopNotice=SpliteNotice (runtimeNotice);
			this.ExIssueEvent (EventCode.Data_LoopNoticeSplitecompletel,CurrentLoopNotice);
			var isFirst=RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("isFirstLoop");
			if (isFirst){
				// The notice is saved whenever the flag is true, even if it is null.
				RyAbsFrame.GetRyData<ExtraData>().SaveData<LoopNotice>("FirstLoopNotice",CurrentLoopNotice,false);
			}
		}
		protected override void RegisterCareEvent () {
			EventModule.ExWatchEvent (EventCode.Data_LoopUpdate, OnLoopUpdate);
		}
	}
}
