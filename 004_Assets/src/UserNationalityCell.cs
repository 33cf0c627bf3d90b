using Velmelor.View;
using Velmelor.Frame;

public class UserNationalityCell : RyCell{
	/// <summary>
	/// 国家图片类型
	/// </summary>
	private UISprite sprite_user_nationality;
	/// <summary>
	/// 图片名
	/// </summary>
	private string nationalityName;
	/// <summary>
	/// 获取元素
	/// </summary> 
	protected override void GetElement(){
		sprite_user_nationality = transform.FindChild("sprite_user_nationality").GetComponent<UISprite>();
	}
	/// <summary>
	/// 初始化数据
	/// </summary>
	protected override void InitData(){
		// The as cast yields null when data is not a string, and Draw then assigns that null
		// sprite name.
		nationalityName =  ItemBase.data as string;
	}
	/// <summary>
	/// 绘制
	/// </summary>
	protected override void Draw(){
		sprite_user_nationality.spriteName = nationalityName;
	}
}
