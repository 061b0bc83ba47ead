/*
 * Computes the gradient at one ray sample from gradients already stored per voxel, read through
 * n_DataSet.VoxelDataset.getVoxelGradient at the corners of the cell around the sample. intMode
 * chooses between a trilinear blend of the eight stored corner gradients and the stored gradient
 * of the nearest corner. grMode does not change which data are read; it only picks which scale
 * factor from a new GradientEstimationSW is attached. The cell bounds arrive as doubles, are
 * truncated to UInt16 for the lookups, and are used unchanged for weights and distances. The
 * result is normalized and scale_Length is called before returning; any other intMode returns
 * null.
 */
using System;
using IDVR.Tools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Interfaces;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations
{
    public class GradientInterpolationWithoutPreCalcSW : IGradientInterpolation
    {
        /// <summary>
        /// Positions in the ir and dx weight arrays of the trilinear path.
        /// </summary>
        public enum Indices
        {
            X = 0,
            Y = 1,
            Z = 2
        }

        /// <summary>
        /// Accepted intMode values; any other value returns null from interpolateGradient.
        /// </summary>
        public const Byte BY_NEARESTNEIGHBOUR = 0;
        public const Byte BY_TRILINIEAR = 1;

        public GradientInterpolationWithoutPreCalcSW()
        {
        }

        #region IGradientInterpolation Members

        /// <summary>
        /// The down/up pairs are the lower and upper voxel coordinates of the cell that holds
        /// n_RaySample.Coords.
        /// </summary>
        public virtual Gradient interpolateGradient(Byte intMode, Byte grMode, RaySample n_RaySample, VolumeData n_DataSet, 
                                                    Double x_down, Double x_up, 
                                                    Double y_down, Double y_up, 
                                                    Double z_down, Double z_up)
        {
            double[] dx = null;
            Vector3 sampleCoords;
            GradientEstimationSW grest = null;
            Gradient result = null;

            Gradient v000 = null;
            Gradient v100 = null;
            Gradient v010 = null;
            Gradient v110 = null;
            Gradient v001 = null;
            Gradient v101 = null;
            Gradient v011 = null;
            Gradient v111 = null;

            

            // The estimator is only used for its two scale factor fields; no gradient is estimated
            // in this class.
            grest = new GradientEstimationSW();

            // Dropping the fraction and keeping the low 16 bits turns 12.9 into 12, which indexes
            // the stored gradients; the unconverted doubles stay in use for weighting.
            UInt16 x_down_UInt16 = (UInt16)((uint)x_down & 0xffff);
            UInt16 x_up_UInt16 = (UInt16)((uint)x_up & 0xffff);
            UInt16 y_down_UInt16 = (UInt16)((uint)y_down & 0xffff);
            UInt16 y_up_UInt16 = (UInt16)((uint)y_up & 0xffff);
            UInt16 z_down_UInt16 = (UInt16)((uint)z_down & 0xffff);
            UInt16 z_up_UInt16 = (UInt16)((uint)z_up & 0xffff);

            //if trilinear interpolation is used
            if (intMode == GradientInterpolationWithoutPreCalcSW.BY_TRILINIEAR)
            {
                Double ix;
                Double iy;
                Double iz;
                Double[] ir;

                // Sample position inside the cell that the weights below are measured from.
                sampleCoords = n_RaySample.Coords;
                ix = sampleCoords.X;
                iy = sampleCoords.Y;
                iz = sampleCoords.Z;

                // Corners are named vABC, with A, B and C set to 1 for the up coordinate on x, y
                // and z. These are filled for any grMode, since they come from stored data rather
                // than from an estimator.
                v000 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_down_UInt16, z_down_UInt16));
                v100 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_down_UInt16, z_down_UInt16));
                v010 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_up_UInt16, z_down_UInt16));
                v110 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_up_UInt16, z_down_UInt16));
                v001 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_down_UInt16, z_up_UInt16));
                v101 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_down_UInt16, z_up_UInt16));
                v011 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_up_UInt16, z_up_UInt16));
                v111 = new Gradient(n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_up_UInt16, z_up_UInt16));

                // ir is the distance to the upper bound and dx the distance from the lower bound
                // per axis; they sum to 1 when the bounds are one apart.
                ir = new Double[3] { 0, 0, 0 };
                dx = new Double[3] { 0, 0, 0 };

                //calculate trilinear interpolation
                ir[(uint)GradientInterpolationWithoutPreCalcSW.Indices.X] = x_up - ix;
                ir[(uint)GradientInterpolationWithoutPreCalcSW.Indices.Y] = y_up - iy;
                ir[(uint)GradientInterpolationWithoutPreCalcSW.Indices.Z] = z_up - iz;


                dx[(uint)GradientInterpolationWithoutPreCalcSW.Indices.X] = ix - x_down;
                dx[(uint)GradientInterpolationWithoutPreCalcSW.Indices.Y] = iy - y_down;
                dx[(uint)GradientInterpolationWithoutPreCalcSW.Indices.Z] = iz - z_down;

                // Each corner is weighted by the product of dx for every axis where it uses the up
                // coordinate and ir where it uses down. At the cell centre, dx = ir = (0.5, 0.5,
                // 0.5), so every corner gets 0.125 and the result is the plain mean of the eight
                // stored gradients.
                Double newX_Val = v000.GradientVector.X * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                        ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                        ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v100.GradientVector.X * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v010.GradientVector.X * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v110.GradientVector.X * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] * 
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v001.GradientVector.X * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] + 
                                  v101.GradientVector.X * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v011.GradientVector.X * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v111.GradientVector.X * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z];

                // The same weights for the Y components.
                Double newY_Val = v000.GradientVector.Y * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                        ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                        ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v100.GradientVector.Y * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v010.GradientVector.Y * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v110.GradientVector.Y * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v001.GradientVector.Y * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v101.GradientVector.Y * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v011.GradientVector.Y * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v111.GradientVector.Y * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z];

                // The same weights for the Z components, completing the blended vector.
                Double newZ_Val = v000.GradientVector.Z * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v100.GradientVector.Z * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v010.GradientVector.Z * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v110.GradientVector.Z * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v001.GradientVector.Z * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v101.GradientVector.Z * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v011.GradientVector.Z * ir[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z] +
                                  v111.GradientVector.Z * dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.X] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Y] *
                                                          dx[(int)GradientInterpolationWithoutPreCalcSW.Indices.Z];

                // grMode matters only here, choosing the scale factor passed to the constructor
                // before normalization. Any other value leaves result unset for the scale_Length
                // call below.
                if (grMode == GradientEstimationSW.BY_DIFFERENCES)
                {
                    result = Gradient.CreateNormalizedGradient(new Gradient(newX_Val, newY_Val, newZ_Val, grest.scaleFactorDifferences));
                }
                else if (grMode == GradientEstimationSW.BY_4DREGRESSION)
                {
                    result = Gradient.CreateNormalizedGradient(new Gradient(newX_Val, newY_Val, newZ_Val, grest.scaleFactorRegression));
                }
               
               
                result.scale_Length();
            }
            else if (intMode == GradientInterpolationWithoutPreCalcSW.BY_NEARESTNEIGHBOUR)
            {
                // v receives the stored gradient of the chosen corner as a float array.
                Double[] length = new Double[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
                Double minValue = Double.MaxValue;
                int minIndex = 0;
                float[] v = null;

                // Corner distances indexed with bit 0 for x_up, bit 1 for y_up and bit 2 for z_up,
                // matching the switch below.
                length[0] = (Vector3.Subtraction(new Vector3(x_down, y_down, z_down), n_RaySample.Coords)).magnitude();
                length[1] = (Vector3.Subtraction(new Vector3(x_up, y_down, z_down), n_RaySample.Coords)).magnitude();
                length[2] = (Vector3.Subtraction(new Vector3(x_down, y_up, z_down), n_RaySample.Coords)).magnitude();
                length[3] = (Vector3.Subtraction(new Vector3(x_up, y_up, z_down), n_RaySample.Coords)).magnitude();
                length[4] = (Vector3.Subtraction(new Vector3(x_down, y_down, z_up), n_RaySample.Coords)).magnitude();
                length[5] = (Vector3.Subtraction(new Vector3(x_up, y_down, z_up), n_RaySample.Coords)).magnitude();
                length[6] = (Vector3.Subtraction(new Vector3(x_down, y_up, z_up), n_RaySample.Coords)).magnitude();
                length[7] = (Vector3.Subtraction(new Vector3(x_up, y_up, z_up), n_RaySample.Coords)).magnitude();

                // Find the closest gradient value

                for (int lI = 0; lI < 8; lI++)
                {
                    // Strict < keeps the lowest index among equal distances; minIndex always stays
                    // within 0..7, so the default case never runs and v is always assigned.
                    if (length[lI] < minValue)
                    {
                        minValue = length[lI];
                        minIndex = lI;
                    }
                }

                // Only the chosen corner is read: one lookup instead of the eight in the trilinear
                // path.
                switch (minIndex)
                {
                    case 0:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_down_UInt16, z_down_UInt16);
                        break;
                    case 1:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_down_UInt16, z_down_UInt16);
                        break;
                    case 2:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_up_UInt16, z_down_UInt16);
                        break;
                    case 3:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_up_UInt16, z_down_UInt16);
                        break;
                    case 4:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_down_UInt16, z_up_UInt16);
                        break;
                    case 5:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_down_UInt16, z_up_UInt16);
                        break;
                    case 6:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_down_UInt16, y_up_UInt16, z_up_UInt16);
                        break;
                    case 7:
                        v = n_DataSet.VoxelDataset.getVoxelGradient(x_up_UInt16, y_up_UInt16, z_up_UInt16);
                        break;
                    default:
                        break;
                }

                // Unlike the estimating variant, the scale factor goes into the constructor here,
                // before normalization.
                if (grMode == GradientEstimationSW.BY_DIFFERENCES)
                {
                    result = Gradient.CreateNormalizedGradient(new Gradient(v, grest.scaleFactorDifferences));
                }
                else if (grMode == GradientEstimationSW.BY_4DREGRESSION)
                {
                    result = Gradient.CreateNormalizedGradient(new Gradient(v, grest.scaleFactorRegression));
                }
                // Runs for both grMode values; result is set only for the two estimation modes.
                result.scale_Length();
            }
            // Null when intMode matched neither branch.
            return result;
        }

        #endregion
    }
}
