/*
 * Drives the main window's private handlers through TestSupport reflection to check that the
 * render-quality controls take effect. The density interpolation menu items and the sampling
 * distance must each change a rendered frame of a ramp volume. The resolution and canvas bars must
 * be clamped together under a sampling factor, and the sampling-distance box must keep its track
 * bar in range. The render-level combo must set three interpolation modes and leave the gradient
 * estimation mode as it was. Each test builds its own window in a using block, so the form is
 * disposed when the test ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TD.SandBar;
using Xunit;

namespace IDVR.Tests
{
    public class RenderQualityTests
    {
        /// <summary>
        /// An 8×8×8 volume whose density rises only along x, by 300 a step: 0 at x = 0 up to 2100
        /// at x = 7. Between voxels, trilinear and nearest-neighbour lookup can therefore give
        /// different values.
        /// </summary>
        static string RampVolume()
        {
            return TestSupport.WriteVolume(8, 8, 8, (x, y, z) => 300 * x);
        }

        [Fact]
        public void InterpolationAndSamplingDistanceChangeTheRender()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, RampVolume());
                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_DensityTL"), EventArgs.Empty);
                // A track bar value of 2 renders at 32×32 pixels (2 × 16).
                byte[] trilinear = TestSupport.Render(form, 2);

                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_DensityNN"), EventArgs.Empty);
                byte[] nearest = TestSupport.Render(form, 2);
                Assert.Equal("Density: NN", TestSupport.Get<StatusBarPanel>(form, "sbp_DenityMode").Text);
                // The message carries the byte sum of the trilinear frame, so a failure shows
                // whether that frame was blank.
                Assert.False(trilinear.SequenceEqual(nearest), "interpolation " + trilinear.Sum(b => (int)b));

                // Interpolation is still NN here, so any change from the nearest-neighbour frame
                // comes from the new sampling distance alone.
                EnterSamplingDistance(form, "2");
                Assert.False(nearest.SequenceEqual(TestSupport.Render(form, 2)), "sampling " + nearest.Sum(b => (int)b));
            }
        }

        // A bar moved past what the sampling factor allows is set back to the limit, and the other bar
        // follows it: x4 subsampling has the canvas four times the image, x4 supersampling the reverse.
        [Theory]
        [InlineData("trb_ImageRes", 4, 4, 16)]
        [InlineData("trb_CanvasSize", 0, 16, 4)]
        public void ResolutionAndCanvasBarsStayInStepAtTheirLimits(string bar, int samplingFactor, int imageRes, int canvasSize)
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.Get<ComboBox>(form, "cob_SamplingFactor").SelectedIndex = samplingFactor;
                TrackBar moved = TestSupport.Get<TrackBar>(form, bar);
                // The bar goes first to 2 and then to 16, and the scroll handler runs after each
                // move. The final 16 is past the limit. With index 4 on trb_ImageRes the image bar
                // ends at 4 and the canvas at 16. With index 0 on trb_CanvasSize the canvas ends
                // at 4 and the image at 16.
                foreach (int value in new[] { 2, 16 })
                {
                    moved.Value = value;
                    TestSupport.Call(form, "perform_ActionTrackBarScroll", moved, EventArgs.Empty);
                }

                Assert.Equal(imageRes, TestSupport.Get<TrackBar>(form, "trb_ImageRes").Value);
                Assert.Equal(canvasSize, TestSupport.Get<TrackBar>(form, "trb_CanvasSize").Value);
            }
        }

        static void EnterSamplingDistance(Neu form, string text)
        {
            TextBox box = TestSupport.Get<TextBox>(form, "tex_SamplingDist");
            box.Text = text;
            // Only the Enter key handler commits the typed text; setting Text alone does not reach
            // the track bar.
            TestSupport.Call(form, "perform_ActionTextboxKeydown", box, new KeyEventArgs(Keys.Enter));
        }

        // The box raises a distance below 0.1 to 0.1 (at 0 the ray caster's sample count is infinite)
        // and, after any entry, shows what the track bar holds, so that Enter on the shown text keeps it.
        [Theory]
        [InlineData("0", 1)]
        [InlineData("x", 7)]
        public void SamplingDistanceBoxKeepsTheTrackBarRange(string text, int expected)
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // "0" is raised to 0.1 and lands on track bar value 1. The non-numeric "x" is
                // expected to leave the value 7 on the bar.
                EnterSamplingDistance(form, text);
                Assert.Equal(expected, TestSupport.Get<TrackBar>(form, "trb_SamplingDist").Value);

                // Entering the box's own text again must give the same value, which shows the box
                // was rewritten from the track bar.
                EnterSamplingDistance(form, TestSupport.Get<TextBox>(form, "tex_SamplingDist").Text);
                Assert.Equal(expected, TestSupport.Get<TrackBar>(form, "trb_SamplingDist").Value);
            }
        }

        [Theory]
        [InlineData(0, 1, 1, 1)]
        [InlineData(1, 1, 1, 0)]
        [InlineData(2, 0, 0, 0)]
        public void RenderLevelsSetTheInterpolationModesAndKeepTheGradientMode(int level, byte density, byte gradient, byte voxelID)
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // The estimation mode is set to 1 beforehand, so the last assert can show that
                // changing the level does not reset it.
                TestSupport.Set(form, "m_GradientEstimationMode", (byte)1);
                ComboBox levels = TestSupport.Get<ComboBoxItem>(form, "tbc_RenderLevel").ComboBox;
                // Selecting (level + 1) % 3 first makes the next assignment a real change, so its
                // handler runs even if level was already selected. For level 0 the index goes 1,
                // then 0.
                levels.SelectedIndex = (level + 1) % 3;
                levels.SelectedIndex = level;

                // Expected modes (density, gradient, voxel ID): level 0 gives 1, 1, 1; level 1
                // gives 1, 1, 0; level 2 gives 0, 0, 0.
                Assert.Equal(density, TestSupport.Get<byte>(form, "m_DensityInterpolationMode"));
                Assert.Equal(gradient, TestSupport.Get<byte>(form, "m_GradientInterpolationMode"));
                Assert.Equal(voxelID, TestSupport.Get<byte>(form, "m_VoxelIDInterpolationMode"));
                Assert.Equal(1, TestSupport.Get<byte>(form, "m_GradientEstimationMode"));
            }
        }
    }
}
