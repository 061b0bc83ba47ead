using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.SWVolumeRenderer
{
    /// <summary>
    /// concrete software based renderer
    /// a renderer composites resamples which containing density values to pixels
    /// </summary>
    public class RendererSW : IRenderer
    {
        //mode constants
        public  const sbyte TF_PHONG_DVR = 0; // transferfunction, phonglight, direct volume rendering (dvr)
        public  const sbyte LIN_MIP_LMIP = 1; // linearref., no shading, maximum intensity projection (mip)
        public  const sbyte TF_CONTOUR_DVR = 2; // transferfunction, ambient darkness,  direct volume rendering (dvr)
        public  const sbyte LIN_CONTOUR_LMIP = 3; // linearref ambient darkness, maximum intensity projection (mip)
        public  const sbyte TF_TONE_DVR = 4; // transferfunction, tone shading, direct volume rendering (dvr)
        public  const sbyte LIN_TONE_LMIP = 5; // linearref, tone shading, maximum intensity projection (mip)
        public  const sbyte TF_MIP_LMIP = 6;

        /// <summary>
        /// is created outside
        /// </summary>
        private IClassificationModel m_IClassificator;

        private IShadingModel m_IShader;

        private ICompositingModel m_ICompositor;

        //the current render mode
        private sbyte m_RenderMode;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="n_RenderMode">the render mode</param>
        /// <param name="n_IClassificator">the classificator</param>
        /// <param name="n_IShader">the Shader </param>
        /// <param name="n_ICompositor">the compositor</param>
        public RendererSW(sbyte n_RenderMode, IClassificationModel n_IClassificator, IShadingModel n_IShader, ICompositingModel n_ICompositor)
        {
            this.m_RenderMode = n_RenderMode;
            this.m_IClassificator = n_IClassificator;
            this.m_IShader = n_IShader;
            this.m_ICompositor = n_ICompositor;
        }
        
        /// <summary>
        /// std constructor
        /// </summary>
        public RendererSW()
        {
            this.m_IClassificator = null;
            this.m_IShader = null;
            this.m_ICompositor = null;
            this.m_RenderMode = -1;
        }

        /// <summary>
        /// classifies the given sample
        /// thus assigns opacity and if neccessary color
        /// </summary>
        /// <param name="n_RaySample">sample to classify</param>
        /// <returns>the classified sample</returns>
        public virtual RaySample doClassification(RaySample n_RaySample)
        {
            return m_IClassificator.doClassification(n_RaySample);
        }

        /// <summary>
        /// shades the given sample thus calculates color
        /// </summary>
        /// <param name="n_RaySample">sample to shade</param>
        /// <returns>the shaded sample</returns>
        public virtual RaySample doShading(RaySample n_RaySample)
        {
            return m_IShader.doShading(n_RaySample);
        }

        /// <summary>
        /// composites the given sample
        /// thus calculates Intensity Value and opacity for the pixelzat the current position
        /// </summary>
        /// <param name="n_RaySample">sample to composite</param>
        public virtual void doCompositing(RaySample n_RaySample)
        {
            m_ICompositor.doCompositing(n_RaySample);
        }

        /// <summary>
        /// composites opacity and intensity with background color and calculates finally opacity and intensity
        /// </summary>
        /// <param name="n_BackColor">the background color</param>
        public virtual void doCompositingBackground(float[] n_BackColor)
        {
            m_ICompositor.doCompositingBackground(n_BackColor);
        }

        /// <summary>
        /// set the classificator
        /// </summary>
        /// <param name="n_IClassificator">the classificator as IClassificationModel</param>
        public virtual void setClassificator(IClassificationModel n_IClassificator)
        {
            this.m_IClassificator = n_IClassificator;
        }

        /// <summary>
        /// set the Shader
        /// </summary>
        /// <param name="n_IShader">the Shader as IShadingModel</param>
        public virtual void setShader(IShadingModel n_IShader)
        {
            this.m_IShader = n_IShader;
        }

        /// <summary>
        /// set the compositor
        /// </summary>
        /// <param name="n_ICompositor">the compositor as ICompositingModel</param>
        public virtual void setCompositor(ICompositingModel n_ICompositor)
        {
            this.m_ICompositor = n_ICompositor;
        }

        /// <summary>
        /// gets the classificator
        /// </summary>
        /// <returns>the classificator as IClassificationModel</returns>
        public virtual IClassificationModel getClassificator()
        {
            return m_IClassificator;
        }

        /// <summary>
        /// gets the Shader
        /// </summary>
        /// <returns>the Shader as IShadingModel</returns>
        public virtual IShadingModel getShader()
        {
            return this.m_IShader;
        }

        /// <summary>
        /// gets the compositor
        /// </summary>
        /// <returns>Returns the compositor as ICompositingModel</returns>
        public virtual ICompositingModel getCompositor()
        {
            return m_ICompositor;
        }
 

        /// <summary>
        /// does the current renderer need resamples with gradient values
        /// </summary>
        /// <returns>bool value</returns>
        public virtual bool need_GradientEstimation()
        {
            //is necessary for every mode except linearref. and mip
            if (m_RenderMode == LIN_MIP_LMIP || m_RenderMode == TF_MIP_LMIP)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// resets the compositor
        /// </summary>
        public virtual void reset_Compositor()
        {
            m_ICompositor.resetValues();
        }

        /// <summary>
        /// gets the intensity at active pixel
        /// </summary>
        /// <returns>pixel intensity</returns>
        public virtual float[] getIntensity()
        {
            return m_ICompositor.Intensity;
        }

        /// <summary>
        /// gets the opacity at active pixel
        /// </summary>
        /// <returns>pixel opacity</returns>
        public virtual float getOpacity()
        {
            return m_ICompositor.Opacity;
        }

        /// <summary>
        /// set rendering mode
        /// values :@see RendererSW.m_RenderMode
        /// </summary>
        /// <param name="n_RenderMode">the mode value</param>
        public virtual void setRenderMode(sbyte n_RenderMode)
        {
            m_RenderMode = n_RenderMode;
        }

        /// <summary>
        /// gets render mode
        /// values :@see RendererSW.m_RenderMode
        /// </summary>
        /// <returns>mode as sbyte</returns>
        public virtual sbyte getRenderMode()
        {
            return this.m_RenderMode;
        }
        
        /// <summary>
        /// destructor
        /// </summary>
        ~RendererSW()
        {
        }
    }
}
