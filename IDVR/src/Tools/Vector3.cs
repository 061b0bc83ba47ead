using System;

namespace IDVR.Tools
{
	/// <summary>
	/// Die Klasse dient zur Repr鄆ntation und Manpulation von 3D Koordinaten bzw. 3D Vektoren.
	/// </summary>
	public class Vector3
	{
		/// <summary>
		/// Koordinate/Komponente in X Richtung.
		/// </summary>
		public double m_X;
		/// <summary>
		/// Koordinate/Komponente in Y Richtung.
		/// </summary>
		public double m_Y;
		/// <summary>
		/// Koordinate/Komponente in Z Richtung.
		/// </summary>
		public double m_Z;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Vector3"> Der zu kopierende Vector3<br></br>***<br></br>Kopierkonstruktor.  Variablen sind nach dem Aufruf mit den Werten initialisiert von n_Vector3.</param>
		public Vector3(Vector3 n_Vector3)
		{
			m_X = n_Vector3.X;
			m_Y = n_Vector3.Y;
			m_Z = n_Vector3.Z;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_Value"> Array dessen Elementwerte auf die Koordinaten der zu erzeugenden Instanz zu Kopieren sind. </param>
		public Vector3(double[] n_Value)
		{
			m_X=n_Value[0];
			m_Y=n_Value[1];
			m_Z=n_Value[2];
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="n_X">Koordinate/Komponente in X Richtung.</param>
		/// <param name="n_Y">Koordinate/Komponente in Y Richtung.</param>
		/// <param name="n_Z">Koordinate/Komponente in Z Richtung.</param>
		public Vector3(double n_X, double n_Y, double n_Z)
		{
			m_X=n_X;
			m_Y=n_Y;
			m_Z=n_Z;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <remarks> Standardkonstruktor, Variablen sind nach dem Aufruf mit dem Wert 0 initialisiert.</remarks>
		public Vector3()
		{
			m_Z=0;
			m_Y=0;
			m_X=0;
		}

		public double X
		{
			get
			{
				return m_X;
			}
			set
			{
				m_X=value;
			}
		}

		public double Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y=value;
			}
		}

		public double Z
		{
			get
			{
				return m_Z;
			}
			set
			{
				m_Z=value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">der Vector mit dem das Dot Produkt gebildet werden soll.</param>
		/// <returns>Dot Produkt.</returns>
		public double dotProd(Vector3 v)
		{
			return	m_X * v.X + m_Y * v.Y + m_Z * v.Z;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="d">Skalar.</param>
		/// <returns>Vector * Skalar</returns>
		public Vector3 multSkalar(double d)
		{
			Vector3 res = null;
      
			res = new Vector3();
			
			res.X = m_X * d;
			res.Y = m_Y * d;
			res.Z = m_Z * d;

			return res;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns> Die Magnitude des Vectors. </returns>
		public double magnitude()
		{
			double mag = 0;
      
			mag = Math.Sqrt(m_X * m_X + m_Y * m_Y + m_Z * m_Z);
	
			return mag;
		}
		
		public void normalize ()
		{
			double norm = magnitude();
      
			if(norm != 0)
			{
				m_X = m_X / norm;
				m_Y = m_Y / norm;
				m_Z = m_Z / norm;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="index"> 0,1,2....da nur drei Elemente vorhanden sind, ist der maximal zul鋒sige Index 2.
		/// <list type="number">
		/// <item> m_X </item>
		/// <item> m_Y </item>
		/// <item> m_Z </item>
		/// </list>
		/// </param>
		/// <returns>Returns the item.</returns>
		public double getItem(int index)
		{
			double result = 0;
      
			if (index == 0)
			{
				result=m_X;
			}
			else if (index == 1)
			{
				result=m_Y;
			}
			else if (index == 2)
			{
				result=m_Z;
			}

			return result;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns> Der Negative Vector zum Vector.</returns>
		public Vector3 getNegativeVector()
		{
			Vector3 result = null;
      
			result = new Vector3(-m_X, -m_Y, -m_Z);
      
			return result;
		}
    
		/// <summary>
		/// 
		/// </summary>
		/// <returns> Der Vector als Array vom Typ float[]</returns>
		public float[] getFloatArrayOfVector()
		{
			float[] result = null;
      
			result=new float[3];

			result[0]=(float)m_X;
			result[1]=(float)m_Y;
			result[2]=(float)m_Z;

			return result;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns> Der Vector als Array vom Typ double[]</returns>
		public double[] getDoubleArrayOfVector()
		{
			double[] result = null;
      
			result=new double[3];
      
			result[0]=m_X;
			result[1]=m_Y;		
			result[2]=m_Z;
			
			return result;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns> Konvertiert in ein OpenGL-konformen Vector.</returns>
		public Vector3 convertToOpenGLAlignedVector()
		{
			Vector3 openGLConformVector = null;  //result

			openGLConformVector = new Vector3(-m_X, -m_Y, m_Z);
      
			return openGLConformVector;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">Der zu Normalisierende Vector</param>
		/// <returns> normalisierter Vector</returns>
		public static Vector3 CreateNormalizedVector(Vector3 v)
		{
			double mag = v.magnitude();
      
			if (mag != 0)
			{
				v.X = v.X / mag;
				v.Y = v.Y / mag;
				v.Z = v.Z / mag;
			}

			return v;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v1">Vector1 zum addieren.</param>
		/// <param name="v2">Vector2 zum addieren.</param>
		/// <returns> Summen Vector.</returns>
		public static Vector3 Addition(Vector3 v1, Vector3 v2)
		{
			Vector3 vector = null;
			vector = new Vector3(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
      
			return vector;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v1"> Vector der vom minuenden Vector (v2) minus genommen werden soll.</param>
		/// <param name="v2"> Der Minuend Vector der von v1 abzuziehen ist. </param>
		/// <returns> Differenz Vector.</returns>
		public static Vector3 Subtraction(Vector3 v1, Vector3 v2)
		{
			Vector3 vector = null;
			vector = new Vector3(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
			return vector;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="v1">Erster Vector.</param>
		/// <param name="v2">Zweiter Vector.</param>
		/// <returns>Cross Produkt.</returns>
		public static Vector3 CrossProd(Vector3 v1, Vector3 v2)
		{
			Vector3 result = null;
      
			result = new Vector3();
			
			result.X = ((v1.Y * v2.Z) - (v1.Z * v2.Y));	// a2b3 - a3b2
			result.Y = ((v1.Z * v2.X) - (v1.X * v2.Z)); // a3b1 - a1b3
			result.Z = ((v1.X * v2.Y) - (v1.Y * v2.X)); // a1b2 - a2b1

			return result;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v1">Der Vector, dessen dot Produkt gebildet werden soll.</param>
		/// <param name="v2">Der Vector, mit dem das dot Produkt gebildet werden soll.</param>
		/// <returns> dot Produkt.</returns>
		public static double DotProd(Vector3 v1, Vector3 v2)
		{
			return v1.dotProd(v2);
		}
	}
}
