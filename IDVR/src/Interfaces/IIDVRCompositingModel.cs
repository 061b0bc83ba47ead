/*
 * Declares compositing that takes a footprint ArrayList, can alter ray samples, and runs without
 * arguments.
 */
using System.Collections;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces 
{
    public interface IIDVRCompositingModel
    {
        void doCompositing();
        RaySample modifyRaySample(RaySample n_RaySample);
        void setFootprintArrayList(ArrayList n_Footprint);
    }
}
