namespace IDVR.VolumeRenderer.RenderPrimitives
{
	/// <summary>
	/// Summary description for FootprintElement.
	/// </summary>
	public class FootprintElement
	{
		private short m_ObjectID;
		private short m_Importance; //Der Wichtigkeitswert wird mit der Ausgabe von this.getObjectID() verwendet um beim Compositing im Falle der Overlap Konstellation entscheiden zu k鰊nen welches der aktuellen Objekte(es gibt einen Footprint bzw ein Objekt den bzw. das gerade Bearbeitet wird) den Vorrang hat.
		private double m_Distance;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_ObjectID"> Die ID des Objekts bzw des Footprints.</param>
		/// <param name="n_Importance"> Die Wichtigkeit des Objekts.<remarks>(je h鰄er der Wert dest wichtiger ist das Objekt.)</remarks></param>
		/// <param name="n_Distance">Die Distanz zur Kamera vom Punkt des Sichtstrahls of dem der Footprint erzeugt wird.</param>
		public FootprintElement(ushort n_ObjectID, short n_Importance, double n_Distance)
		{
			m_ObjectID = (short)n_ObjectID;
			m_Importance = n_Importance;
			m_Distance = n_Distance;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks> Standardkonstruktor.  Die Variablen sind nach dem Aufruf mit den Werten 0 initialisiert. </remarks>
		public FootprintElement()
		{
			m_ObjectID = 0;
			m_Importance = 0;
			m_Distance = 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_ObjectID"> Die ID des Footprints bzw. des Datenobjekts.</param>
		public void setObjectID(ushort n_ObjectID)
		{
			m_ObjectID = (short)n_ObjectID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Importance">Der Wichtigkeitswert</param>
		/// <remarks>(je h鰄er der Wert dest wichtiger ist das Objekt.)</remarks>
		public void setImportance(short n_Importance)
		{
			m_Importance = n_Importance;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Distance">Die Distanz zur Kamera.</param>
		public void setDistance(double n_Distance)
		{
			m_Distance = n_Distance;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns> Die ID des Footprints.</returns>
		public ushort getObjectID()
		{
			return (ushort)m_ObjectID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns> Der Wichtigkeitswert.</returns>
		public short getImportance()
		{
			return m_Importance;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>Die Distanz des Sichtstrahlpunktes zur Kamera.</returns>
		public double getDistance()
		{
			return m_Distance;
		}
	}
}
