namespace Implement
{
    /// <summary>
    /// 场景物体的标签（以枚举名作为 GameObject.tag）
    /// </summary>
    public enum TagType
    {
        /// <summary>
        /// The member name is the tag string. Renaming a member changes which tag it refers to.
        /// </summary>
        ZoomCamera,
        ZoomCameraChild,
    }
}
