using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace Mc.Tests
{
    /// <summary>
    /// Tests that touch UnityEngine statics or boot the frame: game code is single-threaded, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Frame", DisableParallelization = true)]
    public class FrameCollection
    {
        /// <summary>
        /// The repo's 004_Assets/Resources, also when the tests are built outside the checkout (--artifacts-path)
        /// </summary>
        public static string ResourcesRoot([CallerFilePath] string thisFile = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "004_Assets", "Resources"));
        }
    }
}
