/*
 * Builds a vertical list of cells from template children. At Awake every inactive child is taken
 * out as a template: it is moved under the grid's parent and cached by name, so clearing the
 * grid's children never destroys it. SetTemplate clears the old cells, clones the named template
 * once per data item at a cellHeight step downward, fills each cell's GridItemBase and routes its
 * clicks to OnItemClick. Destroy only clears the cells.
 */
using System.Collections.Generic;
using Rycommon.Debug;
using UnityEngine;
using Velmelor.Frame;

namespace Velmelor.UIExtendFrame.Ngui
{
    /// <summary>
    /// 封装自装列表：以子节点中的模板为样本，按数据逐个克隆Cell并挂上GridItemBase
    /// </summary>
    public class Rygrid : MonoBehaviour, IRyRecycle
    {
        public float cellWidth = 200f;

        public float cellHeight = 200f;

        /// <summary>
        /// Cell点击事件
        /// </summary>
        public OnItemClick OnItemClick;

        /// <summary>
        /// 模板名 -> 模板（取出后不再作为子节点）
        /// </summary>
        private readonly Dictionary<string, GameObject> templateDictionary = new Dictionary<string, GameObject>();

        /// <summary>
        /// 按数据重建Cell
        /// </summary>
        /// <param name="dataList">数据，每项一个Cell</param>
        /// <param name="templateName">模板子节点名</param>
        /// <param name="cellName">Cell的名字</param>
        /// <param name="scrollView">所在的滑动列表</param>
        public void SetTemplate<T>(IList<T> dataList, string templateName, string cellName, UIScrollView scrollView = null)
        {
            // The template is fetched before clearing, so a named child not yet taken out is moved
            // off the grid instead of being destroyed with the old cells; a missing template or
            // null data still leaves the grid empty.
            GameObject template = GetTemplate(templateName);
            ClearChildren();
            if (template == null || dataList == null)
            {
                return;
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                GameObject cell = Instantiate(template);
                cell.name = cellName;
                // Passing false keeps the template's local position, rotation and scale instead of
                // its world placement.
                cell.transform.SetParent(transform, false);
                // Cells stack downward from y 0: with cellHeight 200 the third item (i = 2) sits
                // at y -400, and x is always 0.
                cell.transform.localPosition = new Vector3(0, -i * cellHeight, 0);
                // Templates are inactive, so each clone starts inactive and must be switched on.
                cell.SetActive(true);
                GridItemBase itemBase = cell.GetComponent<GridItemBase>();
                if (itemBase == null)
                {
                    itemBase = cell.AddComponent<GridItemBase>();
                }
                // Both indexes are set to the data position; clicks go through OnCellClick, which
                // reads OnItemClick at click time, so OnItemClick can be assigned after the cells
                // exist.
                itemBase.wrapIndex = i;
                itemBase.DataIndex = i;
                itemBase.data = dataList[i];
                itemBase.OnItemClick = OnCellClick;
            }
            if (scrollView != null)
            {
                // The scroll view is reset only after all cells exist.
                scrollView.ResetPosition();
            }
        }

        public string InstanceName
        {
            get { return name; }
        }

        public void Init()
        {
        }

        /// <summary>
        /// 视图关闭时清空Cell
        /// </summary>
        public void Destroy()
        {
            ClearChildren();
        }

        public Transform GetChild(int index)
        {
            // Counts only children still under the grid; templates that were taken out are not
            // among them.
            return transform.GetChild(index);
        }

        public List<Transform> GetChildList()
        {
            List<Transform> childList = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                childList.Add(transform.GetChild(i));
            }
            return childList;
        }

        /// <summary>
        /// 显示中的Cell
        /// </summary>
        public List<Transform> GetEffectiveChildsList
        {
            get { return GetChildList().FindAll(child => child.gameObject.activeSelf); }
        }

        /// <summary>
        /// 显示中的Cell上的T组件
        /// </summary>
        public List<T> GetChildrensCell<T>() where T : Component
        {
            List<T> cellList = new List<T>();
            foreach (Transform child in GetEffectiveChildsList)
            {
                T cell = child.GetComponent<T>();
                if (cell != null)
                {
                    cellList.Add(cell);
                }
            }
            return cellList;
        }

        /// <summary>
        /// 预制体中未激活的子节点即模板：载入时取出，视图按子节点清空列表时不会毁掉模板
        /// </summary>
        private void Awake()
        {
            // GetChildList returns a new list, so moving templates out of the grid during ForEach
            // does not disturb the loop.
            GetChildList().FindAll(child => !child.gameObject.activeSelf).ForEach(child => GetTemplate(child.name));
        }

        private GameObject GetTemplate(string templateName)
        {
            GameObject template;
            // The cache is checked first because a template that was taken out is no longer a
            // child, and Find would miss it.
            if (templateDictionary.TryGetValue(templateName, out template))
            {
                return template;
            }
            // Find looks among this grid's children by name; a miss is logged and not cached, so
            // the next call searches again.
            Transform templateTransform = transform.Find(templateName);
            if (templateTransform == null)
            {
                RyDebuger.LogError(string.Format("{0}下没有找到模板{1}", name, templateName));
                return null;
            }
            template = templateTransform.gameObject;
            template.SetActive(false);
            // If the grid has no parent, the template goes to the scene root.
            template.transform.SetParent(transform.parent, false);
            templateDictionary.Add(templateName, template);
            return template;
        }

        private void ClearChildren()
        {
            // Iterates over a copied list because each child is detached inside the loop.
            foreach (Transform child in GetChildList())
            {
                child.gameObject.SetActive(false);
                // Unity's Destroy takes effect later in the frame, so the child is hidden and
                // detached first; cells built right after in the same call are then not counted
                // alongside it.
                child.SetParent(null);
                // Destroy with one argument resolves to Unity's Object.Destroy, not this class's
                // parameterless Destroy.
                Destroy(child.gameObject);
            }
        }

        private void OnCellClick(GridItemBase itemBase)
        {
            if (OnItemClick != null)
            {
                OnItemClick(itemBase);
            }
        }
    }
}
