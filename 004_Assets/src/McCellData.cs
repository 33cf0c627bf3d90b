/// <summary>
/// Pairs the name used for image lookup with text passed to GetIl8N.
/// </summary>
public class McCellData
{
	public string McName; //作品名
	public string McCHN;  //作品中文名

	public McCellData (string mcName, string mcCHN)
	{
		McName = mcName;
		McCHN = mcCHN;
	}
}
