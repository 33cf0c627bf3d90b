/*
 * Installs one input module in the frame. SetToFrame creates the instance lazily, initializes it
 * and registers it as RyAbsInputModule unless one is already set, in which case it only logs.
 */
using System;
using UnityEngine;
using Rycommon.Debug;
using Velmelor.Frame;
using Rycommon.Frame;
using Velmelor.Net;
using Velmelor;
using Rycommon;
using Rycommon.BaseType;
using Velmelor.Input;

namespace Implement
{
	public sealed class McInputModule : RyAbsInputModule
	{
		/// <summary>
		/// ThreadStatic gives each thread its own lazily created instance.
		/// </summary>
		[ThreadStatic]
		private static McInputModule m_Instance;
		private static McInputModule Instance
		{
			get { return m_Instance ?? ( m_Instance = new McInputModule() ); }
		}
		private McInputModule()
		{
		}
		protected override void ResetServiceId()
		{
			RyModuleId = RyModuleId.Input;
		}
		public static void SetToFrame()
		{
			if( !RyAbsFrame.IsSetService<RyAbsInputModule>() )
			{
				var ins = Instance;
				ins.Init();
				RyAbsFrame.SetRyModule<RyAbsInputModule>( ins );
			}
			else
			{
				RyDebuger.Log( string.Format( "{0} is inited,", Instance ) );
			}
		}
	}

}
