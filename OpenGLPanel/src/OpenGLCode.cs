using System;
using System.Drawing;
using CsGL.OpenGL;

namespace OpenGLPanel
{
	// The OpenGLCode class
	public partial class OpenGLCode : GL
	{
		private static int objectCount;
		private int objectID;
		protected Size panelSize;

		static OpenGLCode()
		{
			objectCount = 0;
		}

		public void setSize(Size s)
		{
			panelSize = s;
		}		
		
		public int ObjectID
		{
			get
			{
				return(objectID);
			}
		}

		public OpenGLCode()
		{
			objectID = objectCount;
			objectCount++;
		}
		
		public virtual void Init()
		{
		}

		public virtual void Draw()
		{
		}
	}
	
	// The DefaultModel class
	public class DefaultModel : OpenGLCode
	{
		public override void Init()
		{
			OpenGL.glViewport(0, 0, panelSize.Width, panelSize.Height);
			OpenGL.glClearColor(0, 0, 0, .5f);				// Background Color
			OpenGL.glClearDepth(1);                         // Depth Buffer Setup
			OpenGL.glEnable(GL_DEPTH_TEST);					// GL_DEPTH_TEST Setup
			
			OpenGL.glMatrixMode(GL_PROJECTION);				// Select The Projection Matrix
			OpenGL.glLoadIdentity();						// Reset The Projection Matrix
			GLU.gluPerspective(45.0, (double)(panelSize.Width) / (double)(panelSize.Height), 0.1, 100.0);	// Calculate The Aspect Ratio Of The Window
			OpenGL.glMatrixMode(GL_MODELVIEW);				// Select The Modelview Matrix
			OpenGL.glLoadIdentity();						// Reset The Modelview Matrix
		}

		public override void Draw()
		{
			OpenGL.glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);	// Clear Screen And Depth Buffer
			OpenGL.glLoadIdentity();							// Reset The Modelview Matrix
			OpenGL.glTranslatef(0, 0, -6f);					// Move 6 units into the screen
			OpenGL.glColor3f(0, 0.8f, 1);						// Set Light Blue Color
			GLUT.glutWireTeapot(1);							// Draw The Wire Teapot
			OpenGL.glFlush();									// Flush The Pipeline
		}
	}
}
