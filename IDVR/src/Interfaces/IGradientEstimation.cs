/*
 * Declares two estimators, each returning a float array for the voxel at a column, row and depth
 * of a dataset.
 */
using IDVR.Volume.DataStructures;

namespace IDVR.Interfaces 
{
    public interface IGradientEstimation
    {
        float [] calculate_NormalEstimation (ushort n_Column, ushort n_Row, ushort n_Depth, VolumeData n_DataSet);
        float [] calculate_4DLinerRegressionEstimation (ushort n_Column, ushort n_Row, ushort n_Depth, VolumeData n_DataSet);
    }
}
