/*
 * Collects the samples taken along one cast ray, in insertion order, together with a parallel list
 * of each sample's object ID. Both lists always grow, shrink and are cleared together, so index i
 * in one matches index i in the other. Errors from the underlying ArrayLists are rethrown as
 * System.Exception, with the original kept as the inner exception. Empty rays are reported as null
 * arrays rather than empty ones.
 */
using System;
using System.Collections;

namespace IDVR.VolumeRenderer.RenderPrimitives
{
	/// <summary>
	/// This class contains a ray and different functions and it's needed definitions to handle it.
	/// </summary>
	public class Ray
	{
		#region ATTRIBUTES
		/// <summary>
		/// Holds RaySample objects in the order they were inserted.
		/// </summary>
		private ArrayList						m_RaySamples;
		/// <summary>
		/// Holds one boxed UInt16 object ID per sample, duplicates included, at the same index as
		/// its sample.
		/// </summary>
		private ArrayList						m_UsedObjectIDs;
		#endregion
		//__________________________________________
		//------------------------------------------
		#region PUBLIC FUNCTIONS
		//-------------------------
		//	Constructor
		//-------------------------
		public Ray()
		{
			this.m_RaySamples				= new ArrayList();
			this.m_UsedObjectIDs			= new ArrayList();
		}
		//-------------------------
		//	Public members
		//-------------------------
		/// <summary>
		/// Sets the capacity of the ray object, because no ray capacity can be given in
		/// the constructor of this class; this method is the opportunity to set it afterwards.
		/// </summary>
		/// <param name="n_RayCapacity">Number of ray capacity</param>
		public void setRayCapacity(int n_RayCapacity)
		{
			ArgumentOutOfRangeException argumentSetCapacityException			= null;
			try
			{
				// ArrayList.Capacity throws ArgumentOutOfRangeException when the value is below
				// the current Count. Call this on an empty or cleared ray.
				this.m_RaySamples.Capacity										= n_RayCapacity;
				//
				// set also the capacity of the objectID used for capacity saving
				//
				this.m_UsedObjectIDs.Capacity									= n_RayCapacity;
			}
			catch(ArgumentOutOfRangeException setCapacityException)
			{
				argumentSetCapacityException									= setCapacityException;
				throw new System.Exception(argumentSetCapacityException.Message,
											argumentSetCapacityException);
			}
		}
		/// <summary>
		/// Inserts a ray sample into the ray data object
		/// </summary>
		/// <param name="newSample">new RaySample to be inserted</param>
		public void insertSample(RaySample newSample)
		{
			NotSupportedException insertSampleException							= null;
			try
			{
				// The sample and its ID are appended as a pair, which keeps the two lists
				// index-aligned.
				int sampleIndex													= this.m_RaySamples.Add(newSample);
				UInt16 objectID													= newSample.ObjectID;
				int objectIndex													= this.m_UsedObjectIDs.Add(objectID);
				
			}
			catch(NotSupportedException insertElementException)
			{
				insertSampleException											= insertElementException;
				throw new System.Exception(insertSampleException.Message,
											insertSampleException);
			}
		}
		/// <summary>
		/// Return's the ray sample object
		/// </summary>
		/// <param name="rayPosition">Given position index</param>
		/// <returns>The ray sample object to the given position index</returns>
		public RaySample getRaySample(int rayPosition)
		{
			Exception getSampleException										= null;
			RaySample sample;
			try
			{
				// An index outside 0..Count-1 makes ArrayList throw ArgumentOutOfRangeException,
				// which is wrapped below.
				sample															= (this.m_RaySamples[rayPosition] as RaySample);
			}
			catch(Exception getException)
			{
				getSampleException												= getException;
				throw new System.Exception(getSampleException.Message,getSampleException);
			}
			RaySample returnValue												= sample;
			return returnValue;
		}
		/// <summary>
		/// Returns all the ray samples
		/// </summary>
		/// <returns>System.Array of all the ray samples</returns>
		public Array getRaySamples()
		{
			Array returnValue													= null;
			// A ray with no samples returns null, not an empty array, so callers must check for
			// null.
			if (this.m_RaySamples.Count == 0)
			{
				returnValue														= null;
			}
			else
			{
				// ToArray(typeof(RaySample)) builds a new typed RaySample[] copy, so changing the
				// ray afterwards does not change the returned array.
				returnValue														= this.m_RaySamples.ToArray(typeof(RaySample));
			}
			return returnValue;
		}
		/// <summary>
		/// Returns all the objectIDS used in this ray
		/// </summary>
		/// <returns>a UInt16 array of objectIDS</returns>
		public UInt16[] getUsedObjectIDs()
		{
			UInt16[] objectArray												= null;
			// The check uses the sample count. Because both lists are kept in step, it is
			// equivalent to checking the ID list.
			if (this.m_RaySamples.Count == 0)
			{
				objectArray														= null;
			}
			else
			{
				UInt16[] temp													= new UInt16[this.m_UsedObjectIDs.Count];
				temp.Initialize();
				objectArray														= temp;
				for(int index=0;index<this.m_UsedObjectIDs.Count;index++)
				{
					// IDs are returned one per sample and in sample order, so the same ID appears
					// once for each sample of that object. For example, samples of objects 2, 2, 5
					// give {2, 2, 5}.
					objectArray[index]											= Convert.ToUInt16(this.m_UsedObjectIDs[index]);
				}
			}
			return objectArray;
		}
		/// <summary>
		/// Returns the number of samples within the given ray
		/// </summary>
		/// <returns>Number of ray samples</returns>
		public int getSampleCount()
		{
			int returnValue														= this.m_RaySamples.Count;
			return returnValue;
		}
		/// <summary>
		/// Clears the ray sample object
		/// </summary>
		public void clearRay()
		{
			// Both lists are cleared together to keep them aligned. Capacity is not reset, so a
			// ray can be reused without reallocating.
			this.m_RaySamples.Clear();
			this.m_UsedObjectIDs.Clear();
		}
		#endregion
	}
}
