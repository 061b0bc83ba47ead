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

                SaveFileDialog dialog = TestSupport.Get<SaveFileDialog>(form, "saveDia_SaveRenderedPicture");
                dialog.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                dialog.FilterIndex = 2;
                TestSupport.Call(form, "perform_ActionSaveDialogOK", dialog, new System.ComponentModel.CancelEventArgs());
                using (System.Drawing.Bitmap saved = new System.Drawing.Bitmap(dialog.FileName))
                {
                    System.Drawing.Color middle = saved.GetPixel(saved.Width / 2, saved.Height / 2);
                    Assert.Equal(centre, new int[] { middle.R, middle.G, middle.B });
                }
            }
        }

        [Fact]
        public void AssignedPhongSettingsChangeTheNextRender()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(16));
                int[] before = TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16);

                TestSupport.Get<NumericUpDown>(form, "nud_Ambient").Value = 0;
                TestSupport.Get<NumericUpDown>(form, "nud_Diffuse").Value = 0.2m;
                TestSupport.Get<NumericUpDown>(form, "nud_Specular").Value = 0;
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_DVRAssign"), EventArgs.Empty);
                int[] after = TestSupport.Pixel(TestSupport.Render(form, 2), 16, 16);

                Assert.True(after[2] < before[2], "before " + string.Join(",", before) + " after " + string.Join(",", after));
            }
        }
    }
}
