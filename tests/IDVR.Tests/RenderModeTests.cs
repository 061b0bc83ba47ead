/*
 * Loads small test volumes, assigns MIP, contour or tone rendering to the general object through
 * the render-control tabs, and checks the renderer's mode, its compositor state and rendered pixel
 * colours. The helpers select a tab and then press its Assign button, whose name follows the tab
 * name, with "MIP" spelled "Mip" in control names. Threshold tests move a track bar or type a
 * value, and check that reset and Enter keep the track bar, text box and compositor threshold in
 * agreement. Colour tests check that reset and tab switching show the object's assigned colours,
 * not ones only picked in the dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDVR.Volume;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels;
using Xunit;

namespace IDVR.Tests
{
    // MIP, contour and tone rendering as the render-control tabs assign them to the loaded object.
    public class RenderModeTests
    {
        // A ball of radius 6 in a 16^3 box: density 2000, or the given one, with a core of radius
        // 2.5 at 4000. Its edge to the empty box is sharp, so the gradient there is strong.
        static string Ball(int shellDensity)
        {
            return TestSupport.WriteVolume(16, 16, 16, (x, y, z) =>
            {
                // Uses the same distance from the grid centre, 7.5, midway between voxels 7 and 8.
                double r = Math.Sqrt((x - 7.5) * (x - 7.5) + (y - 7.5) * (y - 7.5) + (z - 7.5) * (z - 7.5));
                return r < 2.5 ? 4000 : r < 6 ? shellDensity : 0;
            });
        }

        // Shows the tab ("MIP", "Contour" or "Tone") as a click on it does and presses its Assign.
        static void Assign(Neu form, string tab)
        {
            TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_" + tab);
            // "MIP" maps to the control prefix "Mip", so this presses but_MipAssign,
            // but_ContourAssign or but_ToneAssign.
            TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_" + (tab == "MIP" ? "Mip" : tab) + "Assign"), EventArgs.Empty);
        }

        static RendererSW Renderer(Neu form)
        {
            // Casts the general object's RenderModel to RendererSW so its mode and compositor can
            // be read.
            return (RendererSW)TestSupport.Get<DataLoader>(form, "m_VolumeData").m_Dataset.getGeneralDataObject().RenderModel;
        }

        [Fact]
        public void MipShowsTheBrightestDensityAlongTheRay()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, Ball(2000));
                Assign(form, "MIP");
                byte[] frame = TestSupport.Render(form, 2);

                Assert.Equal(RendererSW.LIN_MIP_LMIP, Renderer(form).getRenderMode());
                // white MIP colour: the grey level is density / 4096 * 255
                Assert.Equal(new int[] { 249, 249, 249 }, TestSupport.Pixel(frame, 16, 16));
                int[] shell = TestSupport.Pixel(frame, 24, 16);
                // The shell at 2000 gives 2000 / 4096 * 255 = 124.5, hence 125 within 2; equal red
                // and blue keep the pixel grey.
                Assert.True(Math.Abs(shell[0] - 125) <= 2 && shell[0] == shell[2], "shell " + string.Join(",", shell));
            }
        }

        [Fact]
        public void ContourShowsBrightRimsAndADarkInside()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, Ball(4000));
                Assign(form, "Contour");
                byte[] frame = TestSupport.Render(form, 2);

                Assert.Equal(RendererSW.LIN_CONTOUR_LMIP, Renderer(form).getRenderMode());
                // Pixel (4, 16) lies on the sharp edge to the empty box, where the gradient is
                // strong and the rim reaches full white.
                Assert.Equal(new int[] { 255, 255, 255 }, TestSupport.Pixel(frame, 4, 16));
                int[] inside = TestSupport.Pixel(frame, 16, 16);
                // Ball(4000) gives core and shell the same density, so inside the ball the density
                // is flat and the pixel stays below 20.
                Assert.True(inside[0] < 20, "inside " + string.Join(",", inside));
            }
        }

        [Fact]
        public void ToneIsWarmOnTheLitSideAndColdOnTheOther()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, Ball(4000));
                // the light turns about Y from the view direction: it comes in from the right
                TestSupport.Get<TD.SandBar.ComboBoxItem>(form, "tbc_LightRotationAxis").ComboBox.SelectedItem = "Y";
                // Calls the toolbar handler for one clockwise turn about the axis just chosen.
                TestSupport.Call(form, "perform_ActionTbButtonActivate", TestSupport.Get<TD.SandBar.ButtonItem>(form, "tbb_LightCWRotation"), EventArgs.Empty);
                Assign(form, "Tone");
                byte[] frame = TestSupport.Render(form, 2);

                Assert.Equal(RendererSW.LIN_TONE_LMIP, Renderer(form).getRenderMode());
                int[] lit = TestSupport.Pixel(frame, 26, 16), unlit = TestSupport.Pixel(frame, 5, 16);
                // On the right, at x 26, red and green must each exceed twice the blue; on the
                // left, at x 5, blue must exceed both red and green by over 20.
                Assert.True(lit[0] > 2 * lit[2] && lit[1] > 2 * lit[2], "lit " + string.Join(",", lit));       // yellow
                Assert.True(unlit[2] > unlit[0] + 20 && unlit[2] > unlit[1] + 20, "unlit " + string.Join(",", unlit)); // blue
            }
        }

        /// <summary>
        /// The contour and tone track bars scale by 100, so 36 stands for 0.36 and the reset value
        /// 100 for a threshold of 1. For MIP the track bar holds the threshold itself, 255.
        /// </summary>
        [Theory]
        [InlineData("MIP", 1000, 255, "255")]
        [InlineData("Contour", 36, 100, "1")]
        [InlineData("Tone", 36, 100, "1")]
        public void ResetBringsBackTheConfiguredThreshold(string tab, int moved, int trackBar, string text)
        {
            string name = tab == "MIP" ? "Mip" : tab;
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                Assign(form, tab);
                TestSupport.Get<TrackBar>(form, "trb_" + name + "Threshold").Value = moved;
                // Setting Value in code does not raise TrackBar's Scroll event, so the form's
                // scroll handler is called directly.
                TestSupport.Call(form, "perform_ActionTrackBarScroll", TestSupport.Get<TrackBar>(form, "trb_" + name + "Threshold"), EventArgs.Empty);
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_" + name + "Reset"), EventArgs.Empty);

                Assert.Equal(trackBar, TestSupport.Get<TrackBar>(form, "trb_" + name + "Threshold").Value);
                Assert.Equal(text, TestSupport.Get<TextBox>(form, "tex_" + name + "Threshold").Text);
                // The reset threshold must also reach the compositor, as the text read as a float.
                Assert.Equal(Convert.ToSingle(text), ((LMipCompositingModelSW)Renderer(form).getCompositor()).Threshold);
            }
        }

        [Theory]
        [InlineData("MIP", "300", 300, 300f)]
        [InlineData("Contour", "0.36", 36, 0.36f)]
        [InlineData("Tone", "0.36", 36, 0.36f)]
        public void ATypedThresholdMovesTheTrackBarAndIsAssigned(string tab, string typed, int trackBar, float threshold)
        {
            string name = tab == "MIP" ? "Mip" : tab;
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_" + tab);
                TextBox box = TestSupport.Get<TextBox>(form, "tex_" + name + "Threshold");
                box.Text = typed;
                // Enter, passed to the key-down handler, commits the typed text before Assign.
                TestSupport.Call(form, "perform_ActionTextboxKeydown", box, new KeyEventArgs(Keys.Enter));
                Assign(form, tab);

                Assert.Equal(trackBar, TestSupport.Get<TrackBar>(form, "trb_" + name + "Threshold").Value);
                // Compares to 4 decimal places, since 0.36 is not exact as a float.
                Assert.Equal(threshold, ((LMipCompositingModelSW)Renderer(form).getCompositor()).Threshold, 4);
            }
        }

        [Fact]
        public void ResetAfterAPickedColourRendersInTheDefaultColour()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, Ball(2000));
                TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_MIP");
                TestSupport.PickColour(TestSupport.Get<ColorDialog>(form, "colDia_MipColor"), Color.Red, () =>
                    TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_MipColor"), EventArgs.Empty));
                Assign(form, "MIP");
                // The 4000 core in red MIP gives 249 in the red channel only.
                Assert.Equal(new int[] { 249, 0, 0 }, TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16));
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_MipReset"), EventArgs.Empty);

                // Reset puts the colour label back to white, and the next render is grey again.
                Assert.Equal(Color.White.ToArgb(), TestSupport.Get<Label>(form, "lab_MipColor").BackColor.ToArgb());
                Assert.Equal(new int[] { 249, 249, 249 }, TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16));
            }
        }

        [Fact]
        public void BackOnTheToneTabTheControlsShowTheObjectsToneSettings()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_Tone");
                TestSupport.Get<ColorDialog>(form, "colDia_ToneColorWarm").Color = Color.Red;
                Assign(form, "Tone");
                // a colour chosen but not assigned
                TestSupport.Get<ColorDialog>(form, "colDia_ToneColorWarm").Color = Color.Lime;
                TestSupport.Get<Label>(form, "lab_ToneColWarm").BackColor = Color.Lime;
                // Leaving the tab and coming back must replace the unassigned lime with the red
                // the object holds, in both the dialog and the label.
                TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_MIP");
                TestSupport.Get<TabControl>(form, "tab_RenderControl").SelectedTab = TestSupport.Get<TabPage>(form, "tabPage_Tone");

                Assert.Equal(Color.Red.ToArgb(), TestSupport.Get<ColorDialog>(form, "colDia_ToneColorWarm").Color.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), TestSupport.Get<Label>(form, "lab_ToneColWarm").BackColor.ToArgb());
            }
        }
    }
}
