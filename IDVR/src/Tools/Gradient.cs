namespace IDVR.Tools
{
	/// <summary>
	/// Die Klasse dient der Repr鄆ntation von 3D Gradienten.
	/// </summary>
	/// <remarks>Im Falle eines 3D Volumendatensatzes werden die Gradienten in Richtung senkrecht zu den Schichten anhand der Dichtewerte errechnet.</remarks>
	public class Gradient
	{
		private Vector3 m_GradientVector; // Der Koordinaten Vektor zu dem der Gradient gebildet werden sollte.
		private double m_Length; //Die Originale Magnitude des Gradientenvektors
		private double m_ScaledLength; // zu dieser ersetzt man den length Wert durch das Product length/scale und multipliziert die so erhaltene Distanz mit den Komponenten vom m_GradientVector, um dich dann vom Punkt P weg in Richtung Rayorigin zu bewegen, um wieder zu den Nachbarpunkten von P zu kommen.
		private double m_ScaleFactor; //Wert ndert sich mit der Renderingschritt-Gr鲞e.

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_NewValues">Komponenten des n-dimensionalen Gradienten Vector. Size des Arrays muss mindestens 3 sein.</param>
		/// <param name="n_ScaleFactor">Skalierungsfaktor.</param>
		public Gradient(float[] n_NewValues, double n_ScaleFactor)
		{
			Vector3 vector = null;
      
			vector = new Vector3(n_NewValues[0], n_NewValues[1], n_NewValues[2]);
      
			m_Length = vector.magnitude();
			m_GradientVector = vector;
			m_ScaleFactor = n_ScaleFactor;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_NewValues">Komponenten des n-dimensionalen Gradienten Vector. Size des Arrays muss mindestens 3 sein.</param>
		public Gradient(float[] n_NewValues)
		{
			Vector3 vector = null;
			vector = new Vector3(n_NewValues[0], n_NewValues[1], n_NewValues[2]);

			m_Length = vector.magnitude();
			m_GradientVector = vector;
		}
				
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_X">X Komponente.</param>
		/// <param name="n_Y">Y Komponente.</param>
		/// <param name="n_Z">Z Komponente.</param>
		/// <param name="n_ScaleFactor">Skalierungsfaktor.</param>
		public Gradient(double n_X, double n_Y, double n_Z, double n_ScaleFactor)
		{
			Vector3 vector = null;
      
			vector = new Vector3(n_X, n_Y, n_Z);
      
			m_Length = vector.magnitude();
			m_GradientVector = vector;
			m_ScaleFactor = n_ScaleFactor;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_X">X Komponente.</param>
		/// <param name="n_Y">Y Komponente.</param>
		/// <param name="n_Z">Z Komponente.</param>
		public Gradient(double n_X, double n_Y, double n_Z)
		{
			Vector3 vector = null;
      
			vector = new Vector3(n_X, n_Y, n_Z);
      
			m_Length = vector.magnitude();
			m_GradientVector = vector;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Vector3">Vector dessen Wert auf den Gradienten zu kopieren ist.</param>
		/// <param name="n_ScaleFactor">Skalierungsfaktor.</param>
		public Gradient(Vector3 n_Vector3, double n_ScaleFactor)
		{
			m_Length = n_Vector3.magnitude();
			m_GradientVector = n_Vector3;
			m_ScaleFactor = n_ScaleFactor;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Vector3">Vector dessen Wert auf den Gradienten zu kopieren ist.</param>
		public Gradient(Vector3 n_Vector3)
		{
			m_Length = n_Vector3.magnitude();
			m_GradientVector = n_Vector3;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks>Standardkonstruktor.  Die Koordinaten des Gradienten sind beim Aufruf mit 0 initialisiert.</remarks>
		public Gradient()
		{
			m_GradientVector = new Vector3();
			m_Length = 0;
		}

		public double Length
		{
			get
			{
				return m_Length;
			}
		}

		public double ScaledLength
		{
			get
			{
				return m_ScaledLength;
			}
		}

		public Vector3 GradientVector
		{
			get
			{
				return m_GradientVector;
			}
			set
			{
				m_GradientVector = value;			
			}
		}

		public double ScaleFactor
		{
			set
			{
				m_ScaleFactor = value;
			}
		}

		public void scale_Length()
		{
			m_ScaledLength = m_Length / m_ScaleFactor;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Gradient">Der Gradient, das normalisierte Verhltnis der Koordinatenkomponenten soll erhalten werden.</param>
		/// <returns> Der normalisierte Gradient.</returns>
		public static Gradient CreateNormalizedGradient(Gradient n_Gradient)
		{
			n_Gradient.GradientVector = Vector3.CreateNormalizedVector(n_Gradient.GradientVector);
			return n_Gradient;
		}
	}
}
