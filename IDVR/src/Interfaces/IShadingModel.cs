/*
 * Declares one shading step mapping a ray sample to another.
 */
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IShadingModel
    {
        RaySample doShading(RaySample n_RaySample);
    }
}
