using System;
using IDVR.Interfaces;

namespace IDVR.Volume.DataStructures
{
	/// <summary>
	///    This class represents the whole dataset by using the VoxelData class and a list of instances of the class DataObject.
	///    Also it has a reference for a creator of the general rendering objects i.e. the compositing model.
	/// </summary>
	public class VolumeData
	{		
		//members
		//the resolution of the density 
		private ushort m_DensityScope;
		private ushort m_NextFreeObjectKey;
		private bool m_GradientsPreCalculated;	
		private VoxelData m_VoxelData;
		//list of the objects, that make up the whole volume, several voxels can belong to the same object
		private System.Collections.Hashtable m_ObjectList  ;
	    //the creator of the compositing model containing OpacityMapping and ColorMapping
		private IIDVRCompositingModel m_IIDVRCompositingModel;

		public const ushort GENERALOBJECT = 0;
		public const ushort NO_OBJECT = 0;

		public VolumeData(ushort[] n_VolumeDimension, ushort n_DensityScope)
		{			
			m_VoxelData = new VoxelData(n_VolumeDimension);
			m_DensityScope = n_DensityScope;
			m_ObjectList = new System.Collections.Hashtable();
			m_NextFreeObjectKey = 1;
			m_GradientsPreCalculated = false;
		}

		public VolumeData()
		{
			m_VoxelData = null;
			m_NextFreeObjectKey = 1;
			m_GradientsPreCalculated = false;
			m_ObjectList = new System.Collections.Hashtable();
		}

		public ushort ObjectCount
		{
			get
			{
				return (ushort)m_ObjectList.Count;
			}
		}

		public ushort[] VolumeDimension
		{
			get
			{
				return m_VoxelData.VolumeDimension;
			}
		}

		public uint VoxelCountOverall
		{
			get
			{
				return m_VoxelData.VoxelCountOverall;
			}
		}

		public VoxelData VoxelDataset
		{
			get
			{
				return m_VoxelData;
			}
		}

		public bool GradientsPreCalculated
		{
			get
			{
				return m_GradientsPreCalculated;
			}
			set
			{
				m_GradientsPreCalculated = value;
			}
		}

		public bool haveObjects()
		{			
			return ((ObjectCount == 0)? false: true);			
		}
		
		/// <summary>
		///   add the general object, called when setting the dataset
		/// </summary>
		public void addGeneralObject(string n_ObjectDescription, ushort n_Importance,
			IRenderer n_Renderer)
		{						
			System.Exception exception = null;
			DataObject objectMember = null;

			objectMember = new DataObject(n_ObjectDescription, n_Importance, m_DensityScope,
				n_Renderer);
			
			try
			{
				m_ObjectList.Add((object)GENERALOBJECT, (object)objectMember);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}			
		}


		/// <summary>
		///   adds a new object, object can be added only after a dataset was set with the general object,
		///	  - returns the number of the new element
		/// </summary>		
		public ushort addObject(string n_ObjectDescription, ushort n_Importance,
			IRenderer n_Renderer)
		{			
			System.Exception exception = null;
			DataObject objectMember = null;
			
			objectMember = new DataObject(n_ObjectDescription, n_Importance, m_DensityScope,
				n_Renderer);

			try
			{				
				m_ObjectList.Add((object) m_NextFreeObjectKey, (object)objectMember);				
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}

			ushort result = m_NextFreeObjectKey;
			m_NextFreeObjectKey++;
			return result;
		}

		/// <summary>
		///   removes an existing Object. should generally set the voxels to NO_OBJECT
		/// </summary>		
		public void removeObject(ushort n_ObjectID)
		{
			int column, row, depth;
			System.Exception exception = null;
			System.ArgumentException exc1 = null;
			System.NotSupportedException exc2 = null;

			try
			{
				//search voxels which have the same object id and set them to 0,
				//the voxels of the objects behind it move down by one id
				for (depth = 0; depth < m_VoxelData.VolumeDimension[2]; depth++)
					for (row = 0; row < m_VoxelData.VolumeDimension[1]; row++)
						for (column = 0; column < m_VoxelData.VolumeDimension[0]; column++)
						{
							ushort id = m_VoxelData.getVoxelObjectID((ushort)column, (ushort)row, (ushort)depth);
							if (id == n_ObjectID)
								m_VoxelData.setVoxelObjectID((ushort)column, (ushort)row, (ushort)depth,
									NO_OBJECT);
							else if (id > n_ObjectID)
								m_VoxelData.setVoxelObjectID((ushort)column, (ushort)row, (ushort)depth,
									(ushort)(id - 1));
						}

				//the voxel doesn't have this object anymore, so remove it from the list
				m_ObjectList.Remove((object)n_ObjectID);

				//reorder the list of objects (the keys are ushort)
				for (column = n_ObjectID +1; column < m_NextFreeObjectKey; column++)
				{
					try
					{
						m_ObjectList.Add((object)(ushort)(column-1), m_ObjectList[(ushort)column]);
						m_ObjectList.Remove((object)(ushort)column);
					} 
					catch(System.ArgumentException e1)
					{
						exc1 = e1;
						throw new System.Exception(exc1.Message, exc1);
					} 
					catch(System.NotSupportedException e2)
					{
						exc2 = e2;
						throw new System.Exception(exc2.Message, exc2);
					}
				}

				//free the last entry in the list and decrement next free index
				m_NextFreeObjectKey--;
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
		}
		
		/// <summary>
		///   set voxel of general object
		/// </summary>		
		public void addVoxel(ushort[] n_VoxelCoordinates, ushort n_Density)
		{			
			System.Exception exception = null;
			
			try
			{
				m_VoxelData.setVoxelValues(n_VoxelCoordinates, n_Density, GENERALOBJECT);
				getObjectMember(GENERALOBJECT).DensityHistogram.addNewValue(n_Density);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
		}

		/// <summary>
		///   set voxel by object kind
		/// </summary>		
		public void addVoxel(ushort[] n_VoxelCoordinates, ushort n_Density, ushort n_ObjectID)
		{			
			System.Exception exception = null;

			try
			{
				m_VoxelData.setVoxelValues(n_VoxelCoordinates, n_Density, n_ObjectID);
				getObjectMember(n_ObjectID).DensityHistogram.addNewValue(n_Density);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
		}

		/// <summary>
		///   get the DataObject with the given voxel coordinates,
		///   returns null if no Object with these voxel coordinates
		/// </summary>		
		public DataObject getObjectMember(ushort[] n_VoxelCoordinates)
		{
			ushort id;
			System.Exception exception = null;
			DataObject result;

			id = m_VoxelData.getVoxelObjectID(n_VoxelCoordinates);
			try
			{
				result = (DataObject) m_ObjectList[id];
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
			return result;
		}

		/// <summary>
		///   get DataObject by index,
		///   returns null if wrong index
		/// </summary>		
		public DataObject getObjectMember(ushort n_ObjectID)
		{			
			System.Exception exception = null;
			DataObject result;

			try
			{
				result = (DataObject) m_ObjectList[n_ObjectID];
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
			return result;
		}

		//this method is for DataIssue::showIDVRCompositingModel, because the informationtextbox
		//should notify the user, in which sequence these objects are rendered.
		public System.Array getObjectIDs()
		{
			System.Array sortedIDs = null;
			sortedIDs = System.Array.CreateInstance(typeof(object), m_ObjectList.Keys.Count);
			m_ObjectList.Keys.CopyTo(sortedIDs, 0);
			System.Array.Sort(sortedIDs);

			return sortedIDs;
		}

		/// <summary>
		///   returns the general object
		/// </summary>		
		public DataObject getGeneralDataObject()
		{
			DataObject result;
			result = this.getObjectMember(GENERALOBJECT);

			return result;
		}

		public int getMaxVoxelCount()
		{
			return m_VoxelData.VolumeDimension[0] * m_VoxelData.VolumeDimension[1] *
				m_VoxelData.VolumeDimension[2];			
		}

		public ushort[,] getVoxelSliceX(ushort n_SliceX)
		{
			int i,j;
			System.Exception exception = null;
			ushort[,] result = null;
		
			result = new ushort[m_VoxelData.VolumeDimension[2],m_VoxelData.VolumeDimension[1]];
			try
			{
				for(i=0; i<m_VoxelData.VolumeDimension[2]; ++i)
					for(j=0; j<m_VoxelData.VolumeDimension[1]; ++j)
						result[i,j] = m_VoxelData.getVoxelData(n_SliceX,(ushort)j,(ushort)i);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
					
			return result;
		}

		public ushort[,] getVoxelSliceY(ushort n_SliceY)
		{
			int i,j;
			System.Exception exception = null;
			ushort[,] result = null;
		
			result = new ushort[m_VoxelData.VolumeDimension[0],m_VoxelData.VolumeDimension[2]];
			try
			{
				for(i=0; i<m_VoxelData.VolumeDimension[2]; ++i)
					for(j=0; j<m_VoxelData.VolumeDimension[0]; ++j)
						result[j,i] = m_VoxelData.getVoxelData((ushort)j,n_SliceY,(ushort)i);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
					
			return result;
		}

		public ushort[,] getVoxelSliceZ(ushort n_SliceZ)
		{
			int i,j;
			System.Exception exception = null;
			ushort[,] result = null;
		
			result = new ushort[m_VoxelData.VolumeDimension[0],m_VoxelData.VolumeDimension[1]];
			try
			{
				for(i=0; i<m_VoxelData.VolumeDimension[1]; ++i)
					for(j=0; j<m_VoxelData.VolumeDimension[0]; ++j)
						result[j,i] = m_VoxelData.getVoxelData((ushort)j,(ushort)i,n_SliceZ);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}
					
			return result;
		}

		public void setIIDVRCompositingModel(IIDVRCompositingModel n_IIDVRCompositingModel)
		{
			m_IIDVRCompositingModel = n_IIDVRCompositingModel;
		}

		public IIDVRCompositingModel getIIDVRCompositingModel()
		{
			return m_IIDVRCompositingModel;
		}

		/// <summary>
		///   generates the IDVR - objects
		/// </summary>		
		public void createGeneralIDVRObjects()
		{
			//the creation of the SW - CompositingModel				
			m_IIDVRCompositingModel = new VolumeRenderer.SWVolumeRenderer.IDVRCompositingModels.
				IDVRMImPCompositingModelSW(
				//modulation of alpha and color
				new VolumeRenderer.SWVolumeRenderer.IDVRModulationModels.
					IDVRColAndOpModulatorSW());
		}

		/// <summary>
		///   sets the general object, new densityhistogram and next free index
		/// </summary>		
		public void resetDataset()
		{
			int i,j,k;
			ushort[] x_Res;
			System.Exception exception = null;
			DataObject generalObjectDatas = null;

			x_Res = m_VoxelData.VolumeDimension;
			
			for(k=0; k<x_Res[2]; k++)
				for(j=0; j<x_Res[1]; j++)
					for(i=0; i<x_Res[0]; i++)
						m_VoxelData.setVoxelObjectID((ushort)i, (ushort)j,(ushort)k, GENERALOBJECT);

			generalObjectDatas = getGeneralDataObject();			
			
			m_ObjectList.Clear();
			m_NextFreeObjectKey = 1;
			try
			{
				m_ObjectList.Add((object) GENERALOBJECT, (object)generalObjectDatas);
			}
			catch(System.Exception e)
			{
				exception = e;
				throw new System.Exception(exception.Message, exception);
			}			
		}
		
		public ushort getVoxelImportance(ushort n_Column, ushort n_Row, ushort n_Depth)
		{
			ushort id = m_VoxelData.getVoxelObjectID(n_Column, n_Row, n_Depth);
			ushort result = getObjectMember(id).Importance;
			return result;
		}

		public ushort getVoxelImportance(ushort[] n_VoxelCoordinates)
		{			
			ushort id = m_VoxelData.getVoxelObjectID(n_VoxelCoordinates);
			ushort result = getObjectMember(id).Importance;
			return result;
		}

		public ushort getVoxelImportance(ushort n_DataItem)
		{
			ushort id = m_VoxelData.getVoxelObjectID(n_DataItem);
			ushort result = getObjectMember(id).Importance;
			return result;
		}
	}
}
