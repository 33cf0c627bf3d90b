using Xunit;

namespace Mc.Tests
{
    /// <summary>
    /// Tests that touch UnityEngine statics or boot the frame: game code is single-threaded, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Frame", DisableParallelization = true)]
    public class FrameCollection
    {
    }
}
