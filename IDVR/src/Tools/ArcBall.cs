using System;
using System.Drawing;

namespace IDVR.Tools
{
	/// <summary>
	/// Turns mouse drags on the canvas into rotations: a point of the panel is mapped onto a virtual
	/// unit sphere, and the way from the clicked point to the dragged point gives a quaternion.
	/// </summary>
	public class ArcBall
	{
		private const double EPSILON = 1.0e-5;

		private Vector3 m_StVec;          //Saved click vector.
		private Vector3 m_EnVec;          //Saved drag vector.
		private double m_AdjustWidth;     //Mouse bounds width.
		private double m_AdjustHeight;    //Mouse bounds height.

		public ArcBall(int n_Width, int n_Height)
		{
			resetVectors();
			setBounds(n_Width, n_Height);
		}

		/// <summary> Sets the panel size that mouse points are measured in. </summary>
		public void setBounds(int n_Width, int n_Height)
		{
			m_AdjustWidth  = 1.0 / ((n_Width  - 1.0) * 0.5);
			m_AdjustHeight = 1.0 / ((n_Height - 1.0) * 0.5);
		}

		/// <summary> Forgets the click and drag points. </summary>
		public void resetVectors()
		{
			m_StVec = new Vector3();
			m_EnVec = new Vector3();
		}

		/// <summary> Stores the point where the drag starts. </summary>
		public void click(PointF n_Point)
		{
			m_StVec = mapToSphere(n_Point);
		}

		/// <summary> Writes the quaternion of the rotation from the clicked point to this one into n_Rotation. </summary>
		public void drag(PointF n_Point, Vector4 n_Rotation)
		{
			m_EnVec = mapToSphere(n_Point);
			Vector3 l_Perp = Vector3.CrossProd(m_StVec, m_EnVec);
			if (l_Perp.magnitude() > EPSILON)
			{
				n_Rotation.X = l_Perp.X;
				n_Rotation.Y = l_Perp.Y;
				n_Rotation.Z = l_Perp.Z;
				n_Rotation.W = Vector3.DotProd(m_StVec, m_EnVec);
			}
			else
			{
				n_Rotation.X = n_Rotation.Y = n_Rotation.Z = n_Rotation.W = 0;
			}
		}

		/// <summary> Fills n_Target with the rotation matrix of the quaternion n_Quaternion. </summary>
		public void CreateRotationMatrixFromVector4(Matrix4 n_Target, Vector4 n_Quaternion)
		{
			double x = n_Quaternion.X, y = n_Quaternion.Y, z = n_Quaternion.Z, w = n_Quaternion.W;
			double n = x * x + y * y + z * z + w * w;
			double s = (n > 0.0) ? 2.0 / n : 0.0;
			double[,] m = new double[,] {
				{ 1.0 - (y * y + z * z) * s, (x * y - w * z) * s,       (x * z + w * y) * s,       0 },
				{ (x * y + w * z) * s,       1.0 - (x * x + z * z) * s, (y * z - w * x) * s,       0 },
				{ (x * z - w * y) * s,       (y * z + w * x) * s,       1.0 - (x * x + y * y) * s, 0 },
				{ 0,                         0,                         0,                         1 } };
			for (int row = 0; row < Matrix4.ORDER; row++)
				for (int column = 0; column < Matrix4.ORDER; column++)
					n_Target.setItem(row, column, m[row, column]);
		}

		/// <summary> Maps a panel point onto the unit sphere (points outside it onto its rim). </summary>
		private Vector3 mapToSphere(PointF n_Point)
		{
			double l_X = n_Point.X * m_AdjustWidth - 1.0;
			double l_Y = 1.0 - n_Point.Y * m_AdjustHeight;
			double l_Length = l_X * l_X + l_Y * l_Y;
			if (l_Length > 1.0)
			{
				double l_Norm = 1.0 / Math.Sqrt(l_Length);
				return new Vector3(l_X * l_Norm, l_Y * l_Norm, 0.0);
			}
			return new Vector3(l_X, l_Y, Math.Sqrt(1.0 - l_Length));
		}
	}
}
