/*
 * Declares one classification step that maps a ray sample to another.
 */
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IClassificationModel
    {
        RaySample doClassification(RaySample raySamp);
    }
}
