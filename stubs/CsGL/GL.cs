// Stand-in for the CsGL binding: the OpenGL 1.x calls this program makes, passed straight to
// Mesa's libGL.so.1. Only the members the callers use are here.
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	public class GL
	{
		const string Lib = "libGL.so.1";

		// errors
		public const uint GL_NO_ERROR = 0;

		// primitives
		public const uint GL_POINTS = 0x0000;
		public const uint GL_LINES = 0x0001;
		public const uint GL_LINE_LOOP = 0x0002;
		public const uint GL_TRIANGLES = 0x0004;
		public const uint GL_QUADS = 0x0007;

		// buffers, display lists, matrices
		public const uint GL_DEPTH_BUFFER_BIT = 0x0100;
		public const uint GL_COLOR_BUFFER_BIT = 0x4000;
		public const uint GL_COMPILE = 0x1300;
		public const uint GL_MODELVIEW = 0x1700;
		public const uint GL_PROJECTION = 0x1701;

		// capabilities and modes
		public const uint GL_FRONT = 0x0404;
		public const uint GL_FRONT_AND_BACK = 0x0408;
		public const uint GL_CW = 0x0900;
		public const uint GL_LINE_SMOOTH = 0x0B20;
		public const uint GL_POLYGON_SMOOTH = 0x0B41;
		public const uint GL_LIGHTING = 0x0B50;
		public const uint GL_LIGHT_MODEL_AMBIENT = 0x0B53;
		public const uint GL_COLOR_MATERIAL = 0x0B57;
		public const uint GL_DEPTH_TEST = 0x0B71;
		public const uint GL_NORMALIZE = 0x0BA1;
		public const uint GL_UNPACK_ALIGNMENT = 0x0CF5;
		public const uint GL_AUTO_NORMAL = 0x0D80;
		public const uint GL_FILL = 0x1B02;
		public const uint GL_SMOOTH = 0x1D01;

		// lights
		public const uint GL_AMBIENT = 0x1200;
		public const uint GL_DIFFUSE = 0x1201;
		public const uint GL_SPECULAR = 0x1202;
		public const uint GL_POSITION = 0x1203;
		public const uint GL_LIGHT0 = 0x4000;

		// textures
		public const uint GL_TEXTURE_1D = 0x0DE0;
		public const uint GL_TEXTURE_2D = 0x0DE1;
		public const uint GL_UNSIGNED_BYTE = 0x1401;
		public const uint GL_FLOAT = 0x1406;
		public const uint GL_RGB = 0x1907;
		public const uint GL_RGBA = 0x1908;
		public const uint GL_REPLACE = 0x1E01;
		public const uint GL_TEXTURE_ENV_MODE = 0x2200;
		public const uint GL_TEXTURE_ENV = 0x2300;
		public const uint GL_NEAREST = 0x2600;
		public const uint GL_LINEAR = 0x2601;
		public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
		public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
		public const uint GL_TEXTURE_WRAP_S = 0x2802;
		public const uint GL_TEXTURE_WRAP_T = 0x2803;
		public const uint GL_CLAMP = 0x2900;

		// state
		[DllImport(Lib)] public static extern uint glGetError();
		[DllImport(Lib)] public static extern void glEnable(uint cap);
		[DllImport(Lib)] public static extern void glDisable(uint cap);
		[DllImport(Lib)] public static extern void glViewport(int x, int y, int width, int height);
		[DllImport(Lib)] public static extern void glClearColor(float red, float green, float blue, float alpha);
		[DllImport(Lib)] public static extern void glClearDepth(double depth);
		[DllImport(Lib)] public static extern void glClear(uint mask);
		[DllImport(Lib)] public static extern void glFlush();
		[DllImport(Lib)] public static extern void glFinish();
		[DllImport(Lib)] public static extern void glFrontFace(uint mode);
		[DllImport(Lib)] public static extern void glShadeModel(uint mode);
		[DllImport(Lib)] public static extern void glPolygonMode(uint face, uint mode);
		[DllImport(Lib)] public static extern void glColorMaterial(uint face, uint mode);
		[DllImport(Lib)] public static extern void glPointSize(float size);
		[DllImport(Lib)] public static extern void glLightfv(uint light, uint pname, float[] parameters);
		[DllImport(Lib)] public static extern void glLightModelfv(uint pname, float[] parameters);

		// matrices
		[DllImport(Lib)] public static extern void glMatrixMode(uint mode);
		[DllImport(Lib)] public static extern void glLoadIdentity();
		[DllImport(Lib)] public static extern void glPushMatrix();
		[DllImport(Lib)] public static extern void glPopMatrix();
		[DllImport(Lib)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
		[DllImport(Lib)] public static extern void glTranslatef(float x, float y, float z);
		[DllImport(Lib)] public static extern void glMultMatrixd(double[] m);

		// m is row-major: transposed into OpenGL's column order and multiplied on
		public void glMultTransposeMatrixdARB(double[] m)
		{
			double[] t = new double[16];
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					t[col * 4 + row] = m[row * 4 + col];
			glMultMatrixd(t);
		}

		// immediate mode
		[DllImport(Lib)] public static extern void glBegin(uint mode);
		[DllImport(Lib)] public static extern void glEnd();
		[DllImport(Lib)] public static extern void glVertex2d(double x, double y);
		[DllImport(Lib)] public static extern void glVertex3d(double x, double y, double z);
		[DllImport(Lib)] public static extern void glVertex3f(float x, float y, float z);
		[DllImport(Lib)] public static extern void glNormal3d(double nx, double ny, double nz);
		[DllImport(Lib)] public static extern void glTexCoord2d(double s, double t);
		[DllImport(Lib)] public static extern void glColor3d(double red, double green, double blue);
		[DllImport(Lib)] public static extern void glColor3f(float red, float green, float blue);
		[DllImport(Lib)] public static extern void glColor4f(float red, float green, float blue, float alpha);

		// display lists
		[DllImport(Lib)] public static extern uint glGenLists(int range);
		[DllImport(Lib)] public static extern void glNewList(uint list, uint mode);
		[DllImport(Lib)] public static extern void glEndList();
		[DllImport(Lib)] public static extern void glCallList(uint list);

		// textures
		[DllImport(Lib)] public static extern void glGenTextures(int n, uint[] textures);
		[DllImport(Lib)] public static extern void glDeleteTextures(int n, uint[] textures);
		[DllImport(Lib)] public static extern void glBindTexture(uint target, uint texture);
		[DllImport(Lib)] public static extern void glPixelStorei(uint pname, int param);
		[DllImport(Lib)] public static extern void glTexEnvf(uint target, uint pname, float param);
		[DllImport(Lib)] public static extern void glTexParameteri(uint target, uint pname, int param);
		[DllImport(Lib, EntryPoint = "glTexParameteri")] public static extern void glTexParameteri(uint target, uint pname, uint param);
		[DllImport(Lib)] public static extern unsafe void glTexImage1D(uint target, int level, uint internalformat, int width, int border, uint format, uint type, float* pixels);
		[DllImport(Lib)] public static extern unsafe void glTexImage2D(uint target, int level, uint internalformat, int width, int height, int border, uint format, uint type, float* pixels);
		[DllImport(Lib)] public static extern void glTexImage2D(uint target, int level, uint internalformat, int width, int height, int border, uint format, uint type, byte[] pixels);
	}

	public class OpenGL : GL
	{
	}
}
