using System;

namespace IDVR.Tools
{
    public class Vector2
    {
        public double m_X, m_Y;

        #region constructor/destructor
        /// <summary>
        /// Construction with an array of 2 values
        /// </summary>
        public Vector2(double[] n_Value)
        {
            this.m_X = n_Value[0];
            this.m_Y = n_Value[1];
        }//end constructor

        /// <summary>
        /// Construction with 2 values
        /// </summary>
        public Vector2(double n_X, double n_Y)
        {
            this.m_X = n_X;
            this.m_Y = n_Y;
        }//end constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public Vector2()
        {
            this.m_Y = 0;
            this.m_X = 0;
        }
        #endregion

        #region get/set
        public double X
        {
            get { return this.m_X; }
            set { this.m_X = value; }
        }

        public double Y
        {
            get { return this.m_Y; }
            set { this.m_Y = value; }
        }
        #endregion

        /// <summary>
        /// Calculates the magnitude of the current vector
        /// </summary>
        /// <returns>Faktor of magnitude</returns>
        public double magnitude()
        {
            double tempValue;
            tempValue = Math.Sqrt(this.m_X * this.m_X + this.m_Y * this.m_Y);

            return tempValue;
        } //end magnitude()

        /// <summary>
        /// Static methode which normalizes the given vector
        /// </summary>
        /// <returns>the given vector, normalized if its magnitude is not zero</returns>
        public static Vector2 CreateNormalizedVector(Vector2 v)
        {
            double tempMagnitude;

            tempMagnitude = v.magnitude();

            if (tempMagnitude != 0)
            {
                v.X = v.X / tempMagnitude;
                v.Y = v.Y / tempMagnitude;
            }

            return v;
        }

        /// <summary>
        /// Static methode for Vektor Addition
        /// </summary>
        /// <returns>new Vektor which read the withs of v1+v2</returns>
        public static Vector2 Addition(Vector2 v1, Vector2 v2)
        {
            Vector2 v = new Vector2(v1.X + v2.X, v1.Y + v2.Y);

            return v;
        }

        /// <summary>
        /// Static methode for Vektor Subtraction (v1-v2)
        /// </summary>
        /// <returns>new Vektor which read the withs of v1-v2</returns>
        public static Vector2 Subtraction(Vector2 v1, Vector2 v2)
        {
            Vector2 v = new Vector2(v1.X - v2.X, v1.Y - v2.Y);

            return v;
        }
    } //end class Vector2
}
