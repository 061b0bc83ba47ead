/*
 * Menu and toolbar click handlers for the main volume-rendering form, all sharing this form's
 * state fields. Each handler casts the sender to a MenuButtonItem and compares it against known
 * items to pick one branch. Most branches update a mode field, keep mutually exclusive menu items'
 * Checked flags in step, and refresh a status-bar panel. Other branches open dialogs or child
 * windows. Toolbar shortcuts re-enter the menu handler with the matching menu item as sender, so
 * both paths share one implementation.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using TD.SandBar;
using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;

namespace IDVR
{
    public partial class Neu : Form
    {
        #region Gui element event handler 

        /// <summary>
        /// Single dispatcher for every menu sub-item. The sender must be a MenuButtonItem, or the
        /// cast throws InvalidCastException. Each branch is guarded by the item's own Checked flag,
        /// so choosing an option that is already active does nothing. Picking a gradient mode can
        /// also trigger a full gradient recalculation.
        /// </summary>
        private void perform_ActionSubItemActivate(Object sender, EventArgs e)
        {
            #region select to use central difference gradients or gradient from 4DLinReg
            // Equals is tested against each known item in turn. The first match wins, and later
            // branches are never evaluated.
            if (((MenuButtonItem)sender).Equals(subItem_Central))
            {
                // Skipping when already checked avoids recomputing gradients for the mode already
                // in use.
                if (!subItem_Central.Checked)
                {
                    // Mode 0 selects central differences and mode 1 selects regression. The same
                    // numeric value is stored here and forwarded to the volume data below.
                    m_GradientEstimationMode = 0;
                    subItem_Central.Checked = true;
                    subItem_Regression.Checked = false;
                    sbp_Gradient.Text = "CentralD";
                    sbp_Gradient.ToolTipText = "Current GradientEstimation by Central Differences";
                    // The new mode is pushed to the volume data before calculateGradients runs, so
                    // the recalculation uses it. In this branch, recalculation happens only when
                    // the system is READY and gradients were already precalculated. Otherwise only
                    // the mode changes.
                    m_VolumeData.GradientEstimationMode = m_GradientEstimationMode;
                    //=== calculate the gradients for a given volume dataset
                    if (m_SystemStatus == READY && m_VolumeData.m_Dataset.GradientsPreCalculated)
                    {
                        // calculate the amount of megabytes needed for the data storage
                        // by the following equation: voxel_numbers * 14 bytes / 1.000.000
                        Int16 tmpMemoryAmount = (Int16)(m_VolumeData.m_Dataset.VoxelCountOverall * 14u / 1000000u);
                        // no gradients are calculated if they could not be stored in the system memory
                        if (tmpMemoryAmount <= Volume.DataLoader.MaxUsableMemory)
                        {
                            // The estimate above uses integer division, which truncates. For
                            // example, 256x256x256 = 16,777,216 voxels times 14 is 234,881,024,
                            // giving 234 MB. That is compared against
                            // Volume.DataLoader.MaxUsableMemory, and if it is larger the gradients
                            // are left as they were.
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;      //set cursor to "hourglas"

                            // generate and show progressbar window \\
                            ProgressWin PBW = new ProgressWin();
                            Point tmpPoint = new Point();
                            // Places the progress window relative to the form's own size, in the
                            // upper quarter of the form.
                            tmpPoint = new Point(this.Size.Width / 2 - PBW.Size.Width, this.Size.Height / 4 - PBW.Size.Height / 2);
                            PBW.Location = tmpPoint;
                            // Made an MDI child of this form, so it is shown inside the main
                            // window.
                            PBW.MdiParent = this;
                            PBW.Show();
                            // The progress window is handed to the volume data before the
                            // calculation starts.
                            m_VolumeData.setProgressbarHandler(PBW);

                            // The boolean returned by calculateGradients becomes the dataset's
                            // GradientsPreCalculated flag. That flag is the one the
                            // central-difference branch tests before it recalculates.
                            m_VolumeData.m_Dataset.GradientsPreCalculated = m_VolumeData.calculateGradients();
                            // The calculation runs synchronously on the UI thread, so the wait
                            // cursor stays until it returns.
                            this.Cursor = System.Windows.Forms.Cursors.Default;         //reset cursor to default
                        }//End memory check
                    }//End check datastatus
                }//End if not already set
            }//End "Central Differences"
            else if (((MenuButtonItem)sender).Equals(subItem_Regression))
            {
                if (!subItem_Regression.Checked)
                {
                    // Mode 1 is regression. Unlike the central-difference branch, recalculation
                    // here only requires READY status and the memory check, not already
                    // precalculated gradients.
                    m_GradientEstimationMode = 1;
                    subItem_Regression.Checked = true;
                    subItem_Central.Checked = false;
                    sbp_Gradient.Text = "4DLinReg";
                    sbp_Gradient.ToolTipText = "Current GradientEstimation by 4D Reggression";
                    m_VolumeData.GradientEstimationMode = m_GradientEstimationMode;
                    //calculate the gradients for a given volume dataset
                    if (m_SystemStatus == READY)
                    {
                        // calculate the amount of megabytes needed for the data storage
                        // by the following equation: voxel_numbers * 14 bytes / 1.000.000
                        Int16 tmpMemoryAmount = (Int16)(m_VolumeData.m_Dataset.VoxelCountOverall * 14u / 1000000u);
                        // no gradients are calculated if they could not be stored in the system memory
                        if (tmpMemoryAmount <= Volume.DataLoader.MaxUsableMemory)
                        {
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;      //set cursor to "hourglas"

                            // generate and show progressbar window \\
                            ProgressWin PBW = new ProgressWin();
                            Point tmpPoint = new Point();
                            tmpPoint = new Point(this.Size.Width / 2 - PBW.Size.Width, this.Size.Height / 4 - PBW.Size.Height / 2);
                            PBW.Location = tmpPoint;
                            PBW.MdiParent = this;
                            PBW.Show();
                            m_VolumeData.setProgressbarHandler(PBW);

                            // Same flow as the central-difference branch: the progress window is
                            // registered, then the gradients are calculated and the result is
                            // stored as the precalculated flag.
                            m_VolumeData.m_Dataset.GradientsPreCalculated = m_VolumeData.calculateGradients();
                            this.Cursor = System.Windows.Forms.Cursors.Default;         //reset cursor to default
                        }//End memory check
                    }//End check datastatus
                }//End if not already set
            }//End 4D Regression
            #endregion
            #region Interpolation menu
            else if (((MenuButtonItem)sender).Equals(subItem_AllNN))
            {
                // The "All" items set density, gradient and voxel-ID interpolation together. Every
                // per-property NN/TL pair is synced so the menu matches the three mode fields.
                if (!subItem_AllNN.Checked)
                {
                    // All three interpolation fields receive the same InterpolationSW constant.
                    // The status panels below mirror each field.
                    m_DensityInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    m_GradientInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    m_VoxelIDInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    subItem_AllNN.Checked = true;
                    subItem_AllTL.Checked = false;
                    subItem_DensityNN.Checked = true;
                    subItem_DensityTL.Checked = false;
                    subItem_GradientNN.Checked = true;
                    subItem_GradientTL.Checked = false;
                    subItem_VoxelIDNN.Checked = true;
                    subItem_VoxelIDTL.Checked = false;
                    sbp_DenityMode.Text = "Density: NN";
                    sbp_DenityMode.ToolTipText = "Current DensityMode is Nearest Neighbour";
                    sbp_GradientMode.Text = "Gradient: NN";
                    sbp_GradientMode.ToolTipText = "Current GradientMode is Nearest Neighbour";
                    sbp_VoxelIDMode.Text = "VoxelID: NN";
                    sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is Nearest Neighbour";
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_AllTL))
            {
                if (!subItem_AllTL.Checked)
                {
                    // The trilinear counterpart of the "All NN" branch: the same three fields and
                    // eight Checked flags are set to the opposite states.
                    m_DensityInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    m_GradientInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    m_VoxelIDInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    subItem_AllTL.Checked = true;
                    subItem_AllNN.Checked = false;
                    subItem_DensityNN.Checked = false;
                    subItem_DensityTL.Checked = true;
                    subItem_GradientNN.Checked = false;
                    subItem_GradientTL.Checked = true;
                    subItem_VoxelIDNN.Checked = false;
                    subItem_VoxelIDTL.Checked = true;
                    sbp_DenityMode.Text = "Density: TL";
                    sbp_DenityMode.ToolTipText = "Current DensityMode is TriLinear";
                    sbp_GradientMode.Text = "Gradient: TL";
                    sbp_GradientMode.ToolTipText = "Current GradientMode is TriLinear";
                    sbp_VoxelIDMode.Text = "VoxelID: TL";
                    sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is TriLinear";
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_DensityNN))
            {
                // The per-property branches change one field and then repair the "All" items. The
                // opposite "All" item is cleared, and the matching "All" item is checked once all
                // three properties agree.
                if (!subItem_DensityNN.Checked)
                {
                    m_DensityInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    subItem_DensityNN.Checked = true;
                    subItem_DensityTL.Checked = false;
                    sbp_DenityMode.Text = "Density: NN";
                    sbp_DenityMode.ToolTipText = "Current DensityMode is Nearest Neighbour";
                    // Any single property switching to NN means not all properties are TL, so "All
                    // TL" cannot stay checked.
                    if (subItem_AllTL.Checked)
                    {
                        subItem_AllTL.Checked = false;
                    }
                    // Example: Gradient NN and VoxelID NN already checked, Density switched to NN,
                    // so "All NN" becomes checked. If Gradient is still TL, "All NN" stays
                    // unchecked.
                    if (!subItem_AllNN.Checked && subItem_GradientNN.Checked && subItem_VoxelIDNN.Checked)
                    {
                        subItem_AllNN.Checked = true;
                    }
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_DensityTL))
            {
                if (!subItem_DensityTL.Checked)
                {
                    m_DensityInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    subItem_DensityTL.Checked = true;
                    subItem_DensityNN.Checked = false;
                    sbp_DenityMode.Text = "Density: TL";
                    sbp_DenityMode.ToolTipText = "Current DensityMode is TriLinear";
                    if (subItem_AllNN.Checked)
                    {
                        subItem_AllNN.Checked = false;
                    }
                    // Mirror of the NN rule: "All TL" is checked only when gradient and voxel-ID
                    // are also TL.
                    if (!subItem_AllTL.Checked && subItem_GradientTL.Checked && subItem_VoxelIDTL.Checked)
                    {
                        subItem_AllTL.Checked = true;
                    }
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_GradientNN))
            {
                if (!subItem_GradientNN.Checked)
                {
                    m_GradientInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    subItem_GradientNN.Checked = true;
                    subItem_GradientTL.Checked = false;
                    sbp_GradientMode.Text = "Gradient: NN";
                    sbp_GradientMode.ToolTipText = "Current GradientMode is Nearest Neighbour";
                    if (subItem_AllTL.Checked)
                    {
                        subItem_AllTL.Checked = false;
                    }
                    // "All NN" requires density and voxel-ID to be NN as well as the gradient just
                    // set.
                    if (!subItem_AllNN.Checked && subItem_DensityNN.Checked && subItem_VoxelIDNN.Checked)
                    {
                        subItem_AllNN.Checked = true;
                    }
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_GradientTL))
            {
                if (!subItem_GradientTL.Checked)
                {
                    m_GradientInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    subItem_GradientTL.Checked = true;
                    subItem_GradientNN.Checked = false;
                    sbp_GradientMode.Text = "Gradient: TL";
                    sbp_GradientMode.ToolTipText = "Current GradientMode is TriLinear";
                    if (subItem_AllNN.Checked)
                    {
                        subItem_AllNN.Checked = false;
                    }
                    // "All TL" requires density and voxel-ID to be TL as well as the gradient just
                    // set.
                    if (!subItem_AllTL.Checked && subItem_DensityTL.Checked && subItem_VoxelIDTL.Checked)
                    {
                        subItem_AllTL.Checked = true;
                    }
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_VoxelIDNN))
            {
                if (!subItem_VoxelIDNN.Checked)
                {
                    m_VoxelIDInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
                    subItem_VoxelIDNN.Checked = true;
                    subItem_VoxelIDTL.Checked = false;
                    sbp_VoxelIDMode.Text = "VoxelID: NN";
                    sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is Nearest Neighbour";
                    if (subItem_AllTL.Checked)
                    {
                        subItem_AllTL.Checked = false;
                    }
                    // "All NN" requires density and gradient to be NN as well as the voxel-ID just
                    // set.
                    if (!subItem_AllNN.Checked && subItem_DensityNN.Checked && subItem_GradientNN.Checked)
                    {
                        subItem_AllNN.Checked = true;
                    }
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_VoxelIDTL))
            {
                if (!subItem_VoxelIDTL.Checked)
                {
                    m_VoxelIDInterpolationMode = InterpolationSW.BY_TRILINIEAR;
                    subItem_VoxelIDTL.Checked = true;
                    subItem_VoxelIDNN.Checked = false;
                    sbp_VoxelIDMode.Text = "VoxelID: TL";
                    sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is TriLinear";
                    if (subItem_AllNN.Checked)
                    {
                        subItem_AllNN.Checked = false;
                    }
                    // "All TL" requires density and gradient to be TL as well as the voxel-ID just
                    // set.
                    if (!subItem_AllTL.Checked && subItem_DensityTL.Checked && subItem_GradientTL.Checked)
                    {
                        subItem_AllTL.Checked = true;
                    }
                }//End if not already set
            }
            #endregion
            #region Set render type
            else if (((MenuButtonItem)sender).Equals(subItem_Software))
            {
                // Software and hardware are mutually exclusive. Only m_RenderType and the status
                // panel change here, and nothing is re-rendered.
                if (!subItem_Software.Checked)
                {
                    m_RenderType = SOFTWARE;
                    subItem_Software.Checked = true;
                    subItem_Hardware.Checked = false;
                    sbp_RenderMode.Text = "SW";
                    sbp_RenderMode.ToolTipText = "Software renderer is activated";
                }//End if not already set
            }
            else if (((MenuButtonItem)sender).Equals(subItem_Hardware))
            {
                if (!subItem_Hardware.Checked)
                {
                    m_RenderType = HARDWARE;
                    subItem_Hardware.Checked = true;
                    subItem_Software.Checked = false;
                    sbp_RenderMode.Text = "HW";
                    sbp_RenderMode.ToolTipText = "Hardware renderer is activated";
                }//End if not already set
            }
            #endregion
            #region Load-/Save-functions
            else if (((MenuButtonItem)sender).Equals(subItem_LoadDataFile))
            {
                // Loading a new data file is refused while the status is RENDERING. Loading a mask
                // file is handled the same way, but loading transfer functions or config files is
                // not blocked.
                if (m_SystemStatus == RENDERING)
                {
                    MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Load Datafile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // ShowDialog's result is not examined here. The chosen file is not read in
                    // this handler.
                    openDia_LoadDataFile.ShowDialog(this);
                }
            }
            else if (((MenuButtonItem)sender).Equals(subItem_LoadMaskFile))
            {
                if (m_SystemStatus == RENDERING)
                {
                    MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Load Maskfile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    openDia_LoadMaskFile.ShowDialog(this);
                }
            }
            else if (((MenuButtonItem)sender).Equals(subItem_LoadTransFunc))
            {
                // These open and save dialogs are shown modally with the form as owner. Their
                // results are ignored in this method.
                openDia_LoadTransFunc.ShowDialog(this);
            }
            else if (((MenuButtonItem)sender).Equals(subItem_LoadConfigFile))
            {
                openDia_LoadConfigFile.ShowDialog(this);
            }
            else if (((MenuButtonItem)sender).Equals(subItem_SaveConfigFile))
            {
                saveDia_SaveConfigFile.ShowDialog(this);
            }
            else if (((MenuButtonItem)sender).Equals(subItem_SaveTransFunc))
            {
                saveDia_SaveTransFunc.ShowDialog(this);
            }
            else if (((MenuButtonItem)sender).Equals(subItem_SaveRenderedPicture))
            {
                saveDia_SaveRenderedPicture.ShowDialog(this);
            }
            #endregion
            #region Random stuff
            else if (((MenuButtonItem)sender).Equals(subItem_BackColor))            // choose another background color  \
            {
                // FullOpen shows the custom-colour section of the dialog immediately. The colour
                // is applied only when the user confirms with OK.
                colDia_BackColor.FullOpen = true;
                if (colDia_BackColor.ShowDialog(this) == DialogResult.OK)
                {
                    // Each canvas gets the colour and then clearCanvas, so both are redrawn in the
                    // new background. The label's ForeColor shows the chosen colour in the form.
                    m_Canvas.CanvasBackColor = colDia_BackColor.Color;
                    m_Canvas.clearCanvas();
                    m_PreviewCanvas.CanvasBackColor = colDia_BackColor.Color;
                    m_PreviewCanvas.clearCanvas();
                    tbl_BackColor.ForeColor = colDia_BackColor.Color;
                }// end DialogResult check
            }
            else if (((MenuButtonItem)sender).Equals(subItem_LightColor))            // choose another light color   \
            {
                colDia_LightColor.FullOpen = true;
                if (colDia_LightColor.ShowDialog(this) == DialogResult.OK)
                {
                    tbl_LightColor.ForeColor = colDia_LightColor.Color;
                    // ToArgb packs the colour into the integer that the light model stores.
                    m_Light.LightColor = colDia_LightColor.Color.ToArgb();
                    // The updated light is assigned back to both canvases, so the main and preview
                    // renderers share one light model.
                    m_Canvas.LightModel = m_Light;
                    m_PreviewCanvas.LightModel = m_Light;
                }//end DialogResult check
            }
            #endregion
            #region Preview Canvas
            else if (((MenuButtonItem)sender).Equals(subItem_PreviewCanvasDefaultPosition))         //PreviewCanvas move to default position
            {
                // The null check lets this run before any preview canvas exists. Invalidate forces
                // a repaint after the move.
                if (m_PreviewCanvas != null)
                {
                    Point tmpPoint = new Point();
                    tmpPoint = new Point(PREVIEWCANVAS_DEFAULTPOSX, PREVIEWCANVAS_DEFAULTPOSY);
                    m_PreviewCanvas.Location = tmpPoint;
                    m_PreviewCanvas.Invalidate();
                }//End if null
            }
            else if (((MenuButtonItem)sender).Equals(subItem_PreviewWindow))            // Activate preview window       \
            {
                // The item toggles: when checked, the preview is hidden and both the menu and
                // toolbar items are unchecked.
                if (subItem_PreviewWindow.Checked)
                {
                    m_PreviewCanvas.Hide();
                    subItem_PreviewWindow.Checked = false;
                    tbSubItem_PreviewWindow.Checked = false;
                }
                else
                {
                    // Showing the existing canvas is tried first. If Show throws for any reason, a
                    // new preview canvas is built and shown in its place.
                    try
                    {
                        m_PreviewCanvas.Show();
                    }
                    catch (Exception e1)
                    {
                        // The new canvas starts at the default position with the current
                        // background colour and the opacity and gradient thresholds from the
                        // numeric inputs.
                        m_PreviewCanvas = new OpenGLPreviewCanvas(PREVIEWCANVAS_DEFAULTPOSX, PREVIEWCANVAS_DEFAULTPOSY, colDia_BackColor.Color, Convert.ToSingle(nud_OpacityThreshold.Value), Convert.ToSingle(nud_GradientThreshold.Value), this);
                        // The menu and toolbar items are passed to the canvas, as the editor
                        // windows below also do with their own items.
                        m_PreviewCanvas.setControlSubItem(subItem_PreviewWindow);
                        m_PreviewCanvas.setControlTbSubItem(tbSubItem_PreviewWindow);
                        m_PreviewCanvas.ShowInTaskbar = true;
                        m_PreviewCanvas.Show();
                        // Dataset, status, image plane, colours, light and render flags are copied
                        // only when data is loaded. With no data, the new canvas keeps only its
                        // constructor settings.
                        if (m_SystemStatus != NODATALOADED)
                        {
                            m_PreviewCanvas.Dataset = m_VolumeData.getDataset();
                            m_PreviewCanvas.SystemStatus = m_SystemStatus;
                            m_PreviewCanvas.OriginalImagePlane = m_ImagePlane;
                            m_PreviewCanvas.CanvasBackColor = colDia_BackColor.Color;
                            m_PreviewCanvas.LightModel = m_Light;
                            m_PreviewCanvas.TwoLevelRendering = chb_TwoLevelVR.Checked;
                            m_PreviewCanvas.IDVR = chb_IDVR.Checked;
                        }//End if system status
                    }//End catch exception
                    // Reached after either a successful Show or a rebuilt canvas, so the items end
                    // up checked on both paths.
                    subItem_PreviewWindow.Checked = true;
                    tbSubItem_PreviewWindow.Checked = true;
                }//End if subitem checked else
            }
            #endregion
            #region Editors (Transfer, Slice, Animation)
            else if (((MenuButtonItem)sender).Equals(subItem_EditTransferFunction))            // Show transferfunction edit window    \
            {
                // The Checked flag acts as the guard against opening a second transfer-function
                // window while one is open.
                if (!subItem_EditTransferFunction.Checked)
                {
                    // SelectedIndex is -1 when no object is chosen in the combo box. In that case
                    // an error is shown and no window opens.
                    if (cob_TransObj.SelectedIndex == -1)
                    {
                        MessageBox.Show(this, "Please choose a specific object first.", "Loading error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }//invalid index selected
                    else
                    {
                        // The selected index is cast to ushort as the object number, which is also
                        // used to look up its description for the title.
                        TransferFuncWin tmpTFW = new TransferFuncWin(m_VolumeData, (ushort)cob_TransObj.SelectedIndex, 0, m_TransFuncInput);
                        tmpTFW.setPreViewPanel(pan_TFPreview);
                        tmpTFW.setTitleAddition("of volume object \"" + m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).ObjectDescription + "\"");
                        tmpTFW.setControlSubItem(subItem_EditTransferFunction);        // control menu state
                        tmpTFW.setControlTbSubItem(tbSubItem_EditTransferfunction);    // control toolbar state
                        tmpTFW.Show();
                        subItem_EditTransferFunction.Checked = true;
                        tbSubItem_EditTransferfunction.Checked = true;
                    }                    
                }//End if not checked
            }
            else if (((MenuButtonItem)sender).Equals(subItem_SliceViewer))          //show slice viewer window
            {
                // Opens a slice viewer over the current dataset, using the data file's name for
                // display.
                if (!subItem_SliceViewer.Checked)
                {
                    FileInfo tmpDataFileinfo = null;
                    SliceViewer sv = null;
                    // The name comes from the load dialog's last FileName. FileInfo.Name strips
                    // the directory part.
                    tmpDataFileinfo = new FileInfo(openDia_LoadDataFile.FileName);
                    sv = new SliceViewer(m_VolumeData.m_Dataset, tmpDataFileinfo.Name);
                    sv.setControlSubItem(subItem_SliceViewer);      // control menu state
                    sv.setControlTbSubItem(tbSubItem_SliceViewer);  // control toolbar state
                    sv.Show();
                    subItem_SliceViewer.Checked = true;
                    tbSubItem_SliceViewer.Checked = true;
                }//End if not checked
            }
            else if (((MenuButtonItem)sender).Equals(subItem_AnimationEditor))      //show animation editor window
            {
                // The animation editor opens only with the software renderer selected. With
                // hardware selected the click does nothing.
                if (!subItem_AnimationEditor.Checked && m_RenderType == SOFTWARE)
                {
                    // A render machine is created for the editor through createRenderMachine with
                    // a null argument.
                    IDVR.VolumeRenderer.SWVolumeRenderer.RenderMachineSW m_RenderMachine = createRenderMachine(null);
                    // The editor also receives the canvas size and a new Light object built from
                    // m_Light, rather than m_Light itself.
                    FileInfo tmpDataFileinfo = new FileInfo(openDia_LoadDataFile.FileName);
                    //== show animation editor window
                    AnimationWin AW = new AnimationWin(m_RenderMachine, tmpDataFileinfo.Name, m_Canvas.getCanvas().Width, m_Canvas.getCanvas().Height, new IDVR.VolumeRenderer.RenderPrimitives.Light(m_Light));
                    AW.setControlSubItem(subItem_AnimationEditor);
                    AW.setControlTbSubItem(tbSubItem_AnimationEditor);
                    AW.Show();
                    subItem_AnimationEditor.Checked = true;
                    tbSubItem_AnimationEditor.Checked = true;
                }//End if not checked and software renderer
            }
            #endregion
            #region LightViewMode
            else
            {
                // The final else holds independent if statements, not an else-if chain. A sender
                // matching none of them falls through without effect.
                if (((MenuButtonItem)sender).Equals(subItem_LightViewModeABS))
                {
                    if (!subItem_LightViewModeABS.Checked)
                    {
                        subItem_LightViewModeABS.Checked = true;
                        subItem_LightViewModeREL.Checked = false;
                        // Mode 0 is absolute and mode 1 is relative. It is forwarded to the canvas
                        // only when a canvas exists, and the direction display is refreshed after
                        // it.
                        m_LightViewMode = 0;
                        if (m_Canvas != null)
                        {
                            m_Canvas.setLightViewMode(m_LightViewMode);
                            setLightDirectionDisplay();
                        }//End if canvas != null
                    }//End if not checked
                }//End check if lightviewmode absolute
                // Checked separately from the absolute item, though one sender can match only one
                // of them.
                if (((MenuButtonItem)sender).Equals(subItem_LightViewModeREL))
                {
                    if (!subItem_LightViewModeREL.Checked)
                    {
                        subItem_LightViewModeREL.Checked = true;
                        subItem_LightViewModeABS.Checked = false;
                        m_LightViewMode = 1;
                        if (m_Canvas != null)
                        {
                            m_Canvas.setLightViewMode(m_LightViewMode);
                            setLightDirectionDisplay();
                        }//End if canvas != null
                    }//End if not checked
                }//End check if lightviewmode relative
                #endregion
                #region About Window
                // Every click creates and shows a new non-modal About window. No Checked flag
                // limits how many are open.
                if (((MenuButtonItem)sender).Equals(subItem_About))            // Show about window             \
                {
                    AboutWin tmpAW = new AboutWin();
                    tmpAW.Show();
                }//En if about window
                #endregion
            }           
        }

        /// <summary>
        /// Opens the transfer-function editor from a panel click using the same construction as the
        /// menu branch. Here the selected-object check comes before the already-open check, so the
        /// error appears even when an editor is open.
        /// </summary>
        private void perform_ActionPanelClick(Object sender, EventArgs e)          // performing transferfunction window calls \
        {
            TransferFuncWin tmpWin = null;

            if (cob_TransObj.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please choose a specific object first.", "Loading error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } //invalid index selected
            else
            {
                // Shares the menu item's Checked flag, so a window opened from either path blocks
                // a second one from the other.
                if (!subItem_EditTransferFunction.Checked)
                {
                    tmpWin = new TransferFuncWin(m_VolumeData, (ushort)cob_TransObj.SelectedIndex, 0, m_TransFuncInput);
                    tmpWin.setPreViewPanel(pan_TFPreview);
                    tmpWin.setTitleAddition("of volume object \"" + m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).ObjectDescription + "\"");
                    tmpWin.setControlSubItem(subItem_EditTransferFunction);        // control menu state
                    tmpWin.setControlTbSubItem(tbSubItem_EditTransferfunction);    // control toolbar state
                    tmpWin.Show();
                    subItem_EditTransferFunction.Checked = true;
                    tbSubItem_EditTransferfunction.Checked = true;
                }//End if not already shown
            }
        }
        #endregion

        #region Toolbar button handler
        /// <summary>
        /// Toolbar dispatcher. Canvas actions are called directly, rendering start is forwarded to
        /// the Render button's handler, and editor shortcuts are forwarded to the menu handler.
        /// </summary>
        private void perform_ActionTbMenueButtonItemActivate(Object sender, EventArgs e)
        {
            // Holds the rendering thread only for the name check and abort in the stop branch.
            System.Threading.Thread tmpThread = null;

            #region Clear/Reset/Render/Cancel
            if (((MenuButtonItem)sender).Equals(tbSubItem_ClearCanvas))
            {
                m_Canvas.clearCanvas();
            }//End clear
            else if (((MenuButtonItem)sender).Equals(tbSubItem_ResetVD))
            {
                m_Canvas.resetViewPointPosition();
            }//End reset VD
            else if (((MenuButtonItem)sender).Equals(tbSubItem_ResetLight))
            {
                m_Canvas.resetLightDirection();
            }//End reset light
            else if (((MenuButtonItem)sender).Equals(tbSubItem_ResetLigthAndView))
            {
                // Resets both the light direction and the viewpoint, in that order, in one click.
                m_Canvas.resetLightDirection();
                m_Canvas.resetViewPointPosition();
            }
            else if (((MenuButtonItem)sender).Equals(tbSubItem_StartRendering))
            {
                // Starting is delegated to the Render button's click handler with but_Render as
                // sender, so it behaves exactly like pressing that button.
                perform_ActionButtonClick(but_Render, new EventArgs());
            }
            else if (((MenuButtonItem)sender).Equals(tbSubItem_StopRendering))
            {
                // The progress window is closed first when one exists. The thread is then aborted
                // and the GUI restored.
                if (m_RenderingProgressWin != null)
                {
                    m_RenderingProgressWin.Close();
                }//End if progress window
                // The ordinal name comparison ensures Abort is called only on a thread named
                // RENDERINGTHREAD.
                tmpThread = m_RenderingThread;
                //kill the thread that is called "RENDERINGTHREAD"
                if (0 == string.CompareOrdinal(tmpThread.Name, RENDERINGTHREAD))
                {
                    // Thread.Abort raises ThreadAbortException inside the rendering thread.
                    tmpThread.Abort();
                }//End if string compare
                //after force aborting the rendering thread, all relatet GUI items have to reset to there orginal states                    
                setGUIElementsToRenderedStatus();
            }//End stop rendering
            #endregion
            #region Shortcuts for preview window, editors for transfunc, slicedata, animation
            else if (((MenuButtonItem)sender).Equals(tbSubItem_PreviewWindow))
            {
                // Passing the menu item as sender reuses the menu branch, including its toggle and
                // Checked-flag handling for both items.
                perform_ActionSubItemActivate(subItem_PreviewWindow, new EventArgs());
            }//ENd preview window
            else if (((MenuButtonItem)sender).Equals(tbSubItem_EditTransferfunction))
            {
                perform_ActionSubItemActivate(subItem_EditTransferFunction, new EventArgs());
            }//ENd transfunc
            else if (((MenuButtonItem)sender).Equals(tbSubItem_SliceViewer))
            {
                perform_ActionSubItemActivate(subItem_SliceViewer, new EventArgs());
            }//ENd slicedata
            else if (((MenuButtonItem)sender).Equals(tbSubItem_AnimationEditor))
            {
                perform_ActionSubItemActivate(subItem_AnimationEditor, new EventArgs());
            }//ENd animation editor
            #endregion
        }//End action click
        #endregion
    }
}
