using System.Drawing;
using IDVR.Tools.OpenGLTools;
using Xunit;

namespace IDVR.Tests
{
    public class DrawModelTests
    {
        // A square RGB frame buffer, row 0 at the top, whose pixel (c, r) is (10c+1, 20r+2, 100+c+r).
        static byte[] FrameBuffer(int resolution)
        {
            byte[] buffer = new byte[resolution * resolution * 3];
            for (int r = 0; r < resolution; r++)
                for (int c = 0; c < resolution; c++)
                {
                    int i = (r * resolution + c) * 3;
                    buffer[i] = (byte)(10 * c + 1);
                    buffer[i + 1] = (byte)(20 * r + 2);
                    buffer[i + 2] = (byte)(100 + c + r);
                }
            return buffer;
        }

        [Fact]
        public void GetBitmapShowsTheFrameBufferUprightInItsOwnColours()
        {
            // canvas 4, resolution 2: every source pixel becomes a 2x2 block, row 0 stays the top
            Bitmap doubled = DrawModelGLSW.GetBitmap(FrameBuffer(2), 4, 4, 2);
            Assert.Equal(Color.FromArgb(1, 2, 100).ToArgb(), doubled.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(11, 2, 101).ToArgb(), doubled.GetPixel(3, 1).ToArgb());
            Assert.Equal(Color.FromArgb(1, 22, 101).ToArgb(), doubled.GetPixel(1, 3).ToArgb());

            // canvas 2, resolution 4: every bitmap pixel averages the 2x2 source pixels under it
            Bitmap averaged = DrawModelGLSW.GetBitmap(FrameBuffer(4), 2, 2, 4);
            Assert.Equal(Color.FromArgb(6, 12, 101).ToArgb(), averaged.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(26, 12, 103).ToArgb(), averaged.GetPixel(1, 0).ToArgb());
            Assert.Equal(Color.FromArgb(6, 52, 103).ToArgb(), averaged.GetPixel(0, 1).ToArgb());
        }
    }
}
