/*
 * Layout of the slice viewer: the fixed frame pan_Slices with the OpenGL panel inside it, which
 * resizeCanvas moves and sizes, and below it the controls for axis, slice number, zoom and colour.
 * No SelectedIndex is set here, because the combo box handlers read the volume data that the
 * constructor stores only after this method.
 */
namespace IDVR
{
	public partial class SliceViewer
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pan_Slices = new System.Windows.Forms.Panel();
			this.openGLPanel = new OpenGLPanel.OpenGLPanel();
			this.grb_SliceControl = new System.Windows.Forms.GroupBox();
			this.cob_SliceXYZ = new System.Windows.Forms.ComboBox();
			this.trb_Slices = new System.Windows.Forms.TrackBar();
			this.lab_SliceNumber = new System.Windows.Forms.Label();
			this.tex_SliceNumber = new System.Windows.Forms.TextBox();
			this.lab_SliceSize = new System.Windows.Forms.Label();
			this.cob_SliceSize = new System.Windows.Forms.ComboBox();
			this.but_SliceColor = new System.Windows.Forms.Button();
			this.pan_SliceColor = new System.Windows.Forms.Panel();
			this.colDia_SliceColor = new System.Windows.Forms.ColorDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.iml_ButtonIcon = new System.Windows.Forms.ImageList(this.components);
			this.pan_Slices.SuspendLayout();
			this.grb_SliceControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// pan_Slices
			// 
			this.pan_Slices.BackColor = System.Drawing.Color.Black;
			this.pan_Slices.Controls.Add(this.openGLPanel);
			this.pan_Slices.Location = new System.Drawing.Point(8, 8);
			this.pan_Slices.Name = "pan_Slices";
			this.pan_Slices.Size = new System.Drawing.Size(512, 512);
			this.pan_Slices.TabIndex = 0;
			// 
			// openGLPanel
			// 
			this.openGLPanel.Code = null;
			this.openGLPanel.Location = new System.Drawing.Point(0, 0);
			this.openGLPanel.Name = "openGLPanel";
			this.openGLPanel.Size = new System.Drawing.Size(512, 512);
			this.openGLPanel.TabIndex = 0;
			// 
			// grb_SliceControl
			// 
			this.grb_SliceControl.Controls.Add(this.cob_SliceXYZ);
			this.grb_SliceControl.Controls.Add(this.trb_Slices);
			this.grb_SliceControl.Controls.Add(this.lab_SliceNumber);
			this.grb_SliceControl.Controls.Add(this.tex_SliceNumber);
			this.grb_SliceControl.Controls.Add(this.lab_SliceSize);
			this.grb_SliceControl.Controls.Add(this.cob_SliceSize);
			this.grb_SliceControl.Controls.Add(this.but_SliceColor);
			this.grb_SliceControl.Controls.Add(this.pan_SliceColor);
			this.grb_SliceControl.Location = new System.Drawing.Point(8, 528);
			this.grb_SliceControl.Name = "grb_SliceControl";
			this.grb_SliceControl.Size = new System.Drawing.Size(512, 96);
			this.grb_SliceControl.TabIndex = 1;
			this.grb_SliceControl.TabStop = false;
			this.grb_SliceControl.Text = "Slice Control";
			// 
			// cob_SliceXYZ
			// 
			this.cob_SliceXYZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_SliceXYZ.Items.AddRange(new object[] {
															  "X",
															  "Y",
															  "Z"});
			this.cob_SliceXYZ.Location = new System.Drawing.Point(8, 24);
			this.cob_SliceXYZ.Name = "cob_SliceXYZ";
			this.cob_SliceXYZ.Size = new System.Drawing.Size(48, 21);
			this.cob_SliceXYZ.TabIndex = 0;
			this.toolTip1.SetToolTip(this.cob_SliceXYZ, "Slice axis");
			this.cob_SliceXYZ.SelectedIndexChanged += new System.EventHandler(this.perform_ActionComboBoxSelectedIndexChanged);
			// 
			// trb_Slices
			// 
			this.trb_Slices.Location = new System.Drawing.Point(64, 16);
			this.trb_Slices.Name = "trb_Slices";
			this.trb_Slices.Size = new System.Drawing.Size(272, 45);
			this.trb_Slices.TabIndex = 1;
			this.trb_Slices.TickStyle = System.Windows.Forms.TickStyle.None;
			this.toolTip1.SetToolTip(this.trb_Slices, "Slice number");
			this.trb_Slices.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_SliceNumber
			// 
			this.lab_SliceNumber.Location = new System.Drawing.Point(344, 26);
			this.lab_SliceNumber.Name = "lab_SliceNumber";
			this.lab_SliceNumber.Size = new System.Drawing.Size(40, 16);
			this.lab_SliceNumber.TabIndex = 2;
			this.lab_SliceNumber.Text = "Slice:";
			// 
			// tex_SliceNumber
			// 
			this.tex_SliceNumber.Location = new System.Drawing.Point(384, 24);
			this.tex_SliceNumber.Name = "tex_SliceNumber";
			this.tex_SliceNumber.Size = new System.Drawing.Size(48, 20);
			this.tex_SliceNumber.TabIndex = 3;
			this.tex_SliceNumber.Text = "0";
			this.toolTip1.SetToolTip(this.tex_SliceNumber, "Enter a slice number and press Enter");
			this.tex_SliceNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.perform_ActionTextboxKeydown);
			// 
			// lab_SliceSize
			// 
			this.lab_SliceSize.Location = new System.Drawing.Point(8, 66);
			this.lab_SliceSize.Name = "lab_SliceSize";
			this.lab_SliceSize.Size = new System.Drawing.Size(40, 16);
			this.lab_SliceSize.TabIndex = 4;
			this.lab_SliceSize.Text = "Zoom:";
			// 
			// cob_SliceSize
			// 
			this.cob_SliceSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_SliceSize.Items.AddRange(new object[] {
															   "x1",
															   "x2",
															   "x3",
															   "x4",
															   "x5",
															   "x6",
															   "x7",
															   "x8"});
			this.cob_SliceSize.Location = new System.Drawing.Point(56, 64);
			this.cob_SliceSize.Name = "cob_SliceSize";
			this.cob_SliceSize.Size = new System.Drawing.Size(56, 21);
			this.cob_SliceSize.TabIndex = 5;
			this.toolTip1.SetToolTip(this.cob_SliceSize, "Zoom factor of the slice");
			this.cob_SliceSize.SelectedIndexChanged += new System.EventHandler(this.perform_ActionComboBoxSelectedIndexChanged);
			// 
			// but_SliceColor
			// 
			this.but_SliceColor.Location = new System.Drawing.Point(344, 62);
			this.but_SliceColor.Name = "but_SliceColor";
			this.but_SliceColor.Size = new System.Drawing.Size(88, 24);
			this.but_SliceColor.TabIndex = 6;
			this.but_SliceColor.Text = "Slice Color";
			this.toolTip1.SetToolTip(this.but_SliceColor, "Choose the colour of the slice");
			this.but_SliceColor.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// pan_SliceColor
			// 
			this.pan_SliceColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pan_SliceColor.Location = new System.Drawing.Point(440, 62);
			this.pan_SliceColor.Name = "pan_SliceColor";
			this.pan_SliceColor.Size = new System.Drawing.Size(24, 24);
			this.pan_SliceColor.TabIndex = 7;
			// 
			// colDia_SliceColor
			// 
			this.colDia_SliceColor.Color = System.Drawing.Color.White;
			// 
			// iml_ButtonIcon
			// 
			this.iml_ButtonIcon.ImageSize = new System.Drawing.Size(16, 16);
			this.iml_ButtonIcon.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SliceViewer
			// 
			// Not scaled when shown: the constructor has already sized openGLPanel to the slice.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(528, 632);
			this.Controls.Add(this.grb_SliceControl);
			this.Controls.Add(this.pan_Slices);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "SliceViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Slice Viewer";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SliceViewer_Closing);
			this.pan_Slices.ResumeLayout(false);
			this.grb_SliceControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
