// Stand-in for the CsGL binding: the same OpenGL binding (calling Mesa) under the name the
// hardware renderer uses, plus its raw memory helpers.
using System;
using System.Runtime.InteropServices;

namespace cs
{
	public class csgl : CsGL.OpenGL.OpenGL
	{
		// floats in a 3-component vector
		public const uint vec3f_SIZE = 3;

		public static unsafe void* @new(uint size)
		{
			return (void*)Marshal.AllocHGlobal((int)size);
		}

		public static unsafe void delete(void* pointer)
		{
			Marshal.FreeHGlobal((IntPtr)pointer);
		}

		public static string gluErrorString(uint error)
		{
			return CsGL.OpenGL.GLU.gluErrorString(error);
		}
	}
}
