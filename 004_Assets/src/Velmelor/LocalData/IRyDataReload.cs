/*
 * Contract for types that can reload their data through one parameterless Reload call.
 */
namespace Velmelor.LocalData {
    public interface IRyDataReload {
        void Reload();
    }
}
