using IDVR.Tools;

namespace IDVR.VolumeRenderer.RenderPrimitives
{
    public class ImagePlane
    {
        private double m_Width;
        private double m_Heigth;
        private double m_Resolution;
        private double m_RayDistanceWidth; // distance between two rays in x direction
        private double m_RayDistanceHeigth; // distance between two rays in y direction
        private ushort[] m_VolumeDimension;
        private Vector3[] m_DefaultPoints; // contains the 4 points of the default image plane
        private Vector3 m_ViewDirection; // normalized view vector -> identical with the normal of the image plane
        private Vector3[] m_TransformedPoints; // contains the 4 points of the transformed image plane
        private Vector3 m_NullPointMiddlePoint; // vector from the nullpoint (origin) to the middle of the image plane
        private Vector3 m_NullPoint; // the point of the image plane closest to the origin and lies on that plane

        private Matrix4 m_TranslateMatrix;
        private Matrix4 m_RotMatrix;
        private Matrix4 m_ScaleMatrix;

        // default points of an image plance
        private const sbyte LBottom = 0;
        private const sbyte LUpper = 1;
        private const sbyte RUpper = 2;
        private const sbyte RBottom = 3;

        /// <summary>
        /// copy CTR
        /// </summary>
        /// <param name="n_ImagePlane">image plane to copy</param>
        public ImagePlane(ImagePlane n_ImagePlane)
        {
            this.m_Heigth = n_ImagePlane.Heigth;
            this.m_Width = n_ImagePlane.Width;
            this.m_Resolution = n_ImagePlane.Resolution;
            this.m_RayDistanceHeigth = n_ImagePlane.RayDistanceHeigth;
            this.m_RayDistanceWidth = n_ImagePlane.RayDistanceWidth;

            this.m_VolumeDimension = n_ImagePlane.VolumeDimension;

            this.m_DefaultPoints = (Vector3[])n_ImagePlane.DefaultPoints.Clone();
            this.m_TransformedPoints = (Vector3[])n_ImagePlane.TransformedPoints.Clone();

            this.m_ViewDirection = n_ImagePlane.ViewDirection;
            this.m_NullPoint = n_ImagePlane.NullPoint;
            this.m_NullPointMiddlePoint = n_ImagePlane.NullPointMiddlePoint;

            this.TranslateMatrix = n_ImagePlane.TranslateMatrix;
            this.RotMatrix = n_ImagePlane.RotMatrix;
            this.ScaleMatrix = n_ImagePlane.ScaleMatrix;
        }


        /// <summary>
        /// parameterized CTR (image plane)
        /// </summary>
        /// <param name="n_LeftUpper">left upper corner point</param>
        /// <param name="n_RightUpper">right upper corner point</param>
        /// <param name="n_LeftBottom">left bottom corner point</param>
        /// <param name="n_RightBottom">right bottom corner point</param>
        /// <param name="n_Resolution">Image size</param>
        /// <param name="n_ViewDirection">view direction</param>
        /// <param name="n_VolumeDimension">volume dimension</param>
        public ImagePlane(Vector3 n_LeftUpper, Vector3 n_RightUpper, Vector3 n_LeftBottom, Vector3 n_RightBottom, short n_Resolution, Vector3 n_ViewDirection, ushort[] n_VolumeDimension)
        {
            this.m_DefaultPoints = new Vector3[4];
            this.m_TransformedPoints = new Vector3[4];
            this.m_TransformedPoints[LUpper] = n_LeftUpper;
            this.m_DefaultPoints[LUpper] = n_LeftUpper;
            this.m_TransformedPoints[RUpper] = n_RightUpper;
            this.m_DefaultPoints[RUpper] = n_RightUpper;
            this.m_TransformedPoints[LBottom] = n_LeftBottom;
            this.m_DefaultPoints[LBottom] = n_LeftBottom;
            this.m_TransformedPoints[RBottom] = n_RightBottom;
            this.m_DefaultPoints[RBottom] = n_RightBottom;

            this.m_Resolution = (double)n_Resolution;
            this.m_ViewDirection = Vector3.CreateNormalizedVector(n_ViewDirection);
            this.m_Width = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_DefaultPoints[RUpper], this.m_DefaultPoints[LUpper]).magnitude()));
            this.m_Heigth = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_DefaultPoints[LBottom], this.m_DefaultPoints[LUpper]).magnitude()));
            this.m_VolumeDimension = n_VolumeDimension;
            calculateNullPoint();
            calculateRayDistance();
            this.m_NullPointMiddlePoint = Vector3.Subtraction(calculateDefaultMiddlePoint(), this.m_NullPoint);

            this.m_TranslateMatrix = Matrix4.CreateIdentityMatrix();
            this.m_RotMatrix = Matrix4.CreateIdentityMatrix();
            this.m_ScaleMatrix = Matrix4.CreateIdentityMatrix();
        }


        /// <summary>
        /// parameterized CTR (parallel projection)
        /// </summary>
        /// <param name="n_LeftUpper">left upper corner point</param>
        /// <param name="n_RightUpper">right upper corner point</param>
        /// <param name="n_LeftBottom">left bottom corner point</param>
        /// <param name="n_RightBottom">right bottom corner point</param>
        /// <param name="n_Resolution">image size</param>
        /// <param name="n_VolumeDimension">volume dimension</param>
        public ImagePlane(Vector3 n_LeftUpper, Vector3 n_RightUpper, Vector3 n_LeftBottom, Vector3 n_RightBottom, short n_Resolution, ushort[] n_VolumeDimension)
        {
            this.m_DefaultPoints = new Vector3[4];
            this.m_TransformedPoints = new Vector3[4];
            this.m_TransformedPoints[LUpper] = n_LeftUpper;
            this.m_DefaultPoints[LUpper] = n_LeftUpper;
            this.m_TransformedPoints[RUpper] = n_RightUpper;
            this.m_DefaultPoints[RUpper] = n_RightUpper;
            this.m_TransformedPoints[LBottom] = n_LeftBottom;
            this.m_DefaultPoints[LBottom] = n_LeftBottom;
            this.m_TransformedPoints[RBottom] = n_RightBottom;
            this.m_DefaultPoints[RBottom] = n_RightBottom;

            this.m_Resolution = (double)n_Resolution;
            this.m_Width = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_DefaultPoints[RUpper], this.m_DefaultPoints[LUpper]).magnitude()));
            this.m_Heigth = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_DefaultPoints[LBottom], this.m_DefaultPoints[LUpper]).magnitude()));
            this.m_VolumeDimension = n_VolumeDimension;
            calculateRayDistance();
            calculateViewDirection();
            calculateNullPoint();
            calculateNullPointMiddlePoint();

            this.m_TranslateMatrix = Matrix4.CreateIdentityMatrix();
            this.m_RotMatrix = Matrix4.CreateIdentityMatrix();
            this.m_ScaleMatrix = Matrix4.CreateIdentityMatrix();
        }

        /// <summary>
        /// default CTR
        /// </summary>
        public ImagePlane()
        {
            this.m_ViewDirection = null;
            this.m_DefaultPoints = null;
            this.m_TransformedPoints = null;
            this.m_NullPointMiddlePoint = null;
            this.m_NullPoint = null;
            this.m_Resolution = 0.0;            
        }

        /// <summary>
        /// calculates the distance between two rays
        /// </summary>
        public void calculateRayDistance()
        {
           this.m_RayDistanceWidth = this.m_Width / this.m_Resolution;
           this.m_RayDistanceHeigth = this.m_Heigth / this.m_Resolution;
        }

        /// <summary>
        /// calculate the normalized view direction vector through the cross product of the vector of the width and the vector of the height of the image plane
        /// </summary>
        public void calculateViewDirection()
        {
            this.m_ViewDirection =  Vector3.CreateNormalizedVector(Vector3.CrossProd(getHorizontalViewVector(), getVerticalViewVector()));
        }

        /// <summary>
        /// recalculates the view direction, width and height of the image plane, so is able to use in a paralle projection
        /// </summary>
        public void calculateNewParameters()
        {
            calculateViewDirection();
            this.m_Width = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_TransformedPoints[RUpper], this.m_TransformedPoints[LUpper]).magnitude()));
            this.m_Heigth = System.Convert.ToInt16(System.Math.Round(Vector3.Subtraction(this.m_TransformedPoints[LUpper], this.m_TransformedPoints[LBottom]).magnitude()));
            calculateRayDistance();
        }

        // calculated the middle point of the image plane (3d space)
        public Vector3 calculateMiddlePoint()
        {
            Vector3 vec_Width = null, vec_Height = null, vec_Ret = null;
            vec_Width = Vector3.Subtraction(this.m_TransformedPoints[RUpper], this.m_TransformedPoints[LUpper]);
            vec_Height = Vector3.Subtraction(this.m_TransformedPoints[LUpper], this.m_TransformedPoints[LBottom]);
            vec_Ret = Vector3.Addition(Vector3.Addition(this.m_TransformedPoints[LBottom], vec_Width).multSkalar(0.5), Vector3.Addition(this.m_TransformedPoints[LBottom], vec_Height).multSkalar(0.5));
            return vec_Ret;
        }

        // calculates the middle point of an default image plane (3d space)
        public Vector3 calculateDefaultMiddlePoint()
        {
            Vector3 vec_Width = null, vec_Height = null, vec_Ret = null;
            vec_Width = Vector3.Subtraction(this.m_DefaultPoints[RUpper], this.m_DefaultPoints[LUpper]);
            vec_Height = Vector3.Subtraction(this.m_DefaultPoints[LUpper], this.m_DefaultPoints[LBottom]);
            vec_Ret = Vector3.Addition(Vector3.Addition(this.m_DefaultPoints[LBottom], vec_Width).multSkalar(0.5), Vector3.Addition(this.m_DefaultPoints[LBottom], vec_Height).multSkalar(0.5));
            return vec_Ret;
        }

        /// <summary>
        /// calculates the distance between a point in the 3d space and the image plane
        /// </summary>
        /// <param name="n_Point">point in the 3d space</param>
        /// <returns>distance along the view direction</returns>
        public double calculateDistance(Vector3 n_Point)
        {
            
            double vec_d = -(this.m_ViewDirection.X * this.m_TransformedPoints[LBottom].X) - this.m_ViewDirection.Y * this.m_TransformedPoints[LBottom].Y - this.m_ViewDirection.Z * this.m_TransformedPoints[LBottom].Z;
            double ret = (this.m_ViewDirection.X * n_Point.X + this.m_ViewDirection.Y * n_Point.Y + this.m_ViewDirection.Z * n_Point.Z + vec_d);
            return ret;
        }

        /// <summary>
        /// calculates the coordinates of the nullpoint, which is needed for rotation and scaling
        /// </summary>
        public void calculateNullPoint()
        {
            Vector3 vec_Null = null, vec_Middle = null;
            vec_Null = new Vector3(0.0, 0.0, 0.0); // origin
            vec_Middle = new Vector3((double)(this.m_VolumeDimension[0] / 2), (double)(this.m_VolumeDimension[1] / 2), (double)(this.m_VolumeDimension[2] / 2)); // middle of the default volume
            // distance between the middle of the volume and the image plane
            double vec_d = calculateDistance(vec_Middle);
            // scaling the view direction with the distance -> vector contains the coordinates of the nullpoint
            this.m_NullPoint = Vector3.Addition(vec_Null, Vector3.CreateNormalizedVector(this.m_ViewDirection.getNegativeVector()).multSkalar(vec_d));
        }


        // calcultes the vector from the nullpoint to the middle of the image plane
        public void calculateNullPointMiddlePoint()
        {
            this.calculateNullPoint();
            this.m_NullPointMiddlePoint = Vector3.Subtraction(this.calculateDefaultMiddlePoint(), this.m_NullPoint);
        }

        /// <summary>
        /// Multiplies the transformation matrices with the image plane points -> calculates the transformed image plane
        /// </summary>
        public void transformImagePlane()
        {
            Matrix4 vec_Matrix = null;
            this.resetPoints();

            vec_Matrix = Matrix4.CreateTranslationMatrix(this.m_NullPointMiddlePoint);
            vec_Matrix = Matrix4.MultiplyMatices(vec_Matrix, this.m_TranslateMatrix);
            vec_Matrix = Matrix4.MultiplyMatices(vec_Matrix, this.m_RotMatrix);
            vec_Matrix = Matrix4.MultiplyMatices(vec_Matrix, this.m_ScaleMatrix);
            vec_Matrix = Matrix4.MultiplyMatices(vec_Matrix, Matrix4.CreateTranslationMatrix(this.m_NullPointMiddlePoint.getNegativeVector()));

            // matrix points multiply with the 4 points of the image plane
            this.m_TransformedPoints[LUpper] = Vector4.GetVector3(vec_Matrix.multiply_WithPoint(new Vector4(this.m_DefaultPoints[LUpper], 1.0)));
            this.m_TransformedPoints[LBottom] = Vector4.GetVector3(vec_Matrix.multiply_WithPoint(new Vector4(this.m_DefaultPoints[LBottom], 1.0)));
            this.m_TransformedPoints[RUpper] = Vector4.GetVector3(vec_Matrix.multiply_WithPoint(new Vector4(this.m_DefaultPoints[RUpper], 1.0)));
            this.m_TransformedPoints[RBottom] = Vector4.GetVector3(vec_Matrix.multiply_WithPoint(new Vector4(this.m_DefaultPoints[RBottom], 1.0)));

            // update the parameters if the image plane is rotated or scaled
            this.calculateNewParameters();
        }


        public double Width
        {
            get
            {
                double val = this.m_Width;
                return val;
            }
            set
            {
                this.m_Width = value;
            }
        }

        public double Heigth
        {
            get
            {
                double val = this.m_Heigth;
                return val;
            }
            set
            {
                this.m_Heigth = value;
            }
        }

        public double Resolution
        {
            get
            {
                double val = this.m_Resolution;
                return val;
            }
            set
            {
                this.m_Resolution = value;
            }
        }

        public Vector3 ViewDirection
        {
            get
            {
                Vector3 val = this.m_ViewDirection;
                return val;
            }
            set
            {
                this.m_ViewDirection = value;
            }
        }

        public double RayDistanceWidth
        {
            get
            {
                double val = this.m_RayDistanceWidth;
                return val;
            }
        }

        public double RayDistanceHeigth
        {
            get
            {
                double val = this.m_RayDistanceHeigth;
                return val;
            }
        }

        public Vector3 NullPoint
        {
            get
            {
                Vector3 val = this.m_NullPoint;
                return val;
            }
        }

        public Vector3 NullPointMiddlePoint
        {
            get
            {
                Vector3 val = this.m_NullPointMiddlePoint;
                return val;
            }
        }

        public Matrix4 TranslateMatrix
        {
            get
            {
                Matrix4 val = this.m_TranslateMatrix;
                return val;
            }
            set
            {
                this.m_TranslateMatrix = new Matrix4(value);
            }
        }

        public Matrix4 RotMatrix
        {
            get
            {
                Matrix4 val = this.m_RotMatrix;
                return val;
            }
            set
            {
                this.m_RotMatrix = new Matrix4(value);
            }
        }

        public Matrix4 ScaleMatrix
        {
            get
            {
                Matrix4 val = this.m_ScaleMatrix;
                return val;
            }
            set
            {
                this.m_ScaleMatrix = new Matrix4(value);
            }
        }

        public ushort[] VolumeDimension
        {
            get
            {
                ushort[] ret = this.m_VolumeDimension;
                return ret;
            }
            set
            {
                this.m_VolumeDimension = value;
            }
        }

        public Vector3[] DefaultPoints
        {
            get
            {
                Vector3[] val = this.m_DefaultPoints;
                return val;
            }
        }

        public Vector3[] TransformedPoints
        {
            get
            {
                Vector3[] val = this.m_TransformedPoints;
                return val;
            }
        }

        /// <summary>
        /// calculates the horizontal direction vector of the image plane
        /// </summary>
        /// <returns>horizontal vector scaled with the ray distance</returns>
        public Vector3 getHorizontalViewVector()
        {
            Vector3 vec_Width = null;
            vec_Width = Vector3.CreateNormalizedVector(Vector3.Subtraction(this.m_TransformedPoints[RUpper], this.m_TransformedPoints[LUpper]));
            vec_Width = vec_Width.multSkalar(this.m_RayDistanceWidth); 
            Vector3 ret = vec_Width;
            return ret;
        }

        /// <summary>
        /// calculates the vertical direction vector of the image plane
        /// </summary>
        /// <returns>vertical vector scaled with the ray distance</returns>
        public Vector3 getVerticalViewVector()
        {
            Vector3 vec_Height = null;
            vec_Height = Vector3.CreateNormalizedVector(Vector3.Subtraction(this.m_TransformedPoints[LUpper], this.m_TransformedPoints[LBottom]));
            Vector3 ret = vec_Height.multSkalar(this.m_RayDistanceHeigth);
            return ret;
        }

        // getter transformation points
        public Vector3 getCurrentLeftUpperPoint()
        {
            Vector3 ret = this.m_TransformedPoints[LUpper];
            return ret;
        }
        public Vector3 getCurrentRightBottomPoint()
        {
            Vector3 ret = this.m_TransformedPoints[RBottom];
            return ret;
        }
        public Vector3 getCurrentLeftBottomPoint()
        {
            Vector3 ret = this.m_TransformedPoints[LBottom];
            return ret;
        }
        public Vector3 getCurrentRightUpperPoint()
        {
            Vector3 ret = this.m_TransformedPoints[RUpper];
            return ret;
        }

        // getter default points
        public Vector3 getDefaultLeftUpperPoint()
        {
            Vector3 ret = this.m_DefaultPoints[LUpper];
            return ret;
        }
        public Vector3 getDefaultRightBottomPoint()
        {
            Vector3 ret = this.m_DefaultPoints[RBottom];
            return ret;
        }
        public Vector3 getDefaultLeftBottomPoint()
        {
            Vector3 ret = this.m_DefaultPoints[LBottom];
            return ret;
        }
        public Vector3 getDefaultRightUpperPoint()
        {
            Vector3 ret = this.m_DefaultPoints[RUpper];
            return ret;
        }

        public Vector3[] getDefaultPoints() // for renderer project
        {
            Vector3[] ret = this.m_DefaultPoints;
            return ret;
        }

        public Vector3 getDistanceFromOrigin()
        {
            Vector3 ret = this.m_NullPointMiddlePoint;
            return ret;
        }

        // setter default points
        public void setDefaultLeftUpperPoint(Vector3 n_LeftUpper)
        {
            this.m_DefaultPoints[LUpper] = n_LeftUpper;
        }

        public void setDefaultRightBottomPoint(Vector3 n_RightBottom)
        {
            this.m_DefaultPoints[RBottom] = n_RightBottom;
        }

        public void setDefaultLeftBottomPoint(Vector3 n_LeftBottom)
        {
            this.m_DefaultPoints[LBottom] = n_LeftBottom;
        }

        public void setDefaultRightUpperPoint(Vector3 n_RightUpper)
        {
            this.m_DefaultPoints[RUpper] = n_RightUpper;
        }

        // modifiy transformation matrices
        public void modifyTranslateMatrix(Matrix4 n_TranslateMatrix)
        {
            this.m_TranslateMatrix = Matrix4.MultiplyMatices(this.m_TranslateMatrix, n_TranslateMatrix);
        }

        public void modifyRotMatrix(Matrix4 n_RotMatrix)
        {
            this.m_RotMatrix = Matrix4.MultiplyMatices( n_RotMatrix, this.m_RotMatrix);
        }

        public void modifyScaleMatrix(Matrix4 n_ScaleMatrix)
        {
            this.m_ScaleMatrix = Matrix4.MultiplyMatices(n_ScaleMatrix, this.m_ScaleMatrix);
        }

        public void resetMatrices()
        {
            this.m_TranslateMatrix = Matrix4.CreateIdentityMatrix();
            this.m_RotMatrix = Matrix4.CreateIdentityMatrix();
            this.m_ScaleMatrix = Matrix4.CreateIdentityMatrix();
        }

        public void resetPoints()
        {
            this.m_TransformedPoints[LUpper] = this.m_DefaultPoints[LUpper];
            this.m_TransformedPoints[RUpper] = this.m_DefaultPoints[RUpper];
            this.m_TransformedPoints[LBottom] = this.m_DefaultPoints[LBottom];
            this.m_TransformedPoints[RBottom] = this.m_DefaultPoints[RBottom];
        }

        /// <summary>
        /// check if two points lies on the same side of the image plane (near clipping plane)
        /// </summary>
        /// <param name="n_Vector1">point 1</param>
        /// <param name="n_Vector2">point 2</param>
        /// <returns>true if both points lie on the same side</returns>
        public bool sameSide(Vector3 n_Vector1, Vector3 n_Vector2)
        {
            double  vec_d;
            double vec_A, vec_B, vec_C;
            Vector3 vec_Vector = null, vec_WidthV = null, vec_HeightV = null;
            double vec_Scale;
            vec_WidthV = this.getHorizontalViewVector();
            vec_HeightV = this.getVerticalViewVector();
            vec_Vector = Vector3.CrossProd(vec_WidthV, vec_HeightV);

            vec_A = vec_Vector.X;
            vec_B = vec_Vector.Y;
            vec_C = vec_Vector.Z;

            vec_d = -Vector3.DotProd(vec_Vector, this.m_TransformedPoints[LBottom]);

            vec_Scale = (new Vector3(vec_A, vec_B, vec_C)).magnitude();
            if (vec_d > 0)
            {
                vec_A = -(vec_A);
                vec_B = -(vec_B);
                vec_C = -(vec_C);
                vec_d = -(vec_d);
            }

            vec_A = vec_A / vec_Scale;
            vec_B = vec_B / vec_Scale;
            vec_C = vec_C / vec_Scale;
            vec_d = vec_d / vec_Scale;

            double vec_ScalarA, vec_ScalarB;
            vec_ScalarA = vec_A * n_Vector1.X + vec_B * n_Vector1.Y + vec_C * n_Vector1.Z + vec_d;
            vec_ScalarB = vec_A * n_Vector2.X + vec_B * n_Vector2.Y + vec_C * n_Vector2.Z + vec_d;

            byte ret = (byte)((System.Math.Sign(vec_ScalarA) == System.Math.Sign(vec_ScalarB)) ? 1 : 0);
            return ret.Equals(1);
        }
    }
}
