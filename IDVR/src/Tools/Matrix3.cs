using System;

namespace IDVR.Tools
{
    /// <summary>
    /// 3x3 Matrix
    /// </summary>
    public class Matrix3
    {
        #region member variables
        /// <summary>
        /// Die Elemente der Matrix: a[Zeile, Spalte]
        /// </summary>
        private double[,] m_MatrixElements;

        /// <summary>
        /// Ordnung der Matrix
        /// </summary>
        /// <remarks>
        /// Man kann mit diesem Wert auch indirekt die Dimension der Matrix überprüfen.
        /// </remarks>
        public const byte ORDER = 3;
        #endregion
        #region konstruktoren
        /// <summary>
        /// Copyconstructor
        /// </summary>
        /// <param name="n_Matrix">Eine schon existente Matrix, die kopiert werden soll.</param>
        public Matrix3(Matrix3 n_Matrix)
        {
            m_MatrixElements = (double[,])n_Matrix.getArray().Clone();
        }

        /// <summary>
        /// Konstruktor mit variabler Initialisierung.
        /// </summary>
        /// <param name="n_MatrixElements">Eine zweidimensionales Array, das die Element der Matrix enthält.</param>
        public Matrix3(double[,] n_MatrixElements)
        {
            m_MatrixElements = n_MatrixElements;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Matrix3()
        {
            double[,] Elements = new double[Matrix3.ORDER, Matrix3.ORDER];

            Elements.Initialize();
            m_MatrixElements = Elements;
        }
        #endregion

        #region methods
        /// <summary>
        /// Ein Point mit der Matrix multiplizieren.
        /// </summary>
        /// <param name="v_Point">The Point Matrix.</param>
        public Vector3 multiply_WithPoint(Vector3 v_Point)
        {
            int ii, jj;
            double Elem = 0;
            double[] ResultVector = null;
            double[] Vector = new double[Matrix3.ORDER];

            Vector.Initialize();
            ResultVector = Vector;

            for (ii = 0; ii < Matrix3.ORDER; ii++)
            {
                for (jj = 0; jj < Matrix3.ORDER; jj++)
                {
                    Elem += m_MatrixElements[ii, jj] * v_Point.getItem(jj);
                }

                ResultVector[ii] = Elem;
                Elem = 0;
            }

            Vector3 ret = new Vector3(ResultVector);
            return ret;
        }

        /// <summary>
        /// Ein Element der Matrix erfragen.
        /// </summary>
        /// <param name="row">Zeile des angeforderten Matrix-Elementes.</param>
        /// <param name="column">Spalte des angeforderten Matrix-Elementes.</param>
        /// <returns>Den Wert fon a[row, column].</returns>
        /// <remarks>
        /// In der Zeilen- und Spaltenangebe beginnt die Zählung mit 0.
        /// </remarks>
        public double getItem(int row, int column)
        {
            return m_MatrixElements[row, column];
        }

        /// <summary>
        /// Die die ganze Matrix als zweidimensionales Array zurückgeben.
        /// </summary>
        /// <returns>Returns the array of the matrix.</returns>
        public double[,] getArray()
        {
            return m_MatrixElements;
        }

        /// <summary>
        /// Setzen eines Elementes der Matrix.
        /// </summary>
        /// <param name="row">Zeile des zu setzenden Matrix-Elementes.</param>
        /// <param name="column">Spalte des zu setzenden Matrix-Elementes.</param>
        /// <param name="value">Wert der das Matrixelement dann hat.</param>
        /// <remarks>
        /// In der Zeilen- und Spaltenangebe beginnt die Zählung mit 0.
        /// </remarks>
        public void setItem(int row, int column, double value)
        {
            m_MatrixElements[row, column] = value;
        }

        /// <summary>
        /// Determinante der Matrix ausrechnen.
        /// </summary>
        public double calculateDeterminant()
        {
            double DeterminantValue = getItem(0, 0) * getItem(1, 1) * getItem(2, 2) +
                                    getItem(1, 0) * getItem(2, 1) * getItem(0, 2) +
                                    getItem(2, 0) * getItem(0, 1) * getItem(1, 2) -
                                    getItem(2, 0) * getItem(1, 1) * getItem(0, 2) -
                                    getItem(0, 0) * getItem(2, 1) * getItem(1, 2) -
                                    getItem(1, 0) * getItem(0, 1) * getItem(2, 2);
            return DeterminantValue;
        }

        /// <summary>
        /// Matrix mit einem Skalar multiplizieren.
        /// </summary>
        /// <param name="n_Scalar">Der Skalar.</param>
        public void multiply_WithScalar(double n_Scalar)
        {
            int ii, jj;
            for (ii = 0; ii < 3; ii++)
            {
                for (jj = 0; jj < 3; jj++)
                {
                    setItem(ii, jj, getItem(ii, jj) * n_Scalar);
                }
            }
        }

        /// <summary>
        /// Transponierung der Matrix.
        /// </summary>
        public Matrix3 transpose()
        {
            int ii, jj;

            Matrix3 TransposeMatrix = null;
            TransposeMatrix = new Matrix3();

            for (ii = 0; ii < 3; ii++)
            {
                for (jj = 0; jj < 3; jj++)
                {
                    TransposeMatrix.setItem(jj, ii, getItem(ii, jj));
                }
            }
            return TransposeMatrix;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Ergebnis der Multiplikation zweier Matrizen als neue Matrix zurückgeben.
        /// </summary>
        /// <param name="leftMatrix">Die linke Matrix der Multiplikation.</param>
        /// <param name="rightMatrix">Die rechte Matrix der Multiplikation.</param>
        public static Matrix3 MultiplyMatices(Matrix3 leftMatrix, Matrix3 rightMatrix)
        {
            int ii, jj, kk;
            double Elem = 0;
            double[,] ProductElements = null;
            double[,] ResultMatrix = new double[Matrix3.ORDER, Matrix3.ORDER];

            ResultMatrix.Initialize();
            ProductElements = ResultMatrix;


            for (ii = 0; ii < Matrix3.ORDER; ii++)
            {
                for (jj = 0; jj < Matrix3.ORDER; jj++)
                {
                    for (kk = 0; kk < Matrix3.ORDER; kk++)
                    {
                        Elem = Elem + (leftMatrix.getItem(ii, kk) * rightMatrix.getItem(kk, jj));
                    }
                    ProductElements[ii, jj] = Elem;
                    Elem = 0;
                }
            }
            Matrix3 MatrixResult = new Matrix3(ProductElements);
            return MatrixResult;
        }

        /// <summary>
        /// Erstellt eine einheitsmatrix.
        /// </summary>
        public static Matrix3 CreateIdentityMatrix()
        {
            double[,] IdentityElements = null;
            double[,] MatrixIdentityElements = new double[Matrix3.ORDER, Matrix3.ORDER];

            MatrixIdentityElements.Initialize();
            IdentityElements = MatrixIdentityElements;

            IdentityElements[0, 0] = 1;
            IdentityElements[0, 1] = 0;
            IdentityElements[0, 2] = 0;
            IdentityElements[1, 0] = 0;
            IdentityElements[1, 1] = 1;
            IdentityElements[1, 2] = 0;
            IdentityElements[2, 0] = 0;
            IdentityElements[2, 1] = 0;
            IdentityElements[2, 2] = 1;

            Matrix3 IdentityMatrix = new Matrix3(IdentityElements);
            return IdentityMatrix;
        }

        /// <summary>
        /// Reduzierter Matrix (Dimension 3x3) aus einer anderen Matrix schaffen.
        /// </summary>
        /// <param name="n_BaseMatrix">Die Basismatrix (Dim 4x4) von der ich die andere kriegen will.</param>
        /// <param name="n_Row">Die auszulassende Zeile.</param>
        /// <param name="n_Column">Die auszulassende Spalte.</param>
        public static Matrix3 CreateReducedMatrix(Matrix4 n_BaseMatrix, ushort n_Row, ushort n_Column)
        {
            // n_Row - die Zeile die rausgestrichen werden soll.
            // n_Column - die Spalte die rausgestrichen werden soll.
            int ii, jj;
            Matrix3 ReducedMatrix = null;
            ReducedMatrix = new Matrix3();

            for (ii = 0; ii < 4; ii++)
            {
                for (jj = 0; jj < 4; jj++)
                {
                    if (ii != n_Row && jj != n_Column)
                    {
                        ushort RowIndex;
                        if (ii > n_Row)
                        {
                            RowIndex = (ushort)(ii - 1);
                        }
                        else
                        {
                            RowIndex = (ushort)ii;
                        }

                        ushort ColumnIndex;
                        if (jj > n_Column)
                        {
                            ColumnIndex = (ushort)(jj - 1);
                        }
                        else
                        {
                            ColumnIndex = (ushort)jj;
                        }

                        ReducedMatrix.setItem(RowIndex, ColumnIndex, n_BaseMatrix.getItem(ii, jj));
                    }
                }
            }

            return ReducedMatrix;
        }
        #endregion
    }
}
