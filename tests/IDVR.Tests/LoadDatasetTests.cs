using System;
using System.IO;
using IDVR.Volume;
using Xunit;

namespace IDVR.Tests
{
    public class LoadDatasetTests
    {
        [Fact]
        public void LoadingFromTheFormSetsTheDatasetAndTheReadyStatus()
        {
            string path = TestSupport.WriteVolume(8, 6, 4, (x, y, z) => 100 * x + 10 * y + z);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, path);

                DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
                Assert.Equal(new ushort[] { 8, 6, 4 }, loader.m_Dataset.VolumeDimension);
                Assert.Contains("Current Volume Dimension: 8 x 6 x 4", TestSupport.Get<System.Windows.Forms.StatusBarPanel>(form, "sbp_VolumeDimension").Text);
                Assert.Contains("- [loaded dataset] " + Path.GetFileName(path), form.Text);
            }
        }
    }
}
