/*
 * Checks the state after startup and two standalone pieces. The main window must open with its
 * menus, tabs, MDI canvas and a disabled Render button. The XML configuration loader must refuse a
 * file with the wrong root element. An ArcBall drag must produce a rotation about the vertical
 * axis.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDVR.Tools;
using Xunit;

namespace IDVR.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainWindowStartsWithItsMenusTabsAndCanvas()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                Assert.True(form.IsMdiContainer);
                // Four menu bar items and six render-control tab pages are expected.
                Assert.Equal(4, TestSupport.Get<TD.SandBar.MenuBar>(form, "mam_MenueBar").Items.Count);
                Assert.Equal(6, TestSupport.Get<TabControl>(form, "tab_RenderControl").TabPages.Count);
                OpenGLCanvas canvas = TestSupport.Get<OpenGLCanvas>(form, "m_Canvas");
                Assert.Same(form, canvas.MdiParent);
                Assert.Equal("No data is loaded", TestSupport.Get<StatusBarPanel>(form, "sbp_Status").Text);
                // The Render button stays disabled until data is loaded.
                Assert.False(TestSupport.Get<Button>(form, "but_Render").Enabled);
            }
        }

        [Fact]
        public void AConfigurationWithAnotherRootIsRefused()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // The root element is settings, which the loader must reject.
            File.WriteAllText(path, "<settings><appSettings/></settings>");

            // ThrowsAny accepts any exception type, so only the message text is checked.
            Exception refused = Assert.ThrowsAny<Exception>(() => new XMLParser(path).load_ConfigFile());
            Assert.Contains("is not a valid IDVR configuration file!", refused.Message);
        }

        [Fact]
        public void ADragFromTheCentreToTheRightEdgeTurnsAboutTheVerticalAxis()
        {
            // A 101×101 ball has its centre at (50, 50); the drag goes from there to the right
            // edge at x = 100.
            ArcBall arcBall = new ArcBall(101, 101);
            Vector4 rotation = new Vector4();
            arcBall.click(new PointF(50, 50));
            arcBall.drag(new PointF(100, 50), rotation);

            Matrix4 matrix = Matrix4.CreateIdentityMatrix();
            arcBall.CreateRotationMatrixFromVector4(matrix, rotation);
            Vector4 front = matrix.multiply_WithPoint(new Vector4(0, 0, 1, 1));

            // The rotation's x and z parts are near zero and its y part is above 0.7, so the axis
            // is vertical.
            Assert.True(Math.Abs(rotation.X) < 1e-9 && Math.Abs(rotation.Z) < 1e-9 && rotation.Y > 0.7);
            // Element (1, 1) stays 1, so the y axis is unchanged. The front point keeps y = 0, and
            // z < 0.99 shows it has turned away.
            Assert.Equal(1, matrix.getItem(1, 1), 6);
            Assert.Equal(0, front.Y, 6);
            Assert.True(front.Z < 0.99, "the front turns away: " + front.X + " " + front.Z);
        }
    }
}
