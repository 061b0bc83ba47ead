using System;

namespace IDVR.Tools
{
	public class Vector4 
	{
		//**********************************
		// Attribute
		//***********
		private double m_X;
		private double m_Y;
		private double m_Z;
		private double m_W;

		//**********************************
		// Konstruktoren
		//***************
		public Vector4(Vector3 n_Vector3, double n_W) 
		{ 
			m_X = n_Vector3.X;
			m_Y = n_Vector3.Y;
			m_Z = n_Vector3.Z;
			m_W = n_W;		
		}


		public Vector4(double[] n_Value) 
		{ 
			m_X = n_Value[0];
			m_Y = n_Value[1];
			m_Z = n_Value[2];
			m_W = n_Value[3];
		}


		public Vector4(double n_X, double n_Y, double n_Z, double n_W)
		{
			m_X = n_X;
			m_Y = n_Y;
			m_Z = n_Z;
			m_W = n_W;
		}		

		public Vector4() 
		{
			m_X = 0f;
			m_Y = 0f;
			m_Z = 0f;
			m_W = 0f;
		}
		
		//**********************************
		// Getter/Setter
		//***************

		public double X
		{
			get { return m_X;}			
			set{ m_X = value;}
		}

		public double Y
		{
			get {return m_Y;}			
			set{ m_Y = value;}
		}

		public double Z
		{
			get {return m_Z;}
			set{ m_Z = value;}
		}

		public double W
		{
			get { return m_W;}
			set { m_W = value;}
		}
		
		//**********************************
		// Methoden
		//*************

		//-------------------------- dotProd -----------------------------
		/// <summary>
		///    returns dot product of this and parameter v
		/// </summary>
		public double dotProd(Vector4 v)
		{
			return (m_X * v.X + m_Y * v.Y + m_Z * v.Z + m_W * v.W);
		}

		//----------------------- multSkalar ---------------------------
		/// <summary>
		///    multiplicates this vector with a skalar value d
		/// </summary>
		public Vector4 multSkalar(double d)
		{
			Vector4 result = null;
			result = new Vector4();

			result.X = m_X * d;
			result.Y = m_Y * d;
			result.Z = m_Z * d;
			result.W = m_W * d;
			return result; 			
		}
		
		//---------------- magnitude ---------------------------------
		/// <summary>
		///   returns the length of this vector
		/// </summary>
		public double magnitude()
		{			
			return Math.Sqrt(m_X * m_X + m_Y * m_Y + m_Z * m_Z + m_W * m_W);			
		}

		//-------------- normalize -------------------------------------
		/// <summary>
		///    normalizes the vector, if the length isn't null
		/// </summary>
		public void normalize()
		{			
			double dist = magnitude();
			if(dist != 0)
			{
				m_X = m_X / dist;
				m_Y = m_Y / dist;
				m_Z = m_Z / dist;
				m_W = m_W / dist;
			}			
		}		

		//---------------- getItem -------------------------------------
		/// <summary>
		///   returns an element of this vector
		///   x = 0; y = 1; z = 2; w = 3
		/// </summary>
		public double getItem(int index)
		{
			if(index == 0)
				return m_X;
			else if(index == 1)
				return m_Y;
			else if(index == 2)
				return m_Z;
			else if(index == 3)
				return m_W;

			else return 0;
		}

		//---------------- getNegativeVector ----------------------------
		/// <summary>
		///   returns the negative vector of this vector
		/// </summary>
		public Vector4 getNegativeVector()
		{
			return new Vector4(-m_X, -m_Y, -m_Z, -m_W);
		}

		//---------------- getFloatArrayOfVector -------------------
		/// <summary>
		///   converts the double values to floats
		/// </summary>
		public float[] getFloatArrayOfVector()
		{
			float[] floatVectorArray = null;

			floatVectorArray = new float[4];
			floatVectorArray[0] = (float) m_X;
			floatVectorArray[1] = (float) m_Y;
			floatVectorArray[2] = (float) m_Z;
			floatVectorArray[3] = (float) m_W;

			return floatVectorArray;
		}

		//---------------- getDoubleArrayOfVector ----------------------
		/// <summary>
		///   converts the Vector object into a double array
		/// </summary>
		public double[] getDoubleArrayOfVector()
		{
			double[] doubleVectorArray = null;

			doubleVectorArray = new double[4];
			doubleVectorArray[0] = m_X;
			doubleVectorArray[1] = m_Y;
			doubleVectorArray[2] = m_Z;
			doubleVectorArray[3] = m_W;

			return doubleVectorArray;
		}

		//---------------- getVector3 -------------------------------------
		/// <summary>
		///    returns the vector3 of the vector4
		/// </summary>
		public Vector3 getVector3()
		{
			if (m_W == 0) //a direction, as GetVector4OfVector3 makes it: nothing to divide by
				return new Vector3(m_X, m_Y, m_Z);
			return new Vector3(m_X/m_W, m_Y/m_W, m_Z/m_W);
		}		

		public static Vector4 CreateNormalizedVector(Vector4 v)
		{			
			double dist = v.magnitude();
			if(dist != 0)
			{
				v.X = v.X / dist;
				v.Y = v.Y / dist;
				v.Z = v.Z / dist;
				v.W = v.W / dist;
			}
			return v;
		}

		public static Vector4 Addition(Vector4 v1, Vector4 v2)
		{
			return new Vector4(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z, v1.W + v2.W);			
		}
		
		public static Vector4 Subtraction(Vector4 v1, Vector4 v2)
		{
			return new Vector4(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z, v1.W - v2.W);
		}

		public static Vector4 CrossProd(Vector4 v1, Vector4 v2)
		{
			Vector4 result = null;
			result = new Vector4();
			
			result.X  = v1.Y * v2.Z - v1.Z * v2.Y;
			result.Y  = v1.Z * v2.X - v1.X * v2.Z;
			result.Z  = v1.X * v2.Y - v1.Y * v2.X;

			return result;
		}

		public static double DotProd(Vector4 v1, Vector4 v2)
		{
			return v1.dotProd(v2);
		}

		public static Vector3 GetVector3(Vector4 n_Vector4)
		{
			return n_Vector4.getVector3();
		}

		public static Vector4 GetVector4OfVector3(Vector3 n_Vector3)
		{
			return new Vector4(n_Vector3, 0);
		}
	}
}
