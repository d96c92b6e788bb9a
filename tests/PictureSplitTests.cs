/*
 * Tests the plug-in through its one string entry point, which takes Key=Value pairs split by "|".
 * The tests check that Function=Test returns fixed pairs, that an unknown or missing Function is
 * echoed unchanged, and that PictureSplit on a plain 3700×1000 image returns Result=PASS and
 * writes two images with opposite black-outs.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Tests
{
    public class PictureSplitTests
    {
        [Fact]
        public void TestAnswersFixedValues()
        {
            // Spaces around "Function" and "Test" must be ignored, and the other input pair X=1
            // does not show up in the reply.
            Assert.Equal("A=1|B=2|C=3|D=4", new PictureSplit.PictureSplit().AME_Function(" Function = Test |X=1"));
        }

        [Fact]
        public void UnknownOrMissingFunctionComesBackUnchanged()
        {
            PictureSplit.PictureSplit plugIn = new PictureSplit.PictureSplit();
            Assert.Equal("Function=Other|X=1", plugIn.AME_Function("Function=Other|X=1"));
            Assert.Equal("X=1", plugIn.AME_Function("X=1"));
        }

        [Fact]
        public void PictureSplitWritesRingAndMuteAroundTheRegion()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Color colour = Color.FromArgb(40, 80, 120);
            // One flat colour means each pixel checked below is either that colour or black.
            using (Bitmap picture = new Bitmap(3700, 1000, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.Clear(colour);
                picture.Save(Path.Combine(folder, "a.png"), ImageFormat.Png);
            }

            // The output folder is the input folder, so the results sit beside a.png with Ring_
            // and Mute_ prefixes.
            string sIn = "Function=PictureSplit|FilePath=" + folder + "|PictureName=a.png|SplitPicturePath=" + folder;
            Assert.Equal("Result=PASS", new PictureSplit.PictureSplit().AME_Function(sIn));

            using (Bitmap ring = new Bitmap(Path.Combine(folder, "Ring_a.png")))
            using (Bitmap mute = new Bitmap(Path.Combine(folder, "Mute_a.png")))
            {
                foreach (Point inside in new[] { new Point(3300, 870), new Point(3600, 950) })
                {
                    Assert.Equal(Color.Black.ToArgb(), ring.GetPixel(inside.X, inside.Y).ToArgb());
                    Assert.Equal(colour.ToArgb(), mute.GetPixel(inside.X, inside.Y).ToArgb());
                }
                // (3601,900) and (3450,951) lie just past (3600,950), so the region's right edge
                // x=3600 and bottom edge y=950 are inclusive.
                foreach (Point outside in new[] { new Point(1150, 900), new Point(3601, 900), new Point(3450, 951) })
                {
                    Assert.Equal(colour.ToArgb(), ring.GetPixel(outside.X, outside.Y).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), mute.GetPixel(outside.X, outside.Y).ToArgb());
                }
            }
            Directory.Delete(folder, true);
        }
    }
}
