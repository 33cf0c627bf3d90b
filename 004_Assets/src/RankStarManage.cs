/*
 * Draws rank stars by cloning a template sprite once per position, scaled to this sprite's width.
 * Init destroys the clones from the previous call, then DrawStar places the new ones beside the
 * template and hides the template.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankStarManage:MonoBehaviour
{
    private UISprite StarMum;
    private GradeDesc GradeDesc;
    public RankStarManage()
    {
    }

    private List<GameObject> CloneStarList = new List<GameObject>();

    /// <summary>
    /// 初始化传模态sprite和星星坐标list
    /// </summary>
    /// <param name="starMum"></param>
    /// <param name="list"></param>
    public void Init(UISprite starMum, List<Vector3> list)
    {
        StarMum = starMum;

        if (CloneStarList!=null&&CloneStarList.Count>0)
        {
            CloneStarList.ForEach(star => 
            {
                GameObject.Destroy(star.gameObject);
            });
            CloneStarList.Clear();
        }

        // The scale is relative to a width of 188. A width of 94 gives k 0.5, so stars become 15
        // by 14 and a position of (40,0,0) lands at (20,0,0) plus this object's local position.
        var k = this.transform.GetComponent<UISprite>().width / 188f;
        DrawStar(list,k);
    }

    /// <summary>
    /// 生成一个完全体星星的list 的位置上
    /// </summary>
    private void DrawStar(List<Vector3> list,float k=1f)
    {
        int cc = list.Count;
        for (int i = 0; i < cc; i++)
        {
            var star = GameObject.Instantiate(StarMum.gameObject);
            // The template is hidden after the first draw, so each clone must be activated
            // explicitly.
            star.SetActive(true);
            star.name = "sprite_star_0000" + i;
            star.transform.parent = StarMum.transform.parent;
            UISprite sp = star.GetComponent<UISprite>();
            sp.width = (int)(30 * k);
            sp.height = (int)(28 * k);
            star.transform.localPosition = list[i]*k + this.transform.localPosition;
            star.transform.localScale=Vector3.one;
            
            CloneStarList.Add(star);
        }
        StarMum.gameObject.SetActive(false);
    }
}
