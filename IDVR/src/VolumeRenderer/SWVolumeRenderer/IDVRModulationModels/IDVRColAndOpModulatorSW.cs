/*
 * Scales a ray sample's opacity by the sparseness level stored for its object ID.
 */
using System;
using System.Collections;
using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.IDVRModulationModels
{
	/// <summary>
	/// Summary description for IDVRColAndOpModulatorSW.
	/// </summary>
	public class IDVRColAndOpModulatorSW : IIDVRModulationModel
	{
		#region Constructors

		public IDVRColAndOpModulatorSW()
		{
		}

		#endregion Constructors
		#region Methods

		public virtual RaySample doModulation(RaySample n_RaySample, Hashtable n_LevelsOfSparseness)
		{
			float alpha = n_RaySample.Opacity;

			ushort objektID = n_RaySample.ObjectID;

			// A missing key yields null, which Convert.ToSingle turns into 0, so the sample
			// becomes fully transparent. Opacity 0.8 with level 1.0 stays 0.8.
			alpha = (alpha * Convert.ToSingle(n_LevelsOfSparseness[objektID]));

			n_RaySample.Opacity = alpha;

			return n_RaySample;
		}
		
		#endregion Methods
	}
}
