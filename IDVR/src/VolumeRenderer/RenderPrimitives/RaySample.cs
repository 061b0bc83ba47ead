/*
 * Holds the data of one sample along a ray: colour, opacity, density, gradient, object ID and
 * position, all readable and writable through properties. The modulator in this document reads
 * ObjectID and Opacity and writes the scaled opacity back into the same instance, so a sample is
 * changed in place and not copied.
 */
using IDVR.Tools;

namespace IDVR.VolumeRenderer.RenderPrimitives
{
	public class RaySample
	{
		private float[] m_Color; // Farbwert
		private ushort m_Density;	// Dichtewert
		private float m_Opacity; //Transparenzwert
		private Gradient m_Gradient;
		private ushort m_ObjectID;
		private Vector3 m_Coords;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Color">Farbwert</param>
		/// <param name="n_Opacity">Transparenzwert.</param>
		/// <param name="n_ObjectID">ID.</param>
		public RaySample(float[] n_Color, float n_Opacity, ushort n_ObjectID)
		{
			// The array reference is kept, so later changes to the caller's array also show up in
			// this sample.
			m_Color=n_Color;

			m_Opacity = n_Opacity;
			m_Coords = null;
			
			m_Density = 0;
			m_ObjectID = n_ObjectID;
			m_Gradient = null;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Coords">Koordinaten im 3Dimensionalen Raum.</param>
		public RaySample(Vector3 n_Coords)
		{
			// Only the position is set here; colour and gradient stay null until assigned, so
			// readers must check them first.
			m_Coords = n_Coords;
			
			m_Opacity = 0;
			m_Color = null;
			
			m_Density = 0;
			m_ObjectID = 0;
			m_Gradient = null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks> Standardkonstruktor.  Alle Variablen sind nach dem Aufruf mit null bzw. 0 initialisiert.</remarks>
		public RaySample()
		{
			m_Coords = null;
			m_Opacity = 0;
			m_Color = null;
			
			m_Density = 0;
			m_ObjectID = 0;
			m_Gradient = null;
		}

		public float[] Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
			}
		}

		public ushort Density
		{
			get
			{
				return m_Density;
			}
			set
			{
				m_Density = value;
			}
		}
		
		public float Opacity
		{
			get
			{
				return m_Opacity;
			}
			set
			{
				m_Opacity = value;
			}
		}
		
		public Gradient Gradient
		{
			get
			{
				return m_Gradient;
			}
			set
			{
				m_Gradient = value;
			}
		}

		/// <summary>
		/// This value is the key for the sparseness-level lookup when opacity is modulated.
		/// </summary>
		public ushort ObjectID
		{
			get
			{
				return m_ObjectID;
			}
			set
			{
				m_ObjectID = value;		
			}
		}
		
		public Vector3 Coords
		{
			get
			{
				return m_Coords;
			}
			set
			{
				m_Coords = value;
			}
		}
	}
}
