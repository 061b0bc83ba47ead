using System;
using System.Drawing;
using System.Windows.Forms;
using IDVR.Tools.OpenGLTools;
using TD.SandBar;
using Xunit;

namespace IDVR.Tests
{
    public class PreviewWindowTests
    {
        // Tools > Preview window on a loaded cube, then its Render button: the frame buffer has the
        // size of the preview panel, the cube is lit at its centre and the background fills the
        // corner; Clear puts the clear renderer back on the panel.
        [Fact]
        public void RenderShowsTheLitCubeInThePreviewAndClearEmptiesIt()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_PreviewWindow"), EventArgs.Empty);
                OpenGLPreviewCanvas preview = TestSupport.Get<OpenGLPreviewCanvas>(form, "m_PreviewCanvas");
                Assert.True(preview.Visible);

                byte[] frame = RenderPreview(preview);

                Size panel = TestSupport.Get<OpenGLPanel.OpenGLPanel>(preview, "panGL_Preview").Size;
                Assert.Equal(new Size(200, 200), panel);
                Assert.Equal(200 * 200 * 3, frame.Length);
                int[] centre = TestSupport.Pixel(frame, 100, 100);
                Assert.True(centre[0] + centre[1] + centre[2] > 60, "centre " + string.Join(",", centre));
                Assert.Equal(new int[] { 0, 0, 0 }, TestSupport.Pixel(frame, 0, 0));

                TestSupport.Call(preview, "perform_ActionButtonClick", TestSupport.Get<Button>(preview, "but_Clear"), EventArgs.Empty);
                Assert.IsType<ClearCanvasGL>(TestSupport.Get<OpenGLPanel.OpenGLPanel>(preview, "panGL_Preview").Code);
            }
        }

        // Closing the preview disposes it; the toolbar entry then builds a new one and hands it the
        // loaded dataset, view and light, so it renders the cube again. Both entries follow the
        // window, and the default-position entry moves it back to the corner.
        [Fact]
        public void TheToolbarReopensAClosedPreviewThatRendersAndDefaultPositionMovesItBack()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                MenuButtonItem menuItem = TestSupport.Get<MenuButtonItem>(form, "subItem_PreviewWindow");
                MenuButtonItem toolbarItem = TestSupport.Get<MenuButtonItem>(form, "tbSubItem_PreviewWindow");
                TestSupport.Call(form, "perform_ActionTbMenueButtonItemActivate", toolbarItem, EventArgs.Empty);
                OpenGLPreviewCanvas closed = TestSupport.Get<OpenGLPreviewCanvas>(form, "m_PreviewCanvas");
                closed.Close();
                Assert.False(menuItem.Checked || toolbarItem.Checked);

                TestSupport.Call(form, "perform_ActionTbMenueButtonItemActivate", toolbarItem, EventArgs.Empty);
                OpenGLPreviewCanvas preview = TestSupport.Get<OpenGLPreviewCanvas>(form, "m_PreviewCanvas");
                Assert.NotSame(closed, preview);
                Assert.True(preview.Visible && menuItem.Checked && toolbarItem.Checked);
                int[] centre = TestSupport.Pixel(RenderPreview(preview), 100, 100);
                Assert.True(centre[0] + centre[1] + centre[2] > 60, "centre " + string.Join(",", centre));

                preview.Location = new Point(300, 200);
                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_PreviewCanvasDefaultPosition"), EventArgs.Empty);
                Assert.Equal(new Point(0, 0), preview.Location);
            }
        }

        // Presses the preview's Render button, waits until it is READY again and gives back the frame
        // buffer its draw model shows.
        static byte[] RenderPreview(OpenGLPreviewCanvas preview)
        {
            TestSupport.Call(preview, "perform_ActionButtonClick", TestSupport.Get<Button>(preview, "but_Render"), EventArgs.Empty);
            TestSupport.WaitFor(() => TestSupport.Get<byte>(preview, "m_Status") == 1);
            return TestSupport.Get<DrawModelGLSW>(preview, "m_DrawModel").getFrameBuffer();
        }
    }
}
