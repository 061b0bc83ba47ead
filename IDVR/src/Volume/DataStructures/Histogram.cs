using System;

namespace IDVR.Volume.DataStructures
{
    	/// <summary> 
    	/// This Data structure saves every Voxelcount: Density <--> VoxelCount
    	/// </summary>
    	public class Histogram
    	{
        private int m_Length;			// number of entries / hill points
        private int m_MaxValue;			// maximum voxel count, used for max. p.height & panel height
        private int[] m_DensityFrequency;	// VoxelCount-Values

        /// <summary> Constructor for Histogram initializes all Attributes </summary>
        /// <param name="n_DensityFrequency"> Reference to array of voxelcounts </param>
        /// <param name="n_Length"> Length of array </param>
        public Histogram(int[] n_DensityFrequency, int n_Length)
        {
            m_DensityFrequency = n_DensityFrequency;
            m_Length = n_Length;
            m_MaxValue = 0;
            for (int i = 0; i < m_Length; i++)
            {
                m_MaxValue = Math.Max(m_MaxValue, m_DensityFrequency[i]);
            }
        }
		
		/// <summary> Standard Constructor, - Initializes a Histogram without values </summary>
		/// <param name="numOfGrayvalues"> number of grayvalues according to the selected datasource </param>
        public Histogram(int numOfGrayvalues)
        {
            m_Length = numOfGrayvalues;
            m_MaxValue = 0;
            m_DensityFrequency = new int[numOfGrayvalues];
        }

        /// <summary> Default Constructor, all attributes are null and 0 respectively </summary>
        public Histogram()
        {
            m_DensityFrequency = null;
            m_Length = 0;
            m_MaxValue = 0;
        }

        /// <summary> Method set a new value of frequency for the corresponding density </summary>
        /// <param name="n_Density"> Density of new value </param>
        /// <param name="n_Value"> VoxelCount new value </param>
        public void addNewValue(ushort n_Density, int n_Value)
        {
            m_DensityFrequency[n_Density] = n_Value;
            m_MaxValue = Math.Max(m_MaxValue, n_Value);
        }

        /// <summary> Method increments the frequency of the corresponding density by one </summary>
        /// <param name="n_Density"> Density of new value </param>
        public void addNewValue(ushort n_Density)
        {
            m_DensityFrequency[n_Density] += 1;
            m_MaxValue = Math.Max(m_MaxValue, m_DensityFrequency[n_Density]);
        }

        /// <summary> Method calculates a new downsampled histogram </summary>
        /// <param name="n_SampleFactor"> Factor/Step Width for downsampling </param>
        /// <returns> Downsampled Histogram is returned </returns>
        public Histogram getDownSampledHistogramValues(int n_SampleFactor)
        {
            int i, binSum;
            Histogram h = null;
            binSum = 0;

            h = new Histogram(m_Length / n_SampleFactor);
			// The histogram does not include densities 0-8 for reasons of erfficiency
            for (i = 8; i < m_Length; i++)
            {
                if (i != 8 && i % n_SampleFactor == 0)
                {
                    // bin of the densities i - n_SampleFactor .. i - 1
                    h.addNewValue((ushort)(((i / n_SampleFactor) - 1)), Convert.ToInt32(Math.Round((double)(binSum) / (double)(n_SampleFactor))));
                    binSum = 0;
                }
                binSum += m_DensityFrequency[i];
            }
            h.addNewValue((ushort)((i / n_SampleFactor) - 1), Convert.ToInt32(Math.Round((double)(binSum) / (double)(n_SampleFactor)))); //last add
            return h;
        }

        /// <summary> Method-ReturnValue is Attribute VoxelCount of a Histogramvalue </summary>
        /// <param name="n_Density"> Density asked for  </param>
        /// <returns> VoxelCount of the Histogram-Value </returns> 
        public int getHistogramValue(ushort n_Density)
        {
            return m_DensityFrequency[n_Density];
        }

        /// <summary> Get-Method for the Property HistogramValues </summary>
        public int[] HistogramValues
        {
            get { return m_DensityFrequency; }
        }

        /// <summary> Get-Method for the Property HistogramLength </summary>
        public int HistogramLength
        {
            get { return m_Length; }
        }

        /// <summary> Get-Method for the Property MaxVoxelCount </summary>
        public int MaxVoxelCount
        {
            get { return m_MaxValue; }
        }
    }
}
