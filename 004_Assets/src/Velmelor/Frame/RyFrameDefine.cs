/*
 * Framework types: an interface for recyclable instances that have a name, an init step and a
 * destroy step, plus enums for app-level error and run status.
 */
namespace Velmelor.Frame
{
    public interface IRyRecycle
    {
        string InstanceName { get; }
        void Destroy();
        void Init();
    }

    public enum RyAppError
    {
        Defualt,
        NetNotReachable,
        NetNotReachable_NotShow,
    }

    public enum RyAppStatus
    {
        Defualt,
        Starting,
        Running,
        Guide,
        Pause,
    }
}
