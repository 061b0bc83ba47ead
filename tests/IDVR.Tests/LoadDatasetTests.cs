/*
 * Drives the main window through dataset loading by calling its private handlers and reading its
 * fields by name through TestSupport. It then checks the loaded voxels, the histogram, the status
 * bar and the title. Two tests hand the loader a progress window that the user has already closed,
 * to check that closing it cancels the read or skips the gradients. The remaining tests check the
 * gradient direction on a density ramp in both estimation modes, and that a file without the .dat
 * ending is refused while the form stays in status 0.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IDVR.Volume;
using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;
using Xunit;

namespace IDVR.Tests
{
    public class LoadDatasetTests
    {
        [Fact]
        public void LoadingFromTheFormSetsTheDatasetAndTheReadyStatus()
        {
            // The density 100x + 10y + z gives every voxel of the 8 x 6 x 4 grid its own value, up
            // to 753. So voxel (3, 2, 1) must read 321, and no histogram bin counts more than one
            // voxel.
            string path = TestSupport.WriteVolume(8, 6, 4, (x, y, z) => 100 * x + 10 * y + z);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, path);

                DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
                Assert.Equal(new ushort[] { 8, 6, 4 }, loader.m_Dataset.VolumeDimension);
                Assert.Equal(321, loader.m_Dataset.VoxelDataset.getVoxelDensity(3, 2, 1));
                Assert.Equal(753, loader.m_Dataset.VoxelDataset.getVoxelDensity(7, 5, 3));
                Assert.Equal(1, loader.m_Dataset.getGeneralDataObject().getHistogramValue(321));
                // 999 lies above the largest density, 753, so its bin stays empty.
                Assert.Equal(0, loader.m_Dataset.getGeneralDataObject().getHistogramValue(999));
                Assert.Contains("Current Volume Dimension: 8 x 6 x 4", TestSupport.Get<StatusBarPanel>(form, "sbp_VolumeDimension").Text);
                Assert.Contains("- [loaded dataset] " + Path.GetFileName(path), form.Text);
            }
        }

        [Fact]
        public void ClosingTheProgressWindowCancelsTheLoadAndLeavesNoData()
        {
            string path = TestSupport.WriteCubeVolume(8);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // The dataset is loaded once before the hand-built read, so the null dataset
                // asserted below shows that the cancelled read also leaves no earlier data behind.
                TestSupport.LoadDataset(form, path);
                // Set up as loadDatasetFile does, with the progress window closed by the user.
                DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
                ProgressWin progress = new ProgressWin("Loading Process Control", "");
                progress.MdiParent = form;
                progress.Show();
                progress.Close();
                loader.FileName = path;
                loader.setProgressbarHandler(progress);
                // The loader gets two unstarted threads that call the form's ready and no-data
                // status methods; after the cancelled read, the test expects the no-data status.
                loader.setGUIHandler1(new System.Threading.Thread(() => TestSupport.Call(form, "setGUIElementsToReadyStatus")));
                loader.setGUIHandler2(new System.Threading.Thread(() => TestSupport.Call(form, "setGUIElementsToNoDataLoadedStatus")));
                Exception thrown = null;
                // The read runs on its own thread and stores any exception it throws, so a failure
                // reaches the assertion instead of going unhandled on that thread.
                System.Threading.Thread reading = new System.Threading.Thread(() => { try { loader.readDataFile(); } catch (Exception e) { thrown = e; } });
                reading.Start();

                // Waits both for the read thread to end and for m_SystemStatus to be 0, the value
                // this file pairs with "No data is loaded".
                TestSupport.WaitFor(() => !reading.IsAlive && TestSupport.Get<byte>(form, "m_SystemStatus") == 0);
                Assert.Null(thrown);
                Assert.Null(loader.m_Dataset);
                Assert.Equal("No data is loaded", TestSupport.Get<StatusBarPanel>(form, "sbp_Status").Text);
            }
        }

        [Fact]
        public void ClosingTheProgressWindowDuringTheGradientsLeavesThemToTheRenderer()
        {
            string path = TestSupport.WriteCubeVolume(64);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // The 4D regression mode is set before the file is chosen, so it is the mode the
                // gradient step of this load uses.
                TestSupport.Set(form, "m_GradientEstimationMode", (byte)GradientEstimationSW.BY_4DREGRESSION);
                OpenFileDialog dialog = TestSupport.Get<OpenFileDialog>(form, "openDia_LoadDataFile");
                dialog.FileName = path;
                TestSupport.Call(form, "perform_ActionOpenDialogOK", dialog, new System.ComponentModel.CancelEventArgs());
                DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
                ProgressWin progress = TestSupport.Get<ProgressWin>(loader, "m_ProgressbarHandler");
                // The progress window's title switches to the gradient stage, so the close below
                // happens while gradients are being computed.
                TestSupport.WaitFor(() => progress.Text == "Gradient Calculation Process");
                progress.Close();

                // Status 1 shows the load still ends as ready; only the precomputed gradients are
                // missing.
                TestSupport.WaitFor(() => TestSupport.Get<byte>(form, "m_SystemStatus") == 1);
                Assert.False(loader.m_Dataset.GradientsPreCalculated);
            }
        }

        [Theory]
        [InlineData(GradientEstimationSW.BY_DIFFERENCES)]
        [InlineData(GradientEstimationSW.BY_4DREGRESSION)]
        public void GradientsOfARampPointAlongTheRamp(sbyte mode)
        {
            // Density 300z rises only along z, so the exact gradient at the centre voxel (4, 4, 4)
            // has no x or y part. The check allows x and y up to about 44% of the length (sqrt(1 -
            // 0.81) = 0.436) and does not check the sign.
            string path = TestSupport.WriteVolume(9, 9, 9, (x, y, z) => 300 * z);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.Set(form, "m_GradientEstimationMode", (byte)mode);
                TestSupport.LoadDataset(form, path);

                float[] gradient = TestSupport.Get<DataLoader>(form, "m_VolumeData").m_Dataset.VoxelDataset.getVoxelGradient(4, 4, 4);
                Assert.True(Math.Abs(gradient[2]) > 0.9 * Math.Sqrt(gradient[0] * gradient[0] + gradient[1] * gradient[1] + gradient[2] * gradient[2]) && gradient[2] != 0,
                    string.Join(",", gradient));
            }
        }

        [Fact]
        public void AFileWithAnotherEndingIsRefused()
        {
            // The move only succeeds because WriteCubeVolume wrote a .dat file; the content stays
            // a valid volume and only the ending differs.
            string path = Path.ChangeExtension(TestSupport.WriteCubeVolume(4), ".raw");
            File.Move(Path.ChangeExtension(path, ".dat"), path);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                OpenFileDialog dialog = TestSupport.Get<OpenFileDialog>(form, "openDia_LoadDataFile");
                dialog.FileName = path;
                string message = TestSupport.CaptureMessageBox(() =>
                    TestSupport.Call(form, "perform_ActionOpenDialogOK", dialog, new System.ComponentModel.CancelEventArgs()));

                Assert.Equal("Error by reading the .dat-File: The choosen file is apparently not a .dat file.", message);
                // m_SystemStatus stays 0, the no-data value, so the refused file leaves the form
                // as it was.
                Assert.Equal(0, TestSupport.Get<byte>(form, "m_SystemStatus"));
            }
        }
    }
}
