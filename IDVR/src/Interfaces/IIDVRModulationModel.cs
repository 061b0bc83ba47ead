/*
 * Declares one step mapping a ray sample, given a Hashtable of sparseness levels.
 */
using System.Collections;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IIDVRModulationModel
    {
        RaySample doModulation(RaySample n_RaySample, Hashtable n_LevelsOfSparseness);
    }
}
