using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IDVR.Tools.OpenGLTools;
using IDVR.Volume;
using TD.SandBar;
using Xunit;

namespace IDVR.Tests
{
    public class SliceViewerTests
    {
        const int DimX = 10, DimY = 8, DimZ = 6;

        static int Density(int x, int y, int z)
        {
            return 400 * x + 50 * y + 9 * z;
        }

        // Tools > Slice viewer on the loaded volume opens with the panel at the Z slice's size; a Z
        // slice from the track bar, a Y slice typed in and an X slice typed past the end (the last
        // one, zoomed by 3) each hold every voxel's grey times the slice colour at the pixel
        // drawSlice's loops put it; with a mask that gives half the voxels another object, the
        // slice still shows their densities. Closing the viewer unticks its menu and toolbar
        // entries.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheSliceHoldsTheClassifiedDensitiesAlongEachAxis(bool withMask)
        {
            string path = TestSupport.WriteVolume(DimX, DimY, DimZ, Density);
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, path);
                if (withMask)
                    LoadMask(form, WriteMask((x, y, z) => x >= DimX / 2));

                MenuButtonItem menuItem = TestSupport.Get<MenuButtonItem>(form, "subItem_SliceViewer");
                TestSupport.Call(form, "perform_ActionSubItemActivate", menuItem, EventArgs.Empty);
                SliceViewer viewer = Application.OpenForms.OfType<SliceViewer>().Last();
                OpenGLPanel.OpenGLPanel panel = TestSupport.Get<OpenGLPanel.OpenGLPanel>(viewer, "openGLPanel");
                Assert.Equal(new Size(DimX, DimY), panel.Size);
                Color colour = Color.FromArgb(255, 160, 40);
                TestSupport.Get<ColorDialog>(viewer, "colDia_SliceColor").Color = colour;
                TrackBar trackBar = TestSupport.Get<TrackBar>(viewer, "trb_Slices");
                ComboBox axis = TestSupport.Get<ComboBox>(viewer, "cob_SliceXYZ");

                trackBar.Value = 3;
                TestSupport.Call(viewer, "perform_ActionTrackBarScroll", trackBar, EventArgs.Empty);
                AssertSlice(viewer, colour, DimX, DimY, (col, row) => Density(col, row, 3));

                axis.SelectedIndex = (int)AxisOrientation.Y;
                TypeSlice(viewer, "2");
                AssertSlice(viewer, colour, DimX, DimZ, (col, row) => Density(col, 2, row));

                axis.SelectedIndex = (int)AxisOrientation.X;
                TestSupport.Get<ComboBox>(viewer, "cob_SliceSize").SelectedIndex = 2;
                TypeSlice(viewer, "99");
                Assert.Equal(new Size(DimZ * 3, DimY * 3), panel.Size);
                AssertSlice(viewer, colour, DimZ, DimY, (col, row) => Density(DimX - 1, row, col));

                viewer.Close();
                Assert.False(menuItem.Checked);
                Assert.False(TestSupport.Get<MenuButtonItem>(form, "tbSubItem_SliceViewer").Checked);
            }
        }

        static void TypeSlice(SliceViewer viewer, string number)
        {
            TextBox box = TestSupport.Get<TextBox>(viewer, "tex_SliceNumber");
            box.Text = number;
            TestSupport.Call(viewer, "perform_ActionTextboxKeydown", box, new KeyEventArgs(Keys.Enter));
        }

        // The draw model's buffer, row by row, RGB: the density's linear opacity times each
        // channel of the colour, as the MIP shader gives it.
        static void AssertSlice(SliceViewer viewer, Color colour, int width, int height, Func<int, int, int> density)
        {
            byte[] expected = new byte[width * height * 3];
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                {
                    float opacity = (float)density(col, row) / (float)DataLoader.DensityScope;
                    int pixel = (row * width + col) * 3;
                    expected[pixel] = Convert.ToByte(Math.Round((double)(opacity * ((float)colour.R / 255) * 255)));
                    expected[pixel + 1] = Convert.ToByte(Math.Round((double)(opacity * ((float)colour.G / 255) * 255)));
                    expected[pixel + 2] = Convert.ToByte(Math.Round((double)(opacity * ((float)colour.B / 255) * 255)));
                }
            DrawModelGLSW model = TestSupport.Get<DrawModelGLSW>(viewer, "m_DrawModel");
            Assert.Equal(new[] { width, height }, new int[] { model.TextureWidth, model.TextureHeight });
            Assert.Equal(expected, model.getFrameBuffer());
        }

        // One bit a voxel, most significant first, voxel n = z*X*Y + y*X + x.
        static string WriteMask(Func<int, int, int, bool> inside)
        {
            byte[] bits = new byte[(DimX * DimY * DimZ + 7) / 8];
            for (int z = 0; z < DimZ; z++)
                for (int y = 0; y < DimY; y++)
                    for (int x = 0; x < DimX; x++)
                        if (inside(x, y, z))
                        {
                            int n = z * DimX * DimY + y * DimX + x;
                            bits[n / 8] |= (byte)(0x80 >> (n % 8));
                        }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mask");
            File.WriteAllBytes(path, bits);
            return path;
        }

        // Reads the mask as ObjectDescriptionInput does after Neu has set the loader's file name.
        static void LoadMask(Neu form, string maskPath)
        {
            DataLoader loader = TestSupport.Get<DataLoader>(form, "m_VolumeData");
            ProgressWin progress = new ProgressWin("Loading Process Control", "The mask data is being loaded into the datastructure now");
            progress.Show();
            loader.FileName = maskPath;
            loader.setProgressbarHandler(progress);
            loader.readMaskFile("inner");
            Assert.Equal(1, loader.m_Dataset.VoxelDataset.getVoxelObjectID((ushort)(DimX - 1), 0, 0));
        }
    }
}
