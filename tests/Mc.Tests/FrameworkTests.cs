/*
 * Tests the frame codec and the text-table loader. Frames reach Decode in pieces through a byte
 * list that Decode trims as it takes whole frames; the table test points the Resources root at a
 * temporary folder and checks the parsed rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorvilio.Socket;
using Xunit;

namespace Mc.Tests
{
    public class SocketFrameTests
    {
        [Fact]
        public void DecodeWaitsForTheWholeFrameAndKeepsTheNextOne()
        {
            byte[] first = SocketModelEncoder.Encode(new SocketModel(7, 2, 701, 3, new byte[] { 9, 8, 7 }));
            byte[] second = SocketModelEncoder.Encode(new SocketModel(7, 2, 702));
            // Only half of the first frame is buffered, so Decode must return null and leave the
            // list unchanged.
            var cache = new List<byte>(first.Take(first.Length / 2));

            Assert.Null(SocketModelEncoder.Decode(ref cache));
            Assert.Equal(first.Length / 2, cache.Count);

            cache.AddRange(first.Skip(first.Length / 2));
            // Three bytes of the second frame follow, and they must stay in the list after the
            // first frame is taken.
            cache.AddRange(second.Take(3));
            SocketModel model = SocketModelEncoder.Decode(ref cache);
            Assert.Equal((ushort)7, model.ModuleCode);
            Assert.Equal((ushort)701, model.LogicCode);
            Assert.Equal((ushort)3, model.StateCode);
            Assert.Equal(new byte[] { 9, 8, 7 }, model.MessageBytes);
            Assert.Equal(second.Take(3), cache);
            Assert.Null(SocketModelEncoder.Decode(ref cache));

            cache.AddRange(second.Skip(3));
            SocketModel next = SocketModelEncoder.Decode(ref cache);
            Assert.Equal((ushort)702, next.LogicCode);
            // A model built without a body decodes with null MessageBytes.
            Assert.Null(next.MessageBytes);
            Assert.Empty(cache);
        }

        [Fact]
        public void DecodeRefusesAFrameWhoseLengthIsNegativeOrPastTheLimit()
        {
            foreach (int length in new[] { -1, 1024 * 1024 + 1 })
            {
                // The length goes first as four bytes in machine byte order, followed by 20
                // padding bytes.
                var cache = new List<byte>(System.BitConverter.GetBytes(length));
                cache.AddRange(new byte[20]);
                Assert.Throws<InvalidDataException>(() => SocketModelEncoder.Decode(ref cache));
            }
        }
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because RootPath is
    /// static.
    /// </summary>
    [Collection("Frame")]
    public class LocalDataTests
    {
        [Fact]
        public void TableTextParsesIntoEntities()
        {
            string root = Path.Combine(Path.GetTempPath(), "mc_ld_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "t"));
            // Rows use '=' between fields and the blank line must be skipped; field five is
            // RotationPreLevel and the last is OrderIndex.
            File.WriteAllText(Path.Combine(root, "t", "detail.txt"),
                "1=mc_double_triangle=双三角=2=20=NULL=NULL=1\r\n\r\n11=mc_pocket_cube=口袋立方=4=30=NULL=NULL=12\r\n");
            string resources = UnityEngine.Resources.RootPath;   // the puzzle engine's game reads its Resources in this process too
            UnityEngine.Resources.RootPath = root;

            List<LD_McDetailTable> rows = new LD_McDetailTable().Init("t/detail");
            // The root is restored straight after loading, before the assertions run.
            UnityEngine.Resources.RootPath = resources;

            Assert.Equal(new[] { 1, 11 }, rows.Select(r => r.id));
            LD_McDetailTable pocket = rows[1];
            Assert.Equal("mc_pocket_cube", pocket.McAssestName);
            Assert.Equal("口袋立方", pocket.NameCHN);
            Assert.Equal(30, pocket.RotationPreLevel);
            Assert.Equal(12, pocket.OrderIndex);
            Directory.Delete(root, true);
        }
    }
}
