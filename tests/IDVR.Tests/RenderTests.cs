/*
 * Exercises the render path end to end. Generated cube volumes are loaded through the form's open
 * handler and rendered through the Render button. The resulting frame buffer is compared with what
 * the canvas shows on screen and with the PNG that the save handler writes. Further tests stop a
 * running render while the canvas is the active MDI child and check the software DVR compositor on
 * its own. The last one checks that assigned Phong settings reach the next render and that Reset
 * restores the defaults.
 */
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
                // For size 16, the dense cube covers voxels 4 to 11 on each axis, since |x − 7.5|
                // < 4.
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                // At value 2 the frame is 32×32 RGB, hence the 3072 bytes asserted next.
                byte[] frame = TestSupport.Render(form, 2);

                Assert.Equal(32 * 32 * 3, frame.Length);
                // Pixel (16, 16) falls inside the cube's projection. The threshold of 60 on the
                // channel sum only requires it to be lit, not a particular colour.
                int[] centre = TestSupport.Pixel(frame, 16, 16);
                Assert.True(centre[0] + centre[1] + centre[2] > 60, "centre " + string.Join(",", centre));
                Assert.Equal(new int[] { 0, 0, 0 }, TestSupport.Pixel(frame, 0, 0));
                Assert.Equal("Ready", TestSupport.Get<StatusBarPanel>(form, "sbp_Status").Text);

                // The saved PNG's middle pixel must match the frame buffer's centre exactly.
                using (System.Drawing.Bitmap saved = TestSupport.SavePicture(form))
                {
                    System.Drawing.Color middle = saved.GetPixel(saved.Width / 2, saved.Height / 2);
                    Assert.Equal(centre, new int[] { middle.R, middle.G, middle.B });
                }
            }
        }

        // The first row from the top, in the middle column, that is not background.
        static int TopRow(System.Drawing.Bitmap picture)
        {
            int y = 0;
            // Stops at the first pixel whose brightness is 0.1 or more, counting down from the
            // top.
            while (picture.GetPixel(picture.Width / 2, y).GetBrightness() < 0.1)
                y++;
            return y;
        }

        static System.Drawing.Bitmap Screen(Neu form)
        {
            // Refreshing the canvas and pumping messages lets it paint, and the copy then reads
            // the pixels actually on screen rather than the frame buffer.
            Control canvas = TestSupport.Get<OpenGLCanvas>(form, "m_Canvas").getCanvas();
            canvas.Refresh();
            Application.DoEvents();
            System.Drawing.Bitmap screen = new System.Drawing.Bitmap(canvas.Width, canvas.Height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(screen))
                graphics.CopyFromScreen(canvas.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, canvas.Size);
            return screen;
        }

        [Fact]
        public void UpMovesTheCanvasPictureUpAsTheProxyAndTheSavedPictureIsTheCanvas()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                TestSupport.Render(form, 2);
                int before = TopRow(Screen(form));
                // Ten activations of translate-up, then a fresh render, so the picture on screen
                // reflects the moved view.
                for (int i = 0; i < 10; i++)
                    TestSupport.Call(form, "perform_ActionTbButtonActivate", TestSupport.Get<TD.SandBar.ButtonItem>(form, "tbb_TranslateUp"), EventArgs.Empty);
                TestSupport.Render(form, 2);

                int after = TopRow(Screen(form));
                // A smaller top row means the cube now starts higher on the canvas.
                Assert.True(after < before, before + " -> " + after);
                using (System.Drawing.Bitmap saved = TestSupport.SavePicture(form))
                    Assert.Equal(after, TopRow(saved));
            }
        }

        [Fact]
        public void AfterTheResolutionMovedTheSavedPictureIsTheRenderedOneAtTheCanvasSize()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                // Renders at value 16, which gives 256×256 pixels.
                byte[] frame = TestSupport.Render(form, 16);
                TrackBar resolution = TestSupport.Get<TrackBar>(form, "trb_ImageRes");
                // Value 12 is 192 pixels. The scroll handler is called so that the form reacts to
                // the new value.
                resolution.Value = 12;
                TestSupport.Call(form, "perform_ActionTrackBarScroll", resolution, EventArgs.Empty);
                // the view preset hands the canvas the new resolution while its frame buffer keeps the render
                TestSupport.Get<TD.SandBar.ComboBoxItem>(form, "tbc_ViewDirection").ComboBox.SelectedIndex = 0;

                System.Drawing.Bitmap saved = null;
                // CaptureMessageBox returns null when no message box appeared, so saving must
                // complete without showing one.
                Assert.Null(TestSupport.CaptureMessageBox(() => saved = TestSupport.SavePicture(form)));
                using (saved)
                {
                    // The width is the new canvas size, 192, not the 256 of the rendered frame.
                    Assert.Equal(192, saved.Width);
                    int differing = 0;
                    for (int y = 0; y < 192; y++)
                        for (int x = 0; x < 192; x++)
                        {
                            // x * 4 / 3 scales 192 columns onto 256. For example, x = 191 maps to
                            // 254 and x = 3 maps to 4.
                            int[] rendered = TestSupport.Pixel(frame, x * 4 / 3, y * 4 / 3);
                            System.Drawing.Color pixel = saved.GetPixel(x, y);
                            if (Math.Abs(pixel.R - rendered[0]) + Math.Abs(pixel.G - rendered[1]) + Math.Abs(pixel.B - rendered[2]) > 40)
                                differing++;
                        }
                    // 192 * 192 / 20 is 1843 in integer division, so at most 1842 pixels, under 5
                    // %, may exceed the channel difference of 40.
                    Assert.True(differing < 192 * 192 / 20, differing + " pixels differ");
                }
            }
        }

        [Fact]
        public void StopEndsTheRenderAlsoWhileTheCanvasIsTheActiveWindow()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // A 64³ cube gives the render far more work than the 16³ volumes used elsewhere.
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(64));
                OpenGLCanvas canvas = TestSupport.Get<OpenGLCanvas>(form, "m_Canvas");
                // The bar is set without calling its scroll handler; the Render button then starts
                // the render thread.
                TestSupport.Get<TrackBar>(form, "trb_ImageRes").Value = 16;
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_Render"), EventArgs.Empty);
                // the user clicks into the canvas, then on Stop
                canvas.Activate();
                Application.DoEvents();
                // Checks that the canvas really is the active MDI child before Stop is sent.
                Assert.Same(canvas, form.ActiveMdiChild);
                TestSupport.Call(form, "perform_ActionTbMenueButtonItemActivate", TestSupport.Get<TD.SandBar.MenuButtonItem>(form, "tbSubItem_StopRendering"), EventArgs.Empty);

                System.Threading.Thread rendering = TestSupport.Get<System.Threading.Thread>(form, "m_RenderingThread");
                // The thread is read after Stop, and the wait pumps messages until it has ended or
                // 60 s have passed.
                TestSupport.WaitFor(() => !rendering.IsAlive);
                // A stopped render leaves no frame buffer, a closed progress window and the status
                // "Ready".
                Assert.Null(canvas.DrawModel.getFrameBuffer());
                Assert.False(TestSupport.Get<ProgressWin>(form, "m_RenderingProgressWin").isWindowActive());
                Assert.Equal("Ready", TestSupport.Get<StatusBarPanel>(form, "sbp_Status").Text);
            }
        }

        // Front to back: red samples of opacity 0.5, twice, leave a quarter of a white background
        // to show, and the ray ends opaque.
        [Fact]
        public void BehindTwoHalfTransparentSamplesAQuarterOfTheBackgroundShows()
        {
            IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.DvrCompositingModelSW compositor = new IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.DvrCompositingModelSW();
            for (int i = 0; i < 2; i++)
                compositor.doCompositing(new IDVR.VolumeRenderer.RenderPrimitives.RaySample(new float[] { 1, 0, 0 }, 0.5f, 0));
            compositor.doCompositingBackground(new float[] { 1, 1, 1 });

            Assert.Equal(new float[] { 1, 0.25f, 0.25f }, compositor.Intensity);
            Assert.Equal(1f, compositor.Opacity);
        }

        [Fact]
        public void AssignedPhongSettingsChangeTheNextRenderAndResetBringsBackTheDefaults()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                // Centre pixel at the default Phong settings, kept for both comparisons below.
                int[] before = TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16);

                TestSupport.Get<NumericUpDown>(form, "nud_Ambient").Value = 0;
                TestSupport.Get<NumericUpDown>(form, "nud_Diffuse").Value = 0.2m;
                TestSupport.Get<NumericUpDown>(form, "nud_Specular").Value = 0;
                // The new values take effect only through the Assign button.
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_DVRAssign"), EventArgs.Empty);
                int[] after = TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16);

                // Only the blue channel is required to drop.
                Assert.True(after[2] < before[2], "before " + string.Join(",", before) + " after " + string.Join(",", after));

                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_DVRReset"), EventArgs.Empty);
                // Reset restores an ambient value of 0.5, and the next render must reproduce the
                // first centre pixel exactly.
                Assert.Equal(0.5m, TestSupport.Get<NumericUpDown>(form, "nud_Ambient").Value);
                Assert.Equal(before, TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16));
            }
        }
    }
}
