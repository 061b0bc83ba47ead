using System;
using System.Windows.Forms;
using Xunit;

namespace IDVR.Tests
{
    public class RenderTests
    {
        [Fact]
        public void RenderShowsTheLitCubeOnTheBackground()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                byte[] frame = TestSupport.Render(form, 2);

                Assert.Equal(32 * 32 * 3, frame.Length);
                int[] centre = TestSupport.Pixel(frame, 16, 16);
                Assert.True(centre[0] + centre[1] + centre[2] > 60, "centre " + string.Join(",", centre));
                Assert.Equal(new int[] { 0, 0, 0 }, TestSupport.Pixel(frame, 0, 0));
                Assert.Equal("Ready", TestSupport.Get<StatusBarPanel>(form, "sbp_Status").Text);
            }
        }
    }
}
