using System;

namespace IDVR.Tools
{
    /// <summary>
    /// represents a 4x4 matrix
    /// </summary>
    public class Matrix4
    {
        private double[,] m_MatrixElements;
        public const byte ORDER = 4;

        /// <summary>
        /// Constructor creates a matrix with copies values of given matrix
        /// </summary>
        /// <param name="n_Matrix">The matrix which values are to be copied</param>
        public Matrix4(Matrix4 n_Matrix)
        {

            double[,] temp = null;


            temp = n_Matrix.getArray();
            m_MatrixElements = new double[4, 4];

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m_MatrixElements[i, j] = temp[i, j];
                }
            }
        }

        /// <summary>
        /// Constructor sets the matrix elements to given values
        /// </summary>
        /// <param name="n_MatrixElements">two dimensional array with length and width 4</param>
        public Matrix4(double[,] n_MatrixElements)
        {
            m_MatrixElements = new double[4, 4];

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m_MatrixElements[i, j] = n_MatrixElements[i, j];
                }
            }
        }

        /// <summary>
        /// Constructor creates a zero matrix
        /// </summary>
        public Matrix4()
        {
            m_MatrixElements = new double[4,4];
        }

        /// <summary>
        /// matrix x vector = vector
        /// </summary>
        /// <param name="v_Point">the vector to be multiplied</param>
        /// <returns>resulting vector</returns>
        public Vector4 multiply_WithPoint(Vector4 v_Point)
        {

            double temp = 0; //temp variable

            double[] temp_Vector = null; //array for vector values

            //creation of vector values
            temp_Vector = new double[4];

            //calculation of one vector value
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    temp += this.m_MatrixElements[i, j] * v_Point.getItem(j);
                }
                //setting the vector value
                temp_Vector[i] = temp;

                //setting the help variable to 0
                temp = 0;
            }

            //creation of resulting vector
            Vector4 temp_PointVector = new Vector4(temp_Vector);
            return temp_PointVector;
        }

        /// <summary>
        /// multiplying all values of the matrix with a scalar
        /// </summary>
        /// <param name="n_Scalar">the scalar to be multiplied</param>
        public void multiply_WithScalar(double n_Scalar)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    this.setItem(i, j, this.getItem(i, j) * n_Scalar);
                }
            }
        }

        /// <summary>
        /// getter method for settings values
        /// </summary>
        /// <param name="row">the row of the value to get</param>
        /// <param name="column">the column of the value to get</param>
        /// <returns>requested value</returns>
        public double getItem(int row, int column)
        {
            double out_item = m_MatrixElements[row, column];
            return out_item;
        }

        /// <summary>
        /// getter method for this matrix as array
        /// </summary>
        /// <returns>this matrix as array</returns>
        public double[,] getArray()
        {
            double[,] out_getArray = m_MatrixElements;
            return out_getArray;
        }


        /// <summary>
        /// setter method for certain value
        /// </summary>
        /// <param name="row">the row of the value to set</param>
        /// <param name="column">the column of the value to set</param>
        /// <param name="value">the new value for the position</param>
        public void setItem(int row, int column, double value)
        {
            m_MatrixElements[row, column] = value;
        }

        /// <summary>
        /// getter for this matrix as array that has only one dimension
        /// </summary>
        /// <returns>the array</returns>
        public double[] getOneDimArray()
        {
            double[] temp_Array = null;

            temp_Array = new double[4 * 4];

            //insert values
            for (int i = 0; i < ORDER; i++)
            {
                for (int j = 0; j < ORDER; j++)
                {
                    temp_Array[i * 4 + j] = getItem(i, j);
                }
            }
            return temp_Array;
        }

        /// <summary>
        /// Gets the negative matrix of this matrix
        /// </summary>
        /// <returns>negative matrix of this matrix</returns>
        public Matrix4 getNegativeMatrix()
        {
            Matrix4 temp_MatrixNegative = null;
            temp_MatrixNegative = new Matrix4(this.m_MatrixElements);
            for (int i = 0; i < ORDER; i++)
            {
                for (int j = 0; j < ORDER; j++)
                {
                    temp_MatrixNegative.setItem(i, j, temp_MatrixNegative.getItem(i, j) * -1);
                }
            }
            return temp_MatrixNegative;
        }
        /// <summary>
        /// calculates the determinant of this matrix according to leibnitz rule
        /// </summary>
        /// <returns>the determinant</returns>
        public double calculateDeterminant()
        {
            double temp = 0;

            temp = (this.getItem(0, 3) * this.getItem(1, 2) * this.getItem(2, 1) * this.getItem(3, 0) -
                this.getItem(0, 2) * this.getItem(1, 3) * this.getItem(2, 1) * this.getItem(3, 0) -
                this.getItem(0, 3) * this.getItem(1, 1) * this.getItem(2, 2) * this.getItem(3, 0) +
                this.getItem(0, 1) * this.getItem(1, 3) * this.getItem(2, 2) * this.getItem(3, 0) +
                this.getItem(0, 2) * this.getItem(1, 1) * this.getItem(2, 3) * this.getItem(3, 0) -
                this.getItem(0, 1) * this.getItem(1, 2) * this.getItem(2, 3) * this.getItem(3, 0) -

                this.getItem(0, 3) * this.getItem(1, 2) * this.getItem(2, 0) * this.getItem(3, 1) +
                this.getItem(0, 2) * this.getItem(1, 3) * this.getItem(2, 0) * this.getItem(3, 1) +
                this.getItem(0, 3) * this.getItem(1, 0) * this.getItem(2, 2) * this.getItem(3, 1) -
                this.getItem(0, 0) * this.getItem(1, 3) * this.getItem(2, 2) * this.getItem(3, 1) -
                this.getItem(0, 2) * this.getItem(1, 0) * this.getItem(2, 3) * this.getItem(3, 1) +
                this.getItem(0, 0) * this.getItem(1, 2) * this.getItem(2, 3) * this.getItem(3, 1) +

                this.getItem(0, 3) * this.getItem(1, 1) * this.getItem(2, 0) * this.getItem(3, 2) -
                this.getItem(0, 1) * this.getItem(1, 3) * this.getItem(2, 0) * this.getItem(3, 2) -
                this.getItem(0, 3) * this.getItem(1, 0) * this.getItem(2, 1) * this.getItem(3, 2) +
                this.getItem(0, 0) * this.getItem(1, 3) * this.getItem(2, 1) * this.getItem(3, 2) +
                this.getItem(0, 1) * this.getItem(1, 0) * this.getItem(2, 3) * this.getItem(3, 2) -
                this.getItem(0, 0) * this.getItem(1, 1) * this.getItem(2, 3) * this.getItem(3, 2) - 

                this.getItem(0, 2) * this.getItem(1, 1) * this.getItem(2, 0) * this.getItem(3, 3) +
                this.getItem(0, 1) * this.getItem(1, 2) * this.getItem(2, 0) * this.getItem(3, 3) +
                this.getItem(0, 2) * this.getItem(1, 0) * this.getItem(2, 1) * this.getItem(3, 3) -
                this.getItem(0, 0) * this.getItem(1, 2) * this.getItem(2, 1) * this.getItem(3, 3) -
                this.getItem(0, 1) * this.getItem(1, 0) * this.getItem(2, 2) * this.getItem(3, 3) +
                this.getItem(0, 0) * this.getItem(1, 1) * this.getItem(2, 2) * this.getItem(3, 3));

            return temp;
        }

        /// <summary>
        /// Gets the transposed matrix of this matrix
        /// </summary>
        /// <returns>transposed matrix</returns>
        public Matrix4 transpose()
        {
            Matrix4 temp_Matrxi = null;

            temp_Matrxi = new Matrix4();

            for (int i = 0; i < ORDER; i++)
            {
                for (int j = 0; j < ORDER; j++)
                {
                    temp_Matrxi.setItem(j, i, this.getItem(i, j));
                }
            }
            return temp_Matrxi;
        }

        /// <summary>
        /// creates a translation matrix
        /// </summary>
        /// <param name="n_Tanslation">translation vector</param>
        /// <returns>translation matrix</returns>
        public static Matrix4 CreateTranslationMatrix(Vector3 n_Tanslation)
        {
            double[,] temp_matrix_value = null;

            temp_matrix_value = new double[4, 4];

            for (int i = 0; i < Matrix4.ORDER; i++)
            {
                for (int j = 0; j < Matrix4.ORDER; j++)
                {
                    if (i == j)
                    {
                        temp_matrix_value[i, j] = 1;
                    }
                    else
                    {
                        if (j == ORDER - 1 && i != ORDER - 1)
                        {
                            temp_matrix_value[i, j] = n_Tanslation.getItem(i);
                        }
                        else
                        {
                            temp_matrix_value[i, j] = 0;
                        }                        
                    }
                }
            }
            Matrix4 temp_matrix_trans = new Matrix4(temp_matrix_value);
            return temp_matrix_trans;
        }

        /// <summary>
        /// creates a matrix that rotates about x-axis
        /// </summary>
        /// <param name="n_angle">rotation angle</param>
        /// <returns>rotation matrix</returns>
        public static Matrix4 CreateRotXMatrix(double n_angle)
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = 1; temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = Math.Cos(n_angle); temp_matrix_Rot[1, 2] =  -Math.Sin(n_angle); temp_matrix_Rot[1,3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = Math.Sin(n_angle); temp_matrix_Rot[2, 2] =  Math.Cos(n_angle); temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotX = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotX;
        }

        /// <summary>
        /// creates a matrix that rotates about y-axis
        /// </summary>
        /// <param name="n_angle">rotation angle</param>
        /// <returns>rotation matrix</returns>
        public static Matrix4 CreateRotYMatrix(double n_angle)
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = Math.Cos(n_angle); temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = Math.Sin(n_angle); temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = 1; temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = -Math.Sin(n_angle); temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = Math.Cos(n_angle); temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotY = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotY;
        }

        /// <summary>
        /// creates a matrix that rotates about z-axis
        /// </summary>
        /// <param name="n_angle">rotation angle</param>
        /// <returns>rotation matrix</returns>
        public static Matrix4 CreateRotZMatrix(double n_angle)
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = Math.Cos(n_angle); temp_matrix_Rot[0, 1] = -Math.Sin(n_angle); temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = Math.Sin(n_angle); temp_matrix_Rot[1, 1] = Math.Cos(n_angle); temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = 1; temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotZ = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotZ;
        }

        /// <summary>
        /// Calculates the inverse of given matrix
        /// </summary>
        /// <param name="n_Matrix">matrix to be inverted</param>
        /// <returns>inverted matrix</returns>
        public static Matrix4 InvertMatrix(Matrix4 n_Matrix)
        {
            Matrix4 temp_MatrixInv = null;

            temp_MatrixInv = new Matrix4();

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    int temp_int = -1;
                    if ((i + j) % 2 == 0)
                    {
                        temp_int = -(temp_int);
                    }
                    double temp_wert = temp_int * Matrix3.CreateReducedMatrix(n_Matrix.transpose(), (ushort)i, (ushort)j).calculateDeterminant();
                    temp_MatrixInv.setItem(i, j, temp_wert);
                }
            }

            temp_MatrixInv.multiply_WithScalar(1 / n_Matrix.calculateDeterminant());
            return temp_MatrixInv;
        }
        /// <summary>
        /// Calculates the uniformly scaling matrix with given scalefactor and fixedpoint
        /// </summary>
        /// <param name="n_ScaleFactor">the scalefactor of scaling</param>
        /// <param name="n_FixedPoint">the fixedpoint for scaling</param>
        /// <returns>the scaling matrix</returns>
        public static Matrix4 CreateScaleUniformMatrix(double n_ScaleFactor, Vector3 n_FixedPoint)
        {
            double[,] temp_MatrixValues = null;

            temp_MatrixValues = new double[4, 4];

            temp_MatrixValues[0, 0] = n_ScaleFactor; temp_MatrixValues[0, 1] = 0; temp_MatrixValues[0, 2] = 0; temp_MatrixValues[0, 3] = (1 - n_ScaleFactor) * n_FixedPoint.X;
            temp_MatrixValues[1, 0] = 0; temp_MatrixValues[1, 1] = n_ScaleFactor; temp_MatrixValues[1, 2] = 0; temp_MatrixValues[1, 3] = (1 - n_ScaleFactor) * n_FixedPoint.Y;
            temp_MatrixValues[2, 0] = 0; temp_MatrixValues[2, 1] = 0; temp_MatrixValues[2, 2] = n_ScaleFactor; temp_MatrixValues[2, 3] = (1 - n_ScaleFactor) * n_FixedPoint.Z;
            temp_MatrixValues[3, 0] = 0; temp_MatrixValues[3, 1] = 0; temp_MatrixValues[3, 2] = 0; temp_MatrixValues[3, 3] = 1;

            Matrix4 temp_ScaleMatrix = new Matrix4(temp_MatrixValues);
            return temp_ScaleMatrix;
        }

        /// <summary>
        /// Calculates the uniformly scaling matrix with given scalefactor
        /// </summary>
        /// <param name="n_ScaleFactor">the scalefactor of scaling</param>
        /// <returns>the scaling matrix</returns>
        public static Matrix4 CreateScaleUniformMatrix(double n_ScaleFactor)
        {
            double[,] temp_MatrixValues = null;

            temp_MatrixValues = new double[4, 4];

            temp_MatrixValues[0, 0] = n_ScaleFactor; temp_MatrixValues[0, 1] = 0; temp_MatrixValues[0, 2] = 0; temp_MatrixValues[0, 3] = 0;
            temp_MatrixValues[1, 0] = 0; temp_MatrixValues[1, 1] = n_ScaleFactor; temp_MatrixValues[1, 2] = 0; temp_MatrixValues[1, 3] = 0;
            temp_MatrixValues[2, 0] = 0; temp_MatrixValues[2, 1] = 0; temp_MatrixValues[2, 2] = n_ScaleFactor; temp_MatrixValues[2, 3] = 0;
            temp_MatrixValues[3, 0] = 0; temp_MatrixValues[3, 1] = 0; temp_MatrixValues[3, 2] = 0; temp_MatrixValues[3, 3] = 1;

            Matrix4 temp_ScaleMatrix = new Matrix4(temp_MatrixValues);
            return temp_ScaleMatrix;
        }

        /// <summary>
        /// multiplies the given matrices
        /// </summary>
        /// <param name="leftMatrix">the left matrix</param>
        /// <param name="rightMatrix">the right matrix</param>
        /// <returns>the multiplied matrix</returns>
        public static Matrix4 MultiplyMatices(Matrix4 leftMatrix, Matrix4 rightMatrix)
        {
            double[,] temp_matrix_value = null;

            temp_matrix_value = new double[ORDER, ORDER];

            double temp_value = 0;
            for (int i = 0; i < ORDER; i++)
            {
                for (int j = 0; j < ORDER; j++)
                {
                    for (int k = 0; k < ORDER; k++)
                    {
                        temp_value += leftMatrix.getItem(i,k) * rightMatrix.getItem(k,j);
                    }
                    temp_matrix_value[i, j] = temp_value;
                    temp_value = 0;
                }
            }

            Matrix4 temp_matrix = new Matrix4(temp_matrix_value);
            return temp_matrix;
        }

        /// <summary>
        /// creates a matrix that mirrors coordinates at the plane x equals to zero
        /// using Hemogenous Coordinates
        /// </summary>
        /// <returns>the reflected matrix</returns>
        public static Matrix4 CreateReflectionAboutXMatrix()
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = -1; temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = 1; temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = 1; temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotZ = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotZ;
        }

        /// <summary>
        /// creates a matrix that mirrors coordinates at the plane y equals to zero
        /// using Hemogenous Coordinates
        /// </summary>
        /// <returns>the reflected matrix</returns>
        public static Matrix4 CreateReflectionAboutYMatrix()
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = 1; temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = -1; temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = 1; temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotZ = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotZ;
        }

        /// <summary>
        /// creates a matrix that mirrors coordinates at the plane z equals to zero
        /// using Hemogenous Coordinates
        /// </summary>
        /// <returns>the reflected matrix</returns>
        public static Matrix4 CreateReflectionAboutZMatrix()
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = 1; temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = 1; temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = -1; temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotZ = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotZ;
        }

        /// <summary>
        /// creates an identity matrix
        /// </summary>
        /// <returns>the identity matrix</returns>
        public static Matrix4 CreateIdentityMatrix()
        {
            double[,] temp_matrix_Rot = null;

            temp_matrix_Rot = new double[4, 4];

            temp_matrix_Rot[0, 0] = 1; temp_matrix_Rot[0, 1] = 0; temp_matrix_Rot[0, 2] = 0; temp_matrix_Rot[0, 3] = 0;
            temp_matrix_Rot[1, 0] = 0; temp_matrix_Rot[1, 1] = 1; temp_matrix_Rot[1, 2] = 0; temp_matrix_Rot[1, 3] = 0;
            temp_matrix_Rot[2, 0] = 0; temp_matrix_Rot[2, 1] = 0; temp_matrix_Rot[2, 2] = 1; temp_matrix_Rot[2, 3] = 0;
            temp_matrix_Rot[3, 0] = 0; temp_matrix_Rot[3, 1] = 0; temp_matrix_Rot[3, 2] = 0; temp_matrix_Rot[3, 3] = 1;

            Matrix4 temp_matrix_RotZ = new Matrix4(temp_matrix_Rot);
            return temp_matrix_RotZ;
        }

    }
}
