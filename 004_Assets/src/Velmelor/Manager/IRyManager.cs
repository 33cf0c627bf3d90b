/*
 * Contract for a manager that is initialised by a single Init call receiving the IRyFrame.
 */
using Rycommon.Frame;

namespace Velmelor.Manager {
    public interface IRyManager {
        void Init(IRyFrame frame);
    }
}
