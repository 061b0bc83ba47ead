using CsGL.OpenGL;
using System.Drawing;
using OpenGLPanel;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Tools.OpenGLTools
{
	/// <summary>
	/// The ProxyObject class is used for the representation of the actual volume data in the volume rendering process.
	/// It is a cuboid object defined by its dimensional length values and could be affected by
	/// its transformation matrix. The ProxyObject
	/// always resides in the exact center of the DrawingCanvas.
	/// </summary>
	public class ProxyObjectGL : OpenGLCode
	{
		private float[] m_CanvasBackColor;
		private readonly static float LENGTHRATIO = 1.0f / 3.0f;
		private float[] m_RelLength;
		private float[] m_AbsLength;
		private int m_CanvasLength;
		private uint m_CuboidObject;
		private Matrix4 m_TransMatrix;

		//translation matrix used for translating the ImagePlaneObjects
		private Matrix4 m_TranslateImagePlaneMatrix;

		//rotational matrix used for rotating the ImagePlaneObjects
		private Matrix4 m_RotImagePlaneMatrix;

		//scale matrix used for transforming the ImagePlaneObjects
		private Matrix4 m_ScaleImagePlaneMatrix;
		private Light m_LightModel;

		public ProxyObjectGL(int n_CanvasLength, float[] n_RelLength,
			Matrix4 n_TransMatrix)
		{
			this.m_CanvasLength = n_CanvasLength;
			this.m_RelLength = new float[3];
			this.m_AbsLength = new float[3];
			this.m_CanvasBackColor = new float[3];
			m_RelLength[0] = n_RelLength[0];
			m_RelLength[1] = n_RelLength[1];
			m_RelLength[2] = n_RelLength[2];

			this.m_TransMatrix = n_TransMatrix;

			this.m_AbsLength[0] = this.m_RelLength[0]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute left-right length
			this.m_AbsLength[1] = this.m_RelLength[1]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute up-down length
			this.m_AbsLength[2] = this.m_RelLength[2]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute front-back lengths
		}

		//custructor (2)
		public ProxyObjectGL(int n_CanvasLength, float[] n_RelLength)
		{
			this.m_CanvasLength = n_CanvasLength;
			this.m_RelLength = new float[3];
			this.m_AbsLength = new float[3];
			this.m_CanvasBackColor = new float[3];
			m_RelLength[0] = n_RelLength[0];
			m_RelLength[1] = n_RelLength[1];
			m_RelLength[2] = n_RelLength[2];

			this.m_TransMatrix = Matrix4.CreateIdentityMatrix();

			this.m_AbsLength[0] = this.m_RelLength[0]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute left-right length
			this.m_AbsLength[1] = this.m_RelLength[1]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute up-down length
			this.m_AbsLength[2] = this.m_RelLength[2]*
				(this.m_CanvasLength*LENGTHRATIO);		//get absolute front-back lengths
		}

		//custructor (3)
		public ProxyObjectGL()
		{
			this.m_CanvasLength = 0;
			this.m_RelLength = new float[3];
			this.m_AbsLength = new float[3];
			this.m_TransMatrix = Matrix4.CreateIdentityMatrix();
			this.m_CanvasBackColor = new float[3];
		}

		public int NewCanvasSize
		{
			set
			{
				this.m_CanvasLength = value;

				//recalculate AbsLength[] according to the new CanvasSize
				this.m_AbsLength[0] = this.m_RelLength[0]*
					(this.m_CanvasLength*LENGTHRATIO);		//get absolute left-right length
				this.m_AbsLength[1] = this.m_RelLength[1]*
					(this.m_CanvasLength*LENGTHRATIO);		//get absolute up-down length
				this.m_AbsLength[2] = this.m_RelLength[2]*
					(this.m_CanvasLength*LENGTHRATIO);		//get absolute front-back lengths
			}
		}

		public System.Drawing.Color CanvasBackColor
		{
			set
			{
				this.m_CanvasBackColor[0] = (float) value.R / 255;
				this.m_CanvasBackColor[1] = (float) value.G / 255;
				this.m_CanvasBackColor[2] = (float) value.B / 255;
			}
		}

		/// <summary>
		/// Gets and Sets this ProxyObject's TransformationMatrix
		/// </summary>
		public Matrix4 TransformationMatrix
		{
			get
			{
				return m_TransMatrix;
			}
			set
			{
				m_TransMatrix = value;
			}
		}

		public void setNewRelLengthValues(float[] n_RelLength)
		{
			m_RelLength = n_RelLength;
			m_AbsLength[0] = m_RelLength[0] *
				(m_CanvasLength * LENGTHRATIO);
			m_AbsLength[1] = m_RelLength[1] *
				(m_CanvasLength * LENGTHRATIO);
			m_AbsLength[2] = m_RelLength[2] *
				(m_CanvasLength * LENGTHRATIO);
		}

		/// <summary>
		/// Set a Light model  
		/// </summary>
		/// <param name="n_LightModel">Light model to set</param>
		public void setLightModel(Light n_LightModel)
		{
			this.m_LightModel = n_LightModel;
		}

		public override void Init()
		{			
			// set the clear color
			OpenGL.glClearColor(m_CanvasBackColor[0], m_CanvasBackColor[1], 
				m_CanvasBackColor[2], 0);

			OpenGL.glViewport(0, 0, m_CanvasLength, m_CanvasLength);
			
			OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
			OpenGL.glLoadIdentity();
			OpenGL.glOrtho(0, this.m_CanvasLength, 0, this.m_CanvasLength,
				- this.m_CanvasLength, this.m_CanvasLength);
			OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
			OpenGL.glLoadIdentity();

			OpenGL.glEnable(OpenGL.GL_DEPTH_TEST);
			OpenGL.glEnable(OpenGL.GL_LINE_SMOOTH);
			OpenGL.glEnable(OpenGL.GL_POLYGON_SMOOTH);
			OpenGL.glFrontFace(OpenGL.GL_CW);
			OpenGL.glShadeModel(OpenGL.GL_SMOOTH);
			OpenGL.glPolygonMode(OpenGL.GL_FRONT, OpenGL.GL_FILL);

			//use light declarations
			if (m_LightModel != null)
			{
				float[] modelAmbient = new float[IDVR.Module.MODEL_AMBIENT_PROPERTY_COUNT];
				modelAmbient[0] = m_LightModel.getNormalizedLightColorArray()[0] / 2;
				modelAmbient[1] = m_LightModel.getNormalizedLightColorArray()[1] / 2;
				modelAmbient[2] = m_LightModel.getNormalizedLightColorArray()[2] / 2;
				modelAmbient[3] = 1;
				float[] diffuse1 = new float[IDVR.Module.DIFFUSE_PROPERTY_COUNT];
				diffuse1[0] = m_LightModel.getNormalizedLightColorArray()[0];
				diffuse1[1] = m_LightModel.getNormalizedLightColorArray()[1];
				diffuse1[2] = m_LightModel.getNormalizedLightColorArray()[2];
				diffuse1[3] = 1;
				float[] specular1 = new float[IDVR.Module.SPECULAR_PROPERTY_COUNT];
				specular1[0] = m_LightModel.getNormalizedLightColorArray()[0];
				specular1[1] = m_LightModel.getNormalizedLightColorArray()[1];
				specular1[2] = m_LightModel.getNormalizedLightColorArray()[2];
				specular1[3] = 1;
				Vector3 VectorOffset = m_LightModel.OffsetLightDirection.convertToOpenGLAlignedVector();
				Vector4 LightPositionVector4 = Vector4.GetVector4OfVector3(VectorOffset);
				float[] lightPosition = LightPositionVector4.getFloatArrayOfVector();
				CsGL.OpenGL.GL.glLightfv(CsGL.OpenGL.GL.GL_LIGHT0, CsGL.OpenGL.GL.GL_POSITION, lightPosition);
				CsGL.OpenGL.GL.glLightfv(CsGL.OpenGL.GL.GL_LIGHT0, CsGL.OpenGL.GL.GL_AMBIENT, modelAmbient);
				CsGL.OpenGL.GL.glLightfv(CsGL.OpenGL.GL.GL_LIGHT0, CsGL.OpenGL.GL.GL_DIFFUSE, diffuse1);
				CsGL.OpenGL.GL.glLightfv(CsGL.OpenGL.GL.GL_LIGHT0, CsGL.OpenGL.GL.GL_SPECULAR, specular1);
			}
			else
			{
				float[] lgt = new float[IDVR.Module.LIGHT_MODEL_COUNT];
				lgt[0] = 0.6f;
				lgt[1] = 0.6f;
				lgt[2] = 0.6f;
				lgt[3] = 1.0f;
				CsGL.OpenGL.GL.glLightModelfv(CsGL.OpenGL.GL.GL_LIGHT_MODEL_AMBIENT, lgt);
			}
			m_CuboidObject = CsGL.OpenGL.OpenGL.glGenLists(1);
			CsGL.OpenGL.OpenGL.glNewList(m_CuboidObject, CsGL.OpenGL.GL.GL_COMPILE);
			
			//define the cuboid object to be drawn
			defineCuboidObject();

			CsGL.OpenGL.OpenGL.glEndList();

			OpenGL.glColorMaterial(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_DIFFUSE);

			OpenGL.glEnable(OpenGL.GL_COLOR_MATERIAL);
			OpenGL.glEnable(OpenGL.GL_AUTO_NORMAL);
			OpenGL.glEnable(OpenGL.GL_NORMALIZE);
		}

		public override void Draw()
		{
			OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

			//enable the lighting mode
			OpenGL.glEnable(OpenGL.GL_LIGHT0);
			OpenGL.glEnable(OpenGL.GL_LIGHTING);

			OpenGL.glPushMatrix();

			OpenGL.glLoadIdentity();

			//set the ViewPoint
			OpenGL.glTranslatef(this.m_CanvasLength / 2f, this.m_CanvasLength / 2f, 0);

			glMultTransposeMatrixdARB(m_TransMatrix.getOneDimArray());

			//set the coordinate systems so that the center of the CuboidObject
			//is the same as the origin of the DrawingCanvas 0;
			OpenGL.glTranslatef(-this.m_AbsLength[0] /2, -this.m_AbsLength[1] /2, -this.m_AbsLength[2] /2);
			
			OpenGL.glCallList(m_CuboidObject);

			OpenGL.glPopMatrix();

			//disable the lighting mode
			OpenGL.glDisable(OpenGL.GL_LIGHT0);
			OpenGL.glDisable(OpenGL.GL_LIGHTING);

			OpenGL.glFlush();
		}

		private void defineCuboidObject()
		{  
			OpenGL.glBegin(OpenGL.GL_QUADS);

			//front face-plane (blue color)
			OpenGL.glColor4f(0, 0, 1, 1);
			OpenGL.glNormal3d(0,0,1);
			OpenGL.glVertex3d(0,				0,				this.m_AbsLength[2]);
			OpenGL.glNormal3d(0,0,1);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	this.m_AbsLength[2]);
			OpenGL.glNormal3d(0,0,1);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	this.m_AbsLength[2]);
			OpenGL.glNormal3d(0,0,1);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				this.m_AbsLength[2]);

			//back face-plane (red color)
			OpenGL.glColor4f(1, 0, 0, 1);
			OpenGL.glNormal3d(0,0,-1);
			OpenGL.glVertex3d(0,				0,				0);
			OpenGL.glNormal3d(0,0,-1);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				0);
			OpenGL.glNormal3d(0,0,-1);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	0);
			OpenGL.glNormal3d(0,0,-1);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	0);

			//left face-plane (green color)
			OpenGL.glColor4f(0, 1, 0, 1);
			OpenGL.glNormal3d(-1,0,0);
			OpenGL.glVertex3d(0,				0,				this.m_AbsLength[2]);
			OpenGL.glNormal3d(-1,0,0);
			OpenGL.glVertex3d(0,				0,				0);
			OpenGL.glNormal3d(-1,0,0);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	0);
			OpenGL.glNormal3d(-1,0,0);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	this.m_AbsLength[2]);

			//right face-plane (green color)
			OpenGL.glColor4f(0, 1, 0, 1);
			OpenGL.glNormal3d(1,0,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				0);
			OpenGL.glNormal3d(1,0,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				this.m_AbsLength[2]);
			OpenGL.glNormal3d(1,0,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	this.m_AbsLength[2]);
			OpenGL.glNormal3d(1,0,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	0);

			//top face-plane (yellow color)
			OpenGL.glColor4f(1, 1, 0, 1);
			OpenGL.glNormal3d(0,1,0);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	0);
			OpenGL.glNormal3d(0,1,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	0);
			OpenGL.glNormal3d(0,1,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	this.m_AbsLength[1],	this.m_AbsLength[2]);
			OpenGL.glNormal3d(0,1,0);
			OpenGL.glVertex3d(0,				this.m_AbsLength[1],	this.m_AbsLength[2]);

			//bottom face-plane (yellow color)
			OpenGL.glColor4f(1, 1, 0, 1);
			OpenGL.glNormal3d(0,-1,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				0);
			OpenGL.glNormal3d(0,-1,0);
			OpenGL.glVertex3d(0,				0,				0);
			OpenGL.glNormal3d(0,-1,0);
			OpenGL.glVertex3d(0,				0,				this.m_AbsLength[2]);
			OpenGL.glNormal3d(0,-1,0);
			OpenGL.glVertex3d(this.m_AbsLength[0],	0,				this.m_AbsLength[2]);

			OpenGL.glEnd();
		}
	}
}
