/*
 * Classifies ray samples linearly: each sample's opacity is its density divided by a fixed density
 * scope given at construction, and the sample is returned with Opacity set.
 */
using IDVR.Interfaces;

using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels
{
    public class LinearClassificationModelSW : IClassificationModel
    {
        private ushort m_DensityScope;

        public LinearClassificationModelSW(ushort n_DensityScope)
        {
            m_DensityScope = n_DensityScope;
        }

        public virtual IDVR.VolumeRenderer.RenderPrimitives.RaySample doClassification(IDVR.VolumeRenderer.RenderPrimitives.RaySample n_RaySample)
        {
            // Float division, so density 1024 with scope 4096 gives 0.25; there is no clamping, so
            // density above scope exceeds 1, and scope 0 yields infinity or NaN.
            n_RaySample.Opacity = (float)n_RaySample.Density / (float)m_DensityScope;

            return n_RaySample;
        }
    }
}
