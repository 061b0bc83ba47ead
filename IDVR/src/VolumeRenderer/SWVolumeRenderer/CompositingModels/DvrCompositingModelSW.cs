/*
 * Accumulates colour and opacity for one ray from front to back. doCompositing is called once per
 * shaded sample, starting with the sample nearest the viewer. doCompositingBackground is then
 * called once to blend in the background colour, weighted by the transparency still left.
 * resetValues must run before the next ray, because all three fields carry over between calls.
 */
using IDVR;
using IDVR.VolumeRenderer;
using IDVR.VolumeRenderer.RenderPrimitives;
namespace IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels {
	/// <summary>
	/// Summary description for DvrCompositingModelSW.
	/// </summary>
	public class DvrCompositingModelSW:IDVR.Interfaces.ICompositingModel {
		/// <summary>
		/// Index positions of the red, green and blue channels in the three-element colour arrays.
		/// </summary>
		public enum colorIndices { RED = 0, GREEN = 1, BLUE = 2 }

		private float m_Opacity;
		private float[] m_Intensity;

		/// <summary>
		/// Running product of the transparencies left after each sample. It starts at 1 so that an
		/// empty ray shows the full background.
		/// </summary>
		private float m_BackgroundOpacity;
	
		//Constructor
		public DvrCompositingModelSW() {
			m_Intensity = new float[3];
			m_Opacity = 0.0f;
			m_BackgroundOpacity = 1.0f;
		}

		/// <summary>
		/// Worked example with red 1 and opacity 0.5 twice. After the first sample, red is 0.5,
		/// opacity 0.5 and background weight 0.5. After the second, red is 0.5 + 0.5·1·0.5 = 0.75,
		/// opacity 0.75 and background weight 0.5·0.5 = 0.25.
		/// </summary>
		public virtual void doCompositing(RaySample n_RaySample) {
			float[] tempColor = null; //the returned colors from shaded Model

			tempColor = n_RaySample.Color;				

			// Intensity_{i+1} = Intensity_{i} + (1 - Opacity_{i}) * Color_{i} * Opacity_{i}

			m_Intensity[(int)colorIndices.RED] = m_Intensity[(int)colorIndices.RED] + (1 - m_Opacity) * tempColor[(int)colorIndices.RED] * n_RaySample.Opacity;
			m_Intensity[(int)colorIndices.GREEN] = m_Intensity[(int)colorIndices.GREEN] + (1 - m_Opacity) * tempColor[(int)colorIndices.GREEN] * n_RaySample.Opacity;
			m_Intensity[(int)colorIndices.BLUE] = m_Intensity[(int)colorIndices.BLUE] + (1 - m_Opacity) * tempColor[(int)colorIndices.BLUE] * n_RaySample.Opacity;

			// Opacity_{i+1} = Opacity_{i} + (1 - Opacity_{i}) * n_RaySample.Opacity;
			m_Opacity = m_Opacity + (1 - m_Opacity) * n_RaySample.Opacity;
			// BackgroundOpacity_{i+1} = BackgroundOpacity_{i} * (1 - n_RaySample.Opacity)
			m_BackgroundOpacity = m_BackgroundOpacity * (1 - n_RaySample.Opacity);

			// don't oversaturate
			if (m_Intensity[(int)colorIndices.RED] > 1.0f) 
				m_Intensity[(int)colorIndices.RED] = 1.0f;
			if (m_Intensity[(int)colorIndices.GREEN] > 1.0f) 
				m_Intensity[(int)colorIndices.GREEN]  = 1.0f;
			if (m_Intensity[(int)colorIndices.BLUE]  > 1.0f)
				m_Intensity[(int)colorIndices.BLUE] = 1.0f;
		}

		/// <summary>
		/// Adds the background colour scaled by the remaining background weight. In the example
		/// above, a white background adds 0.25 to each channel before clamping.
		/// </summary>
		public virtual void doCompositingBackground(float[] n_BackColor) {
			m_Intensity[(int)colorIndices.RED] = m_Intensity[(int)colorIndices.RED] + m_BackgroundOpacity * n_BackColor[(int)colorIndices.RED];
			m_Intensity[(int)colorIndices.GREEN] = m_Intensity[(int)colorIndices.GREEN] + m_BackgroundOpacity * n_BackColor[(int)colorIndices.GREEN];
			m_Intensity[(int)colorIndices.BLUE] = m_Intensity[(int)colorIndices.BLUE] + m_BackgroundOpacity * n_BackColor[(int)colorIndices.BLUE];

			// don't oversaturate
			if (m_Intensity[(int)colorIndices.RED] > 1.0f) 
				m_Intensity[(int)colorIndices.RED] = 1.0f;
			if (m_Intensity[(int)colorIndices.GREEN] > 1.0f) 
				m_Intensity[(int)colorIndices.GREEN]  = 1.0f;
			if (m_Intensity[(int)colorIndices.BLUE]  > 1.0f)
				m_Intensity[(int)colorIndices.BLUE] = 1.0f;
			// calculate the new opacity

			m_Opacity = m_Opacity + m_BackgroundOpacity;
		}

		public virtual void resetValues() {
			// A fresh array is allocated, so a caller still holding the old Intensity reference
			// keeps the previous ray's result.
			m_Intensity = new float[3];
			m_Opacity = 0.0f;
			m_BackgroundOpacity = 1.0f;
		}


		//getMethods
		public virtual float[] Intensity { 
			// Returns the live array, so writes to it change the accumulator directly.
			get { return m_Intensity; }
			set { m_Intensity = value; }
		}
		public virtual float Opacity { 
			get { return m_Opacity; }
			set { m_Opacity = value; }
		}

	}
}
