/*
 * Shows one slice of a loaded volume along X, Y or Z in an OpenGL panel. resizeCanvas sizes that
 * panel to the slice's width and height times the zoom factor, centres it in pan_Slices and resets
 * the slice track bar to the new axis' range. drawSlice then reads the voxel slice at the track
 * bar position, runs each voxel through a linear classifier and a MIP shader tinted with the
 * chosen colour, packs the results as RGB bytes and hands them to a DrawModelGLSW. The axis and
 * size combo boxes, the colour button, the track bar and Enter in the slice number box all end in
 * drawSlice, and the two combo boxes call resizeCanvas first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using TD.SandBar;
using OpenGLPanel;

using IDVR.Tools.OpenGLTools;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels;

namespace IDVR
{
	/// <summary>
	/// class <c>SliceViewer</c> implements a dialog to view slices
	/// of the volume without any surface representation.
	/// </summary>
	/// <seealso cref="System.Windows.Forms.Form" />
	public partial class SliceViewer : System.Windows.Forms.Form
	{
		// Cleanup management
		private System.ComponentModel.IContainer components;
		// Parent menu item instance
		private TD.SandBar.MenuButtonItem m_SubItem_SliceViewer;
		// Parent tool bar item instance
		private TD.SandBar.MenuButtonItem m_TbSubItem_SliceViewer;

		// Holds the actually selected volume dataset
		private VolumeData m_VolumeData;
		// No container renderer loaded
		private ClearCanvasGL m_ClearCanvas;
		// Classifier object instance
		private LinearClassificationModelSW m_Classificator;
		// Shader object instance
		private MipShadingModelSW m_Shader;
		// No container renderer loaded
		private DrawModelGLSW m_DrawModel;
		// Holds the selected slice resampling factor
		private short m_SamplingFactor;

		// Tittle of the form displayed inside the window bar
		private static string MAINTITLE = "Slice Viewer";
		private System.Windows.Forms.GroupBox grb_SliceControl;
		private System.Windows.Forms.ComboBox cob_SliceXYZ;
		/// <summary>
		/// Slice index along the selected axis; resizeCanvas sets its Maximum to that axis' last
		/// slice and drawSlice reads its Value.
		/// </summary>
		private System.Windows.Forms.TrackBar trb_Slices;
		/// <summary>
		/// Fixed frame whose width and height resizeCanvas uses to centre openGLPanel.
		/// </summary>
		private System.Windows.Forms.Panel pan_Slices;
		private System.Windows.Forms.Button but_SliceColor;
		private System.Windows.Forms.ColorDialog colDia_SliceColor;
		private System.Windows.Forms.Panel pan_SliceColor;
		private System.Windows.Forms.Label lab_SliceNumber;
		/// <summary>
		/// Mirrors the track bar value; pressing Enter in it clamps the typed number into the track
		/// bar range.
		/// </summary>
		private System.Windows.Forms.TextBox tex_SliceNumber;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList iml_ButtonIcon;
		private System.Windows.Forms.Label lab_SliceSize;
		/// <summary>
		/// Zoom choice, where index n gives a sampling factor of n + 1.
		/// </summary>
		private System.Windows.Forms.ComboBox cob_SliceSize;
		/// <summary>
		/// Drawing surface whose size is the zoomed slice size and whose Code is either the clear
		/// renderer or the latest draw model.
		/// </summary>
		private OpenGLPanel.OpenGLPanel openGLPanel;
	
		/// <summary>
		/// Constructor <c>SliceViewer</c> takes Volume Dataset, the actual values of
		/// the design-time properties and assigns them.
		/// </summary>
		public SliceViewer(VolumeData n_VolumeData, String n_VolumeDataDescription)
		{
			InitializeComponent();
			this.Text = SliceViewer.MAINTITLE + " - [loaded dataset] " + n_VolumeDataDescription;

			m_TbSubItem_SliceViewer = null;
			m_SubItem_SliceViewer = null;

			m_VolumeData = n_VolumeData;
			// The viewer opens on Z slices.
			cob_SliceXYZ.SelectedIndex = (int) AxisOrientation.Z;
			// Until the first drawSlice the panel paints with the clear renderer.
			m_ClearCanvas = new ClearCanvasGL();
			openGLPanel.Code = m_ClearCanvas;
			// The swatch next to the colour button starts with the dialog's current colour, which
			// is the same colour drawSlice passes to the shader.
			pan_SliceColor.BackColor = this.colDia_SliceColor.Color;
			tex_SliceNumber.Text = System.Convert.ToString(trb_Slices.Value);
			// Index 0 is a zoom of 1.
			cob_SliceSize.SelectedIndex = 0;
		}

		/// <summary>
		/// Public method <c>setControlSubItem</c> connects the parent controls with the child
		/// control
		/// </summary>
		public void setControlSubItem(MenuButtonItem n_SubItem_SliceViewer)
		{
			m_SubItem_SliceViewer = n_SubItem_SliceViewer;
		}

		/// <summary>
		/// Public method <c>setControlTbSubItem</c> connects the parent controls with the child
		/// control
		/// </summary>
		public void setControlTbSubItem(MenuButtonItem n_TbSubItem_SliceViewer)
		{
			m_TbSubItem_SliceViewer = n_TbSubItem_SliceViewer;
		}

		/// <summary>
		/// Public method <c>resizeCanvas</c> performs following tasks:
		/// - Get actual image plane size and location and compute new 
		///   plane width and height
		/// -- Store locations and sizes inside the corresponding properties,
		///    move panel to the appropriate location and resize panel.
		/// - Store image depth range
		/// </summary>
		public void resizeCanvas()
		{
			ushort[] p_VolumeDimension = null;

			p_VolumeDimension = m_VolumeData.VolumeDimension;

			// Indices 0, 1 and 2 of the dimension array are the voxel counts along X, Y and Z. An
			// X slice spans Z by Y, a Y slice X by Z and a Z slice X by Y, and the axis' own count
			// less one, its last slice, becomes the track bar maximum.
			switch (cob_SliceXYZ.SelectedIndex)
			{
				case (int) AxisOrientation.X :
					// Centring works like this: with pan_Slices 400 pixels wide, 128 voxels and a
					// factor of 2, the panel is 256 wide at x = (400 - 256) / 2 = 72. A zoomed
					// slice larger than the frame gets a negative offset.
					openGLPanel.Location = new System.Drawing.Point((pan_Slices.Width - System.Convert.ToInt32(p_VolumeDimension[2]*m_SamplingFactor))/2, (pan_Slices.Height - System.Convert.ToInt32(p_VolumeDimension[1]*m_SamplingFactor))/2);
					openGLPanel.Size = new System.Drawing.Size(System.Convert.ToInt32(p_VolumeDimension[2]*m_SamplingFactor), System.Convert.ToInt32(p_VolumeDimension[1]*m_SamplingFactor));
					trb_Slices.Maximum = System.Convert.ToInt32((p_VolumeDimension[0])) - 1;
					// Changing axis or zoom restarts at the first slice; the zoom handler puts the
					// previous number back afterwards.
					trb_Slices.Value = trb_Slices.Minimum; 
					break;
				case (int) AxisOrientation.Y :
					openGLPanel.Location = new System.Drawing.Point((pan_Slices.Width - System.Convert.ToInt32(p_VolumeDimension[0]*m_SamplingFactor))/2, (pan_Slices.Height - System.Convert.ToInt32(p_VolumeDimension[2]*m_SamplingFactor))/2);
					openGLPanel.Size = new System.Drawing.Size(System.Convert.ToInt32(p_VolumeDimension[0]*m_SamplingFactor), System.Convert.ToInt32(p_VolumeDimension[2]*m_SamplingFactor));
					trb_Slices.Maximum = System.Convert.ToInt32((p_VolumeDimension[1])) - 1;
					trb_Slices.Value = trb_Slices.Minimum; 
					break;
				case (int) AxisOrientation.Z :
					openGLPanel.Location = new System.Drawing.Point((pan_Slices.Width - System.Convert.ToInt32(p_VolumeDimension[0]*m_SamplingFactor))/2, (pan_Slices.Height - System.Convert.ToInt32(p_VolumeDimension[1]*m_SamplingFactor))/2);
					openGLPanel.Size = new System.Drawing.Size(System.Convert.ToInt32(p_VolumeDimension[0]*m_SamplingFactor), System.Convert.ToInt32(p_VolumeDimension[1]*m_SamplingFactor));
					trb_Slices.Maximum = System.Convert.ToInt32((p_VolumeDimension[2])) - 1;
					trb_Slices.Value = trb_Slices.Minimum; 
					break;
			}

			// Keeps the text box in step with the reset slice.
			tex_SliceNumber.Text = System.Convert.ToString(trb_Slices.Value);
		}

		/// <summary>
		/// Public method <c>drawSlice</c> performs following tasks:
		/// - Get actual width and height of the image plane
		/// - Get dimensions of the actual volume data set
		/// - Create empty byte array (image) with appropriate dimensions
		///   according the defined volume data set dimensions
		/// - Fill image buffer (byte array) with the color values associated
		///   with the appropriately selected voxel according to the slice dimensions
		///   in the corresponding slice image plane.
		/// - Classify and shade every voxel of the slice and store the resulting
		///   red, green, blue color channel values in the image buffer.
		/// - Draw the image buffer on the canvas.
		/// </summary>
		public void drawSlice()
		{
			RaySample p_Ray = null;
			int i = 0;
			ushort j = 0;
			ushort k = 0;
			System.Drawing.Color p_CanvasBackColor;
			ushort[,] p_Voxel = null;
			ushort[] p_VolumeDimension = null;
			byte[] p_ImageBuffer = null;
			int p_Width = 0, p_Height = 0;
    
			p_Width = pan_Slices.Width;
			p_Height = pan_Slices.Height;
			// The text box is updated here so that track bar scrolls show their number.
			tex_SliceNumber.Text = System.Convert.ToString(trb_Slices.Value);

			p_Voxel = null;
			p_VolumeDimension = m_VolumeData.VolumeDimension;
			p_ImageBuffer = null;
			p_Ray = null;
			i = 0;
			// Initialize Classificator
			m_Classificator = new LinearClassificationModelSW(DataLoader.DensityScope);
			// Initialize Shader
			m_Shader = new MipShadingModelSW(DataLoader.DensityScope, colDia_SliceColor.Color);

			// The classifier and shader are recreated on every call just above, so the shader
			// always uses the colour currently held by colDia_SliceColor.
			try
			{
				// Each case fills the buffer row by row, with the outer loop over the slice's
				// height and the inner loop over its width, so pixel (col, row) starts at byte
				// (row * width + col) * 3. For example, in a Z slice 128 voxels wide, voxel (5, 2)
				// lands at bytes 783 to 785.
				switch (cob_SliceXYZ.SelectedIndex)
				{
					case (int) AxisOrientation.X :
						// X slices are indexed [z, y]; the loops walk y in the outer loop and z in
						// the inner one. The slices hold the voxels as stored, with the object ID
						// of a loaded mask in the top four bits, so each case keeps only the
						// density, as the renderer does.
						p_Voxel = m_VolumeData.getVoxelSliceX(((ushort) trb_Slices.Value));
						p_ImageBuffer = new byte[p_VolumeDimension[2] * p_VolumeDimension[1] * 3];
						p_ImageBuffer.Initialize();
						for (j = 0; j < p_VolumeDimension[1]; j++)
						{
							for (k = 0; k < p_VolumeDimension[2]; k++)
							{
								p_Ray = new RaySample();
								p_Ray.Density = m_VolumeData.VoxelDataset.getVoxelDensity(p_Voxel[k, j]);
								// Each voxel density goes through classification and then shading,
								// and only the resulting Color channels are kept.
								p_Ray = m_Classificator.doClassification(p_Ray);
								p_Ray = m_Shader.doShading(p_Ray);

								// Channels are scaled by 255 and rounded, so 0.5 becomes 128.
								// Convert.ToByte throws for results outside 0 to 255, which ends
								// the slice in the catch below.
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[0]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[1]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[2]*255));
								i++;
							}
						}
						p_CanvasBackColor = System.Drawing.Color.Black;
						// The draw model gets the panel's zoomed size and the unzoomed slice size,
						// here Z by Y, with a black background.
						m_DrawModel = new DrawModelGLSW((short) openGLPanel.Width, (short) openGLPanel.Height, 
							(short) p_VolumeDimension[2], (short) p_VolumeDimension[1], p_ImageBuffer, p_CanvasBackColor);
						break;

					case (int) AxisOrientation.Y :
						// Y slices are indexed [x, z], and rows run along Z.
						p_Voxel = m_VolumeData.getVoxelSliceY(((ushort) trb_Slices.Value));
						p_ImageBuffer = new byte[p_VolumeDimension[0] * p_VolumeDimension[2] * 3];
						p_ImageBuffer.Initialize();
						for (k = 0; k < p_VolumeDimension[2]; k++)
						{
							for (j = 0; j < p_VolumeDimension[0]; j++)
							{
								p_Ray = new RaySample();
								p_Ray.Density = m_VolumeData.VoxelDataset.getVoxelDensity(p_Voxel[j, k]);
								p_Ray = m_Classificator.doClassification(p_Ray);
								p_Ray = m_Shader.doShading(p_Ray);

								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[0]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[1]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[2]*255));
								i++;
							}
						}
						p_CanvasBackColor = System.Drawing.Color.Black;
						m_DrawModel = new DrawModelGLSW((short) openGLPanel.Width, (short) openGLPanel.Height, 
							(short) p_VolumeDimension[0], (short) p_VolumeDimension[2], p_ImageBuffer, p_CanvasBackColor);
						break;

					case (int) AxisOrientation.Z :
						// Z slices are indexed [x, y], and rows run along Y.
						p_Voxel = m_VolumeData.getVoxelSliceZ(((ushort) trb_Slices.Value));
						p_ImageBuffer = new byte[p_VolumeDimension[0] * p_VolumeDimension[1] * 3];
						p_ImageBuffer.Initialize();
						for (k = 0; k < p_VolumeDimension[1]; k++)
						{
							for (j = 0; j < p_VolumeDimension[0]; j++)
							{
								p_Ray = new RaySample();
								p_Ray.Density = m_VolumeData.VoxelDataset.getVoxelDensity(p_Voxel[j, k]);
								p_Ray = m_Classificator.doClassification(p_Ray);
								p_Ray = m_Shader.doShading(p_Ray);

								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[0]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[1]*255));
								i++;
								p_ImageBuffer[i] = System.Convert.ToByte(System.Math.Round(p_Ray.Color[2]*255));
								i++;
							}
						}
						p_CanvasBackColor = System.Drawing.Color.Black;
						m_DrawModel = new DrawModelGLSW((short) openGLPanel.Width, (short) openGLPanel.Height, 
							(short) p_VolumeDimension[0], (short) p_VolumeDimension[1], p_ImageBuffer, p_CanvasBackColor);
						break;
				}
			}
			catch (System.Exception) { }

			// If any step above threw, m_DrawModel still holds the model of the last slice that
			// succeeded, or null before any success, and that is what the panel shows.
			openGLPanel.Code = m_DrawModel;
			this.openGLPanel.Refresh();
		}

		/// <summary>
		/// Destructor <c>Dispose</c> performs following tasks:
		/// - Clean-up all used resources.
		/// </summary>
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)]bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		private void SliceViewer_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unchecks the menu and toolbar entries. Both must have been connected through
			// setControlSubItem and setControlTbSubItem before the window closes, because they are
			// used without a null test.
			m_SubItem_SliceViewer.Checked = false;
			m_TbSubItem_SliceViewer.Checked = false;
		}

		/// <summary>
		/// Private method <c>perform_ActionComboBoxSelectedIndexChanged</c> performs individual actions associated
		/// with the (sub) form's control elements. In-Parameters: No input parameters.
		/// </summary>
		private void perform_ActionComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Handles SelectedIndexCahnge event of combo boxes
			if ((sender as System.Windows.Forms.ComboBox).Equals(cob_SliceXYZ))
			{
				// An axis change resets the slice to the first one of the new axis before drawing.
				resizeCanvas();
				drawSlice();
			}
			else if ((sender as System.Windows.Forms.ComboBox).Equals(cob_SliceSize))
			{
				// Indices 0 to 7 map to factors 1 to 8; any other index keeps the previous factor.
				switch (cob_SliceSize.SelectedIndex)
				{
					case 0 : m_SamplingFactor = 1;
						break;
					case 1 : m_SamplingFactor = 2;
						break;
					case 2 : m_SamplingFactor = 3;
						break;
					case 3 : m_SamplingFactor = 4;
						break;
					case 4 : m_SamplingFactor = 5;
						break;
					case 5 : m_SamplingFactor = 6;
						break;
					case 6 : m_SamplingFactor = 7;
						break;
					case 7 : m_SamplingFactor = 8;
						break;
				}
				// resizeCanvas resets the track bar to its minimum, so the current slice number is
				// saved and restored. For example, while viewing slice 40, switching to zoom 3
				// still shows slice 40 afterwards, and drawSlice rewrites the text box to 40.
				int p_SliceNumber = trb_Slices.Value;
				resizeCanvas();
				trb_Slices.Value = p_SliceNumber;
				drawSlice();
			}
		}

		/// <summary>
		/// Private method <c>perform_ActionButtonClick</c> performs individual actions associated
		/// with the (sub) form's control elements. In-Parameters: No input parameters.
		/// </summary>
		private void perform_ActionButtonClick(object sender, System.EventArgs e)
		{
			// Handles Click event of all buttons that has assigned this event handler
			if ((sender as System.Windows.Forms.Button).Equals(but_SliceColor))
			{
				// The dialog result is not checked, so the swatch and the slice are refreshed from
				// the dialog's Color whichever way the dialog closed.
				colDia_SliceColor.ShowDialog();
				pan_SliceColor.BackColor = this.colDia_SliceColor.Color;
				drawSlice();
			}
		}

		/// <summary>
		/// Private method <c>perform_ActionTrackBarScroll</c> performs individual actions associated
		/// with the (sub) form's control elements. In-Parameters: No input parameters.
		/// </summary>
		private void perform_ActionTrackBarScroll(object sender, System.EventArgs e)
		{
			// Handles Scroll event of trackbars
			if ((sender as System.Windows.Forms.TrackBar).Equals(trb_Slices))
			{
				// drawSlice also writes the new number into the text box.
				drawSlice();
			}
		}

		/// <summary>
		/// Private method <c>perform_ActionTextboxKeydown</c> performs individual actions associated
		/// with the (sub) form's control elements. In-Parameters: No input parameters.
		/// </summary>
		private void perform_ActionTextboxKeydown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Handles KeyDown event of texboxes
			// Check Enter key pressed
			if (e.KeyCode == Keys.Enter)
			{
				// Handles textboxes
				if ((sender as System.Windows.Forms.TextBox).Equals(tex_SliceNumber))
				{
					try
					{
						// Key value 13 is Enter. The typed number is clamped to the track bar
						// range, so 300 with a maximum of 127 becomes 127, and the corrected
						// number is written back.
						int SliceNumber = System.Convert.ToInt32(tex_SliceNumber.Text);
						if (SliceNumber > trb_Slices.Maximum)
						{
							SliceNumber = trb_Slices.Maximum;
						}
						if (SliceNumber < trb_Slices.Minimum)
						{
							SliceNumber = trb_Slices.Minimum;
						}
						trb_Slices.Value = SliceNumber;
						tex_SliceNumber.Text = System.Convert.ToString(SliceNumber);
					}
					catch (System.Exception)
					{
						// Text that is not a whole number falls back to slice 0.
						trb_Slices.Value = 0;
						tex_SliceNumber.Text = System.Convert.ToString(0);
					}
					// Redraws in both the valid and the fallback case.
					drawSlice();
				}
			}
		}

		#endregion

	} // end public class SliceViewer

	/// <summary>
	/// The axis that a slice is taken along, in the order of cob_SliceXYZ's entries.
	/// </summary>
	public enum AxisOrientation { X, Y, Z }
}
