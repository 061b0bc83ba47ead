/*
 * Decides which object in a set of footprints stays visible, and applies that decision to ray
 * samples through a modulation model. The footprints come in through setFootprintArrayList.
 * doCompositing then rebuilds the table of sparseness levels, and modifyRaySample hands that table
 * to the modulator, so it should be called only after doCompositing. The object with the highest
 * importance gets level 1.0 and every other object gets 0.0. Countersink slope and gradient scale
 * factor are only stored and returned here.
 */
using System;
using System.Collections;
using IDVR.Interfaces;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.VolumeRenderer.SWVolumeRenderer.IDVRModulationModels;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.IDVRCompositingModels
{
	/// <summary>
	/// Summary description for IDVRMImPCompositingModelSW.
	/// </summary>
	public class IDVRMImPCompositingModelSW : IIDVRCompositingModel
	{
		IIDVRModulationModel m_IIDVRModulatior;
		ArrayList m_FootprintArrayList;
		Hashtable m_LevelsOfSparseness;

		double m_CountersinkSlope;
		double m_GradientScaleFactor;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_IIDVRModulator">Das Modell für die Modulierung.</param>
		/// <param name="n_CountersinkSlope">Die Steigung der Trichteröffnung.</param>
		/// <param name="n_GradientScaleFactor">Der Skalierungswert.</param>
		public IDVRMImPCompositingModelSW(IIDVRModulationModel n_IIDVRModulator, double n_CountersinkSlope, double n_GradientScaleFactor)
		{
			m_IIDVRModulatior = n_IIDVRModulator;
			m_FootprintArrayList = new ArrayList();
			m_LevelsOfSparseness = new Hashtable();
			m_CountersinkSlope = n_CountersinkSlope;
			m_GradientScaleFactor = n_GradientScaleFactor;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_IIDVRModulator">Das Modell für die Modulierung.</param>
		public IDVRMImPCompositingModelSW(IIDVRModulationModel n_IIDVRModulator)
		{
			m_IIDVRModulatior = n_IIDVRModulator;
			m_FootprintArrayList = new ArrayList();
			m_LevelsOfSparseness = new Hashtable();
			m_CountersinkSlope = 1;
			m_GradientScaleFactor = 1;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks>Standardkonstruktor.  Variablen sind auf null bzw. 0 initialisiert.</remarks>
		public IDVRMImPCompositingModelSW()
		{
			m_IIDVRModulatior = null;
			// The footprint list stays null here; doCompositing checks for null and then leaves an
			// empty table.
			m_LevelsOfSparseness = null;
			m_CountersinkSlope = 0;
			m_GradientScaleFactor = 1;
		}

		#region Methods

		public virtual void doCompositing()
		{
			// A fresh table on each call keeps levels from an earlier footprint list from carrying
			// over.
			m_LevelsOfSparseness = new Hashtable();
			short wichtigkeitsMaximum = Int16.MinValue; //Variable für den höchsten Wichtigkeitswert unter den Footprints in der Liste.
			short objectIDOfFootprintWithHighestImportance = Int16.MinValue;
			
			if(m_FootprintArrayList != null && m_FootprintArrayList.Count > 0)
			{
				

				for (int i=0; i<m_FootprintArrayList.Count;i++)
				{
					FootprintElement tempFootprint = (FootprintElement)m_FootprintArrayList[i];
					// Strict greater-than means that on equal importance the earliest footprint
					// keeps the lead. For example, importances 5 (ID 2), 7 (ID 3) and 7 (ID 1)
					// select ID 3.
					if(tempFootprint.getImportance() > wichtigkeitsMaximum)
					{
						objectIDOfFootprintWithHighestImportance = (short)tempFootprint.getObjectID();
						wichtigkeitsMaximum = tempFootprint.getImportance();
					}
				}
				for (int i=0; i<m_FootprintArrayList.Count;i++)
				{
					FootprintElement tempFootprint = (FootprintElement)m_FootprintArrayList[i];
					if (tempFootprint.getObjectID() == objectIDOfFootprintWithHighestImportance)
					{
						float sparsenessLevel = 1.0f;
						ushort objektID = tempFootprint.getObjectID();
						// Hashtable.Add throws if an object ID is already a key, so each object
						// may have only one footprint in the list. The key is a boxed ushort,
						// which matches the ushort lookup in the modulator.
						m_LevelsOfSparseness.Add(objektID, sparsenessLevel);
					}
					else
					{
						float sparsenessLevel =0.0f;		
						ushort objektID = tempFootprint.getObjectID();
						m_LevelsOfSparseness.Add(objektID,sparsenessLevel);
					}
				}
			}
		}
		
		public virtual RaySample modifyRaySample(RaySample n_RaySample)
		{
			// This passes the table from the most recent doCompositing call.
			RaySample tempRay = m_IIDVRModulatior.doModulation(n_RaySample, m_LevelsOfSparseness);
			
			return tempRay;
		}

		public virtual void setFootprintArrayList(ArrayList n_FootprintArrayList)
		{
			// The list is kept by reference and read only when doCompositing runs.
			m_FootprintArrayList = n_FootprintArrayList;
		}

		public IIDVRModulationModel getIIDVRModulationModel()
		{
			return m_IIDVRModulatior;
		}

		public void setIIDVRModulatonModel(IIDVRModulationModel n_IIDVRModulationModel)
		{
			m_IIDVRModulatior= n_IIDVRModulationModel;
		}

		public void setCountersinkSlope(double n_CountersinkSlope)
		{
			m_CountersinkSlope = n_CountersinkSlope;
		}

		public void setGradientScaleFactor(double n_GradientScaleFactor)
		{
			m_GradientScaleFactor = n_GradientScaleFactor;
		}

		public double getCountersinkSlope()
		{
			return m_CountersinkSlope;
		}

		public double getGradientScaleFactor()
		{
			return m_GradientScaleFactor;
		}
		
		#endregion Methods	
	}
}
