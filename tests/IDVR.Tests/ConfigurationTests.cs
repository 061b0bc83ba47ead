/*
 * Checks that configuration survives a save and load and that bad values are refused. The first
 * test sets DataLoader's static defaults and the main window's controls, saves through the save
 * dialog's handler, resets to the shipped config.xml, loads the saved file and compares every
 * default. The second test feeds an ambient value that is out of range and expects the load to
 * fail with a message naming the key. DataLoader's defaults are static and outlive each form, so
 * both tests reload the shipped file in finally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDVR.Tools;
using IDVR.Volume;
using Xunit;

namespace IDVR.Tests
{
    public class ConfigurationTests
    {
        // DataLoader's defaults are static: give them back the shipped config.xml's values.
        static void RestoreShippedConfiguration()
        {
            new XMLParser(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataLoader.configFileName)).load_ConfigFile();
        }

        static void SetValue(Neu form, string name, decimal value)
        {
            TestSupport.Get<NumericUpDown>(form, name).Value = value;
        }

        [Fact]
        public void SavedConfigurationLoadsBackIntoEveryDefault()
        {
            // A fresh GUID name keeps concurrent runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                using (Neu form = TestSupport.CreateMainWindow())
                {
                    DataLoader.DensityScope = 256;
                    DataLoader.Default_DataFileDirectory = "/tmp/data";
                    DataLoader.Default_MaskFileDirectory = "/tmp/mask";
                    DataLoader.Default_TransFuncFileDirectory = "/tmp/tf";
                    DataLoader.Default_ConfigFileDirectory = "/tmp/cfg";
                    DataLoader.MaxUsableMemory = 123;
                    SetValue(form, "nud_Ambient", 0.35m); SetValue(form, "nud_Diffuse", 0.6m);
                    SetValue(form, "nud_Specular", 0.25m); SetValue(form, "nud_SpExponent", 20);
                    TestSupport.Get<TrackBar>(form, "trb_SamplingDist").Value = 15;
                    SetValue(form, "nud_GradientThreshold", 0.05m); SetValue(form, "nud_OpacityThreshold", 0.9m);
                    SetValue(form, "nud_DepthK1", 0.75m); SetValue(form, "nud_DepthK2", 0.2m);
                    TestSupport.Get<TrackBar>(form, "trb_MipThreshold").Value = 1000;
                    TestSupport.Get<ColorDialog>(form, "colDia_MipColor").Color = Color.FromArgb(10, 20, 30);
                    TestSupport.Get<TrackBar>(form, "trb_ContourThreshold").Value = 37;
                    SetValue(form, "nud_ContourGradient", 0.55m); SetValue(form, "nud_ContourExponent", 7);
                    SetValue(form, "nud_ContourKTF", 0.3m);
                    TestSupport.Get<ColorDialog>(form, "colDia_ContourColor").Color = Color.FromArgb(40, 50, 60);
                    TestSupport.Get<TrackBar>(form, "trb_ToneThreshold").Value = 64;
                    SetValue(form, "nud_ToneGradient", 0.45m); SetValue(form, "nud_ToneKW", 0.7m);
                    SetValue(form, "nud_ToneKC", 0.15m); SetValue(form, "nud_ToneKTF", 0.85m);
                    TestSupport.Get<ColorDialog>(form, "colDia_ToneColorWarm").Color = Color.FromArgb(200, 100, 0);
                    TestSupport.Get<ColorDialog>(form, "colDia_ToneColorCold").Color = Color.FromArgb(0, 100, 200);

                    SaveFileDialog save = TestSupport.Get<SaveFileDialog>(form, "saveDia_SaveConfigFile");
                    save.FileName = path;
                    // CaptureMessageBox returns the text of the message box the handler shows, so
                    // the save's success is checked by its message.
                    Assert.Equal("Configuration saving process: All configuration values are saved successfully!",
                        TestSupport.CaptureMessageBox(() => TestSupport.Call(form, "perform_ActionSaveDialogOK", save, new CancelEventArgs())));

                    // Resetting before the load is what makes the test prove anything. Without it,
                    // the values set directly above would still be in DataLoader even if the file
                    // had not stored them.
                    RestoreShippedConfiguration();
                    new XMLParser(path).load_ConfigFile();
                }

                Assert.Equal(256, DataLoader.DensityScope);
                Assert.Equal(new[] { "/tmp/data", "/tmp/mask", "/tmp/tf", "/tmp/cfg" }, new[] { DataLoader.Default_DataFileDirectory,
                    DataLoader.Default_MaskFileDirectory, DataLoader.Default_TransFuncFileDirectory, DataLoader.Default_ConfigFileDirectory });
                Assert.Equal(123, DataLoader.MaxUsableMemory);
                Assert.Equal(new[] { 0.35f, 0.6f, 0.25f }, new[] { DataLoader.Default_Ambient, DataLoader.Default_Diffuse, DataLoader.Default_Specular });
                Assert.Equal(20, DataLoader.Default_SpExponent);
                // The sampling-distance track bar was set to 15 and comes back as 1.5, so it is
                // saved in tenths.
                Assert.Equal(new[] { 1.5f, 0.05f, 0.9f, 0.75f, 0.2f }, new[] { DataLoader.Default_SamplingDistance,
                    DataLoader.Default_GradientThreshold, DataLoader.Default_OpacityThreshold, DataLoader.Default_K1DepthCueing, DataLoader.Default_K2DepthCueing });
                // The MIP threshold track bar is not scaled: 1000 stays 1000.
                Assert.Equal(1000, DataLoader.Default_MipThreshold);
                // Colours are compared as ARGB integers because Color equality also weighs how a
                // colour was made, not just its channels.
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), DataLoader.Default_MipColor.ToArgb());
                // The contour track bar at 37 comes back as 0.37, so it is saved in hundredths;
                // the tone threshold below works the same way, with 64 giving 0.64.
                Assert.Equal(new[] { 0.37f, 0.55f, 0.3f }, new[] { DataLoader.Default_ContourThreshold,
                    DataLoader.Default_ContourGradientThreshold, DataLoader.Default_ContourKTF });
                Assert.Equal(7, DataLoader.Default_ContourExponent);
                Assert.Equal(Color.FromArgb(40, 50, 60).ToArgb(), DataLoader.Default_ContourColor.ToArgb());
                Assert.Equal(new[] { 0.64f, 0.45f, 0.7f, 0.15f, 0.85f }, new[] { DataLoader.Default_ToneThreshold,
                    DataLoader.Default_ToneMagnitudeThreshold, DataLoader.Default_ToneKWarm, DataLoader.Default_ToneKCold, DataLoader.Default_ToneKTF });
                Assert.Equal(Color.FromArgb(200, 100, 0).ToArgb(), DataLoader.Default_ToneWarmColor.ToArgb());
                Assert.Equal(Color.FromArgb(0, 100, 200).ToArgb(), DataLoader.Default_ToneColdColor.ToArgb());
            }
            finally
            {
                // Runs even after a failed assertion, so later tests start from the shipped
                // defaults.
                RestoreShippedConfiguration();
                File.Delete(path);
            }
        }

        [Fact]
        public void ValueOutOfRangeIsRefusedNamingTheKey()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // This relies on the shipped file holding exactly key="ambient" value="0.5". If it
            // does not, Replace changes nothing and the expected exception never comes.
            File.WriteAllText(path, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataLoader.configFileName))
                .Replace("key=\"ambient\" value=\"0.5\"", "key=\"ambient\" value=\"2\""));
            try
            {
                Exception refused = Assert.ThrowsAny<Exception>(() => new XMLParser(path).load_ConfigFile());

                Assert.Contains("The format of the ambient value is not correct.", refused.Message);
                // The refused 2 was not stored: Default_Ambient still holds the shipped 0.5.
                Assert.Equal(0.5f, DataLoader.Default_Ambient);
            }
            finally
            {
                RestoreShippedConfiguration();
                File.Delete(path);
            }
        }
    }
}
