/*
 * Declares two ushort lookups, density and object ID, for a ray sample. Both take the same mode
 * byte, dataset and lower and upper bounds per axis.
 */
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IInterpolation
    {
        ushort interpolate_Density(byte intMode, RaySample n_RaySample, VolumeData n_DataSet, double x_down, double x_up, double y_down, double y_up, double z_down, double z_up);
        ushort interpolate_ObjectID(byte intMode, RaySample n_RaySample, VolumeData n_DataSet, double x_down, double x_up, double y_down, double y_up, double z_down, double z_up);
    }
}
