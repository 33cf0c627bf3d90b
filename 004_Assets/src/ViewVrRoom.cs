/*
 * Runs a VR room screen in which clicking an object raises an event whose GameObject name selects
 * the description, difficulty and picture that fill a detail panel. That panel slides in from the
 * side opposite the object. A root click slides the panel out and hides it, the return button
 * raises the main-scene event and closes the view, and the share button shows a language-specific
 * QR code, takes a screenshot and shares. The slide tweens are built once in RegisterFixedEvent
 * and replayed, and AnimAndPos pairs each start position with its in and out tweens.
 */
using System;
using Rycommon;
using DG.Tweening;
using Implement;
using UnityEngine;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;

public class ViewVrRoom : Velmelor.View.Ngui.RyViewBase
{
	/// <summary>
	/// Fetched once when the view object is constructed and used as the fallback detail source.
	/// </summary>
	private StaticVrRoomData vrRoomData = RyAbsFrame.GetRyData<StaticVrRoomData>();
	/// <summary>
	/// ThreadStatic, so each thread reading Instance gets its own view.
	/// </summary>
	[ThreadStatic]
	static ViewVrRoom m_Instance;
	public static ViewVrRoom Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new ViewVrRoom();
			}
			return m_Instance;
		}
	}
	private ViewVrRoom() : base("view_vr_room", false, Velmelor.View.RyViewType.Normal,
		Implement.View.ImplViewId.ViewVrRoom, ViewHasFixedType.NotHave, true, false, true)
	{
	}
	protected override void InitData()
	{
	}

	protected override void InitExternalUiElement()
	{
	}

	public UIWidget widget_slide;
	Velmelor.UIExtendFrame.Ngui.RyUEButton button_widget_root;
	Velmelor.UIExtendFrame.Ngui.RyUEButton button_return;
	Velmelor.UIExtendFrame.Ngui.RyUEButton button_share;
	UITexture texture_mc;
	UITexture texture_title_eng;
	UITexture texture_title_chn;
	UITexture texture_qr_code;
	UISprite sprite_mc_detail_background;
	UILabel label_mc_name;
	UILabel label_diffculty;
	UILabel label_desc;
	/// <summary>
	/// Binds fields to named UI elements; button_widget_root is looked up under the name
	/// widget_root.
	/// </summary>
	protected override void InitFixdeElement()
	{
		widget_slide = GetElement<UIWidget>("widget_slide");
		button_widget_root = GetElement<Velmelor.UIExtendFrame.Ngui.RyUEButton>("widget_root");
		button_return = GetElement<Velmelor.UIExtendFrame.Ngui.RyUEButton>("button_return");
		button_share = GetElement<Velmelor.UIExtendFrame.Ngui.RyUEButton>("button_share");
		sprite_mc_detail_background = GetElement<UISprite>("sprite_mc_detail_background");
		texture_mc = GetElement<UITexture>("texture_mc");
		texture_title_chn = GetElement<UITexture>("texture_title_chn");
		texture_title_eng = GetElement<UITexture>("texture_title_eng");
		texture_qr_code = GetElement<UITexture>("texture_qr_code");
		label_desc = GetElement<UILabel>("label_desc");
		label_diffculty = GetElement<UILabel>("label_diffculty");
		label_mc_name = GetElement<UILabel>("label_mc_name");
	}

	protected override void InitDynamicElement()
	{
	}

	protected override void RegisterFixedEvent()
	{
		button_return.OnClicked = OnClickReturn;
		button_widget_root.OnClicked = OnClickRootWidget;
		button_share.OnClicked = OnClickShare;
		this.ExWatchEvent(EventCode.Logic_Vr_Room_Click, OnVrRoomObjClick);
		// Example: with a screen width of 1920 and a background width of 600, the offset is 960 +
		// 300 = 1260, so the panel starts at x = -1260 or 1260 and slides to 0.
		int showOffest = UnityEngine.Screen.width / 2 + sprite_mc_detail_background.width / 2;
		Vector3 pos1 = new Vector3(-showOffest, 0, 0);
		Vector3 pos2 = new Vector3(showOffest, 0, 0);
		Vector3 pos3 = new Vector3(0, 0, 0);
		// Each tween is paused and not auto-killed so that Restart can replay it on every click;
		// the out tween's completion hides the panel.
		RightAnim = new AnimAndPos(new Vector3(showOffest, 0f, 0f),
			DOTween.To(() => widget_slide.transform.localPosition, pos => widget_slide.transform.localPosition = pos, pos3, InAnimTime).SetAutoKill(false).Pause(),
			DOTween.To(() => widget_slide.transform.localPosition, pos => widget_slide.transform.localPosition = pos, pos2, InAnimTime)
			.SetAutoKill(false).Pause().OnComplete(() =>
			{
				widget_slide.gameObject.SetActive(false);
			}));
		LeftAnim = new AnimAndPos(
			new Vector3(-showOffest, 0f, 0f),
			DOTween.To(() => widget_slide.transform.localPosition, pos => widget_slide.transform.localPosition = pos, pos3, InAnimTime).SetAutoKill(false).Pause(),
			DOTween.To(() => widget_slide.transform.localPosition, pos => widget_slide.transform.localPosition = pos, pos1, InAnimTime)
			.SetAutoKill(false).Pause().OnComplete(() =>
			{
				widget_slide.gameObject.SetActive(false);
			}));

		// The panel stays hidden until an object is clicked.
		widget_slide.gameObject.SetActive(false);
		SetRyLabelForIl8n("label_share", "分享");
	}

	protected override void RegisterDynamicEvent()
	{
	}

	protected override void RegisterExternalEvent()
	{
	}

	protected override void DrawFixedView()
	{
		// Chinese shows the Chinese title texture; any other language shows the English one.
		var control = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
		if (control == Velmelor.Enum.RyIl8nVersion.Chinese)
		{
			texture_title_chn.gameObject.SetActive(true);
			texture_title_eng.gameObject.SetActive(false);
		}
		else
		{
			texture_title_chn.gameObject.SetActive(false);
			texture_title_eng.gameObject.SetActive(true);
		}
	}

	protected override void DrawDynamicView()
	{
	}
	AnimAndPos LeftAnim;
	AnimAndPos RightAnim;
	AnimAndPos CurrentAnim;
	/// <summary>
	/// Both the in and the out tweens are built with InAnimTime.
	/// </summary>
	const float InAnimTime = 0.5f;
	const float OutAnimTime = 0.5f;
	private void OnVrRoomObjClick(RyEventData eventData)
	{
		// Events whose data is not a GameObject are ignored; the object's name is the key for
		// every lookup below.
		GameObject go = eventData.Data as GameObject;

		if (go == null)
		{
			return;
		}

		// A classic-level introduction takes priority, and vrRoomData is used only when none
		// exists for this name.
		var mcLevelInroduce = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMcInTroduce(go.name);
		if (mcLevelInroduce == null)
		{
			var detailData = vrRoomData.GetSingle(go.name);
			label_desc.text = McUsing.GetIl8N("简介:{0}", detailData.Desc);
			label_diffculty.text = McUsing.GetIl8N("难度:{0}", detailData.Diffculty);
			label_mc_name.text = McUsing.GetIl8N(detailData.McNameCHN);
		}
		else
		{
			label_mc_name.text = McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelInroduce.McName));
			label_desc.text = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion == Velmelor.Enum.RyIl8nVersion.Chinese ? mcLevelInroduce.ExtraCHN : mcLevelInroduce.ExtraENG;
			label_diffculty.text = McUsing.GetIl8N("难度") + ":";
			var abc = string.Empty;
			// Example: Diffculty 3 builds " ★ ★ ★", and Remove(0, 1) drops the leading space to
			// give "★ ★ ★" inside an NGUI colour tag; this branch expects Diffculty of at least 1.
			for (int i = 0; i < mcLevelInroduce.Diffculty; i++)
			{
				abc += " ★";
			}
			label_diffculty.text += string.Format("[FFF001FF]{0}[-]", abc.Remove(0, 1));
		}

		var tex = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(go.name);
		texture_mc.mainTexture = tex;
		Vector3 screPos = Camera.main.WorldToScreenPoint(go.transform.position);
		// Example: with a screen width of 1920 and the object at screen x 1200, 2400 > 1920
		// selects LeftAnim, so the panel enters from the left, away from the object.
		var showOfest = screPos.x * 2 > UnityEngine.Screen.width ? LeftAnim : RightAnim;
		widget_slide.transform.localPosition = showOfest.Pos;
		widget_slide.gameObject.SetActive(true);
		showOfest.SlideInAnim.Restart();
		// CurrentAnim is set whenever the panel is shown, so root clicks while the panel is active
		// have a tween to use.
		CurrentAnim = showOfest;
	}

	private void OnClickRootWidget()
	{
		if (widget_slide.gameObject.activeInHierarchy)
		{
			// Skipping a restart while the out tween plays keeps repeated clicks from jumping it
			// back to the start.
			if (!CurrentAnim.SlideOutAnim.IsPlaying())
			{
				CurrentAnim.SlideOutAnim.Restart();
			}
		}
	}

	private void OnClickReturn()
	{
		// The main-scene event is raised before this view closes.
		this.ExIssueEvent(EventCode.Scene_EnterMain);
		CloseAndReturn();
	}

	private void OnClickShare()
	{
		// The QR code is shown before the screenshot starts and stays visible until the screenshot
		// callback runs.
		texture_qr_code.gameObject.SetActive(true);
		var control = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
		var path = control == Velmelor.Enum.RyIl8nVersion.Chinese ? "chn" : "eng";
		Texture2D abc = Resources.Load<Texture2D>("texture/QrCode/" + path);
		texture_qr_code.mainTexture = abc;

		ShareSdkUtil.Init();
		ShareSdkUtil sdkUtil = ShareSdkUtil.Insatnce;

		// Sharing and hiding the QR code happen in the callback that ScreenShot receives.
		RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(() =>
		{
			sdkUtil.ExecuteShare();
			texture_qr_code.gameObject.SetActive(false);
		}));
	}

}

/// <summary>
/// Holds a slide start position together with the tween that moves the panel to the origin and the
/// tween that moves it back.
/// </summary>
public class AnimAndPos
{
	public UnityEngine.Vector3 Pos;
	public Tweener SlideInAnim;
	public Tweener SlideOutAnim;

	public AnimAndPos(UnityEngine.Vector3 pos, Tweener inT, Tweener outT)
	{
		Pos = pos;
		SlideInAnim = inT;
		SlideOutAnim = outT;
	}
}
