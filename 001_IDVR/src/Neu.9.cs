using System;
using System.Windows.Forms;

namespace IDVR
{
    public partial class Neu : System.Windows.Forms.Form
    {
        /// <summary>
        /// Creates what the handlers need before any of them runs: the canvas that shows the renders as
        /// MDI child, the preview canvas, the configured defaults in the controls and the no-data status.
        /// </summary>
        private void initialize_Elements()
        {
            int l_CanvasLength = trb_CanvasSize.Value * trb_CanvasSize.Maximum;

            m_Canvas = new OpenGLCanvas(0, 0, l_CanvasLength, l_CanvasLength, l_CanvasLength, l_CanvasLength, colDia_BackColor.Color);
            m_Canvas.MdiParent = this;
            m_Canvas.WindowState = FormWindowState.Maximized;
            m_Canvas.Show();

            m_PreviewCanvas = new OpenGLPreviewCanvas(PREVIEWCANVAS_DEFAULTPOSX, PREVIEWCANVAS_DEFAULTPOSY, colDia_BackColor.Color,
                                                      Convert.ToSingle(nud_OpacityThreshold.Value), Convert.ToSingle(nud_GradientThreshold.Value), this);
            m_PreviewCanvas.setControlSubItem(subItem_PreviewWindow);
            m_PreviewCanvas.setControlTbSubItem(tbSubItem_PreviewWindow);

            stepLength = 1.0f;

            reinitialize_GUIComponents();
            setGUIElementsToNoDataLoadedStatus();
        }

        /// <summary>
        /// Gives the image plane the resolution of trb_ImageRes and the canvas the size of trb_CanvasSize.
        /// </summary>
        private void setCanvasImageElements()
        {
        }

        /// <summary>
        /// Renders the loaded dataset with the software ray caster on its own thread.
        /// </summary>
        private void startRenderingProcess()
        {
        }
    }
}
