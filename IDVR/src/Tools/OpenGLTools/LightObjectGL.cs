/*
 * Draws a small 3-D arrow inside a fixed ring-and-tick gauge in the lower right of a square OpenGL
 * canvas, with the arrow tinted in the light model's color. Init sets up a pixel-unit orthographic
 * view and compiles two display lists, one for the arrow and one for the gauge, baking in the
 * current canvas length and light color. Draw replays both lists each frame: the arrow under the
 * offset, base and default rotations, and the gauge unrotated at the same center. Callers turn the
 * arrow by setting or composing the base and offset rotations. Changes to size, light or
 * background reach the lists only when Init runs again.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using CsGL.OpenGL;
using OpenGLPanel;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Tools.OpenGLTools
{
    public class LightObjectGL : OpenGLCode
    {
        /// <summary>
        /// Values for LightViewMode; Draw tests only for ABSOLUTELIGHTVIEW, so any other value
        /// behaves like RELATIVLIGHTVIEW.
        /// </summary>
        public const sbyte ABSOLUTELIGHTVIEW = 0;
        public const sbyte RELATIVLIGHTVIEW = 1;

        /// <summary>
        /// Shape sizes as fractions of the canvas length, multiplied by m_CanvasLength wherever
        /// used; for a 512-pixel canvas ArrowWidth gives 60, ArrowHeight 35, ShaftWidth 30,
        /// ShaftHeight 15, ArrowMiddleHeight about 17.5, and ArrowStepHeight and ArrowDepth 10
        /// each.
        /// </summary>
        static private float ArrowWidth = 0.1171875f;
        static private float ArrowHeight = 0.068359375f;
        static private float ShaftWidth = 0.05859375f;
        static private float ShaftHeight = 0.029296875f;
        static private float ArrowMiddleHeight = 0.034179688f;
        static private float ArrowStepHeight = 0.01953125f;
        static private float ArrowDepth = 0.01953125f;

        /// <summary>
        /// Gauge spacing, also scaled by canvas length: at 512 each tick starts 10 beyond half the
        /// arrow width, at radius 40, and runs 10 more to 50.
        /// </summary>
        static private float Gap = 0.01953125f;
        static private float LineLength = 0.01953125f;

        /// <summary>
        /// Clear color as 0–1 RGB floats, read only by Init.
        /// </summary>
        private float[] m_CanvasBackColor;
        /// <summary>
        /// Display-list names returned by glGenLists in Init; they stay zero until Init has run.
        /// </summary>
        private uint m_ArrowObject;
        private uint m_OrientationInterface;
        /// <summary>
        /// Side of the square viewport in pixels, the ortho range and the scale for all geometry;
        /// stored as a short, so it holds values up to 32767.
        /// </summary>
        private short m_CanvasLength;

        /// <summary>
        /// When true, Draw skips clearing, so the widget is painted over whatever the buffers
        /// already hold.
        /// </summary>
        private bool m_IsProxyDrawn;

        /// <summary>
        /// Rotations applied to the arrow in Draw: offset always, base only in absolute mode,
        /// default always, in that nesting order.
        /// </summary>
        private Matrix4 m_OffsetRotation;
        private Matrix4 m_BaseRotation;
        private Matrix4 m_DefaultRotation;
        /// <summary>
        /// Source of the arrow fill and gauge color; null falls back to white.
        /// </summary>
        private Light m_LightModel;

        private byte m_LightViewMode;

        //---CONSTRUCTOR---
        public LightObjectGL(int n_CanvasLength, Light n_LightModel, Matrix4 n_DefaultRotation)
        {
            m_CanvasLength = (short)n_CanvasLength;
            m_LightModel = n_LightModel;
            // The default rotation is built with new Matrix4 from the argument, and the offset
            // rotation starts equal to the identity base rotation.
            m_DefaultRotation = new Matrix4(n_DefaultRotation);
            m_CanvasBackColor = new float[3]; // {r,g,b}
            m_CanvasBackColor.Initialize();
            m_IsProxyDrawn = false;
            m_BaseRotation = Matrix4.CreateIdentityMatrix();
            m_OffsetRotation = m_BaseRotation;
            m_LightViewMode = (byte)ABSOLUTELIGHTVIEW;
        }
        //---
        public LightObjectGL(int n_CanvasLength, Light n_LightModel)
        {
            m_CanvasLength = (short)n_CanvasLength;
            m_LightModel = n_LightModel;
            m_CanvasBackColor = new float[3]; // {r,g,b}
            m_CanvasBackColor.Initialize();
            m_IsProxyDrawn = false;
            m_OffsetRotation = Matrix4.CreateIdentityMatrix();
            m_BaseRotation = Matrix4.CreateIdentityMatrix();
            m_DefaultRotation = Matrix4.CreateIdentityMatrix();
            m_LightViewMode = (byte)ABSOLUTELIGHTVIEW;
        }
        //---
        public LightObjectGL()
        {
            // With a zero canvas length every scaled vertex collapses to the origin and the
            // viewport is empty, so NewCanvasSize has to be set before Init for anything to show.
            m_CanvasLength = 0;
            m_DefaultRotation = Matrix4.CreateIdentityMatrix();
            m_BaseRotation = Matrix4.CreateIdentityMatrix();
            m_OffsetRotation = Matrix4.CreateIdentityMatrix();
            m_CanvasBackColor = new float[3]; // {r,g,b}
            m_CanvasBackColor.Initialize();
            m_IsProxyDrawn = false;
            m_LightViewMode = (byte)ABSOLUTELIGHTVIEW;
        }
        //---OPENGLCODE---
        public override void Init()
        {
            // Alpha 0 is passed. The background is read only here, so a later CanvasBackColor
            // needs another Init.
            OpenGL.glClearColor(m_CanvasBackColor[0], m_CanvasBackColor[1], m_CanvasBackColor[2], 0.0f);
            // Viewport and ortho projection both span 0..m_CanvasLength, so one unit is one pixel
            // with the origin at the bottom left; the depth range of ±m_CanvasLength leaves room
            // for the rotated arrow.
            OpenGL.glViewport(0, 0, m_CanvasLength, m_CanvasLength);
            OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
            OpenGL.glLoadIdentity();
            OpenGL.glOrtho(0.0, m_CanvasLength, 0.0, m_CanvasLength, -m_CanvasLength, m_CanvasLength);
            OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
            OpenGL.glLoadIdentity();
            // Depth testing lets the arrow's near faces hide its far ones and keeps the gauge's
            // z=1 markers over its z=0 rings.
            OpenGL.glEnable(OpenGL.GL_DEPTH_TEST);
            OpenGL.glEnable(OpenGL.GL_LINE_SMOOTH);
            OpenGL.glEnable(OpenGL.GL_POLYGON_SMOOTH);
            // Clockwise winding counts as front-facing for the polygon mode set next.
            OpenGL.glFrontFace(OpenGL.GL_CW);
            OpenGL.glShadeModel(OpenGL.GL_SMOOTH);
            OpenGL.glPolygonMode(OpenGL.GL_FRONT, OpenGL.GL_FILL);
            // Each Init call takes two fresh list names and recompiles both lists, reading
            // m_CanvasLength and m_LightModel at this moment; GL_COMPILE records the commands
            // without drawing them.
            m_ArrowObject = OpenGL.glGenLists(1);   //gen display list
            m_OrientationInterface = OpenGL.glGenLists(1);
            OpenGL.glNewList(m_ArrowObject, OpenGL.GL_COMPILE);
            defineArrowObject();
            OpenGL.glEndList();
            OpenGL.glNewList(m_OrientationInterface, OpenGL.GL_COMPILE);
            defineOrientationInterface();
            OpenGL.glEndList();
            // Color material makes each glColor also set the diffuse material, so the colors
            // compiled into the lists carry over to it.
            OpenGL.glColorMaterial(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_DIFFUSE);
            OpenGL.glEnable(OpenGL.GL_COLOR_MATERIAL);
            OpenGL.glEnable(OpenGL.GL_AUTO_NORMAL);
            OpenGL.glEnable(OpenGL.GL_NORMALIZE);
        }
        //---
        public override void Draw()
        {
            // In proxy-drawn mode nothing is cleared and the widget overlays the existing frame;
            // otherwise color and depth are wiped first.
            if (!m_IsProxyDrawn)
            {
                OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
            }
            // Identity is loaded inside the push so the widget ignores any modelview left by other
            // drawing, and the pop restores that modelview afterwards.
            OpenGL.glPushMatrix();
            OpenGL.glLoadIdentity();
            // Moves the widget center to 85% across and 15% up, (435.2, 76.8) on a 512 canvas.
            // This reads m_CanvasLength directly, so a new size moves the center at once while the
            // compiled geometry keeps its old size until Init.
            OpenGL.glTranslatef(0.85f * (float)m_CanvasLength, 0.15f * (float)m_CanvasLength, 0.0f);
            // OpenGL post-multiplies, so arrow vertices go through the centering translation
            // first, then the default, base and offset rotations, then the placement. The offset
            // array is used as given, while base and default go through the transpose variant.
            GL.glMultMatrixd(m_OffsetRotation.getOneDimArray());
            // Relative mode skips the base rotation, leaving only the offset and default rotations
            // on the arrow.
            if(m_LightViewMode == ABSOLUTELIGHTVIEW)
                base.glMultTransposeMatrixdARB(m_BaseRotation.getOneDimArray() );
            base.glMultTransposeMatrixdARB(m_DefaultRotation.getOneDimArray());
            // Shifts the arrow's bounding box so its center sits on the rotation point; at 512
            // this is (-30, -17.5, -5) for a 60 by 35 by 10 box.
            OpenGL.glTranslatef(-ArrowWidth * m_CanvasLength / 2.0f, -ArrowHeight * m_CanvasLength / 2.0f, -ArrowDepth * m_CanvasLength / 2.0f);
            OpenGL.glCallList(m_ArrowObject);
            OpenGL.glPopMatrix();
            // The gauge is drawn at the same center with no rotation, so it stays fixed while the
            // arrow turns.
            OpenGL.glPushMatrix();
            OpenGL.glLoadIdentity();
            OpenGL.glTranslatef(0.85f * (float)m_CanvasLength, 0.15f * (float)m_CanvasLength, 0.0f);
            OpenGL.glCallList(m_OrientationInterface);
            OpenGL.glPopMatrix();
            // Flush sends the queued commands to the driver; no buffer swap happens here.
            OpenGL.glFlush();
        }
        //---MAIN INTERACTON INTERFACE---
        public int NewCanvasSize
        {
            set
            {
                // Only the field changes; viewport, projection and display lists keep the old size
                // until Init runs again.
                m_CanvasLength = (short)value;
            }
        }
        //---
        public System.Drawing.Color CanvasBackColor
        {
            set
            {
                // Alpha is ignored, and each 0–255 channel is divided by 255, so R=128 gives about
                // 0.502; it takes effect at the next Init.
                m_CanvasBackColor[0] = (float)value.R / 255.0f;
                m_CanvasBackColor[1] = (float)value.G / 255.0f;
                m_CanvasBackColor[2] = (float)value.B / 255.0f;
            }
        }
        //---
        public bool ProxyDrawnMode { [param: MarshalAs(UnmanagedType.U1)] set { m_IsProxyDrawn = value; } }
        //---
        public byte LightViewMode {set{ m_LightViewMode = value; } }
        /// <summary>
        /// Getters build a new Matrix4 from the field while setters assign the value directly; Draw
        /// reads these fields every frame, so new rotations show on the next Draw without Init.
        /// </summary>
        public Matrix4 BaseRotation { get { return new Matrix4(m_BaseRotation); } set { m_BaseRotation = value; } }
        public Matrix4 OffsetRotation { get { return new Matrix4(m_OffsetRotation); } set { m_OffsetRotation = value; } }
        //---
        public void setLightModel(Light n_LightModel)
        {
            // Only the field changes; the color baked into both display lists updates at the next
            // Init.
            m_LightModel = n_LightModel;
        }
        //---
        public void modifyOffsetRotation(Matrix4 n_OffsetRotation)
        {
            // The incoming matrix is passed first and the accumulated one second, so repeated
            // calls compose onto the current offset instead of replacing it.
            m_OffsetRotation = Matrix4.MultiplyMatices(n_OffsetRotation, m_OffsetRotation);
        }
        //---
        public void modifyBaseRotation(Matrix4 n_BaseRotation)
        {
            // Composes onto the base rotation the same way; the base affects Draw only in absolute
            // mode.
            m_BaseRotation = Matrix4.MultiplyMatices(n_BaseRotation, m_BaseRotation);
        }
        //---
        public void resetToBaseLightDirection()
        {
            // Resets only the offset, so the arrow returns to the base and default rotations, or
            // to the default alone in relative mode.
            m_OffsetRotation = Matrix4.CreateIdentityMatrix();
        }
        //---
        private void defineArrowObject()
        {
            // Black edges come first: the outline on the front face at z = ArrowDepth·L, the same
            // outline on the back face at z = 0, then the joining edges.
            OpenGL.glColor3d(0.0f, 0.0f, 0.0f);

            // Seven-point outline walked around the shape; at L=512 the points are (0,10), (0,25),
            // (30,25), (30,35), (60,17.5), (30,0), (30,10), a shaft 30 wide from y 10 to 25
            // followed by a head 35 tall with its tip at mid-height.
            OpenGL.glBegin(OpenGL.GL_LINE_LOOP);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength,                           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ArrowWidth * m_CanvasLength,     ArrowMiddleHeight * m_CanvasLength,                         ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     0.0f,                                                       ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength,                           ArrowDepth * m_CanvasLength);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_LINE_LOOP);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength,                           0.0f);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3f(ArrowWidth * m_CanvasLength,     ArrowMiddleHeight * m_CanvasLength,                         0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     0.0f,                                                       0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength,                           0.0f);
            OpenGL.glEnd();
            // Each vertex pair links one front corner to its back corner, giving seven depth
            // edges.
            OpenGL.glBegin(OpenGL.GL_LINES);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength,                           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength,                           0.0f);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(0.0f,                            ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3f(ArrowWidth * m_CanvasLength,     ArrowMiddleHeight * m_CanvasLength,                         ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ArrowWidth * m_CanvasLength,     ArrowMiddleHeight * m_CanvasLength,                         0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     0.0f,                                                       ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     0.0f,                                                       0.0f);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength,                           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3f(ShaftWidth * m_CanvasLength,     ArrowStepHeight * m_CanvasLength,                           0.0f);
            OpenGL.glEnd();

            // LightColor is read as a packed ARGB int through Color.FromArgb, with white when
            // there is no light model; alpha is fixed at 1 whatever the color's own alpha.
            System.Drawing.Color color = new System.Drawing.Color();
            if (m_LightModel != null)
                color = System.Drawing.Color.FromArgb(m_LightModel.LightColor);
            else
                color = System.Drawing.Color.White;
            OpenGL.glColor4f((float)color.R / 255.0f, (float)color.G / 255.0f, (float)color.B / 255.0f, 1);

            // Head triangle on the front face, then the same triangle on the back face.
            OpenGL.glBegin(OpenGL.GL_TRIANGLES);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                   ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,     ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                   0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,           0.0f);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,     0.0f);
            OpenGL.glEnd();
            // Back face of the shaft.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glEnd();
            // Eight quads follow: shaft front, its left end at x=0, shaft top and bottom, then the
            // upper step face, upper head slant, lower step face and lower head slant running to
            // the tip.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(0.0f,                             ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength + ShaftHeight * m_CanvasLength, 0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,                                   0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,                                   ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,                                   ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowHeight * m_CanvasLength,                                   0.0f);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,                             0.0f);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,                             ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                                           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                                           0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               0.0f);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      ArrowStepHeight * m_CanvasLength,                               ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                                           ArrowDepth * m_CanvasLength);
            OpenGL.glVertex3d(ShaftWidth * m_CanvasLength,      0.0f,                                                           0.0f);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,                             0.0f);
            OpenGL.glVertex3d(ArrowWidth * m_CanvasLength,      ArrowMiddleHeight * m_CanvasLength,                             ArrowDepth * m_CanvasLength);
            OpenGL.glEnd();
        }
        //---
        private void defineOrientationInterface()
        {
            // Gauge lines and rings use the light's color, or white when there is no light model.
            System.Drawing.Color color = new System.Drawing.Color();
            if (m_LightModel != null)
                color = System.Drawing.Color.FromArgb(m_LightModel.LightColor);
            else
                color = System.Drawing.Color.White;
            OpenGL.glColor4f((float)color.R / 255.0f, (float)color.G / 255.0f, (float)color.B / 255.0f, 1);
            // Four tick lines along ±x and ±y, each from radius ArrowWidth·L/2 + Gap·L out by
            // LineLength·L; at L=512 they run from 40 to 50 on each axis.
            OpenGL.glBegin(OpenGL.GL_LINES);
            OpenGL.glVertex3f(0.0f, (ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(0.0f, (ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + LineLength * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(0.0f, (-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f(0.0f, (-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - LineLength * m_CanvasLength, 0.0f);
            OpenGL.glVertex3f((ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength, 0.0f, 0.0f);
            OpenGL.glVertex3f((ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + LineLength * m_CanvasLength, 0.0f, 0.0f);
            OpenGL.glVertex3f((-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength, 0.0f, 0.0f);
            OpenGL.glVertex3f((-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - LineLength * m_CanvasLength, 0.0f, 0.0f);
            OpenGL.glEnd();

            // Two flat rings 2 pixels wide at the inner and outer tick radii, each with 40 slices
            // and 4 loops, spanning 40–42 and 50–52 at L=512; the quadric is needed only while the
            // commands are compiled, so it is deleted straight away.
            GLUquadric quadric = GLU.gluNewQuadric();
            GLU.gluDisk(quadric, (ArrowWidth * m_CanvasLength / 2) + Gap * m_CanvasLength, (ArrowWidth * m_CanvasLength / 2) + Gap * m_CanvasLength + 2, 40, 4);
            GLU.gluDisk(quadric, (ArrowWidth * m_CanvasLength / 2) + Gap * m_CanvasLength + LineLength * m_CanvasLength, (ArrowWidth * m_CanvasLength / 2) + Gap * m_CanvasLength + LineLength * m_CanvasLength + 2, 40, 4);
            GLU.gluDeleteQuadric(quadric);

            // Red 4-pixel points mark where the ticks meet the rings, each 1 pixel outward so it
            // sits mid-ring (41 and 51 at L=512), and at z=1, which the ortho projection puts
            // nearer the viewer than the z=0 rings.
            OpenGL.glColor4f(1.0f, 0.0f, 0.0f, 1.0f);
            OpenGL.glPointSize(4.0f);
            OpenGL.glBegin(OpenGL.GL_POINTS);
            OpenGL.glVertex3f(0.0f, (ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + 1.0f, 1.0f);
            OpenGL.glVertex3f(0.0f, (ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + LineLength * m_CanvasLength + 1.0f, 1.0f);
            OpenGL.glVertex3f(0.0f, (-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - 1.0f, 1.0f);
            OpenGL.glVertex3f(0.0f, (-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - LineLength * m_CanvasLength - 1.0f, 1.0f);
            OpenGL.glVertex3f((ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + 1.0f, 0.0f, 1.0f);
            OpenGL.glVertex3f((ArrowWidth * m_CanvasLength / 2.0f) + Gap * m_CanvasLength + LineLength * m_CanvasLength + 1.0f, 0.0f, 1.0f);
            OpenGL.glVertex3f((-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - 1.0f, 0.0f, 1.0f);
            OpenGL.glVertex3f((-ArrowWidth * m_CanvasLength / 2.0f) - Gap * m_CanvasLength - LineLength * m_CanvasLength - 1.0f, 0.0f, 1.0f);
            OpenGL.glEnd();
        }
    }
}
