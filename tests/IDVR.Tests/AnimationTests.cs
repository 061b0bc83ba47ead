using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TD.SandBar;
using Xunit;

namespace IDVR.Tests
{
    public class AnimationTests
    {
        // A dense box off the Y axis: it looks different from every side it turns to.
        static string WriteBoxVolume()
        {
            return TestSupport.WriteVolume(16, 16, 16, (x, y, z) => x >= 2 && x < 8 && y >= 4 && y < 12 && z >= 4 && z < 12 ? 4000 : 0);
        }

        // Tools > Animation editor on the loaded volume at 32x32, then three frames of 30 degrees
        // about Y typed into the editor's controls; Start renders them into the folder.
        static AnimationWin StartAnimation(Neu form, string folder, bool lightFixed)
        {
            TrackBar resolution = TestSupport.Get<TrackBar>(form, "trb_ImageRes");
            resolution.Value = 2;
            TestSupport.Call(form, "perform_ActionTrackBarScroll", resolution, EventArgs.Empty);
            TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_AnimationEditor"), EventArgs.Empty);
            AnimationWin editor = Application.OpenForms.OfType<AnimationWin>().Last();

            TestSupport.Get<TextBox>(editor, "teb_SaveDirectory").Text = folder;
            TestSupport.Get<ComboBox>(editor, "cob_RotationAxis").SelectedIndex = 1;
            TestSupport.Get<NumericUpDown>(editor, "nud_RotationAngle").Value = 30;
            TestSupport.Get<NumericUpDown>(editor, "nud_AnimationScope").Value = 90;
            TestSupport.Get<NumericUpDown>(editor, "nud_FramesPerSec").Value = 1;
            TestSupport.Get<CheckBox>(editor, "chb_LightPosFixed").Checked = lightFixed;
            TestSupport.Call(editor, "perform_ActionButtonClick", TestSupport.Get<Button>(editor, "but_Start"), EventArgs.Empty);
            return editor;
        }

        static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        // The RGB bytes of every pixel of a saved frame.
        static byte[] Pixels(string path)
        {
            using (Bitmap frame = new Bitmap(path))
            {
                byte[] pixels = new byte[frame.Width * frame.Height * 3];
                for (int y = 0; y < frame.Height; y++)
                    for (int x = 0; x < frame.Width; x++)
                    {
                        Color c = frame.GetPixel(x, y);
                        int i = 3 * (y * frame.Width + x);
                        pixels[i] = c.R; pixels[i + 1] = c.G; pixels[i + 2] = c.B;
                    }
                return pixels;
            }
        }

        // The editor opened from the Tools menu shows the frame count of its settings; Start
        // writes one 32x32 TIFF a frame into the typed folder, each showing the box turned further;
        // Back closes the editor and unticks its menu entry.
        [Fact]
        public void StartWritesOneTurnedTiffPerFrameIntoTheFolder()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, WriteBoxVolume());
                string folder = NewFolder();
                AnimationWin editor = StartAnimation(form, folder, false);

                Assert.Equal("Framecount to be rendered: 3", TestSupport.Get<StatusBarPanel>(editor, "stp_FrameCount").Text);
                Assert.Equal(new[] { "1.tiff", "2.tiff", "3.tiff" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
                byte[][] frames = Enumerable.Range(1, 3).Select(n => Pixels(Path.Combine(folder, n + ".tiff"))).ToArray();
                Assert.Equal(32 * 32 * 3, frames[0].Length);
                Assert.NotEqual(frames[0], frames[1]);
                Assert.NotEqual(frames[1], frames[2]);
                Assert.NotEqual(frames[0], frames[2]);

                TestSupport.Call(editor, "perform_ActionButtonClick", TestSupport.Get<Button>(editor, "but_Back"), EventArgs.Empty);
                Assert.DoesNotContain(editor, Application.OpenForms.OfType<AnimationWin>());
                Assert.False(TestSupport.Get<MenuButtonItem>(form, "subItem_AnimationEditor").Checked);
            }
        }

        // With the light fixed the camera turns away from the light: the face lit at the start
        // turns aside and takes its light along, so fewer pixels are lit each frame and, a quarter
        // turn on, the face seen head-on is mostly dark (a light that turns along lights it).
        [Fact]
        public void AFixedLightStaysOnTheFaceItLitWhileTheVolumeTurns()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, WriteBoxVolume());
                string folder = NewFolder();
                AnimationWin editor = StartAnimation(form, folder, true);
                editor.Close();

                int[] lit = new int[3], box = new int[3];
                for (int n = 0; n < 3; n++)
                {
                    byte[] pixels = Pixels(Path.Combine(folder, (n + 1) + ".tiff"));
                    for (int i = 0; i < pixels.Length; i += 3)
                    {
                        if (pixels[i] > 128) lit[n]++;
                        if (pixels[i + 2] > 0) box[n]++;
                    }
                }
                string counts = "lit " + string.Join(",", lit) + " of " + string.Join(",", box);
                Assert.True(lit[0] > lit[1] && lit[1] > lit[2], counts);
                Assert.True(lit[2] * 4 < box[2], counts);
            }
        }

        // With the hardware renderer chosen, Tools > Animation editor opens nothing.
        [Fact]
        public void TheEditorDoesNotOpenWithTheHardwareRenderer()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                int open = Application.OpenForms.OfType<AnimationWin>().Count();

                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_Hardware"), EventArgs.Empty);
                TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_AnimationEditor"), EventArgs.Empty);

                Assert.Equal(open, Application.OpenForms.OfType<AnimationWin>().Count());
                Assert.False(TestSupport.Get<MenuButtonItem>(form, "subItem_AnimationEditor").Checked);
            }
        }
    }
}
