// Stand-in for the CsGL binding: the GLU and GLUT calls this program makes, passed to Mesa's
// libGLU.so.1 and to freeglut.
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	public class GLUquadric
	{
		internal IntPtr handle;

		internal GLUquadric(IntPtr handle)
		{
			this.handle = handle;
		}
	}

	public class GLU
	{
		const string Lib = "libGLU.so.1";

		[DllImport(Lib)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
		[DllImport(Lib, EntryPoint = "gluNewQuadric")] static extern IntPtr newQuadric();
		[DllImport(Lib, EntryPoint = "gluDeleteQuadric")] static extern void deleteQuadric(IntPtr quad);
		[DllImport(Lib, EntryPoint = "gluDisk")] static extern void disk(IntPtr quad, double inner, double outer, int slices, int loops);
		[DllImport(Lib, EntryPoint = "gluErrorString")] static extern IntPtr errorString(uint error);

		public static GLUquadric gluNewQuadric()
		{
			return new GLUquadric(newQuadric());
		}

		public static void gluDeleteQuadric(GLUquadric quad)
		{
			deleteQuadric(quad.handle);
			quad.handle = IntPtr.Zero;
		}

		public static void gluDisk(GLUquadric quad, double inner, double outer, int slices, int loops)
		{
			disk(quad.handle, inner, outer, slices, loops);
		}

		// GLU owns the returned text: copied, never freed
		public static string gluErrorString(uint error)
		{
			return Marshal.PtrToStringAnsi(errorString(error));
		}
	}

	public class GLUT
	{
		const string Lib = "libglut.so.3.12";

		[DllImport(Lib)] static extern void glutInit(ref int argc, string[] argv);
		[DllImport(Lib, EntryPoint = "glutWireTeapot")] static extern void wireTeapot(double size);

		static bool initialized = false;

		// freeglut ends the process when one of its functions runs before glutInit
		static void init()
		{
			if (initialized)
				return;
			int argc = 1;
			glutInit(ref argc, new string[] { "CsGL" });
			initialized = true;
		}

		public static void glutWireTeapot(double size)
		{
			init();
			wireTeapot(size);
		}
	}
}
