/*
 * Declares building a Gradient for a ray sample from a dataset, two mode bytes and lower and upper
 * bounds per axis.
 */
using IDVR.Tools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IGradientInterpolation
    {
        Gradient interpolateGradient(byte intMode, byte grMode, RaySample n_RaySample, VolumeData n_DataSet, double x_down, double x_up, double y_down, double y_up, double z_down, double z_up);
    }
}
