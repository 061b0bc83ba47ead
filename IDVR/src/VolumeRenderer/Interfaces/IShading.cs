/*
 * Declares shading overloaded for a whole Ray or a single RaySample.
 */
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.Interfaces
{
    public interface IShading
    {
        Ray do_Shading(Ray ray);
        RaySample do_Shading(RaySample raySamp);
    }
}
