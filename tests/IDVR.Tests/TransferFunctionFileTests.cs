/*
 * Round-trips transfer functions through the main window's save and load handlers, invoked as if
 * their file dialogs had been confirmed, and compares the message box text each handler shows. One
 * test builds a function from opacity and color samples and saves it to a unique temporary XML
 * file. It then loads the file back as a new object that must match the original at sampled
 * densities. The other checks that an uncustomized function is not written and that an XML file of
 * another kind is rejected without replacing the form's function.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using Xunit;

namespace IDVR.Tests
{
    public class TransferFunctionFileTests
    {
        /// <summary>
        /// Puts the path into the form's save dialog and calls its confirm handler with a fresh
        /// CancelEventArgs; the result is the text of the message box that call shows, as captured
        /// by TestSupport.
        /// </summary>
        static string SaveThroughForm(Neu form, string path)
        {
            SaveFileDialog save = TestSupport.Get<SaveFileDialog>(form, "saveDia_SaveTransFunc");
            save.FileName = path;
            return TestSupport.CaptureMessageBox(() => TestSupport.Call(form, "perform_ActionSaveDialogOK", save, new CancelEventArgs()));
        }

        /// <summary>
        /// Same pattern for the open dialog; a successful load also makes the read function the
        /// form's current one.
        /// </summary>
        static string LoadThroughForm(Neu form, string path)
        {
            OpenFileDialog open = TestSupport.Get<OpenFileDialog>(form, "openDia_LoadTransFunc");
            open.FileName = path;
            return TestSupport.CaptureMessageBox(() => TestSupport.Call(form, "perform_ActionOpenDialogOK", open, new CancelEventArgs()));
        }

        [Fact]
        public void SavedFunctionLoadsBackToTheSameFunction()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives each run its own file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            using (Neu form = TestSupport.CreateMainWindow())
            {
                Transferfunction saved = new Transferfunction(DataLoader.DensityScope);
                // Sample keys are fractions of the density range from 0 to 1; colors are stored as
                // ARGB integers.
                saved.OpacitySamples = new Hashtable { { 0f, 0f }, { 0.3f, 0.8f }, { 0.65f, 0.2f }, { 1f, 1f } };
                saved.ColorSamples = new Hashtable { { 0.25f, Color.Red.ToArgb() }, { 0.7f, Color.FromArgb(10, 200, 30).ToArgb() } };
                saved.InterpolationFactor = 0.3f;
                saved.BackColor = Color.FromArgb(255, 12, 34, 56);
                // Both per-density tables are filled from the samples over DataLoader.DensityScope
                // before the function is handed to the form.
                saved.calculateOpacityFrequency(DataLoader.DensityScope);
                saved.calculateColorFrequency(DataLoader.DensityScope);
                TestSupport.Set(form, "m_TransFuncInput", saved);

                Assert.Equal("Transfer Function saving process: The Transfer Function is saved successfully!", SaveThroughForm(form, path));
                Assert.Equal("Transfer Function loading process: The selected Transfer Function is loaded and activated successfully!", LoadThroughForm(form, path));

                Transferfunction loaded = TestSupport.Get<Transferfunction>(form, "m_TransFuncInput");
                Assert.NotSame(saved, loaded);
                foreach (int density in new[] { 0, 700, 1228, 2000, 2662, 3500, 4095 })
                {
                    // Opacity and color must match exactly, with no tolerance, at each listed
                    // density.
                    Assert.Equal(saved.getOpacity(density), loaded.getOpacity(density));
                    Assert.Equal(saved.getColor(density), loaded.getColor(density));
                }
                Assert.Equal(0.3f, loaded.InterpolationFactor);
                Assert.Equal(Color.FromArgb(255, 12, 34, 56).ToArgb(), loaded.BackColor.ToArgb());
            }
            File.Delete(path);
        }

        [Fact]
        public void FunctionsThatCannotBeUsedAreRefused()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // no customized function to save
                TestSupport.Set(form, "m_TransFuncInput", new Transferfunction());
                // A default-constructed function counts as nothing to save: the handler reports an
                // error and creates no file.
                Assert.Equal("Error by writing the Transfer Function-File: There is no transfer function to save.", SaveThroughForm(form, path));
                Assert.False(File.Exists(path));

                // a configuration file is no transfer function
                Transferfunction before = TestSupport.Get<Transferfunction>(form, "m_TransFuncInput");
                // The application's configuration file beside the test assembly is XML but not a
                // transfer function.
                string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataLoader.configFileName);
                string shown = LoadThroughForm(form, config);
                Assert.StartsWith("Error by reading the Transfer Function-File: The file ", shown);
                Assert.EndsWith("config.xml is not a valid IDVR transfer function file!", shown);
                // After the rejected load the form still holds the very same function object.
                Assert.Same(before, TestSupport.Get<Transferfunction>(form, "m_TransFuncInput"));
            }
        }
    }
}
