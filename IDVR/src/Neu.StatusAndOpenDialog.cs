/*
 * Switches the main form between its no-data, ready, rendered and two-level states, and handles
 * the shared OK event of its four file dialogs. After a dataset loads, setGUIElementsToReadyStatus
 * builds an image plane sized to the volume and a default transfer function with Phong shading for
 * object 0. It also sizes the proxy cube and light on m_Canvas, fills m_PreviewCanvas and enables
 * the controls. perform_ActionOpenDialogOK checks which dialog fired, then loads a dataset, mask,
 * configuration or transfer function. Loading a dataset resets all shared state (m_VolumeData,
 * m_ImagePlane, m_Light, m_TransFuncInput) first. The public-facing status methods re-invoke
 * themselves on the form's thread when called from elsewhere.
 */
#region

using System;
using TD.SandBar;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;


using System.Windows.Forms;
using System.IO;

using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels;

using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.Tools;

#endregion

namespace IDVR
{
    /// <summary>
    /// This is the main class of the application.
    /// The form with all the GUI controls is implemented here.
    /// </summary>
    public partial class Neu : System.Windows.Forms.Form
    {
        #region METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Set all Form-Elements to idle/ready status 
        /// </summary>
        private void setGUIElementsToReadyStatus()
        {
            // Invoke blocks until the re-entered call has finished on the form's thread, and the
            // return stops the body from running a second time on the calling thread.
            if (this.InvokeRequired) { this.Invoke(new MethodInvoker(this.setGUIElementsToReadyStatus)); return; } //started as a thread: touch the controls on the form's thread
            ushort[] dimens = null;
            ushort dimens_x, dimens_y;
            Vector3 offset, offset2;
            Vector3 offset3 = null;
            offset2 = null;
            offset = null;
            float[] scaleProxy, scaleProxy2, scaleProxy3;
            ComboBox.ObjectCollection filePathItems;
            Transferfunction defaultTF = null;
            Matrix4 frustumLightDirection_EyeLightTransMatrix;

            filePathItems = null;
            scaleProxy3 = null;
            scaleProxy2 = null;
            scaleProxy = null;
            frustumLightDirection_EyeLightTransMatrix = null;
            
            //determine the dimensions of the dataset
            dimens = m_VolumeData.m_Dataset.VolumeDimension;

            // VolumeDimension is read as x, y, z at indexes 0, 1, 2, so a dataset must already be
            // loaded with at least three entries.
            dimens_x = dimens[0];
            dimens_y = dimens[1];

            //orient the 2D plane for the projection of the volume primitive
            if (dimens_x > dimens_y)
            {
                // A wider-than-tall base gives a square plane of side dimens_x, shifted down by
                // half the height difference so the shorter y range sits centred. It is pushed
                // back along z by the largest dimension. Example: 256 x 128 x 100 gives offset3 =
                // (0, -64, -256), so y spans -64..192 around the volume's 0..128.
                offset3 = new Vector3(0.0, -Math.Round((dimens_x - dimens_y) / 2.0), -(Math.Max(Math.Max(dimens[0], dimens[1]), dimens[2])));

                // Corners are passed as (x, y+side), (x+side, y+side), the offset corner itself,
                // then (x+side, y). The sample value is trackbar Value times Maximum, truncated to
                // short, e.g. 2 x 4 = 8.
                m_ImagePlane = new ImagePlane(new Vector3(offset3.X, offset3.Y + dimens_x, offset3.Z),
                                              new Vector3(offset3.X + dimens_x, offset3.Y + dimens_x, offset3.Z),
                                              offset3,
                                              new Vector3(offset3.X + dimens_x, offset3.Y, offset3.Z),
                                              (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                              dimens);
            }
            else if (dimens_y > dimens_x)
            {
                // Taller-than-wide base: the square of side dimens_y is shifted left by half the
                // width difference. Example: 128 x 256 x 100 gives offset2 = (-64, 0, -256).
                offset2 = new Vector3(-Math.Round((double)(dimens_y - dimens_x)) / 2.0, 0.0, -(Math.Max(Math.Max(dimens[0], dimens[1]), dimens[2])));

                m_ImagePlane = new ImagePlane(new Vector3(offset2.X, offset2.Y + dimens_y, offset2.Z),
                                              new Vector3(offset2.X + dimens_y, offset2.Y + dimens_y, offset2.Z),
                                              offset2,
                                              new Vector3(offset2.X + dimens_y, offset2.Y, offset2.Z),
                                              (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                              dimens);
            }
            else
            {
                // Equal x and y need no shift, so the square plane starts at the origin, only
                // pushed back by the largest dimension.
                offset = new Vector3(0.0, 0.0, -(Math.Max(Math.Max(dimens[0], dimens[1]), dimens[2])));

                m_ImagePlane = new ImagePlane(new Vector3(offset.X, offset.Y + dimens_y, offset.Z),
                                              new Vector3(offset.X + dimens_y, offset.Y + dimens_y, offset.Z),
                                              offset,
                                              new Vector3(offset.X + dimens_y, offset.Y, offset.Z),
                                              (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                              dimens);
            }
            
            //set the renderer's/light model's default specs
            m_Light.LightColor = colDia_LightColor.Color.ToArgb();
            // The default light direction comes from the loader's static values, not from any
            // direction the user set earlier.
            m_Light.DefaultLightDirection = new Tools.Vector3(DataLoader.Default_Lightdirection_X,
                                                            DataLoader.Default_Lightdirection_Y,
                                                            DataLoader.Default_Lightdirection_Z);

            //open a tf for the Renderer
            defaultTF = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);

            //call the vr initializing methods
            (m_VolumeData.m_Dataset.getObjectMember(0)).RenderModel = new RendererSW(RendererSW.TF_PHONG_DVR,
                                                                            new TFClassificationModelSW(defaultTF),
                                                                            new PhongShadingModelSW((double)nud_Ambient.Value,
                                                                                                    (double)nud_Diffuse.Value,
                                                                                                    (double)nud_Specular.Value,
                                                                                                    (double)nud_SpExponent.Value,
                                                                                                    (double)nud_DepthK1.Value,
                                                                                                    (double)nud_DepthK2.Value, defaultTF),
                                                                            new DvrCompositingModelSW());

            //show all GUI Panels
            FileInfo actVolumeFile = new FileInfo(openDia_LoadDataFile.FileName);
            // Only the file name, without its folder, goes into the window title.
            this.Text = MAINTITLE + " - [loaded dataset] " + actVolumeFile.Name;

            // A path is added to the recent-file combo only once. The new entry is the last item,
            // so it is selected. A path already in the list leaves the selection unchanged.
            if (!tbc_FilePath.ComboBox.Items.Contains(openDia_LoadDataFile.FileName))
            {
                tbc_FilePath.ComboBox.Items.Add(openDia_LoadDataFile.FileName);
                filePathItems = tbc_FilePath.ComboBox.Items;
                tbc_FilePath.ComboBox.SelectedItem = filePathItems[filePathItems.Count - 1];
            }

            // Resets the two-level controls and refills the object combos from the newly loaded
            // dataset's general object.
            this.setGUIElementsToNonTwoLevelRenderingStatus();

            // The compositing and modulation combos get exactly one item each, which the two-level
            // status later selects at index 0.
            this.cob_IDVRCompositing.Items.Clear();
            this.cob_IDVRModulation.Items.Clear();
            this.cob_IDVRCompositing.Items.Add("Maximum Importance");
            this.cob_IDVRModulation.Items.Add("Color and Opacity");

            this.subItem_LoadMaskFile.Enabled = true;
            this.subItem_LoadTransFunc.Enabled = true;
            this.subItem_SaveTransFunc.Enabled = true;
            this.subItem_EditTransferFunction.Enabled = true;
            this.subItem_SliceViewer.Enabled = true;
            this.subItem_AnimationEditor.Enabled = true;
            this.tbb_LoadMask.Enabled = true;
            this.tbMenuItem_Rendering.Enabled = true;
            this.tbSubItem_StartRendering.Enabled = true;
            this.tbSubItem_StopRendering.Enabled = false;
            this.tbc_ViewDirection.Enabled = true;
            this.but_Render.Enabled = true;
            this.tab_RenderControl.Enabled = true;
            this.but_LoadMaskFile.Enabled = true;

            //determine and show the loaded volume data's dimensions
            this.sbp_VolumeDimension.Text = "Current Volume Dimension: " + Convert.ToString(dimens[0]) + " x " +
                                             Convert.ToString(dimens[1]) + " x " +
                                             Convert.ToString(dimens[2]);

            // View and light directions are shown rounded to one decimal, in the same format the
            // two display helpers below use.
            sbp_ViewDirection.Text = "View:   " + (Math.Round(Convert.ToDecimal(m_ImagePlane.ViewDirection.X), 1)).ToString() + "  |  " +
                                                      (Math.Round(Convert.ToDecimal(m_ImagePlane.ViewDirection.Y), 1)).ToString() + "  |  " +
                                                      (Math.Round(Convert.ToDecimal(m_ImagePlane.ViewDirection.Z), 1)).ToString();
            sbp_LightDirection.Text = "Light:   " + (Math.Round(Convert.ToDecimal(m_Light.OffsetLightDirection.X), 1)).ToString() + "  |  " +
                                                    (Math.Round(Convert.ToDecimal(m_Light.OffsetLightDirection.Y), 1)).ToString() + "  |  " +
                                                    (Math.Round(Convert.ToDecimal(m_Light.OffsetLightDirection.Z), 1)).ToString();
            // Substring(0, 6) throws ArgumentOutOfRangeException for strings shorter than six
            // characters, and the catch then shows the whole value. Example: "1.41421356" shows as
            // "1.4142", while "0.5" is shown as is.
            try
            {
                sbp_RayDistance.Text = "Ray Distance: " + Convert.ToString(m_ImagePlane.RayDistanceWidth).Substring(0, 6);
            }
            catch (ArgumentOutOfRangeException)
            {
                sbp_RayDistance.Text = "Ray Distance: " + Convert.ToString(m_ImagePlane.RayDistanceWidth);
            }

            // The form, canvas and preview canvas are all set to READY in this method.
            m_SystemStatus = READY;

            sbp_Status.Text = "Ready";

            // Repaints the transfer-function preview so it shows the new default function.
            pan_TFPreview.Invalidate();

            // The proxy cube is scaled relative to the largest dimension, which gets 1.0. Ties go
            // to x first, then y. Example: 256 x 128 x 64 gives [1, 0.5, 0.25].
            if (m_VolumeData.m_Dataset.VolumeDimension[0] >= m_VolumeData.m_Dataset.VolumeDimension[1] &&
                m_VolumeData.m_Dataset.VolumeDimension[0] >= m_VolumeData.m_Dataset.VolumeDimension[2])
            {
                //proxy cube's scale -> [1.0, (y-dimension / x-dimension), (z-dimension / x-dimension)]
                scaleProxy = new float[3];
                scaleProxy.Initialize();

                scaleProxy[0] = 1.0f;
                scaleProxy[1] = (float)m_VolumeData.m_Dataset.VolumeDimension[1] / (float)m_VolumeData.m_Dataset.VolumeDimension[0];
                scaleProxy[2] = (float)m_VolumeData.m_Dataset.VolumeDimension[2] / (float)m_VolumeData.m_Dataset.VolumeDimension[0];

                // The canvas size is trb_CanvasSize Value times Maximum, the same product used for
                // the light object below.
                this.m_Canvas.createProxyObjectGL(this.trb_CanvasSize.Value * trb_CanvasSize.Maximum,
                                                  scaleProxy);
            }
            else if (m_VolumeData.m_Dataset.VolumeDimension[1] > m_VolumeData.m_Dataset.VolumeDimension[0] &&
                     m_VolumeData.m_Dataset.VolumeDimension[1] >= m_VolumeData.m_Dataset.VolumeDimension[2])
            {
                //proxy cube's scale -> [(x-dimension / y-dimension), 1.0, (z-dimension / y-dimension)]
                scaleProxy2 = new float[3];
                scaleProxy2.Initialize();

                scaleProxy2[0] = (float)m_VolumeData.m_Dataset.VolumeDimension[0] / (float)m_VolumeData.m_Dataset.VolumeDimension[1];
                scaleProxy2[1] = 1.0f;
                scaleProxy2[2] = (float)m_VolumeData.m_Dataset.VolumeDimension[2] / (float)m_VolumeData.m_Dataset.VolumeDimension[1];

                this.m_Canvas.createProxyObjectGL(this.trb_CanvasSize.Value * trb_CanvasSize.Maximum,
                                                  scaleProxy2);
            }
            else
            {
                //proxy cube's scale -> [1.0f x (x-dimension /z-dimension), 1.0f x (y-dimension /z-dimension), 1.0]
                scaleProxy3 = new float[3];
                scaleProxy3.Initialize();

                scaleProxy3[0] = (float)m_VolumeData.m_Dataset.VolumeDimension[0] / (float)m_VolumeData.m_Dataset.VolumeDimension[2];
                scaleProxy3[1] = (float)m_VolumeData.m_Dataset.VolumeDimension[1] / (float)m_VolumeData.m_Dataset.VolumeDimension[2];
                scaleProxy3[2] = 1.0f;

                this.m_Canvas.createProxyObjectGL(this.trb_CanvasSize.Value * trb_CanvasSize.Maximum,
                                                  scaleProxy3);
            }

            // The light object receives the product of a quarter-turn about Z and a quarter-turn
            // about Y, in the order passed to MultiplyMatices.
            frustumLightDirection_EyeLightTransMatrix = Matrix4.MultiplyMatices(Matrix4.CreateRotZMatrix(0.5 * Math.PI),
                                                                     Matrix4.CreateRotYMatrix(0.5 * Math.PI));
        
            m_Canvas.createLightObjectGL(trb_CanvasSize.Value * trb_CanvasSize.Maximum,
                                      m_Light,
                                      frustumLightDirection_EyeLightTransMatrix);

            m_Canvas.SystemStatus = READY;

            // The canvas holds the same image plane and light instances as the form, and writes
            // direction text into the two status panels passed to it.
            m_Canvas.ImagePlaneModel = m_ImagePlane;

            m_Canvas.CanvasBackColor = colDia_BackColor.Color;
            m_Canvas.LightModel = m_Light;

            m_Canvas.setLightDirectionPanel(sbp_LightDirection);
            m_Canvas.setViewDirectionPanel(sbp_ViewDirection);
            m_Canvas.setLightViewMode(m_LightViewMode);

            // The preview canvas gets the dataset and the original image plane, and shares the
            // light and background colour with the main canvas.
            m_PreviewCanvas.Dataset = m_VolumeData.getDataset();
            m_PreviewCanvas.SystemStatus = READY;

            m_PreviewCanvas.OriginalImagePlane = m_ImagePlane;

            m_PreviewCanvas.CanvasBackColor = colDia_BackColor.Color;
            m_PreviewCanvas.LightModel = m_Light;

            this.Cursor = System.Windows.Forms.Cursors.Default;

            // Clears the loader's progress and GUI handlers once loading is done, so it no longer
            // calls back into the form.
            m_VolumeData.setProgressbarHandler(null);

            m_VolumeData.setGUIHandler1(null);
            m_VolumeData.setGUIHandler2(null);
        }

        /// <summary>
        /// Runs after a render finishes: it returns all three status fields to READY, enables
        /// saving the picture and disables Stop.
        /// </summary>
        private void setGUIElementsToRenderedStatus()
        {
            if (this.InvokeRequired) { this.Invoke(new MethodInvoker(this.setGUIElementsToRenderedStatus)); return; } //started as a thread: touch the controls on the form's thread
            m_SystemStatus = READY;
            m_Canvas.SystemStatus = READY;
            m_PreviewCanvas.SystemStatus = READY;
                        
            sbp_Status.Text = "Ready";

            this.subItem_SaveRenderedPicture.Enabled = true;

            this.tbSubItem_StopRendering.Enabled = false;

            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Forces a full collection and waits for finalizers, so memory held by the finished
            // render is reclaimed before the next action.
            GC.Collect();
            GC.WaitForPendingFinalizers();            
        }

        /// <summary>
        /// Puts the form in the no-data state. It also replaces the loader, image plane, light and
        /// input transfer function with fresh instances, so nothing of the previous dataset stays
        /// referenced.
        /// </summary>
        private void setGUIElementsToNoDataLoadedStatus()
        {
            if (this.InvokeRequired) { this.Invoke(new MethodInvoker(this.setGUIElementsToNoDataLoadedStatus)); return; } //started as a thread: touch the controls on the form's thread
            m_SystemStatus = NODATALOADED;
            m_Canvas.SystemStatus = NODATALOADED;

            if (m_Canvas != null)
                m_Canvas.clearCanvas();

            if (m_PreviewCanvas != null)
            {
                // Two-level and IDVR modes on the preview canvas are switched off.
                m_PreviewCanvas.TwoLevelRendering = false;
                m_PreviewCanvas.IDVR = false;
            }

            subItem_EditTransferFunction.Enabled = false;

            subItem_SliceViewer.Enabled = false;

            subItem_AnimationEditor.Enabled = false;

            subItem_LoadMaskFile.Enabled = false;

            subItem_LoadTransFunc.Enabled = false;

            subItem_SaveTransFunc.Enabled = false;
            
            subItem_SaveRenderedPicture.Enabled = false;

            tbb_LoadMask.Enabled = false;
            
            tbMenuItem_Rendering.Enabled = false;
            tbSubItem_StartRendering.Enabled = false;
            tbSubItem_StopRendering.Enabled = false;

            this.tbc_ViewDirection.Enabled = false;
            
            this.but_Render.Enabled = false;
            this.tab_RenderControl.Enabled = false;            
            
            lab_TransObj.Enabled = false;
            cob_TransObj.Enabled = false;
            chb_TwoLevelVR.Enabled = false;
            but_LoadMaskFile.Enabled = false;
            but_DeleteVolumeObject.Enabled = false;

            // Runs before m_VolumeData is replaced below, so the object combos are refilled from
            // the still-loaded dataset when there is one.
            this.setGUIElementsToNonTwoLevelRenderingStatus();

            m_VolumeData = new DataLoader();
            m_ImagePlane = new ImagePlane();
            m_Light = new Light();
            m_TransFuncInput = new Transferfunction();

            this.sbp_VolumeDimension.Text = "Dataset Dimension:";
            this.sbp_ViewDirection.Text = "View:";
            this.sbp_LightDirection.Text = "Light:";
            this.sbp_RayDistance.Text = "Ray Distance:";
            sbp_Status.Text = "No data is loaded";
            
            m_VolumeData.setProgressbarHandler(null);

            m_VolumeData.setGUIHandler1(null);
            m_VolumeData.setGUIHandler2(null);
        }

        /// <summary>
        /// Enables two-level rendering. The general IDVR objects are created first, so that the ID
        /// list read next includes them.
        /// </summary>
        private void setGUIElementsToTwoLevelRenderingStatus()
        {
            if (this.InvokeRequired) { this.Invoke(new MethodInvoker(this.setGUIElementsToTwoLevelRenderingStatus)); return; } //started as a thread: touch the controls on the form's thread
            Array IDVRObjectIDs;
            string IDVRObject;

            lab_TransObj.Enabled = true;
            chb_TwoLevelVR.Enabled = true;

            // Checked is set only when it is off, so a box that is already checked is not set
            // again.
            if (!this.chb_TwoLevelVR.Checked)
                this.chb_TwoLevelVR.Checked = true;
            
            cob_TransObj.Enabled = true;
            chb_IDVR.Enabled = true;

            m_VolumeData.m_Dataset.createGeneralIDVRObjects();
            IDVRObjectIDs = this.m_VolumeData.m_Dataset.getObjectIDs();
            
            cob_TransObj.Items.Clear();
            cob_IDVRObject.Items.Clear();
            
            // Both object combos list each object's description in the order getObjectIDs returns,
            // so a combo index matches a position in that ID list.
            for (int cc = 0; cc < IDVRObjectIDs.Length; ++cc)
            {
                // Each ID is converted to ushort with invariant formatting before its object
                // member is looked up.
                IDVRObject = this.m_VolumeData.m_Dataset.getObjectMember(Convert.ToUInt16(IDVRObjectIDs.GetValue(cc), NumberFormatInfo.InvariantInfo)).ObjectDescription;

                this.cob_TransObj.Items.Add(IDVRObject);
                this.cob_IDVRObject.Items.Add(IDVRObject);
            }

            // Setting SelectedIndex to 0 needs at least one item in each combo. Otherwise it
            // throws ArgumentOutOfRangeException. The compositing and modulation combos are filled
            // in the ready status.
            this.cob_TransObj.SelectedIndex = 0;
            this.cob_IDVRObject.SelectedIndex = 0;
            this.cob_IDVRCompositing.SelectedIndex = 0;
            this.cob_IDVRModulation.SelectedIndex = 0;

            // Deleting an object is enabled only when the dataset holds exactly two objects.
            if (m_VolumeData.m_Dataset.ObjectCount == 2)
                this.but_DeleteVolumeObject.Enabled = true;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// This method does no thread check, so it must run on the form's thread. The status
        /// methods that call it have already made that switch.
        /// </summary>
        private void setGUIElementsToNonTwoLevelRenderingStatus()
        {

            lab_TransObj.Enabled = false;
            chb_TwoLevelVR.Enabled = false;

            // Two-level rendering and IDVR are both unchecked and every IDVR option is disabled.
            chb_TwoLevelVR.Checked = false;

            cob_TransObj.Enabled = false;
            chb_IDVR.Enabled = false;
            chb_IDVR.Checked = false;

            lab_IDVRObject.Enabled = false;
            cob_IDVRObject.Enabled = false;
            nud_IDVRObjectImportance.Enabled = false;
            lab_IDVRCompositing.Enabled = false;
            cob_IDVRCompositing.Enabled = false;
            lab_IDVRModulation.Enabled = false;
            cob_IDVRModulation.Enabled = false;
            but_IDVRAssign.Enabled = false;
            but_IDVRReset.Enabled = false;
            lab_IDVRCountersinkSlope.Enabled = false;
            nud_IDVRCountersinkSlope.Enabled = false;
            lab_IDVRGScale.Enabled = false;
            nud_IDVRGScale.Enabled = false;

            this.Cursor = System.Windows.Forms.Cursors.Default;


            // The combos are refilled only when a dataset is present. Otherwise their current
            // items are left in place.
            if (m_VolumeData != null && m_VolumeData.m_Dataset != null)
            {
                cob_TransObj.Items.Clear();
                cob_IDVRObject.Items.Clear();

                this.cob_TransObj.Items.Add(m_VolumeData.m_Dataset.getGeneralDataObject().ObjectDescription);
                this.cob_IDVRObject.Items.Add(m_VolumeData.m_Dataset.getGeneralDataObject().ObjectDescription);
                this.cob_TransObj.SelectedIndex = 0;
                this.cob_IDVRObject.SelectedIndex = 0;

                // Importance goes through Int32 before becoming a decimal, so any fraction is
                // lost. NumericUpDown.Value throws if the result is outside the control's
                // Minimum..Maximum.
                decimal dIDVRObImport = new Decimal(Convert.ToInt32(this.m_VolumeData.m_Dataset.getGeneralDataObject().Importance));

                nud_IDVRObjectImportance.Value = dIDVRObImport;
            }
        }

        /// <summary>
        /// Refreshes the light panel from the light's offset direction, rounded to one decimal per
        /// axis.
        /// </summary>
        private void setLightDirectionDisplay()
        {
            this.sbp_LightDirection.Text = "Light:   " + (Math.Round(Convert.ToDecimal(this.m_Light.OffsetLightDirection.X), 1)).ToString() + "  |  " +
                                                        (Math.Round(Convert.ToDecimal(this.m_Light.OffsetLightDirection.Y), 1)).ToString() + "  |  " +
                                                        (Math.Round(Convert.ToDecimal(this.m_Light.OffsetLightDirection.Z), 1)).ToString();
        }

        /// <summary>
        /// Refreshes the view panel from the image plane's view direction, rounded to one decimal
        /// per axis.
        /// </summary>
        private void setViewDirectionDisplay()
        {
            this.sbp_ViewDirection.Text = "View:   " + (Math.Round(Convert.ToDecimal(this.m_ImagePlane.ViewDirection.X), 1)).ToString() + "  |  " +
                                                      (Math.Round(Convert.ToDecimal(this.m_ImagePlane.ViewDirection.Y), 1)).ToString() + "  |  " +
                                                      (Math.Round(Convert.ToDecimal(this.m_ImagePlane.ViewDirection.Z), 1)).ToString();
        }

        #endregion

        /*TOOLBAR,MENU- HANDLERS/LISTENERS*/

        private void perform_ActionOpenDialogOK(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileInfo fileInputDataset = null;

            Exception exceptionFromTransFuncfile = null;

            Transferfunction newTF;
            XMLParser transFuncParser;

            Exception exceptionFromDatafile;
            XMLParser configParser;
            Exception exceptionFromConfigfile;
            Exception exceptionFromMaskfile = null;
            
            configParser = null;
            exceptionFromConfigfile = null;
            exceptionFromDatafile = null;
            transFuncParser = null;
            newTF = null;

            // One handler serves four dialogs, and the sender is matched by reference against each
            // dialog field. e.Cancel is never set, so the dialog closes in every branch, even
            // after an error message.
            if (((OpenFileDialog)sender).Equals(this.openDia_LoadDataFile)) //data file
            {
                //check if the selected file exists
                fileInputDataset = new FileInfo(openDia_LoadDataFile.FileName);
                // A missing data file shows an error and stops without changing any state.
                if (!fileInputDataset.Exists)
                {
                    MessageBox.Show(this, "The choosen file does not exist.", "Error by reading the .dat-File",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                //check type of the selected file: possibility:= wrong file type
                if (!fileInputDataset.Extension.ToLower().EndsWith(".dat"))
                {
                    // FileInfo.Extension includes the dot and is lower-cased first, so ".DAT" also
                    // passes.
                    MessageBox.Show(this, "The choosen file is apparently not a .dat file.", "Error by reading the .dat-File",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        // The form is reset to the no-data state before loading, so a load that
                        // throws leaves it with no dataset rather than the previous one.
                        setGUIElementsToNoDataLoadedStatus();
                        loadDatasetFile(this.openDia_LoadDataFile.FileName);
                    }
                    catch (Exception ex)
                    {
                        exceptionFromDatafile = ex;
                        MessageBox.Show(this, exceptionFromDatafile.Message, "Error by reading the .DAT-File",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else if (((OpenFileDialog)sender).Equals(this.openDia_LoadMaskFile)) //Mask file
            {
                //check if the selected file exists
                if (!this.openDia_LoadMaskFile.CheckFileExists)
                {
                    MessageBox.Show(this, "The choosen file does not exist.", "Error by reading the .MASK-File",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //check type of the selected file: possibility:= wrong file type
                if (!this.openDia_LoadMaskFile.FileName.ToLower().EndsWith(".mask"))
                {
                    // The mask check compares the lower-cased full file name with ".mask".
                    MessageBox.Show(this, "The choosen file is apparently not a .mask file.", "Error by reading the .MASK-File",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {

                    // Mask load errors are reported in a message box, and no GUI state is reset.
                    try { loadMaskDataFile(this.openDia_LoadMaskFile.FileName); }
                    catch (Exception ex)
                    {
                        exceptionFromMaskfile = ex;
                        MessageBox.Show(this, exceptionFromMaskfile.Message, "Error by reading the Mask-File",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
            }
            else if (((OpenFileDialog)sender).Equals(this.openDia_LoadConfigFile))
            {
                //check if the selected file exists
                if (!this.openDia_LoadConfigFile.CheckFileExists)
                {
                    MessageBox.Show(this, "The choosen file does not exist.", "Error by reading the .xml-File",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //check type of the selected file: possibility:= wrong file type
                if (!this.openDia_LoadConfigFile.FileName.ToLower().EndsWith(".xml"))
                {
                    MessageBox.Show(this, "The choosen file is apparently not a .xml file.", "Error by reading the .MSK-File",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        // The success message appears only when both parsing the configuration and
                        // reinitialising the GUI finish without throwing.
                        configParser = new XMLParser(this.openDia_LoadConfigFile.FileName);
                        configParser.load_ConfigFile();

                        this.reinitialize_GUIComponents();

                        MessageBox.Show(this, "All configuration values are loaded and activated successfully!",
                                            "Configuration loading process",
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        exceptionFromConfigfile = ex;
                        MessageBox.Show(this, exceptionFromConfigfile.Message, "Error by reading the Config-File",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else if (((OpenFileDialog)sender).Equals(this.openDia_LoadTransFunc))
            {
                //check if the selected file exists
                if (!this.openDia_LoadTransFunc.CheckFileExists)
                {
                    MessageBox.Show(this, "The choosen file does not exist.", "Error by reading the .xml-File",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //check type of the selected file: possibility:= wrong file type
                if (!this.openDia_LoadTransFunc.FileName.ToLower().EndsWith(".xml"))
                {
                    MessageBox.Show(this, "The choosen file is apparently not a .xml file.", "Error by reading the .MSK-File",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        transFuncParser = new XMLParser(this.openDia_LoadTransFunc.FileName);
                        newTF = transFuncParser.load_Transferfunction();
                        // The new function replaces m_TransFuncInput before its opacity and colour
                        // frequencies are computed over DensityScope. If either calculation
                        // throws, the new function stays assigned.
                        this.m_TransFuncInput = newTF;
                        this.m_TransFuncInput.calculateOpacityFrequency(DataLoader.DensityScope);
                        this.m_TransFuncInput.calculateColorFrequency(DataLoader.DensityScope);

                        // On the DVR tab the preview is repainted. On the MIP, contour and tone
                        // tabs the option that uses the transfer function is checked instead.
                        if (this.tab_RenderControl.SelectedTab.Equals(this.tabPage_DVR))
                            this.pan_TFPreview.Invalidate();
                        else if (this.tab_RenderControl.SelectedTab.Equals(this.tabPage_MIP))
                            this.rab_MipTFClassification.Checked = true;
                        else if (this.tab_RenderControl.SelectedTab.Equals(this.tabPage_Contour))
                            this.rab_ContourDvr.Checked = true;
                        else if (this.tab_RenderControl.SelectedTab.Equals(this.tabPage_Tone))
                            this.rab_ToneDvr.Checked = true;

                        MessageBox.Show(this, "The selected Transfer Function is loaded and activated successfully!",
                                            "Transfer Function loading process",
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        exceptionFromTransFuncfile = ex;
                        MessageBox.Show(this, exceptionFromTransFuncfile.Message, "Error by reading the Transfer Function-File",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
            }
        }
        #endregion
    }
}
