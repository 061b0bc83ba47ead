/*
 * Estimates the density gradient at an integer voxel position in one of two ways. The first takes
 * central differences along each axis. The second is a 26-neighbour kernel that subtracts the nine
 * voxels on one side of each axis from the nine on the other, each weighted by inverse distance.
 * Both return an unnormalised three-element float array in column, row, depth order. The
 * constructor precomputes from Volume.DataLoader.DensityScope the gradient length each method
 * reaches when neighbouring densities differ by at most DensityScope; these values are exposed as
 * scaleFactorDifferences and scaleFactorRegression.
 */
using System;
using IDVR;
using IDVR.Tools;
using IDVR.Volume.DataStructures;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations {
	
	public class GradientEstimationSW:IDVR.Interfaces.IGradientEstimation
	{
		public const sbyte BY_DIFFERENCES = 0;
		public const sbyte BY_4DREGRESSION = 1;

		private double m_scaleFactorDifferences;
		private double m_scaleFactorRegression;
		/// <summary>
		/// Default constructor
		/// </summary>
		public GradientEstimationSW() {
			// Calculated as √(3·(S/2)²) = (S/2)·√3, the length of a central-difference gradient
			// whose three components each reach S/2. For example, S 100 gives about 86.6.
			m_scaleFactorDifferences = Math.Sqrt(Math.Pow(Volume.DataLoader.DensityScope/2.0,2.0) * 3);
			// The inner sum S·(4/√2 + 4/√3 + 1) is the largest one-axis regression component: one
			// side of an axis holds one face neighbour with weight 1, four edge neighbours with
			// weight 1/√2 and four corners with weight 1/√3. For example, S 100 gives 282.8 +
			// 230.9 + 100 = 613.8, and multiplying by √3 gives about 1063.1.
			m_scaleFactorRegression = Math.Sqrt(3 * Math.Pow(Volume.DataLoader.DensityScope*4*1.0/Math.Sqrt(2.0) + Volume.DataLoader.DensityScope*4*1.0/Math.Sqrt(3.0) + Volume.DataLoader.DensityScope, 2.0));
		}

		/// <summary>
		/// Each component is 0.5·(density at +1 − density at −1) along its axis; for example, 30 at
		/// column+1 and 10 at column−1 give 10. Each axis has its own try block. At the lower
		/// border, index − 1 wraps to 65535 under default unchecked arithmetic, and if a read
		/// throws, only that component becomes 0.
		/// </summary>
		public virtual float[] calculate_NormalEstimation(ushort n_Column, ushort n_Row, ushort n_Depth,
															VolumeData n_DataSet) {
			float[] temp=null;
			temp = new float[3];

			try {
				temp[0] = 0.5f * ((float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), n_Row, n_Depth) - (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), n_Row, n_Depth));
			} catch(Exception) { temp[0] = 0.0f; }

			try {
				temp[1] = 0.5f * ((float)n_DataSet.VoxelDataset.getVoxelDensity(n_Column, (ushort)(n_Row+1), n_Depth) - (float)n_DataSet.VoxelDataset.getVoxelDensity(n_Column, (ushort)(n_Row-1), n_Depth));
			} catch(Exception) { temp[1] = 0.0f; }
			
			try {
				temp[2] = 0.5f * ((float)n_DataSet.VoxelDataset.getVoxelDensity(n_Column, n_Row, (ushort)(n_Depth+1)) - (float)n_DataSet.VoxelDataset.getVoxelDensity(n_Column, n_Row, (ushort)(n_Depth-1)));
			} catch(Exception) { temp[2] = 0.0f; }
			
			return temp;
		}

		/// <summary>
		/// Each axis component sums the nine weighted neighbours on its positive side and subtracts
		/// the nine on its negative side. The result is not halved, unlike the central differences.
		/// </summary>
		public virtual float[] calculate_4DLinerRegressionEstimation(ushort n_Column, ushort n_Row, ushort n_Depth,
															VolumeData n_DataSet) {
            float[] arrGradKernel = null;
		    float e2, r3;
			float[] temp = null;
			double x_d = 0, y_d = 0, z_d = 0;

            x_d  = 0;
			y_d  = 0;
			z_d  = 0;

			// Inverse distances: 1/√2 for edge neighbours (two offsets non-zero) and 1/√3 for
			// corners (all three non-zero). Face neighbours keep weight 1.
			e2 = 1f/(float)Math.Sqrt(2.0);
			r3 = 1f/(float)Math.Sqrt(3.0);
            // Layout: index = 9·(depth offset + 1) + 3·(row offset + 1) + (column offset + 1). For
            // example, column+1, row, depth−1 gives 0 + 3 + 2 = 5.
            arrGradKernel = new float[27];

			try {
				arrGradKernel[0] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row-1), (ushort)(n_Depth-1)) * r3;
				arrGradKernel[1] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row-1), (ushort)(n_Depth-1)) * e2;
				arrGradKernel[2] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row-1), (ushort)(n_Depth-1)) * r3;
				arrGradKernel[3] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row), (ushort)(n_Depth-1)) * e2;
				arrGradKernel[4] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row), (ushort)(n_Depth-1));
				arrGradKernel[5] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row), (ushort)(n_Depth-1)) * e2;
				arrGradKernel[6] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row+1), (ushort)(n_Depth-1)) * r3;
				arrGradKernel[7] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row+1), (ushort)(n_Depth-1)) * e2;
				arrGradKernel[8] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row+1), (ushort)(n_Depth-1)) * r3;

				arrGradKernel[9] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row-1), (ushort)(n_Depth)) * e2;
				arrGradKernel[10] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row-1), (ushort)(n_Depth));
				arrGradKernel[11] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row-1), (ushort)(n_Depth)) * e2;
				arrGradKernel[12] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row), (ushort)(n_Depth));
				// The centre voxel lies on no side of any axis, so it is stored as 0 and never
				// read.
				arrGradKernel[13] = 0;
				arrGradKernel[14] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row), (ushort)(n_Depth));
				arrGradKernel[15] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row+1), (ushort)(n_Depth)) * e2;
				arrGradKernel[16] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row+1), (ushort)(n_Depth));
				arrGradKernel[17] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row+1), (ushort)(n_Depth)) * e2;

				arrGradKernel[18] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row-1), (ushort)(n_Depth+1)) * r3;
				arrGradKernel[19] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row-1), (ushort)(n_Depth+1)) * e2;
				arrGradKernel[20] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row-1), (ushort)(n_Depth+1)) * r3;
				arrGradKernel[21] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row), (ushort)(n_Depth+1)) * e2;
				arrGradKernel[22] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row), (ushort)(n_Depth+1));
				arrGradKernel[23] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row), (ushort)(n_Depth+1)) * e2;
				arrGradKernel[24] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column-1), (ushort)(n_Row+1), (ushort)(n_Depth+1)) * r3;
				arrGradKernel[25] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column), (ushort)(n_Row+1), (ushort)(n_Depth+1)) * e2;
				arrGradKernel[26] = (float)n_DataSet.VoxelDataset.getVoxelDensity((ushort)(n_Column+1), (ushort)(n_Row+1), (ushort)(n_Depth+1)) * r3;

				// Column+1 entries (2, 5, 8, 11, 14, 17, 20, 23, 26) minus column−1 entries (0, 3,
				// 6, 9, 12, 15, 18, 21, 24). A region of uniform density therefore gives 0.
				x_d = -arrGradKernel[9] + arrGradKernel[11] - arrGradKernel[12] + arrGradKernel[14] - arrGradKernel[15] + arrGradKernel[17]
						-arrGradKernel[0] + arrGradKernel[2] - arrGradKernel[3] + arrGradKernel[5] - arrGradKernel[6] + arrGradKernel[8]
						-arrGradKernel[18] + arrGradKernel[20] - arrGradKernel[21] + arrGradKernel[23] - arrGradKernel[24] + arrGradKernel[26];

				// Row+1 entries (6–8, 15–17, 24–26) minus row−1 entries (0–2, 9–11, 18–20).
				y_d = -arrGradKernel[9] - arrGradKernel[10] - arrGradKernel[11] + arrGradKernel[15] + arrGradKernel[16] + arrGradKernel[17]
						-arrGradKernel[0] - arrGradKernel[1] - arrGradKernel[2] + arrGradKernel[6] + arrGradKernel[7] + arrGradKernel[8]
						-arrGradKernel[18] - arrGradKernel[19] - arrGradKernel[20] + arrGradKernel[24] + arrGradKernel[25] + arrGradKernel[26];

				// The whole depth+1 slab (18–26) minus the whole depth−1 slab (0–8).
				z_d = -arrGradKernel[0] - arrGradKernel[1] - arrGradKernel[2] -arrGradKernel[3] - arrGradKernel[4] - arrGradKernel[5] 
						-arrGradKernel[6] - arrGradKernel[7] - arrGradKernel[8] + arrGradKernel[18] + arrGradKernel[19] + arrGradKernel[20] 
						+ arrGradKernel[21] + arrGradKernel[22] + arrGradKernel[23] + arrGradKernel[24] + arrGradKernel[25] + arrGradKernel[26];
			} catch(Exception) { z_d=x_d=y_d=0.0;}

            // The array is sized by Module.VECTOR_COMPONENT_COUNT, and the next three lines fill indices 0 to 2.
            temp = new float[Module.VECTOR_COMPONENT_COUNT];
			temp[0] = (float)x_d;
			temp[1] = (float)y_d;
			temp[2] = (float)z_d;

			return temp;
		}

		// Getmethods
		public double scaleFactorDifferences { get { return m_scaleFactorDifferences; } }
		public double scaleFactorRegression { get { return m_scaleFactorRegression; } }
	}
}
