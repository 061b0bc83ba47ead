/*
 * Drives the main window's transfer-function editor by calling its private event handlers through
 * TestSupport, then checks the function the main form holds afterwards. Each test loads a small
 * volume and opens the editor from the menu or the preview panel. It then places or drags points
 * on the histogram panel with synthetic left-button events and closes the editor with OK or
 * Cancel. Expected opacities come from the panel geometry in Density and from straight lines
 * between the placed points and the ends at densities 0 and 4095.
 */
using System;
using System.Windows.Forms;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;
using TD.SandBar;
using Xunit;

namespace IDVR.Tests
{
    public class TransferFuncWinTests
    {
        // The editor's histogram panel is 512 x 200 px: a click at (x, y) is the opacity 1 - y/200
        // at the density round(x/512 * 4095).
        static int Density(int x) { return Convert.ToInt32(Math.Round(x / 512f * 4095)); }

        // Opens the editor from Tools > Edit transfer function and gives back the window it shows.
        static TransferFuncWin OpenEditor(Neu form)
        {
            // The handler is invoked with the menu item as sender; the window it shows is then
            // looked up among the open forms, not returned by the call.
            TestSupport.Call(form, "perform_ActionSubItemActivate", TestSupport.Get<MenuButtonItem>(form, "subItem_EditTransferFunction"), EventArgs.Empty);
            return ShownEditor();
        }

        /// <summary>
        /// Keeps the last TransferFuncWin among all open forms and returns null when none is open,
        /// so a caller expecting an editor fails on first use.
        /// </summary>
        static TransferFuncWin ShownEditor()
        {
            TransferFuncWin editor = null;
            foreach (Form open in Application.OpenForms)
                if (open is TransferFuncWin)
                    editor = (TransferFuncWin)open;
            return editor;
        }

        /// <summary>
        /// Sends one left-button event at panel coordinates (x, y) to the named handler with the
        /// histogram panel as sender; the same helper serves both mouse-down and mouse-move.
        /// </summary>
        static void Mouse(TransferFuncWin editor, string handler, int x, int y)
        {
            TestSupport.Call(editor, handler, TestSupport.Get<Panel>(editor, "pan_Histogram"), new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static void Press(TransferFuncWin editor, string button)
        {
            TestSupport.Call(editor, "perform_ActionButtonClick", TestSupport.Get<Button>(editor, button), EventArgs.Empty);
        }

        [Fact]
        public void OkGivesTheFormsFunctionTheClickedOpacitiesAndAssignUsesIt()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                TransferFuncWin editor = OpenEditor(form);
                // y = 180 gives opacity 1 - 180/200 = 0.1 at Density(128) = round(1023.75) = 1024;
                // the next click gives 1 - 50/200 = 0.75 at Density(256) = round(2047.5) = 2048.
                Mouse(editor, "perform_ActionPanelMouseDown", 128, 180);
                Mouse(editor, "perform_ActionPanelMouseDown", 256, 50);
                Press(editor, "but_OK");

                Transferfunction function = TestSupport.Get<Transferfunction>(form, "m_TransFuncInput");
                // The ends hold 0 at density 0 and 1 at density 4095 without any click there; the
                // last check takes the middle density of the two clicks, where the line between
                // them gives their average.
                Assert.Equal(0f, function.getOpacity(0), 3);
                Assert.Equal(0.1f, function.getOpacity(Density(128)), 3);
                Assert.Equal(0.75f, function.getOpacity(Density(256)), 3);
                Assert.Equal(1f, function.getOpacity(4095), 3);
                Assert.Equal((0.1f + 0.75f) / 2, function.getOpacity((Density(128) + Density(256)) / 2), 3);
                Assert.True(editor.IsDisposed);
                Assert.False(TestSupport.Get<MenuButtonItem>(form, "subItem_EditTransferFunction").Checked);

                // Assign copies the edited function into the classification model of the dataset's
                // first object, so reading it back there shows the clicked opacity arrived.
                TestSupport.Call(form, "perform_ActionButtonClick", TestSupport.Get<Button>(form, "but_DVRAssign"), EventArgs.Empty);
                Volume.DataLoader loader = TestSupport.Get<Volume.DataLoader>(form, "m_VolumeData");
                Transferfunction assigned = ((TFClassificationModelSW)loader.m_Dataset.getObjectMember(0).RenderModel.getClassificator()).TransferFunc;
                Assert.Equal(0.75f, assigned.getOpacity(Density(256)), 3);
            }
        }

        // The editor's histogram has a column for each eight densities: column n counts 8n .. 8n+7.
        [Fact]
        public void TheHistogramCountsEachDensityInTheColumnOfItsBin()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                // Only the 4 x 4 = 16 voxels of the plane x = 0 have density 800, which lies in
                // column 800 / 8 = 100.
                TestSupport.LoadDataset(form, TestSupport.WriteVolume(4, 4, 4, (x, y, z) => x == 0 ? 800 : 0));
                Histogram histogram = TestSupport.Get<Volume.DataLoader>(form, "m_VolumeData").m_Dataset.getGeneralDataObject().DensityHistogram;
                Histogram columns = histogram.getDownSampledHistogramValues(TransferFuncWin.SAMPLE_FACTOR);

                // 16 voxels at 800, averaged over the 8 densities of the bin
                Assert.Equal(new[] { 0, 2, 0 }, new[] { columns.getHistogramValue(99), columns.getHistogramValue(100), columns.getHistogramValue(101) });
                // With 16 densities per column the same voxels fall in column 800 / 16 = 50 and
                // average to 16 / 16 = 1.
                Assert.Equal(1, histogram.getDownSampledHistogramValues(16).getHistogramValue(50));
            }
        }

        [Fact]
        public void DraggingAPointMovesItWithoutLeavingACopy()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                TransferFuncWin editor = OpenEditor(form);
                // Eight moves of (+8, +6) end at (320, 98): opacity 1 - 98/200 = 0.51 at
                // Density(320) = 2559.
                Mouse(editor, "perform_ActionPanelMouseDown", 256, 50);
                for (int step = 1; step <= 8; step++)
                    Mouse(editor, "perform_ActionPanelMouseMove", 256 + 8 * step, 50 + 6 * step);
                Press(editor, "but_OK");

                Transferfunction function = TestSupport.Get<Transferfunction>(form, "m_TransFuncInput");
                Assert.Equal(0.51f, function.getOpacity(Density(320)), 3);
                // No point remains at x = 256, so the opacity there lies on the line from 0 at
                // density 0 to 0.51 at density 2559, i.e. 0.51 * 2048 / 2559.
                Assert.Equal(0.51f * Density(256) / Density(320), function.getOpacity(Density(256)), 3);
            }
        }

        [Fact]
        public void CancelLeavesTheFunctionTheEditorWasOpenedOn()
        {
            using (Neu form = TestSupport.CreateMainWindow())
            {
                TestSupport.LoadDataset(form, TestSupport.WriteCubeVolume(8));
                TransferFuncWin editor = OpenEditor(form);
                Mouse(editor, "perform_ActionPanelMouseDown", 256, 50);
                Press(editor, "but_OK");

                // Clicking the preview panel reopens the editor on the current function.
                TestSupport.Call(form, "perform_ActionPanelClick", TestSupport.Get<Panel>(form, "pan_TFPreview"), EventArgs.Empty);
                editor = ShownEditor();
                // The editor keeps its points in opacitySamples keyed by panel x with panel y as
                // value, so the earlier click at (256, 50) comes back as 256 → 50.
                Assert.Equal(50, TestSupport.Get<System.Collections.Hashtable>(editor, "opacitySamples")[256]);
                Mouse(editor, "perform_ActionPanelMouseDown", 128, 20);
                Press(editor, "but_Cancel");

                Transferfunction function = TestSupport.Get<Transferfunction>(form, "m_TransFuncInput");
                // Cancel drops the point at (128, 20): density 1024 stays on the line from 0 to
                // 0.75 at 2048, giving 0.75 * 1024 / 2048.
                Assert.Equal(0.75f, function.getOpacity(Density(256)), 3);
                Assert.Equal(0.75f * Density(128) / Density(256), function.getOpacity(Density(128)), 3);
                Assert.True(editor.IsDisposed);
            }
        }
    }
}
