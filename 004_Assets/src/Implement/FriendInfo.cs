/*
 * Holds a friend's name and head sprite; Instance lazily creates one object per thread
 * (ThreadStatic), while the public constructor builds separate named instances.
 */
using System;
using UnityEngine;

namespace Implement {
	public sealed class FriendInfo{
		[ThreadStatic]
		private static FriendInfo m_Instance;
		/// <summary>
		/// 单例
		/// </summary>
		public static FriendInfo Instance {
			get {
				if (m_Instance == null) {
					m_Instance = new FriendInfo();
				}
				return m_Instance;
			}
		}

		private FriendInfo() {
		}

		public FriendInfo(string name) {
			FriendName = name;
		}

		public string FriendName{ get; set; }

		public UISprite FriendHead{ get; set; }
	}
}
