using System;
using IDVR.Tools;

namespace IDVR.Volume.DataStructures
{
	/// <summary>
	/// Summary description for VoxelData.
	/// </summary>
	public class VoxelData
	{
		private ushort[] m_Dataset; // array der alle 3 Informationen des Dichte und Objektwertes beinhaltet.
		private ushort[] m_VolumeDimension; // Dimensionen der einzelnen Dimensionen.
		private float[] m_GradientValues; // Array der für jeden Dichtewert 3 Gradientenwerte beinhaltet.
		private int m_VoxelCountOfSlice; // Anzahl der Voxel einer einzelnen Schicht des Volumens.

		public const ushort GENERALOBJECT = 0;
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VolumeDimension">Die ausmaße des Volumens</param>
		public VoxelData(ushort[] n_VolumeDimension)
		{
			m_VolumeDimension = new ushort[3];
			
			m_VolumeDimension[0] = n_VolumeDimension[0];
			m_VolumeDimension[1] = n_VolumeDimension[1];
			m_VolumeDimension[2] = n_VolumeDimension[2];

			m_VoxelCountOfSlice = m_VolumeDimension[0] * m_VolumeDimension[1];
			
			m_Dataset = new ushort[m_VolumeDimension[2]*m_VoxelCountOfSlice];
			
			m_GradientValues = new float[m_Dataset.Length*3];
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks> Standardkonstruktor.  Die Array variablen Gradienten und Datensatz sind mit null initialisiert.  Die Variable m_VolumeDimensions ist mit null initialisiert und die Variable  m_VoxelCountofSlice ist mit dem Wert 0 versehen nach dem Aufruf.</remarks>
		public VoxelData()
		{
			m_VolumeDimension = null;
			m_Dataset = null;
			m_GradientValues = null;
			m_VoxelCountOfSlice = 0;
		}
		
		//Setting of Voxel Values
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <param name="n_ObjectDensity">Der zu setzende Dichtewert.</param>
		/// <param name="n_ObjectID">Die zu setzende ID des Voxels.</param>
		public void setVoxelValues(ushort n_Column, ushort n_Row, ushort n_Depth, ushort n_ObjectDensity, ushort n_ObjectID)
		{
			int index;

			index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
			m_Dataset[index] = (ushort)(((n_ObjectID & 0xFu)<<12) + (n_ObjectDensity & 0xFFFu));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <param name="n_ObjectDensity">Der zu setzende Dichtewert.</param>
		/// <param name="n_ObjectID">Die zu setzende ID des Voxels.</param>
		public void setVoxelValues(ushort[] n_VoxelCoordinates, ushort n_ObjectDensity, ushort n_ObjectID)
		{
			int index;

			index = (( n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0])) ;
			m_Dataset[index] = (ushort)(((n_ObjectID & 0xFu)<<12) + (n_ObjectDensity & 0xFFFu));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <param name="n_ObjectID">Die ID des Voxels.</param>
		public void setVoxelObjectID(ushort n_Column, ushort n_Row, ushort n_Depth, ushort n_ObjectID)
		{
			int index;
			
			index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
			m_Dataset[index] = (ushort)(((n_ObjectID & 0xFu)<<12) + (m_Dataset[index] & 0xFFFu));
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <param name="n_ObjectID">Die ID des Voxels.</param>
		public void setVoxelObjectID(ushort[] n_VoxelCoordinates, ushort n_ObjectID)
		{
			int index;

			index = (( n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0])) ;
			m_Dataset[index] = (ushort)(((n_ObjectID & 0xFu)<<12) + (m_Dataset[index] & 0xFFFu));
		}
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <param name="n_Density">Der Dichtewert.</param>
		public void setVoxelDensity(ushort n_Column, ushort n_Row, ushort n_Depth, ushort n_Density)
		{
			int index;
			
			index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
			m_Dataset[index] = (ushort)((n_Density & 0xFFFu) + (m_Dataset[index] & 0xF000u));
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <param name="n_Density">Der zu setzende Dichtewert.</param>
		public void setVoxelDensity(ushort[] n_VoxelCoordinates, ushort n_Density)
		{
			int index;

			index = (( n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0])) ;
			m_Dataset[index] = (ushort)((n_Density & 0xFFFu) + (m_Dataset[index] & 0xF000u));
 
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <param name="n_GradientValues">Die Wertekompenenten des Gradienten.</param>
		public void setVoxelGradient(ushort n_Column, ushort n_Row, ushort n_Depth, float[] n_GradientValues)
		{
			int index;
			
			index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) * 3;
			m_GradientValues[index] = n_GradientValues[0];
			m_GradientValues[index + 1] = n_GradientValues[1];
			m_GradientValues[index + 2] = n_GradientValues[2];
 
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <param name="n_GradientValues">Die Wertekompenenten des Gradienten.</param>
		public void setVoxelGradient(ushort[] n_VoxelCoordinates, float[] n_GradientValues)
		{
			int index;
			
			index = (( n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0])) * 3;
			m_GradientValues[index] = n_GradientValues[0];
			m_GradientValues[index + 1] = n_GradientValues[1];
			m_GradientValues[index + 2] = n_GradientValues[2];
		}
				
		//Get Packed Informations
	
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <returns>Der Dichtewert</returns>
		public ushort getVoxelDensity(ushort n_Column, ushort n_Row, ushort n_Depth)
		{
			ushort result;
			int index;
			
			if(n_Column <0 || n_Column >= m_VolumeDimension[0] || n_Row < 0 || n_Row >= m_VolumeDimension[1]|| n_Depth < 0 || n_Depth >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
				result = getVoxelDensity(m_Dataset[index]);
			}
			return result;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <returns>Der Dichtewert.</returns>
		public ushort getVoxelDensity(ushort[] n_VoxelCoordinates)
		{
			ushort result;
			int index;
			
    
			if (n_VoxelCoordinates[0] < 0 || n_VoxelCoordinates[0] >= m_VolumeDimension[0] 
				|| n_VoxelCoordinates[1] < 0 || n_VoxelCoordinates[1] >= m_VolumeDimension[1] 
				|| n_VoxelCoordinates[2] < 0 || n_VoxelCoordinates[2] >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = ((n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0]));
				result = getVoxelDensity(m_Dataset[index]);
			}
		
			return result;
		}
			
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_DataItem">Der Wert aus welchem der Dichtewert getrennt werden sollte.</param>
		/// <returns>Der Dichtewert.</returns>
		public ushort getVoxelDensity(ushort n_DataItem)// Der Dichtewert wird als unsigned int ausgelesen.
		{
			return (ushort)((n_DataItem) & 0xFFFu);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <returns>Die ID des Voxels.</returns>
		public ushort getVoxelObjectID(ushort n_Column, ushort n_Row, ushort n_Depth)
		{
			ushort result;
			int index;
			
			if(n_Column <0 || n_Column >= m_VolumeDimension[0] || n_Row < 0 || n_Row >= m_VolumeDimension[1]|| n_Depth < 0 || n_Depth >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
				result = getVoxelObjectID(m_Dataset[index]);
			}
			return result;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <returns>Die ID des Voxels.</returns>
		public ushort getVoxelObjectID(ushort[] n_VoxelCoordinates)
		{
			ushort result;
			int index;
			
    
			if (n_VoxelCoordinates[0] < 0 || n_VoxelCoordinates[0] >= m_VolumeDimension[0] 
				|| n_VoxelCoordinates[1] < 0 || n_VoxelCoordinates[1] >= m_VolumeDimension[1] 
				|| n_VoxelCoordinates[2] < 0 || n_VoxelCoordinates[2] >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = ((n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0]));
				result = getVoxelObjectID(m_Dataset[index]);
			}
		
			return result;
		}
			
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_DataItem">Der Wert aus welchem die ObjektID getrennt werden sollte.</param>
		/// <returns>Die ObjektID.</returns>
		public ushort getVoxelObjectID(ushort n_DataItem)
		{
			return (ushort)((n_DataItem & 0xf000) >> 12);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <returns>Den Gradienten des Voxels.</returns>
		public float[] getVoxelGradient(ushort n_Column, ushort n_Row, ushort n_Depth)
		{
			float[] result=null;
			result=null;
			
			if(n_Column <0 || n_Column >= m_VolumeDimension[0] || n_Row < 0 || n_Row >= m_VolumeDimension[1]|| n_Depth < 0 || n_Depth >= m_VolumeDimension[2])
			{
				result = new float[3];
				result[0] = 0;
				result[1] = 0;
				result[2] = 0;
			}
			else
			{
				int index;
				index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) * 3;


				result = new float[3];
		
				result[0] = m_GradientValues[index];
				result[1] = m_GradientValues[index +1];
				result[2] = m_GradientValues[index +2];
			}
			return result;
		}
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <returns>Die Gradientenwerte.</returns>
		public float[] getVoxelGradient(ushort[] n_VoxelCoordinates)
		{
			float[] result=null;
			
			result=null;

			if (n_VoxelCoordinates[0] < 0 || n_VoxelCoordinates[0] >= m_VolumeDimension[0] ||
				n_VoxelCoordinates[1] < 0 || n_VoxelCoordinates[1] >= m_VolumeDimension[1] ||
				n_VoxelCoordinates[2] < 0 || n_VoxelCoordinates[2] >= m_VolumeDimension[2])
			{
				result = new float[3];
				result[0] = 0.0f;
				result[1] = 0.0f;
				result[2] = 0.0f;
			}
			else
			{
				int index;
				
				index = ((n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0])) * 3;

				result = new float[3];
				result[0] = m_GradientValues[index];
				result[1] = m_GradientValues[index +1];
				result[2] = m_GradientValues[index +2];

			}
			return result;
		}
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Column">Die X-Koordinate.</param>
		/// <param name="n_Row">Die Y-Koordinate.</param>
		/// <param name="n_Depth">Die Z-Koordinate.</param>
		/// <returns>Die ganze Informationseinheit als ushort.</returns>
		public ushort getVoxelData(ushort n_Column, ushort n_Row, ushort n_Depth)
		{
			ushort result;
			int index;
			
			if(n_Column <0 || n_Column >= m_VolumeDimension[0] || n_Row < 0 || n_Row >= m_VolumeDimension[1]|| n_Depth < 0 || n_Depth >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = (( n_Depth * m_VoxelCountOfSlice) + (n_Row * m_VolumeDimension[0] + n_Column)) ;
				result = m_Dataset[index];
			}
			return result;
		}
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_VoxelCoordinates">Die drei Elemente des Eingabearrays beinhalten [Column,Row,Depth] des entsprechenden Voxels.</param>
		/// <returns>Die ganze Informationseinheit als ushort.</returns>
		public ushort getVoxelData(ushort[] n_VoxelCoordinates)
		{
			ushort result;
			int index;
			
    
			if (n_VoxelCoordinates[0] < 0 || n_VoxelCoordinates[0] >= m_VolumeDimension[0] 
				|| n_VoxelCoordinates[1] < 0 || n_VoxelCoordinates[1] >= m_VolumeDimension[1] 
				|| n_VoxelCoordinates[2] < 0 || n_VoxelCoordinates[2] >= m_VolumeDimension[2])
			{
				result = 0;
			}
			else
			{
				index = ((n_VoxelCoordinates[2] * m_VoxelCountOfSlice) + (n_VoxelCoordinates[1] * m_VolumeDimension[0] + n_VoxelCoordinates[0]));
				result = m_Dataset[index];
			}
		
			return result;
		}
		
		//Getter / Setter
		
		public ushort[] VolumeDimension
		{
			get
			{
				return m_VolumeDimension;
			}
		}

		public uint VoxelCountOfSlice
		{
			get
			{
				return(uint)(m_VoxelCountOfSlice);
			}
		}

		public uint VoxelCountOverall
		{
			get
			{
				return (uint) m_VolumeDimension[0] * m_VolumeDimension[1] * m_VolumeDimension[2];
			}
		}

		public void resetVoxelGradients()
		{
			m_GradientValues=null;
			m_GradientValues=new float[m_Dataset.Length*3];
		}
	}
}
