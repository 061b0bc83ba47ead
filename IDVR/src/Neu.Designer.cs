/*
 * Designer code of the main window: creates the menu bar, the two tool bars, the render control
 * bar on the right with its tab pages, the status bar and the dialogs, and wires them to the
 * perform_Action* handlers of the other Neu files. The canvases are made later by
 * initialize_Elements.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TD.SandBar;

namespace IDVR
{
	public partial class Neu
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.sbM_GUIManager = new TD.SandBar.SandBarManager(this.components);
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.mam_MenueBar = new TD.SandBar.MenuBar();
			this.mItem_File = new TD.SandBar.MenuBarItem();
			this.subItem_LoadDataFile = new TD.SandBar.MenuButtonItem();
			this.subItem_LoadMaskFile = new TD.SandBar.MenuButtonItem();
			this.subItem_LoadConfigFile = new TD.SandBar.MenuButtonItem();
			this.subItem_LoadTransFunc = new TD.SandBar.MenuButtonItem();
			this.subItem_SaveConfigFile = new TD.SandBar.MenuButtonItem();
			this.subItem_SaveTransFunc = new TD.SandBar.MenuButtonItem();
			this.subItem_SaveRenderedPicture = new TD.SandBar.MenuButtonItem();
			this.mItem_Settings = new TD.SandBar.MenuBarItem();
			this.mItem_Interpolation = new TD.SandBar.DropDownMenuItem();
			this.subItem_Density = new TD.SandBar.MenuButtonItem();
			this.subItem_DensityNN = new TD.SandBar.MenuButtonItem();
			this.subItem_DensityTL = new TD.SandBar.MenuButtonItem();
			this.subItem_Gradient = new TD.SandBar.MenuButtonItem();
			this.subItem_GradientNN = new TD.SandBar.MenuButtonItem();
			this.subItem_GradientTL = new TD.SandBar.MenuButtonItem();
			this.subItem_VoxelID = new TD.SandBar.MenuButtonItem();
			this.subItem_VoxelIDNN = new TD.SandBar.MenuButtonItem();
			this.subItem_VoxelIDTL = new TD.SandBar.MenuButtonItem();
			this.subItem_AllNN = new TD.SandBar.MenuButtonItem();
			this.subItem_AllTL = new TD.SandBar.MenuButtonItem();
			this.mItem_Gradient = new TD.SandBar.DropDownMenuItem();
			this.subItem_Central = new TD.SandBar.MenuButtonItem();
			this.subItem_Regression = new TD.SandBar.MenuButtonItem();
			this.mItem_RendererType = new TD.SandBar.DropDownMenuItem();
			this.subItem_Software = new TD.SandBar.MenuButtonItem();
			this.subItem_Hardware = new TD.SandBar.MenuButtonItem();
			this.subItem_BackColor = new TD.SandBar.MenuButtonItem();
			this.subItem_LightProps = new TD.SandBar.MenuButtonItem();
			this.subItem_LightColor = new TD.SandBar.MenuButtonItem();
			this.subItem_LightViewMode = new TD.SandBar.MenuButtonItem();
			this.subItem_LightViewModeABS = new TD.SandBar.MenuButtonItem();
			this.subItem_LightViewModeREL = new TD.SandBar.MenuButtonItem();
			this.subItem_PreviewCanvasDefaultPosition = new TD.SandBar.MenuButtonItem();
			this.mItem_Tools = new TD.SandBar.MenuBarItem();
			this.subItem_PreviewWindow = new TD.SandBar.MenuButtonItem();
			this.subItem_EditTransferFunction = new TD.SandBar.MenuButtonItem();
			this.subItem_SliceViewer = new TD.SandBar.MenuButtonItem();
			this.subItem_AnimationEditor = new TD.SandBar.MenuButtonItem();
			this.mItem_Help = new TD.SandBar.MenuBarItem();
			this.subItem_About = new TD.SandBar.MenuButtonItem();
			this.tob_FirstBar = new TD.SandBar.ToolBar();
			this.iml_ToolBarIcons = new System.Windows.Forms.ImageList(this.components);
			this.tbb_LoadData = new TD.SandBar.ButtonItem();
			this.tbb_LoadMask = new TD.SandBar.ButtonItem();
			this.tbc_FilePath = new TD.SandBar.ComboBoxItem();
			this.tbb_BackColor = new TD.SandBar.ButtonItem();
			this.tbl_BackColor = new TD.SandBar.LabelItem();
			this.tbb_LightColor = new TD.SandBar.ButtonItem();
			this.tbl_LightColor = new TD.SandBar.LabelItem();
			this.tbc_RenderLevel = new TD.SandBar.ComboBoxItem();
			this.tbMenuItem_Rendering = new TD.SandBar.DropDownMenuItem();
			this.tbSubItem_StartRendering = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_StopRendering = new TD.SandBar.MenuButtonItem();
			this.tbMenueItem_CanvasControl = new TD.SandBar.DropDownMenuItem();
			this.tbSubItem_ClearCanvas = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_ResetVD = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_ResetLight = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_ResetLigthAndView = new TD.SandBar.MenuButtonItem();
			this.tbMenuItem_Tools = new TD.SandBar.DropDownMenuItem();
			this.tbSubItem_PreviewWindow = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_EditTransferfunction = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_SliceViewer = new TD.SandBar.MenuButtonItem();
			this.tbSubItem_AnimationEditor = new TD.SandBar.MenuButtonItem();
			this.tob_SecondBar = new TD.SandBar.ToolBar();
			this.tbl_Transformation = new TD.SandBar.LabelItem();
			this.tbb_TranslateLeft = new TD.SandBar.ButtonItem();
			this.tbb_TranslateRight = new TD.SandBar.ButtonItem();
			this.tbb_TranslateUp = new TD.SandBar.ButtonItem();
			this.tbb_TranslateDown = new TD.SandBar.ButtonItem();
			this.tbb_ZoomIn = new TD.SandBar.ButtonItem();
			this.tbb_ZoomOut = new TD.SandBar.ButtonItem();
			this.tbc_ViewDirection = new TD.SandBar.ComboBoxItem();
			this.tbc_VPRotationAxis = new TD.SandBar.ComboBoxItem();
			this.tbb_VPCWRotation = new TD.SandBar.ButtonItem();
			this.tbb_VPCCWRotation = new TD.SandBar.ButtonItem();
			this.tbl_LightCoords = new TD.SandBar.LabelItem();
			this.tbc_LightRotationAxis = new TD.SandBar.ComboBoxItem();
			this.tbb_LightCWRotation = new TD.SandBar.ButtonItem();
			this.tbb_LightCCWRotation = new TD.SandBar.ButtonItem();
			this.comboBoxItem1 = new TD.SandBar.ComboBoxItem();
			this.stb_StatusBar = new System.Windows.Forms.StatusBar();
			this.sbp_Status = new System.Windows.Forms.StatusBarPanel();
			this.sbp_VolumeDimension = new System.Windows.Forms.StatusBarPanel();
			this.sbp_ViewDirection = new System.Windows.Forms.StatusBarPanel();
			this.sbp_LightDirection = new System.Windows.Forms.StatusBarPanel();
			this.sbp_RenderMode = new System.Windows.Forms.StatusBarPanel();
			this.sbp_Gradient = new System.Windows.Forms.StatusBarPanel();
			this.sbp_RayDistance = new System.Windows.Forms.StatusBarPanel();
			this.sbp_DenityMode = new System.Windows.Forms.StatusBarPanel();
			this.sbp_GradientMode = new System.Windows.Forms.StatusBarPanel();
			this.sbp_VoxelIDMode = new System.Windows.Forms.StatusBarPanel();
			this.ctb_RenderControl = new TD.SandBar.ContainerBar();
			this.containerBarClientPanel1 = new TD.SandBar.ContainerBarClientPanel();
			this.grb_Rendering = new System.Windows.Forms.GroupBox();
			this.but_Render = new System.Windows.Forms.Button();
			this.grb_RenderControl = new System.Windows.Forms.GroupBox();
			this.lab_TransObj = new System.Windows.Forms.Label();
			this.cob_TransObj = new System.Windows.Forms.ComboBox();
			this.chb_TwoLevelVR = new System.Windows.Forms.CheckBox();
			this.but_LoadMaskFile = new System.Windows.Forms.Button();
			this.but_DeleteVolumeObject = new System.Windows.Forms.Button();
			this.tab_RenderControl = new System.Windows.Forms.TabControl();
			this.tabPage_DVR = new System.Windows.Forms.TabPage();
			this.pan_Dvr = new System.Windows.Forms.Panel();
			this.lab_Ambient = new System.Windows.Forms.Label();
			this.nud_Ambient = new System.Windows.Forms.NumericUpDown();
			this.lab_Diffuse = new System.Windows.Forms.Label();
			this.nud_Diffuse = new System.Windows.Forms.NumericUpDown();
			this.lab_Specular = new System.Windows.Forms.Label();
			this.nud_Specular = new System.Windows.Forms.NumericUpDown();
			this.lab_SpExponent = new System.Windows.Forms.Label();
			this.nud_SpExponent = new System.Windows.Forms.NumericUpDown();
			this.lab_DepthCueing = new System.Windows.Forms.Label();
			this.lab_DepthK1 = new System.Windows.Forms.Label();
			this.nud_DepthK1 = new System.Windows.Forms.NumericUpDown();
			this.lab_DepthK2 = new System.Windows.Forms.Label();
			this.nud_DepthK2 = new System.Windows.Forms.NumericUpDown();
			this.lab_DVRTitle = new System.Windows.Forms.Label();
			this.pan_TFPreview = new System.Windows.Forms.Panel();
			this.pan_TFPreviewColor = new System.Windows.Forms.Panel();
			this.but_DVRAssign = new System.Windows.Forms.Button();
			this.but_DVRReset = new System.Windows.Forms.Button();
			this.tabPage_MIP = new System.Windows.Forms.TabPage();
			this.rab_MipLinClassification = new System.Windows.Forms.RadioButton();
			this.rab_MipTFClassification = new System.Windows.Forms.RadioButton();
			this.lab_MipNote = new System.Windows.Forms.Label();
			this.but_MipTransferFunc = new System.Windows.Forms.Button();
			this.lab_MipThreshold = new System.Windows.Forms.Label();
			this.tex_MipThreshold = new System.Windows.Forms.TextBox();
			this.trb_MipThreshold = new System.Windows.Forms.TrackBar();
			this.lab_MipColor = new System.Windows.Forms.Label();
			this.but_MipColor = new System.Windows.Forms.Button();
			this.but_MipAssign = new System.Windows.Forms.Button();
			this.but_MipReset = new System.Windows.Forms.Button();
			this.tabPage_Contour = new System.Windows.Forms.TabPage();
			this.pan_Contour = new System.Windows.Forms.Panel();
			this.rab_ContourLMip = new System.Windows.Forms.RadioButton();
			this.rab_ContourDvr = new System.Windows.Forms.RadioButton();
			this.but_ContourTransferFunc = new System.Windows.Forms.Button();
			this.lab_ContourThreshold = new System.Windows.Forms.Label();
			this.tex_ContourThreshold = new System.Windows.Forms.TextBox();
			this.trb_ContourThreshold = new System.Windows.Forms.TrackBar();
			this.lab_ContourGradient = new System.Windows.Forms.Label();
			this.nud_ContourGradient = new System.Windows.Forms.NumericUpDown();
			this.lab_ContourExponent = new System.Windows.Forms.Label();
			this.nud_ContourExponent = new System.Windows.Forms.NumericUpDown();
			this.lab_ContourKTF = new System.Windows.Forms.Label();
			this.nud_ContourKTF = new System.Windows.Forms.NumericUpDown();
			this.lab_ContourColor = new System.Windows.Forms.Label();
			this.but_ContourColor = new System.Windows.Forms.Button();
			this.but_ContourAssign = new System.Windows.Forms.Button();
			this.but_ContourReset = new System.Windows.Forms.Button();
			this.tabPage_Tone = new System.Windows.Forms.TabPage();
			this.pan_Tone = new System.Windows.Forms.Panel();
			this.rab_ToneLMip = new System.Windows.Forms.RadioButton();
			this.rab_ToneDvr = new System.Windows.Forms.RadioButton();
			this.but_ToneTransferFunc = new System.Windows.Forms.Button();
			this.lab_ToneThreshold = new System.Windows.Forms.Label();
			this.tex_ToneThreshold = new System.Windows.Forms.TextBox();
			this.trb_ToneThreshold = new System.Windows.Forms.TrackBar();
			this.lab_ToneGradient = new System.Windows.Forms.Label();
			this.nud_ToneGradient = new System.Windows.Forms.NumericUpDown();
			this.lab_ToneColWarm = new System.Windows.Forms.Label();
			this.but_ToneColWarm = new System.Windows.Forms.Button();
			this.lab_ToneKW = new System.Windows.Forms.Label();
			this.nud_ToneKW = new System.Windows.Forms.NumericUpDown();
			this.lab_ToneColCold = new System.Windows.Forms.Label();
			this.but_ToneColCold = new System.Windows.Forms.Button();
			this.lab_ToneKC = new System.Windows.Forms.Label();
			this.nud_ToneKC = new System.Windows.Forms.NumericUpDown();
			this.lab_ToneKTF = new System.Windows.Forms.Label();
			this.nud_ToneKTF = new System.Windows.Forms.NumericUpDown();
			this.but_ToneAssign = new System.Windows.Forms.Button();
			this.but_ToneReset = new System.Windows.Forms.Button();
			this.tabPage_Basic = new System.Windows.Forms.TabPage();
			this.lab_ImageRes = new System.Windows.Forms.Label();
			this.trb_ImageRes = new System.Windows.Forms.TrackBar();
			this.lab_CanvasSize = new System.Windows.Forms.Label();
			this.trb_CanvasSize = new System.Windows.Forms.TrackBar();
			this.cob_SamplingFactor = new System.Windows.Forms.ComboBox();
			this.tabPage_Optimation = new System.Windows.Forms.TabPage();
			this.lab_SamplingDist = new System.Windows.Forms.Label();
			this.tex_SamplingDist = new System.Windows.Forms.TextBox();
			this.trb_SamplingDist = new System.Windows.Forms.TrackBar();
			this.lab_OpacityThreshold = new System.Windows.Forms.Label();
			this.nud_OpacityThreshold = new System.Windows.Forms.NumericUpDown();
			this.lab_GradientTreshold = new System.Windows.Forms.Label();
			this.nud_GradientThreshold = new System.Windows.Forms.NumericUpDown();
			this.grb_IDVR = new System.Windows.Forms.GroupBox();
			this.chb_IDVR = new System.Windows.Forms.CheckBox();
			this.lab_IDVRObject = new System.Windows.Forms.Label();
			this.cob_IDVRObject = new System.Windows.Forms.ComboBox();
			this.nud_IDVRObjectImportance = new System.Windows.Forms.NumericUpDown();
			this.lab_IDVRCompositing = new System.Windows.Forms.Label();
			this.cob_IDVRCompositing = new System.Windows.Forms.ComboBox();
			this.lab_IDVRModulation = new System.Windows.Forms.Label();
			this.cob_IDVRModulation = new System.Windows.Forms.ComboBox();
			this.lab_IDVRCountersinkSlope = new System.Windows.Forms.Label();
			this.nud_IDVRCountersinkSlope = new System.Windows.Forms.NumericUpDown();
			this.lab_IDVRGScale = new System.Windows.Forms.Label();
			this.nud_IDVRGScale = new System.Windows.Forms.NumericUpDown();
			this.but_IDVRAssign = new System.Windows.Forms.Button();
			this.but_IDVRReset = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.colDia_BackColor = new System.Windows.Forms.ColorDialog();
			this.colDia_LightColor = new System.Windows.Forms.ColorDialog();
			this.colDia_MipColor = new System.Windows.Forms.ColorDialog();
			this.colDia_ContourColor = new System.Windows.Forms.ColorDialog();
			this.colDia_ToneColorWarm = new System.Windows.Forms.ColorDialog();
			this.colDia_ToneColorCold = new System.Windows.Forms.ColorDialog();
			this.openDia_LoadDataFile = new System.Windows.Forms.OpenFileDialog();
			this.openDia_LoadMaskFile = new System.Windows.Forms.OpenFileDialog();
			this.openDia_LoadConfigFile = new System.Windows.Forms.OpenFileDialog();
			this.openDia_LoadTransFunc = new System.Windows.Forms.OpenFileDialog();
			this.saveDia_SaveConfigFile = new System.Windows.Forms.SaveFileDialog();
			this.saveDia_SaveTransFunc = new System.Windows.Forms.SaveFileDialog();
			this.saveDia_SaveRenderedPicture = new System.Windows.Forms.SaveFileDialog();
			this.tot_ToolTips = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.sbp_Status)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_VolumeDimension)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_ViewDirection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_LightDirection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_RenderMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_Gradient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_RayDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_DenityMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_GradientMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_VoxelIDMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Ambient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Diffuse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Specular)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_SpExponent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_DepthK1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_DepthK2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_MipThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ContourThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourGradient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourExponent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourKTF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ToneThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneGradient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKW)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKTF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ImageRes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_CanvasSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_SamplingDist)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_OpacityThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_GradientThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRObjectImportance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRCountersinkSlope)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRGScale)).BeginInit();
			this.topSandBarDock.SuspendLayout();
			this.mam_MenueBar.SuspendLayout();
			this.tob_FirstBar.SuspendLayout();
			this.tob_SecondBar.SuspendLayout();
			this.ctb_RenderControl.SuspendLayout();
			this.containerBarClientPanel1.SuspendLayout();
			this.grb_Rendering.SuspendLayout();
			this.grb_RenderControl.SuspendLayout();
			this.tab_RenderControl.SuspendLayout();
			this.tabPage_DVR.SuspendLayout();
			this.pan_Dvr.SuspendLayout();
			this.tabPage_MIP.SuspendLayout();
			this.tabPage_Contour.SuspendLayout();
			this.pan_Contour.SuspendLayout();
			this.tabPage_Tone.SuspendLayout();
			this.pan_Tone.SuspendLayout();
			this.tabPage_Basic.SuspendLayout();
			this.tabPage_Optimation.SuspendLayout();
			this.grb_IDVR.SuspendLayout();
			this.SuspendLayout();
			// 
			// leftSandBarDock
			// 
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Name = "leftSandBarDock";
			this.leftSandBarDock.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// rightSandBarDock
			// 
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Name = "rightSandBarDock";
			this.rightSandBarDock.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// bottomSandBarDock
			// 
			this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.tob_SecondBar);
			this.topSandBarDock.Controls.Add(this.tob_FirstBar);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Name = "topSandBarDock";
			// 
			// mam_MenueBar
			// 
			this.mam_MenueBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.mam_MenueBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mItem_File,
				this.mItem_Settings,
				this.mItem_Tools,
				this.mItem_Help});
			this.mam_MenueBar.Name = "mam_MenueBar";
			this.mam_MenueBar.TabIndex = 0;
			// 
			// mItem_File
			// 
			this.mItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_LoadDataFile,
				this.subItem_LoadMaskFile,
				this.subItem_LoadConfigFile,
				this.subItem_LoadTransFunc,
				new System.Windows.Forms.ToolStripSeparator(),
				this.subItem_SaveConfigFile,
				this.subItem_SaveTransFunc,
				this.subItem_SaveRenderedPicture});
			this.mItem_File.Name = "mItem_File";
			this.mItem_File.Text = "&File";
			// 
			// subItem_LoadDataFile
			// 
			this.subItem_LoadDataFile.Name = "subItem_LoadDataFile";
			this.subItem_LoadDataFile.Text = "Load &Data File (.dat)...";
			this.subItem_LoadDataFile.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LoadMaskFile
			// 
			this.subItem_LoadMaskFile.Enabled = false;
			this.subItem_LoadMaskFile.Name = "subItem_LoadMaskFile";
			this.subItem_LoadMaskFile.Text = "Load &Mask File (.mask)...";
			this.subItem_LoadMaskFile.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LoadConfigFile
			// 
			this.subItem_LoadConfigFile.Name = "subItem_LoadConfigFile";
			this.subItem_LoadConfigFile.Text = "Load &Configuration (.xml)...";
			this.subItem_LoadConfigFile.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LoadTransFunc
			// 
			this.subItem_LoadTransFunc.Enabled = false;
			this.subItem_LoadTransFunc.Name = "subItem_LoadTransFunc";
			this.subItem_LoadTransFunc.Text = "Load &Transfer Function (.xml)...";
			this.subItem_LoadTransFunc.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_SaveConfigFile
			// 
			this.subItem_SaveConfigFile.Name = "subItem_SaveConfigFile";
			this.subItem_SaveConfigFile.Text = "Save Configuration...";
			this.subItem_SaveConfigFile.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_SaveTransFunc
			// 
			this.subItem_SaveTransFunc.Enabled = false;
			this.subItem_SaveTransFunc.Name = "subItem_SaveTransFunc";
			this.subItem_SaveTransFunc.Text = "Save Transfer Function...";
			this.subItem_SaveTransFunc.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_SaveRenderedPicture
			// 
			this.subItem_SaveRenderedPicture.Enabled = false;
			this.subItem_SaveRenderedPicture.Name = "subItem_SaveRenderedPicture";
			this.subItem_SaveRenderedPicture.Text = "Save Rendered &Picture...";
			this.subItem_SaveRenderedPicture.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// mItem_Settings
			// 
			this.mItem_Settings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mItem_Interpolation,
				this.mItem_Gradient,
				this.mItem_RendererType,
				new System.Windows.Forms.ToolStripSeparator(),
				this.subItem_BackColor,
				this.subItem_LightProps,
				this.subItem_PreviewCanvasDefaultPosition});
			this.mItem_Settings.Name = "mItem_Settings";
			this.mItem_Settings.Text = "&Settings";
			// 
			// mItem_Interpolation
			// 
			this.mItem_Interpolation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_Density,
				this.subItem_Gradient,
				this.subItem_VoxelID,
				new System.Windows.Forms.ToolStripSeparator(),
				this.subItem_AllNN,
				this.subItem_AllTL});
			this.mItem_Interpolation.Name = "mItem_Interpolation";
			this.mItem_Interpolation.Text = "&Interpolation";
			// 
			// subItem_Density
			// 
			this.subItem_Density.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_DensityNN,
				this.subItem_DensityTL});
			this.subItem_Density.Name = "subItem_Density";
			this.subItem_Density.Text = "Density";
			// 
			// subItem_DensityNN
			// 
			this.subItem_DensityNN.Name = "subItem_DensityNN";
			this.subItem_DensityNN.Text = "Nearest Neighbour";
			this.subItem_DensityNN.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_DensityTL
			// 
			this.subItem_DensityTL.Checked = true;
			this.subItem_DensityTL.Name = "subItem_DensityTL";
			this.subItem_DensityTL.Text = "TriLinear";
			this.subItem_DensityTL.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_Gradient
			// 
			this.subItem_Gradient.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_GradientNN,
				this.subItem_GradientTL});
			this.subItem_Gradient.Name = "subItem_Gradient";
			this.subItem_Gradient.Text = "Gradient";
			// 
			// subItem_GradientNN
			// 
			this.subItem_GradientNN.Name = "subItem_GradientNN";
			this.subItem_GradientNN.Text = "Nearest Neighbour";
			this.subItem_GradientNN.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_GradientTL
			// 
			this.subItem_GradientTL.Checked = true;
			this.subItem_GradientTL.Name = "subItem_GradientTL";
			this.subItem_GradientTL.Text = "TriLinear";
			this.subItem_GradientTL.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_VoxelID
			// 
			this.subItem_VoxelID.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_VoxelIDNN,
				this.subItem_VoxelIDTL});
			this.subItem_VoxelID.Name = "subItem_VoxelID";
			this.subItem_VoxelID.Text = "Voxel ID";
			// 
			// subItem_VoxelIDNN
			// 
			this.subItem_VoxelIDNN.Checked = true;
			this.subItem_VoxelIDNN.Name = "subItem_VoxelIDNN";
			this.subItem_VoxelIDNN.Text = "Nearest Neighbour";
			this.subItem_VoxelIDNN.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_VoxelIDTL
			// 
			this.subItem_VoxelIDTL.Name = "subItem_VoxelIDTL";
			this.subItem_VoxelIDTL.Text = "TriLinear";
			this.subItem_VoxelIDTL.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_AllNN
			// 
			this.subItem_AllNN.Name = "subItem_AllNN";
			this.subItem_AllNN.Text = "All Nearest Neighbour";
			this.subItem_AllNN.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_AllTL
			// 
			this.subItem_AllTL.Name = "subItem_AllTL";
			this.subItem_AllTL.Text = "All TriLinear";
			this.subItem_AllTL.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// mItem_Gradient
			// 
			this.mItem_Gradient.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_Central,
				this.subItem_Regression});
			this.mItem_Gradient.Name = "mItem_Gradient";
			this.mItem_Gradient.Text = "&Gradient Estimation";
			// 
			// subItem_Central
			// 
			this.subItem_Central.Checked = true;
			this.subItem_Central.Name = "subItem_Central";
			this.subItem_Central.Text = "Central Differences";
			this.subItem_Central.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_Regression
			// 
			this.subItem_Regression.Name = "subItem_Regression";
			this.subItem_Regression.Text = "4D Linear Regression";
			this.subItem_Regression.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// mItem_RendererType
			// 
			this.mItem_RendererType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_Software,
				this.subItem_Hardware});
			this.mItem_RendererType.Name = "mItem_RendererType";
			this.mItem_RendererType.Text = "&Renderer";
			// 
			// subItem_Software
			// 
			this.subItem_Software.Checked = true;
			this.subItem_Software.Name = "subItem_Software";
			this.subItem_Software.Text = "Software";
			this.subItem_Software.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_Hardware
			// 
			this.subItem_Hardware.Name = "subItem_Hardware";
			this.subItem_Hardware.Text = "Hardware";
			this.subItem_Hardware.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_BackColor
			// 
			this.subItem_BackColor.Name = "subItem_BackColor";
			this.subItem_BackColor.Text = "&Background Color...";
			this.subItem_BackColor.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LightProps
			// 
			this.subItem_LightProps.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_LightColor,
				this.subItem_LightViewMode});
			this.subItem_LightProps.Name = "subItem_LightProps";
			this.subItem_LightProps.Text = "&Light";
			// 
			// subItem_LightColor
			// 
			this.subItem_LightColor.Name = "subItem_LightColor";
			this.subItem_LightColor.Text = "Light Color...";
			this.subItem_LightColor.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LightViewMode
			// 
			this.subItem_LightViewMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_LightViewModeABS,
				this.subItem_LightViewModeREL});
			this.subItem_LightViewMode.Name = "subItem_LightViewMode";
			this.subItem_LightViewMode.Text = "Light View Mode";
			// 
			// subItem_LightViewModeABS
			// 
			this.subItem_LightViewModeABS.Checked = true;
			this.subItem_LightViewModeABS.Name = "subItem_LightViewModeABS";
			this.subItem_LightViewModeABS.Text = "Absolute";
			this.subItem_LightViewModeABS.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_LightViewModeREL
			// 
			this.subItem_LightViewModeREL.Name = "subItem_LightViewModeREL";
			this.subItem_LightViewModeREL.Text = "Relative to View";
			this.subItem_LightViewModeREL.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_PreviewCanvasDefaultPosition
			// 
			this.subItem_PreviewCanvasDefaultPosition.Name = "subItem_PreviewCanvasDefaultPosition";
			this.subItem_PreviewCanvasDefaultPosition.Text = "Preview Window to Default &Position";
			this.subItem_PreviewCanvasDefaultPosition.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// mItem_Tools
			// 
			this.mItem_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_PreviewWindow,
				this.subItem_EditTransferFunction,
				this.subItem_SliceViewer,
				this.subItem_AnimationEditor});
			this.mItem_Tools.Name = "mItem_Tools";
			this.mItem_Tools.Text = "&Tools";
			// 
			// subItem_PreviewWindow
			// 
			this.subItem_PreviewWindow.Name = "subItem_PreviewWindow";
			this.subItem_PreviewWindow.Text = "&Preview Window";
			this.subItem_PreviewWindow.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_EditTransferFunction
			// 
			this.subItem_EditTransferFunction.Enabled = false;
			this.subItem_EditTransferFunction.Name = "subItem_EditTransferFunction";
			this.subItem_EditTransferFunction.Text = "Edit &Transfer Function...";
			this.subItem_EditTransferFunction.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_SliceViewer
			// 
			this.subItem_SliceViewer.Enabled = false;
			this.subItem_SliceViewer.Name = "subItem_SliceViewer";
			this.subItem_SliceViewer.Text = "&Slice Viewer...";
			this.subItem_SliceViewer.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// subItem_AnimationEditor
			// 
			this.subItem_AnimationEditor.Enabled = false;
			this.subItem_AnimationEditor.Name = "subItem_AnimationEditor";
			this.subItem_AnimationEditor.Text = "&Animation Editor...";
			this.subItem_AnimationEditor.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// mItem_Help
			// 
			this.mItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.subItem_About});
			this.mItem_Help.Name = "mItem_Help";
			this.mItem_Help.Text = "&Help";
			// 
			// subItem_About
			// 
			this.subItem_About.Name = "subItem_About";
			this.subItem_About.Text = "&About...";
			this.subItem_About.Activate += new System.EventHandler(this.perform_ActionSubItemActivate);
			// 
			// iml_ToolBarIcons
			// 
			this.iml_ToolBarIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iml_ToolBarIcons.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// tob_FirstBar
			// 
			this.tob_FirstBar.Dock = System.Windows.Forms.DockStyle.None;
			this.tob_FirstBar.ImageList = this.iml_ToolBarIcons;
			this.tob_FirstBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbb_LoadData,
				this.tbb_LoadMask,
				this.tbc_FilePath,
				this.tbb_BackColor,
				this.tbl_BackColor,
				this.tbb_LightColor,
				this.tbl_LightColor,
				this.tbc_RenderLevel,
				this.tbMenuItem_Rendering,
				this.tbMenueItem_CanvasControl,
				this.tbMenuItem_Tools});
			this.tob_FirstBar.Location = new System.Drawing.Point(3, 0);
			this.tob_FirstBar.Name = "tob_FirstBar";
			this.tob_FirstBar.TabIndex = 1;
			this.tob_FirstBar.Text = "Main";
			// 
			// tbb_LoadData
			// 
			this.tbb_LoadData.Name = "tbb_LoadData";
			this.tbb_LoadData.Text = "Load Data";
			this.tbb_LoadData.ToolTipText = "Load a volume data file (.dat)";
			this.tbb_LoadData.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_LoadMask
			// 
			this.tbb_LoadMask.Enabled = false;
			this.tbb_LoadMask.Name = "tbb_LoadMask";
			this.tbb_LoadMask.Text = "Load Mask";
			this.tbb_LoadMask.ToolTipText = "Load a mask file (.mask) for the loaded volume";
			this.tbb_LoadMask.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbc_FilePath
			// 
			this.tbc_FilePath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbc_FilePath.Name = "tbc_FilePath";
			this.tbc_FilePath.Size = new System.Drawing.Size(220, 23);
			this.tbc_FilePath.ToolTipText = "Recently loaded data files";
			this.tbc_FilePath.ComboBox.SelectedIndexChanged += new System.EventHandler(this.perform_ActionTbComboboxSelectedIndexChanged);
			// 
			// tbb_BackColor
			// 
			this.tbb_BackColor.Name = "tbb_BackColor";
			this.tbb_BackColor.Text = "Background";
			this.tbb_BackColor.ToolTipText = "Choose the background color";
			this.tbb_BackColor.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbl_BackColor
			// 
			this.tbl_BackColor.ForeColor = System.Drawing.Color.Black;
			this.tbl_BackColor.Name = "tbl_BackColor";
			this.tbl_BackColor.Text = "\u2588\u2588";
			this.tbl_BackColor.ToolTipText = "Current background color";
			// 
			// tbb_LightColor
			// 
			this.tbb_LightColor.Name = "tbb_LightColor";
			this.tbb_LightColor.Text = "Light";
			this.tbb_LightColor.ToolTipText = "Choose the light color";
			this.tbb_LightColor.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbl_LightColor
			// 
			this.tbl_LightColor.ForeColor = System.Drawing.Color.White;
			this.tbl_LightColor.Name = "tbl_LightColor";
			this.tbl_LightColor.Text = "\u2588\u2588";
			this.tbl_LightColor.ToolTipText = "Current light color";
			// 
			// tbc_RenderLevel
			// 
			this.tbc_RenderLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbc_RenderLevel.Items.AddRange(new object[] {
				"Low",
				"Normal",
				"High"});
			this.tbc_RenderLevel.Name = "tbc_RenderLevel";
			this.tbc_RenderLevel.Size = new System.Drawing.Size(75, 23);
			this.tbc_RenderLevel.ToolTipText = "Rendering quality level";
			this.tbc_RenderLevel.SelectedIndex = 1;
			this.tbc_RenderLevel.ComboBox.SelectedIndexChanged += new System.EventHandler(this.perform_ActionTbComboboxSelectedIndexChanged);
			// 
			// tbMenuItem_Rendering
			// 
			this.tbMenuItem_Rendering.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbSubItem_StartRendering,
				this.tbSubItem_StopRendering});
			this.tbMenuItem_Rendering.Enabled = false;
			this.tbMenuItem_Rendering.Name = "tbMenuItem_Rendering";
			this.tbMenuItem_Rendering.Text = "Rendering";
			// 
			// tbSubItem_StartRendering
			// 
			this.tbSubItem_StartRendering.Enabled = false;
			this.tbSubItem_StartRendering.Name = "tbSubItem_StartRendering";
			this.tbSubItem_StartRendering.Text = "Start Rendering";
			this.tbSubItem_StartRendering.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_StopRendering
			// 
			this.tbSubItem_StopRendering.Enabled = false;
			this.tbSubItem_StopRendering.Name = "tbSubItem_StopRendering";
			this.tbSubItem_StopRendering.Text = "Stop Rendering";
			this.tbSubItem_StopRendering.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbMenueItem_CanvasControl
			// 
			this.tbMenueItem_CanvasControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbSubItem_ClearCanvas,
				this.tbSubItem_ResetVD,
				this.tbSubItem_ResetLight,
				this.tbSubItem_ResetLigthAndView});
			this.tbMenueItem_CanvasControl.Name = "tbMenueItem_CanvasControl";
			this.tbMenueItem_CanvasControl.Text = "Canvas";
			// 
			// tbSubItem_ClearCanvas
			// 
			this.tbSubItem_ClearCanvas.Name = "tbSubItem_ClearCanvas";
			this.tbSubItem_ClearCanvas.Text = "Clear Canvas";
			this.tbSubItem_ClearCanvas.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_ResetVD
			// 
			this.tbSubItem_ResetVD.Name = "tbSubItem_ResetVD";
			this.tbSubItem_ResetVD.Text = "Reset View Direction";
			this.tbSubItem_ResetVD.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_ResetLight
			// 
			this.tbSubItem_ResetLight.Name = "tbSubItem_ResetLight";
			this.tbSubItem_ResetLight.Text = "Reset Light Direction";
			this.tbSubItem_ResetLight.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_ResetLigthAndView
			// 
			this.tbSubItem_ResetLigthAndView.Name = "tbSubItem_ResetLigthAndView";
			this.tbSubItem_ResetLigthAndView.Text = "Reset Light and View Direction";
			this.tbSubItem_ResetLigthAndView.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbMenuItem_Tools
			// 
			this.tbMenuItem_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbSubItem_PreviewWindow,
				this.tbSubItem_EditTransferfunction,
				this.tbSubItem_SliceViewer,
				this.tbSubItem_AnimationEditor});
			this.tbMenuItem_Tools.Name = "tbMenuItem_Tools";
			this.tbMenuItem_Tools.Text = "Tools";
			// 
			// tbSubItem_PreviewWindow
			// 
			this.tbSubItem_PreviewWindow.Name = "tbSubItem_PreviewWindow";
			this.tbSubItem_PreviewWindow.Text = "Preview Window";
			this.tbSubItem_PreviewWindow.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_EditTransferfunction
			// 
			this.tbSubItem_EditTransferfunction.Name = "tbSubItem_EditTransferfunction";
			this.tbSubItem_EditTransferfunction.Text = "Edit Transfer Function...";
			this.tbSubItem_EditTransferfunction.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_SliceViewer
			// 
			this.tbSubItem_SliceViewer.Name = "tbSubItem_SliceViewer";
			this.tbSubItem_SliceViewer.Text = "Slice Viewer...";
			this.tbSubItem_SliceViewer.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tbSubItem_AnimationEditor
			// 
			this.tbSubItem_AnimationEditor.Name = "tbSubItem_AnimationEditor";
			this.tbSubItem_AnimationEditor.Text = "Animation Editor...";
			this.tbSubItem_AnimationEditor.Activate += new System.EventHandler(this.perform_ActionTbMenueButtonItemActivate);
			// 
			// tob_SecondBar
			// 
			this.tob_SecondBar.Dock = System.Windows.Forms.DockStyle.None;
			this.tob_SecondBar.ImageList = this.iml_ToolBarIcons;
			this.tob_SecondBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbl_Transformation,
				this.tbb_TranslateLeft,
				this.tbb_TranslateRight,
				this.tbb_TranslateUp,
				this.tbb_TranslateDown,
				this.tbb_ZoomIn,
				this.tbb_ZoomOut,
				this.tbc_ViewDirection,
				this.tbc_VPRotationAxis,
				this.tbb_VPCWRotation,
				this.tbb_VPCCWRotation,
				this.tbl_LightCoords,
				this.tbc_LightRotationAxis,
				this.tbb_LightCWRotation,
				this.tbb_LightCCWRotation});
			this.tob_SecondBar.Location = new System.Drawing.Point(3, 25);
			this.tob_SecondBar.Name = "tob_SecondBar";
			this.tob_SecondBar.TabIndex = 2;
			this.tob_SecondBar.Text = "Transformation";
			// 
			// tbl_Transformation
			// 
			this.tbl_Transformation.Name = "tbl_Transformation";
			this.tbl_Transformation.Text = "View:";
			// 
			// tbb_TranslateLeft
			// 
			this.tbb_TranslateLeft.Name = "tbb_TranslateLeft";
			this.tbb_TranslateLeft.Text = "Left";
			this.tbb_TranslateLeft.ToolTipText = "Move the view to the left";
			this.tbb_TranslateLeft.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_TranslateRight
			// 
			this.tbb_TranslateRight.Name = "tbb_TranslateRight";
			this.tbb_TranslateRight.Text = "Right";
			this.tbb_TranslateRight.ToolTipText = "Move the view to the right";
			this.tbb_TranslateRight.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_TranslateUp
			// 
			this.tbb_TranslateUp.Name = "tbb_TranslateUp";
			this.tbb_TranslateUp.Text = "Up";
			this.tbb_TranslateUp.ToolTipText = "Move the view up";
			this.tbb_TranslateUp.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_TranslateDown
			// 
			this.tbb_TranslateDown.Name = "tbb_TranslateDown";
			this.tbb_TranslateDown.Text = "Down";
			this.tbb_TranslateDown.ToolTipText = "Move the view down";
			this.tbb_TranslateDown.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_ZoomIn
			// 
			this.tbb_ZoomIn.Name = "tbb_ZoomIn";
			this.tbb_ZoomIn.Text = "Zoom +";
			this.tbb_ZoomIn.ToolTipText = "Zoom in";
			this.tbb_ZoomIn.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_ZoomOut
			// 
			this.tbb_ZoomOut.Name = "tbb_ZoomOut";
			this.tbb_ZoomOut.Text = "Zoom -";
			this.tbb_ZoomOut.ToolTipText = "Zoom out";
			this.tbb_ZoomOut.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbc_ViewDirection
			// 
			this.tbc_ViewDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbc_ViewDirection.Enabled = false;
			this.tbc_ViewDirection.Items.AddRange(new object[] {
				"Along X (YZ plane)",
				"Along Y (XZ plane)",
				"Along Z (XY plane)"});
			this.tbc_ViewDirection.Name = "tbc_ViewDirection";
			this.tbc_ViewDirection.Size = new System.Drawing.Size(130, 23);
			this.tbc_ViewDirection.ToolTipText = "Set the view direction";
			this.tbc_ViewDirection.ComboBox.SelectedIndexChanged += new System.EventHandler(this.perform_ActionTbComboboxSelectedIndexChanged);
			// 
			// tbc_VPRotationAxis
			// 
			this.tbc_VPRotationAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbc_VPRotationAxis.Items.AddRange(new object[] {
				"X",
				"Y",
				"Z"});
			this.tbc_VPRotationAxis.Name = "tbc_VPRotationAxis";
			this.tbc_VPRotationAxis.Size = new System.Drawing.Size(40, 23);
			this.tbc_VPRotationAxis.ToolTipText = "Rotation axis of the view";
			this.tbc_VPRotationAxis.SelectedIndex = 1;
			// 
			// tbb_VPCWRotation
			// 
			this.tbb_VPCWRotation.Name = "tbb_VPCWRotation";
			this.tbb_VPCWRotation.Text = "CW";
			this.tbb_VPCWRotation.ToolTipText = "Rotate the view clockwise";
			this.tbb_VPCWRotation.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_VPCCWRotation
			// 
			this.tbb_VPCCWRotation.Name = "tbb_VPCCWRotation";
			this.tbb_VPCCWRotation.Text = "CCW";
			this.tbb_VPCCWRotation.ToolTipText = "Rotate the view counter-clockwise";
			this.tbb_VPCCWRotation.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbl_LightCoords
			// 
			this.tbl_LightCoords.Name = "tbl_LightCoords";
			this.tbl_LightCoords.Text = "Light:";
			// 
			// tbc_LightRotationAxis
			// 
			this.tbc_LightRotationAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbc_LightRotationAxis.Items.AddRange(new object[] {
				"X",
				"Y",
				"Z"});
			this.tbc_LightRotationAxis.Name = "tbc_LightRotationAxis";
			this.tbc_LightRotationAxis.Size = new System.Drawing.Size(40, 23);
			this.tbc_LightRotationAxis.ToolTipText = "Rotation axis of the light";
			this.tbc_LightRotationAxis.SelectedIndex = 1;
			// 
			// tbb_LightCWRotation
			// 
			this.tbb_LightCWRotation.Name = "tbb_LightCWRotation";
			this.tbb_LightCWRotation.Text = "CW";
			this.tbb_LightCWRotation.ToolTipText = "Rotate the light clockwise";
			this.tbb_LightCWRotation.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// tbb_LightCCWRotation
			// 
			this.tbb_LightCCWRotation.Name = "tbb_LightCCWRotation";
			this.tbb_LightCCWRotation.Text = "CCW";
			this.tbb_LightCCWRotation.ToolTipText = "Rotate the light counter-clockwise";
			this.tbb_LightCCWRotation.Activate += new System.EventHandler(this.perform_ActionTbButtonActivate);
			// 
			// comboBoxItem1
			// 
			this.comboBoxItem1.Name = "comboBoxItem1";
			// 
			// stb_StatusBar
			// 
			this.stb_StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.stb_StatusBar.Name = "stb_StatusBar";
			this.stb_StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.sbp_Status,
				this.sbp_VolumeDimension,
				this.sbp_ViewDirection,
				this.sbp_LightDirection,
				this.sbp_RenderMode,
				this.sbp_Gradient,
				this.sbp_RayDistance,
				this.sbp_DenityMode,
				this.sbp_GradientMode,
				this.sbp_VoxelIDMode});
			this.stb_StatusBar.ShowPanels = true;
			this.stb_StatusBar.Size = new System.Drawing.Size(1016, 22);
			this.stb_StatusBar.TabIndex = 5;
			// 
			// sbp_Status
			// 
			this.sbp_Status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbp_Status.MinWidth = 100;
			this.sbp_Status.Text = "No data is loaded";
			this.sbp_Status.ToolTipText = "Application status";
			// 
			// sbp_VolumeDimension
			// 
			this.sbp_VolumeDimension.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbp_VolumeDimension.Text = "Dataset Dimension:";
			this.sbp_VolumeDimension.Width = 180;
			// 
			// sbp_ViewDirection
			// 
			this.sbp_ViewDirection.Text = "View:";
			this.sbp_ViewDirection.ToolTipText = "Current view direction";
			this.sbp_ViewDirection.Width = 130;
			// 
			// sbp_LightDirection
			// 
			this.sbp_LightDirection.Text = "Light:";
			this.sbp_LightDirection.ToolTipText = "Current light direction";
			this.sbp_LightDirection.Width = 130;
			// 
			// sbp_RenderMode
			// 
			this.sbp_RenderMode.Text = "SW";
			this.sbp_RenderMode.ToolTipText = "Software renderer is activated";
			this.sbp_RenderMode.Width = 30;
			// 
			// sbp_Gradient
			// 
			this.sbp_Gradient.Text = "CentralD";
			this.sbp_Gradient.ToolTipText = "Current GradientEstimation by Central Differences";
			this.sbp_Gradient.Width = 62;
			// 
			// sbp_RayDistance
			// 
			this.sbp_RayDistance.Text = "Ray Distance:";
			this.sbp_RayDistance.Width = 110;
			// 
			// sbp_DenityMode
			// 
			this.sbp_DenityMode.Text = "Density: TL";
			this.sbp_DenityMode.ToolTipText = "Current DensityMode is TriLinear";
			this.sbp_DenityMode.Width = 72;
			// 
			// sbp_GradientMode
			// 
			this.sbp_GradientMode.Text = "Gradient: TL";
			this.sbp_GradientMode.ToolTipText = "Current GradientMode is TriLinear";
			this.sbp_GradientMode.Width = 80;
			// 
			// sbp_VoxelIDMode
			// 
			this.sbp_VoxelIDMode.Text = "VoxelID: NN";
			this.sbp_VoxelIDMode.ToolTipText = "Current VoxelIDMode is Nearest Neighbour";
			this.sbp_VoxelIDMode.Width = 76;
			// 
			// ctb_RenderControl
			// 
			this.ctb_RenderControl.Controls.Add(this.containerBarClientPanel1);
			this.ctb_RenderControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.ctb_RenderControl.Name = "ctb_RenderControl";
			this.ctb_RenderControl.Size = new System.Drawing.Size(316, 640);
			this.ctb_RenderControl.TabIndex = 4;
			this.ctb_RenderControl.Text = "Render Control";
			// 
			// containerBarClientPanel1
			// 
			this.containerBarClientPanel1.AutoScroll = true;
			this.containerBarClientPanel1.Controls.Add(this.grb_IDVR);
			this.containerBarClientPanel1.Controls.Add(this.grb_RenderControl);
			this.containerBarClientPanel1.Controls.Add(this.grb_Rendering);
			this.containerBarClientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.containerBarClientPanel1.Name = "containerBarClientPanel1";
			this.containerBarClientPanel1.TabIndex = 0;
			// 
			// grb_Rendering
			// 
			this.grb_Rendering.Controls.Add(this.but_Render);
			this.grb_Rendering.Location = new System.Drawing.Point(4, 2);
			this.grb_Rendering.Name = "grb_Rendering";
			this.grb_Rendering.Size = new System.Drawing.Size(290, 50);
			this.grb_Rendering.TabIndex = 0;
			this.grb_Rendering.TabStop = false;
			this.grb_Rendering.Text = "Rendering";
			// 
			// but_Render
			// 
			this.but_Render.Enabled = false;
			this.but_Render.Location = new System.Drawing.Point(8, 18);
			this.but_Render.Name = "but_Render";
			this.but_Render.Size = new System.Drawing.Size(274, 26);
			this.but_Render.TabIndex = 0;
			this.but_Render.Text = "Render Image";
			this.but_Render.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// grb_RenderControl
			// 
			this.grb_RenderControl.Controls.Add(this.tab_RenderControl);
			this.grb_RenderControl.Controls.Add(this.but_DeleteVolumeObject);
			this.grb_RenderControl.Controls.Add(this.but_LoadMaskFile);
			this.grb_RenderControl.Controls.Add(this.chb_TwoLevelVR);
			this.grb_RenderControl.Controls.Add(this.cob_TransObj);
			this.grb_RenderControl.Controls.Add(this.lab_TransObj);
			this.grb_RenderControl.Location = new System.Drawing.Point(4, 54);
			this.grb_RenderControl.Name = "grb_RenderControl";
			this.grb_RenderControl.Size = new System.Drawing.Size(290, 394);
			this.grb_RenderControl.TabIndex = 1;
			this.grb_RenderControl.TabStop = false;
			this.grb_RenderControl.Text = "Render Control";
			// 
			// lab_TransObj
			// 
			this.lab_TransObj.Enabled = false;
			this.lab_TransObj.Location = new System.Drawing.Point(8, 20);
			this.lab_TransObj.Name = "lab_TransObj";
			this.lab_TransObj.Size = new System.Drawing.Size(90, 16);
			this.lab_TransObj.TabIndex = 0;
			this.lab_TransObj.Text = "Volume object:";
			// 
			// cob_TransObj
			// 
			this.cob_TransObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_TransObj.Enabled = false;
			this.cob_TransObj.Location = new System.Drawing.Point(100, 17);
			this.cob_TransObj.Name = "cob_TransObj";
			this.cob_TransObj.Size = new System.Drawing.Size(182, 21);
			this.cob_TransObj.TabIndex = 1;
			this.cob_TransObj.SelectedIndexChanged += new System.EventHandler(this.perform_ActionComboBoxSelectedIndexChanged);
			// 
			// chb_TwoLevelVR
			// 
			this.chb_TwoLevelVR.Enabled = false;
			this.chb_TwoLevelVR.Location = new System.Drawing.Point(8, 44);
			this.chb_TwoLevelVR.Name = "chb_TwoLevelVR";
			this.chb_TwoLevelVR.Size = new System.Drawing.Size(100, 20);
			this.chb_TwoLevelVR.TabIndex = 2;
			this.chb_TwoLevelVR.Text = "Two-level VR";
			this.chb_TwoLevelVR.CheckedChanged += new System.EventHandler(this.perform_ActionCheckBoxCheckedChanged);
			// 
			// but_LoadMaskFile
			// 
			this.but_LoadMaskFile.Enabled = false;
			this.but_LoadMaskFile.Location = new System.Drawing.Point(110, 42);
			this.but_LoadMaskFile.Name = "but_LoadMaskFile";
			this.but_LoadMaskFile.Size = new System.Drawing.Size(78, 23);
			this.but_LoadMaskFile.TabIndex = 3;
			this.but_LoadMaskFile.Text = "Add Mask...";
			this.but_LoadMaskFile.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_DeleteVolumeObject
			// 
			this.but_DeleteVolumeObject.Enabled = false;
			this.but_DeleteVolumeObject.Location = new System.Drawing.Point(192, 42);
			this.but_DeleteVolumeObject.Name = "but_DeleteVolumeObject";
			this.but_DeleteVolumeObject.Size = new System.Drawing.Size(90, 23);
			this.but_DeleteVolumeObject.TabIndex = 4;
			this.but_DeleteVolumeObject.Text = "Delete Object";
			this.but_DeleteVolumeObject.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tab_RenderControl
			// 
			this.tab_RenderControl.Controls.Add(this.tabPage_DVR);
			this.tab_RenderControl.Controls.Add(this.tabPage_MIP);
			this.tab_RenderControl.Controls.Add(this.tabPage_Contour);
			this.tab_RenderControl.Controls.Add(this.tabPage_Tone);
			this.tab_RenderControl.Controls.Add(this.tabPage_Basic);
			this.tab_RenderControl.Controls.Add(this.tabPage_Optimation);
			this.tab_RenderControl.Enabled = false;
			this.tab_RenderControl.Location = new System.Drawing.Point(6, 70);
			this.tab_RenderControl.Name = "tab_RenderControl";
			this.tab_RenderControl.Padding = new System.Drawing.Point(3, 3);
			this.tab_RenderControl.SelectedIndex = 0;
			this.tab_RenderControl.Size = new System.Drawing.Size(278, 318);
			this.tab_RenderControl.TabIndex = 5;
			this.tab_RenderControl.SelectedIndexChanged += new System.EventHandler(this.perform_ActionTabPanelSelectedIndexChanged);
			// 
			// tabPage_DVR
			// 
			this.tabPage_DVR.Controls.Add(this.but_DVRReset);
			this.tabPage_DVR.Controls.Add(this.but_DVRAssign);
			this.tabPage_DVR.Controls.Add(this.pan_TFPreviewColor);
			this.tabPage_DVR.Controls.Add(this.pan_TFPreview);
			this.tabPage_DVR.Controls.Add(this.lab_DVRTitle);
			this.tabPage_DVR.Controls.Add(this.pan_Dvr);
			this.tabPage_DVR.Name = "tabPage_DVR";
			this.tabPage_DVR.TabIndex = 1;
			this.tabPage_DVR.Text = "DVR";
			// 
			// pan_Dvr
			// 
			this.pan_Dvr.Controls.Add(this.nud_DepthK2);
			this.pan_Dvr.Controls.Add(this.lab_DepthK2);
			this.pan_Dvr.Controls.Add(this.nud_DepthK1);
			this.pan_Dvr.Controls.Add(this.lab_DepthK1);
			this.pan_Dvr.Controls.Add(this.lab_DepthCueing);
			this.pan_Dvr.Controls.Add(this.nud_SpExponent);
			this.pan_Dvr.Controls.Add(this.lab_SpExponent);
			this.pan_Dvr.Controls.Add(this.nud_Specular);
			this.pan_Dvr.Controls.Add(this.lab_Specular);
			this.pan_Dvr.Controls.Add(this.nud_Diffuse);
			this.pan_Dvr.Controls.Add(this.lab_Diffuse);
			this.pan_Dvr.Controls.Add(this.nud_Ambient);
			this.pan_Dvr.Controls.Add(this.lab_Ambient);
			this.pan_Dvr.Location = new System.Drawing.Point(2, 2);
			this.pan_Dvr.Name = "pan_Dvr";
			this.pan_Dvr.Size = new System.Drawing.Size(264, 108);
			this.pan_Dvr.TabIndex = 0;
			// 
			// lab_Ambient
			// 
			this.lab_Ambient.Location = new System.Drawing.Point(4, 6);
			this.lab_Ambient.Name = "lab_Ambient";
			this.lab_Ambient.Size = new System.Drawing.Size(80, 16);
			this.lab_Ambient.TabIndex = 0;
			this.lab_Ambient.Text = "Ambient:";
			// 
			// nud_Ambient
			// 
			this.nud_Ambient.DecimalPlaces = 2;
			this.nud_Ambient.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_Ambient.Location = new System.Drawing.Point(84, 4);
			this.nud_Ambient.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_Ambient.Name = "nud_Ambient";
			this.nud_Ambient.Size = new System.Drawing.Size(52, 20);
			this.nud_Ambient.TabIndex = 1;
			this.nud_Ambient.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// lab_Diffuse
			// 
			this.lab_Diffuse.Location = new System.Drawing.Point(4, 32);
			this.lab_Diffuse.Name = "lab_Diffuse";
			this.lab_Diffuse.Size = new System.Drawing.Size(80, 16);
			this.lab_Diffuse.TabIndex = 2;
			this.lab_Diffuse.Text = "Diffuse:";
			// 
			// nud_Diffuse
			// 
			this.nud_Diffuse.DecimalPlaces = 2;
			this.nud_Diffuse.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_Diffuse.Location = new System.Drawing.Point(84, 30);
			this.nud_Diffuse.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_Diffuse.Name = "nud_Diffuse";
			this.nud_Diffuse.Size = new System.Drawing.Size(52, 20);
			this.nud_Diffuse.TabIndex = 3;
			this.nud_Diffuse.Value = new System.Decimal(new int[] {8, 0, 0, 65536});
			// 
			// lab_Specular
			// 
			this.lab_Specular.Location = new System.Drawing.Point(4, 58);
			this.lab_Specular.Name = "lab_Specular";
			this.lab_Specular.Size = new System.Drawing.Size(80, 16);
			this.lab_Specular.TabIndex = 4;
			this.lab_Specular.Text = "Specular:";
			// 
			// nud_Specular
			// 
			this.nud_Specular.DecimalPlaces = 2;
			this.nud_Specular.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_Specular.Location = new System.Drawing.Point(84, 56);
			this.nud_Specular.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_Specular.Name = "nud_Specular";
			this.nud_Specular.Size = new System.Drawing.Size(52, 20);
			this.nud_Specular.TabIndex = 5;
			this.nud_Specular.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// lab_SpExponent
			// 
			this.lab_SpExponent.Location = new System.Drawing.Point(4, 84);
			this.lab_SpExponent.Name = "lab_SpExponent";
			this.lab_SpExponent.Size = new System.Drawing.Size(80, 16);
			this.lab_SpExponent.TabIndex = 6;
			this.lab_SpExponent.Text = "Sp. exponent:";
			// 
			// nud_SpExponent
			// 
			this.nud_SpExponent.Location = new System.Drawing.Point(84, 82);
			this.nud_SpExponent.Maximum = new System.Decimal(new int[] {999, 0, 0, 0});
			this.nud_SpExponent.Name = "nud_SpExponent";
			this.nud_SpExponent.Size = new System.Drawing.Size(52, 20);
			this.nud_SpExponent.TabIndex = 7;
			this.nud_SpExponent.Value = new System.Decimal(new int[] {10, 0, 0, 0});
			// 
			// lab_DepthCueing
			// 
			this.lab_DepthCueing.Location = new System.Drawing.Point(146, 6);
			this.lab_DepthCueing.Name = "lab_DepthCueing";
			this.lab_DepthCueing.Size = new System.Drawing.Size(110, 16);
			this.lab_DepthCueing.TabIndex = 8;
			this.lab_DepthCueing.Text = "Depth cueing:";
			// 
			// lab_DepthK1
			// 
			this.lab_DepthK1.Location = new System.Drawing.Point(146, 32);
			this.lab_DepthK1.Name = "lab_DepthK1";
			this.lab_DepthK1.Size = new System.Drawing.Size(28, 16);
			this.lab_DepthK1.TabIndex = 9;
			this.lab_DepthK1.Text = "K1:";
			// 
			// nud_DepthK1
			// 
			this.nud_DepthK1.DecimalPlaces = 2;
			this.nud_DepthK1.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_DepthK1.Location = new System.Drawing.Point(178, 30);
			this.nud_DepthK1.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_DepthK1.Minimum = new System.Decimal(new int[] {1, 0, 0, 131072});
			this.nud_DepthK1.Name = "nud_DepthK1";
			this.nud_DepthK1.Size = new System.Drawing.Size(56, 20);
			this.nud_DepthK1.TabIndex = 10;
			this.nud_DepthK1.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// lab_DepthK2
			// 
			this.lab_DepthK2.Location = new System.Drawing.Point(146, 58);
			this.lab_DepthK2.Name = "lab_DepthK2";
			this.lab_DepthK2.Size = new System.Drawing.Size(28, 16);
			this.lab_DepthK2.TabIndex = 11;
			this.lab_DepthK2.Text = "K2:";
			// 
			// nud_DepthK2
			// 
			this.nud_DepthK2.DecimalPlaces = 2;
			this.nud_DepthK2.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_DepthK2.Location = new System.Drawing.Point(178, 56);
			this.nud_DepthK2.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_DepthK2.Name = "nud_DepthK2";
			this.nud_DepthK2.Size = new System.Drawing.Size(56, 20);
			this.nud_DepthK2.TabIndex = 12;
			this.nud_DepthK2.Value = new System.Decimal(new int[] {0, 0, 0, 0});
			// 
			// lab_DVRTitle
			// 
			this.lab_DVRTitle.Location = new System.Drawing.Point(6, 114);
			this.lab_DVRTitle.Name = "lab_DVRTitle";
			this.lab_DVRTitle.Size = new System.Drawing.Size(256, 16);
			this.lab_DVRTitle.TabIndex = 1;
			this.lab_DVRTitle.Text = "Transfer function (click to edit):";
			// 
			// pan_TFPreview
			// 
			this.pan_TFPreview.BackColor = System.Drawing.Color.White;
			this.pan_TFPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pan_TFPreview.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pan_TFPreview.Location = new System.Drawing.Point(6, 132);
			this.pan_TFPreview.Name = "pan_TFPreview";
			this.pan_TFPreview.Size = new System.Drawing.Size(256, 80);
			this.pan_TFPreview.TabIndex = 2;
			this.tot_ToolTips.SetToolTip(this.pan_TFPreview, "Click to edit the transfer function");
			this.pan_TFPreview.Click += new System.EventHandler(this.perform_ActionPanelClick);
			this.pan_TFPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.perform_ActionPanelPaint);
			// 
			// pan_TFPreviewColor
			// 
			this.pan_TFPreviewColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pan_TFPreviewColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pan_TFPreviewColor.Location = new System.Drawing.Point(6, 214);
			this.pan_TFPreviewColor.Name = "pan_TFPreviewColor";
			this.pan_TFPreviewColor.Size = new System.Drawing.Size(256, 16);
			this.pan_TFPreviewColor.TabIndex = 3;
			this.tot_ToolTips.SetToolTip(this.pan_TFPreviewColor, "Click to edit the transfer function");
			this.pan_TFPreviewColor.Click += new System.EventHandler(this.perform_ActionPanelClick);
			this.pan_TFPreviewColor.Paint += new System.Windows.Forms.PaintEventHandler(this.perform_ActionPanelPaint);
			// 
			// but_DVRAssign
			// 
			this.but_DVRAssign.Location = new System.Drawing.Point(110, 238);
			this.but_DVRAssign.Name = "but_DVRAssign";
			this.but_DVRAssign.Size = new System.Drawing.Size(75, 23);
			this.but_DVRAssign.TabIndex = 4;
			this.but_DVRAssign.Text = "Assign";
			this.but_DVRAssign.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_DVRReset
			// 
			this.but_DVRReset.Location = new System.Drawing.Point(190, 238);
			this.but_DVRReset.Name = "but_DVRReset";
			this.but_DVRReset.Size = new System.Drawing.Size(75, 23);
			this.but_DVRReset.TabIndex = 5;
			this.but_DVRReset.Text = "Reset";
			this.but_DVRReset.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tabPage_MIP
			// 
			this.tabPage_MIP.Controls.Add(this.but_MipReset);
			this.tabPage_MIP.Controls.Add(this.but_MipAssign);
			this.tabPage_MIP.Controls.Add(this.but_MipColor);
			this.tabPage_MIP.Controls.Add(this.lab_MipColor);
			this.tabPage_MIP.Controls.Add(this.trb_MipThreshold);
			this.tabPage_MIP.Controls.Add(this.tex_MipThreshold);
			this.tabPage_MIP.Controls.Add(this.lab_MipThreshold);
			this.tabPage_MIP.Controls.Add(this.but_MipTransferFunc);
			this.tabPage_MIP.Controls.Add(this.lab_MipNote);
			this.tabPage_MIP.Controls.Add(this.rab_MipTFClassification);
			this.tabPage_MIP.Controls.Add(this.rab_MipLinClassification);
			this.tabPage_MIP.Name = "tabPage_MIP";
			this.tabPage_MIP.TabIndex = 2;
			this.tabPage_MIP.Text = "MIP";
			// 
			// rab_MipLinClassification
			// 
			this.rab_MipLinClassification.Checked = true;
			this.rab_MipLinClassification.Location = new System.Drawing.Point(8, 6);
			this.rab_MipLinClassification.Name = "rab_MipLinClassification";
			this.rab_MipLinClassification.Size = new System.Drawing.Size(250, 20);
			this.rab_MipLinClassification.TabIndex = 0;
			this.rab_MipLinClassification.TabStop = true;
			this.rab_MipLinClassification.Text = "Linear classification";
			this.rab_MipLinClassification.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// rab_MipTFClassification
			// 
			this.rab_MipTFClassification.Location = new System.Drawing.Point(8, 28);
			this.rab_MipTFClassification.Name = "rab_MipTFClassification";
			this.rab_MipTFClassification.Size = new System.Drawing.Size(250, 20);
			this.rab_MipTFClassification.TabIndex = 1;
			this.rab_MipTFClassification.Text = "Transfer function classification";
			this.rab_MipTFClassification.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// lab_MipNote
			// 
			this.lab_MipNote.Enabled = false;
			this.lab_MipNote.Location = new System.Drawing.Point(24, 54);
			this.lab_MipNote.Name = "lab_MipNote";
			this.lab_MipNote.Size = new System.Drawing.Size(160, 28);
			this.lab_MipNote.TabIndex = 2;
			this.lab_MipNote.Text = "Densities are classified by the transfer function.";
			// 
			// but_MipTransferFunc
			// 
			this.but_MipTransferFunc.Enabled = false;
			this.but_MipTransferFunc.Location = new System.Drawing.Point(188, 54);
			this.but_MipTransferFunc.Name = "but_MipTransferFunc";
			this.but_MipTransferFunc.Size = new System.Drawing.Size(75, 23);
			this.but_MipTransferFunc.TabIndex = 3;
			this.but_MipTransferFunc.Text = "Edit TF...";
			this.but_MipTransferFunc.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// lab_MipThreshold
			// 
			this.lab_MipThreshold.Location = new System.Drawing.Point(8, 92);
			this.lab_MipThreshold.Name = "lab_MipThreshold";
			this.lab_MipThreshold.Size = new System.Drawing.Size(190, 16);
			this.lab_MipThreshold.TabIndex = 4;
			this.lab_MipThreshold.Text = "Threshold (0 - 4095):";
			// 
			// tex_MipThreshold
			// 
			this.tex_MipThreshold.Location = new System.Drawing.Point(206, 89);
			this.tex_MipThreshold.Name = "tex_MipThreshold";
			this.tex_MipThreshold.Size = new System.Drawing.Size(56, 20);
			this.tex_MipThreshold.TabIndex = 5;
			this.tex_MipThreshold.Text = "255";
			this.tot_ToolTips.SetToolTip(this.tex_MipThreshold, "Enter a value and press Enter");
			this.tex_MipThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.perform_ActionTextboxKeydown);
			// 
			// trb_MipThreshold
			// 
			this.trb_MipThreshold.LargeChange = 256;
			this.trb_MipThreshold.Location = new System.Drawing.Point(4, 112);
			this.trb_MipThreshold.Maximum = 4095;
			this.trb_MipThreshold.Name = "trb_MipThreshold";
			this.trb_MipThreshold.Size = new System.Drawing.Size(260, 45);
			this.trb_MipThreshold.SmallChange = 16;
			this.trb_MipThreshold.TabIndex = 6;
			this.trb_MipThreshold.TickFrequency = 256;
			this.trb_MipThreshold.Value = 255;
			this.trb_MipThreshold.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_MipColor
			// 
			this.lab_MipColor.BackColor = System.Drawing.Color.White;
			this.lab_MipColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lab_MipColor.Location = new System.Drawing.Point(8, 170);
			this.lab_MipColor.Name = "lab_MipColor";
			this.lab_MipColor.Size = new System.Drawing.Size(22, 22);
			this.lab_MipColor.TabIndex = 7;
			// 
			// but_MipColor
			// 
			this.but_MipColor.Location = new System.Drawing.Point(36, 170);
			this.but_MipColor.Name = "but_MipColor";
			this.but_MipColor.Size = new System.Drawing.Size(75, 23);
			this.but_MipColor.TabIndex = 8;
			this.but_MipColor.Text = "Color...";
			this.but_MipColor.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_MipAssign
			// 
			this.but_MipAssign.Location = new System.Drawing.Point(110, 238);
			this.but_MipAssign.Name = "but_MipAssign";
			this.but_MipAssign.Size = new System.Drawing.Size(75, 23);
			this.but_MipAssign.TabIndex = 9;
			this.but_MipAssign.Text = "Assign";
			this.but_MipAssign.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_MipReset
			// 
			this.but_MipReset.Location = new System.Drawing.Point(190, 238);
			this.but_MipReset.Name = "but_MipReset";
			this.but_MipReset.Size = new System.Drawing.Size(75, 23);
			this.but_MipReset.TabIndex = 10;
			this.but_MipReset.Text = "Reset";
			this.but_MipReset.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tabPage_Contour
			// 
			this.tabPage_Contour.Controls.Add(this.but_ContourReset);
			this.tabPage_Contour.Controls.Add(this.but_ContourAssign);
			this.tabPage_Contour.Controls.Add(this.but_ContourColor);
			this.tabPage_Contour.Controls.Add(this.lab_ContourColor);
			this.tabPage_Contour.Controls.Add(this.nud_ContourKTF);
			this.tabPage_Contour.Controls.Add(this.lab_ContourKTF);
			this.tabPage_Contour.Controls.Add(this.nud_ContourExponent);
			this.tabPage_Contour.Controls.Add(this.lab_ContourExponent);
			this.tabPage_Contour.Controls.Add(this.nud_ContourGradient);
			this.tabPage_Contour.Controls.Add(this.lab_ContourGradient);
			this.tabPage_Contour.Controls.Add(this.trb_ContourThreshold);
			this.tabPage_Contour.Controls.Add(this.tex_ContourThreshold);
			this.tabPage_Contour.Controls.Add(this.lab_ContourThreshold);
			this.tabPage_Contour.Controls.Add(this.pan_Contour);
			this.tabPage_Contour.Name = "tabPage_Contour";
			this.tabPage_Contour.TabIndex = 3;
			this.tabPage_Contour.Text = "Contour";
			// 
			// pan_Contour
			// 
			this.pan_Contour.Controls.Add(this.but_ContourTransferFunc);
			this.pan_Contour.Controls.Add(this.rab_ContourDvr);
			this.pan_Contour.Controls.Add(this.rab_ContourLMip);
			this.pan_Contour.Location = new System.Drawing.Point(2, 2);
			this.pan_Contour.Name = "pan_Contour";
			this.pan_Contour.Size = new System.Drawing.Size(264, 50);
			this.pan_Contour.TabIndex = 0;
			// 
			// rab_ContourLMip
			// 
			this.rab_ContourLMip.Checked = true;
			this.rab_ContourLMip.Location = new System.Drawing.Point(6, 4);
			this.rab_ContourLMip.Name = "rab_ContourLMip";
			this.rab_ContourLMip.Size = new System.Drawing.Size(176, 20);
			this.rab_ContourLMip.TabIndex = 0;
			this.rab_ContourLMip.TabStop = true;
			this.rab_ContourLMip.Text = "Local MIP (threshold)";
			this.rab_ContourLMip.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// rab_ContourDvr
			// 
			this.rab_ContourDvr.Location = new System.Drawing.Point(6, 26);
			this.rab_ContourDvr.Name = "rab_ContourDvr";
			this.rab_ContourDvr.Size = new System.Drawing.Size(176, 20);
			this.rab_ContourDvr.TabIndex = 1;
			this.rab_ContourDvr.Text = "DVR (transfer function)";
			this.rab_ContourDvr.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// but_ContourTransferFunc
			// 
			this.but_ContourTransferFunc.Enabled = false;
			this.but_ContourTransferFunc.Location = new System.Drawing.Point(186, 24);
			this.but_ContourTransferFunc.Name = "but_ContourTransferFunc";
			this.but_ContourTransferFunc.Size = new System.Drawing.Size(75, 23);
			this.but_ContourTransferFunc.TabIndex = 2;
			this.but_ContourTransferFunc.Text = "Edit TF...";
			this.but_ContourTransferFunc.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// lab_ContourThreshold
			// 
			this.lab_ContourThreshold.Location = new System.Drawing.Point(8, 60);
			this.lab_ContourThreshold.Name = "lab_ContourThreshold";
			this.lab_ContourThreshold.Size = new System.Drawing.Size(190, 16);
			this.lab_ContourThreshold.TabIndex = 1;
			this.lab_ContourThreshold.Text = "Threshold (0 - 1):";
			// 
			// tex_ContourThreshold
			// 
			this.tex_ContourThreshold.Location = new System.Drawing.Point(206, 57);
			this.tex_ContourThreshold.Name = "tex_ContourThreshold";
			this.tex_ContourThreshold.Size = new System.Drawing.Size(56, 20);
			this.tex_ContourThreshold.TabIndex = 2;
			this.tex_ContourThreshold.Text = "1";
			this.tot_ToolTips.SetToolTip(this.tex_ContourThreshold, "Enter a value and press Enter");
			this.tex_ContourThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.perform_ActionTextboxKeydown);
			// 
			// trb_ContourThreshold
			// 
			this.trb_ContourThreshold.LargeChange = 10;
			this.trb_ContourThreshold.Location = new System.Drawing.Point(4, 80);
			this.trb_ContourThreshold.Maximum = 100;
			this.trb_ContourThreshold.Name = "trb_ContourThreshold";
			this.trb_ContourThreshold.Size = new System.Drawing.Size(260, 45);
			this.trb_ContourThreshold.TabIndex = 3;
			this.trb_ContourThreshold.TickFrequency = 10;
			this.trb_ContourThreshold.Value = 100;
			this.trb_ContourThreshold.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_ContourGradient
			// 
			this.lab_ContourGradient.Location = new System.Drawing.Point(8, 132);
			this.lab_ContourGradient.Name = "lab_ContourGradient";
			this.lab_ContourGradient.Size = new System.Drawing.Size(194, 16);
			this.lab_ContourGradient.TabIndex = 4;
			this.lab_ContourGradient.Text = "Gradient magnitude threshold:";
			// 
			// nud_ContourGradient
			// 
			this.nud_ContourGradient.DecimalPlaces = 2;
			this.nud_ContourGradient.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ContourGradient.Location = new System.Drawing.Point(206, 130);
			this.nud_ContourGradient.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ContourGradient.Name = "nud_ContourGradient";
			this.nud_ContourGradient.Size = new System.Drawing.Size(56, 20);
			this.nud_ContourGradient.TabIndex = 5;
			this.nud_ContourGradient.Value = new System.Decimal(new int[] {4, 0, 0, 65536});
			// 
			// lab_ContourExponent
			// 
			this.lab_ContourExponent.Location = new System.Drawing.Point(8, 158);
			this.lab_ContourExponent.Name = "lab_ContourExponent";
			this.lab_ContourExponent.Size = new System.Drawing.Size(194, 16);
			this.lab_ContourExponent.TabIndex = 6;
			this.lab_ContourExponent.Text = "Sharpness exponent:";
			// 
			// nud_ContourExponent
			// 
			this.nud_ContourExponent.Location = new System.Drawing.Point(206, 156);
			this.nud_ContourExponent.Maximum = new System.Decimal(new int[] {999, 0, 0, 0});
			this.nud_ContourExponent.Name = "nud_ContourExponent";
			this.nud_ContourExponent.Size = new System.Drawing.Size(56, 20);
			this.nud_ContourExponent.TabIndex = 7;
			this.nud_ContourExponent.Value = new System.Decimal(new int[] {4, 0, 0, 0});
			// 
			// lab_ContourKTF
			// 
			this.lab_ContourKTF.Location = new System.Drawing.Point(8, 184);
			this.lab_ContourKTF.Name = "lab_ContourKTF";
			this.lab_ContourKTF.Size = new System.Drawing.Size(194, 16);
			this.lab_ContourKTF.TabIndex = 8;
			this.lab_ContourKTF.Text = "Transfer function weight:";
			// 
			// nud_ContourKTF
			// 
			this.nud_ContourKTF.DecimalPlaces = 2;
			this.nud_ContourKTF.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ContourKTF.Location = new System.Drawing.Point(206, 182);
			this.nud_ContourKTF.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ContourKTF.Name = "nud_ContourKTF";
			this.nud_ContourKTF.Size = new System.Drawing.Size(56, 20);
			this.nud_ContourKTF.TabIndex = 9;
			this.nud_ContourKTF.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// lab_ContourColor
			// 
			this.lab_ContourColor.BackColor = System.Drawing.Color.White;
			this.lab_ContourColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lab_ContourColor.Location = new System.Drawing.Point(8, 210);
			this.lab_ContourColor.Name = "lab_ContourColor";
			this.lab_ContourColor.Size = new System.Drawing.Size(22, 22);
			this.lab_ContourColor.TabIndex = 10;
			// 
			// but_ContourColor
			// 
			this.but_ContourColor.Location = new System.Drawing.Point(36, 210);
			this.but_ContourColor.Name = "but_ContourColor";
			this.but_ContourColor.Size = new System.Drawing.Size(75, 23);
			this.but_ContourColor.TabIndex = 11;
			this.but_ContourColor.Text = "Color...";
			this.but_ContourColor.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_ContourAssign
			// 
			this.but_ContourAssign.Location = new System.Drawing.Point(110, 238);
			this.but_ContourAssign.Name = "but_ContourAssign";
			this.but_ContourAssign.Size = new System.Drawing.Size(75, 23);
			this.but_ContourAssign.TabIndex = 12;
			this.but_ContourAssign.Text = "Assign";
			this.but_ContourAssign.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_ContourReset
			// 
			this.but_ContourReset.Location = new System.Drawing.Point(190, 238);
			this.but_ContourReset.Name = "but_ContourReset";
			this.but_ContourReset.Size = new System.Drawing.Size(75, 23);
			this.but_ContourReset.TabIndex = 13;
			this.but_ContourReset.Text = "Reset";
			this.but_ContourReset.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tabPage_Tone
			// 
			this.tabPage_Tone.Controls.Add(this.but_ToneReset);
			this.tabPage_Tone.Controls.Add(this.but_ToneAssign);
			this.tabPage_Tone.Controls.Add(this.nud_ToneKTF);
			this.tabPage_Tone.Controls.Add(this.lab_ToneKTF);
			this.tabPage_Tone.Controls.Add(this.nud_ToneKC);
			this.tabPage_Tone.Controls.Add(this.lab_ToneKC);
			this.tabPage_Tone.Controls.Add(this.but_ToneColCold);
			this.tabPage_Tone.Controls.Add(this.lab_ToneColCold);
			this.tabPage_Tone.Controls.Add(this.nud_ToneKW);
			this.tabPage_Tone.Controls.Add(this.lab_ToneKW);
			this.tabPage_Tone.Controls.Add(this.but_ToneColWarm);
			this.tabPage_Tone.Controls.Add(this.lab_ToneColWarm);
			this.tabPage_Tone.Controls.Add(this.nud_ToneGradient);
			this.tabPage_Tone.Controls.Add(this.lab_ToneGradient);
			this.tabPage_Tone.Controls.Add(this.trb_ToneThreshold);
			this.tabPage_Tone.Controls.Add(this.tex_ToneThreshold);
			this.tabPage_Tone.Controls.Add(this.lab_ToneThreshold);
			this.tabPage_Tone.Controls.Add(this.pan_Tone);
			this.tabPage_Tone.Name = "tabPage_Tone";
			this.tabPage_Tone.TabIndex = 4;
			this.tabPage_Tone.Text = "Tone";
			// 
			// pan_Tone
			// 
			this.pan_Tone.Controls.Add(this.but_ToneTransferFunc);
			this.pan_Tone.Controls.Add(this.rab_ToneDvr);
			this.pan_Tone.Controls.Add(this.rab_ToneLMip);
			this.pan_Tone.Location = new System.Drawing.Point(2, 2);
			this.pan_Tone.Name = "pan_Tone";
			this.pan_Tone.Size = new System.Drawing.Size(264, 50);
			this.pan_Tone.TabIndex = 0;
			// 
			// rab_ToneLMip
			// 
			this.rab_ToneLMip.Checked = true;
			this.rab_ToneLMip.Location = new System.Drawing.Point(6, 4);
			this.rab_ToneLMip.Name = "rab_ToneLMip";
			this.rab_ToneLMip.Size = new System.Drawing.Size(176, 20);
			this.rab_ToneLMip.TabIndex = 0;
			this.rab_ToneLMip.TabStop = true;
			this.rab_ToneLMip.Text = "Local MIP (threshold)";
			this.rab_ToneLMip.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// rab_ToneDvr
			// 
			this.rab_ToneDvr.Location = new System.Drawing.Point(6, 26);
			this.rab_ToneDvr.Name = "rab_ToneDvr";
			this.rab_ToneDvr.Size = new System.Drawing.Size(176, 20);
			this.rab_ToneDvr.TabIndex = 1;
			this.rab_ToneDvr.Text = "DVR (transfer function)";
			this.rab_ToneDvr.CheckedChanged += new System.EventHandler(this.perform_ActionRadioButtonCheckedChanged);
			// 
			// but_ToneTransferFunc
			// 
			this.but_ToneTransferFunc.Enabled = false;
			this.but_ToneTransferFunc.Location = new System.Drawing.Point(186, 24);
			this.but_ToneTransferFunc.Name = "but_ToneTransferFunc";
			this.but_ToneTransferFunc.Size = new System.Drawing.Size(75, 23);
			this.but_ToneTransferFunc.TabIndex = 2;
			this.but_ToneTransferFunc.Text = "Edit TF...";
			this.but_ToneTransferFunc.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// lab_ToneThreshold
			// 
			this.lab_ToneThreshold.Location = new System.Drawing.Point(8, 60);
			this.lab_ToneThreshold.Name = "lab_ToneThreshold";
			this.lab_ToneThreshold.Size = new System.Drawing.Size(190, 16);
			this.lab_ToneThreshold.TabIndex = 1;
			this.lab_ToneThreshold.Text = "Threshold (0 - 1):";
			// 
			// tex_ToneThreshold
			// 
			this.tex_ToneThreshold.Location = new System.Drawing.Point(206, 57);
			this.tex_ToneThreshold.Name = "tex_ToneThreshold";
			this.tex_ToneThreshold.Size = new System.Drawing.Size(56, 20);
			this.tex_ToneThreshold.TabIndex = 2;
			this.tex_ToneThreshold.Text = "1";
			this.tot_ToolTips.SetToolTip(this.tex_ToneThreshold, "Enter a value and press Enter");
			this.tex_ToneThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.perform_ActionTextboxKeydown);
			// 
			// trb_ToneThreshold
			// 
			this.trb_ToneThreshold.LargeChange = 10;
			this.trb_ToneThreshold.Location = new System.Drawing.Point(4, 80);
			this.trb_ToneThreshold.Maximum = 100;
			this.trb_ToneThreshold.Name = "trb_ToneThreshold";
			this.trb_ToneThreshold.Size = new System.Drawing.Size(260, 45);
			this.trb_ToneThreshold.TabIndex = 3;
			this.trb_ToneThreshold.TickFrequency = 10;
			this.trb_ToneThreshold.Value = 100;
			this.trb_ToneThreshold.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_ToneGradient
			// 
			this.lab_ToneGradient.Location = new System.Drawing.Point(8, 132);
			this.lab_ToneGradient.Name = "lab_ToneGradient";
			this.lab_ToneGradient.Size = new System.Drawing.Size(194, 16);
			this.lab_ToneGradient.TabIndex = 4;
			this.lab_ToneGradient.Text = "Gradient magnitude threshold:";
			// 
			// nud_ToneGradient
			// 
			this.nud_ToneGradient.DecimalPlaces = 2;
			this.nud_ToneGradient.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ToneGradient.Location = new System.Drawing.Point(206, 130);
			this.nud_ToneGradient.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ToneGradient.Name = "nud_ToneGradient";
			this.nud_ToneGradient.Size = new System.Drawing.Size(56, 20);
			this.nud_ToneGradient.TabIndex = 5;
			this.nud_ToneGradient.Value = new System.Decimal(new int[] {2, 0, 0, 65536});
			// 
			// lab_ToneColWarm
			// 
			this.lab_ToneColWarm.BackColor = System.Drawing.Color.Yellow;
			this.lab_ToneColWarm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lab_ToneColWarm.Location = new System.Drawing.Point(8, 156);
			this.lab_ToneColWarm.Name = "lab_ToneColWarm";
			this.lab_ToneColWarm.Size = new System.Drawing.Size(22, 22);
			this.lab_ToneColWarm.TabIndex = 6;
			// 
			// but_ToneColWarm
			// 
			this.but_ToneColWarm.Location = new System.Drawing.Point(36, 156);
			this.but_ToneColWarm.Name = "but_ToneColWarm";
			this.but_ToneColWarm.Size = new System.Drawing.Size(75, 23);
			this.but_ToneColWarm.TabIndex = 7;
			this.but_ToneColWarm.Text = "Warm...";
			this.but_ToneColWarm.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// lab_ToneKW
			// 
			this.lab_ToneKW.Location = new System.Drawing.Point(130, 160);
			this.lab_ToneKW.Name = "lab_ToneKW";
			this.lab_ToneKW.Size = new System.Drawing.Size(70, 16);
			this.lab_ToneKW.TabIndex = 8;
			this.lab_ToneKW.Text = "Weight:";
			// 
			// nud_ToneKW
			// 
			this.nud_ToneKW.DecimalPlaces = 2;
			this.nud_ToneKW.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ToneKW.Location = new System.Drawing.Point(206, 157);
			this.nud_ToneKW.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ToneKW.Name = "nud_ToneKW";
			this.nud_ToneKW.Size = new System.Drawing.Size(56, 20);
			this.nud_ToneKW.TabIndex = 9;
			this.nud_ToneKW.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// lab_ToneColCold
			// 
			this.lab_ToneColCold.BackColor = System.Drawing.Color.Blue;
			this.lab_ToneColCold.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lab_ToneColCold.Location = new System.Drawing.Point(8, 184);
			this.lab_ToneColCold.Name = "lab_ToneColCold";
			this.lab_ToneColCold.Size = new System.Drawing.Size(22, 22);
			this.lab_ToneColCold.TabIndex = 10;
			// 
			// but_ToneColCold
			// 
			this.but_ToneColCold.Location = new System.Drawing.Point(36, 184);
			this.but_ToneColCold.Name = "but_ToneColCold";
			this.but_ToneColCold.Size = new System.Drawing.Size(75, 23);
			this.but_ToneColCold.TabIndex = 11;
			this.but_ToneColCold.Text = "Cold...";
			this.but_ToneColCold.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// lab_ToneKC
			// 
			this.lab_ToneKC.Location = new System.Drawing.Point(130, 188);
			this.lab_ToneKC.Name = "lab_ToneKC";
			this.lab_ToneKC.Size = new System.Drawing.Size(70, 16);
			this.lab_ToneKC.TabIndex = 12;
			this.lab_ToneKC.Text = "Weight:";
			// 
			// nud_ToneKC
			// 
			this.nud_ToneKC.DecimalPlaces = 2;
			this.nud_ToneKC.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ToneKC.Location = new System.Drawing.Point(206, 185);
			this.nud_ToneKC.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ToneKC.Name = "nud_ToneKC";
			this.nud_ToneKC.Size = new System.Drawing.Size(56, 20);
			this.nud_ToneKC.TabIndex = 13;
			this.nud_ToneKC.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// lab_ToneKTF
			// 
			this.lab_ToneKTF.Location = new System.Drawing.Point(8, 216);
			this.lab_ToneKTF.Name = "lab_ToneKTF";
			this.lab_ToneKTF.Size = new System.Drawing.Size(194, 16);
			this.lab_ToneKTF.TabIndex = 14;
			this.lab_ToneKTF.Text = "Transfer function weight:";
			// 
			// nud_ToneKTF
			// 
			this.nud_ToneKTF.DecimalPlaces = 2;
			this.nud_ToneKTF.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_ToneKTF.Location = new System.Drawing.Point(206, 213);
			this.nud_ToneKTF.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_ToneKTF.Name = "nud_ToneKTF";
			this.nud_ToneKTF.Size = new System.Drawing.Size(56, 20);
			this.nud_ToneKTF.TabIndex = 15;
			this.nud_ToneKTF.Value = new System.Decimal(new int[] {5, 0, 0, 65536});
			// 
			// but_ToneAssign
			// 
			this.but_ToneAssign.Location = new System.Drawing.Point(110, 238);
			this.but_ToneAssign.Name = "but_ToneAssign";
			this.but_ToneAssign.Size = new System.Drawing.Size(75, 23);
			this.but_ToneAssign.TabIndex = 16;
			this.but_ToneAssign.Text = "Assign";
			this.but_ToneAssign.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_ToneReset
			// 
			this.but_ToneReset.Location = new System.Drawing.Point(190, 238);
			this.but_ToneReset.Name = "but_ToneReset";
			this.but_ToneReset.Size = new System.Drawing.Size(75, 23);
			this.but_ToneReset.TabIndex = 17;
			this.but_ToneReset.Text = "Reset";
			this.but_ToneReset.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tabPage_Basic
			// 
			this.tabPage_Basic.Controls.Add(this.cob_SamplingFactor);
			this.tabPage_Basic.Controls.Add(this.trb_CanvasSize);
			this.tabPage_Basic.Controls.Add(this.lab_CanvasSize);
			this.tabPage_Basic.Controls.Add(this.trb_ImageRes);
			this.tabPage_Basic.Controls.Add(this.lab_ImageRes);
			this.tabPage_Basic.Name = "tabPage_Basic";
			this.tabPage_Basic.TabIndex = 5;
			this.tabPage_Basic.Text = "Basic";
			// 
			// lab_ImageRes
			// 
			this.lab_ImageRes.Location = new System.Drawing.Point(8, 8);
			this.lab_ImageRes.Name = "lab_ImageRes";
			this.lab_ImageRes.Size = new System.Drawing.Size(254, 16);
			this.lab_ImageRes.TabIndex = 0;
			this.lab_ImageRes.Text = "Image resolution (x 16 pixels):";
			// 
			// trb_ImageRes
			// 
			this.trb_ImageRes.LargeChange = 2;
			this.trb_ImageRes.Location = new System.Drawing.Point(4, 26);
			this.trb_ImageRes.Maximum = 16;
			this.trb_ImageRes.Minimum = 1;
			this.trb_ImageRes.Name = "trb_ImageRes";
			this.trb_ImageRes.Size = new System.Drawing.Size(260, 45);
			this.trb_ImageRes.TabIndex = 1;
			this.trb_ImageRes.Value = 16;
			this.trb_ImageRes.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_CanvasSize
			// 
			this.lab_CanvasSize.Location = new System.Drawing.Point(8, 80);
			this.lab_CanvasSize.Name = "lab_CanvasSize";
			this.lab_CanvasSize.Size = new System.Drawing.Size(254, 16);
			this.lab_CanvasSize.TabIndex = 2;
			this.lab_CanvasSize.Text = "Canvas size (x 16 pixels):";
			// 
			// trb_CanvasSize
			// 
			this.trb_CanvasSize.LargeChange = 2;
			this.trb_CanvasSize.Location = new System.Drawing.Point(4, 98);
			this.trb_CanvasSize.Maximum = 16;
			this.trb_CanvasSize.Minimum = 1;
			this.trb_CanvasSize.Name = "trb_CanvasSize";
			this.trb_CanvasSize.Size = new System.Drawing.Size(260, 45);
			this.trb_CanvasSize.TabIndex = 3;
			this.trb_CanvasSize.Value = 16;
			this.trb_CanvasSize.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// cob_SamplingFactor
			// 
			this.cob_SamplingFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_SamplingFactor.Items.AddRange(new object[] {
				"x4 Supersampling",
				"x2 Supersampling",
				"Normal Sampling",
				"x2 Subsampling",
				"x4 Subsampling"});
			this.cob_SamplingFactor.Location = new System.Drawing.Point(8, 156);
			this.cob_SamplingFactor.Name = "cob_SamplingFactor";
			this.cob_SamplingFactor.Size = new System.Drawing.Size(254, 21);
			this.cob_SamplingFactor.TabIndex = 4;
			this.tot_ToolTips.SetToolTip(this.cob_SamplingFactor, "Rendered pixels per image pixel");
			this.cob_SamplingFactor.SelectedIndex = 2;
			this.cob_SamplingFactor.SelectedIndexChanged += new System.EventHandler(this.perform_ActionComboBoxSelectedIndexChanged);
			// 
			// tabPage_Optimation
			// 
			this.tabPage_Optimation.Controls.Add(this.nud_GradientThreshold);
			this.tabPage_Optimation.Controls.Add(this.lab_GradientTreshold);
			this.tabPage_Optimation.Controls.Add(this.nud_OpacityThreshold);
			this.tabPage_Optimation.Controls.Add(this.lab_OpacityThreshold);
			this.tabPage_Optimation.Controls.Add(this.trb_SamplingDist);
			this.tabPage_Optimation.Controls.Add(this.tex_SamplingDist);
			this.tabPage_Optimation.Controls.Add(this.lab_SamplingDist);
			this.tabPage_Optimation.Name = "tabPage_Optimation";
			this.tabPage_Optimation.TabIndex = 6;
			this.tabPage_Optimation.Text = "Optim.";
			// 
			// lab_SamplingDist
			// 
			this.lab_SamplingDist.Location = new System.Drawing.Point(8, 10);
			this.lab_SamplingDist.Name = "lab_SamplingDist";
			this.lab_SamplingDist.Size = new System.Drawing.Size(194, 16);
			this.lab_SamplingDist.TabIndex = 0;
			this.lab_SamplingDist.Text = "Sampling distance (0 - 2):";
			// 
			// tex_SamplingDist
			// 
			this.tex_SamplingDist.Location = new System.Drawing.Point(206, 7);
			this.tex_SamplingDist.Name = "tex_SamplingDist";
			this.tex_SamplingDist.Size = new System.Drawing.Size(56, 20);
			this.tex_SamplingDist.TabIndex = 1;
			this.tex_SamplingDist.Text = "0.7";
			this.tot_ToolTips.SetToolTip(this.tex_SamplingDist, "Enter a value and press Enter");
			this.tex_SamplingDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.perform_ActionTextboxKeydown);
			// 
			// trb_SamplingDist
			// 
			this.trb_SamplingDist.LargeChange = 2;
			this.trb_SamplingDist.Location = new System.Drawing.Point(4, 30);
			this.trb_SamplingDist.Maximum = 20;
			this.trb_SamplingDist.Minimum = 1;
			this.trb_SamplingDist.Name = "trb_SamplingDist";
			this.trb_SamplingDist.Size = new System.Drawing.Size(260, 45);
			this.trb_SamplingDist.TabIndex = 2;
			this.trb_SamplingDist.Value = 7;
			this.trb_SamplingDist.Scroll += new System.EventHandler(this.perform_ActionTrackBarScroll);
			// 
			// lab_OpacityThreshold
			// 
			this.lab_OpacityThreshold.Location = new System.Drawing.Point(8, 86);
			this.lab_OpacityThreshold.Name = "lab_OpacityThreshold";
			this.lab_OpacityThreshold.Size = new System.Drawing.Size(194, 16);
			this.lab_OpacityThreshold.TabIndex = 3;
			this.lab_OpacityThreshold.Text = "Opacity threshold:";
			// 
			// nud_OpacityThreshold
			// 
			this.nud_OpacityThreshold.DecimalPlaces = 2;
			this.nud_OpacityThreshold.Increment = new System.Decimal(new int[] {5, 0, 0, 131072});
			this.nud_OpacityThreshold.Location = new System.Drawing.Point(206, 84);
			this.nud_OpacityThreshold.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_OpacityThreshold.Name = "nud_OpacityThreshold";
			this.nud_OpacityThreshold.Size = new System.Drawing.Size(56, 20);
			this.nud_OpacityThreshold.TabIndex = 4;
			this.nud_OpacityThreshold.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_OpacityThreshold.ValueChanged += new System.EventHandler(this.perform_ActionNudValueChanged);
			// 
			// lab_GradientTreshold
			// 
			this.lab_GradientTreshold.Location = new System.Drawing.Point(8, 112);
			this.lab_GradientTreshold.Name = "lab_GradientTreshold";
			this.lab_GradientTreshold.Size = new System.Drawing.Size(194, 16);
			this.lab_GradientTreshold.TabIndex = 5;
			this.lab_GradientTreshold.Text = "Gradient threshold:";
			// 
			// nud_GradientThreshold
			// 
			this.nud_GradientThreshold.DecimalPlaces = 2;
			this.nud_GradientThreshold.Increment = new System.Decimal(new int[] {1, 0, 0, 131072});
			this.nud_GradientThreshold.Location = new System.Drawing.Point(206, 110);
			this.nud_GradientThreshold.Maximum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nud_GradientThreshold.Name = "nud_GradientThreshold";
			this.nud_GradientThreshold.Size = new System.Drawing.Size(56, 20);
			this.nud_GradientThreshold.TabIndex = 6;
			this.nud_GradientThreshold.Value = new System.Decimal(new int[] {1, 0, 0, 131072});
			this.nud_GradientThreshold.ValueChanged += new System.EventHandler(this.perform_ActionNudValueChanged);
			// 
			// grb_IDVR
			// 
			this.grb_IDVR.Controls.Add(this.but_IDVRReset);
			this.grb_IDVR.Controls.Add(this.but_IDVRAssign);
			this.grb_IDVR.Controls.Add(this.nud_IDVRGScale);
			this.grb_IDVR.Controls.Add(this.lab_IDVRGScale);
			this.grb_IDVR.Controls.Add(this.nud_IDVRCountersinkSlope);
			this.grb_IDVR.Controls.Add(this.lab_IDVRCountersinkSlope);
			this.grb_IDVR.Controls.Add(this.cob_IDVRModulation);
			this.grb_IDVR.Controls.Add(this.lab_IDVRModulation);
			this.grb_IDVR.Controls.Add(this.cob_IDVRCompositing);
			this.grb_IDVR.Controls.Add(this.lab_IDVRCompositing);
			this.grb_IDVR.Controls.Add(this.nud_IDVRObjectImportance);
			this.grb_IDVR.Controls.Add(this.cob_IDVRObject);
			this.grb_IDVR.Controls.Add(this.lab_IDVRObject);
			this.grb_IDVR.Controls.Add(this.chb_IDVR);
			this.grb_IDVR.Location = new System.Drawing.Point(4, 450);
			this.grb_IDVR.Name = "grb_IDVR";
			this.grb_IDVR.Size = new System.Drawing.Size(290, 176);
			this.grb_IDVR.TabIndex = 2;
			this.grb_IDVR.TabStop = false;
			this.grb_IDVR.Text = "Importance-Driven Volume Rendering";
			// 
			// chb_IDVR
			// 
			this.chb_IDVR.Enabled = false;
			this.chb_IDVR.Location = new System.Drawing.Point(8, 18);
			this.chb_IDVR.Name = "chb_IDVR";
			this.chb_IDVR.Size = new System.Drawing.Size(240, 20);
			this.chb_IDVR.TabIndex = 0;
			this.chb_IDVR.Text = "Importance-driven rendering";
			this.chb_IDVR.CheckedChanged += new System.EventHandler(this.perform_ActionCheckBoxCheckedChanged);
			// 
			// lab_IDVRObject
			// 
			this.lab_IDVRObject.Enabled = false;
			this.lab_IDVRObject.Location = new System.Drawing.Point(8, 44);
			this.lab_IDVRObject.Name = "lab_IDVRObject";
			this.lab_IDVRObject.Size = new System.Drawing.Size(90, 16);
			this.lab_IDVRObject.TabIndex = 1;
			this.lab_IDVRObject.Text = "Importance of:";
			// 
			// cob_IDVRObject
			// 
			this.cob_IDVRObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_IDVRObject.Enabled = false;
			this.cob_IDVRObject.Location = new System.Drawing.Point(100, 41);
			this.cob_IDVRObject.Name = "cob_IDVRObject";
			this.cob_IDVRObject.Size = new System.Drawing.Size(120, 21);
			this.cob_IDVRObject.TabIndex = 2;
			this.cob_IDVRObject.SelectedIndexChanged += new System.EventHandler(this.perform_ActionComboBoxSelectedIndexChanged);
			// 
			// nud_IDVRObjectImportance
			// 
			this.nud_IDVRObjectImportance.Enabled = false;
			this.nud_IDVRObjectImportance.Location = new System.Drawing.Point(226, 41);
			this.nud_IDVRObjectImportance.Name = "nud_IDVRObjectImportance";
			this.nud_IDVRObjectImportance.Size = new System.Drawing.Size(56, 20);
			this.nud_IDVRObjectImportance.TabIndex = 3;
			this.tot_ToolTips.SetToolTip(this.nud_IDVRObjectImportance, "Importance of the chosen object");
			this.nud_IDVRObjectImportance.ValueChanged += new System.EventHandler(this.perform_ActionNudValueChanged);
			// 
			// lab_IDVRCompositing
			// 
			this.lab_IDVRCompositing.Enabled = false;
			this.lab_IDVRCompositing.Location = new System.Drawing.Point(8, 70);
			this.lab_IDVRCompositing.Name = "lab_IDVRCompositing";
			this.lab_IDVRCompositing.Size = new System.Drawing.Size(90, 16);
			this.lab_IDVRCompositing.TabIndex = 4;
			this.lab_IDVRCompositing.Text = "Compositing:";
			// 
			// cob_IDVRCompositing
			// 
			this.cob_IDVRCompositing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_IDVRCompositing.Enabled = false;
			this.cob_IDVRCompositing.Items.AddRange(new object[] {
				"Maximum Importance"});
			this.cob_IDVRCompositing.Location = new System.Drawing.Point(100, 67);
			this.cob_IDVRCompositing.Name = "cob_IDVRCompositing";
			this.cob_IDVRCompositing.Size = new System.Drawing.Size(182, 21);
			this.cob_IDVRCompositing.TabIndex = 5;
			this.cob_IDVRCompositing.SelectedIndex = 0;
			// 
			// lab_IDVRModulation
			// 
			this.lab_IDVRModulation.Enabled = false;
			this.lab_IDVRModulation.Location = new System.Drawing.Point(8, 96);
			this.lab_IDVRModulation.Name = "lab_IDVRModulation";
			this.lab_IDVRModulation.Size = new System.Drawing.Size(90, 16);
			this.lab_IDVRModulation.TabIndex = 6;
			this.lab_IDVRModulation.Text = "Modulation:";
			// 
			// cob_IDVRModulation
			// 
			this.cob_IDVRModulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cob_IDVRModulation.Enabled = false;
			this.cob_IDVRModulation.Items.AddRange(new object[] {
				"Color and Opacity"});
			this.cob_IDVRModulation.Location = new System.Drawing.Point(100, 93);
			this.cob_IDVRModulation.Name = "cob_IDVRModulation";
			this.cob_IDVRModulation.Size = new System.Drawing.Size(182, 21);
			this.cob_IDVRModulation.TabIndex = 7;
			this.cob_IDVRModulation.SelectedIndex = 0;
			// 
			// lab_IDVRCountersinkSlope
			// 
			this.lab_IDVRCountersinkSlope.Enabled = false;
			this.lab_IDVRCountersinkSlope.Location = new System.Drawing.Point(8, 122);
			this.lab_IDVRCountersinkSlope.Name = "lab_IDVRCountersinkSlope";
			this.lab_IDVRCountersinkSlope.Size = new System.Drawing.Size(90, 16);
			this.lab_IDVRCountersinkSlope.TabIndex = 8;
			this.lab_IDVRCountersinkSlope.Text = "Cone slope:";
			// 
			// nud_IDVRCountersinkSlope
			// 
			this.nud_IDVRCountersinkSlope.DecimalPlaces = 1;
			this.nud_IDVRCountersinkSlope.Enabled = false;
			this.nud_IDVRCountersinkSlope.Increment = new System.Decimal(new int[] {1, 0, 0, 65536});
			this.nud_IDVRCountersinkSlope.Location = new System.Drawing.Point(100, 119);
			this.nud_IDVRCountersinkSlope.Maximum = new System.Decimal(new int[] {10, 0, 0, 0});
			this.nud_IDVRCountersinkSlope.Name = "nud_IDVRCountersinkSlope";
			this.nud_IDVRCountersinkSlope.Size = new System.Drawing.Size(56, 20);
			this.nud_IDVRCountersinkSlope.TabIndex = 9;
			this.nud_IDVRCountersinkSlope.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// lab_IDVRGScale
			// 
			this.lab_IDVRGScale.Enabled = false;
			this.lab_IDVRGScale.Location = new System.Drawing.Point(164, 122);
			this.lab_IDVRGScale.Name = "lab_IDVRGScale";
			this.lab_IDVRGScale.Size = new System.Drawing.Size(58, 16);
			this.lab_IDVRGScale.TabIndex = 10;
			this.lab_IDVRGScale.Text = "G-scale:";
			// 
			// nud_IDVRGScale
			// 
			this.nud_IDVRGScale.DecimalPlaces = 1;
			this.nud_IDVRGScale.Enabled = false;
			this.nud_IDVRGScale.Increment = new System.Decimal(new int[] {1, 0, 0, 65536});
			this.nud_IDVRGScale.Location = new System.Drawing.Point(226, 119);
			this.nud_IDVRGScale.Maximum = new System.Decimal(new int[] {10, 0, 0, 0});
			this.nud_IDVRGScale.Name = "nud_IDVRGScale";
			this.nud_IDVRGScale.Size = new System.Drawing.Size(56, 20);
			this.nud_IDVRGScale.TabIndex = 11;
			this.tot_ToolTips.SetToolTip(this.nud_IDVRGScale, "Gradient scale factor");
			this.nud_IDVRGScale.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// but_IDVRAssign
			// 
			this.but_IDVRAssign.Enabled = false;
			this.but_IDVRAssign.Location = new System.Drawing.Point(126, 146);
			this.but_IDVRAssign.Name = "but_IDVRAssign";
			this.but_IDVRAssign.Size = new System.Drawing.Size(75, 23);
			this.but_IDVRAssign.TabIndex = 12;
			this.but_IDVRAssign.Text = "Assign";
			this.but_IDVRAssign.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_IDVRReset
			// 
			this.but_IDVRReset.Enabled = false;
			this.but_IDVRReset.Location = new System.Drawing.Point(207, 146);
			this.but_IDVRReset.Name = "but_IDVRReset";
			this.but_IDVRReset.Size = new System.Drawing.Size(75, 23);
			this.but_IDVRReset.TabIndex = 13;
			this.but_IDVRReset.Text = "Reset";
			this.but_IDVRReset.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.TabIndex = 0;
			// 
			// colDia_BackColor
			// 
			this.colDia_BackColor.Color = System.Drawing.Color.Black;
			// 
			// colDia_LightColor
			// 
			this.colDia_LightColor.Color = System.Drawing.Color.White;
			// 
			// colDia_MipColor
			// 
			this.colDia_MipColor.Color = System.Drawing.Color.White;
			// 
			// colDia_ContourColor
			// 
			this.colDia_ContourColor.Color = System.Drawing.Color.White;
			// 
			// colDia_ToneColorWarm
			// 
			this.colDia_ToneColorWarm.Color = System.Drawing.Color.Yellow;
			// 
			// colDia_ToneColorCold
			// 
			this.colDia_ToneColorCold.Color = System.Drawing.Color.Blue;
			// 
			// openDia_LoadDataFile
			// 
			this.openDia_LoadDataFile.DefaultExt = "dat";
			this.openDia_LoadDataFile.Filter = "Volume data (*.dat)|*.dat|All files (*.*)|*.*";
			this.openDia_LoadDataFile.Title = "Load Volume Data File";
			this.openDia_LoadDataFile.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionOpenDialogOK);
			// 
			// openDia_LoadMaskFile
			// 
			this.openDia_LoadMaskFile.DefaultExt = "mask";
			this.openDia_LoadMaskFile.Filter = "Mask data (*.mask)|*.mask|All files (*.*)|*.*";
			this.openDia_LoadMaskFile.Title = "Load Mask File";
			this.openDia_LoadMaskFile.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionOpenDialogOK);
			// 
			// openDia_LoadConfigFile
			// 
			this.openDia_LoadConfigFile.DefaultExt = "xml";
			this.openDia_LoadConfigFile.Filter = "Configuration (*.xml)|*.xml";
			this.openDia_LoadConfigFile.Title = "Load Configuration File";
			this.openDia_LoadConfigFile.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionOpenDialogOK);
			// 
			// openDia_LoadTransFunc
			// 
			this.openDia_LoadTransFunc.DefaultExt = "xml";
			this.openDia_LoadTransFunc.Filter = "Transfer function (*.xml)|*.xml";
			this.openDia_LoadTransFunc.Title = "Load Transfer Function";
			this.openDia_LoadTransFunc.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionOpenDialogOK);
			// 
			// saveDia_SaveConfigFile
			// 
			this.saveDia_SaveConfigFile.DefaultExt = "xml";
			this.saveDia_SaveConfigFile.Filter = "Configuration (*.xml)|*.xml";
			this.saveDia_SaveConfigFile.Title = "Save Configuration File";
			this.saveDia_SaveConfigFile.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionSaveDialogOK);
			// 
			// saveDia_SaveTransFunc
			// 
			this.saveDia_SaveTransFunc.DefaultExt = "xml";
			this.saveDia_SaveTransFunc.Filter = "Transfer function (*.xml)|*.xml";
			this.saveDia_SaveTransFunc.Title = "Save Transfer Function";
			this.saveDia_SaveTransFunc.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionSaveDialogOK);
			// 
			// saveDia_SaveRenderedPicture
			// 
			this.saveDia_SaveRenderedPicture.DefaultExt = "bmp";
			this.saveDia_SaveRenderedPicture.Filter = "Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";
			this.saveDia_SaveRenderedPicture.Title = "Save Rendered Picture";
			this.saveDia_SaveRenderedPicture.FileOk += new System.ComponentModel.CancelEventHandler(this.perform_ActionSaveDialogOK);
			// 
			// Neu
			// 
			this.IsMdiContainer = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1016, 734);
			this.Controls.Add(this.ctb_RenderControl);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.mam_MenueBar);
			this.Controls.Add(this.stb_StatusBar);
			this.MainMenuStrip = this.mam_MenueBar;
			this.Name = "Neu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IDVR - Interactive Direct Volume Rendering";
			((System.ComponentModel.ISupportInitialize)(this.sbp_Status)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_VolumeDimension)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_ViewDirection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_LightDirection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_RenderMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_Gradient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_RayDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_DenityMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_GradientMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp_VoxelIDMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Ambient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Diffuse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_Specular)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_SpExponent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_DepthK1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_DepthK2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_MipThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ContourThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourGradient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourExponent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ContourKTF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ToneThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneGradient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKW)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_ToneKTF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_ImageRes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_CanvasSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trb_SamplingDist)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_OpacityThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_GradientThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRObjectImportance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRCountersinkSlope)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_IDVRGScale)).EndInit();
			this.topSandBarDock.ResumeLayout(false);
			this.topSandBarDock.PerformLayout();
			this.mam_MenueBar.ResumeLayout(false);
			this.mam_MenueBar.PerformLayout();
			this.tob_FirstBar.ResumeLayout(false);
			this.tob_FirstBar.PerformLayout();
			this.tob_SecondBar.ResumeLayout(false);
			this.tob_SecondBar.PerformLayout();
			this.ctb_RenderControl.ResumeLayout(false);
			this.containerBarClientPanel1.ResumeLayout(false);
			this.grb_Rendering.ResumeLayout(false);
			this.grb_RenderControl.ResumeLayout(false);
			this.tab_RenderControl.ResumeLayout(false);
			this.tabPage_DVR.ResumeLayout(false);
			this.pan_Dvr.ResumeLayout(false);
			this.tabPage_MIP.ResumeLayout(false);
			this.tabPage_MIP.PerformLayout();
			this.tabPage_Contour.ResumeLayout(false);
			this.tabPage_Contour.PerformLayout();
			this.pan_Contour.ResumeLayout(false);
			this.tabPage_Tone.ResumeLayout(false);
			this.tabPage_Tone.PerformLayout();
			this.pan_Tone.ResumeLayout(false);
			this.tabPage_Basic.ResumeLayout(false);
			this.tabPage_Basic.PerformLayout();
			this.tabPage_Optimation.ResumeLayout(false);
			this.tabPage_Optimation.PerformLayout();
			this.grb_IDVR.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
