using System;

using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Volume;

using System.Drawing;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels
{
    /// <summary>
    /// This shading model shades a to be processed object base on his color. It does not observe the lighting conditions.
    /// </summary>
    public class MipShadingModelSW : IShadingModel
    {
        private ushort m_DensityScope;

        private float[] m_BaseColor;

        /// <summary>
        /// This constructor creates a ShadingModel and takes as parameters such variables which are required to shade the object.
        /// </summary>
        /// <param name="n_DensityScope">Sets what is the counting range of Densities</param>
        /// <param name="n_Col">color</param>
        public MipShadingModelSW(ushort n_DensityScope, Color n_Col)
        {
            this.m_DensityScope = n_DensityScope;

            this.m_BaseColor = new float[3];

            // get color
            m_BaseColor[0] = (float)n_Col.R / 255;
            m_BaseColor[1] = (float)n_Col.G / 255;
            m_BaseColor[2] = (float)n_Col.B / 255;
        }

        /// <summary>
        /// This constructor creates a ShadingModel and takes as parameters such variables which are required to shade the object.
        /// </summary>
        public MipShadingModelSW()
        {
            this.m_DensityScope = DataLoader.DensityScope;
            this.m_BaseColor = new float[3];
        }

        /// <summary>
        /// getter for shading color
        /// </summary>
        public System.Drawing.Color Col
        {
            get { return Color.FromArgb(Convert.ToInt32(Math.Round(m_BaseColor[0] * 255)), Convert.ToInt32(Math.Round(m_BaseColor[1] * 255)), Convert.ToInt32(Math.Round(m_BaseColor[2] * 255))); }
        }

        /// <summary>
        /// Sets the required color(base color and shading color) and opacity for each sample
        /// </summary>
        /// <param name="n_RaySample">RaySample to shade</param>
        /// <returns>shaded RaySample</returns>         
        public virtual RaySample doShading(RaySample n_RaySample)
        {
            float[] Color = null;
            //opacity defines the gray level
            float opacity = n_RaySample.Opacity;
            Color = new float[3];
            Color[0] = opacity * m_BaseColor[0];
            Color[1] = opacity * m_BaseColor[1];
            Color[2] = opacity * m_BaseColor[2];
            n_RaySample.Color = Color;
            return n_RaySample;
        }
    }
}
