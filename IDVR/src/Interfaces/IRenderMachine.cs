/*
 * Declares a ray-casting engine. It is set up mostly through write-only properties for the
 * dataset, image plane, sampling distance, thresholds and estimation and interpolation modes. It
 * offers normal, two-level and importance-driven passes.
 */
using System.Runtime.InteropServices;
using IDVR.Tools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.Interfaces
{
    public interface IRenderMachine
    {
        VolumeData Data { get; set;}

        // for importance driven
        bool TwoLevelRendering { [param: MarshalAs(UnmanagedType.U1)] set;}
        /// <summary>
        /// This bool is marshalled as a one-byte value, as is TwoLevelRendering.
        /// </summary>
        bool ImportanceDrivenRendering { [param: MarshalAs(UnmanagedType.U1)] set;}

        
        double SampingDistance { set;}
        double OpacityThreshold { set;}
        double GradientThreshold { set;}

        ImagePlane ImagePlane { get; set; }
  
        sbyte GradientEstimationMode { set;}
        sbyte DensityInterpolationMode { set;}
        sbyte GradientInterpolationMode { set;}
        sbyte VoxelIDInterpolationMode { set;}

     
        
        void start_Raycasting();
        void do_NormalRayCasting();
        void do_TwoLevelRayCasting();
        /// <summary>
        /// Only the importance-driven pass takes a Footprint.
        /// </summary>
        void do_ImportanceDrivenRayCasting(Footprint n_Footprint);
    }
}
