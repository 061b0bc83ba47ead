using System;
using IDVR.Interfaces;

namespace IDVR.Volume.DataStructures
{
	/// <summary>
	/// Summary description for DataObject.
	/// </summary>
	public class DataObject
	{
		private ushort m_Importance; // Instanzvariable zum abspeichern des Wichtigkeitswertes
		private string m_ObjectDescription; //Instanzvariable zur Beschreibung des Datenobjects
		private Histogram m_DensityHistogram; // Instanzvariable zur Speicherung des Densityhistogramms
		private IRenderer m_RenderModel; //Instanzvariable zur Speicherung des Rendermodels
      
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_ObjectDescription">Beschreibung des datenobjects.</param>
		/// <param name="n_Importance">Die Wichtigkeit des Datenobjects bzgl. eines anderen Datenobjects.</param>
		/// <param name="n_DensityScope">Die Anzahl verschidener Dichtewerte die das datenobject aufnehmen kann.</param>
		/// <param name="n_Renderer">Das Renderingmodel.</param>
		public DataObject(string n_ObjectDescription, ushort n_Importance, ushort n_DensityScope, IRenderer n_Renderer)
		{
			m_ObjectDescription = n_ObjectDescription;
			m_Importance = n_Importance;
			m_RenderModel = n_Renderer;
			m_DensityHistogram = new Histogram(n_DensityScope);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks>Standardkonstruktor.</remarks>
		public DataObject()
		{
			m_ObjectDescription = null;
			m_Importance = 0;
			m_RenderModel = null;
			m_DensityHistogram = null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns> Array welches die Histogrammwerte des DataObjects beinhaltet.</returns>
		public int[] getHistogramValues()
		{
			return m_DensityHistogram.HistogramValues;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Density">Diechtewert dessen Anzahl im Datenobject bestimmt werden soll.</param>
		/// <returns>Die Anzahl des Dichtewertes im Datenobject.</returns>
		public int getHistogramValue(ushort n_Density)
		{
			return m_DensityHistogram.getHistogramValue(n_Density);
		}

		public ushort Importance
		{
			get
			{
				return m_Importance;
			}
			set
			{
				m_Importance = value;
			}
		}

		public string ObjectDescription
		{
			get
			{
				return m_ObjectDescription;
			}
		}

		public Histogram DensityHistogram
		{
			get
			{
				return m_DensityHistogram;
			}
			set
			{
				m_DensityHistogram = value;
			}
		}

		public IRenderer RenderModel
		{
			get
			{
				return m_RenderModel;
			}
			set
			{
				m_RenderModel = value;
			}
		}
	}
}
