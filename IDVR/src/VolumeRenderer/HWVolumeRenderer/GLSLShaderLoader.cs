using System;
using System.IO;
using System.Runtime.InteropServices;

using CsGL.OpenGL;

namespace IDVR.VolumeRenderer.HWVolumeRenderer
{
    /// <summary>
    /// Diese Klasse lädt, übersetzt und linkt die Shader für die GPU-Raycasting Methode.
    /// </summary>
    public class GLSLShaderLoader
    {
        /// <summary>
        /// Shaderobjekt für den MIP-Shader.
        /// </summary>
        private int m_MipFragObject = default(int);

        /// <summary>
        /// Shaderobjekt für den DVR-Shader.
        /// </summary>
        private int m_PhongDVRFragObject = default(int);

        /// <summary>
        /// Shaderobjekt für den Contour-Shader.
        /// </summary>
        private int m_ContourFragObject = default(int);

        /// <summary>
        /// Shaderobjekt für den 3D-Phong-Shader.
        /// </summary>
        private int m_ToneFragObject = default(int);

        /// <summary>
        /// Programm objekt des MIP-Shaderbildes.
        /// </summary>
        private int m_MipProgrammObject = default(int);

        /// <summary>
        /// Programm objekt des DVR-Shaderbildes.
        /// </summary>
        private int m_PhongProgrammObject = default(int);

        /// <summary>
        /// Programm objekt des Contour-Shaderbildes.
        /// </summary>
        private int m_ContourProgrammObject = default(int);

        /// <summary>
        /// Programm objekt des 3D-Phong-Shaderbildes.
        /// </summary>
        private int m_ToneProgrammObject = default(int);


        #region write to log file
        /// <summary>
        /// Dateiname für eine entsprechende LogFile.
        /// </summary>
        private string m_LogFilename = default(string);
        #endregion

        #region Shaderart
        /// <summary>
        /// Kennung für den Phong_DVR-Shader.
        /// </summary>
        public const byte PHONG_DVR_SHADER = 0;

        /// <summary>
        /// Kennung für den MIP-Shader.
        /// </summary>
        public const byte MIPSHADER = 1;

        /// <summary>
        /// Kennung für den Contour/Silhouettenshader.
        /// </summary>
        public const byte CONTOURSHADER = 2;

        /// <summary>
        /// Kennung für den Phong-3D-Shader.
        /// </summary>
        public const byte TONESHADER = 3;
        #endregion


        // read the shaders from file
        private unsafe sbyte* readShaderSource(string n_Filename)
        {
            string ShaderSource = null;
            int i;
            sbyte* ShaderSourceBytes = null;

            StreamReader SourceFileStream = null;

            if (!n_Filename.EndsWith(".frag"))
                throw new Exception("The choosen fragment source file does not end with \".frag\"");

            //
            // Open the file and read its whole contents
            //
            try
            {
                SourceFileStream = File.OpenText(n_Filename);
                ShaderSource = SourceFileStream.ReadToEnd();

                if (ShaderSource.Length == 0)
                    throw new Exception("The source code of \"" + n_Filename + "\" seems to be empty.");

                //
                // Finally copy the string contents to a zero-terminated byte array and return that array.
                //
                char[] ShaderSourceArray = ShaderSource.ToCharArray();
                ShaderSourceBytes = (sbyte*)Marshal.AllocHGlobal(ShaderSourceArray.Length + 1);

                for (i = 0; i < ShaderSourceArray.Length; i++)
                {
                    ShaderSourceBytes[i] = (sbyte)ShaderSourceArray[i];
                }
                ShaderSourceBytes[ShaderSourceArray.Length] = 0;
            }
            catch (Exception)
            {
                throw new Exception("An error during reading the fragment shader code has occurd at \"" + n_Filename + "\".");
            }
            finally
            {
                if (SourceFileStream != null)
                    SourceFileStream.Close();
            }

            return ShaderSourceBytes;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool printOpenGLError(sbyte* n_Filename, int n_Line)
        {
            // Returns true if an OpenGL error occurred, false otherwise.

            bool retCode = false;
            uint glErr;

            var LogfileStream = File.AppendText(m_LogFilename);

            glErr = OpenGL.glGetError();
            while (glErr != OpenGL.GL_NO_ERROR)
            {
                LogfileStream.WriteLine("OpenGL error has occured in \"" + new string(n_Filename) + "\" @ line " + n_Line.ToString() + " : " + GLU.gluErrorString(glErr));
                retCode = true;
                glErr = OpenGL.glGetError();
            }

            LogfileStream.Close();

            return retCode;
        }

        /// <summary>
        /// Der Konstruktor.
        /// </summary>
        /// <param name="n_LogFilename">Der Dateiname für das Log-File.</param>
        public GLSLShaderLoader(string n_LogFilename)
        {
            // some initialisation 
            m_MipFragObject = 0;
            m_MipProgrammObject = 0;

            m_PhongDVRFragObject = 0;
            m_PhongProgrammObject = 0;

            m_ContourFragObject = 0;
            m_ContourProgrammObject = 0;

            m_ToneFragObject = 0;
            m_ToneProgrammObject = 0;

            // the log file name
            m_LogFilename = n_LogFilename;
        }
    }
}
