/*
 * Draws the raycaster's result on an OpenGL canvas, and converts a raw frame buffer into a GDI+
 * Bitmap. Init maps canvas pixels onto the viewport. Draw clears the color buffer, uploads the
 * frame buffer to the texture held in m_ResultTex, binds it with replace mode, and stretches it
 * over one quad the size of the canvas. The matrix is saved and restored around the quad. The
 * constructors and setters only store sizes, the frame buffer reference and the background
 * color, which is converted from 0..255 bytes to 0..1 floats. GetBitmap is static and
 * independent of any instance. It reads packed RGB byte triples and either expands or averages
 * them, depending on the ratio of canvas width to rendering resolution.
 */
using System;
using System.Drawing;
using CsGL.OpenGL;
using OpenGLPanel;

namespace IDVR.Tools.OpenGLTools
{
	/// <summary>
	/// this class renders the output(texture) of the raycaster to a canvas
	/// </summary>
	public class DrawModelGLSW : OpenGLPanel.OpenGLCode 
	{
		#region ATTRIBUTES
		/// <summary>
		/// Canvas size in the same units as the quad's vertex coordinates in Draw.
		/// </summary>
		private short				m_CanvasWidth;
		private short				m_CanvasHeight;
		private short				m_TextureWidth;
		private short				m_TextureHeight;
		/// <summary>
		/// Stored by reference, not copied, so later changes by the caller are visible here.
		/// </summary>
		private Byte[]				m_FrameBuffer;
		/// <summary>
		/// RGB background color as three floats in 0..1.
		/// </summary>
		private float[]				m_CanvasBackColor;
		/// <summary>
		/// OpenGL texture name bound by Draw. It is 0 until the first Draw generates it.
		/// </summary>
		private UInt32				m_ResultTex;
		#endregion
		//_________________________________________________
		//-------------------------------------------------
		#region PUBLIC GETS/SETS/METHODS
		//-------------------------
		//	Constructor
		//-------------------------
		public DrawModelGLSW(Int16 n_CanvasWidth,
			Int16 n_CanvasHeight,
			Int16 n_TextureWidth,
			Int16 n_TextureHeight,
			Byte[] n_FrameBuffer,
			Color n_CanvasBackColor)
		{
			this.m_CanvasWidth				= n_CanvasWidth;
			this.m_CanvasHeight				= n_CanvasHeight;
			this.m_TextureWidth				= n_TextureWidth;
			this.m_TextureHeight			= n_TextureHeight;
			this.m_FrameBuffer				= n_FrameBuffer;
			float[] color					= new float[3];
			color.Initialize();
			this.m_CanvasBackColor			= color;
			// Each byte channel is divided by 255 to fit OpenGL's 0..1 range. For example, R = 128
			// gives about 0.502.
			this.m_CanvasBackColor[0]		= (Convert.ToSingle(n_CanvasBackColor.R))/255;
			this.m_CanvasBackColor[1]		= (Convert.ToSingle(n_CanvasBackColor.G))/255;
			this.m_CanvasBackColor[2]		= (Convert.ToSingle(n_CanvasBackColor.B))/255;
			this.m_ResultTex				= 0;
		}
		public DrawModelGLSW(Int16 n_CanvasWidth,
			Int16 n_CanvasHeight,
			Color n_CanvasBackColor)
		{
			this.m_CanvasWidth				= n_CanvasWidth;
			this.m_CanvasHeight				= n_CanvasHeight;
			float[] color					= new float[3];
			color.Initialize();
			this.m_CanvasBackColor			= color;
			this.m_CanvasBackColor[0]		= (Convert.ToSingle(n_CanvasBackColor.R))/255;
			this.m_CanvasBackColor[1]		= (Convert.ToSingle(n_CanvasBackColor.G))/255;
			this.m_CanvasBackColor[2]		= (Convert.ToSingle(n_CanvasBackColor.B))/255;
			this.m_ResultTex				= 0;
			this.m_TextureWidth				= 0;
			this.m_TextureHeight			= 0;
			this.m_FrameBuffer				= null;
		}
		/// <summary>
		/// The background color stays black here, because the new float array holds zeros.
		/// </summary>
		public DrawModelGLSW(Int16 n_CanvasWidth,
			Int16 n_CanvasHeight,
			Int16 n_TextureWidth,
			Int16 n_TextureHeight)
		{
			this.m_CanvasWidth				= n_CanvasWidth;
			this.m_CanvasHeight				= n_CanvasHeight;
			this.m_TextureWidth				= n_TextureWidth;
			this.m_TextureHeight			= n_TextureHeight;
			this.m_FrameBuffer				= null;
			float[] color					= new float[3];
			color.Initialize();
			this.m_CanvasBackColor			= color;
			this.m_ResultTex				= 0;
		}
		public DrawModelGLSW()
		{
			this.m_CanvasWidth				= 0;
			this.m_CanvasHeight				= 0;
			this.m_TextureWidth				= 0;
			this.m_TextureHeight			= 0;
			this.m_FrameBuffer				= null;
			float[] color					= new float[3];
			color.Initialize();
			this.m_CanvasBackColor			= color;
			this.m_ResultTex				= 0;
		}
		//-------------------------
		//	Public members
		//-------------------------
		public override void Init()
		{
			//
			// the quad's vertices are canvas pixels, with the origin at the top left
			//
			OpenGL.glViewport(0,0,this.m_CanvasWidth,this.m_CanvasHeight);
			OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
			OpenGL.glLoadIdentity();
			OpenGL.glOrtho(0,this.m_CanvasWidth,this.m_CanvasHeight,0,-1,1);
			OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
			OpenGL.glLoadIdentity();
			// The proxy and the light arrow leave depth testing on in the same context, and their
			// depth values would hide parts of the quad.
			OpenGL.glDisable(OpenGL.GL_DEPTH_TEST);
		}
		public override void Draw()
		{
			//
			// prepare drawing by clearing the window and texture env
			//
			OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT);
			// GL_REPLACE makes the quad take the texel colors as they are, ignoring the current
			// vertex color and lighting.
			OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
			OpenGL.glTexEnvf(OpenGL.GL_TEXTURE_ENV,OpenGL.GL_TEXTURE_ENV_MODE,
				OpenGL.GL_REPLACE);
			if (this.m_ResultTex == 0)
			{
				uint[] textures = new uint[1];
				OpenGL.glGenTextures(1,textures);
				this.m_ResultTex = textures[0];
			}
			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D,this.m_ResultTex);
			//
			// upload the frame buffer: RGB byte rows without padding, row 0 at the top like
			// texture row 0 and the bitmap of GetBitmap. Magnified texels stay square blocks and
			// minified ones are averaged, as in GetBitmap.
			//
			OpenGL.glPixelStorei(OpenGL.GL_UNPACK_ALIGNMENT,1);
			OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D,OpenGL.GL_TEXTURE_MIN_FILTER,OpenGL.GL_LINEAR);
			OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D,OpenGL.GL_TEXTURE_MAG_FILTER,OpenGL.GL_NEAREST);
			OpenGL.glTexImage2D(OpenGL.GL_TEXTURE_2D,0,OpenGL.GL_RGB,this.m_TextureWidth,this.m_TextureHeight,0,
				OpenGL.GL_RGB,OpenGL.GL_UNSIGNED_BYTE,this.m_FrameBuffer);
			//
			// push actual model view projection matrix
			//
			OpenGL.glPushMatrix();
			//
			// current model view matrix will be set to identity matrix
			//
			OpenGL.glLoadIdentity();
			//
			// draw the texture to the canvas
			//
			OpenGL.glBegin(OpenGL.GL_QUADS);
			// Texture corners 0..1 are mapped to canvas corners, so the whole texture is stretched
			// over the canvas whatever its own size.
			OpenGL.glTexCoord2d(0.0,0.0);
			OpenGL.glVertex2d(0.0,0.0);
			OpenGL.glTexCoord2d(1.0,0.0);
			OpenGL.glVertex2d(this.m_CanvasWidth,0.0);
			OpenGL.glTexCoord2d(1.0,1.0);
			OpenGL.glVertex2d(this.m_CanvasWidth,this.m_CanvasHeight);
			OpenGL.glTexCoord2d(0.0,1.0);
			OpenGL.glVertex2d(0.0,this.m_CanvasHeight);
			OpenGL.glEnd();
			//
			// pop the model view matrix and flush the pipe
			//
			OpenGL.glPopMatrix();
			// glFlush pushes the queued commands to the driver. Texturing is then disabled so
			// later drawing on the same context is not textured.
			OpenGL.glFlush();
			//
			// disable texturing
			//
			OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
		}
		//-------------------------
		//	Public sets
		//-------------------------
		public Color CanvasBackColor
		{
			set
			{
				// Writes into the existing array rather than replacing it, with the same /255
				// scaling as the constructors.
				this.m_CanvasBackColor[0]	= (Convert.ToSingle(value.R))/255;
				this.m_CanvasBackColor[1]	= (Convert.ToSingle(value.G))/255;
				this.m_CanvasBackColor[2]	= (Convert.ToSingle(value.B))/255;
			}
		}
		public short CanvasWidth
		{
			get
			{
				return this.m_CanvasWidth;
			}
			set
			{
				this.m_CanvasWidth = value;
			}
		}
		public short CanvasHeight
		{
			get
			{
				return this.m_CanvasHeight;
			}
			set
			{
				this.m_CanvasHeight = value;
			}
		}
		public short TextureWidth
		{
			get
			{
				return this.m_TextureWidth;
			}
			set
			{
				this.m_TextureWidth = value;
			}
		}
		public short TextureHeight
		{
			get
			{
				return this.m_TextureHeight;
			}
			set
			{
				this.m_TextureHeight = value;
			}
		}
		/// <summary>
		/// sets the Buffer containing the bits which should be displayed on the screen
		/// </summary>
		/// <param name="n_FrameBuffer"></param>
		public void setFrameBuffer(Byte[] n_FrameBuffer)
		{
			// Only the reference is stored. Draw uploads it to the texture.
			this.m_FrameBuffer = n_FrameBuffer;
		}
		/// <summary>
		/// gets the Buffer containing the bits which should be displayed on the screen
		/// </summary>
		/// <returns>Buffer containing the bits which should be displayed on the screen</returns>
		public Byte[] getFrameBuffer()
		{
			return this.m_FrameBuffer;
		}
		#endregion
		//_________________________________________________
		//-------------------------------------------------
		#region PUBLIC STATIC METHODS
		static public Bitmap GetBitmap(Byte[] n_FrameBuffer, int n_CanvasWidth, int n_CanvasHeight, int n_Resolution)
		{
			int index			= 0;
			double newSize;
			int columnOffset, rowOffset, sourceX = 0, sourceY = 0;	
			// factor compares the output width with the rendering resolution. For a canvas of 512
			// and a resolution of 256 it is 2, which takes the expanding branch.
			double factor		= (double)n_CanvasWidth/(double)n_Resolution;
			Bitmap myBitmap     = null;
			//
			// creating the bitmap
			//
			myBitmap			= new Bitmap(n_CanvasWidth, n_CanvasHeight);
			//
			if (factor >= 1)		//pixel doubling
			{
				// In this branch each output pixel takes the triple of the source pixel it covers.
				for(int y=0;y<n_CanvasHeight;y++)
				{
					for(int x=0;x<n_CanvasWidth;x++)
					{
						sourceX			= Convert.ToInt32(Math.Floor(x/factor));
						sourceY			= Convert.ToInt32(Math.Floor(y/factor));
						rowOffset		= sourceY*n_Resolution*3;
						columnOffset	= sourceX*3;
						index			= rowOffset+columnOffset;
						Color pixelColor = Color.FromArgb(n_FrameBuffer[index], n_FrameBuffer[index+1], n_FrameBuffer[index+2]);
						myBitmap.SetPixel(x, y, pixelColor);
					}
				}
				return myBitmap;
			}
			// Here factor is below 1, so newSize is the number of source samples per output pixel
			// along each axis. A canvas of 256 and a resolution of 512 give factor 0.5 and newSize
			// 2.
			newSize = 1/factor;
			index = 0;
			int r_sum = 0;
			int g_sum = 0;
			int b_sum = 0;
			for(int y=0;y<n_CanvasHeight;y++)
			{
				for(int x=0;x<n_CanvasWidth;x++)
				{
					r_sum = 0;
					g_sum = 0;
					b_sum = 0;
					int count = 0;
					// The two inner loops run from floor(x*newSize) to floor(x*newSize + newSize).
					// With newSize 2, that is two steps each, so the four RGB triples of the source
					// pixels under the output pixel are summed.
					for(int sampleX=Convert.ToInt32(Math.Floor(x*newSize));sampleX<Convert.ToInt32(Math.Floor(x*newSize+newSize));sampleX++)
					{
						for(int sampleY=Convert.ToInt32(Math.Floor(y*newSize));sampleY<Convert.ToInt32(Math.Floor(y*newSize+newSize));sampleY++)
						{
							index = (sampleY*n_Resolution+sampleX)*3;
							r_sum = r_sum + n_FrameBuffer[index++];
							g_sum = g_sum + n_FrameBuffer[index++];
							b_sum = b_sum + n_FrameBuffer[index++];
							count++;
						}
					}
					// The sums are divided by the number of samples summed and rounded to give the
					// average. For example, a red sum of 400 over 4 samples gives 100.
					r_sum = Convert.ToInt32(Math.Round(((float)r_sum)/count));
					g_sum = Convert.ToInt32(Math.Round(((float)g_sum)/count));
					b_sum = Convert.ToInt32(Math.Round(((float)b_sum)/count));
					Color retColor			= Color.FromArgb(r_sum, g_sum, b_sum);
					myBitmap.SetPixel(x, y, retColor);
				}
			}
			return myBitmap;
		}
		#endregion
	}
}
