using System;
using System.Runtime.InteropServices;

using CsGL.OpenGL;

using IDVR.Tools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.HWVolumeRenderer
{
    /// <summary>
    /// This class handels the creation of textures (volume data texture, entry point  texture, and so on)
    /// </summary>
    public class GLSLShaderDataManager
    {
        #region member variables
        /// <summary>
        /// texture ID of the density texture
        /// <remarks> Could be a regular grid or a block compressed texture.</remarks>
        /// </summary>
        private uint m_Density_tex;

        /// <summary>
        /// texture ID of the entry points as rgb texture
        /// </summary>
        private uint m_EntryPoint_tex;

        /// <summary>
        /// texture ID of the transfer function texture
        /// </summary>
        private uint m_TransferFunction_tex;

        /// <summary>
        /// texture ID of the object id texture
        /// </summary>
        private uint m_ObjectID_tex;


        /// <summary>
        /// maximal number of samples along the viewing ray that will be taken
        /// <remarks>
        /// This value must be uploaded into the corresponding fragment shader as uniform variable.
        /// </remarks>
        /// </summary>
        private uint m_MaxNumOfSamples;


        /// <summary>
        /// Use this value as Filter-Type. Filter type is nearest neighbor interpolation.
        /// </summary>
        public const byte NEARESTNEIGHBOUR = 0;

        /// <summary>
        /// Use this value as Filter-Type. Filter type is trilinear.
        /// </summary>
        public const byte TRILINEAR = 1;
        #endregion

        /// <summary>
        /// calculate the intersection point of the view direction vector with a given axis-aligned bounding box 
        /// </summary>
        /// <param name="n_StartPoint">start point of the view direction vector</param>
        /// <param name="n_ViewDirection">view direction unit vector</param>
        /// <param name="n_VolumeDimension">dimension of the volume which defines the bounding box</param>
        /// <returns>
        /// array of the intersection points.<br />
        /// The first element is the closest, the second element the farthest intersection point.
        /// Both elements are null when less than two intersection points were found.
        /// </returns>
        private Vector3[] calculate_IntersectionPoints(Vector3 n_StartPoint, Vector3 n_ViewDirection, ushort[] n_VolumeDimension)
        {
            double a = 0.0, b = 0.0, c = 0.0, d = 0.0, t = -1.0;

            Vector3 IntersectionPoint = null;

            System.Collections.ArrayList Intersections = null;
            double[] DistanceArray = null;

            Vector3[] IntersectionArray = null;
            double MaxDistance, MinDistance;
            int MaxDistanceIndex, MinDistanceIndex, ii;

            Intersections = new System.Collections.ArrayList(6);
            IntersectionArray = new Vector3[2];

            //1. ebene
            a = 1.0;
            b = 0.0;
            c = 0.0;
            d = -1.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.Y >= 1.0 && IntersectionPoint.Y <= (n_VolumeDimension[1] - 2)) && (IntersectionPoint.Z >= 1.0 && IntersectionPoint.Z <= (n_VolumeDimension[2] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            //2. ebene
            a = 1.0;
            b = 0.0;
            c = 0.0;
            d = -n_VolumeDimension[0] + 2.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.Y >= 1.0 && IntersectionPoint.Y <= (n_VolumeDimension[1] - 2)) && (IntersectionPoint.Z >= 1.0 && IntersectionPoint.Z <= (n_VolumeDimension[2] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            //3. ebene
            t = -1.0; //a plane parallel to the view gives no intersection
            a = 0.0;
            b = 1.0;
            c = 0.0;
            d = -1.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.X >= 1.0 && IntersectionPoint.X <= (n_VolumeDimension[0] - 2)) && (IntersectionPoint.Z >= 1.0 && IntersectionPoint.Z <= (n_VolumeDimension[2] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            //4. ebene
            a = 0.0;
            b = 1.0;
            c = 0.0;
            d = -n_VolumeDimension[1] + 2.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.X >= 1.0 && IntersectionPoint.X <= (n_VolumeDimension[0] - 2)) && (IntersectionPoint.Z >= 1.0 && IntersectionPoint.Z <= (n_VolumeDimension[2] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            //5. ebene
            t = -1.0; //a plane parallel to the view gives no intersection
            a = 0.0;
            b = 0.0;
            c = 1.0;
            d = -1.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.X >= 1.0 && IntersectionPoint.X <= (n_VolumeDimension[0] - 2)) && (IntersectionPoint.Y >= 1.0 && IntersectionPoint.Y <= (n_VolumeDimension[1] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            //6. ebene
            a = 0.0;
            b = 0.0;
            c = 1.0;
            d = -n_VolumeDimension[2] + 2.0;

            if ((a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z) != 0.0)
                t = -(a * n_StartPoint.X + b * n_StartPoint.Y + c * n_StartPoint.Z + d) / (a * n_ViewDirection.X + b * n_ViewDirection.Y + c * n_ViewDirection.Z);

            if (t >= 0.0)
            {
                IntersectionPoint = Vector3.Addition(n_StartPoint, n_ViewDirection.multSkalar(t));

                if ((IntersectionPoint.X >= 1.0 && IntersectionPoint.X <= (n_VolumeDimension[0] - 2)) && (IntersectionPoint.Y >= 1.0 && IntersectionPoint.Y <= (n_VolumeDimension[1] - 2)))
                {
                    Intersections.Add(IntersectionPoint);
                }
            }

            if (Intersections.Count > 1)
            {
                DistanceArray = new double[Intersections.Count];
                DistanceArray.Initialize();

                // die entfernungen vom start-punkt auf dem blickstrahl zu allen ermittelten schnittpunkten berechnen
                for (ii = 0; ii < DistanceArray.Length; ii++)
                {
                    DistanceArray[ii] = Vector3.Subtraction((Vector3)Intersections[ii], n_StartPoint).magnitude();
                }

                MinDistance = double.MaxValue;
                MaxDistance = double.MinValue;

                MaxDistanceIndex = -1;
                MinDistanceIndex = -1;

                for (ii = 0; ii < DistanceArray.Length; ii++)
                {
                    if (DistanceArray[ii] < MinDistance)
                    {
                        MinDistance = DistanceArray[ii];
                        MinDistanceIndex = ii;
                    }

                    if (DistanceArray[ii] > MaxDistance)
                    {
                        MaxDistance = DistanceArray[ii];
                        MaxDistanceIndex = ii;
                    }
                }

                IntersectionArray[0] = (Vector3)(Intersections[MinDistanceIndex]);

                IntersectionArray[1] = (Vector3)(Intersections[MaxDistanceIndex]);

            }
            else
            {
                IntersectionArray[1] = null;
                IntersectionArray[0] = null;
            }

            Intersections = null;

            return IntersectionArray;
        }


        /// <summary>
        /// the constructor
        /// </summary>
        public GLSLShaderDataManager()
        {
            m_Density_tex = 0;
            m_EntryPoint_tex = 0;
            m_TransferFunction_tex = 0;
            m_ObjectID_tex = 0;
            m_MaxNumOfSamples = 0;
        }

        /// <summary>
        /// creates a OpenGL texture object for the transferfunction from a transferfunction object
        /// </summary>
        /// <param name="n_Tranferfunction">the transferfunction object with the information covering the colors and alphavalues</param>
        /// <param name="n_ObjectID">the ID of the object</param>
        public unsafe void createTransferFunctionTextureObjectFromDataset(Transferfunction n_Tranferfunction, ushort n_ObjectID)
        {
            float[] TFColors = null;

            ushort tfDimension = (ushort)n_Tranferfunction.FunctionLength;

            float* TextureData = (float*)Marshal.AllocHGlobal(4 * sizeof(float) * tfDimension);


            for (int ii = 0; ii < n_Tranferfunction.FunctionLength; ii++)
            {
                TFColors = n_Tranferfunction.getColor(ii);

                TextureData[4 * ii + 0] = TFColors[0];
                TextureData[4 * ii + 1] = TFColors[1];
                TextureData[4 * ii + 2] = TFColors[2];
                TextureData[4 * ii + 3] = n_Tranferfunction.getOpacity(ii);
            }

            // texture object for the Transferfunction
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_1D, m_TransferFunction_tex);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);

            OpenGL.glTexImage1D(OpenGL.GL_TEXTURE_1D, 0, OpenGL.GL_RGBA, n_Tranferfunction.FunctionLength, 0, OpenGL.GL_RGBA, OpenGL.GL_FLOAT, TextureData);

            Marshal.FreeHGlobal((IntPtr)TextureData);
        }

        /// <summary>
        /// creates a OpenGL texture object for the transferfunction  on the base of interpolation
        /// </summary>
        /// <param name="n_Color">color value</param>
        /// <param name="n_TransferfunctionLength">the length of the transferfunction</param>
        public unsafe void createTransferFunctionTextureObjectFromInterpolation(System.Drawing.Color n_Color, ushort n_TransferfunctionLength)
        {
            float FunctionParameter;
            float[] ZeroColor = new float[Module.COLOR_COMPONENT_COUNT];
            float[] ColorDifference = new float[Module.COLOR_COMPONENT_COUNT];
            int ii;

            ZeroColor.Initialize();
            ZeroColor[0] = 0f;
            ZeroColor[1] = 0f;
            ZeroColor[2] = 0f;

            ColorDifference.Initialize();
            ColorDifference[0] = ((float)n_Color.R) / 255f;
            ColorDifference[1] = ((float)n_Color.G) / 255f;
            ColorDifference[2] = ((float)n_Color.B) / 255f;

            FunctionParameter = 0;

            float* TextureData = (float*)Marshal.AllocHGlobal(4 * sizeof(float) * n_TransferfunctionLength);

            for (ii = 0; ii < n_TransferfunctionLength; ii++)
            {
                FunctionParameter = System.Convert.ToSingle(ii) / System.Convert.ToSingle(n_TransferfunctionLength);

                // TransFunc Col calculation f(x) = (1 - x) * ZeroColor + x * Color
                TextureData[4 * ii + 0] = (((1 - FunctionParameter) * ZeroColor[0]) + (FunctionParameter * ColorDifference[0]));
                TextureData[4 * ii + 1] = (((1 - FunctionParameter) * ZeroColor[1]) + (FunctionParameter * ColorDifference[1]));
                TextureData[4 * ii + 2] = (((1 - FunctionParameter) * ZeroColor[2]) + (FunctionParameter * ColorDifference[2]));
                TextureData[4 * ii + 3] = FunctionParameter;
            }

            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_1D, m_TransferFunction_tex);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_1D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);

            OpenGL.glTexImage1D(OpenGL.GL_TEXTURE_1D, 0, OpenGL.GL_RGBA, n_TransferfunctionLength, 0, OpenGL.GL_RGBA, OpenGL.GL_FLOAT, TextureData);

            Marshal.FreeHGlobal((IntPtr)TextureData);
        }

        /// <summary>
        /// compute the entry point for each ray from the volume dataset.
        /// </summary>
        /// <param name="n_Dataset">The dataset which shall be rendered.</param>
        /// <param name="n_ImagePlane">Imageplane to the actual camera settings. </param>
        /// <param name="n_RaySampleDistance">The sample distance.</param>
        /// <remarks>
        /// Each entry point <i>entryPoints[i]</i> is interpreted as a 3D Vector:<br />
        /// <code>
        /// --
        /// entryPoints[i].X
        /// entryPoints[i].Y
        /// entryPoints[i].Z
        /// --
        /// </code>
        /// </remarks>
        public unsafe void createEntryPointTextureObject(VolumeData n_Dataset, ImagePlane n_ImagePlane, float n_RaySampleDistance)
        {
            float IntersectionDistance;
            float MaxIntersectionLength = 0f;
            int x, y;
            int TexelOffset;

            Vector3 Pixel3DCoordinate = null;

            Vector3[] IntersectionPoint = null;

            ushort ImagePlaneResolution = (ushort)n_ImagePlane.Resolution;

            float* entryPoints = (float*)Marshal.AllocHGlobal(4 * sizeof(float) * ImagePlaneResolution * ImagePlaneResolution);

            for (y = 0; y < ImagePlaneResolution; y++)
                for (x = 0; x < ImagePlaneResolution; x++)
                {
                    TexelOffset = 4 * (y * ImagePlaneResolution + x);

                    // die 3D-Koordinate des Pixels im 3D-Raum bzw. innerhalb der Kamera, berechnen
                    Pixel3DCoordinate = Vector3.Addition(n_ImagePlane.getCurrentLeftBottomPoint(), n_ImagePlane.getHorizontalViewVector().multSkalar((double)x + 0.5));
                    Pixel3DCoordinate = Vector3.Addition(Pixel3DCoordinate, n_ImagePlane.getVerticalViewVector().multSkalar((double)y + 0.5));

                    // berechnung des/der Schnittpunkte(s) des Blickstrahls mit der Volume-BBOX
                    IntersectionPoint = this.calculate_IntersectionPoints(Pixel3DCoordinate, n_ImagePlane.ViewDirection, n_Dataset.VolumeDimension);

                    if (IntersectionPoint[0] == null && IntersectionPoint[1] == null)
                    {
                        entryPoints[TexelOffset + 0] = 0f;
                        entryPoints[TexelOffset + 1] = 0f;
                        entryPoints[TexelOffset + 2] = 0f;
                        entryPoints[TexelOffset + 3] = 0f;

                        continue;
                    }
                    // die Entfernung der beiden Schnittpunkte auf dem Sichtstrahl im Volume-Container, ausrechnen
                    IntersectionDistance = System.Convert.ToSingle(Math.Floor((Vector3.Subtraction(IntersectionPoint[1],IntersectionPoint[0])).magnitude() / (double)n_RaySampleDistance));
                    
                    MaxIntersectionLength = Math.Max(MaxIntersectionLength, IntersectionDistance);

                    entryPoints[TexelOffset + 0] = (float)IntersectionPoint[0].X;
                    entryPoints[TexelOffset + 1] = (float)IntersectionPoint[0].Y;
                    entryPoints[TexelOffset + 2] = (float)IntersectionPoint[0].Z;
                    entryPoints[TexelOffset + 3] = IntersectionDistance;
                 }

            // create  texture object
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, m_EntryPoint_tex);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
            OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);

            OpenGL.glTexImage2D(OpenGL.GL_TEXTURE_2D, 0, OpenGL.GL_RGBA, (int)ImagePlaneResolution, (int)ImagePlaneResolution, 0, OpenGL.GL_RGBA, OpenGL.GL_FLOAT, entryPoints);

            // die gesamt anzahl der samples entlang des sichtstrahls im voume-container, setzten
            m_MaxNumOfSamples = (uint)MaxIntersectionLength;

            Marshal.FreeHGlobal((IntPtr)entryPoints);
        }


        #region get methods
        /// <summary>
        /// the OpenGL ID of the density texture object.
        /// </summary>
        /// <returns>texture id - if return value zero, than an error was occured.</returns>
        public uint DensityTexture
        {
            get
            {
                return m_Density_tex;
            }
        }

        /// <summary>
        /// the OpenGL ID of the object id texture object.
        /// </summary>
        /// <returns>texture id - if return value zero, than an error was occured.</returns>
        public uint ObjectIDTexture
        {
            get
            {
                return m_ObjectID_tex;
            }
        }

        /// <summary>
        /// the OpenGL ID of the transfer function texture object.
        /// </summary>
        /// <returns>texture id - if return value zero, than an error was occured.</returns>
        public uint TransferFunctionTexture
        {
            get
            {
                return m_TransferFunction_tex;
            }
        }

        /// <summary>
        /// the OpenGL ID of the entry point texture object.
        /// </summary>
        /// <returns>texture id - if return value zero, than an error was occured.</returns>
        public uint EntryPointTexture
        {
            get
            {
                return m_EntryPoint_tex;
            }
        }
        #endregion
    }
}
