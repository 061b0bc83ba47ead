using IDVR.Volume.DataStructures;
using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels
{
    /// <summary>
    /// a classificator concrete for software rendering
    /// one way be render:
    /// with transfer function
    /// creation called outside by classificatorfactory then through setClassificator(..)
    /// set
    /// </summary>
    public class TFClassificationModelSW : IClassificationModel
    {
        /// <summary>
        /// the used transfer function
        /// values are created by the user through the tf panels(GrayLevelWeight-Graphic) 
        /// </summary>
        private Transferfunction m_TransferFunc = null;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="n_TransferFunc">ref to transferfunction</param>
        public TFClassificationModelSW(Transferfunction n_TransferFunc)
        {
            this.m_TransferFunc = n_TransferFunc;
        }
        
        /// <summary>
        /// classifies given sample
        /// as done through user selection it does no color setting be classification
        /// if need of color set also in this method color classification have to be used
        /// </summary>
        /// <param name="n_RaySample">to clasifying sample</param>
        /// <returns>assigned sample</returns>
        public virtual RaySample doClassification(RaySample n_RaySample)
        {
            //transfer function the density of the sample into a opacity value.
            n_RaySample.Opacity = m_TransferFunc.getOpacity(n_RaySample.Density);
            return n_RaySample;
        }

        /// <summary>
        /// the used transfer function
        /// </summary>
        public Transferfunction TransferFunc
        {
            get { return m_TransferFunc; }
            set { this.m_TransferFunc = value; }
        }
    }
}
