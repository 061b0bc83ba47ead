/*
 * Clears an OpenGL canvas to one solid color. The color is kept as 0–1 RGB floats, given to OpenGL
 * as the clear color in Init, and each Draw wipes only the color buffer with it.
 */
using OpenGLPanel;
using CsGL.OpenGL;

namespace IDVR.Tools.OpenGLTools
{
    public class ClearCanvasGL : OpenGLCode
    {
        private float[] m_CanvasBackColor;
        //---CONSTRUCTOR---
        public ClearCanvasGL()
        {
            // A new float array is zero-filled, so the clear color is black until CanvasBackColor
            // is set.
            m_CanvasBackColor = new float[3];
            m_CanvasBackColor.Initialize();
        }
        //---OPENGLCODE---
        public override void Init()
        {
            // The stored color is read only here, so a CanvasBackColor set after Init shows only
            // once Init runs again.
            OpenGL.glClearColor(m_CanvasBackColor[0], m_CanvasBackColor[1], m_CanvasBackColor[2], 0.0f);
        }
        //---
        public override void Draw()
        {
            OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT);
        }
        //---MAIN INTERACTON INTERFACE---
        public System.Drawing.Color CanvasBackColor
        {
            set
            {
                m_CanvasBackColor[0] = (float)value.R / 255.0f;
                m_CanvasBackColor[1] = (float)value.G / 255.0f;
                m_CanvasBackColor[2] = (float)value.B / 255.0f;
            }
        }
    }
}
