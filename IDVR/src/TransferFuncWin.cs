/*
 * Shows an editor where opacity control points sit over a downsampled density histogram and colour
 * control points sit along a gradient strip, and then writes the edited points back into the
 * transfer function it was given. The constructor picks a starting function: the given one, the
 * renderer's own one, or a general one. It converts that function's samples into panel pixel
 * coordinates and keeps them in two hashtables keyed by x pixel. Every mouse and button handler
 * follows the same order: change a table, re-sort its keys into the sorted index arrays, recompute
 * the colour strip, then repaint. Painting and interpolation read the sorted arrays, so they must
 * be rebuilt first. On OK the samples are converted back to save mode and the opacity and colour
 * frequencies of the given function are recalculated.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Volume = IDVR.Volume;
using Renderer = IDVR.Interfaces;

namespace IDVR
{
	/// <summary>
	/// Window for editing the transferfunction of a volume object.
	/// </summary>
	public partial class TransferFuncWin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grb_Histogram;
		private System.Windows.Forms.Panel pan_Density;
		private System.Windows.Forms.Panel pan_Histogram;
		private System.Windows.Forms.Button but_Color;
		private System.Windows.Forms.Button but_Cancel;
		private System.Windows.Forms.Button but_OK;
		private System.Windows.Forms.ColorDialog colDia_ChoseColor;
		private System.Windows.Forms.Panel pan_RGB;
		private System.Windows.Forms.TrackBar trb_Interpolation;
		private System.Windows.Forms.GroupBox grb_Interpolation;
		private System.Windows.Forms.Button but_ResetPoints;
		private System.Windows.Forms.Button but_InterpolationReset;
		private System.Windows.Forms.Label lab_Description;
		private System.Windows.Forms.GroupBox grp_ColorControl;
		private System.Windows.Forms.Label lab_ColorControl;
		private System.Windows.Forms.Button but_Opacity;

		//constants used for creating generic graph
		
		/// <summary>
		/// Downsampling factor (Downsampling 2^8)
		/// </summary>
		public const sbyte SAMPLE_FACTOR = 8;
		/// <summary>
		/// big point to draw the samples
		/// </summary>
		public const sbyte POINT_SIZE_BIG = 8;
		public const sbyte POINT_SIZE_HALF = 4;

		/// <summary>
		/// Paint handlers for the three panels; all three point to perform_ActionPanelPaint, which
		/// works out from the sender which panel to redraw.
		/// </summary>
		private System.Windows.Forms.PaintEventHandler pan_Histogram_Paint;
		private System.Windows.Forms.PaintEventHandler pan_Density_Paint;
		private System.Windows.Forms.PaintEventHandler pan_RGB_Paint;
		/// <summary>
		/// Mouse handlers hooked onto the histogram panel; the left button edits opacity points and
		/// the right button edits colour points.
		/// </summary>
		private System.Windows.Forms.MouseEventHandler MouseDown;
		private System.Windows.Forms.MouseEventHandler MouseUp;
		private System.Windows.Forms.MouseEventHandler MouseMove;
		
		//renderingmode to distinguish the various effects for creating colorsamples
		/// <summary>
		/// Phong-DVR-Rendering
		/// </summary>
		public const sbyte TF_PHONG_DVR = 0;
		/// <summary>
		/// Contour-DVR-Rendering
		/// </summary>
		public const sbyte TF_CONTOUR_DVR = 1;
		/// <summary>
		/// Tone-DVR-Rendering
		/// </summary>
		public const sbyte TF_TONE_DVR = 2;
		/// <summary>
		/// MIP-LMIP-Rendering
		/// </summary>
		public const sbyte TF_MIP_LMIP = 3;

		/// <summary>
		/// MDownRange for the transferfunction
		/// </summary>
		public const sbyte MOUSEBUTTON_DOWNRANGE = 5;
		/// <summary>
		/// MoveRange for the transferfunction
		/// </summary>
		public const sbyte MOUSEBUTTON_MOVERANGE = 10;
		/// <summary>
		/// Title of the main-window
		/// </summary>
		public static string MAINTITLE = "Edit Transferfunction ";

		/// <summary>
		/// Source of the dataset; the constructor uses it to find the selected object's renderer,
		/// and every histogram repaint uses it to fetch the object's density histogram.
		/// </summary>
		private Volume.DataLoader m_VolumeData;

		//auxiliary members - saving space for sorting
		private int TransFunc_Length;
		/// <summary>
		/// Keys of colorSamples and opacitySamples in ascending order, rebuilt after every change,
		/// because Hashtable enumeration order is arbitrary. Drawing and interpolation walk these
		/// arrays. sortedIndicesColor is null while there are no colour points.
		/// </summary>
		private int[] sortedIndicesColor;
		private int[] sortedIndicesOpacity;

		/// <summary>
		/// Control points in panel pixels. colorSamples maps an x pixel to an ARGB int, and
		/// opacitySamples maps an x pixel to a y pixel, with 0 at the top of the histogram panel.
		/// Each x can hold only one point, so moves that land on an occupied x are shifted by one
		/// pixel.
		/// </summary>
		private System.Collections.Hashtable colorSamples;
		private System.Collections.Hashtable opacitySamples;
		
		/// <summary>
		/// One of the TF_ constants; TF_MIP_LMIP turns off all colour editing.
		/// </summary>
		private sbyte m_RenderingMode;
		/// <summary>
		/// Interpolation slider position scaled to 0..1, where 0.5 means a plain linear blend
		/// between neighbouring colour points.
		/// </summary>
		private double m_InterpolationFactor;

		/// <summary>
		/// Function passed in by the caller and the object that OK writes into, even when editing
		/// started from a different function.
		/// </summary>
		private Volume.DataStructures.Transferfunction m_TransFuncInput;
		
		/// <summary>
		/// Colour used before the first colour point, after the last one, and for the whole strip
		/// when there are no colour points.
		/// </summary>
		private System.Drawing.Color default_RGBValue = new Color();
		/// <summary>
		/// One colour per histogram-panel pixel column, filled by do_Interpolation and drawn column
		/// by column by pan_RGB_repaint.
		/// </summary>
		private System.Drawing.Color[] c_TransferFunc;
		/// <summary>
		/// Object whose renderer and density histogram are used; it can be changed later through
		/// set_selectedObjectID.
		/// </summary>
		private int selectedObjectID;


		/// <summary>
		/// Panel for preViewing the TransferFunction in the MianForm
		/// </summary>
		private System.Windows.Forms.Panel m_PreviewPanel;
		
		
		///<summary> 
		///subItem to give back the focus 
		///</summary>
		private TD.SandBar.MenuButtonItem m_SubItem_EditTransferFuntion;
		
		///<summary> 
		///tbSubItem to give back the focus 
		///</summary>
		private TD.SandBar.MenuButtonItem m_TbSubItem_EditTransferFuntion;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;



		/// <summary>
		/// The order of steps matters here. Handler delegates are created before
		/// InitializeComponent but attached after it, because the panels exist only once it has
		/// run. Sample conversion uses pan_Histogram's size, so it also needs the designer layout.
		/// The dataset must contain objectID.
		/// </summary>
		public TransferFuncWin(Volume.DataLoader n_VolumeData, int objectID, sbyte n_RenderingMode, Volume.DataStructures.Transferfunction n_TransFunc)
		{
			//
			// Required for Windows Form Designer support
			//
			
			m_VolumeData = n_VolumeData;

			//seemed to be unassigned anywhere => crashed on som clicks
			this.m_TbSubItem_EditTransferFuntion = null;
			this.m_SubItem_EditTransferFuntion = null;

			//seemed to be unassigned anywhere => crashed on some clicks
			this.m_PreviewPanel = null;

			//initializes the windows-members
			this.pan_Histogram_Paint = new System.Windows.Forms.PaintEventHandler(this.perform_ActionPanelPaint);
			this.pan_Density_Paint = new System.Windows.Forms.PaintEventHandler(this.perform_ActionPanelPaint);
			this.pan_RGB_Paint = new System.Windows.Forms.PaintEventHandler(this.perform_ActionPanelPaint);
			this.MouseDown = new System.Windows.Forms.MouseEventHandler(this.perform_ActionPanelMouseDown);
			this.MouseMove = new System.Windows.Forms.MouseEventHandler(this.perform_ActionPanelMouseMove);

			// Creates the panels, buttons and colour dialog that all later steps read.
			InitializeComponent();

			//save object-ID
			selectedObjectID = objectID;

			this.pan_Density.Paint += this.pan_Density_Paint;
			this.pan_Histogram.Paint += this.pan_Histogram_Paint;
			this.pan_RGB.Paint += this.pan_RGB_Paint;
			this.pan_Histogram.MouseDown += this.MouseDown;
			this.pan_Histogram.MouseUp += this.MouseUp;
			this.pan_Histogram.MouseMove += this.MouseMove;

			//render-mode will be 0,1,2 if a raycasting-renderingmethod is used
			//render-mode will be 3 if mip or lmip is selected (d.h. tfLight is disabled) 
			m_RenderingMode= n_RenderingMode;
			
			// Always the target of OK; when it already holds points (FunctionLength not 0), it is
			// also the starting function.
			m_TransFuncInput = n_TransFunc;
			
			//titel will be replaced by the object-name in IDVR.cs
			this.Text = MAINTITLE;

			//disable special controls if render-mode eqals 3 (mip or lmip selected)
			if (m_RenderingMode == TF_MIP_LMIP)
			{
				// MIP and LMIP use only opacity, so the colour strip and every colour and
				// interpolation control are locked.
				this.pan_RGB.Enabled=false;
				this.pan_RGB.BackColor=Color.LightGray;
				this.pan_RGB.BorderStyle= BorderStyle.Fixed3D;
				this.but_Color.Enabled = false;
				this.but_ResetPoints.Enabled = false;
				this.grb_Interpolation.Enabled = false;
				this.trb_Interpolation.Enabled = false;
			}


			//get object-renderer to load the correct opacity-intensity distribution
			Renderer.IRenderer renderer = m_VolumeData.m_Dataset.getObjectMember((ushort)selectedObjectID).RenderModel;

			//check if transferfunction contained in transferfunction-input is empty, 
			//if so, create it
			Volume.DataStructures.Transferfunction n_ObjectTransFunc = null;
			
			// An empty input is replaced by the renderer's current function only when its
			// classificator is exactly TFClassificationModelSW and its shader type matches the
			// rendering mode. Otherwise a general function over DensityScope is created. For any
			// other mode value no function is chosen.
			if(m_TransFuncInput.FunctionLength == 0)
			{

				switch (m_RenderingMode)
				{
					case TF_PHONG_DVR:
						//is given transfer-function created by phong shading?
						if ((renderer.getClassificator().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)) 
							&& (renderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.PhongShadingModelSW)))
						{
							// The as-cast cannot yield null, because the exact type was checked in
							// the condition just above.
							n_ObjectTransFunc = ((renderer.getClassificator())as IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW).TransferFunc;
						}
						else
						{
							n_ObjectTransFunc = Volume.DataStructures.Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
						}
						break;

					case TF_CONTOUR_DVR:
						//is given transfer-function created by context shading?
						if ((renderer.getClassificator().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)) 
							&& (renderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ContourShadingModelSW)))
						{
							n_ObjectTransFunc = ((renderer.getClassificator())as IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW).TransferFunc;
						}
						else
						{
							n_ObjectTransFunc = Volume.DataStructures.Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
						}
						break;

					case TF_TONE_DVR:
						//is given transfer-function created by tone shading?
						if ((renderer.getClassificator().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)) 
							&& (renderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.ToneShadingModelSW)))
						{
							n_ObjectTransFunc = ((renderer.getClassificator())as IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW).TransferFunc;
						}
						else
						{
							n_ObjectTransFunc = Volume.DataStructures.Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
						}
						break;

					case TF_MIP_LMIP:
						//is given transfer-function created by mip?
						if ((renderer.getClassificator().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW)) 
							&& (renderer.getShader().GetType() == typeof(IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels.MipShadingModelSW)))
						{
							n_ObjectTransFunc = ((renderer.getClassificator())as IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels.TFClassificationModelSW).TransferFunc;
						}
						else
						{
							n_ObjectTransFunc = Volume.DataStructures.Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
						}
						break;
					
					default:
						break;
				}
			}
			else
			{
				n_ObjectTransFunc = m_TransFuncInput;
			}
			
			//initialize TransFunc_Length
			this.TransFunc_Length = pan_Histogram.Size.Width;
			
			//change downsampled opacitysamples to "normal" drawmode
			this.colorSamples = Volume.DataStructures.Transferfunction.convertColorSamplesToDrawMode(n_ObjectTransFunc.ColorSamples, pan_Histogram.Size.Width);

			//change downsampled opacitysamples to "normal" drawmode
			this.opacitySamples = Volume.DataStructures.Transferfunction.convertOpacitySamplesToDrawMode(n_ObjectTransFunc.OpacitySamples, pan_Histogram.Size.Width, pan_Histogram.Size.Height);

			//intializes coloursamples that are used for painting the trasnferfunction
			this.c_TransferFunc = new Color[TransFunc_Length];
			this.c_TransferFunc.Initialize();
	
			//create interpolated colors that are shown in the transferfunction if no points were inserted by the user 
			this.m_InterpolationFactor = n_ObjectTransFunc.InterpolationFactor;

			// The colour dialog is preset too, so the first time it opens it shows the current
			// background.
			this.default_RGBValue = n_ObjectTransFunc.BackColor;
			this.colDia_ChoseColor.Color = default_RGBValue;

			// Maps the stored factor back onto the slider; for example, with a Maximum of 10 and a
			// factor of 0.5 the slider is set to 5. interpolate_ColorScope later reads the factor
			// from the slider, not from the field.
			this.trb_Interpolation.Value = Convert.ToInt32((double)trb_Interpolation.Maximum * m_InterpolationFactor);

			
			// Opacity keys are always sorted. Colour keys and the strip are prepared only where
			// colour is edited, so sortedIndicesColor stays null in MIP/LMIP mode.
			sort_OpacityIndices();
			if (m_RenderingMode != TF_MIP_LMIP)
			{
				sort_ColorIndices();
				do_Interpolation();
				pan_RGB_repaint();
			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
		
		
		/// <summary>
		/// called if the mouse is moved on the histogram-panel
		/// </summary>
		private void perform_ActionPanelMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			//=============================
			//change location of opacities
			//=============================
			//create backup-variables
			int y, x;
			
			IDictionaryEnumerator enumerator = null;
			// A left drag moves an opacity point in both axes. The cursor is clamped into the
			// panel first, so a drag beyond an edge pins the point to that border.
			if (e.Button== MouseButtons.Left)
			{
				//the given mouse button reaches outside the panel
				//x
				x = e.X;
				y = e.Y;
				if (e.X > pan_Histogram.Size.Width-1)
				{
					x = pan_Histogram.Size.Width-1;
				}
				else if (e.X < 0)
				{
					x = 0;
				}
				//y
				if (e.Y > pan_Histogram.Size.Height-1)
				{
					y= pan_Histogram.Size.Height-1;
				}
				else if (e.Y < 0)
				{
					y = 0;
				}
				//clicked on an existing point?
				bool clickonKnownPoint=false;
				int knownX = 0;
				// Looks for a point within MOUSEBUTTON_MOVERANGE pixels on both axes. If several
				// points are in range, the last one enumerated wins, and Hashtable order is
				// arbitrary.
				enumerator = opacitySamples.GetEnumerator();
				int x_r, y_r;
				while (enumerator.MoveNext())
				{
					x_r = Convert.ToInt32(enumerator.Key);
					y_r = Convert.ToInt32(enumerator.Value);
					
					if ((Math.Abs(x_r -x)<MOUSEBUTTON_MOVERANGE)
						&& (Math.Abs(y_r-y)<MOUSEBUTTON_MOVERANGE))
					{
						clickonKnownPoint=true;
						knownX = x_r;
					}
				}
				if (clickonKnownPoint== true)
				{
					//check for leftmost point (opacity 0)
					if (knownX == 0)
					{
						// A point at x 0 keeps its key and only changes height, so the left end of
						// the curve never moves sideways.
						opacitySamples[0]=y;
					}
					//safe rightmost point
					else if (knownX==pan_Histogram.Size.Width)
					{
						// A point keyed at the panel width likewise keeps its key and only changes
						// height.
						int tempKeyRightmost = pan_Histogram.Size.Width;
						opacitySamples[tempKeyRightmost]=y;
					}
					else
					{
						//remove and save new point
						try	
						{
							// A move is a remove followed by an add under the new x. Hashtable.Add
							// throws ArgumentException when another point already sits there, and
							// the handler below then stores the point one pixel past the target in
							// the drag direction, overwriting that key. For example, a point
							// dragged from 50 onto an occupied 60 ends up at 61.
							opacitySamples.Remove(knownX);
							opacitySamples.Add(x, y);
						}
						catch (ArgumentException)
						{
							// Landing on an occupied key 0 stores the point at key 1 instead.
							if (x==0)
							{
								int tempKeyZero = 1;
								opacitySamples[tempKeyZero]=y;
							}
							else if (x==pan_Histogram.Size.Width)
							{
								int tempKeyRightmost = pan_Histogram.Size.Height-1;
								opacitySamples[tempKeyRightmost]=y;
							}
							else if (x>knownX)
							{
								int tempKeyRight = x+1;
								opacitySamples[tempKeyRight]=y;
							}
							else if (x <=knownX)
							{
								int tempKeyLeft = x-1;
								opacitySamples[tempKeyLeft]=y;
							}
						}
					}
					// The keys changed, so the sorted array must be rebuilt before the repaint,
					// which indexes opacitySamples through it.
					sort_OpacityIndices();
					pan_Histogram_repaint();
				}
			//=============================
			//change location of colors
			//=============================
			}
			else if (e.Button == MouseButtons.Right)
			{
				//the given mouse button reaches outside the panel
				//x
				x = e.X;
				// A right drag moves a colour point along x only, carrying its ARGB value to the
				// new key; x is clamped into the panel like the opacity drag.
				if (e.X > pan_Histogram.Size.Width-1)
				{
					x = pan_Histogram.Size.Width-1;
				}
				else if (e.X < 0)
				{
					x = 0;
				}
				bool clickonKnownPoint = false;
				int colorToMove = 0;
				Object valueToMove = null;
				enumerator = colorSamples.GetEnumerator();
				while (enumerator.MoveNext())
				{
					int colorKey=Convert.ToInt32(enumerator.Key);
					// Catches colour points within 10 pixels on x only; y plays no part for colour
					// points.
					if (Math.Abs(colorKey -x)<MOUSEBUTTON_MOVERANGE)
					{
						clickonKnownPoint=true;
						colorToMove = colorKey;
						valueToMove = enumerator.Value;
					}

				}
				if (clickonKnownPoint==true)
				{
					try	
					{
						// Same remove-then-add move as for opacity points; on a collision the
						// colour is stored one pixel beyond the target in the drag direction.
						colorSamples.Remove(colorToMove);
						colorSamples.Add(x, valueToMove);
					}
					catch (ArgumentException)
					{
						
						if (x>colorToMove)
						{
							int tempKeyRight = x+1;
							colorSamples[tempKeyRight]=valueToMove;
						}
						else
						{
							int tempKeyLeft = x-1;
							if (tempKeyLeft < 0)
							{
								tempKeyLeft = 1; //no pixel left of 0: beside it, as an opacity point on key 0
							}
							colorSamples[tempKeyLeft]=valueToMove;
							
						}
					}
					// Re-sorting and re-interpolating must come before the histogram repaint,
					// which places the colour dots using sortedIndicesColor.
					if (m_RenderingMode != TF_MIP_LMIP)
					{
						sort_ColorIndices();
						do_Interpolation();
						pan_RGB_repaint();
					}
					pan_Histogram_repaint();
				}
			}
		}

		/// <summary>
		/// A left click adds an opacity point unless an existing one lies within
		/// MOUSEBUTTON_DOWNRANGE on both axes. A right click asks for a colour and adds a colour
		/// point unless one lies within that range on x.
		/// </summary>
		private void perform_ActionPanelMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			IDictionaryEnumerator enumerator = null;
			IDictionaryEnumerator c_Enumerator = null;
			
			//left mouse button to add opacity control points
			if (e.Button== MouseButtons.Left)
			{	
				//create a boolean to check if the user wants to add a new point or has clicked on an existing
				//one => in the latter case, nothing happens
				bool makeNewPoint=true;
			
				enumerator = opacitySamples.GetEnumerator();
				
				while (enumerator.MoveNext())
				{	
					int opaKey = Convert.ToInt32(enumerator.Key);
					int opaValue = Convert.ToInt32(enumerator.Value);
					
					if ((Math.Abs(opaKey -e.X)<MOUSEBUTTON_DOWNRANGE)
						&& (Math.Abs(opaValue-e.Y)<MOUSEBUTTON_DOWNRANGE) )
					{
						makeNewPoint=false;
					}
				}

				if (makeNewPoint==true)
				{
					int y=e.Y;
					int x=e.X;
					// This is an indexer assignment, so a click at an existing point's x but far
					// from its y replaces that point's height instead of adding a second point.
					opacitySamples[x]=y;
					sort_OpacityIndices();
					pan_Histogram_repaint();
				}
			}
			//right mouse button to add color control points
			else if (e.Button == MouseButtons.Right)
			{
				//mip/lmip don't support color-control
				if (m_RenderingMode != TF_MIP_LMIP)
				{
					bool makeNewPoint=true;

					c_Enumerator = colorSamples.GetEnumerator();
					while (c_Enumerator.MoveNext())
					{

						int colorKey=Convert.ToInt32(c_Enumerator.Key);

						if (Math.Abs(colorKey -e.X)<MOUSEBUTTON_DOWNRANGE)
						{
							makeNewPoint=false;
						}
					}
					if (makeNewPoint==true)
					{
						// FullOpen shows the custom-colour part of the dialog straight away.
						colDia_ChoseColor.FullOpen = true;
						if (colDia_ChoseColor.ShowDialog() == DialogResult.OK)
						{
							
							Color tempColor  = new Color();
							tempColor = colDia_ChoseColor.Color;
							colDia_ChoseColor.Color = tempColor; //handed back, so that the Color button opens on the background colour under Mono
							// Stored as an ARGB int; every reader turns it back into a colour with
							// Color.FromArgb(Convert.ToInt32(...)).
							int argb = tempColor.ToArgb();
							int point = e.X;

							//save variable tempColor in key e.x (x-axis) and value y (y-axis)
							colorSamples[point]=argb;
						
							sort_ColorIndices();
							do_Interpolation();
							pan_RGB_repaint();
							pan_Histogram_repaint();
						}
					}
				}
			}	
		}


		/// <summary>
		/// Picks the panel by comparing the sender with each panel. The repaint methods draw
		/// through the panel's own CreateGraphics, not through e.Graphics.
		/// </summary>
		private void perform_ActionPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{			
			if (((System.Windows.Forms.Panel)(sender)).Equals(pan_Histogram))
			{
				pan_Histogram_repaint();
			}
			else if (((System.Windows.Forms.Panel)(sender)).Equals(pan_Density))
			{
				pan_Density_repaint();
			}
			else if ((((System.Windows.Forms.Panel)(sender)).Equals(pan_RGB)) && (m_RenderingMode != TF_MIP_LMIP))
			{
				pan_RGB_repaint();
			}
		}

		//painting of the histogram
		private void pan_Density_repaint()
		{
			// Draws a grey ramp across the density panel that starts black at the left. Each step
			// raises the shade by one. Once col reaches 256, FromArgb throws ArgumentException and
			// the remaining columns are drawn white.
			int x;
			short col = 0;
			
			Graphics g = null;
			Pen linePen = null;
			
			g = pan_Density.CreateGraphics();
			linePen = new Pen(Color.Black, 1f);
			
			for (x = 0; x < pan_Density.Size.Width; x++)
			{
				g.DrawLine(linePen, x, 0, x, pan_Density.Size.Height);
				// The loop counter is also advanced here, so each step paints two columns, x and
				// x+1, in the same shade.
				x = x + 1;				
				g.DrawLine(linePen, x, 0, x, pan_Density.Size.Height);
				linePen.Dispose();

				//increase intensity
				try	
				{	
					col=(short)(col+1);
					Color  c_shade = Color.FromArgb(col,col,col);
					linePen = new Pen(c_shade);
				}
				catch (ArgumentException)
				{
					Color c_white = Color.White;
					linePen = new Pen(c_white);
				}
			}
			linePen.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Fills c_TransferFunc segment by segment: from the background to the first colour point,
		/// between neighbouring points, and from the last point to the background up to pan_RGB's
		/// width. For example, with points at 20 and 80 on a 200 px strip, the segments are 0–20,
		/// 20–80 and 80–200. The loop runs to Length inclusive so that the final segment is
		/// reached.
		/// </summary>
		private void do_Interpolation()
		{
			int n;
			
			// Null means there are no colour points (sort_ColorIndices sets it that way), so the
			// whole strip takes the background colour.
			if(sortedIndicesColor != null) {
				//case 1: colorpoints to interpolate
				for(n=0;n<=sortedIndicesColor.Length;n++)
					{
					//special case first(not color shall be applied)
						if(n == 0) 
					{
						interpolate_ColorScope(0,sortedIndicesColor[n],default_RGBValue,Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n]])));
					}
					//special case last (no color shall be applied, so paint it with the last saved color)
						if(n == sortedIndicesColor.Length) 
					{
						// The last segment runs up to pan_RGB's width, so c_TransferFunc, sized
						// from the histogram panel width, has to be at least that long.
						interpolate_ColorScope(sortedIndicesColor[n-1],pan_RGB.Size.Width,Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n-1]])), default_RGBValue);
					}
						else if(n > 0) 
					{
						interpolate_ColorScope(sortedIndicesColor[n-1],sortedIndicesColor[n],Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n-1]])),Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n]])));
					}
					}
			}
			//case 2 no colorpoints to interpolate
			else {
				for (int x=0;x<TransFunc_Length;x++)
					
				{
					c_TransferFunc[x]= default_RGBValue;
				}	
			}
		}

		/// <summary>
		/// Writes colours for x1 up to but not including x2 into c_TransferFunc. The factor is
		/// re-read from the slider on every call. At 0.5 the blend is linear. Below 0.5 the blend
		/// is squeezed into the first factor*2 of the range and c2 fills the rest. Above 0.5, c1
		/// holds for the first (factor-0.5)*2 of the range and the blend fills what is left. Only
		/// RGB is blended, so every result is opaque.
		/// </summary>
		private void interpolate_ColorScope(int x1, int x2, Color c1, Color c2)
		{
			m_InterpolationFactor = (double)trb_Interpolation.Value/(double)trb_Interpolation.Maximum;
			
			int x;
			int xx;
			//type double so calculations are possible
			double xdiff;
			
			double xtrans;
			int dx;
			double cr;
			
			const double deviation = 0.5;

			// An exact comparison, so only a slider value that divides to exactly 0.5 takes the
			// linear branch.
			if (m_InterpolationFactor == deviation)
			{	
				for(x=x1;x<x2;x++)
				{
					xdiff=(double)(x-x1)/(double)(x2-x1);
					c_TransferFunc[x]=Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xdiff)),
						Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xdiff)),
						Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xdiff)));
				}
			} 
			
			//interpolate between c1 und range(x1, dx)
			else if (m_InterpolationFactor<deviation) 
			{	cr=m_InterpolationFactor*2.0f;
				// For example, a factor of 0.25 with x1 = 0 and x2 = 100 gives cr = 0.5, so
				// columns 0–49 blend from c1 to c2 with xtrans = x/50 and columns 50–99 are c2.
				// With a factor of 0 the divisor is zero, but double division does not throw, and
				// every column takes c2.
				dx=Math.Abs(x2-x1);
				for(x=x1;x<x2;x++)
				{
					xtrans=(double)(x-x1)/(double)((x1+dx*cr)-x1);
					if (x<(x1+dx*cr))
					{
						c_TransferFunc[x]= Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xtrans)));
					}
					else 
					{
						c_TransferFunc[x]=c2;
					}
				}
			}
			
			
			//interpolate between c1 (which is the last part of range x2) und range x2)
			else if (m_InterpolationFactor>deviation) 
			{
				// For example, a factor of 0.75 with x1 = 0 and x2 = 100 gives cr = 0.5, so
				// columns 0–49 stay c1 and columns 50–99 blend with xtrans = (x-50)/50. A factor
				// of 1 leaves the whole range c1.
				cr=(m_InterpolationFactor-0.5)*2.0;
				dx=Math.Abs(x2-x1);
				
				for(xx=x1;xx<x2;xx++)
				{	
					xtrans=(double)(xx-(x1+dx*cr))/(double)(x2-(x1+dx*cr));
					if (xx<x1+dx*cr)
					{

						c_TransferFunc[xx]=c1;
						
					}
					else
					{
						c_TransferFunc[xx]=Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xtrans)));
					}
				}
			}
		}

		/// <summary>
		/// Redraws the whole histogram panel. It clears the panel and draws the density histogram
		/// as light grey columns, then the opacity polyline through the sorted points. It adds
		/// coloured dots for colour points lying on each segment, and finally dark grey squares for
		/// the opacity points.
		/// </summary>
		private void pan_Histogram_repaint()
		{
			int n, x0, x1, y0, y1;
			
			int keyX, keyY;
			
			Graphics g=null;

			g = pan_Histogram.CreateGraphics();
			g.Clear(Color.Beige);
			Volume.DataStructures.Histogram histDensity = m_VolumeData.m_Dataset.getObjectMember((ushort)selectedObjectID).DensityHistogram.getDownSampledHistogramValues(SAMPLE_FACTOR); 
			
			// Voxel counts per pixel of height. For example, a maximum of 1000 on a 105 px panel
			// gives 10 counts per pixel, so the tallest bar is 100 px and stops 5 px below the
			// top.
			double maxHeight = (double)histDensity.MaxVoxelCount/(pan_Histogram.Size.Height-5);
			
			for(n=0;n<pan_Histogram.Size.Width-1;n++)
			{
                
				// Histogram bins are read by pixel column, so the downsampled histogram needs at
				// least Width-1 entries.
				using (Pen columnPen = new Pen(Color.LightGray))
					g.DrawLine(columnPen, n, pan_Histogram.Size.Height , n, pan_Histogram.Size.Height - Convert.ToInt32(Math.Round(histDensity.getHistogramValue((ushort)n) / maxHeight)));
			}
			
			//drawing of opacity controlsample-connections in panel
			for(n=0;n<opacitySamples.Count-1;n++)
			{	
				x0 = sortedIndicesOpacity[n];
				y0 = Convert.ToInt32(opacitySamples[sortedIndicesOpacity[n]]);
                
				x1 = sortedIndicesOpacity[n + 1];
				y1 = Convert.ToInt32(opacitySamples[sortedIndicesOpacity[n + 1]]);

				using (Pen segmentPen = new Pen(Color.Gray, 2))
					g.DrawLine(segmentPen, x0, y0, x1, y1);

				// Slope in y pixels per x pixel, used to place the colour dots on the line; a
				// zero-width segment is given slope 0 instead of dividing by zero.
				float m;
				if (x1-x0 == 0)
					m = 0;
				else
					m = (y1-y0)/(float)(x1-x0);
                
				//draw colored circles in panel
				if((colorSamples.Count != 0) && (m_RenderingMode != TF_MIP_LMIP))
				{
					// Each colour point whose x lies in this segment is drawn as an 8 px dot at
					// the line's height there. For example, with x0 = 20, y0 = 100, x1 = 60 and y1
					// = 20, m is -2, and a colour at 40 sits at y 60. A point on a shared end x is
					// drawn by both segments, and points outside the first and last opacity points
					// are not drawn.
					for(int c = 0;c<colorSamples.Count;c++)
					{

						keyX = sortedIndicesColor[c];
						Color keyColor = Color.FromArgb(Convert.ToInt32(colorSamples[keyX]));
						if(keyX <= x1) {
							if((keyX >= x0)&&(keyX <= x1)) 
							{

								SolidBrush b = new SolidBrush(keyColor);
								//keyX is the absolute value (in pixels) pointed x value
								int yY = Convert.ToInt32(Math.Round((double)(y0 + ((keyX - x0) * m))));
								g.FillEllipse(b, keyX - POINT_SIZE_HALF, yY - POINT_SIZE_HALF, POINT_SIZE_BIG, POINT_SIZE_BIG);
								b.Dispose();
							}
						}
					}
				
				}
			}
                
			//draw controlsamples as small gray squares in panel
			IDictionaryEnumerator d_Enumerator = opacitySamples.GetEnumerator();
			
			while (d_Enumerator.MoveNext())
			{

				keyX = Convert.ToInt32(d_Enumerator.Key);
				keyY = Convert.ToInt32(d_Enumerator.Value);
				
				
				using (SolidBrush pointBrush = new SolidBrush(Color.DarkGray))
					g.FillRectangle(pointBrush, keyX - POINT_SIZE_HALF, keyY-POINT_SIZE_HALF, POINT_SIZE_BIG, POINT_SIZE_BIG);
			}
			g.Dispose();
		}
		/// <summary>
		/// Draws one vertical line per pixel column from c_TransferFunc, or clears to the
		/// background colour when there are no colour points; c_TransferFunc must cover pan_RGB's
		/// width.
		/// </summary>
		private void pan_RGB_repaint()
		{	
			int i;

			Graphics g = null;
		
			g = pan_RGB.CreateGraphics();
			
			if (this.colorSamples.Count == 0)
			{
				g.Clear(default_RGBValue);
			}
			else
			{
				for(i=0;i<pan_RGB.Size.Width;i++)
				{
					using (Pen columnPen = new Pen(c_TransferFunc[i]))
						g.DrawLine(columnPen, i, 0, i, pan_RGB.Size.Height);
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Returns with sortedIndicesColor set to null when the table is empty, which callers test
		/// for instead of an empty array.
		/// </summary>
		private void sort_ColorIndices()
		{
			int i = 0;
			IDictionaryEnumerator enumerator = null;
			
			if(colorSamples.Count != 0)
			{
				this.sortedIndicesColor = new int[colorSamples.Count];
				this.sortedIndicesColor.Initialize();
			}
			else
			{
				sortedIndicesColor = null;
				return;
			}
			
			enumerator = this.colorSamples.GetEnumerator();
			while(enumerator.MoveNext()) 
			{
				sortedIndicesColor[i] = Convert.ToInt32(enumerator.Key);
				i = i + 1;
			}

			Array.Sort(sortedIndicesColor);
		}

			//opacity
			private void sort_OpacityIndices()
			{
				
				// Always allocates, so an empty table gives an empty array rather than null,
				// unlike sort_ColorIndices.
				int i = 0;
				IDictionaryEnumerator enumerator = null;
				this.sortedIndicesOpacity = new int[opacitySamples.Count];
				this.sortedIndicesOpacity.Initialize();
				
				enumerator = this.opacitySamples.GetEnumerator();
				while(enumerator.MoveNext()) 
				{
					sortedIndicesOpacity[i] = Convert.ToInt32(enumerator.Key);
					i = i + 1;
				}			
				
				Array.Sort(sortedIndicesOpacity);
			}


		/// <summary>
		/// changes selected object according to main-window
		/// </summary>
		/// <param name="n_SelectedObjectID"></param>
		public void set_selectedObjectID(ushort n_SelectedObjectID)
		{
			// After this, histogram repaints read the new object's histogram; the control points
			// loaded in the constructor are kept.
			this.selectedObjectID = n_SelectedObjectID;
		}

		/// <summary>
		/// gets panel for showing the transferfunction in the main-window
		/// </summary>
		/// <param name="n_Pan_PreView"></param>
		public void setPreViewPanel(System.Windows.Forms.Panel n_Pan_PreView)
		{
			// OK and Cancel invalidate this panel in Phong mode, so it must be set before either
			// button is used.
			this.m_PreviewPanel = n_Pan_PreView;
		}

		/// <summary>
		/// changes the title of the form if the user makes an undo or redo in the main-window
		/// </summary>
		/// <param name="n_TitleAddition"></param>
		public void setTitleAddition(String n_TitleAddition)
		{
			// Appends to the base title, so repeated calls do not pile up additions.
			this.Text = MAINTITLE + " " +n_TitleAddition;
		}
		
		/// <summary>
		/// subitem as Menubuttonitem of the main-window
		/// </summary>
		/// <param name="n_SubItem_EditTransferFuntion"></param>
		public void setControlSubItem(TD.SandBar.MenuButtonItem n_SubItem_EditTransferFuntion)
		{
			// Both menu items are dereferenced on OK, Cancel and window close, so they must be set
			// before any of these.
			m_SubItem_EditTransferFuntion = n_SubItem_EditTransferFuntion;
		}
		
		/// <summary>
		/// tbSubItem as MenuButtonItem of the main-window
		/// </summary>
		/// <param name="n_TbSubItem_EditTransferFuntion"></param>
		public void setControlTbSubItem(TD.SandBar.MenuButtonItem n_TbSubItem_EditTransferFuntion)
		{
			m_TbSubItem_EditTransferFuntion = n_TbSubItem_EditTransferFuntion;
		}

		/// <summary>
		/// Static counterpart of sort_ColorIndices for any sample table: returns the keys in
		/// ascending order, or null when the table is empty.
		/// </summary>
		public static int[] SortColorIndices(Hashtable n_ColorSamples)
		{
			int i = 0;
			int[] returnval = null;
			IDictionaryEnumerator enumerator = null;
			if(n_ColorSamples.Count!= 0)
			{
				returnval = new int[n_ColorSamples.Count];
				returnval.Initialize();

			}
			else
			{
				return null;
			}
			enumerator = n_ColorSamples.GetEnumerator();
			while(enumerator.MoveNext()) 
			{
				returnval[i] = Convert.ToInt32(enumerator.Key);
				i = i + 1;
			}
			
			Array.Sort(returnval);
			return returnval;
		}

		/// <summary>
		/// Static counterpart of sort_OpacityIndices: returns an empty array, not null, for an
		/// empty table.
		/// </summary>
		public static int[] SortOpacityIndices(Hashtable n_OpacitySamples)
		{
			int i = 0;
			int[] returnval = null;
			IDictionaryEnumerator enumerator = null;
			returnval = new int[n_OpacitySamples.Count];
			returnval.Initialize();
		
			enumerator = n_OpacitySamples.GetEnumerator();
			while(enumerator.MoveNext()) 
			{
				returnval[i] = Convert.ToInt32(enumerator.Key);
				i = i + 1;
			}
			
			Array.Sort(returnval);
			return returnval;
		}

		/// <summary>
		/// Builds one colour per pixel for a strip of the given width from a stored transfer
		/// function without using this window's state. It converts the colour samples to draw mode
		/// for that width and uses the function's own background colour and interpolation factor.
		/// The segments follow the same scheme as do_Interpolation.
		/// </summary>
		public static Color[] DoInterpolation(Volume.DataStructures.Transferfunction n_TransFunc, int n_PanelWidth)
		{
			int n;
			Color[] returnval = null;
			Hashtable colorSamples = null;
			
			int[] sortedIndicesColor = null;
			returnval = new Color[n_PanelWidth];
			returnval.Initialize();
			
			//first convert from downsampled-Mode (saving-Mode) to normal drawMode
			colorSamples = Volume.DataStructures.Transferfunction.convertColorSamplesToDrawMode(n_TransFunc.ColorSamples, n_PanelWidth);
			if(colorSamples.Count != 0)
			{
                sortedIndicesColor = TransferFuncWin.SortColorIndices(colorSamples);
                //case 1: colorpoints to interpolate
				for(n=0;n<=sortedIndicesColor.Length;n++)
				{
					//special case first(not color shall be applied)
					if(n == 0) 
					{
						// Each call writes into the same array and returns it, so the assignment
						// only passes that array along.
						returnval = TransferFuncWin.InterpolateColorScope(0,sortedIndicesColor[n],n_TransFunc.BackColor,Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n]])), returnval, n_TransFunc.InterpolationFactor);
					}
					//special case last (no color shall be applied, so paint it with the last saved color)
					if(n == sortedIndicesColor.Length) 
					{
						returnval = TransferFuncWin.InterpolateColorScope(sortedIndicesColor[n-1],n_PanelWidth,Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n-1]])), n_TransFunc.BackColor, returnval, n_TransFunc.InterpolationFactor);
                    }
					else if(n > 0) 
					{
						returnval = TransferFuncWin.InterpolateColorScope(sortedIndicesColor[n-1],sortedIndicesColor[n],Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n-1]])), Color.FromArgb(Convert.ToInt32(colorSamples[sortedIndicesColor[n]])), returnval, n_TransFunc.InterpolationFactor);
					}
				}
                
            }
            //case 2 no colorpoints to interpolate => background-color
			else 
			{
				for (int x=0;x<returnval.Length;x++)
					
				{
					returnval[x]= n_TransFunc.BackColor;
				}
                
            }
			return returnval;
		}

		/// <summary>
		/// Static form of interpolate_ColorScope that takes the factor as a parameter instead of
		/// reading the slider. It writes x1 up to but not including x2 into n_ColorFrequency in
		/// place and returns it. Comparing the float factor with 0.5 is exact, because 0.5 is
		/// representable.
		/// </summary>
		public static Color[] InterpolateColorScope(int x1, int x2, Color c1, Color c2, Color[] n_ColorFrequency, float n_InterpolationFactor)
		{
			int x;
			int xx;
			//type double so calculations are possible
			double xdiff;
			
			double xtrans;
			int dx;
			double cr;
			
			const double deviation = 0.5;
			
			if (n_InterpolationFactor == deviation)
			{	
				for(x=x1;x<x2;x++)
				{
					xdiff=(double)(x-x1)/(double)(x2-x1);
					n_ColorFrequency[x]=Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xdiff)),
						Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xdiff)),
						Convert.ToInt32(Math.Round((1.0-xdiff)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xdiff)));
				}
			} 
			
			//interpolate between c1 und range(x1, dx)
			else if (n_InterpolationFactor<deviation) 
			{	
				cr=n_InterpolationFactor*2.0f;
				dx=Math.Abs(x2-x1);
				for(x=x1;x<x2;x++)
				{
					xtrans=(double)(x-x1)/(double)((x1+dx*cr)-x1);
					if (x<(x1+dx*cr))
					{
						n_ColorFrequency[x]= Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xtrans)));
					}
					else 
					{
						n_ColorFrequency[x]=c2;
					}
				}
			}
			
			
			//interpolate between c1 (which is the last part of range x2) und range x2)
			else if (n_InterpolationFactor>deviation) 
			{
				// Same scaling as the instance method: 0.75 gives cr = 0.5.
				cr=(n_InterpolationFactor-deviation)*2.0;
				dx=Math.Abs(x2-x1);
				
				for(xx=x1;xx<x2;xx++)
				{	
					xtrans=(double)(xx-(x1+dx*cr))/(double)(x2-(x1+dx*cr));
					if (xx<x1+dx*cr)
					{

						n_ColorFrequency[xx]=c1;
						
					}
					else
					{
						n_ColorFrequency[xx]=Color.FromArgb(Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.R)+Convert.ToInt32(c2.R)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.G) + Convert.ToInt32(c2.G)*xtrans)),
							Convert.ToInt32(Math.Round((1.0-xtrans)*Convert.ToInt32(c1.B)+Convert.ToInt32(c2.B)*xtrans)));
					}
				}
            
            }
			
			return n_ColorFrequency;
		}
			
		
		/// <summary>
		/// Sorts first if no sorted array exists yet; with no colour points it stays null and
		/// do_Interpolation fills the background.
		/// </summary>
		private void perform_ActionTrackbarScroll(object sender, System.EventArgs e)
		{
			m_InterpolationFactor = (double)trb_Interpolation.Value/(double)trb_Interpolation.Maximum;
			if (sortedIndicesColor == null)
			{
				sort_ColorIndices();
			}
			do_Interpolation();
			pan_Histogram_repaint();
			pan_RGB_repaint();
		}

		private void perform_ActionButtonClick(object sender, System.EventArgs e)
		{
			// The buttons are told apart by comparing the sender, and each check is a separate if.
			// OK converts the samples back to save mode with the same panel size the constructor
			// used. It then rebuilds the opacity and colour frequencies over DensityScope on
			// m_TransFuncInput, which the caller keeps.
			if(((System.Windows.Forms.Button)sender).Equals(but_OK))
			{
				//copy a downsampled version to transferfunction
				m_TransFuncInput.BackColor= default_RGBValue;
				
				//take length of densityhistogram in case that it doesn't coincide with Downsample_Length
				m_TransFuncInput.FunctionLength = Volume.DataLoader.DensityScope;
				
				//safes colorsamples still WRONG downsampled to transferfunction
				m_TransFuncInput.ColorSamples = colorSamples;

				//convert downsampled colorsamples to save mode 
				m_TransFuncInput.ColorSamples = Volume.DataStructures.Transferfunction.convertColorSamplesToSaveMode(colorSamples, pan_Histogram.Size.Width);
				//convert downsampled opacitysamples to save mode 
				m_TransFuncInput.OpacitySamples = Volume.DataStructures.Transferfunction.convertOpacitySamplesToSaveMode(opacitySamples, pan_Histogram.Size.Width,pan_Histogram.Size.Height);
				
				//save interpolation-factor to transferfunction
				m_TransFuncInput.InterpolationFactor = (float)m_InterpolationFactor;

				//sort transferfunction to easily adapt Editor
				m_TransFuncInput.calculateOpacityFrequency(Volume.DataLoader.DensityScope);

				///Interpolation ensure that a colorfrequency is built automatically if no colorsamples exist
				m_TransFuncInput.calculateColorFrequency(Volume.DataLoader.DensityScope);
				
				//refresh preview panel in main-window
				if(m_RenderingMode == TF_PHONG_DVR)
				{
					// Only Phong mode refreshes the main window's preview.
					m_PreviewPanel.Invalidate();
				}
				
                //close window and free resources
				this.m_SubItem_EditTransferFuntion.Checked = false;
				this.m_TbSubItem_EditTransferFuntion.Checked = false;
                // Disposing closes the window; the form must not be used after this.
                this.Dispose(true);
            }
			//shut down window
			if(((System.Windows.Forms.Button)sender).Equals(but_Cancel))
			{
				if(m_RenderingMode == TF_PHONG_DVR)
				{
					m_PreviewPanel.Invalidate();
				}
				this.m_SubItem_EditTransferFuntion.Checked = false;
				this.m_TbSubItem_EditTransferFuntion.Checked = false;
				this.Dispose(true);
			}
			//chose new color for interpolationsbackground
			if(((System.Windows.Forms.Button)sender).Equals(but_Color))
			{	
				
				// Opens the dialog on the current background colour.
				colDia_ChoseColor.Color = default_RGBValue;
				colDia_ChoseColor.FullOpen = true;
				if (colDia_ChoseColor.ShowDialog(this) == DialogResult.OK)
				{
					Color tempColor  = new Color();
					tempColor = colDia_ChoseColor.Color;
					default_RGBValue = tempColor;
					
					// The background colour feeds the first and last segments, so the strip has to
					// be recomputed.
					do_Interpolation();
					pan_Histogram_repaint();
					pan_RGB_repaint();
				}
			}
			if(((System.Windows.Forms.Button)sender).Equals(but_InterpolationReset))
			{
				// Integer division; with a Maximum of 10 the slider goes to 5, which
				// interpolate_ColorScope reads back as 0.5.
				this.trb_Interpolation.Value = this.trb_Interpolation.Maximum/2;
				this.m_InterpolationFactor = 0.5;
				this.do_Interpolation();
				this.pan_RGB_repaint();
				this.pan_Histogram_repaint();
			}
			//reset all opacity points
			if(((System.Windows.Forms.Button)sender).Equals(but_Opacity))
			{
				//create a standard opacity-ramp-transferfunction
				Volume.DataStructures.Transferfunction defaultTransfer =Volume.DataStructures.Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
				// Replaces every opacity point with those of a general function over DensityScope,
				// converted to this panel's size, then re-sorts before drawing.
				opacitySamples= null;
				opacitySamples = Volume.DataStructures.Transferfunction.convertOpacitySamplesToDrawMode(defaultTransfer.OpacitySamples, this.pan_Histogram.Size.Width,this.pan_Histogram.Size.Height);
				sort_OpacityIndices();
				pan_Histogram_repaint();

			}
			//reset all color points
			if(((System.Windows.Forms.Button)sender).Equals(but_ResetPoints))
			{	
				// With the table empty, pan_RGB_repaint clears to the background colour and the
				// histogram draws no colour dots. The loop below also resets c_TransferFunc so
				// that later draws match.
				colorSamples.Clear();
				pan_RGB_repaint();
				//sets color of interpolation-background to default_RGBValue
				for (int x=0;x<TransFunc_Length;x++)
					
				{
					c_TransferFunc[x]= default_RGBValue;
				}
				//don't forget paint transferfunktion
				pan_Histogram_repaint();
			}
		}


		/// <summary>
		/// Unchecks the main window's menu items and frees the form when it closes; both items must
		/// have been set before.
		/// </summary>
		private void TransferFuncWin_Closed(object sender, System.EventArgs e)
		{
			m_SubItem_EditTransferFuntion.Checked = false;
			m_TbSubItem_EditTransferFuntion.Checked = false;
			Dispose(true);
		}
		}
	}
