/*
 * Shades one ray sample for contour rendering: where the gradient magnitude reaches the threshold,
 * edge strength (1 − |n·v|)^exponent scales the base color and becomes the opacity, otherwise the
 * sample is black and transparent. When a transfer function is present, its color at the sample's
 * density is blended in by the tone factor and its opacity replaces the edge-based one. The view
 * direction has to be set through ViewDirection before doShading runs, because the edge term reads
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Tools;

using IDVR.Interfaces;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels
{
    public class ContourShadingModelSW : IShadingModel 
    {
        #region private variables
        private short m_DensityScope; //Dichtewert, der gerade gerendert werden soll
        private double m_Exponent;
        private double m_GradientMagnitudeThreshold;
        private Vector3 m_View;
        private float[] m_BaseColor;
        private float m_KTF; //Tone Shading Faktor
        private Transferfunction m_TransferFunc;
        #endregion

        #region constructors

        public ContourShadingModelSW(ushort n_DensityScope, double n_GradientMagnitudeThreshold, double n_Exponent, Color n_Col, float n_KTF, Transferfunction n_TransferFunc)
        {
            m_DensityScope = (short)n_DensityScope;
            m_GradientMagnitudeThreshold = n_GradientMagnitudeThreshold;
            m_Exponent = n_Exponent;

            m_BaseColor = new float[3];
            // Channels are kept as fractions 0..1, so R = 128 becomes about 0.502; the Col getter
            // converts them back.
            m_BaseColor[0] = n_Col.R / 255.0f;
            m_BaseColor[1] = n_Col.G / 255.0f;
            m_BaseColor[2] = n_Col.B / 255.0f;

            m_TransferFunc = n_TransferFunc;
            m_KTF = n_KTF;
        }
        
        public ContourShadingModelSW(ushort n_DensityScope, double n_GradientMagnitudeThreshold, double n_Exponent, Color n_Col)
        {
            m_DensityScope = (short)n_DensityScope;
            m_GradientMagnitudeThreshold = n_GradientMagnitudeThreshold;
            m_Exponent = n_Exponent;

            m_BaseColor = new float[3];
            m_BaseColor[0] = n_Col.R / 255.0f;
            m_BaseColor[1] = n_Col.G / 255.0f;
            m_BaseColor[2] = n_Col.B / 255.0f;
            // Without a transfer function, doShading skips the tone blend and keeps the edge-based
            // opacity.
            m_TransferFunc = null;
            m_KTF = 0f;
        }

        //Default-Konstruktor
        //Defaultwerte für Transferfunktion besorgen:
        public ContourShadingModelSW()
        {
            m_DensityScope = (short)DataLoader.DensityScope;

            m_GradientMagnitudeThreshold = DataLoader.Default_ContourGradientThreshold;
            m_Exponent = DataLoader.Default_ContourExponent;
                
            // The base color stays at zero here, so the contour term adds only black and any color
            // comes from the transfer function, weighted by the tone factor.
            m_BaseColor = new float[3];

            m_TransferFunc = Transferfunction.CreateGeneralTransfer((ushort)m_DensityScope);
            m_KTF = DataLoader.Default_ToneKTF;
        }


        #endregion

        #region public methods

        public virtual RaySample doShading(RaySample n_RaySample)
        {
            float[] c = null;
            double exp;

            // Worked example: |n·v| of 0.5 with exponent 2 gives strength 0.25, while a gradient
            // perpendicular to the view gives |n·v| = 0 and strength 1, meaning full base color
            // and full opacity.
            c = new float[3]{0,0,0};
            //PreProcessing
            if ( n_RaySample.Gradient.ScaledLength >= m_GradientMagnitudeThreshold )
            {
                //Kantenstärke = (1-|n.v|)^exp
                exp = Math.Pow(1 - Math.Abs(n_RaySample.Gradient.GradientVector.dotProd(m_View)), m_Exponent);

                //Punktfarbe = Kantenstärke * Farbe
                c[0] = (float)exp * m_BaseColor[0];
                c[1] = (float)exp * m_BaseColor[1];
                c[2] = (float)exp * m_BaseColor[2];

                //Opazität = Kantenstärke
                n_RaySample.Opacity = (float)exp;
            }
            else
            {
                //Punktfarbe = schwarz ( 0% )
                c[2] = 0; c[1] = 0; c[0] = 0;

                n_RaySample.Opacity = 0f;
            }

            //Postprocessing
            if (m_TransferFunc != null)
            {
                // Tone Shading
                c[0] = (1-m_KTF) * c[0] + m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[0];
                // Linear blend per channel: with KTF 0.3, a contour value of 0.25 and a transfer
                // value of 0.8, the result is 0.7·0.25 + 0.3·0.8 = 0.415; KTF 0 keeps the contour
                // color, and KTF 1 uses only the transfer color.
                c[1] = (1 - m_KTF) * c[1] + m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[1];
                c[2] = (1 - m_KTF) * c[2] + m_KTF * m_TransferFunc.getColor(n_RaySample.Density)[2];

                // Opacity laut Transferfkt
                n_RaySample.Opacity = m_TransferFunc.getOpacity(n_RaySample.Density);
            }
            
            // A new array is made on each call, so the sample's color never aliases m_BaseColor.
            n_RaySample.Color = c;

            return n_RaySample;
        }

        #endregion

        #region public accesors

        /// <summary>
        /// Write-only; doShading takes the dot product of every gradient with this vector.
        /// </summary>
        public Vector3 ViewDirection
        {
            set { m_View = value; }
        }

        public double ContourGradientMagnitudeThreshold
        {
            get { return m_GradientMagnitudeThreshold; }
        }

        public double Exponent
        {
            get { return m_Exponent; }
        }

        public Color Col
        {
            get 
            {
                // Rounds back to 0..255, so 0.502 · 255 ≈ 128.01 gives 128.
                return Color.FromArgb(
                      Convert.ToInt32(Math.Round(m_BaseColor[0] * 255d)),
                      Convert.ToInt32(Math.Round(m_BaseColor[1] * 255d)),
                      Convert.ToInt32(Math.Round(m_BaseColor[2] * 255d))
                      );
            }
        }

        public float ContourKTF
        {
            get { return m_KTF; }
        }

        #endregion
    }
}
