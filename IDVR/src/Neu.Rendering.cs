using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;

namespace IDVR
{
    public partial class Neu : System.Windows.Forms.Form
    {
        /// <summary>
        /// The thread and the progress window of the last started render, which the stop button ends.
        /// </summary>
        private Thread m_RenderingThread;
        private IDVR.ProgressWin m_RenderingProgressWin;

        /// <summary>
        /// Creates what the handlers need before any of them runs: the canvas that shows the renders as
        /// MDI child, the preview canvas, the configured defaults in the controls and the no-data status.
        /// </summary>
        private void initialize_Elements()
        {
            int l_CanvasLength = trb_CanvasSize.Value * trb_CanvasSize.Maximum;

            m_Canvas = new OpenGLCanvas(0, 0, l_CanvasLength, l_CanvasLength, l_CanvasLength, l_CanvasLength, colDia_BackColor.Color);
            m_Canvas.MdiParent = this;
            m_Canvas.Dock = DockStyle.Fill;
            m_Canvas.Show();

            m_PreviewCanvas = new OpenGLPreviewCanvas(PREVIEWCANVAS_DEFAULTPOSX, PREVIEWCANVAS_DEFAULTPOSY, colDia_BackColor.Color,
                                                      Convert.ToSingle(nud_OpacityThreshold.Value), Convert.ToSingle(nud_GradientThreshold.Value), this);
            m_PreviewCanvas.setControlSubItem(subItem_PreviewWindow);
            m_PreviewCanvas.setControlTbSubItem(tbSubItem_PreviewWindow);

            reinitialize_GUIComponents();
            //the modes that the menu ticks and the status bar show from the start
            m_DensityInterpolationMode = InterpolationSW.BY_TRILINIEAR;
            m_GradientInterpolationMode = InterpolationSW.BY_TRILINIEAR;
            m_VoxelIDInterpolationMode = InterpolationSW.BY_NEARESTNEIGHBOUR;
            stepLength = (float)trb_SamplingDist.Value / 10.0f; //the sampling distance step width as tex_SamplingDist shows it
            setGUIElementsToNoDataLoadedStatus();
            setCanvasImageElements();
        }

        /// <summary>
        /// Gives the image plane the resolution of trb_ImageRes and the canvas the size of trb_CanvasSize.
        /// </summary>
        private void setCanvasImageElements()
        {
            int l_CanvasLength = trb_CanvasSize.Value * trb_CanvasSize.Maximum;

            m_ImagePlane.Resolution = trb_ImageRes.Value * trb_ImageRes.Maximum;
            //the canvas redraws the proxy and the light at the new size
            m_Canvas[l_CanvasLength] = l_CanvasLength;
        }

        /// <summary>
        /// The software ray caster for the loaded dataset, set up as the controls stand: a transformed copy of the
        /// image plane at the chosen resolution, the background colour, interpolation and gradient modes, sampling
        /// distance, two-level and importance flags and thresholds.
        /// </summary>
        private RenderMachineSW createRenderMachine(IOpenGLCanvas n_Canvas)
        {
            m_ImagePlane.Resolution = trb_ImageRes.Value * trb_ImageRes.Maximum;
            ImagePlane l_ImagePlane = new ImagePlane(m_ImagePlane);
            l_ImagePlane.transformImagePlane();

            RenderMachineSW l_RenderMachine = new RenderMachineSW(m_VolumeData.m_Dataset, l_ImagePlane, colDia_BackColor.Color, n_Canvas);
            l_RenderMachine.DensityInterpolationMode = (SByte)m_DensityInterpolationMode;
            l_RenderMachine.GradientEstimationMode = (SByte)m_GradientEstimationMode;
            l_RenderMachine.GradientInterpolationMode = (SByte)m_GradientInterpolationMode;
            l_RenderMachine.VoxelIDInterpolationMode = (SByte)m_VoxelIDInterpolationMode;
            l_RenderMachine.SampingDistance = trb_SamplingDist.Value / (trb_SamplingDist.Maximum / 2d);
            l_RenderMachine.TwoLevelRendering = chb_TwoLevelVR.Checked;
            l_RenderMachine.ImportanceDrivenRendering = chb_IDVR.Checked;
            l_RenderMachine.OpacityThreshold = Convert.ToDouble(nud_OpacityThreshold.Value);
            l_RenderMachine.GradientThreshold = Convert.ToDouble(nud_GradientThreshold.Value);
            return l_RenderMachine;
        }

        /// <summary>
        /// Renders the loaded dataset with the software ray caster on its own thread.
        /// </summary>
        private void startRenderingProcess()
        {
            IDVR.ProgressWin l_ProgressWin = null;
            Thread l_ThreadGUISetRendered = null;
            Thread l_ThreadRendering = null;
            RenderMachineSW l_RenderMachine = null;

            l_RenderMachine = createRenderMachine(m_Canvas);
            l_RenderMachine.setShaderViewLight(m_Light);

            l_ProgressWin = new IDVR.ProgressWin("Rendering Process Control", "The volume is being rendered now.");
            l_ProgressWin.MdiParent = this;
            ((Control)l_ProgressWin).Location = new Point((this.Size.Width / 2) - l_ProgressWin.Size.Width, (this.Size.Height / 4) - (l_ProgressWin.Size.Height / 2));
            ((Control)l_ProgressWin).Show();
            l_RenderMachine.setProgressWin(l_ProgressWin);
            m_RenderingProgressWin = l_ProgressWin;

            l_ThreadGUISetRendered = new Thread(new ThreadStart(this.setGUIElementsToRenderedStatus));
            l_ThreadGUISetRendered.IsBackground = true;
            l_RenderMachine.setGUIHandler(l_ThreadGUISetRendered);

            m_SystemStatus = RENDERING;
            m_Canvas.SystemStatus = RENDERING;
            m_PreviewCanvas.SystemStatus = RENDERING;
            this.tbSubItem_StopRendering.Enabled = true;
            this.Cursor = Cursors.WaitCursor;

            l_ThreadRendering = new Thread(new ThreadStart(l_RenderMachine.start_Raycasting));
            l_ThreadRendering.Name = RENDERINGTHREAD;
            l_ThreadRendering.IsBackground = true;
            m_RenderingThread = l_ThreadRendering;
            l_ThreadRendering.Start();
        }
    }
}
