/*
 * Loads binary mask files as extra objects of a loaded volume through the main window's open
 * dialog and the object-name dialog. The tests check voxel object IDs, per-object histograms, the
 * object list and the switch to two-level rendering. WriteMask writes the bit-packed files;
 * OpenMask, PressOK and LoadMask replay the user's steps in that order, and LoadMask waits until
 * the name appears in the object combo box before going on. Rendering tests compare pixels of a
 * sphere with a red MIP core in plain, two-level and importance-driven modes, and a footprint test
 * checks its distance and gradient rules directly. The rest cover refused, unreadable and
 * cancelled masks, and deletion with renumbering of the remaining objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDVR.Tools;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;
using Xunit;

namespace IDVR.Tests
{
    public class MaskTests
    {
        // Writes a .mask file: one bit a voxel, most significant bit first, voxel n = z*X*Y + y*X + x.
        static string WriteMask(int dimX, int dimY, int dimZ, Func<int, int, int, bool> inside, string ending = ".mask")
        {
            // Rounds up to whole bytes: 8 x 6 x 4 = 192 voxels need 24 bytes and 8 x 8 x 4 = 256
            // need 32, so a grid of another size gives a file of another length.
            byte[] bits = new byte[(dimX * dimY * dimZ + 7) / 8];
            for (int z = 0; z < dimZ; z++)
                for (int y = 0; y < dimY; y++)
                    for (int x = 0; x < dimX; x++)
                        if (inside(x, y, z))
                        {
                            int n = z * dimX * dimY + y * dimX + x;
                            // Counts bits from the top of each byte: voxel n = 9 sets 0x80 >> 1 =
                            // 0x40 in byte 1.
                            bits[n / 8] |= (byte)(0x80 >> (n % 8));
                        }
            // A fresh GUID name in the temp folder keeps the files of repeated tests apart, and
            // the ending parameter lets a test write a wrongly named mask.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ending);
            File.WriteAllBytes(path, bits);
            return path;
        }

        // Chooses the mask in the form's open dialog; gives back the object dialog it opens, if any.
        static ObjectDescriptionInput OpenMask(Neu form, string path)
        {
            OpenFileDialog dialog = TestSupport.Get<OpenFileDialog>(form, "openDia_LoadMaskFile");
            dialog.FileName = path;
            TestSupport.Call(form, "perform_ActionOpenDialogOK", dialog, new System.ComponentModel.CancelEventArgs());
            // Looks for the name dialog among the application's open forms; when the file is
            // refused before the dialog opens, none is found and null comes back.
            foreach (Form open in Application.OpenForms)
                if (open is ObjectDescriptionInput)
                    return (ObjectDescriptionInput)open;
            return null;
        }

        // Names the object in the dialog and presses OK.
        static void PressOK(ObjectDescriptionInput input, string name)
        {
            // The name replaces the file-name default the dialog starts with.
            TestSupport.Get<TextBox>(input, "teb_Description").Text = name;
            TestSupport.Call(input, "perform_ActionButtonClick", TestSupport.Get<Button>(input, "but_OK"), EventArgs.Empty);
        }

        // Loads the mask as a user does and waits for the two-level status.
        static void LoadMask(Neu form, string path, string name)
        {
            PressOK(OpenMask(form, path), name);
            // The name appearing in cob_TransObj marks the end of the load; later steps read the
            // dataset only after it.
            TestSupport.WaitFor(() => TestSupport.Get<ComboBox>(form, "cob_TransObj").Items.Contains(name));
        }

        static VolumeData Dataset(Neu form)
        {
            return TestSupport.Get<DataLoader>(form, "m_VolumeData").m_Dataset;
        }

        static void Click(Neu form, string button)
        {
            TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, button), EventArgs.Empty);
        }

        static double Radius(int x, int y, int z)
        {
            // Measures the distance from (7.5, 7.5, 7.5), midway between voxels 7 and 8 on each
            // axis of a 16 grid, so the spheres are symmetric about the grid centre.
            return Math.Sqrt((x - 7.5) * (x - 7.5) + (y - 7.5) * (y - 7.5) + (z - 7.5) * (z - 7.5));
        }

        // A 16^3 sphere of the given density around a dense core of radius 3, the core as a mask
        // loaded as a second object that the MIP tab renders in red.
        static void LoadSphereWithRedMipCore(Neu form, int outerDensity)
        {
            TestSupport.LoadDataset(form, TestSupport.WriteVolume(16, 16, 16, (x, y, z) => Radius(x, y, z) < 3 ? 4000 : Radius(x, y, z) < 7 ? outerDensity : 0));
            LoadMask(form, WriteMask(16, 16, 16, (x, y, z) => Radius(x, y, z) < 3), "core");
            // Index 0 of cob_TransObj is the general object and index 1 the first mask object, as
            // the list check in the first test shows. The red colour is written into the dialog
            // directly, so no dialog opens before MIP is assigned.
            TestSupport.Get<ComboBox>(form, "cob_TransObj").SelectedIndex = 1;
            TestSupport.Get<ColorDialog>(form, "colDia_MipColor").Color = Color.Red;
            Click(form, "but_MipAssign");
        }

        static string Text(int[] pixel)
        {
            return string.Join(",", pixel);
        }

        [Fact]
        public void TheNamedMaskGivesItsObjectItsVoxelsAndSwitchesToTwoLevel()
        {
            string volume = TestSupport.WriteVolume(8, 6, 4, (x, y, z) => 100 * x + 10 * y + z);
            // Six voxels qualify: x from 5 to 7, y of 0 or 1, and z of 3 only.
            Func<int, int, int, bool> corner = (x, y, z) => x >= 5 && y <= 1 && z == 3;
            string mask = WriteMask(8, 6, 4, corner);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, volume);
                ObjectDescriptionInput input = OpenMask(form, mask);
                // The dialog starts with the mask's file name, without its extension, as the
                // object name.
                Assert.Equal(Path.GetFileNameWithoutExtension(mask), TestSupport.Get<TextBox>(input, "teb_Description").Text);
                PressOK(input, "corner");
                TestSupport.WaitFor(() => TestSupport.Get<CheckBox>(form, "chb_TwoLevelVR").Checked);

                VolumeData data = Dataset(form);
                for (int z = 0; z < 4; z++)
                    for (int y = 0; y < 6; y++)
                        for (int x = 0; x < 8; x++)
                            Assert.Equal(corner(x, y, z) ? 1 : 0, data.VoxelDataset.getVoxelObjectID((ushort)x, (ushort)y, (ushort)z));
                // Voxel (6, 1, 3) has density 613 and lies in the corner, so the object's
                // histogram counts it once. Density 623 belongs to y = 2, outside the corner, so
                // that bin stays 0.
                Assert.Equal(1, data.getObjectMember(1).getHistogramValue(613));
                Assert.Equal(0, data.getObjectMember(1).getHistogramValue(623));
                // Cast turns the combo items into an array, so Assert.Equal compares them element
                // by element.
                Assert.Equal(new object[] { data.getGeneralDataObject().ObjectDescription, "corner" }, TestSupport.Get<ComboBox>(form, "cob_TransObj").Items.Cast());

                ObjectDescriptionInput again = OpenMask(form, mask);
                // A second object named "corner" is refused with a message box.
                string shown = TestSupport.CaptureMessageBox(() => PressOK(again, "corner"));
                Assert.Equal("Error by reading the .MASK File: The given object name is already used. Please choose a different name for this object.", shown);
                // the refused dialog still starts the two-level status switch: let it end before the form does
                TestSupport.WaitFor(() => !TestSupport.Get<System.Threading.Thread>(again, "m_GUIElementHandler").IsAlive);
                // Only the general object and "corner" remain; the refused name added nothing.
                Assert.Equal(2, data.ObjectCount);
            }
        }

        [Fact]
        public void AMaskOfAnotherSizeOrEndingIsRefused()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(8, 6, 4, (x, y, z) => 1000));

                // An 8 x 8 x 4 mask is 32 bytes long, against the 24 an 8 x 6 x 4 volume needs.
                // Both refusals happen before the name dialog opens, so OpenMask gives back null.
                string shown = TestSupport.CaptureMessageBox(() => Assert.Null(OpenMask(form, WriteMask(8, 8, 4, (x, y, z) => true))));
                Assert.Equal("Error by reading the .MASK-File: The choosen file' size is appearenty not equal to the base volume dataset. Please check whether a correct mask file is chosen.", shown);
                shown = TestSupport.CaptureMessageBox(() => Assert.Null(OpenMask(form, WriteMask(8, 6, 4, (x, y, z) => true, ".msk"))));
                Assert.Equal("Error by reading the .MASK-File: The choosen file is apparently not a .mask file.", shown);
                // Only the general object is left after both refusals.
                Assert.Equal(1, Dataset(form).ObjectCount);
            }
        }

        [Fact]
        public void ATwoLevelRenderShowsEachObjectWithItsOwnRenderer()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(16, 16, 16, (x, y, z) => Radius(x, y, z) < 3 ? 4000 : Radius(x, y, z) < 7 ? 600 : 0));
                // Renders the same volume before any mask exists, as a reference without objects.
                byte[] plain = TestSupport.Render(form, 2);
                LoadSphereWithRedMipCore(form, 600);
                byte[] twoLevel = TestSupport.Render(form, 2);

                int[] sphere = TestSupport.Pixel(twoLevel, 6, 16), core = TestSupport.Pixel(twoLevel, 16, 16), plainCore = TestSupport.Pixel(plain, 16, 16);
                // A shell pixel beside the core must match the plain render, so the general object
                // keeps its own renderer.
                Assert.Equal(TestSupport.Pixel(plain, 6, 16), sphere);
                // In the two-level render the core pixel has more red than blue by over 40, while
                // the plain render there has at least as much blue as red. So the red comes from
                // the core's MIP assignment.
                Assert.True(core[0] - core[2] > 40 && plainCore[2] >= plainCore[0], "core " + Text(core) + " plain " + Text(plainCore));
            }
        }

        [Fact]
        public void AnImportanceDrivenRenderShowsTheImportantCoreThroughTheSphere()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // With shell density 3000 the two-level render hides the red core, as the check on
                // hidden below confirms.
                LoadSphereWithRedMipCore(form, 3000);
                byte[] twoLevel = TestSupport.Render(form, 2);

                TestSupport.Get<CheckBox>(form, "chb_IDVR").Checked = true;
                TestSupport.Get<ComboBox>(form, "cob_IDVRObject").SelectedIndex = 1;
                // Gives importance 10 to the core, index 1 in cob_IDVRObject; it takes effect only
                // when but_IDVRAssign is pressed.
                TestSupport.Get<NumericUpDown>(form, "nud_IDVRObjectImportance").Value = 10;
                Click(form, "but_IDVRAssign");
                byte[] importance = TestSupport.Render(form, 2);

                Click(form, "but_IDVRReset");
                byte[] reset = TestSupport.Render(form, 2);

                int[] hidden = TestSupport.Pixel(twoLevel, 16, 16), shown = TestSupport.Pixel(importance, 16, 16), again = TestSupport.Pixel(reset, 16, 16);
                Assert.True(shown[0] - shown[1] > 150, "importance-driven " + Text(shown));
                // Reset must bring back the hidden core, with red above green by less than 20.
                Assert.True(hidden[0] - hidden[1] < 20 && again[0] - again[1] < 20, "two-level " + Text(hidden) + " after reset " + Text(again));

                // the preview renders as the check box says
                OpenGLPreviewCanvas preview = TestSupport.Get<OpenGLPreviewCanvas>(form, "m_PreviewCanvas");
                Assert.True(TestSupport.Get<bool>(preview, "m_IDVR"));
                TestSupport.Get<CheckBox>(form, "chb_IDVR").Checked = false;
                Assert.False(TestSupport.Get<bool>(preview, "m_IDVR"));
            }
        }

        // A 7 x 3 footprint: the core, the most important object, lies in pixel (1, 1) behind the
        // general object and alone in pixel (5, 1).
        [Fact]
        public void TheFootprintFindsTheMostImportantObjectBehindAnotherAndInTheNearestNeighbour()
        {
            VolumeData data = new VolumeData(new ushort[] { 4, 4, 4 }, 4096);
            data.addGeneralObject("general", 0, null);
            ushort core = data.addObject("core", 10, null);
            Footprint footprint = new Footprint(7, 3, null, 1, data);
            // Pixel (1, 1) lists the core first and then the general object; pixel (5, 1) holds
            // the core alone.
            footprint.getFootprint()[1, 1] = new System.Collections.ArrayList { new FootprintElement(core, 10, 5), new FootprintElement(0, 0, 2) };
            footprint.getFootprint()[5, 1] = new System.Collections.ArrayList { new FootprintElement(core, 10, 5) };
            // Slope and gradient scale are both set to 1 before calculateDistanceArray runs.
            footprint.setSlope(1);
            footprint.setGradientScaleFactor(1);

            footprint.calculateDistanceArray();
            // a pixel that holds the core has no distance to it
            Assert.Equal(double.MinValue, footprint.getDistanceToObjectWithMaxImportance(1, 1));
            // from pixel (2, 1) the nearest core pixel is its left neighbour: the gradient points away from it
            Gradient gradient = footprint.modifyGradient(2, 1, 1, Matrix4.CreateIdentityMatrix());
            // A positive x component points right, away from pixel (1, 1).
            Assert.True(gradient.GradientVector.X > 0, "gradient x " + gradient.GradientVector.X);
        }

        [Fact]
        public void AMaskThatCannotBeReadIsReportedAndTheFormIsUsableAgain()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(8, 8, 8, (x, y, z) => 1000));
                string mask = WriteMask(8, 8, 8, (x, y, z) => x < 4);
                ObjectDescriptionInput input = OpenMask(form, mask);
                // The file is deleted after the name dialog has opened but before OK, so the read
                // fails inside the load itself.
                File.Delete(mask);

                string shown = TestSupport.CaptureMessageBox(() => PressOK(input, "gone"));
                Assert.StartsWith("Error by reading the .MASK File: ", shown);
                // After the error the dialog is disposed and the form's cursor is back to the
                // default.
                Assert.True(input.IsDisposed);
                Assert.Equal(Cursors.Default, form.Cursor);
                // Waits for the dialog's m_GUIElementHandler thread to end before the form is
                // disposed.
                TestSupport.WaitFor(() => !TestSupport.Get<System.Threading.Thread>(input, "m_GUIElementHandler").IsAlive);
                Assert.Equal(1, Dataset(form).ObjectCount);
            }
        }

        [Fact]
        public void ClosingTheProgressWindowCancelsTheMaskLoad()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(8, 8, 8, (x, y, z) => 1000));
                // set up as the object dialog does, with the progress window closed by the user
                DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
                ProgressWin progress = new ProgressWin("Loading Process Control", "");
                progress.MdiParent = form;
                progress.Show();
                // The window is closed before the read starts, so readMaskFile finds it closed
                // from the beginning.
                progress.Close();
                loader.FileName = WriteMask(8, 8, 8, (x, y, z) => x < 4);
                loader.setProgressbarHandler(progress);

                // readMaskFile runs on the test thread here, so the checks below follow it
                // directly.
                loader.readMaskFile("left");
                Assert.Equal(1, Dataset(form).ObjectCount);
                // Voxel (0, 0, 0) has x < 4 and lies inside the mask, so ID 0 shows that no voxel
                // was moved.
                Assert.Equal(0, Dataset(form).VoxelDataset.getVoxelObjectID(0, 0, 0));
            }
        }

        [Fact]
        public void DeletingTheObjectReturnsItsVoxelsToTheGeneralObject()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(8, 8, 8, (x, y, z) => 1000));
                // "left" gets ID 1 and covers x from 0 to 3; "right" gets ID 2 and covers x of 6
                // and 7. x of 4 and 5 stays in the general object.
                LoadMask(form, WriteMask(8, 8, 8, (x, y, z) => x < 4), "left");
                LoadMask(form, WriteMask(8, 8, 8, (x, y, z) => x >= 6), "right");
                ComboBox objects = TestSupport.Get<ComboBox>(form, "cob_TransObj");

                objects.SelectedIndex = 0;
                string shown = TestSupport.CaptureMessageBox(() => Click(form, "but_DeleteVolumeObject"));
                // Index 0, the general object, can not be deleted.
                Assert.Equal("Object could not be deleted: The overall object must not be deleted.", shown);

                objects.SelectedIndex = 1;
                shown = TestSupport.CaptureMessageBox(() => Click(form, "but_DeleteVolumeObject"));
                Assert.Equal("Object Deletion Success: The deletion of the object \"left\" has finished successfully.", shown);
                VolumeData data = Dataset(form);
                Assert.Equal(2, data.ObjectCount);
                for (int x = 0; x < 8; x++)
                    Assert.Equal(x >= 6 ? 1 : 0, data.VoxelDataset.getVoxelObjectID((ushort)x, 3, 5));
                Assert.Equal("right", data.getObjectMember(1).ObjectDescription);
                Assert.Equal(new object[] { data.getGeneralDataObject().ObjectDescription, "right" }, objects.Items.Cast());

                objects.SelectedIndex = 1;
                TestSupport.CaptureMessageBox(() => Click(form, "but_DeleteVolumeObject"));
                Assert.Equal(1, data.ObjectCount);
                Assert.Equal(0, data.VoxelDataset.getVoxelObjectID(7, 3, 5));
                // Deleting the last mask object unchecks two-level rendering.
                Assert.False(TestSupport.Get<CheckBox>(form, "chb_TwoLevelVR").Checked);
                LoadMask(form, WriteMask(8, 8, 8, (x, y, z) => x < 4), "left");
                // A mask loaded after all the deletions takes ID 1 again.
                Assert.Equal(1, data.VoxelDataset.getVoxelObjectID(0, 3, 5));
            }
        }
    }

    static class ItemsExtension
    {
        /// <summary>
        /// Copies the combo box items, in order, into a new array.
        /// </summary>
        public static object[] Cast(this ComboBox.ObjectCollection items)
        {
            object[] all = new object[items.Count];
            items.CopyTo(all, 0);
            return all;
        }
    }
}
