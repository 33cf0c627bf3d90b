/*
 * AbsFrame and Ry are empty subclasses of RyAbsFrame, shorter names for its static members.
 */
namespace Velmelor.Frame
{
    /// <summary>
    /// 框架静态方法的简称（GetRyData、StaticIssueEvent等都在RyAbsFrame中）
    /// </summary>
    public abstract class AbsFrame : RyAbsFrame { }

    public abstract class Ry : RyAbsFrame { }
}
