/*
 * Keeps the image-resolution and canvas-size sliders, the sampling, distance and threshold
 * controls, and the toolbar combo boxes of the main form consistent with each other and with its
 * render state. Moving either size slider, or choosing a sampling factor, derives the other slider
 * from the factor's ratio and clamps both to their range before setCanvasImageElements is called.
 * Sliders mirror their value into text boxes. On Enter, a text box is parsed, clamped and written
 * back to its slider. The toolbar combos load a .dat file, rebuild m_ImagePlane for one of three
 * view directions and hand it to both canvases, or apply a low, normal or high preset of sampling,
 * thresholds and interpolation modes.
 */
namespace IDVR
{
	using System;
	using System.Windows.Forms;

	using TD.SandBar;
	using OpenGLPanel;
	using IDVR.Tools;
	using IDVR.VolumeRenderer.RenderPrimitives;
	using IDVR.VolumeRenderer.SWVolumeRenderer;
	using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;


	public partial class Neu : System.Windows.Forms.Form
	{
		////Eventhandler for all TrackBars
		private void perform_ActionTrackBarScroll(object sender, System.EventArgs e) 
		{
			// Sizes are compared in units of Value×Maximum. The ratio of image resolution to
			// canvas size follows the sampling index: 4 and 2 for the supersampling entries, 1 for
			// normal, 1/2 and 1/4 for subsampling. Setting TrackBar.Value in code raises
			// ValueChanged but not Scroll, so the assignments below don't re-enter this handler.
			if(((TrackBar)sender).Equals(this.trb_ImageRes))
			{ //means image resolution changes, hence also the number of rendering operations need to adjust
				int currSamplFactor = this.cob_SamplingFactor.SelectedIndex;
				int ImgRes_16 = trb_ImageRes.Value*trb_ImageRes.Maximum;
				int minRes_16 = (trb_ImageRes.Minimum)*trb_ImageRes.Maximum;
				int maxRes_16 = (trb_ImageRes.Maximum)*trb_ImageRes.Maximum;
                
				switch(currSamplFactor)
				{
					case SUPERSAMPLING4: //This means that RenderedPixels = 1/4 * ImageRes and
						//ImageRes = Canvas*2   [ImageRes is wished resultImage !]
						if((ImgRes_16/4) < minRes_16)
						{
							// The image is too small for 4× supersampling, so it is raised to
							// 4×Minimum and the canvas sits at Minimum. With Minimum 1 and Maximum
							// 16, image 2 gives 32/4 = 8 < 16, so the image becomes 64/16 = 4 and
							// the canvas 1.
							trb_ImageRes.Value = (int)((float)(minRes_16*4)/trb_ImageRes.Maximum);
							this.trb_CanvasSize.Value = trb_ImageRes.Value/4;
						}
						else
						{
							// Integer division truncates: image 7 gives canvas 1.
							this.trb_CanvasSize.Value = trb_ImageRes.Value/4;
						}
						break;
					case SUPERSAMPLING2:  //in this case the number of rendered pixels = 1/2 ImageRes
						if((ImgRes_16/2) < minRes_16)
						{
							trb_ImageRes.Value = (int)((float)(minRes_16*2)/trb_ImageRes.Maximum);
							this.trb_CanvasSize.Value = trb_ImageRes.Value/2;
						}
						else
						{
							this.trb_CanvasSize.Value = trb_ImageRes.Value/2;
						}
						break;
					case NORMALSAMPLING:  //in this case the number of rendered pixels = ImageRes
						this.trb_CanvasSize.Value = trb_ImageRes.Value;
						break;
					case SUBSAMPLING2:  //means the number of rendered pixels = 2*imgRes
						// Subsampling needs a canvas larger than the image, so the image is capped
						// at Maximum/2. With Maximum 16, image 10 gives 160×2 = 320 > 256, so the
						// image becomes (256/2)/16 = 8 and the canvas 16. The cap uses the image
						// slider's Maximum, so it keeps the canvas in range only while both
						// sliders share the same Maximum.
						if((ImgRes_16*2) > maxRes_16)
						{
							trb_ImageRes.Value = (int)((float)(maxRes_16/2)/trb_ImageRes.Maximum);
							this.trb_CanvasSize.Value = trb_ImageRes.Value*2;
						}
						else
						{
							this.trb_CanvasSize.Value = trb_ImageRes.Value*2;
						}
						break;
					case SUBSAMPLING4:  //means the  umber of rendered pixels = 4*imgRes
						if((ImgRes_16*4) > maxRes_16)
						{
							// Same cap with factor 4: the image is at most Maximum/4, and the
							// canvas is four times it.
							trb_ImageRes.Value = (int)((float)(maxRes_16/4)/trb_ImageRes.Maximum);
							this.trb_CanvasSize.Value = trb_ImageRes.Value*4;
						}
						else
						{
							this.trb_CanvasSize.Value = trb_ImageRes.Value*4;
						}
						break;
				}

				// Called once both sliders hold their final values.
				this.setCanvasImageElements();
			}
			else if(((TrackBar)sender).Equals(this.trb_CanvasSize))
			{ //means the number of rendering operations change, hence also the imageResolution changes
				// Reverse direction: the canvas moved, so the image is derived from it, and the
				// canvas is clamped when the derived image would leave the range. For 4×
				// supersampling with Maximum 16, canvas 5 gives 80×4 = 320 > 256, so the canvas
				// becomes (256/4)/16 = 4 and the image 16.
				int currSamplingFactor = cob_SamplingFactor.SelectedIndex;
				int canvasSize_16 = trb_CanvasSize.Value * trb_CanvasSize.Maximum;
				int minSize_16 = trb_CanvasSize.Minimum * trb_CanvasSize.Maximum;
				int maxSize_16 = trb_CanvasSize.Maximum *trb_CanvasSize.Maximum;

				switch(currSamplingFactor)
				{
					case SUPERSAMPLING4:   //here the RenderedPixels = (1/4)*ImageResolution = Canvas
							 //and because in this case ImageRes = 4*CanvasSize
						if(canvasSize_16*4 > maxSize_16)
						{
							trb_CanvasSize.Value = (int)((float)(maxSize_16/4)/trb_CanvasSize.Maximum);
							trb_ImageRes.Value = trb_CanvasSize.Value*4;
						}
						else
						{
                            trb_ImageRes.Value = trb_CanvasSize.Value * 4;
						}
						break;
					case SUPERSAMPLING2:  //here imageRes = 2 * Canvas
						if(canvasSize_16*2 > maxSize_16)
						{
							trb_CanvasSize.Value = (int)((float)(maxSize_16/2)/trb_CanvasSize.Maximum);
							trb_ImageRes.Value = trb_CanvasSize.Value*2;
						}
						else
						{
							trb_ImageRes.Value = trb_CanvasSize.Value*2;
						}
						break;
					case NORMALSAMPLING: //here imageRes = Canvas
						trb_ImageRes.Value = trb_CanvasSize.Value;
						break;
					case SUBSAMPLING2:  //here canvas = 2 * imageRes
						// Subsampling divides the canvas to get the image, so the canvas is raised
						// to at least 2×Minimum to keep the image at Minimum or above; 4×Minimum
						// in the case below.
						if((canvasSize_16/2) < minSize_16)
						{
							trb_CanvasSize.Value = (int)((float)(minSize_16*2)/trb_CanvasSize.Maximum);
							trb_ImageRes.Value = trb_CanvasSize.Value/2;
						}
						else
						{
							trb_ImageRes.Value = trb_CanvasSize.Value/2;
						}
						break;
					case SUBSAMPLING4:  //here canvas = 4* imageRes
						if((canvasSize_16/4) < minSize_16)
						{
							trb_CanvasSize.Value = (int)((float)(minSize_16*4)/trb_CanvasSize.Maximum);
							trb_ImageRes.Value = trb_CanvasSize.Value/4;
						}
						else
						{
							trb_ImageRes.Value = trb_CanvasSize.Value/4;
						}
						break;
				}



				this.setCanvasImageElements();
			}
			else if(((TrackBar)sender).Equals(this.trb_SamplingDist))
			{
				// The sampling-distance slider holds tenths: value 7 shows 0.7.
				float wishedSamplingDistance = (float)(trb_SamplingDist.Value)/10;
				tex_SamplingDist.Text = wishedSamplingDistance.ToString();
			}
			else if(((TrackBar) sender).Equals(this.trb_MipThreshold))
			{
				// The MIP slider is shown unscaled, as in the tab handler.
				int wishedRenderThreshold = trb_MipThreshold.Value;
				tex_MipThreshold.Text = wishedRenderThreshold.ToString();
			}
			else if(((TrackBar)sender).Equals(this.trb_ContourThreshold))
			{
				// Contour and tone sliders hold hundredths: value 35 shows 0.35.
				tex_ContourThreshold.Text = Convert.ToString((float)(trb_ContourThreshold.Value)/100);
			}
			else if(((TrackBar)sender).Equals(this.trb_ToneThreshold))
			{
				tex_ToneThreshold.Text = Convert.ToString((float)(trb_ToneThreshold.Value)/100);
			}
		}

		/// <summary>
		/// Only Enter commits a text box; other keys leave the slider unchanged. Each branch parses
		/// the text, clamps it to the slider's range in the box's own units, writes the clamped
		/// text back and sets the slider. Any parse failure lands in the catch and resets both to a
		/// fixed value.
		/// </summary>
		private void perform_ActionTextboxKeydown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				if(((TextBox)sender).Equals(this.tex_SamplingDist))
				{
					double scanValue;
					try
					{
						scanValue = Convert.ToDouble(this.tex_SamplingDist.Text);
						if(scanValue > 2.0)
						{
							scanValue = 2.0;
						}
						if(scanValue < 0.1)
						{
							scanValue = 0.1;
						}

						tex_SamplingDist.Text = scanValue.ToString();
						// Convert.ToInt32 rounds to the nearest integer, so 1.23 gives slider 12
						// while the box keeps 1.23; box and slider can differ by up to half a
						// tenth.
						trb_SamplingDist.Value = Convert.ToInt32(scanValue*10);
					}
					catch(Exception e1)
					{
						// On failure both revert to 0.7 and slider 7.
						tex_SamplingDist.Text = (0.7f).ToString();
						trb_SamplingDist.Value = 7;
					}
				}
				else if(((TextBox)sender).Equals(this.tex_MipThreshold))
				{
					double scanValue;
					try
					{
						// Parsed with Convert.ToInt32, so only whole numbers are accepted: text
						// such as 12.5 throws and lands in the catch, which sets 4095. Values are
						// clamped to 0–4095.
						scanValue = Convert.ToInt32(this.tex_MipThreshold.Text);

						if(scanValue > 4095.0)
						{
							scanValue = 4095.0;
						}
						if(scanValue < 0.0)
						{
							scanValue = 0.0;
						}

						
						tex_MipThreshold.Text = scanValue.ToString();
						trb_MipThreshold.Value = Convert.ToInt32(scanValue);
					}
					catch(Exception e1)
					{
						tex_MipThreshold.Text = "4095";
						trb_MipThreshold.Value = 4095;
					}
				}
				else if(((TextBox)sender).Equals(this.tex_ContourThreshold))
				{
					double scanValue;
					try
					{
						// The box accepts 0–1, and the slider stores it ×100: 0.456 gives 45.6,
						// which Convert.ToInt32 rounds to 46.
						scanValue = Convert.ToDouble(this.tex_ContourThreshold.Text);

						if(scanValue > 1.0)
						{
							scanValue = 1.0;
						}
						if(scanValue < 0.0)
						{
							scanValue = 0.0;
						}

						
						tex_ContourThreshold.Text = scanValue.ToString();
						trb_ContourThreshold.Value = Convert.ToInt32(scanValue*100);
					}
					catch(Exception e1)
					{
						// Failure resets to the top of the range: 1, slider 100.
						tex_ContourThreshold.Text = "1";
						trb_ContourThreshold.Value = 100;
					}
				}
				else if(((TextBox)sender).Equals(this.tex_ToneThreshold))
				{
					double scanValue;
					try
					{
						scanValue = Convert.ToDouble(this.tex_ToneThreshold.Text);

						if(scanValue > 1.0)
						{
							scanValue = 1.0;
						}
						if(scanValue < 0.0)
						{
							scanValue = 0.0;
						}

						
						tex_ToneThreshold.Text = scanValue.ToString();
						trb_ToneThreshold.Value = Convert.ToInt32(scanValue*100);
					}
					catch(Exception e1)
					{
						// Same reset as the contour box.
						tex_ToneThreshold.Text = "1";
						trb_ToneThreshold.Value = 100;
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on which combo changed. cob_TransObj brings up the tab that matches the
		/// selected object's render mode and refreshes its controls. cob_IDVRObject shows that
		/// object's importance. cob_SamplingFactor refits both size sliders to the new factor.
		/// </summary>
		private void perform_ActionComboBoxSelectedIndexChanged(object	sender, System.EventArgs e)
		{
			int min_16,max_16;
			IDVR.Interfaces.IRenderer currRenderMode = null;

			if(((ComboBox) sender).Equals(this.cob_TransObj))
			{
				// The index must be non-negative before it is cast to ushort and used to look up
				// the object.
				if((this.cob_TransObj.SelectedIndex >= 0) && (this.cob_TransObj.SelectedIndex <= this.m_VolumeData.m_Dataset.ObjectCount))
				{
					currRenderMode = this.m_VolumeData.m_Dataset.getObjectMember((ushort)this.cob_TransObj.SelectedIndex).RenderModel;

					if(currRenderMode != null)
					{
						switch(currRenderMode.getRenderMode())
						{
							case RendererSW.TF_PHONG_DVR:
							{
								tab_RenderControl.SelectedTab = tabPage_DVR;
								// Setting SelectedTab raises SelectedIndexChanged only when the
								// tab actually changes, so the refresh is called directly; this
								// updates the controls even when the matching tab was already
								// open.
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.LIN_MIP_LMIP:
							{
								tab_RenderControl.SelectedTab = tabPage_MIP;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.TF_CONTOUR_DVR:
							{
								tab_RenderControl.SelectedTab = tabPage_Contour;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.LIN_CONTOUR_LMIP:
							{
								tab_RenderControl.SelectedTab = tabPage_Contour;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.TF_TONE_DVR:
							{
								tab_RenderControl.SelectedTab = tabPage_Tone;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.LIN_TONE_LMIP:
							{
								tab_RenderControl.SelectedTab = tabPage_Tone;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}
							case RendererSW.TF_MIP_LMIP:
							{
								tab_RenderControl.SelectedTab = tabPage_MIP;
								this.perform_ActionTabPanelSelectedIndexChanged(this.tab_RenderControl, new System.EventArgs());
								break;
							}

						}
					}
					else
					{
						// An object without a render model only gets the DVR tab selected; no
						// refresh runs for it.
						tab_RenderControl.SelectedTab = tabPage_DVR;
					}
				}
			}
			else if(((ComboBox) sender).Equals(this.cob_IDVRObject))
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException if the stored importance
				// lies outside the control's Minimum–Maximum.
				this.nud_IDVRObjectImportance.Value = Convert.ToDecimal(this.m_VolumeData.m_Dataset.getObjectMember((ushort)this.cob_IDVRObject.SelectedIndex).Importance);
			}
			else if(((ComboBox) sender).Equals(this.cob_SamplingFactor))
			{
                // A new factor can clash with both sliders, so each case tries three options in
                // order. First it keeps the image and derives the canvas. Then it keeps the canvas
                // and derives the image. Last it falls back to a fixed pair in the factor's ratio:
                // 16/4, 16/8, 8/16 or 4/16. Bounds come from the image slider only.
                int currCanvasSize = this.trb_CanvasSize.Value * this.trb_CanvasSize.Maximum;
				int currImageRes = this.trb_ImageRes.Value * this.trb_ImageRes.Maximum;
				min_16 = trb_ImageRes.Minimum * this.trb_ImageRes.Maximum;
				max_16 = this.trb_ImageRes.Maximum*this.trb_ImageRes.Maximum;
                
				switch(this.cob_SamplingFactor.SelectedIndex)
				{
					case SUPERSAMPLING4:  //renderedPixels = 1/4 ImageRes
						// With Minimum 1 and Maximum 16, image 2 gives 32/4 = 8 < 16. With canvas
						// 3, 48×4 = 192 ≤ 256, so the image becomes 12 and the canvas stays 3.
						if((currImageRes / 4) < min_16)
						{
							if(currCanvasSize*4 > max_16)
							{
								this.trb_ImageRes.Value = 16;
								this.trb_CanvasSize.Value = 4;
							}
							else
							{
								this.trb_ImageRes.Value = trb_CanvasSize.Value*4;
							}
						}
						else
						{
							this.trb_CanvasSize.Value = this.trb_ImageRes.Value/4;
						}
						
						break;
					case SUPERSAMPLING2: // means renderedPixels = 1/2 ImageRes
						if((currImageRes / 2) < min_16)
						{
							if(currCanvasSize*2 > max_16)
							{
								this.trb_ImageRes.Value = 16;
								this.trb_CanvasSize.Value = 8;
							}
							else
							{
								this.trb_ImageRes.Value = trb_CanvasSize.Value*2;
							}
						}
						else
						{
							this.trb_CanvasSize.Value = this.trb_ImageRes.Value/2;
						}
						break;
					case NORMALSAMPLING: //means renderedPixels = imageRes
						this.trb_CanvasSize.Value = this.trb_ImageRes.Value;
						break;
					case SUBSAMPLING2:  //means renderedPixels = 2* imageRes
						// For subsampling the test is reversed: the image must leave room for a
						// canvas twice, or below four times, its size.
						if((currImageRes*2) > max_16)
						{
							if(currCanvasSize / 2 < min_16)
							{
								this.trb_ImageRes.Value = 8;
								this.trb_CanvasSize.Value = 16;
				
							}
							else
							{
								this.trb_ImageRes.Value = trb_CanvasSize.Value / 2;
							}
						}
						else
						{
							this.trb_CanvasSize.Value = this.trb_ImageRes.Value*2;
						}
						break;
					case SUBSAMPLING4:  //means renderedPixels = 4* imageRes
						if((currImageRes*4) > max_16)
						{
							if(currCanvasSize / 4 < min_16)
							{
								this.trb_ImageRes.Value = 4;
								this.trb_CanvasSize.Value = 16;
							}
							else
							{
								this.trb_ImageRes.Value = this.trb_CanvasSize.Value / 4;
							}
						}
						else
						{
							this.trb_CanvasSize.Value = this.trb_ImageRes.Value*4;
						}
						break;
				}
				this.setCanvasImageElements();
			}
		}

		/// <summary>
		/// Handles the three toolbar combos: the file-path list, the view direction and the render
		/// level.
		/// </summary>
		private void perform_ActionTbComboboxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ushort volDimX, volDimY;
			Vector3 tmpImgPlaneCenter = null, tmpImgPlaneCenter1 = null,tmpImgPlaneCenter2 = null, tmpImgPlaneCenter3 = null,
				tmpImgPlaneCenter4 = null, tmpImgPlaneCenter5 = null, tmpImgPlaneCenter6 = null, tmpImgPlaneCenter7 = null, tmpImgPlaneCenter8 = null;

			string selectedDatFile = null;
			ushort[] volumeDims = null;
			System.IO.FileInfo fileInfo = null;
			Exception caughtException = null;

			if(((ComboBox) sender).Equals(this.tbc_FilePath.ComboBox))
			{
				selectedDatFile = (string)tbc_FilePath.ComboBox.SelectedItem;
				fileInfo = new System.IO.FileInfo(selectedDatFile);
				// The open dialog's file name is set before any check, so the next Load dialog
				// starts at this path even if loading is skipped or fails.
				this.openDia_LoadDataFile.FileName = selectedDatFile;

				// Nothing happens when the chosen path equals the loaded file's name under
				// ordinal, case-sensitive comparison. Otherwise the file must exist and its
				// extension must end in .dat, compared after ToLower, before loading starts.
				if(0 != String.CompareOrdinal(this.m_VolumeData.FileName, selectedDatFile))
				{
					if(!fileInfo.Exists)
					{
						MessageBox.Show(this, "The choosen file does not exist.", "Error by reading the .dat-File", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(!fileInfo.Extension.ToLower().EndsWith(".dat"))
					{
						MessageBox.Show(this, "The choosen file is apparently not a .dat file.", "Error by reading the .dat-File", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
                        try
                        {
                            // The GUI is switched to its no-data state first. If loadDatasetFile
                            // throws, the form stays in that state and only the exception's
                            // message is shown.
                            this.setGUIElementsToNoDataLoadedStatus();

                            this.loadDatasetFile(selectedDatFile);
                        }
                        catch (Exception e1)
                        {
                            caughtException = e1;
                            MessageBox.Show(this, caughtException.Message, "Error by reading the .DAT-File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
			else if(((ComboBox) sender).Equals(this.tbc_ViewDirection.ComboBox))
			{
				//first step determine the correct imagePlane
				volumeDims = this.m_VolumeData.m_Dataset.VolumeDimension;

				// Each view builds a square plane whose side is the larger of the two volume
				// dimensions that face the viewer. The plane sits at minus the largest volume
				// dimension on the viewing axis and is shifted along the shorter dimension by half
				// the difference, so the volume lies in its middle. The base point passed is
				// itself one of the four corners.
				switch(tbc_ViewDirection.ComboBox.SelectedIndex)
				{
					case 0: //which is front view , hence XY Plane is active
                        volDimX = volumeDims[2]; //this is deliberatly assignemtn of Dim Z to DimX
                        volDimY = volumeDims[1]; //this is deliberatly assignment of DimY to DimY
                        if (volDimX > volDimY)
                        {
                            tmpImgPlaneCenter8 =
                                new Vector3(
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]),
                                    -Math.Round((double)(volDimX - volDimY))/ 2.0,
                                    (double)volDimX);
                            m_ImagePlane =
                                new ImagePlane(
                                    new Vector3(tmpImgPlaneCenter8.X , tmpImgPlaneCenter8.Y + volDimX , tmpImgPlaneCenter8.Z),
                                    new Vector3(tmpImgPlaneCenter8.X , tmpImgPlaneCenter8.Y + volDimX , tmpImgPlaneCenter8.Z - volDimX),
                                    tmpImgPlaneCenter8,
                                    new Vector3(tmpImgPlaneCenter8.X ,  tmpImgPlaneCenter8.Y , tmpImgPlaneCenter8.Z- volDimX),
                                    (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                        }
                        else if (volDimX < volDimY)
                        {
                            tmpImgPlaneCenter7 = new Vector3( -Math.Max(Math.Max(volumeDims[0],volumeDims[1]),volumeDims[2]),
                                0.0,
                                (double)volDimY - (Math.Round((double)(volDimY-volDimX))/2.0));
                            m_ImagePlane =
                                new ImagePlane(
                                    new Vector3(tmpImgPlaneCenter7.X, tmpImgPlaneCenter7.Y, tmpImgPlaneCenter7.Z - volDimY),
                                    tmpImgPlaneCenter7,
                                    new Vector3(tmpImgPlaneCenter7.X, tmpImgPlaneCenter7.Y + volDimY, tmpImgPlaneCenter7.Z - volDimY),
                                    new Vector3(tmpImgPlaneCenter7.X, tmpImgPlaneCenter7.Y + volDimY, tmpImgPlaneCenter7.Z), (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                                    
                        }
                        else
                        {
                            tmpImgPlaneCenter6 = new Vector3( -Math.Max(Math.Max(volumeDims[0],volumeDims[1]),volumeDims[2]),
                                0.0,
                                (double)volDimY);
                            m_ImagePlane =
                                new ImagePlane(
                                    new Vector3(tmpImgPlaneCenter6.X, tmpImgPlaneCenter6.Y + volDimY, tmpImgPlaneCenter6.Z),
                                    new Vector3(tmpImgPlaneCenter6.X, tmpImgPlaneCenter6.Y + volDimY, tmpImgPlaneCenter6.Z - volDimY),
                                    tmpImgPlaneCenter6,
                                    new Vector3(tmpImgPlaneCenter6.X,tmpImgPlaneCenter6.Y, tmpImgPlaneCenter6.Z - volDimY),
                                    (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                        }
                        // The canvas is given the same new plane object as m_ImagePlane.
                        this.m_Canvas.ImagePlaneModel = this.m_ImagePlane;
						break;
					case 1:
                        volDimX = volumeDims[0]; //this is a deliberately assignment of Dim X to Dim Z !
                        volDimY = volumeDims[2];  //this is a deliberatly asigament of Dim Z to DimY !
                        if (volDimX > volDimY)
                        {
                            tmpImgPlaneCenter5 =
                                new Vector3(
                                    0.0,
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]),
                                    (double)volumeDims[0] - (Math.Round((double)(volDimX - volDimY)) / 2.0));

                            m_ImagePlane =
                                new
                                    ImagePlane(tmpImgPlaneCenter5,
                                        new Vector3(
                                            tmpImgPlaneCenter5.X,
                                            tmpImgPlaneCenter5.Y,
                                            tmpImgPlaneCenter5.Z - (double)volumeDims[0]),
                                        new Vector3(tmpImgPlaneCenter5.X + (double)volumeDims[0],
                                            tmpImgPlaneCenter5.Y ,
                                            tmpImgPlaneCenter5.Z),
                                        new Vector3(tmpImgPlaneCenter5.X + (double)volumeDims[0], tmpImgPlaneCenter5.Y,tmpImgPlaneCenter5.Z -  (double)volumeDims[0]),
                                        (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                        }
                        else if (volDimX < volDimY)
                        {
                            tmpImgPlaneCenter4 =
                                new Vector3(
                                    -(Math.Round((double)(volDimY - volDimX))/ 2.0),
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]),
                                    (double)volumeDims[2]);

                            m_ImagePlane =
                                new
                                    ImagePlane(
                                        tmpImgPlaneCenter4,
                                        new Vector3(tmpImgPlaneCenter4.X,
                                            tmpImgPlaneCenter4.Y,
                                            tmpImgPlaneCenter4.Z - (double)volumeDims[2]),
                                        new Vector3(tmpImgPlaneCenter4.X + (double)volumeDims[2],
                                            tmpImgPlaneCenter4.Y,
                                            tmpImgPlaneCenter4.Z),
                                        new Vector3(tmpImgPlaneCenter4.X + (double)volumeDims[2],
                                            tmpImgPlaneCenter4.Y,
                                            tmpImgPlaneCenter4.Z - (double)volumeDims[2]),
                                        (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                        }
                        else
                        {
                            tmpImgPlaneCenter3 =
                                new Vector3(
                                    0.0,
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]),
                                    (double)volumeDims[2]);

                            m_ImagePlane =
                                new
                                    ImagePlane(
                                        tmpImgPlaneCenter3,
                                        new Vector3(tmpImgPlaneCenter3.X,
                                            tmpImgPlaneCenter3.Y,
                                            tmpImgPlaneCenter3.Z - (double)volumeDims[2]),
                                        new Vector3(tmpImgPlaneCenter3.X + (double)volumeDims[2],
                                            tmpImgPlaneCenter3.Y,
                                            tmpImgPlaneCenter3.Z),
                                        new Vector3(tmpImgPlaneCenter3.X + (double)volumeDims[2],
                                            tmpImgPlaneCenter3.Y,
                                            tmpImgPlaneCenter3.Z - (double)volumeDims[2]),
                                        (short)(trb_ImageRes.Value * trb_ImageRes.Maximum), volumeDims);
                        }
                        this.m_Canvas.ImagePlaneModel = this.m_ImagePlane;
						break;
					case 2:
                        volDimX = volumeDims[0];
                        volDimY = volumeDims[1];
                        if (volDimX > volDimY)
                        {
                            // Dims 256, 128, 64 give volDimX 256 > volDimY 128, so the base point
                            // is (0, -64, -256) and the corners span x 0..256 and y -64..192,
                            // centred on the volume's y middle of 64.
                            tmpImgPlaneCenter2 =
                                new Vector3(
                                    0.0,
                                    -Math.Round((double)(volDimX- volDimY)/ 2.0),
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]));

                            m_ImagePlane =
                                new
                                    ImagePlane(
                                        new Vector3(tmpImgPlaneCenter2.X, tmpImgPlaneCenter2.Y +(double)volDimX, tmpImgPlaneCenter2.Z),
                                        new Vector3(tmpImgPlaneCenter2.X + (double)volDimX, tmpImgPlaneCenter2.Y + (double)volDimX, tmpImgPlaneCenter2.Z),
                                        tmpImgPlaneCenter2,
                                        new Vector3(tmpImgPlaneCenter2.X + (double)volDimX, tmpImgPlaneCenter2.Y, tmpImgPlaneCenter2.Z),
                                        (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                        volumeDims);
                        }
                        else if (volDimX <volDimY)
                        {
                            tmpImgPlaneCenter1 =
                                new Vector3(
                                    -Math.Round((double)(volDimY- volDimX))/ 2.0,
                                    0.0,
                                    -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]));

                            m_ImagePlane =
                                new
                                    ImagePlane(new Vector3(tmpImgPlaneCenter1.X, tmpImgPlaneCenter1.Y + (double)volDimY, tmpImgPlaneCenter1.Z),
                                    new Vector3(tmpImgPlaneCenter1.X + (double)volDimY, tmpImgPlaneCenter1.Y + (double)volDimY, tmpImgPlaneCenter1.Z),
                                    tmpImgPlaneCenter1,
                                    new Vector3(tmpImgPlaneCenter1.X + (double)volDimY, tmpImgPlaneCenter1.Y, tmpImgPlaneCenter1.Z),
                                    (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                    volumeDims);
                        }
                        else
                        {
                            tmpImgPlaneCenter = new Vector3(0.0, 0.0, -Math.Max(Math.Max(volumeDims[0], volumeDims[1]), volumeDims[2]));

                            m_ImagePlane =
                                new ImagePlane(new Vector3(tmpImgPlaneCenter.X, tmpImgPlaneCenter.Y + (double)volDimY, tmpImgPlaneCenter.Z),
                                    new Vector3(tmpImgPlaneCenter.X + (double)volDimY, tmpImgPlaneCenter.Y + (double)volDimY, tmpImgPlaneCenter.Z),
                                    tmpImgPlaneCenter,
                                    new Vector3(tmpImgPlaneCenter.X + (double)volDimY, tmpImgPlaneCenter.Y, tmpImgPlaneCenter.Z),
                                    (short)(trb_ImageRes.Value * trb_ImageRes.Maximum),
                                    volumeDims);
                        }
                        this.m_Canvas.ImagePlaneModel = this.m_ImagePlane;
						break;
					// Any other index returns before the turn matrices and the canvas reset,
					// leaving the view unchanged.
					default:
						return;
				}

				//the new plane's turn from the unturned one (horizontal X, vertical Y, view Z) has its unit vectors as columns;
				//the proxy is seen with z towards the viewer, so it turns back by the transposed turn with z mirrored
				Vector3 horizontal = Vector3.CreateNormalizedVector(m_ImagePlane.getHorizontalViewVector());
				Vector3 vertical = Vector3.CreateNormalizedVector(m_ImagePlane.getVerticalViewVector());
				Vector3 view = m_ImagePlane.ViewDirection;
				Matrix4 viewTurn = new Matrix4(new double[,] {
					{ horizontal.X, vertical.X, view.X, 0 },
					{ horizontal.Y, vertical.Y, view.Y, 0 },
					{ horizontal.Z, vertical.Z, view.Z, 0 },
					{ 0, 0, 0, 1 } });
				// Check: for horizontal (1,0,0), vertical (0,1,0) and view (0,0,1), both matrices
				// are the identity.
				Matrix4 proxyTurn = new Matrix4(new double[,] {
					{ horizontal.X, horizontal.Y, -horizontal.Z, 0 },
					{ vertical.X, vertical.Y, -vertical.Z, 0 },
					{ -view.X, -view.Y, view.Z, 0 },
					{ 0, 0, 0, 1 } });

				//this view is now the one the canvas resets to: proxy, light base and the status bar follow it
				this.m_Canvas.setDefaultViewTurn(viewTurn, proxyTurn);
				// The reset follows setDefaultViewTurn, so it returns to the turn just set.
				this.m_Canvas.resetViewPointPosition();
				// The preview canvas is given the same plane object.
				this.m_PreviewCanvas.OriginalImagePlane = this.m_ImagePlane;
			}
			else if(((ComboBox) sender).Equals(this.tbc_RenderLevel.ComboBox))
			{
				// Low uses 2× supersampling, distance 0.5 and trilinear density, gradient and
				// voxel IDs. Normal uses normal sampling, 0.7, trilinear density and gradient, and
				// nearest-neighbour voxel IDs. High uses normal sampling, 1.5, nearest neighbour
				// throughout, and opacity 0.9 with gradient 0.1 instead of 1 and 0.01.
				if(tbc_RenderLevel.ComboBox.SelectedIndex == 0)  //this means low
				{
					this.cob_SamplingFactor.SelectedIndex = SUPERSAMPLING2;
					this.trb_SamplingDist.Value = 5;
					float tmpConvertValue = ((float)trb_SamplingDist.Value/10);
					this.tex_SamplingDist.Text = tmpConvertValue.ToString();
					// Convert.ToDecimal(float) keeps seven significant digits, so 1.0f gives 1 and
					// 0.01f gives 0.01 exactly.
					this.nud_OpacityThreshold.Value = Convert.ToDecimal(1.0f);
					this.nud_GradientThreshold.Value = Convert.ToDecimal(0.01f);

					// Both All entries are set explicitly so only the one matching the preset
					// stays checked; normal clears both because its modes are mixed.
					subItem_AllTL.Checked = true;
					subItem_AllNN.Checked = false;
					
					subItem_DensityNN.Checked = false;
					subItem_DensityTL.Checked = true;

					subItem_GradientNN.Checked = false;
					subItem_GradientTL.Checked = true;

					subItem_VoxelIDNN.Checked = false;
					subItem_VoxelIDTL.Checked = true;

					// The mode fields, the menu checks and the status-bar texts are set together
					// and must stay in agreement.
					m_DensityInterpolationMode = InterpolationSW.BY_TRILINIEAR;
					m_GradientInterpolationMode = InterpolationSW.BY_TRILINIEAR;
					m_VoxelIDInterpolationMode = InterpolationSW.BY_TRILINIEAR;

					sbp_DenityMode.Text = "Density: TL";
					sbp_DenityMode.ToolTipText = "Current DensityMode is TriLinear";
					sbp_GradientMode.Text = "Gradient: TL";
					sbp_GradientMode.ToolTipText = "Current GradientMode is TriLinear";
					sbp_VoxelIDMode.Text = "VoxelID: TL";
					sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is TriLinear";

					// Only the low and high presets call a menu action, and only when
					// m_SystemStatus is READY; normal calls none.
					if(this.m_SystemStatus == READY)
					{
						perform_ActionSubItemActivate(this.subItem_Regression, new System.EventArgs());
					}
				}
				else if(tbc_RenderLevel.ComboBox.SelectedIndex == 1) //this means normal
				{
					this.cob_SamplingFactor.SelectedIndex = NORMALSAMPLING;
					this.trb_SamplingDist.Value = 7;
					float tmpConvertValue = ((float)trb_SamplingDist.Value/10);
					this.tex_SamplingDist.Text = tmpConvertValue.ToString();
					
					this.nud_OpacityThreshold.Value = Convert.ToDecimal(1.0f);
					this.nud_GradientThreshold.Value = Convert.ToDecimal(0.01f);

					subItem_AllTL.Checked = false;
					subItem_AllNN.Checked = false;

					subItem_DensityNN.Checked = false;
					subItem_DensityTL.Checked = true;

					subItem_GradientNN.Checked = false;
					subItem_GradientTL.Checked = true;

					subItem_VoxelIDNN.Checked = true;
					subItem_VoxelIDTL.Checked = false;

					m_DensityInterpolationMode = InterpolationSW.BY_TRILINIEAR;
					m_GradientInterpolationMode = InterpolationSW.BY_TRILINIEAR;
					m_VoxelIDInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
					
					sbp_DenityMode.Text = "Density: TL";
					sbp_DenityMode.ToolTipText = "Current DensityMode is TriLinear";
					sbp_GradientMode.Text = "Gradient: TL";
					sbp_GradientMode.ToolTipText = "Current GradientMode is TriLinear";
					sbp_VoxelIDMode.Text = "VoxelID: NN";
					sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is Nearest Neighbour";
				}
				else if(tbc_RenderLevel.ComboBox.SelectedIndex == 2) //this means high
				{
					this.cob_SamplingFactor.SelectedIndex = NORMALSAMPLING;
					this.trb_SamplingDist.Value = 15;
					float tmpConvertValue = ((float)trb_SamplingDist.Value/10);
					this.tex_SamplingDist.Text = tmpConvertValue.ToString();
					
					this.nud_OpacityThreshold.Value = Convert.ToDecimal(0.9f);
					this.nud_GradientThreshold.Value = Convert.ToDecimal(0.1f);

					subItem_AllTL.Checked = false;
					subItem_AllNN.Checked = true;

					subItem_DensityNN.Checked = true;
					subItem_DensityTL.Checked = false;

					subItem_GradientNN.Checked = true;
					subItem_GradientTL.Checked = false;

					subItem_VoxelIDNN.Checked = true;
					subItem_VoxelIDTL.Checked = false;

					m_DensityInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
					m_GradientInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
					m_VoxelIDInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;

					sbp_DenityMode.Text = "Density: NN";
					sbp_DenityMode.ToolTipText = "Current DensityMode is Nearest Neighbour";
					sbp_GradientMode.Text = "Gradient: NN";
					sbp_GradientMode.ToolTipText = "Current GradientMode is Nearest Neighbour";
					sbp_VoxelIDMode.Text = "VoxelID: NN";
					sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is Nearest Neighbour";

					if(this.m_SystemStatus == READY)
					{
						perform_ActionSubItemActivate(this.subItem_Central, new System.EventArgs());
						
					}
				}
			}
		}
	}
}
