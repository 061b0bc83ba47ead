using System;
using System.Drawing;
using IDVR.Tools;
using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Volume.DataStructures;
using IDVR.Volume;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels
{
    /// <summary>
    /// Implements the CPU part of the tone shading model concept for interactive technical illustration.
    /// </summary>
    public class ToneShadingModelSW : IShadingModel
    {
        #region Tone Shading Member

        /// <summary>
        /// The density scope of the data.
        /// </summary>
        private ushort m_DensityScope;

        /// <summary>
        /// The direction the light shines at.
        /// </summary>
        private Vector3 m_LightDirection;

        /// <summary>
        /// The magnitude that a gradient must meet or exceed to perform the technical shading.
        /// </summary>
        private double m_GradientMagnitudeThreshold;

        /// <summary>
        /// The percentage of reflectivity of the redish shading.
        /// </summary>
        private double m_KWarm;

        /// <summary>
        /// The percentage of reflectivity of the bluish shading.
        /// </summary>
        private double m_KCold;

        /// <summary>
        /// The red shading color - multiply with <c>double</c> <c>m_KWarm</c> to get the correct color.
        /// </summary>
        private float[] m_WarmColor;

        /// <summary>
        /// The blue shading color - multiply with <c>double</c> <c>m_KCold</c> to get the correct color.
        /// </summary>
        private float[] m_ColdColor;

        /// <summary>
        /// The proportional influence of the tone shading compared to the transferfunction color.
        /// </summary>
        private float m_KTF;

        /// <summary>
        /// The <c>TransferFunction</c> to use for an additional density based color.
        /// </summary>
        private Transferfunction m_TransferFunc;

        #endregion


        /// <summary>
        /// Constructor that sets the <c>m_DensityScope</c>,
        /// <c>m_GradientMagnitudeThreshold</c>, <c>m_KWarm</c>, <c>m_WarmColor</c>,
        /// <c>m_KCold</c>, <c>m_ColdColor</c>, <c>m_LightDirection</c>,
        /// <c>m_KTF</c> and <c>m_TransferFunc</c> members.
        /// </summary>
        /// <param name="n_DensityScope">The density scope of the data.</param>
        /// <param name="n_GradientMagnitudeThreshold">The magnitude that a gradient must meet or exceed to perform the technical shading.</param>
        /// <param name="n_KWarm">The percentage of the redish shading.</param>
        /// <param name="n_CWarm">The redish shading color.</param>
        /// <param name="n_KCold">The percentage of the bluish shading.</param>
        /// <param name="n_CCold">The bluish shading color.</param>
        /// <param name="n_LightDirection">The direction the light shines at.</param>
        /// <param name="n_KTF">The proportional influence of the transferfunction color.</param>
        /// <param name="n_TransferFunc">The transferfunction for the density based color.</param>
        public ToneShadingModelSW(
            ushort n_DensityScope,
            double n_GradientMagnitudeThreshold,
            double n_KWarm,
            Color n_CWarm,
            double n_KCold,
            Color n_CCold,
            Vector3 n_LightDirection,
            float n_KTF,
            Transferfunction n_TransferFunc)
        {
            m_DensityScope = n_DensityScope;
            m_GradientMagnitudeThreshold = n_GradientMagnitudeThreshold;
            m_KWarm = n_KWarm;
            m_KCold = n_KCold;
            m_LightDirection = n_LightDirection;

            m_WarmColor = new float[3];
            m_WarmColor.Initialize();
            m_WarmColor[0] = (float)n_CWarm.R / 255.0f;
            m_WarmColor[1] = (float)n_CWarm.G / 255.0f;
            m_WarmColor[2] = (float)n_CWarm.B / 255.0f;

            m_ColdColor = new float[3];
            m_ColdColor.Initialize();
            m_ColdColor[0] = (float)n_CCold.R / 255.0f;
            m_ColdColor[1] = (float)n_CCold.G / 255.0f;
            m_ColdColor[2] = (float)n_CCold.B / 255.0f;

            m_TransferFunc = n_TransferFunc;
            m_KTF = n_KTF;
        }

        /// <summary>
        /// Constructor that sets the <c>m_DensityScope</c>,
        /// <c>m_GradientMagnitudeThreshold</c>, <c>m_KWarm</c>, <c>m_WarmColor</c>,
        /// <c>m_KCold</c>, <c>m_ColdColor</c> and <c>m_LightDirection</c> members
        /// without a transferfunction.
        /// </summary>
        /// <param name="n_DensityScope">The density scope of the data.</param>
        /// <param name="n_GradientMagnitudeThreshold">The magnitude that a gradient must meet or exceed to perform the technical shading.</param>
        /// <param name="n_KWarm">The percentage of the redish shading.</param>
        /// <param name="n_CWarm">The redish shading color.</param>
        /// <param name="n_KCold">The percentage of the bluish shading.</param>
        /// <param name="n_CCold">The bluish shading color.</param>
        /// <param name="n_LightDirection">The direction the light shines at.</param>
        public ToneShadingModelSW(
            ushort n_DensityScope,
            double n_GradientMagnitudeThreshold,
            double n_KWarm,
            Color n_CWarm,
            double n_KCold,
            Color n_CCold,
            Vector3 n_LightDirection)
        {
            m_DensityScope = n_DensityScope;
            m_GradientMagnitudeThreshold = n_GradientMagnitudeThreshold;
            m_KWarm = n_KWarm;
            m_KCold = n_KCold;
            m_LightDirection = n_LightDirection;

            m_WarmColor = new float[3];
            m_WarmColor.Initialize();
            m_WarmColor[0] = (float)n_CWarm.R / 255.0f;
            m_WarmColor[1] = (float)n_CWarm.G / 255.0f;
            m_WarmColor[2] = (float)n_CWarm.B / 255.0f;

            m_ColdColor = new float[3];
            m_ColdColor.Initialize();
            m_ColdColor[0] = (float)n_CCold.R / 255.0f;
            m_ColdColor[1] = (float)n_CCold.G / 255.0f;
            m_ColdColor[2] = (float)n_CCold.B / 255.0f;

            m_TransferFunc = null;
            m_KTF = 0.0f;
        }

        /// <summary>
        /// Initializes the <c>ToneShadingModelSW</c> members
        /// with the default values of the <c>DataLoader</c>.
        /// </summary>
        public ToneShadingModelSW()
        {
            m_DensityScope = DataLoader.DensityScope;
            m_GradientMagnitudeThreshold = DataLoader.Default_ToneMagnitudeThreshold;
            m_KWarm = DataLoader.Default_ToneKWarm;
            m_KCold = DataLoader.Default_ToneKCold;
            m_LightDirection = null;

            m_WarmColor = new float[3];
            m_WarmColor.Initialize();
            m_WarmColor[0] = (float)DataLoader.Default_ToneWarmColor.R / 255.0f;
            m_WarmColor[1] = (float)DataLoader.Default_ToneWarmColor.G / 255.0f;
            m_WarmColor[2] = (float)DataLoader.Default_ToneWarmColor.B / 255.0f;

            m_ColdColor = new float[3];
            m_ColdColor.Initialize();
            m_ColdColor[0] = (float)DataLoader.Default_ToneColdColor.R / 255.0f;
            m_ColdColor[1] = (float)DataLoader.Default_ToneColdColor.G / 255.0f;
            m_ColdColor[2] = (float)DataLoader.Default_ToneColdColor.B / 255.0f;

            m_TransferFunc = Transferfunction.CreateGeneralTransfer(m_DensityScope);
            m_KTF = DataLoader.Default_ToneKTF;
        }

        #region IShadingModel Member

        /// <summary>
        /// Calculates a <c>RaySample</c> with technical shading.
        /// </summary>
        /// <param name="n_RaySample">The <c>RaySample</c> that was retrieved either by volume sampling or GPU shading.</param>
        /// <returns>A <c>RaySample</c> with technical shading.</returns>
        public virtual RaySample doShading(RaySample n_RaySample)
        {
            float[] tmpR = null;
            float tmpNL;

            tmpR = new float[3];
            tmpR.Initialize();

            tmpNL = (float)(n_RaySample.Gradient.GradientVector.dotProd(m_LightDirection));

            // if the scaled gradient has a greater magnitude than the threshold, shade pixel: warm towards the light, cold away from it
            if (n_RaySample.Gradient.ScaledLength >= m_GradientMagnitudeThreshold)
            {
                tmpR[0] = ((1.0f + tmpNL) / 2.0f) * (float)m_KWarm * m_WarmColor[0] + (1.0f - ((1.0f + tmpNL) / 2.0f)) * (float)m_KCold * m_ColdColor[0];
                tmpR[1] = ((1.0f + tmpNL) / 2.0f) * (float)m_KWarm * m_WarmColor[1] + (1.0f - ((1.0f + tmpNL) / 2.0f)) * (float)m_KCold * m_ColdColor[1];
                tmpR[2] = ((1.0f + tmpNL) / 2.0f) * (float)m_KWarm * m_WarmColor[2] + (1.0f - ((1.0f + tmpNL) / 2.0f)) * (float)m_KCold * m_ColdColor[2];
            }
            // else return black or far away color
            else
            {
                tmpR[2] = 0.0f;
                tmpR[1] = 0.0f;
                tmpR[0] = 0.0f;
            }




            if (m_TransferFunc != null)
            {
                tmpR[0] = ((1.0f - m_KTF) * tmpR[0]) + (m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[0]);
                tmpR[1] = ((1.0f - m_KTF) * tmpR[1]) + (m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[1]);
                tmpR[2] = ((1.0f - m_KTF) * tmpR[2]) + (m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[2]);
            }

            n_RaySample.Color = tmpR;
            return n_RaySample;
        }

        #endregion

        #region Getter & Setter

        /// <summary>
        /// Sets the <c>m_LightDirection</c> member.
        /// </summary>
        public Vector3 LightDirection
        {
            set
            {
                m_LightDirection = value;
            }
        }

        /// <summary>
        /// Gets the <c>m_GradientMagnitudeThreshold</c> member.
        /// </summary>
        public double ToneGradientMagnitudeThreshold
        {
            get
            {
                return m_GradientMagnitudeThreshold;
            }
        }

        /// <summary>
        /// Gets the <c>m_KWarm</c> member.
        /// </summary>
        public double ToneKWarm
        {
            get
            {
                return m_KWarm;
            }
        }

        /// <summary>
        /// Gets the <c>m_KCold</c> member.
        /// </summary>
        public double ToneKCold
        {
            get
            {
                return m_KCold;
            }
        }

        /// <summary>
        /// Gets the <c>m_WarmColor</c> member.
        /// </summary>
        public Color ToneWarmColor
        {
            get
            {
                Color tmpColor;

                tmpColor = Color.FromArgb(
                    Convert.ToInt32(Math.Round(m_WarmColor[0] * 255.0)),
                    Convert.ToInt32(Math.Round(m_WarmColor[1] * 255.0)),
                    Convert.ToInt32(Math.Round(m_WarmColor[2] * 255.0)));

                return tmpColor;
            }
        }

        /// <summary>
        /// Gets the <c>m_ColdColor</c> member.
        /// </summary>
        public Color ToneColdColor
        {
            get
            {
                Color tmpColor;

                tmpColor = Color.FromArgb(
                    Convert.ToInt32(Math.Round(m_ColdColor[0] * 255.0)),
                    Convert.ToInt32(Math.Round(m_ColdColor[1] * 255.0)),
                    Convert.ToInt32(Math.Round(m_ColdColor[2] * 255.0)));

                return tmpColor;
            }
        }


        public float ToneKTF
        {
            get
            {
                return m_KTF;
            }
        }

        #endregion
    }
}
