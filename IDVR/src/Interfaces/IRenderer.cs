/*
 * Declares a renderer built from pluggable classification, shading and compositing models, with a
 * setter and getter for each. It also offers per-sample steps, a compositor reset, intensity and
 * opacity readout, and a render mode.
 */
using System.Runtime.InteropServices;
using IDVR.VolumeRenderer.RenderPrimitives;


namespace IDVR.Interfaces 
{
    public interface IRenderer
    {
        RaySample doClassification(RaySample n_RaySample);
        RaySample doShading(RaySample n_RaySample);
        void doCompositing(RaySample n_RaySample);
        void doCompositingBackground(float[] n_BackColor);
        void setClassificator(IClassificationModel n_IClassificator);
        void setShader(IShadingModel n_IShader);
        void setCompositor(ICompositingModel n_ICompositor);
        IClassificationModel getClassificator();
        IShadingModel getShader();
        ICompositingModel getCompositor();
        /// <summary>
        /// The bool return is marshalled as a one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool need_GradientEstimation();
        void reset_Compositor();
        float [] getIntensity();
        float getOpacity();
        /// <summary>
        /// The render mode is a signed byte.
        /// </summary>
        void setRenderMode(sbyte n_RenderMode);
        sbyte getRenderMode();
    }
}
