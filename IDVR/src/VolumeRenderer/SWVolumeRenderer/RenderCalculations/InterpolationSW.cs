/*
 * Works out a density or an object ID at a ray sample position from the eight voxels of the cell
 * around it, given the lower and upper corner coordinate of that cell on each axis. Both methods
 * take a mode byte that picks nearest-neighbour or trilinear weighting, and any other mode value
 * leaves the result at zero. The corner coordinates become UInt16 voxel indices that are read from
 * the data set's VoxelDataset, so the caller must pass corners that lie inside the volume. For
 * object IDs, trilinear mode blends the eight IDs and then snaps the blend to the closest stored
 * corner ID, so the result is always one of those eight.
 */
using System;
using IDVR.Tools;
using IDVR.Volume.DataStructures;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations
{
	/// <summary>
	/// Interaktion zur Funktion für die Interpolation
	/// </summary>
	public class InterpolationSW : IDVR.Interfaces.IInterpolation
	{
		/// <summary>
		/// Mode values compared against intMode in both methods; a caller passing any other byte
		/// gets 0 back.
		/// </summary>
		public const Byte BY_NEARESTNEIGHBOUR = 0; // nearest neighbour
		public const Byte BY_TRILINIEAR = 1; // trilinear
		
		public InterpolationSW()
		{
		}

		/// <summary>
		/// Returns the density at n_RaySample.Coords; the six bounds are the corner coordinates of
		/// the enclosing cell, and the result stays 0 when intMode matches neither constant.
		/// </summary>
		public virtual UInt16 interpolate_Density(Byte intMode, RenderPrimitives.RaySample n_RaySample, VolumeData n_DataSet, double x_down, double x_up, double y_down, double y_up, double z_down, double z_up) 
		{
			UInt16 ret = new UInt16();
			Double[] vec_Distance = null;
			// Convert.ToUInt16 rounds a fractional value to the nearest integer, with halves going
			// to even, and throws OverflowException for values below 0 or above 65535, so the
			// bounds should be whole voxel coordinates inside the volume.
			UInt16 vec_X_Down = System.Convert.ToUInt16(x_down), vec_X_Up = System.Convert.ToUInt16(x_up), vec_Y_Down = System.Convert.ToUInt16(y_down), vec_Y_Up = System.Convert.ToUInt16(y_up), vec_Z_Down = System.Convert.ToUInt16(z_down), vec_Z_Up = System.Convert.ToUInt16(z_up);
			// trilineare interpolation
			// formel: V = ((v111*(x1-x)*(y1-y)*(z1-z))+(v211*(x-x0)*(y1-y)*(z1-z))
			//			+(v121*(x1-x)*(y-y0)*(z1-z))+(v221*(x-x0)*(y-y0)*(z1-z))
			//			+(v112*(x1-x)*(y1-y)*(z-z0))+(v212*(x-x0)*(y1-y)*(z-z0))
			//			+(v122*(x1-x)*(y-y0)*(z-z0))+(v222*(x-x0)*(y-y0)*(z-z0)))
			// v = volume value of the voxel at calculated position
			// x,y,z = coordinates of k1
			// x1,y1,z1 = coordinates of k2
			// x0,y0,z0 = next voxel point if all three coords are smaller than the coords of k1
			if(intMode == BY_TRILINIEAR) 
			{
				double vec_Scpos_X, vec_Scpos_Y, vec_Scpos_Z;

				vec_Scpos_X = n_RaySample.Coords.X;
				vec_Scpos_Y = n_RaySample.Coords.Y;
				vec_Scpos_Z = n_RaySample.Coords.Z;
				// Each corner is weighted by the product of the sample's distances to the opposite
				// faces of the cell; the weights add up to 1 only for a unit cell. Example: cell
				// [0,1]³, sample (0.25,0,0), with densities 100 at (0,0,0) and 200 at (1,0,0):
				// weights are 0.75 and 0.25 and the other six are 0, giving 125. The rounded sum
				// goes through Convert.ToInt16, so it must lie within 0..32767 or the call throws.
				ret = (ushort)System.Convert.ToInt16(Math.Round(
					(float)(n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Down, vec_Z_Down) * 
						(x_up - vec_Scpos_X) * 
						(y_up - vec_Scpos_Y) * 
						(z_up - vec_Scpos_Z) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Down, vec_Z_Down) * 
						(vec_Scpos_X - x_down) * 
						(y_up - vec_Scpos_Y) * 
						(z_up - vec_Scpos_Z)
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Up, vec_Z_Down) * 
						(x_up - vec_Scpos_X) * 
						(vec_Scpos_Y - y_down)* 
						(z_up - vec_Scpos_Z) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Up, vec_Z_Down) * 
						(vec_Scpos_X - x_down) * 
						(vec_Scpos_Y - y_down) * 
						(z_up - vec_Scpos_Z) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Down, vec_Z_Up) * 
						(x_up - vec_Scpos_X) * 
						(y_up - vec_Scpos_Y) * 
						(vec_Scpos_Z - z_down) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Down, vec_Z_Up) * 
						(vec_Scpos_X - x_down) * 
						(y_up - vec_Scpos_Y) * 
						(vec_Scpos_Z - z_down) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Up, vec_Z_Up) * 
						(x_up - vec_Scpos_X) *
						(vec_Scpos_Y - y_down) * 
						(vec_Scpos_Z - z_down) 
						+ n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Up, vec_Z_Up) * 
						(vec_Scpos_X - x_down) * 
						(vec_Scpos_Y - y_down) * 
						(vec_Scpos_Z - z_down))
						));
			
			} 
                // naechster nachbar
            else if(intMode == BY_NEARESTNEIGHBOUR) 
			{
				// Nearest neighbour: the Euclidean distance to each of the eight corners is
				// measured and the closest corner's voxel is read.
				int vec_Index;
				double vec_Min;
				vec_Distance = new Double[8];
				vec_Distance.Initialize();

				// distance between k1 und k2
				vec_Min = double.MaxValue;
				vec_Index = 0;
				// Index bits encode the corner: bit 0 set means x_up, bit 1 means y_up, bit 2
				// means z_up; the switch below relies on the same order.
				vec_Distance[0] = Vector3.Subtraction(new Vector3(x_down, y_down, z_down), n_RaySample.Coords).magnitude();
				vec_Distance[1] = Vector3.Subtraction(new Vector3(x_up, y_down, z_down), n_RaySample.Coords).magnitude();
				vec_Distance[2] = Vector3.Subtraction(new Vector3(x_down, y_up, z_down), n_RaySample.Coords).magnitude();
				vec_Distance[3] = Vector3.Subtraction(new Vector3(x_up, y_up, z_down), n_RaySample.Coords).magnitude();
				vec_Distance[4] = Vector3.Subtraction(new Vector3(x_down, y_down, z_up), n_RaySample.Coords).magnitude();
				vec_Distance[5] = Vector3.Subtraction(new Vector3(x_up, y_down, z_up), n_RaySample.Coords).magnitude();
				vec_Distance[6] = Vector3.Subtraction(new Vector3(x_down, y_up, z_up), n_RaySample.Coords).magnitude();
				vec_Distance[7] = Vector3.Subtraction(new Vector3(x_up, y_up, z_up), n_RaySample.Coords).magnitude();
				for(int i = 0; i < 8; i++) 
				{
					// Strict less-than keeps the first minimum, so on a tie the lowest index wins;
					// a sample exactly at the cell centre reads the (x_down, y_down, z_down)
					// voxel.
					if(vec_Distance[i] < vec_Min) 
					{
						vec_Min = vec_Distance[i];
						vec_Index = i;
					}
				}
				switch(vec_Index) 
				{
					case 0:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Down, vec_Z_Down);
						break;
					case 1:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Down, vec_Z_Down);
						break;
					case 2:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Up, vec_Z_Down);
						break;
					case 3:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Up, vec_Z_Down);
						break;
					case 4:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Down, vec_Z_Up);
						break;
					case 5:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Down, vec_Z_Up);
						break;
					case 6:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Down, vec_Y_Up, vec_Z_Up);
						break;
					case 7:
						ret = n_DataSet.VoxelDataset.getVoxelDensity(vec_X_Up, vec_Y_Up, vec_Z_Up);
						break;
				}   
			}
			return ret;
		}


		/// <summary>
		/// Same cell and mode contract as interpolate_Density, but it returns an object ID, and
		/// trilinear mode never returns a value that no corner holds.
		/// </summary>
		public virtual UInt16 interpolate_ObjectID(Byte intMode, RenderPrimitives.RaySample n_RaySample, VolumeData n_DataSet, double x_down, double x_up, double y_down, double y_up, double z_down, double z_up) 
		{
			UInt16 ret = new UInt16();
			UInt16[] vec_ObjectIDs = null;

			UInt16 vec_X_Down = System.Convert.ToUInt16(x_down), vec_X_Up = System.Convert.ToUInt16(x_up), vec_Y_Down = System.Convert.ToUInt16(y_down), vec_Y_Up = System.Convert.ToUInt16(y_up), vec_Z_Down = System.Convert.ToUInt16(z_down), vec_Z_Up = System.Convert.ToUInt16(z_up);
			// Nearest neighbour here follows the same distance search and index layout as the
			// density method.
			if(intMode == BY_NEARESTNEIGHBOUR) 
			{
				int index;
				double min;
				double[] distanceVec = new double[8];
			
				distanceVec.Initialize();
				min = Double.MaxValue;
				index = 0;
				distanceVec[0] = Vector3.Subtraction(new Vector3(x_down, y_down, z_down), n_RaySample.Coords).magnitude();
				distanceVec[1] = Vector3.Subtraction(new Vector3(x_up, y_down, z_down), n_RaySample.Coords).magnitude();
				distanceVec[2] = Vector3.Subtraction(new Vector3(x_down, y_up, z_down), n_RaySample.Coords).magnitude();
				distanceVec[3] = Vector3.Subtraction(new Vector3(x_up, y_up, z_down), n_RaySample.Coords).magnitude();
				distanceVec[4] = Vector3.Subtraction(new Vector3(x_down, y_down, z_up), n_RaySample.Coords).magnitude();
				distanceVec[5] = Vector3.Subtraction(new Vector3(x_up, y_down, z_up), n_RaySample.Coords).magnitude();
				distanceVec[6] = Vector3.Subtraction(new Vector3(x_down, y_up, z_up), n_RaySample.Coords).magnitude();
				distanceVec[7] = Vector3.Subtraction(new Vector3(x_up, y_up, z_up), n_RaySample.Coords).magnitude();
				for(int i = 0; i < 8; i++) 
				{
					if(distanceVec[i] < min) 
					{
						min = distanceVec[i];
						index = i;
					}
				}
				switch(index) 
				{
					case 0:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Down, vec_Z_Down);
						break;
					case 1:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Down, vec_Z_Down);
						break;
					case 2:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Up, vec_Z_Down);
						break;
					case 3:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Up, vec_Z_Down);
						break;
					case 4:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Down, vec_Z_Up);
						break;
					case 5:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Down, vec_Z_Up);
						break;
					case 6:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Up, vec_Z_Up);
						break;
					case 7:
						ret = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Up, vec_Z_Up);
						break;
				}
			}
				// triliniare interpolation
				// calculation like at interpolation of the density values
			else if(intMode == BY_TRILINIEAR) 
			{
				double vec_Scpos_X, vec_Scpos_Y, vec_Scpos_Z;
				ushort interpolatedID;
				ushort index;
				double difference;
				vec_Scpos_X = n_RaySample.Coords.X;
				vec_Scpos_Y = n_RaySample.Coords.Y;
				vec_Scpos_Z = n_RaySample.Coords.Z;
				vec_ObjectIDs = new UInt16[ 8 ];
				vec_ObjectIDs.Initialize();
				index = 0;
				interpolatedID = 0;

				double minDifference;

				minDifference = Double.MaxValue;
				// The eight corner IDs are stored first so they can be blended and then compared
				// against that blend.
				vec_ObjectIDs[0] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Down, vec_Z_Down);

				vec_ObjectIDs[1] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Down, vec_Z_Down);
				vec_ObjectIDs[2] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Up, vec_Z_Down);
				vec_ObjectIDs[3] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Up, vec_Z_Down);
				vec_ObjectIDs[4] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Down, vec_Z_Up);
				vec_ObjectIDs[5] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Down, vec_Z_Up);
				vec_ObjectIDs[6] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Down, vec_Y_Up, vec_Z_Up);
				vec_ObjectIDs[7] = n_DataSet.VoxelDataset.getVoxelObjectID(vec_X_Up, vec_Y_Up, vec_Z_Up);
				// The IDs are blended with the same weights as the density formula, rounded and
				// cast through Int16, so the blend must stay within 0..32767.
				interpolatedID = (ushort)Convert.ToInt16(Math.Round((float)(vec_ObjectIDs[0] * (x_up - vec_Scpos_X) * (y_up - vec_Scpos_Y) * (z_up - vec_Scpos_Z)
					+ vec_ObjectIDs[1] * (vec_Scpos_X - x_down) * (y_up - vec_Scpos_Y) * (z_up - vec_Scpos_Z) 
					+ vec_ObjectIDs[2] * (x_up - vec_Scpos_X) * (vec_Scpos_Y - y_down) * (z_up - vec_Scpos_Z)
					+ vec_ObjectIDs[3] * (vec_Scpos_X - x_down) * (vec_Scpos_Y - y_down) * (z_up - vec_Scpos_Z)
					+ vec_ObjectIDs[4] * (x_up - vec_Scpos_X) * (y_up - vec_Scpos_Y) * (vec_Scpos_Z - z_down)
					+ vec_ObjectIDs[5] * (vec_Scpos_X - x_down) * (y_up - vec_Scpos_Y ) * (vec_Scpos_Z - z_down)
					+ vec_ObjectIDs[6] * (x_up - vec_Scpos_X) * (vec_Scpos_Y - y_down) * (vec_Scpos_Z - z_down)
					+ vec_ObjectIDs[7] * (vec_Scpos_X - x_down) * (vec_Scpos_Y - y_down) * (vec_Scpos_Z - z_down))));
				// The blend is snapped to the stored ID closest to it. Example: corners 0 and 1
				// hold IDs 2 and 6, and the sample is at (0.5,0,0) in cell [0,1]³; the blend is 4,
				// both differences are 2, and the tie keeps index 0, giving 2.
				for(int i = 0; i < 8; i++) 
				{
					// The ushort operands are promoted to int before subtracting, so the
					// difference can go negative and Math.Abs gives the true gap without wrapping.
					difference = Math.Abs(vec_ObjectIDs[i] - interpolatedID);
					if(difference < minDifference) 
					{
						minDifference = difference;
						index = (ushort)i;
					}
				}
				ret = vec_ObjectIDs[index];
			}
			return ret;
		}

	}
}
