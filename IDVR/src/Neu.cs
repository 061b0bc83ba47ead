/*
 * Main window of a volume rendering viewer. Its constructor reads the configuration file before
 * any control exists and ends the process if that fails, then builds the form. Loading a dataset
 * sets up the DataLoader held in m_VolumeData with a file name, a progress window, the gradient
 * mode and two threads that switch the GUI status, then runs its readDataFile on a background
 * thread. Loading a mask checks the file size against the loaded volume, builds a software
 * renderer from the current shading inputs and hands both to an ObjectDescriptionInput window.
 * reinitialize_GUIComponents copies the DataLoader defaults back into the file dialogs and the
 * rendering inputs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Threading;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.VolumeRenderer.HWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels;
using IDVR.Tools;
using TD.SandBar;
using System.Runtime.InteropServices;

namespace IDVR
{
    /// <summary>
    /// This IDVR.Form represents the mainwindow of point of the IDVR-Application. It includes all functional elements of it.
    /// To use the program, this form has to be instantiated with the mainmethod of this class.
    /// </summary>
    public partial class Neu : System.Windows.Forms.Form
    {
        /// <summary>
        /// These attributes concerns the application control to decide which gradient Calculation Mode (central differences 
        /// or regression) should be used for the calculation of the gradients.
        /// </summary>
        private byte m_GradientEstimationMode;
        /// <summary>
        /// These attributes concerns the application control and decides which renderer (software or hardware renderer) should 
        /// be used by the volume rendering.
        /// </summary>
        private byte m_RenderType;
		/// <summary>
		/// Values for m_RenderType; only these two renderer kinds are named here.
		/// </summary>
		private const byte SOFTWARE = 0;
		/// <summary>
		/// With SOFTWARE at 0, a zero-initialised m_RenderType starts out as SOFTWARE until
		/// something else assigns it.
		/// </summary>
		private const byte HARDWARE = 1;
        /// <summary>
        /// These attributes concerns the application control and decides the state of the application concerning the inclusion 
        /// of data into the data structures. The applications status can have the following states:
        /// <ul>
        /// <li><b>NODATALOADED:</b> In this status no dataset is loaded into the datastructure.</li>
        /// <li><b>READY:</b> This status indicates that the datastructure is defined and that the visualization process can be started.</li>
        /// <li><b>RENDERING:</b> The actual status indicates that the visualization process is started and the application is busy.</li>
        /// </ul> 
        /// </summary>
        private byte m_SystemStatus;
		/// <summary>
		/// Values for m_SystemStatus; NODATALOADED is 0, so a newly created form reads as having no
		/// data until a status is assigned.
		/// </summary>
		private const byte NODATALOADED = 0;
		/// <summary>
		/// READY is the status the setGUIElementsToReadyStatus thread is named for; loadDatasetFile
		/// hands that thread to the DataLoader.
		/// </summary>
		private const byte READY = 1;
		/// <summary>
		/// RENDERING marks the busy state while a visualization runs.
		/// </summary>
		private const byte RENDERING = 2;
        /// <summary>
        /// These constants provide the RenderingMode, which is used regarding the rendering performance and image quality 
        /// by the renderer (supersampling, normalsampling or subsampling).
        /// </summary>
		private const byte SUPERSAMPLING4 = 0;
        /// <summary>
        /// The sampling constants count up from SUPERSAMPLING4 at 0 through NORMALSAMPLING at 2 to
        /// SUBSAMPLING4 at 4, so NORMALSAMPLING sits in the middle of the range.
        /// </summary>
        private const byte SUPERSAMPLING2 = 1;
        /// <summary>
        /// Middle value of the five sampling modes, between the two supersampling and the two
        /// subsampling levels.
        /// </summary>
        private const byte NORMALSAMPLING = 2;
        /// <summary>
        /// The trailing 2 and 4 in these names pair each subsampling mode with the supersampling
        /// mode of the same number.
        /// </summary>
        private const byte SUBSAMPLING2 = 3;
        /// <summary>
        /// Highest value of the sampling range; anything above 4 falls outside the named modes.
        /// </summary>
        private const byte SUBSAMPLING4 = 4;

        /// <summary>
        /// This attribute holds the "LightViewMode". The "LightViewMode" decides wheather the light direction should depend on the 
        /// actual camera view direction or not. If this attribute is set to 'true' the light is independendt from the camera view 
        /// direction if not the camera view direction and the light direction is harmonized.
        /// </summary>
        private byte m_LightViewMode;

        /// <summary>
        /// These attributes is used by the renderers to decide in which mode the currently available data should be interpolated.
        /// Different interpolation modes are required to interpolate the density, the gradient and the voxel-ID. The interpolation 
        /// modes can be set separately for each value.
        /// <para>The density as well as the voxel-ID are interpolated using the modes "NN" and "TRILINEAR"
        /// <ul>
        /// <li>"NN" = NEARESTNEIGHBOR</li>
        /// <li>"TRILINEAR" = TRILINEAR</li>
        /// </ul></para>
        /// And the Gradients can be interpolated by using the following modi.
        /// <para><ul>
        /// <li>"NN" = NEARESTNEIGHBOR</li>
        /// <li>"TRILINEAR" = TRILINEAR</li>
        /// </ul></para>
        /// </summary>
        private byte m_DensityInterpolationMode;
        /// <summary>
        /// Set independently of the density mode, so gradients can use one interpolation while
        /// densities use another.
        /// </summary>
        private byte m_GradientInterpolationMode;
        /// <summary>
        /// Third independent interpolation setting, used for voxel-ID lookups.
        /// </summary>
        private byte m_VoxelIDInterpolationMode;

        /// <summary>
        /// This attribute holds the used image plane.
        /// To correct the behaviour of the renderers using this image plane only 1/radicant(alpha) must be rendered as 
        /// alpha is the weight of the corresponding pixel values in []-parenthesis with alpha = (2*plane_distance)/stepwidth.
        /// <para>
        /// I will explain this mathematical shit:
        /// <dd>
        /// I0 = I * delta_x
        /// I1/2 = I * delta_x/2
        /// I1/4 = (I/2) * delta_x/2
        /// </dd>
        /// I0 = 2 * I1/4 
        /// <dd>
        /// I0 = I * alpha
        /// I2/4 = (I * alpha) / 2
        /// I2/2 = I2/4 * delta_x/2
        /// </dd>
        /// </para>
        /// </summary>
        private ImagePlane m_ImagePlane;

        /// <summary>
        /// This attributes holds the light source which is described through the properties position, ambient color, diffuse color
        /// and specular color. The ambient color is added onto all colors in the image, the diffuse color tintes the image based on
        /// light direction, and specular highlights will appear white.
        /// </summary>
        private Light m_Light;

        /// <summary>
        /// This attribute holds the transfer function used by the volume rendering processes.
        /// </summary>
        private Transferfunction m_TransFuncInput;

        /// <summary>
        /// This attribute hold the class which implements the IDVR.VolumeRenderer.IDataLoader interface to prove functions to load 
        /// the raw files and the informations needed to organize the data.
        /// </summary>
        private DataLoader m_VolumeData;

        /// <summary>
        /// This attributes hold the canvas where the rendered image will be visualized on it.
        /// </summary>
        private OpenGLCanvas m_Canvas;

        /// <summary>
        /// This attributes hold the preview window of the whole volume data which is used in the viewport.
        /// </summary>
        private OpenGLPreviewCanvas m_PreviewCanvas;

        /// <summary>
        /// This attribute holds the sampling distance step width to can be displayed in the graphic user interface.
        /// </summary>
        private float stepLength;

        /// <summary>
        /// Holds the cosine of a 2 degree angle, Math.Cos(PI * 2 / 180), which is about 0.99939; it
        /// is computed once when the class is first used.
        /// </summary>
        private static readonly double ROTATIONSTEP = Math.Cos(Math.PI * (2.0 / 180.0));

        /// <summary>
        /// These attribute hold the values to describe the default position of the canvas in x and y direction.
        /// </summary>
        private const short PREVIEWCANVAS_DEFAULTPOSX = 0;
        /// <summary>
        /// Together with PREVIEWCANVAS_DEFAULTPOSX this gives the default preview position (0, 0).
        /// </summary>
        private const short PREVIEWCANVAS_DEFAULTPOSY = 0;

        /// <summary>
        /// Describes the Thread which is controlling the volume rendering process.
        /// </summary>
        private static string RENDERINGTHREAD = "ProgramCtr";

        /// <summary>
        /// This attribute holds the title of the main form.
        /// </summary>
        private static string MAINTITLE = "IDVR - Interactive Direct Volume Rendering";


        /// <summary>
        /// The fields from here on are the form's SandBar toolbars and menus, status bar panels,
        /// dialogs and tab-page inputs; the methods below read shading values from them and write
        /// configured defaults into them.
        /// </summary>
        private SandBarManager sbM_GUIManager;
        private ToolBarContainer leftSandBarDock;
        private ToolBarContainer rightSandBarDock;
        private ToolBarContainer bottomSandBarDock;
        private ToolBarContainer topSandBarDock;
        private MenuBar mam_MenueBar;
        private MenuBarItem mItem_Help;
        private ButtonItem tbb_LoadData;
        private ButtonItem tbb_LoadMask;
        /// <summary>
        /// Image list holding the icons for the toolbar buttons.
        /// </summary>
        private ImageList iml_ToolBarIcons;
        private ComboBoxItem tbc_FilePath;
        private ButtonItem tbb_BackColor;
        private ComboBoxItem tbc_RenderLevel;
        private ButtonItem tbb_LightColor;
        private LabelItem tbl_LightCoords;
        private LabelItem tbl_Transformation;
        private ButtonItem tbb_TranslateLeft;
        private ButtonItem tbb_TranslateRight;
        private ButtonItem tbb_TranslateUp;
        private ButtonItem tbb_TranslateDown;
        private ButtonItem tbb_ZoomIn;
        private ButtonItem tbb_ZoomOut;
        /// <summary>
        /// The status bar panels declared further down (volume dimension, view and light direction,
        /// render mode, gradient, interpolation modes) belong to this bar.
        /// </summary>
        private StatusBar stb_StatusBar;
        private ContainerBar ctb_RenderControl;
        private ContainerBarClientPanel containerBarClientPanel1;
        private DropDownMenuItem mItem_Interpolation;
        private DropDownMenuItem mItem_Gradient;
        private MenuButtonItem subItem_Central;
        private MenuButtonItem subItem_Regression;
        /// <summary>
        /// Group box and button for starting the rendering; the depth cueing and lighting labels
        /// that follow describe the numeric inputs on the DVR tab.
        /// </summary>
        private GroupBox grb_Rendering;
        private Button but_Render;
        private NumericUpDown nud_DepthK2;
        private Label lab_DepthK2;
        private Label lab_DepthK1;
        private NumericUpDown nud_DepthK1;
        private Label lab_Specular;
        private Label lab_Diffuse;
        private Label lab_Ambient;
        private Label lab_SpExponent;
        private Label lab_DepthCueing;
        private DropDownMenuItem mItem_RendererType;
        private MenuButtonItem subItem_Software;
        private StatusBarPanel sbp_VolumeDimension;
        private StatusBarPanel sbp_ViewDirection;
        private StatusBarPanel sbp_LightDirection;
        private StatusBarPanel sbp_RenderMode;
        private StatusBarPanel sbp_Gradient;
        private LabelItem tbl_BackColor;
        private LabelItem tbl_LightColor;
        private TD.SandBar.ToolBar tob_FirstBar;
        private TD.SandBar.ToolBar tob_SecondBar;
        /// <summary>
        /// Controls for the two-level rendering setup: object selection, the two-level check box
        /// and the transfer function preview panels.
        /// </summary>
        private ComboBox cob_TransObj;
        private CheckBox chb_TwoLevelVR;
        private Label lab_TransObj;
        private Panel pan_TFPreview;
        private Label lab_DVRTitle;
        /// <summary>
        /// Tab control grouping the DVR, MIP, contour and tone rendering pages.
        /// </summary>
        private TabControl tab_RenderControl;
        private Button but_MipAssign;
        private Button but_MipReset;
        private TabPage tabPage_DVR;
        private TabPage tabPage_MIP;
        private TabPage tabPage_Contour;
        private GroupBox grb_RenderControl;
        private MenuButtonItem subItem_Hardware;
        private MenuBarItem mItem_File;
        /// <summary>
        /// Each rendering colour has its own ColorDialog, so every dialog keeps the last colour
        /// chosen for its own setting.
        /// </summary>
        private ColorDialog colDia_BackColor;
        private ColorDialog colDia_LightColor;
        private MenuButtonItem subItem_About;
        private MenuButtonItem subItem_LoadTransFunc;
        private MenuButtonItem subItem_SaveTransFunc;
        private MenuBarItem mItem_Settings;
        private MenuButtonItem subItem_LightColor;
        private MenuButtonItem subItem_BackColor;
        private ComboBoxItem tbc_ViewDirection;

        /// <summary>
        /// Contour tab inputs; reinitialize_GUIComponents keeps the threshold text box in step with
        /// the track bar, whose integer value is 100 times the threshold.
        /// </summary>
        private Button but_ContourAssign;
        private Button but_ContourReset;
        private TextBox tex_ContourThreshold;
        private Label lab_ContourThreshold;
        private TrackBar trb_ContourThreshold;
        private Label lab_ContourGradient;
        private Label lab_ContourExponent;
        private NumericUpDown nud_ContourExponent;
        private NumericUpDown nud_ContourGradient;
        /// <summary>
        /// The MIP and contour colour labels double as swatches: their BackColor is set from the
        /// matching ColorDialog.
        /// </summary>
        private Button but_MipColor;
        private Label lab_MipColor;
        private Label lab_ContourColor;
        private Button but_ContourColor;
        private ColorDialog colDia_MipColor;
        private ColorDialog colDia_ContourColor;
        
        /// <summary>
        /// Tone shading tab page and the general status panel of the status bar.
        /// </summary>
        private TabPage tabPage_Tone;
        private StatusBarPanel sbp_Status;

        /// <summary>
        /// Tone shading inputs: warm and cold colours with their weights, a gradient magnitude
        /// threshold, a threshold track bar scaled by 100 like the contour one, and a transfer
        /// function weight.
        /// </summary>
        private Label lab_ToneColWarm;
        private Button but_ToneColWarm;
        private Label lab_ToneGradient;
        private NumericUpDown nud_ToneGradient;
        private TextBox tex_ToneThreshold;
        private Label lab_ToneThreshold;
        private TrackBar trb_ToneThreshold;
        private Button but_ToneReset;
        private NumericUpDown nud_ToneKW;
        private NumericUpDown nud_ToneKC;
        private ColorDialog colDia_ToneColorWarm;
        private ColorDialog colDia_ToneColorCold;
        private Button but_ToneAssign;
        private Button but_ToneColCold;
        private Label lab_ToneKC;
        private Label lab_ToneKW;
        private Label lab_ToneColCold;
        /// <summary>
        /// DVR tab inputs; the ambient, diffuse, specular, exponent and depth cueing values are
        /// read when the mask renderer is built in loadMaskDataFile.
        /// </summary>
        private Button but_DVRAssign;
        private Panel pan_Dvr;
        private NumericUpDown nud_Ambient;
        private NumericUpDown nud_Diffuse;
        private NumericUpDown nud_Specular;
        private NumericUpDown nud_SpExponent;
        private Button but_DVRReset;
        private Panel pan_Tone;
        /// <summary>
        /// The radio buttons on the tone and contour panels choose the mode combined with the
        /// effect; reinitialize_GUIComponents checks the LMip option by default.
        /// </summary>
        private RadioButton rab_ToneLMip;
        private RadioButton rab_ToneDvr;
        private Button but_ToneTransferFunc;

        private NumericUpDown nud_ToneKTF;
        private Label lab_ToneKTF;

        private Panel pan_Contour;
        private RadioButton rab_ContourLMip;

        private Label lab_ContourKTF;
        private NumericUpDown nud_ContourKTF;
        private Button but_ContourTransferFunc;
        private RadioButton rab_ContourDvr;
        /// <summary>
        /// Basic tab: image resolution and canvas size track bars.
        /// </summary>
        private TabPage tabPage_Basic;
        private Label lab_ImageRes;
        private TrackBar trb_ImageRes;
        private TrackBar trb_CanvasSize;
        private Label lab_CanvasSize;
        /// <summary>
        /// Optimisation tab: sampling distance as a track bar plus text, and the opacity and
        /// gradient thresholds.
        /// </summary>
        private TabPage tabPage_Optimation;
        private Label lab_SamplingDist;
        private TrackBar trb_SamplingDist;
        private Label lab_OpacityThreshold;
        private NumericUpDown nud_OpacityThreshold;
        private Label lab_GradientTreshold;
        private NumericUpDown nud_GradientThreshold;
        private TextBox tex_SamplingDist;
        private System.Windows.Forms.TabControl tabControl1;
        private StatusBarPanel sbp_RayDistance;
        /// <summary>
        /// File dialogs for data, config, transfer function and mask files;
        /// reinitialize_GUIComponents points their InitialDirectory at the configured folders.
        /// </summary>
        private OpenFileDialog openDia_LoadDataFile;
        private OpenFileDialog openDia_LoadConfigFile;
        private OpenFileDialog openDia_LoadTransFunc;
        private MenuButtonItem subItem_LoadDataFile;
        private MenuButtonItem subItem_LoadMaskFile;
        private MenuButtonItem subItem_SaveConfigFile;
        private SaveFileDialog saveDia_SaveConfigFile;
        private SaveFileDialog saveDia_SaveTransFunc;
        private MenuButtonItem subItem_LoadConfigFile;
        private OpenFileDialog openDia_LoadMaskFile;
        private ToolTip tot_ToolTips;
        private ComboBox cob_SamplingFactor;
        private MenuButtonItem subItem_PreviewWindow;
        /// <summary>
        /// MIP classification choice between a linear mapping and the transfer function; the linear
        /// option is the default set on reinitialisation.
        /// </summary>
        private RadioButton rab_MipLinClassification;
        private RadioButton rab_MipTFClassification;
        private Label lab_MipNote;
        private Button but_MipTransferFunc;
        private SaveFileDialog saveDia_SaveRenderedPicture;
        private MenuButtonItem subItem_SaveRenderedPicture;
        private Panel pan_TFPreviewColor; 
        /// <summary>
        /// Controls for the per-object settings: object choice, compositing and modulation modes,
        /// importance, countersink slope and gradient scale.
        /// </summary>
        private GroupBox grb_IDVR;
        private Label lab_IDVRObject;
        private ComboBox cob_IDVRObject;
        private CheckBox chb_IDVR;
        private Button but_IDVRReset;
        private Label lab_IDVRCompositing;
        private Label lab_IDVRModulation;
        private ComboBox cob_IDVRCompositing;
        private ComboBox cob_IDVRModulation;
        private NumericUpDown nud_IDVRObjectImportance;
        private Button but_IDVRAssign;
        /// <summary>
        /// Toolbar items that rotate the viewpoint or the light clockwise and counter-clockwise
        /// about a chosen axis.
        /// </summary>
        private ComboBoxItem tbc_VPRotationAxis;
        private ButtonItem tbb_VPCWRotation;
        private ButtonItem tbb_VPCCWRotation;
        private ComboBoxItem comboBoxItem1;
        private ComboBoxItem tbc_LightRotationAxis;
        private ButtonItem tbb_LightCWRotation;
        private ButtonItem tbb_LightCCWRotation;
        private DropDownMenuItem tbMenueItem_CanvasControl;
        private MenuButtonItem tbSubItem_ClearCanvas;
        private MenuButtonItem tbSubItem_ResetLight;
        private System.Windows.Forms.Button but_LoadMaskFile;
        private System.Windows.Forms.Button but_DeleteVolumeObject;
        private DropDownMenuItem tbMenuItem_Rendering;
        private MenuButtonItem tbSubItem_StartRendering;
        private MenuButtonItem tbSubItem_StopRendering;
        private System.Windows.Forms.TextBox tex_MipThreshold;
        private System.Windows.Forms.Label lab_MipThreshold;
        private System.Windows.Forms.TrackBar trb_MipThreshold;
        private MenuButtonItem subItem_PreviewCanvasDefaultPosition;
        private Label lab_IDVRCountersinkSlope;
        private NumericUpDown nud_IDVRCountersinkSlope;
        /// <summary>
        /// Interpolation menu entries per value (density, gradient, voxel ID) with nearest
        /// neighbour and trilinear variants, plus entries that set all of them at once.
        /// </summary>
        private MenuButtonItem subItem_Density;
        private MenuButtonItem subItem_Gradient;
        private MenuButtonItem subItem_VoxelID;
        private MenuButtonItem subItem_DensityNN;
        private MenuButtonItem subItem_DensityTL;
        private MenuButtonItem subItem_AllNN;
        private MenuButtonItem subItem_AllTL;
        private MenuButtonItem subItem_GradientNN;
        private MenuButtonItem subItem_GradientTL;
        private MenuButtonItem subItem_VoxelIDNN;
        private MenuButtonItem subItem_VoxelIDTL;
        /// <summary>
        /// Status bar panels that show the three interpolation modes.
        /// </summary>
        private StatusBarPanel sbp_DenityMode;
        private StatusBarPanel sbp_GradientMode;
        private StatusBarPanel sbp_VoxelIDMode;
        private MenuButtonItem subItem_EditTransferFunction;
        private MenuBarItem mItem_Tools;
        private MenuButtonItem subItem_SliceViewer;
        private DropDownMenuItem tbMenuItem_Tools;
        private MenuButtonItem tbSubItem_PreviewWindow;
        private MenuButtonItem tbSubItem_SliceViewer;
        private MenuButtonItem tbSubItem_EditTransferfunction;
        private MenuButtonItem tbSubItem_ResetVD;
        private MenuButtonItem tbSubItem_ResetLigthAndView;
        /// <summary>
        /// Light menu entries; the view mode items pick between absolute and relative light
        /// direction as described for m_LightViewMode.
        /// </summary>
        private MenuButtonItem subItem_LightProps;
        private MenuButtonItem subItem_LightViewMode;
        private MenuButtonItem subItem_LightViewModeABS;
        private MenuButtonItem subItem_LightViewModeREL;
        private Label lab_IDVRGScale;
        private NumericUpDown nud_IDVRGScale;
        private MenuButtonItem tbSubItem_AnimationEditor;
        private MenuButtonItem subItem_AnimationEditor;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of the IDVR.Form. Creates a new IDVR.Form object.
        /// </summary>
        public Neu ()
        {
            // Keeps the caught exception so that its message can be shown before the process ends.
            Exception l_Exception = null;

            /*Read the whole configuration at the first and exit if something is wrong with it.*/
            IDVR.Tools.XMLParser myConfigParser = null;
            // The configuration is read before InitializeComponent runs, so a bad config file ends
            // the program before any control is created.
            try
            {
                // DataLoader.configFileName is a static member, so the config path is fixed before
                // any form instance exists.
                myConfigParser = new IDVR.Tools.XMLParser(DataLoader.configFileName);
                myConfigParser.load_ConfigFile();
            }
                    
            catch (Exception l_configFileProcessingException)
            {
                // Any exception type from construction or loading ends up here, not only parse
                // errors.
                l_Exception = l_configFileProcessingException;

                // The message box takes this form as owner even though its controls have not been
                // built yet.
                MessageBox.Show(this, l_Exception.Message, "Error by reading the Config-File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Environment.Exit ends the whole process with exit code 1, so the constructor
                // never returns and neither of the calls below runs after a config error.
                Environment.Exit(1); 
            }

            // Controls are created first and initialize_Elements runs only afterwards, on the
            // fully built form.
            InitializeComponent();
            initialize_Elements();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call; when called with
            // disposing false only the base class cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always reached, so the base Form releases its own resources in both cases.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method calls the internal functionality to import the selected dataset into the data structures.
        /// </summary>
        /// <param name="n_FileName">The name of the datafile which contains the voxel values to be assigned in the data structure.</param>
        private void loadDatasetFile (string n_FileName)
        {
            // Progress window shown while the loader thread runs; it is passed to the DataLoader
            // rather than updated here.
            IDVR.ProgressWin myProgress = null;
            Exception l_Exception = null;

            /*Process control*/
            Thread l_ThreadGUISetReady = null;
            // Neither status thread is started in this method; both are handed to m_VolumeData
            // through setGUIHandler1 and setGUIHandler2.
            Thread l_ThreadGUISetNoDataLoaded = null;
            Thread l_ThreadLoadData = null;

            l_ThreadGUISetNoDataLoaded = null;
            l_ThreadLoadData = null;
            l_Exception = null;

            try
            {
                // The progress window becomes an MDI child of this form.
                myProgress = new IDVR.ProgressWin("Loading Process Control", "The data is being loaded into the datastructure now.");
                myProgress.MdiParent = this;

                // Background threads do not keep the process alive, so an unfinished status switch
                // is dropped when the application exits.
                l_ThreadGUISetReady = new Thread(new ThreadStart (this.setGUIElementsToReadyStatus));
                l_ThreadGUISetReady.IsBackground = true;
                l_ThreadGUISetNoDataLoaded = new Thread(new ThreadStart (this.setGUIElementsToNoDataLoadedStatus));
                l_ThreadGUISetNoDataLoaded.IsBackground = true;
                // Every setting on m_VolumeData is made before the loader thread starts, so
                // readDataFile begins with this file name, progress window, handlers and gradient
                // mode already set.
                m_VolumeData.FileName = n_FileName;
                m_VolumeData.setProgressbarHandler(myProgress);
                m_VolumeData.setGUIHandler1(l_ThreadGUISetReady);
                m_VolumeData.setGUIHandler2(l_ThreadGUISetNoDataLoaded);
                // The gradient estimation choice made in the form is copied onto the loader for
                // this load.
                m_VolumeData.GradientEstimationMode = this.m_GradientEstimationMode;

                // The wait cursor is not reset in this method. The progress window is placed with
                // its right edge on the form's horizontal centre and its middle at a quarter of
                // the height: for a 1000x800 form and a 300x100 window the location is (500 - 300,
                // 200 - 50) = (200, 150).
                this.Cursor = Cursors.WaitCursor;
                ((Control)myProgress).Location = new Point((this.Size.Width/2)-myProgress.Size.Width, (this.Size.Height/4)-(myProgress.Size.Height/2));
                ((Control)myProgress).Show();

                // readDataFile runs on its own thread, so this method returns at once and the form
                // stays responsive while the data loads.
                l_ThreadLoadData = new Thread(new ThreadStart(m_VolumeData.readDataFile));
                l_ThreadLoadData.IsBackground = true;
                // Only this thread is started here; it uses the m_VolumeData instance shared with
                // the rest of the form.
                l_ThreadLoadData.Start();
            }
            catch (Exception e)
            {
                // Failures while setting up the load are rethrown as a plain Exception with the
                // same message and the original as inner exception; errors inside the started
                // thread are not caught here.
                l_Exception = e;
                throw new Exception (l_Exception.Message, l_Exception);
            }
        }

        /// <summary>
        /// This function loads data mask files.
        /// </summary>
        private void loadMaskDataFile(string n_MaskFileName)
        {
            // The progress window and ready thread are passed on to ObjectDescriptionInput, not
            // used directly in this method.
            IDVR.ProgressWin n_ProgressWindow = null;
            FileInfo n_MaskFile = null;
            Exception l_Exception = null;
            IDVR.ObjectDescriptionInput n_ObjectDescription;
            Thread n_ThreadGUISetReady;
            Transferfunction n_MaskTransferfunction = null;
            IDVR.VolumeRenderer.SWVolumeRenderer.RendererSW n_MaskRenderer = null;

            n_ProgressWindow = null;
            n_ThreadGUISetReady = null;
            n_ObjectDescription = null;
            l_Exception = null;

            // The size check reads m_VolumeData.m_Dataset, so a base dataset has to be loaded
            // before a mask can be accepted.
            try
            {
                /*This code prevents over loading mask files whicha re not exactly equal to the base dataset*/ 
                n_MaskFile = new FileInfo(this.openDia_LoadMaskFile.FileName);
                    
                // A mask holds one bit per voxel packed into bytes, rounded up to whole bytes. For
                // 256x256x113 voxels that is 7,405,568 bits, exactly 925,696 bytes; for 5x5x5
                // voxels it is 125 / 8 = 15.625, rounded up to 16 bytes. Any other file length is
                // rejected.
                if(n_MaskFile.Length != Convert.ToInt64(Math.Ceiling((m_VolumeData.m_Dataset.VolumeDimension[0] * m_VolumeData.m_Dataset.VolumeDimension[1] * m_VolumeData.m_Dataset.VolumeDimension[2])/8.0)))        
                {
                    // A size mismatch only shows this error; the method returns before
                    // m_VolumeData.FileName changes, so the loader keeps the base dataset's file
                    // name.
                    MessageBox.Show(
                        this, 
                        "The choosen file' size is appearenty not equal to the base volume dataset. Please check whether a correct mask file is chosen.", 
                        "Error by reading the .MASK-File", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error    
                        );

                    n_MaskFile = null;
                    return;
                }
                // The size is only needed for the check, so the FileInfo reference is dropped at
                // once.
                n_MaskFile = null;
                /*END - Control code*/

                /*define classification model, shading model and renderer for mask/annotation data*/
                n_MaskTransferfunction = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                // The mask renderer uses a general transfer function over DataLoader.DensityScope
                // for both classification and Phong shading, and takes ambient, diffuse, specular,
                // exponent and the two depth cueing factors from the DVR tab as they are now;
                // later edits on that tab do not reach this renderer.
                n_MaskRenderer = new RendererSW(RendererSW.TF_PHONG_DVR, 
                                                new TFClassificationModelSW(n_MaskTransferfunction),
                                                new PhongShadingModelSW(Convert.ToDouble(nud_Ambient.Value), 
                                                                        Convert.ToDouble(nud_Diffuse.Value), 
                                                                        Convert.ToDouble(nud_Specular.Value), 
                                                                        Convert.ToDouble(nud_SpExponent.Value),
                                                                        Convert.ToDouble(nud_DepthK1.Value),
                                                                        Convert.ToDouble(nud_DepthK2.Value),
                                                                        n_MaskTransferfunction
                                                                       ), 
                                                new DvrCompositingModelSW()
                                               );                   
                /*END - classification*/


                /*load mask-dataset,m_Renderer und specify datastrusture mit transferfunction*/
                m_VolumeData.FileName = this.openDia_LoadMaskFile.FileName;

                /*give feed back and wait cursor*/
                this.Cursor = Cursors.WaitCursor;
                // Unlike loadDatasetFile, this method does not show the progress window; it is
                // passed to the object description window through setProgressBarDisplay.
                n_ProgressWindow = new IDVR.ProgressWin("Loading Process Control", "The mask data is being loaded into the datastructure now");
                n_ProgressWindow.MdiParent = this;
                ((Control)n_ProgressWindow).Location = new Point((this.Size.Width/2)-n_ProgressWindow.Size.Width, (this.Size.Height/4)-(n_ProgressWindow.Size.Height/2));
                // This thread switches the GUI to the two-level rendering status; it is not
                // started here but given to ObjectDescriptionInput along with the loader, the mask
                // renderer and this form.
                n_ThreadGUISetReady = new Thread(new ThreadStart (this.setGUIElementsToTwoLevelRenderingStatus));
                n_ThreadGUISetReady.IsBackground = true;
                // No loading thread is started in this method; ObjectDescriptionInput receives
                // everything the mask load needs and is shown next.
                n_ObjectDescription = new IDVR.ObjectDescriptionInput(m_VolumeData, n_ThreadGUISetReady, n_MaskRenderer, this);
                n_ObjectDescription.setProgressBarDisplay(n_ProgressWindow);
                ((Control)n_ObjectDescription).Show();
                /*ENDE - load dataset, specify datastructures with transferfunction*/
            }

            catch(Exception e)
            {
                // Errors are rethrown as a plain Exception carrying the original message and the
                // original as inner exception.
                l_Exception = e;
                throw new Exception (l_Exception.Message, l_Exception);
            }
        }

        /// <summary>
        /// Reinitializes the GUI Components with the default values.
        /// </summary>
        private void reinitialize_GUIComponents()
        {
            /*locations for files*/
            openDia_LoadDataFile.InitialDirectory = IDVR.Volume.DataLoader.Default_DataFileDirectory;
            // Loading and saving transfer functions share one default folder, as do loading and
            // saving config files.
            openDia_LoadMaskFile.InitialDirectory = IDVR.Volume.DataLoader.Default_MaskFileDirectory;
            openDia_LoadTransFunc.InitialDirectory = IDVR.Volume.DataLoader.Default_TransFuncFileDirectory;
            openDia_LoadConfigFile.InitialDirectory = IDVR.Volume.DataLoader.Default_ConfigFileDirectory;
            saveDia_SaveTransFunc.InitialDirectory = IDVR.Volume.DataLoader.Default_TransFuncFileDirectory;
            saveDia_SaveConfigFile.InitialDirectory = IDVR.Volume.DataLoader.Default_ConfigFileDirectory;

            /*simple rendering values*/
            this.nud_Ambient.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_Ambient);
            // NumericUpDown rejects values outside its Minimum and Maximum with an
            // ArgumentOutOfRangeException, so each configured default must lie within its
            // control's range.
            this.nud_Diffuse.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_Diffuse);
            this.nud_Specular.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_Specular);
            this.nud_SpExponent.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_SpExponent);
            this.nud_DepthK1.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_K1DepthCueing);
            this.nud_DepthK2.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_K2DepthCueing);
            // The track bar value is default times Maximum times 0.5, converted with banker's
            // rounding. With Maximum 20 and default 1.0 it becomes 10; with default 0.25 it is
            // 2.5, which rounds to 2.
            this.trb_SamplingDist.Value = Convert.ToInt32(IDVR.Volume.DataLoader.Default_SamplingDistance * this.trb_SamplingDist.Maximum * 0.5);
            this.nud_GradientThreshold.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_GradientThreshold);
            this.nud_OpacityThreshold.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_OpacityThreshold);
            // The text comes from the track bar position divided by 10, not from the configured
            // default. With Maximum 20 and value 10 it shows "1"; with value 2 it shows "0.2", the
            // rounded value rather than 0.25.
            this.tex_SamplingDist.Text = ((float)this.trb_SamplingDist.Value / 10.0f).ToString();

            /*mip rendering values*/
            this.trb_MipThreshold.Value = IDVR.Volume.DataLoader.Default_MipThreshold;
            // The text box mirrors the integer track bar value set from the MIP default.
            this.tex_MipThreshold.Text = this.trb_MipThreshold.Value.ToString();
            // The dialog keeps the default colour as its starting choice, and the label shows it
            // as a swatch.
            this.colDia_MipColor.Color = IDVR.Volume.DataLoader.Default_MipColor;
            this.lab_MipColor.BackColor = this.colDia_MipColor.Color;
            // Checking the linear option makes it the MIP default; radio buttons in the same
            // container uncheck one another.
            this.rab_MipLinClassification.Checked = true;

            /*contour rendering values*/
            this.trb_ContourThreshold.Value = Convert.ToInt32(Math.Round(IDVR.Volume.DataLoader.Default_ContourThreshold * 100.0f));
            // The text is built back from the track bar, so it shows the rounded threshold: a
            // default of 0.357 becomes 36 and then "0.36".
            this.tex_ContourThreshold.Text = Convert.ToString(this.trb_ContourThreshold.Value / 100.0f);
            this.colDia_ContourColor.Color = IDVR.Volume.DataLoader.Default_ContourColor;
            this.lab_ContourColor.BackColor = this.colDia_ContourColor.Color;
            // Gradient threshold, exponent and transfer function weight for contours come straight
            // from the DataLoader defaults.
            this.nud_ContourGradient.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ContourGradientThreshold);
            this.nud_ContourExponent.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ContourExponent);
            this.nud_ContourKTF.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ContourKTF);
            // LMip is the contour mode selected after reinitialisation.
            this.rab_ContourLMip.Checked = true;

            /*tone rendering values*/
            this.trb_ToneThreshold.Value = Convert.ToInt32(Math.Round(IDVR.Volume.DataLoader.Default_ToneThreshold * 100.0f));
            // The text is derived from the rounded track bar value, so both controls show the same
            // number.
            this.tex_ToneThreshold.Text = Convert.ToString(this.trb_ToneThreshold.Value / 100.0f);
            // Warm and cold colours each have their own dialog and swatch label.
            this.colDia_ToneColorWarm.Color = IDVR.Volume.DataLoader.Default_ToneWarmColor;
            this.colDia_ToneColorCold.Color = IDVR.Volume.DataLoader.Default_ToneColdColor;
            this.lab_ToneColWarm.BackColor = this.colDia_ToneColorWarm.Color;
            this.lab_ToneColCold.BackColor = this.colDia_ToneColorCold.Color;
            // Gradient magnitude threshold and the warm, cold and transfer function weights come
            // from the DataLoader defaults.
            this.nud_ToneGradient.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ToneMagnitudeThreshold);
            this.nud_ToneKW.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ToneKWarm);
            this.nud_ToneKC.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ToneKCold);
            this.nud_ToneKTF.Value = Convert.ToDecimal(IDVR.Volume.DataLoader.Default_ToneKTF);
            // LMip is the tone mode selected after reinitialisation, matching the contour tab.
            this.rab_ToneLMip.Checked = true;
        }
    }
}
