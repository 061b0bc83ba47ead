/*
 * Exercises the main window's view and light controls on a loaded volume: toolbar buttons, menu
 * items, the view-direction combo box and mouse input on the OpenGL canvas, each reached through
 * its private handler. Results are read from the form's ImagePlane, its Light and the canvas's
 * proxy object. They are checked against values recomputed in the test, such as turns about Y by
 * ROTATIONSTEP or a rotation built with a separate ArcBall. Status bar texts are compared with
 * Shown's formatting of the same vectors, and a rendering theory checks that long volumes fill the
 * middle of the picture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDVR.Tools;
using IDVR.VolumeRenderer.RenderPrimitives;
using Xunit;

namespace IDVR.Tests
{
    public class ViewLightTests
    {
        [Fact]
        public void ToolbarTranslationZoomAndTurnMoveTheImagePlane()
        {
            using (Neu form = LoadedForm())
            {
                ImagePlane plane = TestSupport.Get<ImagePlane>(form, "m_ImagePlane");
                // stepLength and ROTATIONSTEP are read from the form, so the expected moves follow
                // whatever values it holds.
                float step = TestSupport.Get<float>(form, "stepLength");
                Vector3 horizontal = plane.getHorizontalViewVector();
                Vector3 leftUpper = plane.getCurrentLeftUpperPoint();

                Press(form, "tbb_TranslateLeft");
                Assert.True(step > 0);
                // Translating left adds step times the plane's horizontal view vector to the
                // upper-left corner.
                AssertClose(Vector3.Addition(leftUpper, horizontal.multSkalar(step)), plane.getCurrentLeftUpperPoint());

                double width = Width(plane);
                // Zooming in shrinks the plane's upper edge to 0.9 of its length, compared to nine
                // decimals.
                Press(form, "tbb_ZoomIn");
                Assert.Equal(0.9 * width, Width(plane), 9);

                // the axis box shows Y: counter-clockwise turns view and light by +ROTATIONSTEP about Y
                double angle = TestSupport.Get<double>(form, "ROTATIONSTEP");
                Press(form, "tbb_VPCCWRotation");
                // From the default direction (0, 0, 1), a turn by angle a about Y gives (sin a, 0,
                // cos a); the light's offset direction turns along with the view.
                Vector3 turned = new Vector3(Math.Sin(angle), 0, Math.Cos(angle));
                AssertClose(turned, plane.ViewDirection);
                AssertClose(turned, TestSupport.Get<Light>(form, "m_Light").OffsetLightDirection);
                Assert.Equal(Shown("View:   ", plane.ViewDirection), StatusText(form, "sbp_ViewDirection"));
            }
        }

        [Fact]
        public void LightTurnResetAndViewModeSetTheLightAndLeaveTheView()
        {
            using (Neu form = LoadedForm())
            {
                Light light = TestSupport.Get<Light>(form, "m_Light");
                ImagePlane plane = TestSupport.Get<ImagePlane>(form, "m_ImagePlane");
                double angle = TestSupport.Get<double>(form, "ROTATIONSTEP");

                Press(form, "tbb_LightCWRotation");
                // The clockwise light turn goes the other way, to (-sin a, 0, cos a), and leaves
                // the view at (0, 0, 1).
                AssertClose(new Vector3(-Math.Sin(angle), 0, Math.Cos(angle)), light.OffsetLightDirection);
                AssertClose(new Vector3(0, 0, 1), plane.ViewDirection);
                Assert.Equal(Shown("Light:   ", light.OffsetLightDirection), StatusText(form, "sbp_LightDirection"));

                TestSupport.Call(form, "perform_ActionTbMenueButtonItemActivate", TestSupport.Get<TD.SandBar.MenuButtonItem>(form, "tbSubItem_ResetLight"), EventArgs.Empty);
                AssertClose(new Vector3(0, 0, 1), light.OffsetLightDirection);

                // the view turn moves the light's base; the relative mode lights without it
                Press(form, "tbb_VPCCWRotation");
                AssertClose(plane.ViewDirection, light.OffsetLightDirection);
                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<TD.SandBar.MenuButtonItem>(form, "subItem_LightViewModeREL"), EventArgs.Empty);
                // The mode switch alone updates both the light direction and its status text, with
                // no further turn.
                AssertClose(new Vector3(0, 0, 1), light.OffsetLightDirection);
                Assert.Equal(Shown("Light:   ", light.OffsetLightDirection), StatusText(form, "sbp_LightDirection"));
            }
        }

        [Fact]
        public void LeftDragTurnsThePlaneAsTheArcBallSaysAndDoubleClickGivesBackTheDefaultView()
        {
            using (Neu form = LoadedForm())
            {
                ImagePlane plane = TestSupport.Get<ImagePlane>(form, "m_ImagePlane");
                OpenGLCanvas canvas = TestSupport.Get<OpenGLCanvas>(form, "m_Canvas");
                double angle = TestSupport.Get<double>(form, "ROTATIONSTEP");
                // The canvas's y axis runs downward, so the expected rotation feeds height - y to
                // the ArcBall for each point.
                int height = canvas.getCanvas().Height;

                // a toolbar turn first: the drag adds to it
                Press(form, "tbb_VPCCWRotation");
                Mouse(canvas, "mouseDown_OpenGLCanvas", MouseButtons.Left, 100, 128, 0);
                Mouse(canvas, "mouseMove_OpenGLCanvas", MouseButtons.Left, 140, 110, 0);
                Mouse(canvas, "mouseUp_OpenGLCanvas", MouseButtons.Left, 140, 110, 0);

                // A separate ArcBall of the canvas size replays the click at (100, 128) and the
                // drag to (140, 110) to build the rotation the drag should produce.
                ArcBall arcBall = new ArcBall(canvas.getCanvas().Width, height);
                arcBall.click(new PointF(100, height - 128));
                Vector4 quaternion = new Vector4();
                arcBall.drag(new PointF(140, height - 110), quaternion);
                Matrix4 drag = new Matrix4();
                arcBall.CreateRotationMatrixFromVector4(drag, quaternion);
                // The toolbar turn comes first in the product: expected = RotY(angle) × drag.
                Matrix4 expected = Matrix4.MultiplyMatices(Matrix4.CreateRotYMatrix(angle), drag);

                AssertClose(expected, plane.RotMatrix);
                // The view direction is that rotation applied to (0, 0, 1) as a point with w = 1.
                AssertClose(Turn(expected, new Vector3(0, 0, 1)), plane.ViewDirection);
                AssertClose(plane.ViewDirection, TestSupport.Get<Light>(form, "m_Light").OffsetLightDirection);
                Assert.Equal(Shown("View:   ", plane.ViewDirection), StatusText(form, "sbp_ViewDirection"));

                double width = Width(plane);
                // A wheel delta of 120 zooms by the same 0.9 as the toolbar button.
                Mouse(canvas, "mouseWheel_OpenGLCanvas", MouseButtons.None, 128, 128, 120);
                Assert.Equal(0.9 * width, Width(plane), 9);

                Mouse(canvas, "mouseDown_OpenGLCanvas", MouseButtons.Left, 128, 128, 0);
                // The double click resets the rotation, the proxy's transform and the view, and
                // also restores the width measured before the wheel zoom.
                TestSupport.Call(canvas, "m_OpenGLPanel_DoubleClick", canvas.getCanvas(), EventArgs.Empty);
                Mouse(canvas, "mouseUp_OpenGLCanvas", MouseButtons.Left, 128, 128, 0);
                AssertClose(Matrix4.CreateIdentityMatrix(), plane.RotMatrix);
                AssertClose(Matrix4.CreateIdentityMatrix(), canvas.ProxyObject.TransformationMatrix);
                AssertClose(new Vector3(0, 0, 1), plane.ViewDirection);
                Assert.Equal(width, Width(plane), 9);
            }
        }

        [Fact]
        public void ViewPresetTurnsPlaneLightAndProxyAndBecomesTheResetView()
        {
            using (Neu form = LoadedForm())
            {
                // Setting SelectedIndex raises the combo box's change event, so the preset is
                // applied without calling a handler.
                TestSupport.Get<TD.SandBar.ComboBoxItem>(form, "tbc_ViewDirection").ComboBox.SelectedIndex = 0;
                ImagePlane plane = TestSupport.Get<ImagePlane>(form, "m_ImagePlane");
                OpenGLCanvas canvas = TestSupport.Get<OpenGLCanvas>(form, "m_Canvas");

                AssertClose(new Vector3(1, 0, 0), plane.ViewDirection);
                // The canvas and the preview canvas hold the form's ImagePlane object itself, not
                // copies.
                Assert.Same(plane, canvas.ImagePlaneModel);
                Assert.Same(plane, TestSupport.Get<ImagePlane>(TestSupport.Get<OpenGLPreviewCanvas>(form, "m_PreviewCanvas"), "m_OriginalImagePlane"));
                AssertClose(new Vector3(1, 0, 0), TestSupport.Get<Light>(form, "m_Light").OffsetLightDirection);
                // Preset 0 looks along +X, and the proxy is turned a quarter turn about Y to
                // match.
                AssertClose(Matrix4.CreateRotYMatrix(Math.PI / 2), canvas.ProxyObject.TransformationMatrix);
                Assert.Equal(Shown("View:   ", plane.ViewDirection), StatusText(form, "sbp_ViewDirection"));

                Press(form, "tbb_VPCCWRotation");
                // After a preset, resetting the view returns to that preset instead of to (0, 0,
                // 1).
                TestSupport.Call(form, "perform_ActionTbMenueButtonItemActivate", TestSupport.Get<TD.SandBar.MenuButtonItem>(form, "tbSubItem_ResetVD"), EventArgs.Empty);
                AssertClose(new Vector3(1, 0, 0), plane.ViewDirection);
                AssertClose(Matrix4.CreateRotYMatrix(Math.PI / 2), canvas.ProxyObject.TransformationMatrix);
            }
        }

        // A slab that spans the longest side of a box twice as long as it is high and deep: the default
        // view (preset -1) and each preset show all of it across the middle of the picture.
        [Theory]
        [InlineData(48, 24, 24, -1)]
        [InlineData(48, 24, 24, 2)]
        [InlineData(24, 24, 48, 0)]
        [InlineData(24, 24, 48, 1)]
        public void TheViewShowsTheWholeOfALongVolume(int dimX, int dimY, int dimZ, int preset)
        {
            // Marks the slab's voxels: indices 2 to 45 on a side of 48 and 4 to 19 on a side of
            // 24, which get density 3000 while all others get 0.
            Func<int, int, bool> across = (v, dim) => dim == 48 ? v >= 2 && v < 46 : v >= 4 && v < 20;
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(dimX, dimY, dimZ, (x, y, z) => across(x, dimX) && across(y, dimY) && across(z, dimZ) ? 3000 : 0));
                // Preset -1 leaves the combo box untouched, so the default view is rendered.
                if (preset >= 0)
                    TestSupport.Get<TD.SandBar.ComboBoxItem>(form, "tbc_ViewDirection").ComboBox.SelectedIndex = preset;
                byte[] frame = TestSupport.Render(form, 2);

                // Three points along the middle row must exceed 100 in their first channel, while
                // the points above and below the middle must be pure black.
                foreach (int[] lit in new[] { new[] { 16, 16 }, new[] { 3, 16 }, new[] { 28, 16 } })
                    Assert.True(TestSupport.Pixel(frame, lit[0], lit[1])[0] > 100, "pixel " + lit[0] + "," + lit[1] + " is background");
                Assert.Equal(new int[] { 0, 0, 0 }, TestSupport.Pixel(frame, 16, 3));
                Assert.Equal(new int[] { 0, 0, 0 }, TestSupport.Pixel(frame, 16, 28));
            }
        }

        /// <summary>
        /// Returns a window with a 16-voxel cube loaded; the caller owns and disposes it.
        /// </summary>
        static Neu LoadedForm()
        {
            Neu form = TestSupport.CreateMainWindow();
            TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
            return form;
        }

        static void Press(Neu form, string button)
        {
            TestSupport.Call(form, "perform_ActionTbButtonActivate", TestSupport.Get<TD.SandBar.ButtonItem>(form, button), EventArgs.Empty);
        }

        /// <summary>
        /// Passes the canvas control as sender; delta carries the wheel amount and is 0 for button
        /// events.
        /// </summary>
        static void Mouse(OpenGLCanvas canvas, string handler, MouseButtons button, int x, int y, int delta)
        {
            TestSupport.Call(canvas, handler, canvas.getCanvas(), new MouseEventArgs(button, 1, x, y, delta));
        }

        /// <summary>
        /// The distance between the plane's two upper corners serves as its zoom measure.
        /// </summary>
        static double Width(ImagePlane plane)
        {
            return Vector3.Subtraction(plane.getCurrentRightUpperPoint(), plane.getCurrentLeftUpperPoint()).magnitude();
        }

        /// <summary>
        /// Multiplies the direction as a point with w = 1 and drops the fourth component.
        /// </summary>
        static Vector3 Turn(Matrix4 matrix, Vector3 direction)
        {
            return Vector4.GetVector3(matrix.multiply_WithPoint(new Vector4(direction, 1)));
        }

        static string StatusText(Neu form, string panel)
        {
            return TestSupport.Get<StatusBarPanel>(form, panel).Text;
        }

        // The status bar's form of a direction: each component rounded to one decimal.
        static string Shown(string prefix, Vector3 direction)
        {
            // Each component is converted to decimal and rounded to one place, e.g. 0.866 becomes
            // 0.9, and the parts are joined with "  |  ".
            return prefix + Math.Round(Convert.ToDecimal(direction.X), 1) + "  |  " + Math.Round(Convert.ToDecimal(direction.Y), 1) + "  |  " + Math.Round(Convert.ToDecimal(direction.Z), 1);
        }

        static void AssertClose(Vector3 expected, Vector3 actual)
        {
            // The difference vector must be shorter than 1e-9; on failure the message lists both
            // vectors.
            Assert.True(Vector3.Subtraction(expected, actual).magnitude() < 1e-9, "expected " + expected.X + "," + expected.Y + "," + expected.Z + " got " + actual.X + "," + actual.Y + "," + actual.Z);
        }

        static void AssertClose(Matrix4 expected, Matrix4 actual)
        {
            // Each of the 16 entries must match to nine decimal places.
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    Assert.Equal(expected.getItem(row, column), actual.getItem(row, column), 9);
        }
    }
}
