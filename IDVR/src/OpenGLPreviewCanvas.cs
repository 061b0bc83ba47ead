/*
 * Shows a 200 by 200 pixel OpenGL preview in a small fixed-size window beside two buttons, one to
 * start rendering and one to blank the panel. The panel's Code is swapped between a ClearCanvasGL,
 * which paints the background colour, and a DrawModelGLSW that drawImage builds from a frame
 * buffer, and each swap is followed by a Refresh. A one-byte status gates both buttons, so clicks
 * are acted on only in READY, and the mouse-enter handler picks the cursor from the same value.
 * Owners push the dataset, thresholds, light model, mode flags and status in through write-only
 * properties, and connect the menu and toolbar items that the Closing handler unchecks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

using TD.SandBar;
using OpenGLPanel;

using IDVR.Interfaces;
using IDVR.Tools.OpenGLTools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.VolumeRenderer.SWVolumeRenderer;

namespace IDVR
{
	/// <summary>
	/// class <c>OpenGLPreviewCanvas</c> implements a window which represents an
	/// optional 200 by 200 pixel preview canvas and offers two additional control
	/// buttons to render and to clear the preview space.
	/// </summary>
	/// <seealso cref="System.Windows.Forms.Form" />
	/// <seealso cref="IDVR.Interfaces.IOpenGLCanvas" />
	public partial class OpenGLPreviewCanvas : System.Windows.Forms.Form, IOpenGLCanvas
	{
		// Nested OpenGLPanel actually instead of PictureBox
		private OpenGLPanel.OpenGLPanel panGL_Preview;
		// Render button
		private System.Windows.Forms.Button but_Render;
		// Clear button
		private System.Windows.Forms.Button but_Clear;
		// Tool tips
		private System.Windows.Forms.ToolTip tot_ToolTips;
		// List of image icons buttons
		private System.Windows.Forms.ImageList iml_Images;
		// Cleanup management
		private System.ComponentModel.IContainer components;

		// Light model used for the preview
		private Light m_LightModel;
		// Hold actually pre-processed preview image plane structure
		private ImagePlane m_OriginalImagePlane;
		// Hold actually sized to 200 by 200 pixel preview image plane structure
		private ImagePlane m_PreviewImagePlane;
		// No container renderer loaded
		private ClearCanvasGL m_ClearCanvas;
		// No container renderer loaded
		private DrawModelGLSW m_DrawModel;
		// Canvas back color
		private Color m_CanvasBackColor;
		// Describes the actually loaded dataset
		private VolumeData m_Dataset;
		// Describes the actually user selected level of surface to volumetric result (true = two level rendering)
		private bool m_TwoLevelRendering;
		// Describes the actually user selected rendering mode (true = IDVR mode, false = AIDVR mode)
		private bool m_IDVR;
		// Describes the actually user selected value of Opacity Threshold
		private float m_OpacityThreshold;
		// Describes the actually user selected value of Gradient Threshold
		private float m_GradientThreshold;
		// Parent menu item instance
		private TD.SandBar.MenuButtonItem m_SubItem_PreviewCanvas;
		// Parent tool bar item instance
		private TD.SandBar.MenuButtonItem m_TbSubItem_PreviewCanvas;
		// Parent form object instance
		private System.Windows.Forms.Form m_ParentForm;
		// Describes the actual system status
		private byte m_Status;
		/// <summary>
		/// These values are stored in m_Status after a cast to byte; the mouse-enter handler
		/// switches on the literals 0, 1 and 2, so changing a value here means changing that switch
		/// too.
		/// </summary>
		private const sbyte NODATALOADED = 0;
		private const sbyte READY = 1;
		private const sbyte RENDERING = 2;
	
		/// <summary>
		/// Constructor <c>OpenGLPreviewCanvas</c> takes the actual values of the design-time properties
		/// and assigns them.
		/// </summary>
		public OpenGLPreviewCanvas(int n_LoactionX, int n_LocationY, System.Drawing.Color n_CanvasBackColor, 
			VolumeData n_Dataset, float n_OpacityThreshold, float n_GradientThreshold, System.Windows.Forms.Form n_ParentForm)
		{
			// The controls must exist before the rest of the constructor runs, because clearCanvas
			// at the end writes to panGL_Preview.
			InitializeComponent();

			this.Location = new Point(n_LoactionX, n_LocationY);
			m_CanvasBackColor = n_CanvasBackColor;
			m_OriginalImagePlane = null;
			m_PreviewImagePlane = null;
			m_DrawModel = null;
			m_ClearCanvas = new ClearCanvasGL();
			m_ClearCanvas.CanvasBackColor = m_CanvasBackColor;
			m_Dataset = n_Dataset;
			m_ParentForm = n_ParentForm;
			// With a dataset supplied the window starts in READY, so Render and Clear respond at
			// once.
			m_Status = (byte) OpenGLPreviewCanvas.READY;
			m_IDVR = false;
			m_TwoLevelRendering = false;
			m_OpacityThreshold = n_OpacityThreshold;
			m_GradientThreshold = n_GradientThreshold;
			m_TbSubItem_PreviewCanvas = null;
			m_SubItem_PreviewCanvas = null;
			// Installs the clear renderer so the first paint of the panel uses the background
			// colour.
			clearCanvas();
		}

		/// <summary>
		/// Constructor <c>OpenGLPreviewCanvas</c> without dataset takes the actual values of the design-time properties
		/// and assigns them.
		/// </summary>
		public OpenGLPreviewCanvas(int n_LoactionX, int n_LocationY, System.Drawing.Color n_CanvasBackColor, 
			float n_OpacityThreshold, float n_GradientThreshold, System.Windows.Forms.Form n_ParentForm)
		{
			InitializeComponent();

			this.Location = new Point(n_LoactionX, n_LocationY);
			m_CanvasBackColor = n_CanvasBackColor;
			m_OriginalImagePlane = null;
			m_PreviewImagePlane = null;
			m_DrawModel = null;
			m_ClearCanvas = new ClearCanvasGL();
			m_ClearCanvas.CanvasBackColor = m_CanvasBackColor;
			m_ParentForm = n_ParentForm;
			m_Dataset = null;
			m_TbSubItem_PreviewCanvas = null;
			m_SubItem_PreviewCanvas = null;
			// Without a dataset the window starts in NODATALOADED: both buttons are ignored and
			// entering the window shows the No cursor until an owner sets SystemStatus to READY.
			m_Status = (byte) OpenGLPreviewCanvas.NODATALOADED;
			m_OpacityThreshold = n_OpacityThreshold;
			m_GradientThreshold = n_GradientThreshold;
			clearCanvas();
		}

		/// <summary>
		/// Destructor <c>Dispose</c> performs following tasks:
		/// - Clean-up all used resources.
		/// </summary>
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)]bool disposing )
		{
			// The renderers are dropped only when disposing with a live components container;
			// after that clearCanvas finds m_ClearCanvas null and does nothing.
			if (disposing && (components != null)) 
			{
				components.Dispose();

				// From now not no more available since the object has benn disposed
				m_DrawModel = null;
				m_ClearCanvas = null;
				m_PreviewImagePlane = null;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = null;
			this.components = new System.ComponentModel.Container();
			resources = new System.Resources.ResourceManager(typeof(OpenGLPreviewCanvas));
			this.panGL_Preview = new OpenGLPanel.OpenGLPanel();
			this.but_Render = new System.Windows.Forms.Button();
			this.iml_Images = new System.Windows.Forms.ImageList(this.components);
			this.but_Clear = new System.Windows.Forms.Button();
			this.tot_ToolTips = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// panGL_Preview
			// 
			this.panGL_Preview.Code = null;
			this.panGL_Preview.Cursor = System.Windows.Forms.Cursors.Default;
			this.panGL_Preview.Location = new System.Drawing.Point(0, 0);
			this.panGL_Preview.Name = "panGL_Preview";
			this.panGL_Preview.Size = new System.Drawing.Size(200, 200);
			this.panGL_Preview.TabIndex = 0;
			this.tot_ToolTips.SetToolTip(this.panGL_Preview, "Preview Canvas");
			// 
			// but_Render
			// 
			this.but_Render.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.but_Render.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.but_Render.ImageIndex = 0;
			this.but_Render.ImageList = this.iml_Images;
			this.but_Render.Location = new System.Drawing.Point(204, 4);
			this.but_Render.Name = "but_Render";
			this.but_Render.Size = new System.Drawing.Size(36, 36);
			this.but_Render.TabIndex = 1;
			this.tot_ToolTips.SetToolTip(this.but_Render, "Start Rendering");
			this.but_Render.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// iml_Images
			// 
			this.iml_Images.ImageSize = new System.Drawing.Size(28, 28);
			this.iml_Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml_Images.ImageStream")));
			this.iml_Images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// but_Clear
			// 
			this.but_Clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.but_Clear.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.but_Clear.ImageIndex = 1;
			this.but_Clear.ImageList = this.iml_Images;
			this.but_Clear.Location = new System.Drawing.Point(204, 48);
			this.but_Clear.Name = "but_Clear";
			this.but_Clear.Size = new System.Drawing.Size(36, 36);
			this.but_Clear.TabIndex = 2;
			this.tot_ToolTips.SetToolTip(this.but_Clear, "Delete Image");
			this.but_Clear.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tot_ToolTips
			// 
			this.tot_ToolTips.AutoPopDelay = 5000;
			this.tot_ToolTips.InitialDelay = 500;
			this.tot_ToolTips.ReshowDelay = 100;
			// 
			// OpenGLPreviewCanvas
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None; //the panel keeps the size the code gives it
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ClientSize = new System.Drawing.Size(244, 200);
			this.Controls.Add(this.but_Clear);
			this.Controls.Add(this.but_Render);
			this.Controls.Add(this.panGL_Preview);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "OpenGLPreviewCanvas";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Preview Image";
			this.tot_ToolTips.SetToolTip(this, "Preview Canvas Window");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OpenGLPreviewCanvas_Closing);
			this.MouseEnter += new System.EventHandler(this.OpenGLPreviewCanvas_MouseEnter);
			this.ResumeLayout(false);

		}

		#endregion


		#region Public properties

		public ImagePlane OriginalImagePlane
		{
			set
			{
				m_OriginalImagePlane = value;
			}
		}

		public Light LightModel
		{
			set
			{
				m_LightModel = value;
			}
		}

		public System.Drawing.Color CanvasBackColor
		{
			set
			{
				// The new colour reaches whichever renderers exist now; a DrawModelGLSW created
				// later by drawImage copies m_CanvasBackColor when it is built.
				m_CanvasBackColor = value;
				if (m_ClearCanvas != null)
				{
					m_ClearCanvas.CanvasBackColor = m_CanvasBackColor;
				}
				if (m_DrawModel != null)
				{
					m_DrawModel.CanvasBackColor = m_CanvasBackColor;
				}
			}
		}

		public byte SystemStatus
		{
			set
			{
				// Writing this is how an owner moves the window between NODATALOADED, READY and
				// RENDERING; the value is stored without being checked against those three.
				m_Status = value;
			}
		}

		public bool  TwoLevelRendering
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_TwoLevelRendering = value;
			}
		}

		public bool  IDVR
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_IDVR = value;
			}
		}

		public VolumeData Dataset
		{
			set
			{
				m_Dataset = value;
			}
		}

		public float  OpacityThreshold
		{
			set
			{
				m_OpacityThreshold = value;
			}
		}

		public float  GradientThreshold
		{
			set
			{
				m_GradientThreshold = value;
			}
		}

		#endregion


		/// <summary>
		/// Public method <c>setControlSubItem</c> connects the parent controls with the child
		/// control
		/// </summary>
		public void setControlSubItem(MenuButtonItem n_SubItem_PreviewCanvas)
		{
			m_SubItem_PreviewCanvas = n_SubItem_PreviewCanvas;
		}

		/// <summary>
		/// Public method <c>setControlTbSubItem</c> connects the parent controls with the child
		/// control
		/// </summary>
		public void setControlTbSubItem(MenuButtonItem n_TbSubItem_PreviewCanvas)
		{
			m_TbSubItem_PreviewCanvas = n_TbSubItem_PreviewCanvas;
		}

		/// <summary>
		/// Public (IOpenGLCanvas.clearCanvas) method <c>clearCanvas</c> clears the image canvas.
		/// In-/Out-Parameter: No input-/output parameters.
		/// </summary>
		/// <seealso cref="IDVR.Interfaces.IOpenGLCanvas" />
		public void clearCanvas()
		{
			if (m_ClearCanvas != null)
			{
				// This replaces any draw model installed by drawImage, so the preview image is
				// gone from the panel until drawImage runs again.
				panGL_Preview.Code = m_ClearCanvas;
				this.panGL_Preview.Refresh();
			}
		}

		/// <summary>
		/// Public (IOpenGLCanvas.drawImage) method <c>drawImage</c> draws image from frame buffer byte by byte. In-/Out-Parameter:
		/// No input/output parameters.
		/// </summary>
		/// <seealso cref="IDVR.Interfaces.IOpenGLCanvas" />
		public void drawImage(byte[] n_FrameBuffer)
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { drawImage(n_FrameBuffer); })); return; } //the render thread hands the image on: draw it on the window's thread
			// Nothing is drawn unless a preview image plane is set. Its Resolution is rounded and
			// used as both image width and height, so the frame buffer is taken as square; for
			// example, a Resolution of 199.6 gives a 200 by 200 image drawn into the 200 by 200
			// panel.
			if (m_PreviewImagePlane != null)
			{
				// A new draw model is built on every call and holds the given frame buffer
				// together with the current background colour.
				m_DrawModel = new DrawModelGLSW((short) panGL_Preview.Width, (short) panGL_Preview.Height, 
					System.Convert.ToInt16(System.Math.Round(m_PreviewImagePlane.Resolution)), 
					System.Convert.ToInt16(System.Math.Round(m_PreviewImagePlane.Resolution)), 
					n_FrameBuffer, m_CanvasBackColor);
				panGL_Preview.Code = m_DrawModel;
				this.panGL_Preview.Refresh();
			}
		}

		/// <summary>
		/// Private method <c>setReadyStatus</c> sets system status and resource status of the previously
		/// called and successfuly exited volume rendering or volume visualization. In-Parameter:
		/// No input parameters.
		/// </summary>
		/// <seealso cref="startRenderingProcess" />
		private void setReadyStatus()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(this.setReadyStatus)); return; } //started as a thread: touch the controls on the window's thread
			// Returns to READY so the buttons work again, and drops the sized preview plane so
			// drawImage draws nothing until a new one is set. It then resets the cursor on this
			// window and on the parent.
			m_Status = (byte) OpenGLPreviewCanvas.READY;
			m_PreviewImagePlane = null;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Activate();
			if (m_ParentForm != null)
			{
				m_ParentForm.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Private method <c>perform_ActionButtonClick</c> performs individual actions associated
		/// with the (sub) form's control elements. In-Parameters: No input parameters.
		/// </summary>
		private void perform_ActionButtonClick(System.Object sender, System.EventArgs e)
		{
			// Clicks in NODATALOADED or RENDERING stop here, so pressing Render again during a
			// render, or before any dataset is loaded, does nothing.
			if (m_Status != (byte) OpenGLPreviewCanvas.READY)
			{
				// Ignore all request if system is not ready and not aware of actually active action
				return;
			}

			// Handles Click event of all buttons that has assigned this event handler
			if ((sender as System.Windows.Forms.Button).Equals(but_Render))
			{
				startRenderingProcess();
			}
			else if ((sender as System.Windows.Forms.Button).Equals(but_Clear))
			{
				clearCanvas();
			}
		}

		/// <summary>
		/// Private method <c>startRenderingProcess</c> renders a preview of the dataset from the
		/// original image plane at the size of the preview panel.
		/// </summary>
		private void startRenderingProcess()
		{
			ProgressWin l_ProgressWin = null;
			Thread l_ThreadSetReady = null;
			Thread l_ThreadRendering = null;
			RenderMachineSW l_RenderMachine = null;

			// The preview looks from the view of the original image plane, one ray a pixel of the
			// panel. Interpolation, gradient estimation and sampling distance stay at the render
			// machine's defaults, since the preview has no controls for them.
			m_PreviewImagePlane = new ImagePlane(m_OriginalImagePlane);
			m_PreviewImagePlane.Resolution = panGL_Preview.Width;
			m_PreviewImagePlane.transformImagePlane();

			l_RenderMachine = new RenderMachineSW(m_Dataset, m_PreviewImagePlane, m_CanvasBackColor, this);
			l_RenderMachine.TwoLevelRendering = m_TwoLevelRendering;
			l_RenderMachine.ImportanceDrivenRendering = m_IDVR;
			l_RenderMachine.OpacityThreshold = m_OpacityThreshold;
			l_RenderMachine.GradientThreshold = m_GradientThreshold;

			l_RenderMachine.setShaderViewLight(m_LightModel);

			// Closing the progress window cancels the preview, as it does the main rendering.
			l_ProgressWin = new ProgressWin("Preview Rendering Process Control", "The preview is being rendered now.");
			l_ProgressWin.MdiParent = m_ParentForm;
			((Control)l_ProgressWin).Show();
			l_RenderMachine.setProgressWin(l_ProgressWin);

			// setReadyStatus runs after the image is drawn and ends the RENDERING status.
			l_ThreadSetReady = new Thread(new ThreadStart(this.setReadyStatus));
			l_ThreadSetReady.IsBackground = true;
			l_RenderMachine.setGUIHandler(l_ThreadSetReady);

			m_Status = (byte) OpenGLPreviewCanvas.RENDERING;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			if (m_ParentForm != null)
			{
				m_ParentForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			}

			l_ThreadRendering = new Thread(new ThreadStart(l_RenderMachine.start_Raycasting));
			l_ThreadRendering.IsBackground = true;
			l_ThreadRendering.Start();
		}

		/// <summary>
		/// Private method <c>OpenGLPreviewCanvas_MouseEnter</c> re-sets cursor for and depending on
		/// actual action executed when the mouse enters the area of the subform
		/// application window.
		/// </summary>
		private void OpenGLPreviewCanvas_MouseEnter(System.Object sender, System.EventArgs e)
		{
			// Values outside 0 to 2 match no case and leave the cursor as it was.
			switch (m_Status)
			{
				case 0 : 
					// Indicates that actually no dataset loaded
					this.Cursor = System.Windows.Forms.Cursors.No;
					break;
				case 1 : 
					// Indicates that actually no rendering is performed
					this.Cursor = System.Windows.Forms.Cursors.Default;
					break;
				case 2 : 
					// Indicates that actually rendering is performed
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					break;
			}
		}

		/// <summary>
		/// Private method <c>OpenGLPreviewCanvas_Closing</c> is associated with Closing event
		/// of the preview window. In-/Out-Parameters: No input-/output parameters.
		/// </summary>
		private void OpenGLPreviewCanvas_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unchecks the menu and toolbar entries so they show the window as closed. Both must
			// have been connected through setControlSubItem and setControlTbSubItem before the
			// window closes, because they are used here without a null test.
			m_SubItem_PreviewCanvas.Checked = false;
			m_TbSubItem_PreviewCanvas.Checked = false;
		}
	} // end public class OpenGLPreviewCanvas
}
