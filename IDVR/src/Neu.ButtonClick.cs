/*
 * Dispatches clicks from the command buttons of the main control panel by comparing the sender
 * with each button field in turn, so only the first matching branch runs. Assign branches read the
 * panel's numeric boxes, radio buttons, trackbars and colour dialogs, build a RendererSW from a
 * classification, a shading and a compositing model, and store it as the RenderModel of the volume
 * object selected in cob_TransObj. Reset branches first check that the object's current render
 * mode belongs to that panel, then write DataLoader defaults into the controls and rebuild the
 * renderer from those same controls, so the controls must be set before the renderer is built.
 * Most setting branches return at once while m_SystemStatus equals RENDERING. m_TransFuncInput is
 * shared by all panels: a non-empty function selects the user's transfer function, and an empty
 * one selects the general function built over DataLoader.DensityScope.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

//OpenGL
using OpenGLPanel;

//IDVR
using IDVR;
using IDVR.Interfaces;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.IDVRModulationModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.IDVRCompositingModels;

namespace IDVR
{
	/// <summary>
	/// Summary description for IDVR 1.0.
	/// </summary>
	public partial class Neu : Form
	{
          /// <summary>
          /// Handler shared by the panel buttons; it expects a Button as sender and each branch
          /// tests it against one button field, so a button with no branch is silently ignored.
          /// </summary>
          private void perform_ActionButtonClick(object sender, EventArgs e)
		{
               //Command buttons in Haupt.IDVRMainCP
               #region Direct Volume Rendering
               if((sender as Button).Equals(but_DVRAssign)) //"Assign Direct Volume Rendering Settings"
               {
                    // Replacing RenderModel while a render is running could mix old and new
                    // settings, so the guard warns and returns before anything is changed.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "DVR setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    // The combo box index is used directly as the object number in the dataset;
                    // index 0 is the overall object, as the delete branch below relies on.
                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;

                    // FunctionLength counts the points of the user-edited transfer function; zero
                    // means none were set, which is also the state a DVR reset leaves behind. The
                    // same function instance is given to both the classification and the Phong
                    // shading model, so both map densities the same way.
                    if(m_TransFuncInput.FunctionLength != 0) //Use "customized transfer function"
                    {
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                              new RendererSW( RendererSW.TF_PHONG_DVR,
                              new TFClassificationModelSW(m_TransFuncInput),
                              new PhongShadingModelSW(Convert.ToDouble(nud_Ambient.Value), Convert.ToDouble(nud_Diffuse.Value), Convert.ToDouble(nud_Specular.Value), Convert.ToDouble(nud_SpExponent.Value),
                              Convert.ToDouble(nud_DepthK1.Value), Convert.ToDouble(nud_DepthK2.Value), m_TransFuncInput),
                              new DvrCompositingModelSW());
                         }
                    else //Use general transfer function for DVR
                    {
                         // With no user points, a general transfer function is built over the
                         // density scope, and this one instance is shared by classification and
                         // shading just as the custom one is.
                         Transferfunction transfer = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                              new RendererSW( RendererSW.TF_PHONG_DVR,
                              new TFClassificationModelSW(transfer),
                              new PhongShadingModelSW(Convert.ToDouble(nud_Ambient.Value), Convert.ToDouble(nud_Diffuse.Value), Convert.ToDouble(nud_Specular.Value), Convert.ToDouble(nud_SpExponent.Value),
                                                      Convert.ToDouble(nud_DepthK1.Value), Convert.ToDouble(nud_DepthK2.Value), transfer),
                              new DvrCompositingModelSW());
                    }

                    // Repaints the transfer-function preview so it matches the model just
                    // assigned.
                    pan_TFPreview.Invalidate();
               }

               else if((sender as Button).Equals(but_DVRReset)) //"Reset Direct Volume Rendering Settings"
               {
                    // Same render-time guard as for Assign; the reset writes to controls and to
                    // RenderModel, so it must not run mid-render either.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "DVR setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
                    // The current model is read only to learn its render mode; it is replaced
                    // below.
                    IRenderer renderMode = m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel;

                    // An object that has never been given a model has nothing to reset, so the
                    // click does nothing.
                    if(renderMode == null) return;

                    //Check if the selected object has been rendered with DVR ...
                    if(renderMode.getRenderMode() == RendererSW.TF_PHONG_DVR) 
                    {
                         //If so, then reset the DVR parameters to the respective default values ...
                         nud_Ambient.Value = Convert.ToDecimal(DataLoader.Default_Ambient);
                         // The defaults are written into the numeric boxes first because the
                         // renderer built below reads its Phong parameters back from these boxes,
                         // not from DataLoader.
                         nud_Diffuse.Value = Convert.ToDecimal(DataLoader.Default_Diffuse);
                         nud_Specular.Value = Convert.ToDecimal(DataLoader.Default_Specular);
                         nud_SpExponent.Value = Convert.ToDecimal(DataLoader.Default_SpExponent);
                         nud_DepthK1.Value = Convert.ToDecimal(DataLoader.Default_K1DepthCueing);
                         nud_DepthK2.Value = Convert.ToDecimal(DataLoader.Default_K2DepthCueing);

                         //... and use the default general transfer function for DVR.
                         Transferfunction transfer = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                         // After a reset the object always gets the general transfer function,
                         // whatever custom function was in use before.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                              new RendererSW( RendererSW.TF_PHONG_DVR,
                              new TFClassificationModelSW(transfer),
                              new PhongShadingModelSW(Convert.ToDouble(nud_Ambient.Value), Convert.ToDouble(nud_Diffuse.Value), Convert.ToDouble(nud_Specular.Value), Convert.ToDouble(nud_SpExponent.Value),
                              Convert.ToDouble(nud_DepthK1.Value), Convert.ToDouble(nud_DepthK2.Value), transfer),
                              new DvrCompositingModelSW());

                         // An empty Transferfunction has FunctionLength 0, so every later Assign
                         // click in any panel falls back to the general transfer function until
                         // the user edits a new one.
                         m_TransFuncInput = new Transferfunction(); //Set to default: empty list of function points

                         // Repaints the preview so it no longer shows the discarded custom
                         // function.
                         pan_TFPreview.Invalidate();
                    }
               }
               #endregion

               #region Maximum / Minimum Intensity Projection
               else if((sender as Button).Equals(but_MipAssign)) //"Assign MIP Settings"
               {
                    // Render-time guard for MIP changes, with the same effect as the DVR guard.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "MIP setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    // The selected combo index again names the object that receives the model.
                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
					// Linear classification pairs with render mode LIN_MIP_LMIP, transfer-function
					// classification with TF_MIP_LMIP; if neither radio button is checked, no
					// model is assigned. The MIP threshold is the raw trackbar value used with
					// DENSITY_PROJECTION, e.g. a trackbar at 300 gives a threshold of 300, unlike
					// the contour and tone panels, which scale by one hundredth.
					if(rab_MipLinClassification.Checked)
					{
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW(RendererSW.LIN_MIP_LMIP,
                                   new LinearClassificationModelSW(DataLoader.DensityScope),
                                   new MipShadingModelSW(DataLoader.DensityScope, colDia_MipColor.Color),
                                   new LMipCompositingModelSW(trb_MipThreshold.Value, LMipCompositingModelSW.DENSITY_PROJECTION));
					}
					else if(rab_MipTFClassification.Checked)
					{
                         //Use "customized transfer function"
                         if(m_TransFuncInput.FunctionLength != 0) //"MIP-Based" remains = 0
                         {
                              // User transfer function for classification, with MIP shading taking
                              // the density scope and the colour picked in the MIP colour dialog.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                        new RendererSW(RendererSW.TF_MIP_LMIP,
                                        new TFClassificationModelSW(m_TransFuncInput),
                                        new MipShadingModelSW(DataLoader.DensityScope, colDia_MipColor.Color), //Now, local shading
										new LMipCompositingModelSW(trb_MipThreshold.Value, LMipCompositingModelSW.DENSITY_PROJECTION));
                         }
                         else //default "MIP-Based" remains = 0; "0": density = classification
                         {
                              // Without user points, a fresh general transfer function is built
                              // here and given only to the classification model, as MIP shading
                              // takes no transfer function.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                        new RendererSW(RendererSW.TF_MIP_LMIP,
                                        new TFClassificationModelSW(Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope)),
                                        new MipShadingModelSW(DataLoader.DensityScope, colDia_MipColor.Color), //Now, local shading
                                        new LMipCompositingModelSW(trb_MipThreshold.Value, LMipCompositingModelSW.DENSITY_PROJECTION));
                         }
					}
               }


               else if((sender as Button).Equals(but_MipReset)) //"Reset MIP Settings"
               {
                    // Render-time guard for the MIP reset.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "MIP setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
                    // The current model is read only to test its render mode.
                    IRenderer renderMode = m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel;

                    // No model means nothing to reset.
                    if(renderMode == null) return;

					//Check if the selected object has been rendered with MIP ...
					if(renderMode.getRenderMode() == RendererSW.LIN_MIP_LMIP || renderMode.getRenderMode() == RendererSW.TF_MIP_LMIP) 
					{
                         //If so, then set the MIP control elements to default values.
                         rab_MipLinClassification.Checked = true;
                         // The default threshold is rounded to a whole trackbar step; Math.Round
                         // rounds halves to even, so 127.6 gives 128 and 126.5 gives 126.
                         trb_MipThreshold.Value = Convert.ToInt16(Math.Round((double)DataLoader.Default_MipThreshold));
                         // The text box mirrors the trackbar, so it shows the same whole number.
                         tex_MipThreshold.Text = Convert.ToString(trb_MipThreshold.Value);
                         // The renderer below takes its colour from this dialog, so the default
                         // must be stored here, not only on the label.
                         colDia_MipColor.Color = DataLoader.Default_MipColor;
                         // The label shows the colour that will be used.
                         lab_MipColor.BackColor = colDia_MipColor.Color;
                         // The rebuilt model uses linear classification, matching the radio button
                         // just checked above.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW(RendererSW.LIN_MIP_LMIP,
                                   new LinearClassificationModelSW(DataLoader.DensityScope),
                                   new MipShadingModelSW(DataLoader.DensityScope, colDia_MipColor.Color),
                                   new LMipCompositingModelSW(trb_MipThreshold.Value, LMipCompositingModelSW.DENSITY_PROJECTION));
					}
               }
               #endregion

               #region Perform Rendering
               else if((sender as Button).Equals(but_Render)) //"Render Image"
               {
                    // Starting a second render while one runs is refused with a warning.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid rendering failure!", "Start rendering", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

					// The status bar text is set before the rendering process starts.
					sbp_Status.Text = "Rendering data";
					// Starts rendering with whatever RenderModel each object holds at this moment.
					startRenderingProcess();
               }
               #endregion

               #region Commands for MIP/MinIP dialog
               else if((sender as Button).Equals(but_MipColor))
               {
                    // FullOpen opens the dialog with its custom-colour section already shown.
                    colDia_MipColor.FullOpen = true;

                    // Only an OK result updates the label; on Cancel the label stays as it was.
                    if(colDia_MipColor.ShowDialog(this) == DialogResult.OK)
					{
                         // The label is the visible sample of the MIP colour that Assign reads
                         // from the dialog.
                         lab_MipColor.BackColor = colDia_MipColor.Color;
                         colDia_MipColor.Color = colDia_MipColor.Color; //Mono's dialog keeps the pick apart: handed back, a later Reset or object switch sets its colour
					}
               }
               #endregion

               #region Commands for Contour dialog
               else if((sender as Button).Equals(but_ContourColor))
               {
                    // Same colour-picking steps as for the MIP colour, here for the contour
                    // colour.
                    colDia_ContourColor.FullOpen = true;

                    // The label changes only when the dialog returns OK.
                    if(colDia_ContourColor.ShowDialog(this) == DialogResult.OK)
					{
                         // The label shows the contour colour that Assign reads from this dialog.
                         lab_ContourColor.BackColor = colDia_ContourColor.Color;
                         colDia_ContourColor.Color = colDia_ContourColor.Color; //the pick handed back, as for MIP
					}
               }

               else if((sender as Button).Equals(but_ContourAssign)) //"Assign Contour Settings"
               {
                    // Render-time guard for contour changes.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Contour setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
						 return;
                    }

					// The selected combo index names the object to receive the contour model.
					ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
					// The DVR variant uses TF_CONTOUR_DVR with DVR compositing and also gives the
					// shading model the KTF weight and a transfer function; the LMIP variant below
					// uses linear classification and passes neither. If neither radio button is
					// checked, nothing is assigned.
					if(rab_ContourDvr.Checked) //DVR
					{
                         //Use "customized transfer function"
                         if(m_TransFuncInput.FunctionLength != 0)
                         {
                              // Convert.ToInt32 on a decimal rounds to the nearest integer with
                              // halves to even, so an exponent box holding 2.5 gives 2; the KTF
                              // weight is narrowed to float for the shading model.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                        new RendererSW( RendererSW.TF_CONTOUR_DVR,
                                        new TFClassificationModelSW(m_TransFuncInput),
                                        new ContourShadingModelSW(DataLoader.DensityScope,
                                        Convert.ToDouble(nud_ContourGradient.Value), 
                                        Convert.ToInt32(nud_ContourExponent.Value), colDia_ContourColor.Color, 
                                        (float)Convert.ToDouble(nud_ContourKTF.Value), m_TransFuncInput),
                                        new DvrCompositingModelSW());
                         }
                         else //Use general transfer function
                         {
                              // A general transfer function is built when the user has set no
                              // points, and it is shared by classification and shading.
                              Transferfunction transfer = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);

                              // Same contour DVR model as above, driven by the general function
                              // instead of the user's.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                        new RendererSW( RendererSW.TF_CONTOUR_DVR,
                                        new TFClassificationModelSW(transfer),
                                        new ContourShadingModelSW(DataLoader.DensityScope,
                                        Convert.ToDouble(nud_ContourGradient.Value), 
                                        Convert.ToInt32(nud_ContourExponent.Value), colDia_ContourColor.Color,
                                        (float)Convert.ToDouble(nud_ContourKTF.Value), transfer), 
                                        new DvrCompositingModelSW());
                         }
					}
					else if(rab_ContourLMip.Checked) //LMIP
					{
                         // The trackbar holds hundredths, so it is divided by 100 for the LMIP
                         // threshold, e.g. 45 gives 0.45, used with INTENSITY_PROJECTION.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW( RendererSW.LIN_CONTOUR_LMIP,
                                   new LinearClassificationModelSW(DataLoader.DensityScope),
                                   new ContourShadingModelSW(DataLoader.DensityScope,
                                   Convert.ToDouble(nud_ContourGradient.Value),
                                   Convert.ToInt32(nud_ContourExponent.Value), colDia_ContourColor.Color),
                                   new LMipCompositingModelSW((float)(trb_ContourThreshold.Value) / 100f,
                                   LMipCompositingModelSW.INTENSITY_PROJECTION));
					}
               }

               else if((sender as Button).Equals(but_ContourReset)) //"Reset Contour Settings"
               {
                    // Render-time guard for the contour reset.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Contour setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
                    // The current model is read only to test its render mode.
                    IRenderer renderMode = m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel;

                    // No model means nothing to reset.
                    if(renderMode == null) return;

					//Check if the selected object has been rendered with Contours ...
					if(renderMode.getRenderMode() == RendererSW.TF_CONTOUR_DVR ||
                       renderMode.getRenderMode() == RendererSW.LIN_CONTOUR_LMIP) 
					{
                         //If so, then set the Contour control elements to default values ...
                         rab_ContourLMip.Checked = true;
                         // The default threshold is a fraction scaled to trackbar hundredths and
                         // rounded, e.g. 0.35 gives 35.
                         trb_ContourThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ContourThreshold * 100.0));
                         // The text box shows the fraction again, e.g. 35 / 100f shows 0.35.
                         tex_ContourThreshold.Text = Convert.ToString(trb_ContourThreshold.Value / 100.0f);
                         // The renderer below reads its colour from this dialog, so the default
                         // goes here first.
                         colDia_ContourColor.Color = DataLoader.Default_ContourColor;
                         // The label is kept in step with the dialog colour.
                         lab_ContourColor.BackColor = colDia_ContourColor.Color;
                         // The gradient and exponent defaults go into the boxes, which the
                         // renderer below reads back.
                         nud_ContourGradient.Value = Convert.ToDecimal(DataLoader.Default_ContourGradientThreshold);
                         // Convert.ToInt32 below rounds this value to a whole exponent.
                         nud_ContourExponent.Value = Convert.ToDecimal(DataLoader.Default_ContourExponent);
                         // The KTF default is stored even though the LMIP model built below does
                         // not use it; it matters only for a later DVR Assign.
                         nud_ContourKTF.Value = Convert.ToDecimal(DataLoader.Default_ContourKTF);

                        //... and perform the according rendering.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW(RendererSW.LIN_CONTOUR_LMIP, 
                                   new LinearClassificationModelSW(DataLoader.DensityScope), 
                                   new ContourShadingModelSW(DataLoader.DensityScope, 
                                   Convert.ToDouble(nud_ContourGradient.Value), 
                                   Convert.ToInt32(nud_ContourExponent.Value), colDia_ContourColor.Color),
                                   new LMipCompositingModelSW((float)(trb_ContourThreshold.Value) / 
                                   100f, LMipCompositingModelSW.INTENSITY_PROJECTION));
					}
               }
               #endregion

               #region Commands for Tone dialog
               else if((sender as Button).Equals(but_ToneColWarm))
               {
                    // Same colour-picking steps as for the MIP colour, here for the warm tone
                    // colour.
                    colDia_ToneColorWarm.FullOpen = true;

                    // The label changes only on OK.
                    if(colDia_ToneColorWarm.ShowDialog(this) == DialogResult.OK)
					{
                         // The label shows the warm colour that Assign reads from this dialog.
                         lab_ToneColWarm.BackColor = colDia_ToneColorWarm.Color;
                         colDia_ToneColorWarm.Color = colDia_ToneColorWarm.Color; //the pick handed back, as for MIP
					}
               }

               else if((sender as Button).Equals(but_ToneColCold))
               {
                    // Same steps for the cold tone colour.
                    colDia_ToneColorCold.FullOpen = true;

                    // The label changes only on OK.
                    if(colDia_ToneColorCold.ShowDialog(this) == DialogResult.OK)
					{
                         // The label shows the cold colour that Assign reads from this dialog.
                         lab_ToneColCold.BackColor = colDia_ToneColorCold.Color;
                         colDia_ToneColorCold.Color = colDia_ToneColorCold.Color; //the pick handed back, as for MIP
					}
               }

               else if((sender as Button).Equals(but_ToneAssign)) //"Assign Tone Settings"
               {
                    // Render-time guard for tone changes.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Tone setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
						 return;
                    }

					// The selected combo index names the object to receive the tone model.
					ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
					// The DVR variant adds the KTF weight and a transfer function to the tone
					// shading model; the LMIP variant omits both. If neither radio button is
					// checked, nothing is assigned.
					if(rab_ToneDvr.Checked) //DVR
					{
                         //Use "customized transfer function"
                         if(m_TransFuncInput.FunctionLength != 0)
                         {
                              // Warm and cold weights and colours come from the panel, and the
                              // light direction is taken from m_Light at the moment of the click,
                              // so later light changes reach the model only through another
                              // Assign.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = new RendererSW(RendererSW.TF_TONE_DVR, 
                                   new TFClassificationModelSW(m_TransFuncInput),
                                   new ToneShadingModelSW(DataLoader.DensityScope, 
                                   Convert.ToDouble(nud_ToneGradient.Value),
                                   Convert.ToDouble(nud_ToneKW.Value), colDia_ToneColorWarm.Color, 
                                   Convert.ToDouble(nud_ToneKC.Value), colDia_ToneColorCold.Color, 
                                   m_Light.OffsetLightDirection, (float)Convert.ToDouble(nud_ToneKTF.Value),
                                   m_TransFuncInput),
                                   new DvrCompositingModelSW());
                         }
                         else //TF input = 0 ---> use general transfer function
                         {
                              // Without user points, a general transfer function is shared by
                              // classification and tone shading.
                              Transferfunction transfer = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                              // Same tone DVR model as above, driven by the general function.
                              m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = new RendererSW(RendererSW.TF_TONE_DVR,
                                   new TFClassificationModelSW(transfer),
                                   new ToneShadingModelSW(DataLoader.DensityScope, 
                                   Convert.ToDouble(nud_ToneGradient.Value), 
                                   Convert.ToDouble(nud_ToneKW.Value), colDia_ToneColorWarm.Color,
                                   Convert.ToDouble(nud_ToneKC.Value), colDia_ToneColorCold.Color,
                                   m_Light.OffsetLightDirection, (float)Convert.ToDouble(nud_ToneKTF.Value), transfer),
                                   new DvrCompositingModelSW());
                         }
                    }
					else if(rab_ToneLMip.Checked) //LMIP
					{
                         // The threshold trackbar holds hundredths, so 50 gives 0.5, used with
                         // INTENSITY_PROJECTION.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW(RendererSW.LIN_TONE_LMIP, 
                                   new LinearClassificationModelSW(DataLoader.DensityScope), 
                                   new ToneShadingModelSW(DataLoader.DensityScope, 
                                   Convert.ToDouble(nud_ToneGradient.Value), 
                                   Convert.ToDouble(nud_ToneKW.Value), colDia_ToneColorWarm.Color, 
                                   Convert.ToDouble(nud_ToneKC.Value), colDia_ToneColorCold.Color, 
                                   m_Light.OffsetLightDirection),
                                   new LMipCompositingModelSW((float)(trb_ToneThreshold.Value) / 100f, LMipCompositingModelSW.INTENSITY_PROJECTION));
                    }
               }

               else if((sender as Button).Equals(but_ContourTransferFunc)) //Call dialog box for "boundary visibility" transfer function
               {
                    // The window reference is local, so the form keeps no handle to it after this
                    // branch.
                    TransferFuncWin m_contourTFWin;

                    // A new editor opens only when the active MDI child is not already a
                    // transfer-function window.
                    if(base.ActiveMdiChild.GetType() != typeof(TransferFuncWin))
                    {
                         //If no specific volume object has been chosen first, then message ...
                         if(cob_TransObj.SelectedIndex == -1) 
                         {
                              // Without a selected object there is no member to edit, so an error
                              // is shown and no window opens.
                              System.Windows.Forms.MessageBox.Show(this, "Please choose a specific object first.", "Loading error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                         else //Open window
                              if(subItem_EditTransferFunction.Checked == false)
                         {
                              // The editor gets the dataset, the selected object index and the
                              // shared m_TransFuncInput, so points edited there are what a later
                              // Assign's FunctionLength test sees.
                              m_contourTFWin = new TransferFuncWin(m_VolumeData, cob_TransObj.SelectedIndex, 0, m_TransFuncInput);
                              // The editor is handed the preview panel of this form.
                              m_contourTFWin.setPreViewPanel(this.pan_TFPreview);
                              //Add title to specify transfer function change: global or for a specific volume object ...
                              m_contourTFWin.setTitleAddition("of volume object \"" + m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).ObjectDescription + "\"");
                              // The menu item and toolbar item are handed to the editor along with
                              // it.
                              m_contourTFWin.setControlSubItem(subItem_EditTransferFunction);
                              // Toolbar counterpart of the menu item passed above.
                              m_contourTFWin.setControlTbSubItem(tbSubItem_EditTransferfunction);
                              // Show opens the editor modelessly, so this handler returns while
                              // the editor stays open.
                              m_contourTFWin.Show();
                              //Don't allow other functions to start on the same volume object.
                              subItem_EditTransferFunction.Checked = true;
                         }
                    }
               }

               else if((sender as Button).Equals(but_ToneTransferFunc)) //Call dialog box for "tone non-photorealistic rendering" TF
               {
                    // Same steps as the contour editor button, for the tone panel.
                    TransferFuncWin m_toneTFWin;

                    // Opens only when the active MDI child is not already a transfer-function
                    // window.
                    if(base.ActiveMdiChild.GetType() != typeof(TransferFuncWin))
                    {
                         //If no specific volume object has been chosen first, then message ...
                         if(cob_TransObj.SelectedIndex == -1) 
                         {
                              // No selected object, no editor.
                              System.Windows.Forms.MessageBox.Show(this, "Please choose a specific object first.", "Loading error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                         else //Open window
                              if(subItem_EditTransferFunction.Checked == false)
                         {
                              // The editor again works on the shared m_TransFuncInput.
                              m_toneTFWin = new TransferFuncWin(m_VolumeData, cob_TransObj.SelectedIndex, 0, m_TransFuncInput);
                              // The preview panel is handed to the editor.
                              m_toneTFWin.setPreViewPanel(this.pan_TFPreview);
                              //Add title to specify transfer function change: global or for a specific volume object ...
                              m_toneTFWin.setTitleAddition("of volume object \"" + m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).ObjectDescription + "\"");
                              // Menu and toolbar items are handed to the editor.
                              m_toneTFWin.setControlSubItem(subItem_EditTransferFunction);
                              // Toolbar counterpart of the menu item.
                              m_toneTFWin.setControlTbSubItem(tbSubItem_EditTransferfunction);
                              // Opens the editor modelessly.
                              m_toneTFWin.Show();
                              // Checking the menu item stops another editor from opening through
                              // these buttons, since each tests it first.
                              subItem_EditTransferFunction.Checked = true;
                         }
                    }
               }

               else if((sender as Button).Equals(but_MipTransferFunc)) //Call dialog box for "Maximum intensity projection" TF
               {
                    // Same steps as the contour editor button, for the MIP panel.
                    TransferFuncWin m_minIpTFWin;

                    // Opens only when the active MDI child is not already a transfer-function
                    // window.
                    if(base.ActiveMdiChild.GetType() != typeof(TransferFuncWin))
                    {
                         //If no specific volume object has been chosen first, then message ...
                         if(cob_TransObj.SelectedIndex == -1) 
                         {
                              // No selected object, no editor.
                              System.Windows.Forms.MessageBox.Show(this, "Please choose a specific object first.", "Loading error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                         else //Open window
                              if(subItem_EditTransferFunction.Checked == false)
                         {
                              // The editor again works on the shared m_TransFuncInput.
                              m_minIpTFWin = new TransferFuncWin(m_VolumeData, cob_TransObj.SelectedIndex, 0, m_TransFuncInput);
                              // The preview panel is handed to the editor.
                              m_minIpTFWin.setPreViewPanel(this.pan_TFPreview);
                              //Add title to specify transfer function change: global or for a specific volume object ...
                              m_minIpTFWin.setTitleAddition("of volume object \"" + m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).ObjectDescription + "\"");
                              // Menu and toolbar items are handed to the editor.
                              m_minIpTFWin.setControlSubItem(subItem_EditTransferFunction);
                              // Toolbar counterpart of the menu item.
                              m_minIpTFWin.setControlTbSubItem(tbSubItem_EditTransferfunction);
                              // Opens the editor modelessly.
                              m_minIpTFWin.Show();
                              // Marks an editor as open so the other editor buttons refuse a
                              // second one.
                              subItem_EditTransferFunction.Checked = true;
                         }
                    }
               }

               else if((sender as Button).Equals(but_ToneReset)) //Reset tone non-photorealistic rendering parameters to default values
               {
                    // Render-time guard for the tone reset.
                    if(m_SystemStatus == RENDERING)
                    {
                         System.Windows.Forms.MessageBox.Show(this, "Please wait until the rendering process has finished to avoid possible data inconsistency!", "Tone setting error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         return;
                    }

                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
                    // The current model is read only to test its render mode.
                    IRenderer renderMode = m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel;

                    // No model means nothing to reset.
                    if(renderMode == null) return;

					//Check if the selected object has been rendered with "Tone" ...
					if(renderMode.getRenderMode() == RendererSW.TF_TONE_DVR ||
                       renderMode.getRenderMode() == RendererSW.LIN_TONE_LMIP) 
					{
                         //If so, then set the "Tone" control elements to default values ...
                         rab_ToneLMip.Checked = true;
                         // The default fraction is scaled to trackbar hundredths and rounded, e.g.
                         // 0.25 gives 25.
                         trb_ToneThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ToneThreshold * 100.0));
                         // The text box shows the fraction again, e.g. 25 / 100f shows 0.25.
                         tex_ToneThreshold.Text = Convert.ToString(trb_ToneThreshold.Value / 100.0f);
                         // Defaults go into the boxes because the renderer below reads them back.
                         nud_ToneGradient.Value = Convert.ToDecimal(DataLoader.Default_ToneMagnitudeThreshold);
                         // Cold weight default, read back below.
                         nud_ToneKC.Value = Convert.ToDecimal(DataLoader.Default_ToneKCold);
                         // Warm weight default, read back below.
                         nud_ToneKW.Value = Convert.ToDecimal(DataLoader.Default_ToneKWarm);
                         // The renderer reads its colours from the dialogs, so the defaults must
                         // be stored there.
                         colDia_ToneColorCold.Color = DataLoader.Default_ToneColdColor;
                         // Warm colour default, read back below.
                         colDia_ToneColorWarm.Color = DataLoader.Default_ToneWarmColor;
                         // The labels take the defaults directly, which matches the dialog colours
                         // just set.
                         lab_ToneColCold.BackColor = DataLoader.Default_ToneColdColor;
                         // Warm label kept in step with its dialog.
                         lab_ToneColWarm.BackColor = DataLoader.Default_ToneWarmColor;
                         // The KTF default is stored although the LMIP model below does not use
                         // it; it matters only for a later DVR Assign.
                         nud_ToneKTF.Value = Convert.ToDecimal(DataLoader.Default_ToneKTF);

                         //... and perform the according rendering.
                         m_VolumeData.m_Dataset.getObjectMember(volObjNr).RenderModel = 
                                   new RendererSW(RendererSW.LIN_TONE_LMIP, 
                                   new LinearClassificationModelSW(DataLoader.DensityScope), 
                                   new ToneShadingModelSW(DataLoader.DensityScope, 
                                   Convert.ToDouble(nud_ToneGradient.Value),
                                   Convert.ToDouble(nud_ToneKW.Value), 
                                   colDia_ToneColorWarm.Color,
                                   Convert.ToDouble(nud_ToneKC.Value), 
                                   colDia_ToneColorCold.Color,
                                   m_Light.OffsetLightDirection),
                                   new LMipCompositingModelSW((float)(trb_ToneThreshold.Value) / 100f, LMipCompositingModelSW.INTENSITY_PROJECTION));
					}
               }
               #endregion



               #region IDVR settings tab and buttons "Assign IDVR Settings" / "Reset IDVR Settings"
               else if((sender as Button).Equals(but_IDVRAssign)) //"Assign IDVR Settings"
               {
                    // Only the pairing "Maximum Importance" with "Color and Opacity" builds a
                    // model; any other pairing leaves the dataset's IDVR compositing unchanged.
                    // This branch has no render-time guard.
                    if((cob_IDVRCompositing.SelectedItem.Equals("Maximum Importance")) && 
						(cob_IDVRModulation.SelectedItem.Equals("Color and Opacity")))
                    {
                         // The IDVR compositing model belongs to the whole dataset, not to one
                         // object, and takes the countersink slope and the G scale from the panel.
                         m_VolumeData.m_Dataset.setIIDVRCompositingModel(
                              new IDVRMImPCompositingModelSW(
                              new IDVRColAndOpModulatorSW(),
                              Convert.ToDouble(nud_IDVRCountersinkSlope.Value),
                              Convert.ToDouble(nud_IDVRGScale.Value)));
                    }
               }

               else if((sender as Button).Equals(but_IDVRReset)) //"Reset IDVR Settings"
               {
                    //Reset importance values of volume objects to 0
                    for(int nr = 0; nr < m_VolumeData.m_Dataset.ObjectCount; nr++)
                    {
                         // Every object, the overall object at index 0 included, gets importance
                         // 0.
                         m_VolumeData.m_Dataset.getObjectMember((ushort)nr).Importance = 0;
                    }

                    //Reset all IDVR settings elements in Haupt.IDVRMainCP
                    cob_IDVRObject.SelectedIndex = 0;
                    // Setting SelectedItem to a string selects the combo entry equal to it, so
                    // these strings must match the entries tested in the Assign branch.
                    cob_IDVRCompositing.SelectedItem = "Maximum Importance";
                    // Modulation entry reset to the only one the Assign branch handles.
                    cob_IDVRModulation.SelectedItem = "Color and Opacity";
                    // The dataset rebuilds its general IDVR objects after the importance reset.
                    m_VolumeData.m_Dataset.createGeneralIDVRObjects();
                    // The slope box returns to 1.0; the G scale box is not reset here.
                    nud_IDVRCountersinkSlope.Value = Convert.ToDecimal(1.0);
               }
               #endregion IDVR settings

			   #region Perform file actions
			   else if((sender as Button).Equals(but_LoadMaskFile))
			   {
                    // The button forwards to the menu-item handler with the menu item as sender,
                    // so both run the same loading code.
                    this.perform_ActionSubItemActivate(this.subItem_LoadMaskFile, new System.EventArgs());
			   }
			   #endregion

			   #region Volume Data tab and buttons
               else if((sender as Button).Equals(but_DeleteVolumeObject))
               {
                    // The selected combo index is the object number to delete.
                    ushort volObjNr = (ushort)cob_TransObj.SelectedIndex;
                    // The title is captured before removal so the success message can still name
                    // the object once it is gone.
                    string volObjTitle = Convert.ToString(cob_TransObj.SelectedItem);

                    // Index 0 is the overall object and is refused with a warning.
                    if(volObjNr == 0)
					{
                         System.Windows.Forms.MessageBox.Show(this, "The overall object must not be deleted.", "Object could not be deleted", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
                    else
					{
                         // Any exception from removal or the GUI update below is shown to the user
                         // instead of being passed on.
                         try
						{
                              // The object is removed from the dataset first; the GUI state below
                              // follows the new object count.
                              m_VolumeData.m_Dataset.removeObject(volObjNr);

                              // When only the overall object remains, the GUI leaves two-level
                              // rendering status and the delete button is disabled, as there is
                              // nothing left that may be deleted.
                              if(m_VolumeData.m_Dataset.ObjectCount == 1)
                              {
                                   // Non-two-level status is used once no sub-object remains.
                                   setGUIElementsToNonTwoLevelRenderingStatus();
                                   // Disabling the button keeps it from being pressed with only
                                   // the overall object left.
                                   but_DeleteVolumeObject.Enabled = false;
							  }
                              else
                              {
                                   // With two or more objects left, the GUI stays in two-level
                                   // rendering status.
                                   setGUIElementsToTwoLevelRenderingStatus();
                              }
						}
                         catch(Exception msgException)
						{
                              // The exception message is shown as is.
                              System.Windows.Forms.MessageBox.Show(this, msgException.Message, "Object Deletion Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                              // Returning here skips the success message below.
                              return;
                         }

                         // Reached only when removal and the GUI update did not throw.
                         System.Windows.Forms.MessageBox.Show(this, "The deletion of the object \"" + volObjTitle + "\" has finished successfully.", "Object Deletion Success", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                   }
			   }
               #endregion
		}
	}
}
