// Stand-in for the CsGL binding: an OpenGL context on a control's own X window, made with GLX
// through Mesa's libGL.so.1 on the X connection of Mono's Windows Forms.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CsGL.OpenGL
{
	[Flags]
	public enum DisplayFlags
	{
		Rgba = 1,
		DoubleBuffer = 2
	}

	public class DisplayType
	{
		public readonly DisplayFlags Flags;
		public readonly bool DepthBuffer;

		public DisplayType(DisplayFlags flags, bool depthBuffer)
		{
			Flags = flags;
			DepthBuffer = depthBuffer;
		}
	}

	public class OpenGLException : Exception
	{
		public OpenGLException(string message) : base(message)
		{
		}

		// throws when OpenGL has recorded an error
		public static void Assert()
		{
			uint error = GL.glGetError();
			if (error != GL.GL_NO_ERROR)
				throw new OpenGLException("OpenGL error " + error + ": " + GLU.gluErrorString(error));
		}
	}

	public abstract class OpenGLContext : IDisposable
	{
		public abstract bool Valid { get; }
		public abstract void Grab();
		public abstract void SwapBuffer();
		public abstract void Dispose();
	}

	public class ControlGLContext : OpenGLContext
	{
		const string Lib = "libGL.so.1";
		const int GLX_RGBA = 4, GLX_DOUBLEBUFFER = 5, GLX_DEPTH_SIZE = 12;

		[DllImport(Lib)] static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
		[DllImport(Lib)] static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr shareList, bool direct);
		[DllImport(Lib)] static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
		[DllImport(Lib)] static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
		[DllImport(Lib)] static extern void glXDestroyContext(IntPtr display, IntPtr context);
		[DllImport("libX11.so.6")] static extern int XFree(IntPtr data);

		Control control;
		IntPtr display;
		IntPtr context;

		public ControlGLContext(Control control)
		{
			this.control = control;
		}

		public void Create(DisplayType displayType, object shareWith)
		{
			// Mono's X connection and screen
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
			display = (IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null);
			int screen = (int)x11.GetField("ScreenNo", flags).GetValue(null);

			int[] attributes = new int[7];
			int n = 0;
			if ((displayType.Flags & DisplayFlags.Rgba) != 0)
				attributes[n++] = GLX_RGBA;
			if ((displayType.Flags & DisplayFlags.DoubleBuffer) != 0)
				attributes[n++] = GLX_DOUBLEBUFFER;
			if (displayType.DepthBuffer)
			{
				attributes[n++] = GLX_DEPTH_SIZE;
				attributes[n++] = 16;
			}
			IntPtr visual = glXChooseVisual(display, screen, attributes);
			if (visual == IntPtr.Zero)
				throw new OpenGLException("glXChooseVisual found no visual");
			// The shareWith argument of Create is ignored: the context is always made with no
			// share list, unlike CsGL, which shares display lists and textures with the context it
			// is given.
			context = glXCreateContext(display, visual, IntPtr.Zero, true);
			XFree(visual);
			if (context == IntPtr.Zero)
				throw new OpenGLException("glXCreateContext failed");
		}

		public override bool Valid
		{
			get
			{
				return context != IntPtr.Zero;
			}
		}

		public override void Grab()
		{
			if (!glXMakeCurrent(display, control.Handle, context))
				throw new OpenGLException("glXMakeCurrent failed");
		}

		public override void SwapBuffer()
		{
			glXSwapBuffers(display, control.Handle);
		}

		public override void Dispose()
		{
			if (context == IntPtr.Zero)
				return;
			glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
			glXDestroyContext(display, context);
			context = IntPtr.Zero;
		}
	}
}
