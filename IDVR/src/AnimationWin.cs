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
		/// Takes the render machine and light to animate, the dataset name for the title and the
		/// canvas size of the saved frames, and shows the length and frame count of the default
		/// settings.
		/// </summary>
		public AnimationWin(IDVR.VolumeRenderer.SWVolumeRenderer.RenderMachineSW n_RayCaster, string n_DatasetName, int n_CanvasWidth, int n_CanvasHeight, IDVR.VolumeRenderer.RenderPrimitives.Light n_Light)
		{
			InitializeComponent();
			this.Text = MAINTITLE + " - [loaded dataset] " + n_DatasetName;

			m_RayCaster    = n_RayCaster;
			m_Light        = n_Light;
			m_CanvasWidth  = n_CanvasWidth;
			m_CanvasHeight = n_CanvasHeight;

			// Calculates length and framecount as a change of the rotation angle would.
			perform_ActionNUDValueChanged(nud_RotationAngle, EventArgs.Empty);
		}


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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grp_SelectDirectory = new System.Windows.Forms.GroupBox();
			this.teb_SaveDirectory = new System.Windows.Forms.TextBox();
			this.but_SaveDirectory = new System.Windows.Forms.Button();
			this.iml_ButtonIcons = new System.Windows.Forms.ImageList(this.components);
			this.grp_RotationSettings = new System.Windows.Forms.GroupBox();
			this.lab_RotationAxis = new System.Windows.Forms.Label();
			this.cob_RotationAxis = new System.Windows.Forms.ComboBox();
			this.lab_AxisOrientation = new System.Windows.Forms.Label();
			this.pan_AxisOrientation = new System.Windows.Forms.Panel();
			this.rab_PositiveRotation = new System.Windows.Forms.RadioButton();
			this.rab_NegativeRotation = new System.Windows.Forms.RadioButton();
			this.lab_AxisSystem = new System.Windows.Forms.Label();
			this.pan_AxisSystem = new System.Windows.Forms.Panel();
			this.rab_WorldSystem = new System.Windows.Forms.RadioButton();
			this.rab_ObjectSystem = new System.Windows.Forms.RadioButton();
			this.chb_LightPosFixed = new System.Windows.Forms.CheckBox();
			this.grp_AnimationSettings = new System.Windows.Forms.GroupBox();
			this.lab_RotationAngle = new System.Windows.Forms.Label();
			this.nud_RotationAngle = new System.Windows.Forms.NumericUpDown();
			this.lab_AnimationScope = new System.Windows.Forms.Label();
			this.nud_AnimationScope = new System.Windows.Forms.NumericUpDown();
			this.lab_FrameCount = new System.Windows.Forms.Label();
			this.nud_FramesPerSec = new System.Windows.Forms.NumericUpDown();
			this.but_Start = new System.Windows.Forms.Button();
			this.but_Back = new System.Windows.Forms.Button();
			this.folderDia_SaveDirectory = new System.Windows.Forms.FolderBrowserDialog();
			this.tot_ToolsTips = new System.Windows.Forms.ToolTip(this.components);
			this.stb_StatusDisplay = new System.Windows.Forms.StatusBar();
			this.stp_FrameCount = new System.Windows.Forms.StatusBarPanel();
			this.stp_LengthInSeconds = new System.Windows.Forms.StatusBarPanel();
			this.grp_SelectDirectory.SuspendLayout();
			this.grp_RotationSettings.SuspendLayout();
			this.pan_AxisOrientation.SuspendLayout();
			this.pan_AxisSystem.SuspendLayout();
			this.grp_AnimationSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grp_SelectDirectory
			// 
			this.grp_SelectDirectory.Controls.Add(this.teb_SaveDirectory);
			this.grp_SelectDirectory.Controls.Add(this.but_SaveDirectory);
			this.grp_SelectDirectory.Location = new System.Drawing.Point(8, 8);
			this.grp_SelectDirectory.Name = "grp_SelectDirectory";
			this.grp_SelectDirectory.Size = new System.Drawing.Size(304, 56);
			this.grp_SelectDirectory.TabIndex = 0;
			this.grp_SelectDirectory.TabStop = false;
			this.grp_SelectDirectory.Text = "Save Directory";
			// 
			// teb_SaveDirectory
			// 
			this.teb_SaveDirectory.Location = new System.Drawing.Point(8, 24);
			this.teb_SaveDirectory.Name = "teb_SaveDirectory";
			this.teb_SaveDirectory.Size = new System.Drawing.Size(248, 20);
			this.teb_SaveDirectory.TabIndex = 0;
			this.teb_SaveDirectory.Text = "";
			this.tot_ToolsTips.SetToolTip(this.teb_SaveDirectory, "Directory the frames are saved to");
			// 
			// but_SaveDirectory
			// 
			this.but_SaveDirectory.Location = new System.Drawing.Point(264, 22);
			this.but_SaveDirectory.Name = "but_SaveDirectory";
			this.but_SaveDirectory.Size = new System.Drawing.Size(32, 24);
			this.but_SaveDirectory.TabIndex = 1;
			this.but_SaveDirectory.Text = "...";
			this.tot_ToolsTips.SetToolTip(this.but_SaveDirectory, "Select directory");
			this.but_SaveDirectory.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// iml_ButtonIcons
			// 
			this.iml_ButtonIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.iml_ButtonIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// grp_RotationSettings
			// 
			this.grp_RotationSettings.Controls.Add(this.lab_RotationAxis);
			this.grp_RotationSettings.Controls.Add(this.cob_RotationAxis);
			this.grp_RotationSettings.Controls.Add(this.lab_AxisOrientation);
			this.grp_RotationSettings.Controls.Add(this.pan_AxisOrientation);
			this.grp_RotationSettings.Controls.Add(this.lab_AxisSystem);
			this.grp_RotationSettings.Controls.Add(this.pan_AxisSystem);
			this.grp_RotationSettings.Controls.Add(this.chb_LightPosFixed);
			this.grp_RotationSettings.Location = new System.Drawing.Point(8, 72);
			this.grp_RotationSettings.Name = "grp_RotationSettings";
			this.grp_RotationSettings.Size = new System.Drawing.Size(304, 136);
			this.grp_RotationSettings.TabIndex = 1;
			this.grp_RotationSettings.TabStop = false;
			this.grp_RotationSettings.Text = "Rotation Settings";
			// 
			// lab_RotationAxis
			// 
			this.lab_RotationAxis.Location = new System.Drawing.Point(8, 24);
			this.lab_RotationAxis.Name = "lab_RotationAxis";
			this.lab_RotationAxis.Size = new System.Drawing.Size(96, 16);
			this.lab_RotationAxis.TabIndex = 0;
			this.lab_RotationAxis.Text = "Rotation axis:";
			// 
			// cob_RotationAxis
			// 
			this.cob_RotationAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_RotationAxis.Items.AddRange(new object[] {
																  "X",
																  "Y",
																  "Z"});
			this.cob_RotationAxis.Location = new System.Drawing.Point(112, 21);
			this.cob_RotationAxis.Name = "cob_RotationAxis";
			this.cob_RotationAxis.Size = new System.Drawing.Size(56, 21);
			this.cob_RotationAxis.TabIndex = 1;
			this.cob_RotationAxis.SelectedIndex = 1;
			// 
			// lab_AxisOrientation
			// 
			this.lab_AxisOrientation.Location = new System.Drawing.Point(8, 54);
			this.lab_AxisOrientation.Name = "lab_AxisOrientation";
			this.lab_AxisOrientation.Size = new System.Drawing.Size(96, 16);
			this.lab_AxisOrientation.TabIndex = 2;
			this.lab_AxisOrientation.Text = "Direction:";
			// 
			// pan_AxisOrientation
			// 
			this.pan_AxisOrientation.Controls.Add(this.rab_PositiveRotation);
			this.pan_AxisOrientation.Controls.Add(this.rab_NegativeRotation);
			this.pan_AxisOrientation.Location = new System.Drawing.Point(112, 50);
			this.pan_AxisOrientation.Name = "pan_AxisOrientation";
			this.pan_AxisOrientation.Size = new System.Drawing.Size(184, 24);
			this.pan_AxisOrientation.TabIndex = 3;
			// 
			// rab_PositiveRotation
			// 
			this.rab_PositiveRotation.Checked = true;
			this.rab_PositiveRotation.Location = new System.Drawing.Point(0, 2);
			this.rab_PositiveRotation.Name = "rab_PositiveRotation";
			this.rab_PositiveRotation.Size = new System.Drawing.Size(88, 20);
			this.rab_PositiveRotation.TabIndex = 0;
			this.rab_PositiveRotation.TabStop = true;
			this.rab_PositiveRotation.Text = "positive";
			// 
			// rab_NegativeRotation
			// 
			this.rab_NegativeRotation.Location = new System.Drawing.Point(96, 2);
			this.rab_NegativeRotation.Name = "rab_NegativeRotation";
			this.rab_NegativeRotation.Size = new System.Drawing.Size(88, 20);
			this.rab_NegativeRotation.TabIndex = 1;
			this.rab_NegativeRotation.Text = "negative";
			// 
			// lab_AxisSystem
			// 
			this.lab_AxisSystem.Location = new System.Drawing.Point(8, 84);
			this.lab_AxisSystem.Name = "lab_AxisSystem";
			this.lab_AxisSystem.Size = new System.Drawing.Size(96, 16);
			this.lab_AxisSystem.TabIndex = 4;
			this.lab_AxisSystem.Text = "Axis system:";
			// 
			// pan_AxisSystem
			// 
			this.pan_AxisSystem.Controls.Add(this.rab_WorldSystem);
			this.pan_AxisSystem.Controls.Add(this.rab_ObjectSystem);
			this.pan_AxisSystem.Location = new System.Drawing.Point(112, 80);
			this.pan_AxisSystem.Name = "pan_AxisSystem";
			this.pan_AxisSystem.Size = new System.Drawing.Size(184, 24);
			this.pan_AxisSystem.TabIndex = 5;
			// 
			// rab_WorldSystem
			// 
			this.rab_WorldSystem.Checked = true;
			this.rab_WorldSystem.Location = new System.Drawing.Point(0, 2);
			this.rab_WorldSystem.Name = "rab_WorldSystem";
			this.rab_WorldSystem.Size = new System.Drawing.Size(88, 20);
			this.rab_WorldSystem.TabIndex = 0;
			this.rab_WorldSystem.TabStop = true;
			this.rab_WorldSystem.Text = "world";
			// 
			// rab_ObjectSystem
			// 
			this.rab_ObjectSystem.Location = new System.Drawing.Point(96, 2);
			this.rab_ObjectSystem.Name = "rab_ObjectSystem";
			this.rab_ObjectSystem.Size = new System.Drawing.Size(88, 20);
			this.rab_ObjectSystem.TabIndex = 1;
			this.rab_ObjectSystem.Text = "object";
			// 
			// chb_LightPosFixed
			// 
			this.chb_LightPosFixed.Location = new System.Drawing.Point(8, 110);
			this.chb_LightPosFixed.Name = "chb_LightPosFixed";
			this.chb_LightPosFixed.Size = new System.Drawing.Size(288, 20);
			this.chb_LightPosFixed.TabIndex = 6;
			this.chb_LightPosFixed.Text = "Fixed light position";
			// 
			// grp_AnimationSettings
			// 
			this.grp_AnimationSettings.Controls.Add(this.lab_RotationAngle);
			this.grp_AnimationSettings.Controls.Add(this.nud_RotationAngle);
			this.grp_AnimationSettings.Controls.Add(this.lab_AnimationScope);
			this.grp_AnimationSettings.Controls.Add(this.nud_AnimationScope);
			this.grp_AnimationSettings.Controls.Add(this.lab_FrameCount);
			this.grp_AnimationSettings.Controls.Add(this.nud_FramesPerSec);
			this.grp_AnimationSettings.Location = new System.Drawing.Point(8, 216);
			this.grp_AnimationSettings.Name = "grp_AnimationSettings";
			this.grp_AnimationSettings.Size = new System.Drawing.Size(304, 104);
			this.grp_AnimationSettings.TabIndex = 2;
			this.grp_AnimationSettings.TabStop = false;
			this.grp_AnimationSettings.Text = "Animation Settings";
			// 
			// lab_RotationAngle
			// 
			this.lab_RotationAngle.Location = new System.Drawing.Point(8, 24);
			this.lab_RotationAngle.Name = "lab_RotationAngle";
			this.lab_RotationAngle.Size = new System.Drawing.Size(200, 16);
			this.lab_RotationAngle.TabIndex = 0;
			this.lab_RotationAngle.Text = "Rotation angle per second (deg):";
			// 
			// nud_RotationAngle
			// 
			this.nud_RotationAngle.Location = new System.Drawing.Point(216, 22);
			this.nud_RotationAngle.Maximum = new System.Decimal(360);
			this.nud_RotationAngle.Minimum = new System.Decimal(1);
			this.nud_RotationAngle.Name = "nud_RotationAngle";
			this.nud_RotationAngle.Size = new System.Drawing.Size(80, 20);
			this.nud_RotationAngle.TabIndex = 1;
			this.nud_RotationAngle.Value = new System.Decimal(30);
			this.nud_RotationAngle.ValueChanged += new System.EventHandler(this.perform_ActionNUDValueChanged);
			// 
			// lab_AnimationScope
			// 
			this.lab_AnimationScope.Location = new System.Drawing.Point(8, 52);
			this.lab_AnimationScope.Name = "lab_AnimationScope";
			this.lab_AnimationScope.Size = new System.Drawing.Size(200, 16);
			this.lab_AnimationScope.TabIndex = 2;
			this.lab_AnimationScope.Text = "Total rotation (deg):";
			// 
			// nud_AnimationScope
			// 
			this.nud_AnimationScope.Location = new System.Drawing.Point(216, 50);
			this.nud_AnimationScope.Maximum = new System.Decimal(3600);
			this.nud_AnimationScope.Minimum = new System.Decimal(1);
			this.nud_AnimationScope.Name = "nud_AnimationScope";
			this.nud_AnimationScope.Size = new System.Drawing.Size(80, 20);
			this.nud_AnimationScope.TabIndex = 3;
			this.nud_AnimationScope.Value = new System.Decimal(360);
			this.nud_AnimationScope.ValueChanged += new System.EventHandler(this.perform_ActionNUDValueChanged);
			// 
			// lab_FrameCount
			// 
			this.lab_FrameCount.Location = new System.Drawing.Point(8, 80);
			this.lab_FrameCount.Name = "lab_FrameCount";
			this.lab_FrameCount.Size = new System.Drawing.Size(200, 16);
			this.lab_FrameCount.TabIndex = 4;
			this.lab_FrameCount.Text = "Frames per second:";
			// 
			// nud_FramesPerSec
			// 
			this.nud_FramesPerSec.Location = new System.Drawing.Point(216, 78);
			this.nud_FramesPerSec.Maximum = new System.Decimal(60);
			this.nud_FramesPerSec.Minimum = new System.Decimal(1);
			this.nud_FramesPerSec.Name = "nud_FramesPerSec";
			this.nud_FramesPerSec.Size = new System.Drawing.Size(80, 20);
			this.nud_FramesPerSec.TabIndex = 5;
			this.nud_FramesPerSec.Value = new System.Decimal(25);
			this.nud_FramesPerSec.ValueChanged += new System.EventHandler(this.perform_ActionNUDValueChanged);
			// 
			// but_Start
			// 
			this.but_Start.Location = new System.Drawing.Point(8, 328);
			this.but_Start.Name = "but_Start";
			this.but_Start.Size = new System.Drawing.Size(96, 24);
			this.but_Start.TabIndex = 3;
			this.but_Start.Text = "Start";
			this.tot_ToolsTips.SetToolTip(this.but_Start, "Render and save the animation");
			this.but_Start.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_Back
			// 
			this.but_Back.Location = new System.Drawing.Point(216, 328);
			this.but_Back.Name = "but_Back";
			this.but_Back.Size = new System.Drawing.Size(96, 24);
			this.but_Back.TabIndex = 4;
			this.but_Back.Text = "Back";
			this.but_Back.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// folderDia_SaveDirectory
			// 
			this.folderDia_SaveDirectory.Description = "Select the directory the frames are saved to.";
			// 
			// stb_StatusDisplay
			// 
			this.stb_StatusDisplay.Location = new System.Drawing.Point(0, 362);
			this.stb_StatusDisplay.Name = "stb_StatusDisplay";
			this.stb_StatusDisplay.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																								 this.stp_FrameCount,
																								 this.stp_LengthInSeconds});
			this.stb_StatusDisplay.ShowPanels = true;
			this.stb_StatusDisplay.Size = new System.Drawing.Size(320, 22);
			this.stb_StatusDisplay.TabIndex = 5;
			// 
			// stp_FrameCount
			// 
			this.stp_FrameCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			// 
			// stp_LengthInSeconds
			// 
			this.stp_LengthInSeconds.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			// 
			// AnimationWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 384);
			this.Controls.Add(this.stb_StatusDisplay);
			this.Controls.Add(this.but_Back);
			this.Controls.Add(this.but_Start);
			this.Controls.Add(this.grp_AnimationSettings);
			this.Controls.Add(this.grp_RotationSettings);
			this.Controls.Add(this.grp_SelectDirectory);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "AnimationWin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Animation Editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AnimationWin_Closing);
			this.grp_SelectDirectory.ResumeLayout(false);
			this.grp_RotationSettings.ResumeLayout(false);
			this.pan_AxisOrientation.ResumeLayout(false);
			this.pan_AxisSystem.ResumeLayout(false);
			this.grp_AnimationSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        private void AnimationWin_Closing(object sender, CancelEventArgs e)
        {
			// Unchecks both menu entries so they match the window's closed state.
			m_SubItem_AnimationEditor.Checked   = false;
			m_TbSubItem_AnimationEditor.Checked = false;
		}

		/// <summary>
		/// Start renders the animation, the directory button fills the save directory from the
		/// folder dialog and Back closes the window.
		/// </summary>
		private void perform_ActionButtonClick(object sender, System.EventArgs e)
		{
			if( ((Button)sender).Equals(but_Start))
			{
				// renderAnimation divides by the framecount, so nothing is rendered for none.
				if(m_FrameCount > 0)	renderAnimation();
			}
			else if( ((Button)sender).Equals(but_SaveDirectory))
			{
				// renderAnimation appends the frame number to this text, so it ends with a separator.
				if(folderDia_SaveDirectory.ShowDialog(this) == DialogResult.OK)
				{
					teb_SaveDirectory.Text = folderDia_SaveDirectory.SelectedPath + System.IO.Path.DirectorySeparatorChar;
				}
			}
			else if( ((Button)sender).Equals(but_Back))
			{
				this.Close();
			}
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

			//Flag that stays true until progressWin is closed.
			bool notCanceled = true;
			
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

				// The frames render on this thread: the progress window is painted, and can be
				// closed, only while its messages are handled here.
				Application.DoEvents();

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

				if(notCanceled)
				{
					// Percent is accumulated, and the bar steps once the total reaches 1, keeping
					// the fraction. At 0.5 per frame (200 frames) the total runs 0.5, 1.0, steps,
					// then falls back to 0.
					actualIndex = actualIndex + percentage;

					if(actualIndex >= 1)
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
							notCanceled = false;
							break;
						}
					}
				}
				
				// The frames land inside the folder, typed with or without a closing path
				// separator, under names such as 1.tiff, 2.tiff.
				savePath = System.IO.Path.Combine(teb_SaveDirectory.Text, loopCounter.ToString() + ".tiff");
							
				using (System.Drawing.Bitmap frame = IDVR.Tools.OpenGLTools.DrawModelGLSW.GetBitmap(m_RayCaster.getFrameBuffer(), m_CanvasWidth, m_CanvasHeight, Convert.ToInt32(m_RayCaster.ImagePlane.Resolution)))
					frame.Save(savePath, System.Drawing.Imaging.ImageFormat.Tiff);
			}

			// The window is closed here only if the user has not already closed it.
			if(notCanceled)	progWin.Close();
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
