/*
 * Keeps the render-control tabs, radio buttons, numeric fields and check boxes of the main form in
 * step with the selected object's renderer and with the preview canvas. When a tab is shown, the
 * tab handler reads the renderer of the object chosen in cob_TransObj. If the renderer's mode
 * belongs to that tab, it copies the shader, compositor and classifier values into the controls;
 * otherwise it loads the DataLoader defaults. The handler also resets m_TransFuncInput and
 * invalidates the two preview panels. The other handlers enable or disable the controls of each
 * mode, and push numeric and check-box values into m_PreviewCanvas or into the dataset object,
 * skipping the canvas while it is null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IDVR.Volume;
using IDVR.Volume.DataStructures;

namespace IDVR
{
	public partial class Neu : System.Windows.Forms.Form
	{
		#region Event Handler

		#region TabPanel Events
		/// <summary>
		/// Does nothing while cob_TransObj has no selection (SelectedIndex -1). Only the block of
		/// the tab now selected runs. Within it, the renderer's mode picks the source: the live
		/// shader, compositor or classifier when the mode belongs to this tab, and DataLoader
		/// defaults for any other mode. The renderer is only read here and never changed.
		/// perform_ActionComboBoxSelectedIndexChanged also calls this directly after choosing the
		/// tab that matches an object's mode.
		/// </summary>
		private void perform_ActionTabPanelSelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			
			IDVR.Interfaces.IRenderer aktRenderer = null;
			if(cob_TransObj.SelectedIndex >= 0)
			{
				// The combo index is used directly as the object number in the dataset; the check
				// above keeps it non-negative before the cast to ushort.
				aktRenderer = m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).RenderModel;
				
				if(this.tab_RenderControl.SelectedTab.Equals(tabPage_DVR))
				{
					// The field is cleared before the invalidations, but Invalidate only queues a
					// repaint, so the panels paint after m_TransFuncInput has been set again in
					// one of the branches below.
					this.m_TransFuncInput = null;
					this.pan_TFPreview.Invalidate();
					this.pan_TFPreviewColor.Invalidate();
					
					// Only TF_PHONG_DVR is treated as carrying a PhongShadingModelSW, so only then
					// are the shader's own transfer function and Phong factors shown; getShader()
					// is called and cast again for every field.
					if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.TF_PHONG_DVR)
					{
						this.m_TransFuncInput = ((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).TransferFunc;
						
						nud_Ambient.Value = Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).Ambient);
						nud_Diffuse.Value =  Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).Diffuse);
						nud_Specular.Value =  Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).Specular);
						nud_SpExponent.Value =  Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).SpExponent);
						nud_DepthK1.Value = Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).DepthK1);
						nud_DepthK2.Value = Convert.ToDecimal(((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)aktRenderer.getShader()).DepthK2);
					}
					else
					{
						// Any other mode gets a fresh general transfer function built over
						// DataLoader.DensityScope, together with the default Phong and
						// depth-cueing factors.
						this.m_TransFuncInput = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
						nud_Ambient.Value = Convert.ToDecimal(DataLoader.Default_Ambient);
						nud_Diffuse.Value = Convert.ToDecimal(DataLoader.Default_Diffuse);
						nud_Specular.Value = Convert.ToDecimal(DataLoader.Default_Specular);
						nud_SpExponent.Value = Convert.ToDecimal(DataLoader.Default_SpExponent);
						nud_DepthK1.Value = Convert.ToDecimal(DataLoader.Default_K1DepthCueing);
						nud_DepthK2.Value = Convert.ToDecimal(DataLoader.Default_K2DepthCueing);
					}				
				}
				else if(this.tab_RenderControl.SelectedTab.Equals(tabPage_MIP))
				{
					// The MIP tab has two matching modes: LIN_MIP_LMIP with linear classification
					// and TF_MIP_LMIP with a transfer-function classifier. Both read the threshold
					// from an LMipCompositingModelSW and the colour from a MipShadingModelSW.
					this.m_TransFuncInput = null;
					if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.LIN_MIP_LMIP)
					{
						this.m_TransFuncInput = new Transferfunction();
						rab_MipLinClassification.Checked = true;
						// The MIP threshold is shown unscaled: the compositor's Threshold is
						// rounded to a whole number and becomes the slider value, e.g. 1200.4
						// becomes 1200. Convert.ToInt16 throws OverflowException outside the short
						// range, and TrackBar.Value throws ArgumentOutOfRangeException outside
						// Minimum–Maximum.
						this.trb_MipThreshold.Value = Convert.ToInt16(Math.Round(((IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.LMipCompositingModelSW)aktRenderer.getCompositor()).Threshold));
						this.tex_MipThreshold.Text = Convert.ToString(trb_MipThreshold.Value);
						
						System.Drawing.Color aktCol = ((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.MipShadingModelSW)aktRenderer.getShader()).Col;
						this.colDia_MipColor.Color = aktCol;
						// The label's BackColor copies the dialog colour, so the current colour is
						// visible without opening the dialog.
						this.lab_MipColor.BackColor = this.colDia_MipColor.Color;
					}
					else if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.TF_MIP_LMIP)
					{
						this.m_TransFuncInput = ((IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)aktRenderer.getClassificator()).TransferFunc;
						rab_MipTFClassification.Checked = true;
						this.trb_MipThreshold.Value = Convert.ToInt16(Math.Round(((IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.LMipCompositingModelSW)aktRenderer.getCompositor()).Threshold));
						this.tex_MipThreshold.Text = Convert.ToString(trb_MipThreshold.Value);
						
						System.Drawing.Color aktCol = ((IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.MipShadingModelSW)aktRenderer.getShader()).Col;
						this.colDia_MipColor.Color = aktCol;
						this.lab_MipColor.BackColor = this.colDia_MipColor.Color;
					}
					else
					{
						this.m_TransFuncInput = new Transferfunction();
						rab_MipLinClassification.Checked = true;
						this.trb_MipThreshold.Value = Convert.ToInt16(Math.Round((double)DataLoader.Default_MipThreshold));
						this.tex_MipThreshold.Text = Convert.ToString(trb_MipThreshold.Value);
						this.colDia_MipColor.Color = DataLoader.Default_MipColor;
						this.lab_MipColor.BackColor = this.colDia_MipColor.Color;
					}
				}
				else if(this.tab_RenderControl.SelectedTab.Equals(tabPage_Contour))
				{
					this.m_TransFuncInput = null;
					// In LIN_CONTOUR_LMIP the threshold comes from the compositor and ContourKTF
					// from DataLoader. In TF_CONTOUR_DVR it is the reverse: the threshold comes
					// from DataLoader and ContourKTF from the shader. In each mode, only the
					// fields read from the renderer reflect the object's current settings.
					if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.LIN_CONTOUR_LMIP)
					{
						this.m_TransFuncInput = new Transferfunction();
						rab_ContourLMip.Checked = true;
						// Contour and tone sliders hold the threshold times 100: a threshold of
						// 0.35 rounds to slider 35, and the text box shows 35/100f, i.e. 0.35.
						this.trb_ContourThreshold.Value = Convert.ToInt16(Math.Round(((IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.LMipCompositingModelSW)aktRenderer.getCompositor()).Threshold*100.0));
						this.tex_ContourThreshold.Text = Convert.ToString(trb_ContourThreshold.Value/100.0f);
					
						IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW aktContourShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW)aktRenderer.getShader();
						System.Drawing.Color aktCol = aktContourShader.Col;
						this.colDia_ContourColor.Color = aktCol;
						this.lab_ContourColor.BackColor = this.colDia_ContourColor.Color;

						this.nud_ContourGradient.Value = Convert.ToDecimal(aktContourShader.ContourGradientMagnitudeThreshold);
						this.nud_ContourExponent.Value = Convert.ToDecimal(aktContourShader.Exponent);
						this.nud_ContourKTF.Value = Convert.ToDecimal(DataLoader.Default_ContourKTF);
					}
					else if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.TF_CONTOUR_DVR)
					{
						this.m_TransFuncInput = ((IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)aktRenderer.getClassificator()).TransferFunc;
						rab_ContourDvr.Checked = true;
						// The slider is filled from the default here; the radio handler disables
						// it while rab_ContourDvr is checked.
						this.trb_ContourThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ContourThreshold*100.0));
						this.tex_ContourThreshold.Text = Convert.ToString(trb_ContourThreshold.Value/100.0f);
					
						IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW aktContourShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW)aktRenderer.getShader();
						System.Drawing.Color aktCol = aktContourShader.Col;
						this.colDia_ContourColor.Color = aktCol;
						this.lab_ContourColor.BackColor = this.colDia_ContourColor.Color;
						
						this.nud_ContourGradient.Value =  Convert.ToDecimal(aktContourShader.ContourGradientMagnitudeThreshold);
						this.nud_ContourExponent.Value =  Convert.ToDecimal(aktContourShader.Exponent);
						this.nud_ContourKTF.Value = Convert.ToDecimal(aktContourShader.ContourKTF);
					}
					else
					{
						// Modes from other tabs fall back to LMip with every contour default, so
						// the tab always shows a complete set of values.
						this.m_TransFuncInput = new Transferfunction();
						rab_ContourLMip.Checked = true;
						this.trb_ContourThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ContourThreshold*100.0));
						this.tex_ContourThreshold.Text = Convert.ToString(trb_ContourThreshold.Value/100.0f);
					
						this.colDia_ContourColor.Color = DataLoader.Default_ContourColor;
						this.lab_ContourColor.BackColor = this.colDia_ContourColor.Color;
								
						this.nud_ContourGradient.Value = Convert.ToDecimal(DataLoader.Default_ContourGradientThreshold);
						this.nud_ContourExponent.Value = Convert.ToDecimal(DataLoader.Default_ContourExponent);
						this.nud_ContourKTF.Value = Convert.ToDecimal(DataLoader.Default_ContourKTF);
					}
				}
				else if(this.tab_RenderControl.SelectedTab.Equals(tabPage_Tone))
				{
					this.m_TransFuncInput = null;
					// The tone tab follows the contour pattern. LMip reads the threshold from the
					// compositor and ToneKTF from DataLoader, DVR does the reverse, and other
					// modes take every default.
					if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.LIN_TONE_LMIP)
					{
						this.m_TransFuncInput = new Transferfunction();
						rab_ToneLMip.Checked = true;
						// Same ×100 scale as the contour slider: threshold 0.8 becomes slider 80,
						// shown as 0.8.
						this.trb_ToneThreshold.Value = Convert.ToInt16(Math.Round(((IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels.LMipCompositingModelSW)aktRenderer.getCompositor()).Threshold*100.0));
						this.tex_ToneThreshold.Text = Convert.ToString(trb_ToneThreshold.Value/100.0f);
					
						IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW aktToneShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW)aktRenderer.getShader();
						this.nud_ToneGradient.Value = Convert.ToDecimal(aktToneShader.ToneGradientMagnitudeThreshold);
						this.nud_ToneKW.Value = Convert.ToDecimal(aktToneShader.ToneKWarm);
						this.nud_ToneKC.Value = Convert.ToDecimal(aktToneShader.ToneKCold);
						// Each dialog colour is set before its label, so the label copies the new
						// colour.
						this.colDia_ToneColorCold.Color = aktToneShader.ToneColdColor;
						this.colDia_ToneColorWarm.Color = aktToneShader.ToneWarmColor;
						this.lab_ToneColCold.BackColor = this.colDia_ToneColorCold.Color;
						this.lab_ToneColWarm.BackColor = this.colDia_ToneColorWarm.Color;
						this.nud_ToneKTF.Value = Convert.ToDecimal(DataLoader.Default_ToneKTF);
					}
					else if(aktRenderer.getRenderMode() == IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW.TF_TONE_DVR)
					{
						this.m_TransFuncInput = ((IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)aktRenderer.getClassificator()).TransferFunc;
						rab_ToneDvr.Checked = true;
						this.trb_ToneThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ToneThreshold*100.0));
						this.tex_ToneThreshold.Text = Convert.ToString(trb_ToneThreshold.Value/100.0f);
					
						IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW aktToneShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW)aktRenderer.getShader();
						this.nud_ToneGradient.Value =  Convert.ToDecimal(aktToneShader.ToneGradientMagnitudeThreshold);
						this.nud_ToneKW.Value =  Convert.ToDecimal(aktToneShader.ToneKWarm);
						this.nud_ToneKC.Value =  Convert.ToDecimal(aktToneShader.ToneKCold);
						this.colDia_ToneColorCold.Color = aktToneShader.ToneColdColor;
						this.colDia_ToneColorWarm.Color = aktToneShader.ToneWarmColor;
						this.lab_ToneColCold.BackColor = this.colDia_ToneColorCold.Color;
						this.lab_ToneColWarm.BackColor = this.colDia_ToneColorWarm.Color;
						this.nud_ToneKTF.Value =  Convert.ToDecimal(aktToneShader.ToneKTF);
					}
					else
					{
						this.m_TransFuncInput = new Transferfunction();
						rab_ToneLMip.Checked = true;
						this.trb_ToneThreshold.Value = Convert.ToInt16(Math.Round(DataLoader.Default_ToneThreshold*100.0));
						this.tex_ToneThreshold.Text = Convert.ToString(trb_ToneThreshold.Value/100.0f);
								
						this.nud_ToneGradient.Value =  Convert.ToDecimal(DataLoader.Default_ToneMagnitudeThreshold);
						this.nud_ToneKW.Value =  Convert.ToDecimal(DataLoader.Default_ToneKWarm);
						this.nud_ToneKC.Value =  Convert.ToDecimal(DataLoader.Default_ToneKCold);
						this.colDia_ToneColorCold.Color = DataLoader.Default_ToneColdColor;
						this.colDia_ToneColorWarm.Color = DataLoader.Default_ToneWarmColor;						
						this.lab_ToneColCold.BackColor = this.colDia_ToneColorCold.Color;
						this.lab_ToneColWarm.BackColor = this.colDia_ToneColorWarm.Color;
						this.nud_ToneKTF.Value =  Convert.ToDecimal(DataLoader.Default_ToneKTF);
					}			
				}
			}		
		}

		/// <summary>
		/// Branches on the sender alone and never reads its Checked state. When one button of a
		/// group is checked, the last CheckedChanged raised in that group therefore decides which
		/// controls end up enabled. LMip buttons enable the threshold label, box and slider and
		/// disable the transfer-function button; DVR buttons do the opposite. For MIP,
		/// transfer-function classification enables the note label and the transfer-function
		/// button, and linear classification disables both.
		/// </summary>
		private void perform_ActionRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			// sender must be a RadioButton; the cast throws InvalidCastException for any other
			// control.
			if(((RadioButton)sender).Equals(rab_ToneLMip))
			{
				this.but_ToneTransferFunc.Enabled = false;
				this.lab_ToneThreshold.Enabled = true;
				this.tex_ToneThreshold.Enabled = true;
				this.trb_ToneThreshold.Enabled = true;
			}
			else if(((RadioButton)sender).Equals(rab_ToneDvr))
			{
				this.but_ToneTransferFunc.Enabled = true;
				this.lab_ToneThreshold.Enabled = false;
				this.tex_ToneThreshold.Enabled = false;
				this.trb_ToneThreshold.Enabled = false;
			}
			else if(((RadioButton)sender).Equals(rab_ContourLMip))
			{
				this.but_ContourTransferFunc.Enabled = false;
				this.lab_ContourThreshold.Enabled = true;
				this.tex_ContourThreshold.Enabled = true;
				this.trb_ContourThreshold.Enabled = true;
			}
			else if(((RadioButton)sender).Equals(rab_ContourDvr))
			{
				this.but_ContourTransferFunc.Enabled = true;
				this.lab_ContourThreshold.Enabled = false;
				this.tex_ContourThreshold.Enabled = false;
				this.trb_ContourThreshold.Enabled = false;
			}
			else if(((RadioButton)sender).Equals(rab_MipLinClassification))
			{
				this.lab_MipNote.Enabled = false;
				this.but_MipTransferFunc.Enabled = false;
			}
			else if(((RadioButton)sender).Equals(rab_MipTFClassification))
			{
				this.lab_MipNote.Enabled = true;
				this.but_MipTransferFunc.Enabled = true;
			}
		}
		#endregion

		#region Slider Events
		/// <summary>
		/// Opacity and gradient thresholds reach the preview canvas only once it exists; until then
		/// the value stays in the control alone. The importance value is written straight into the
		/// dataset object chosen in cob_IDVRObject, whose SelectedIndex must be non-negative for
		/// the ushort cast.
		/// </summary>
		private void perform_ActionNudValueChanged(object sender, System.EventArgs e)
		{
			if(((NumericUpDown)sender).Equals(this.nud_OpacityThreshold))
			{
				if(this.m_PreviewCanvas != null)
				{
					m_PreviewCanvas.OpacityThreshold =  System.Convert.ToSingle(this.nud_OpacityThreshold.Value);
				}
			}
			else if(((NumericUpDown)sender).Equals(this.nud_GradientThreshold))
			{
				if(this.m_PreviewCanvas != null)
				{
					m_PreviewCanvas.GradientThreshold = System.Convert.ToSingle(this.nud_GradientThreshold.Value);
				}
			}
			else if(((NumericUpDown)sender).Equals(this.nud_IDVRObjectImportance))
			{
				// Convert.ToUInt16 rounds the decimal to the nearest whole number with halves to
				// even (2.5 becomes 2) and throws OverflowException outside 0–65535.
				this.m_VolumeData.m_Dataset.getObjectMember((ushort)cob_IDVRObject.SelectedIndex).Importance = System.Convert.ToUInt16(this.nud_IDVRObjectImportance.Value);
			}
		}
		#endregion

		#region CheckBox Events
		/// <summary>
		/// Links the two boxes: unchecking two-level rendering also unchecks IDVR, and checking
		/// IDVR also checks two-level rendering. CheckedChanged fires only on a real change. If
		/// this handler also receives the nested events, they settle after one more call: checking
		/// IDVR makes the two-level branch run with Checked true, which leaves IDVR alone.
		/// </summary>
		private void perform_ActionCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			if(((CheckBox)sender).Equals(this.chb_TwoLevelVR))
			{
				if(this.m_PreviewCanvas != null)
				{
					m_PreviewCanvas.TwoLevelRendering = this.chb_TwoLevelVR.Checked;
				}
				// Keeps the rule that IDVR is never left on while two-level rendering is off.
				if(this.chb_TwoLevelVR.Checked == false)
				{
					this.chb_IDVR.Checked = false;
				}
			}
			else if(((CheckBox)sender).Equals(this.chb_IDVR))
			{
				if(this.chb_IDVR.Checked)
				{
					this.chb_TwoLevelVR.Checked = true;
					if(this.m_PreviewCanvas != null)
					{
						this.m_PreviewCanvas.TwoLevelRendering = this.chb_TwoLevelVR.Checked;
						// chb_TwoLevelVR.Checked was set true just above, so both canvas flags
						// become true here.
						this.m_PreviewCanvas.IDVR = this.chb_TwoLevelVR.Checked;
					}

					this.lab_IDVRObject.Enabled = true;
					this.cob_IDVRObject.Enabled = true;
					this.nud_IDVRObjectImportance.Enabled = true;
					this.lab_IDVRCompositing.Enabled = true;
					this.cob_IDVRCompositing.Enabled = true;
					this.lab_IDVRModulation.Enabled = true;
					this.cob_IDVRModulation.Enabled = true;
					this.but_IDVRAssign.Enabled = true;
					this.but_IDVRReset.Enabled = true;
					this.lab_IDVRCountersinkSlope.Enabled = true;
					this.nud_IDVRCountersinkSlope.Enabled = true;
					this.lab_IDVRGScale.Enabled = true;
					this.nud_IDVRGScale.Enabled = true;
				}
				else
				{
					if(this.m_PreviewCanvas != null)
					{
						this.m_PreviewCanvas.IDVR = false;
					}

					// Unchecking IDVR leaves two-level rendering on; only the IDVR flag and its
					// controls are turned off.
					this.lab_IDVRObject.Enabled = false;
					this.cob_IDVRObject.Enabled = false;
					this.nud_IDVRObjectImportance.Enabled = false;
					this.lab_IDVRCompositing.Enabled = false;
					this.cob_IDVRCompositing.Enabled = false;
					this.lab_IDVRModulation.Enabled = false;
					this.cob_IDVRModulation.Enabled = false;
					this.but_IDVRAssign.Enabled = false;
					this.but_IDVRReset.Enabled = false;
					this.lab_IDVRCountersinkSlope.Enabled = false;
					this.nud_IDVRCountersinkSlope.Enabled = false;
					this.lab_IDVRGScale.Enabled = false;
					this.nud_IDVRGScale.Enabled = false;
				}
			}
		}
		#endregion

		#endregion
	}
}
