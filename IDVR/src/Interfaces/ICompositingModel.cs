/*
 * Declares a compositor that takes ray samples and a background color, exposes intensity and
 * opacity, and can be reset.
 */
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface ICompositingModel
    {
        void doCompositing(RaySample n_RaySample);
        void doCompositingBackground (float[] n_BackColor);
        void resetValues();

        float[] Intensity
        {
            get;
            set;
        }

        float Opacity
        {
            get;
            set;
        }
    }
}
