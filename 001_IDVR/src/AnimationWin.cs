/*
 * Builds a turntable animation from the raycaster's current view and writes each rendered frame to
 * disk. The rotation angle per second, total sweep and frame rate give the animation length and
 * frame count, which the status bar shows. For each frame, renderAnimation applies one fixed
 * rotation matrix to the image plane and, unless the light is fixed, to the light. It then
 * refreshes the view and light inputs of every object's shader, renders, and saves the frame
 * buffer as a numbered TIFF. A ProgressWin shows progress, and closing it stops the loop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IDVR
{
	/// <summary>
	/// Summary description for AnimationWin.
	/// </summary>
	public class AnimationWin : System.Windows.Forms.Form
	{
		private static string MAINTITLE                 = "Animation Editor";
		private static string FRAMECOUNTTITLE           = "Framecount to be rendered: ";
		private static string LENGHTINSECONDSTITLE      = "Length of Animation (sec): ";

		private System.Windows.Forms.GroupBox grp_SelectDirectory;
		private System.Windows.Forms.Button but_SaveDirectory;
		private System.Windows.Forms.TextBox teb_SaveDirectory;
		private System.Windows.Forms.ImageList iml_ButtonIcons;
		private System.Windows.Forms.ComboBox cob_RotationAxis;
		private System.Windows.Forms.GroupBox grp_RotationSettings;
		private System.Windows.Forms.GroupBox grp_AnimationSettings;
		private System.Windows.Forms.NumericUpDown nud_AnimationScope;
		private System.Windows.Forms.Label lab_AnimationScope;
		private System.Windows.Forms.Label lab_FrameCount;
		private System.Windows.Forms.Button but_Start;
		private System.Windows.Forms.Label lab_RotationAngle;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button but_Back;
		private System.Windows.Forms.NumericUpDown nud_RotationAngle;
		private System.Windows.Forms.RadioButton rab_PositiveRotation;
		private System.Windows.Forms.RadioButton rab_NegativeRotation;
		private System.Windows.Forms.Label lab_RotationAxis;
		private System.Windows.Forms.CheckBox chb_LightPosFixed;
		private System.Windows.Forms.NumericUpDown nud_FramesPerSec;
		private System.Windows.Forms.FolderBrowserDialog folderDia_SaveDirectory;
		private System.Windows.Forms.ToolTip tot_ToolsTips;
		private System.Windows.Forms.StatusBar stb_StatusDisplay;
		private System.Windows.Forms.StatusBarPanel stp_FrameCount;
		private System.Windows.Forms.StatusBarPanel stp_LengthInSeconds;
		private System.Windows.Forms.Label lab_AxisOrientation;
		private System.Windows.Forms.RadioButton rab_WorldSystem;
		private System.Windows.Forms.RadioButton rab_ObjectSystem;
		private System.Windows.Forms.Label lab_AxisSystem;
		private System.Windows.Forms.Panel pan_AxisOrientation;
		private System.Windows.Forms.Panel pan_AxisSystem;

		/// <summary>
		/// Pixel size of the frame buffer, passed to GetBitmap for every saved frame.
		/// </summary>
		private int m_CanvasWidth;
		private int m_CanvasHeight;
		/// <summary>
		/// Length in whole seconds and the total number of frames, kept up to date by
		/// perform_ActionNUDValueChanged and read by renderAnimation.
		/// </summary>
		private int m_LengthInSeconds;
		private int m_FrameCount;
		
		/// <summary>
		/// Menu and toolbar items that are unchecked when the window closes; both set-methods must
		/// be called before then.
		/// </summary>
		private TD.SandBar.MenuButtonItem m_SubItem_AnimationEditor;
		private TD.SandBar.MenuButtonItem m_TbSubItem_AnimationEditor;

		private IDVR.VolumeRenderer.SWVolumeRenderer.RenderMachineSW m_RayCaster;
		private IDVR.VolumeRenderer.RenderPrimitives.Light m_Light;


        /// <summary>
        /// Releases the designer's component container only on an explicit dispose, then defers to
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void AnimationWin_Closing(object sender, CancelEventArgs e)
        {
			// Unchecks both menu entries so they match the window's closed state.
			m_SubItem_AnimationEditor.Checked   = false;
			m_TbSubItem_AnimationEditor.Checked = false;
		}

        #region ValueChangedEvent
        /// <summary>
		/// Calculates framecount and lenght in seconds to be rendered.
		/// </summary>
		/// <param name="sender">NuD which value has changed.</param>
		/// <param name="e"></param>
		private void perform_ActionNUDValueChanged(object sender, System.EventArgs e)
		{
			// Length is sweep divided by degrees per second, rounded to whole seconds, for example
			// 360 / 30 = 12 s; at 25 frames per second that gives 12 * 25 = 300 frames.
			if( ((NumericUpDown)sender).Equals(nud_RotationAngle))
			{
				//Actualize the length of the animation.
				m_LengthInSeconds = Convert.ToInt32(nud_AnimationScope.Value / nud_RotationAngle.Value);

				//Actualize the framecount to be rendered.
				m_FrameCount      = m_LengthInSeconds * Convert.ToInt32(nud_FramesPerSec.Value);

				actualizeStatusBarDisplay();
			}
			else if( ((NumericUpDown)sender).Equals(nud_AnimationScope))
			{
				//Actualize the length of the animation.
				m_LengthInSeconds = Convert.ToInt32(nud_AnimationScope.Value / nud_RotationAngle.Value);

				//Actualize the framecount to be rendered.
				m_FrameCount      = m_LengthInSeconds * Convert.ToInt32(nud_FramesPerSec.Value);

				actualizeStatusBarDisplay();
			}
			else if( ((NumericUpDown)sender).Equals(nud_FramesPerSec))
			{				
				//Actualize the framecount to be rendered.
				m_FrameCount      = m_LengthInSeconds * Convert.ToInt32(nud_FramesPerSec.Value);

				actualizeStatusBarDisplay();
			}			
		}

        /// <summary>
        /// Writes the stored frame count and length into the two status bar panels; it does no
        /// calculation of its own.
        /// </summary>
        private void actualizeStatusBarDisplay()
		{
			stp_FrameCount.Text       = FRAMECOUNTTITLE + m_FrameCount.ToString();
			stp_LengthInSeconds.Text  = LENGHTINSECONDSTITLE + m_LengthInSeconds.ToString();
		}


		/// <summary>
		/// Pushes the current view direction, image plane corner and light into each object's
		/// shader, so a rotated frame is shaded from the new viewpoint. It must run after the image
		/// plane and light have been transformed.
		/// </summary>
		private void actualizeRenderModels()
		{
			IDVR.Interfaces.IRenderer				tempRenderer = null;
			IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW      tempPhongShader = null;
			IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW    tempContourShader = null;
			IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW       tempToneShader = null;

			Array   ObjectIDs;
			int     counter;

			ObjectIDs = m_RayCaster.Data.getObjectIDs();

			// Members are fetched by position, 0 up to the number of IDs minus one, cast to
			// UInt16.
			for(counter = 0; counter < ObjectIDs.Length; counter++)
			{
				tempRenderer = m_RayCaster.Data.getObjectMember((UInt16)counter).RenderModel;
		
				// The shader's exact runtime type is compared, so a subclass of these shaders
				// falls through and is left untouched.
				if( tempRenderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW) )
				{
					tempPhongShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)tempRenderer.getShader();
					tempPhongShader.setViewLightParameters(m_RayCaster.ImagePlane.ViewDirection, m_RayCaster.ImagePlane.getCurrentLeftUpperPoint(), m_Light);
				}

				else if( tempRenderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW) )
				{
					tempContourShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW)tempRenderer.getShader();
					tempContourShader.ViewDirection = m_RayCaster.ImagePlane.ViewDirection;
				}

				else if( tempRenderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW) )
				{
					tempToneShader = (IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW)tempRenderer.getShader();
					tempToneShader.LightDirection = m_Light.OffsetLightDirection;
				}
			}
		}


		/// <summary>
		/// Renders and saves m_FrameCount frames, each turned one angle step further than the last.
		/// The rotation accumulates in the image plane and light, so a second run continues from
		/// where the first stopped.
		/// </summary>
		private void renderAnimation()
		{
			IDVR.Tools.Matrix4 ActionMatrix = null;

			ProgressWin        progWin      = null;  

			double angleStep;
			int    loopCounter;
			string savePath = null;

			//Flag to recognize if progressWin was canceled.
			bool canceled = true;
			
			// Progress percent per frame, for example 100 / 50 = 2 for 50 frames.
			decimal percentage = Convert.ToDecimal(100f/m_FrameCount);
			decimal actualIndex = 0;


			// Degrees turned per frame, converted to radians: 30 deg/s at 25 fps gives 1.2
			// degrees, about 0.0209 rad.
			angleStep = Convert.ToDouble(nud_RotationAngle.Value / nud_FramesPerSec.Value) * (Math.PI/180.0f);

			savePath = null;

			//Choose rotation axis for animation.
			switch(cob_RotationAxis.SelectedIndex)
			{
				case 0:
					if(rab_PositiveRotation.Checked)
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotXMatrix(angleStep);
					}
					else 
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotXMatrix(- angleStep);
					}
					break;
				case 1:
					if(rab_PositiveRotation.Checked)
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotYMatrix(angleStep);
					}
					else 
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotYMatrix(- angleStep);
					}
					break;
				case 2:
					if(rab_PositiveRotation.Checked)
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotZMatrix(angleStep);
					}
					else 
					{
						ActionMatrix = IDVR.Tools.Matrix4.CreateRotZMatrix(- angleStep);
					}
					break;

			}

			// Both are cleared before the frame loop begins.
			m_RayCaster.setProgressWin(null);
			m_RayCaster.setGUIHandler(null);

			progWin				= new ProgressWin();
			progWin.StartPosition = FormStartPosition.CenterScreen;
			progWin.Title       = "Rendering IDVR Animation";

			// When a frame is worth more than one percent, the bar's step is widened to the
			// rounded value, for example 2 for 50 frames.
			if( percentage > 1)
			{
				progWin.setProgressbarStepRange(Convert.ToInt32(Math.Round(Convert.ToDouble(percentage))));
			}

			progWin.Show();

			for(loopCounter = 1; loopCounter <= m_FrameCount; loopCounter++)
			{
				progWin.Description = "Frame number " + loopCounter.ToString() + " of " + m_FrameCount.ToString() + " is being rendered.";						

				//Rotate imagePlane vectors
				if(rab_WorldSystem.Checked)
				{
					m_RayCaster.ImagePlane.RotMatrix = IDVR.Tools.Matrix4.MultiplyMatices(m_RayCaster.ImagePlane.RotMatrix, ActionMatrix);
				}
				else
				{
					m_RayCaster.ImagePlane.modifyRotMatrix(ActionMatrix);
				}

				m_RayCaster.ImagePlane.transformImagePlane();

				//Rotate light vector if the light position shouldn't be fixed.
				if( !chb_LightPosFixed.Checked)
				{	
					if(rab_WorldSystem.Checked)
					{
						m_Light.BaseRotation = IDVR.Tools.Matrix4.MultiplyMatices(m_Light.BaseRotation, ActionMatrix);
					}
					else
					{
						m_Light.modifyBaseRotation(ActionMatrix);
					}
					
					// The light direction is recalculated from the updated base rotation before
					// the shaders read it.
					m_Light.calculateLightDirection();
				}
	
				actualizeRenderModels();

				m_RayCaster.start_Raycasting();

				if(canceled)
				{
					// Percent is accumulated, and the bar steps once the total passes 1, keeping
					// the fraction. At 0.5 per frame (200 frames) the total runs 0.5, 1.0, 1.5,
					// steps, then falls back to 0.5.
					actualIndex = actualIndex + percentage;

					if(actualIndex > 1)
					{
						try
						{
							// A closed progress window is signalled by an exception. The catch
							// turns that into leaving the loop, so the current frame is not saved.
							if(!progWin.isWindowActive())
							{
								throw new Exception();
							}
					
							progWin.setProgressbarStep();

							actualIndex = actualIndex % 1;
						}
						catch (Exception)
						{
							canceled = false;
							break;
						}
					}
				}
				
				// The frame number is appended straight to the directory text, so frames land
				// inside the folder only if the text ends with a path separator, giving names such
				// as 1.tiff, 2.tiff.
				savePath = teb_SaveDirectory.Text + loopCounter.ToString() + ".tiff";
							
				IDVR.Tools.OpenGLTools.DrawModelGLSW.GetBitmap(m_RayCaster.getFrameBuffer(), m_CanvasWidth, m_CanvasHeight, Convert.ToInt32(m_RayCaster.ImagePlane.Resolution)).Save(savePath, System.Drawing.Imaging.ImageFormat.Tiff);
			}

			// The window is closed here only if the user has not already closed it.
			if(canceled)	progWin.Close();
		}
                #endregion ValueChangedEvent

		#region set-methods

		public void setControlSubItem(TD.SandBar.MenuButtonItem n_SubItem_AnimationEditor)
		{
			m_SubItem_AnimationEditor = n_SubItem_AnimationEditor;
		}

		public void setControlTbSubItem(TD.SandBar.MenuButtonItem n_TbSubItem_AnimationEditor)
		{
			m_TbSubItem_AnimationEditor = n_TbSubItem_AnimationEditor;
		}
		#endregion
	}
}
