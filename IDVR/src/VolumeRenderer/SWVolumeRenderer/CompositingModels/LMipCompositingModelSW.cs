/*
 * Implements a local-maximum projection for one ray. doCompositing is called once per sample and
 * keeps the brightest or densest sample seen so far. It stops when a later sample falls below a
 * kept value that already exceeds the threshold; after that, further samples are ignored. The
 * constructor fixes the mode: INTENSITY_PROJECTION compares the mean of the three colour channels,
 * and DENSITY_PROJECTION compares the sample density cast to short. doCompositingBackground puts
 * the background colour in place when no opacity was kept in intensity mode, and resetValues
 * clears the stored colour, opacity and density for reuse.
 */
using System;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Interfaces;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels
{
    public class LMipCompositingModelSW : ICompositingModel
    {
        // Compositing Results
        private float m_Opacity;
        private float[] m_Intensity;
        private Boolean m_LocalMaximumFound;
        private float m_Threshold;
        private short m_Density;
        /// <summary>
        /// Selects which branch of doCompositing runs; any value other than the two constants below
        /// makes doCompositing do nothing.
        /// </summary>
        private sbyte m_ProjectionMode;

        public const sbyte INTENSITY_PROJECTION = 0;
        public const sbyte DENSITY_PROJECTION = 1;

        public LMipCompositingModelSW(float n_Threshold, sbyte n_ProjectionMode)
        {
            this.m_Threshold = n_Threshold;
            this.m_Intensity = new float[3] { 0.0F, 0.0F, 0.0F };
            this.m_Opacity = 0.0F;
            this.m_LocalMaximumFound = false;
            m_Density = 0;
            m_ProjectionMode = n_ProjectionMode;
        }

        #region ICompositingModel Members

        /// <summary>
        /// Example in intensity mode with threshold 0.5: sample means 0.2, 0.6, 0.4 keep 0.2, then
        /// 0.6, and the drop to 0.4 sets the flag because 0.6 &gt; 0.5, so a later 0.9 is ignored.
        /// With threshold 0.7 the same drop is not taken as a peak and scanning goes on. Equal
        /// values (&gt;=) replace the kept sample.
        /// </summary>
        public virtual void doCompositing(RaySample n_RaySample)
        {
            if (m_ProjectionMode == LMipCompositingModelSW.INTENSITY_PROJECTION)
            {
                if (!m_LocalMaximumFound)
                {
                    float rgbIntensity = (n_RaySample.Color[0] + n_RaySample.Color[1] + n_RaySample.Color[2]) / 3.0F;
                    float lRetIntensity = (m_Intensity[0] + m_Intensity[1] + m_Intensity[2]) / 3.0F;

                    if (rgbIntensity >= lRetIntensity)
                    {
                        // m_Intensity now refers to the sample's own Color array, not a copy of
                        // its values.
                        m_Intensity = n_RaySample.Color;
                        m_Opacity = n_RaySample.Opacity;
                    }
                    else if ((rgbIntensity < lRetIntensity) && (lRetIntensity > this.m_Threshold))
                    {
                        m_LocalMaximumFound = true;
                    }
                }
            }
            if (m_ProjectionMode == LMipCompositingModelSW.DENSITY_PROJECTION)
            {
                if (!m_LocalMaximumFound)
                {
                    // m_Density starts at 0 and is only updated in this mode, so the first sample
                    // with a non-negative density is always kept.
                    short lSample = (short)n_RaySample.Density;

                    if (lSample >= this.m_Density)
                    {
                        m_Intensity = n_RaySample.Color;
                        m_Opacity = n_RaySample.Opacity;
                        m_Density = lSample;
                    }
                    else if ((lSample < m_Density) && (m_Density > this.m_Threshold))
                    {
                        m_LocalMaximumFound = true;
                    }
                }    
            }
        }

        public virtual void doCompositingBackground(float[] n_BackColor)
        {
            // Fires only while the kept opacity is still zero, and writes the three channels into
            // the existing array in place.
            if ((this.Opacity == 0) && (m_ProjectionMode == LMipCompositingModelSW.INTENSITY_PROJECTION))
            {
                this.m_Intensity[0] = n_BackColor[0];
                this.m_Intensity[1] = n_BackColor[1];
                this.m_Intensity[2] = n_BackColor[2];
            }
        }

        public virtual void resetValues()
        {
            // The LocalMaximumFound flag is left as it is here; it is cleared through its setter.
            this.Intensity = new float[3] { 0.0F, 0.0F, 0.0F };
            this.Opacity = 0.0F;
            m_Density = 0;
        }

        public virtual float[] Intensity
        {
            get { return this.m_Intensity; }
            set { this.m_Intensity = value; }
        }

        public virtual float Opacity
        {
            get { return this.m_Opacity; }
            set { this.m_Opacity = value; }
        }

        #endregion

        public Boolean LocalMaximumFound
        {
            get { return this.m_LocalMaximumFound; }
            set { this.m_LocalMaximumFound = value; }
        }

        public float Threshold
        {
            get { return this.m_Threshold; }
        }
      
    }
}
