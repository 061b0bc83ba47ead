using System.Drawing;

using IDVR.Tools;

namespace IDVR.VolumeRenderer.RenderPrimitives
{
    /// <summary>
    /// Represents a directional light (light direction:darklight direction)
    /// use RELATIVLIGHTVIEW if you only want to rotate the light about the object
    /// choose ABSOLUTELIGHTVIEW if you want to place and view the light independently
    /// </summary>
    public class Light
    {

        //public variables
        public const sbyte ABSOLUTELIGHTVIEW = 0;
        public const sbyte RELATIVLIGHTVIEW = 1;
        /// <summary>
        /// the color
        /// </summary>
        private int m_LightColor;
        /// <summary>
        /// the direction including transformations
        /// </summary>
        private Vector3 m_OffsetLightDirection;
        /// <summary>
        /// the direction including base transformations
        /// </summary>
        private Vector3 m_BaseLightDirection;
        /// <summary>
        /// the default direction
        /// </summary>
        private Vector3 m_DefaultLightDirection;
        /// <summary>
        /// the resulting rotation
        /// </summary>
        private Matrix4 m_OffsetRotation;
        private Matrix4 m_BaseRotation;
        /// <summary>
        /// says how lightdirection is calculated
        /// </summary>
        private byte m_LightViewMode;

        /// <summary>
        /// Constructor creates a light with same values as given light
        /// </summary>
        /// <param name="n_Light">light which values to copy</param>
        public Light(Light n_Light)
        {

            this.m_LightColor = n_Light.LightColor;
            this.m_DefaultLightDirection = n_Light.DefaultLightDirection;
            this.m_BaseLightDirection = n_Light.BaseLightDirection;
            this.m_OffsetLightDirection = n_Light.OffsetLightDirection;
            this.m_OffsetRotation = n_Light.OffsetRotation;
            this.m_BaseRotation = n_Light.BaseRotation;
            this.m_LightViewMode = n_Light.LightViewMode;

        }

        /// <summary>
        /// Constructor creates a light with given values
        /// </summary>
        /// <param name="n_LightColor">color of light</param>
        /// <param name="n_DefaultLightDirection">light direction</param>
        public Light(int n_LightColor, Vector3 n_DefaultLightDirection)
        {
            this.m_LightColor = n_LightColor;
            this.m_DefaultLightDirection = new Vector3(n_DefaultLightDirection.X,n_DefaultLightDirection.Y,n_DefaultLightDirection.Z);
            this.m_OffsetLightDirection = new Vector3(n_DefaultLightDirection.X, n_DefaultLightDirection.Y, n_DefaultLightDirection.Z);
            this.m_BaseLightDirection = new Vector3(n_DefaultLightDirection.X, n_DefaultLightDirection.Y, n_DefaultLightDirection.Z);
            this.m_OffsetRotation = Matrix4.CreateIdentityMatrix();
            this.m_BaseRotation = Matrix4.CreateIdentityMatrix();
            this.m_LightViewMode = (byte)ABSOLUTELIGHTVIEW;
        }

        /// <summary>
        /// Constructor creates empty light
        /// </summary>
        public Light()
        {
            this.m_LightColor = 0;
            this.m_DefaultLightDirection = new Vector3();
            this.m_OffsetLightDirection = new Vector3();
            this.m_BaseLightDirection = new Vector3();
            this.m_OffsetRotation = Matrix4.CreateIdentityMatrix();
            this.m_BaseRotation = Matrix4.CreateIdentityMatrix();
            this.m_LightViewMode = (byte)ABSOLUTELIGHTVIEW;
        }

        /// <summary>
        /// getter method for default light direction
        /// </summary>
        public Vector3 DefaultLightDirection
        {
            get
            {
                Vector3 out_DefaultDirection = new Vector3(m_DefaultLightDirection.X, m_DefaultLightDirection.Y, m_DefaultLightDirection.Z);
                return out_DefaultDirection;
            }
            set
            {
                 this.m_DefaultLightDirection.X = value.X;
                 this.m_DefaultLightDirection.Y = value.Y;
                 this.m_DefaultLightDirection.Z = value.Z;
                 this.calculateLightDirection();
            }
        }

        /// <summary>
        /// getter method for lightcolor
        /// </summary>
        public int LightColor
        {
            get
            {
                int out_LightColor = m_LightColor;
                return out_LightColor;
            }
            set
            {
                m_LightColor = value;
            }
        }

        /// <summary>
        /// getter method for offset light direction vector
        /// </summary>
        public Vector3 OffsetLightDirection
        {
            get
            {
                Vector3 out_LightDirection= new Vector3(m_OffsetLightDirection.X, m_OffsetLightDirection.Y, m_OffsetLightDirection.Z);
                return out_LightDirection;
            }
        }

        /// <summary>
        /// getter method for base light direction vector
        /// </summary>
        public Vector3 BaseLightDirection
        {
            get
            {
                Vector3 out_LightDirection = new Vector3(m_BaseLightDirection.X, m_BaseLightDirection.Y, m_BaseLightDirection.Z);
                return out_LightDirection;
            }
        }

        /// <summary>
        /// getter method for offset rotation matrix
        /// </summary>
        public Matrix4 OffsetRotation
        {
            get
            {
                Matrix4 out_LightMat = new Matrix4(this.m_OffsetRotation);
                return out_LightMat;
            }
            set
            {
                this.m_OffsetRotation = new Matrix4(value);
            }
        }

        /// <summary>
        /// getter method for base rotation matrix
        /// </summary>
        public Matrix4 BaseRotation
        {
            get
            {
                Matrix4 out_LightMat = new Matrix4(this.m_BaseRotation);
                return out_LightMat;
            }
            set
            {
                this.m_BaseRotation = new Matrix4(value);
            }
        }
        /// <summary>
        /// getter method for light view mode
        /// </summary>
        public byte LightViewMode
        {
            get
            {
                byte out_LightViewMode = m_LightViewMode;
                return out_LightViewMode;
            }
            set
            {
                this.m_LightViewMode = value;
            }
        }

        /// <summary>
        /// modifies the offset rotation
        /// </summary>
        /// <param name="n_OffsetRotation">transformation to add</param>
        public void modifyOffsetRotation(Matrix4 n_OffsetRotation)
        {
            m_OffsetRotation = Matrix4.MultiplyMatices(this.m_OffsetRotation, n_OffsetRotation);
        }

        /// <summary>
        /// modifies the base rotation
        /// </summary>
        /// <param name="n_BaseRotation">transformation to add</param>
        public void modifyBaseRotation(Matrix4 n_BaseRotation)
        {
            m_BaseRotation = Matrix4.MultiplyMatices(this.m_BaseRotation, n_BaseRotation);
        }

        /// <summary>
        /// calculates the light direction
        /// </summary>
        public void calculateLightDirection()
        {
            Vector3 temp_Vector = null;
            
            Vector3 temp_OffsetLightDirection = null;

            if (m_LightViewMode == ABSOLUTELIGHTVIEW)
            {
                //set default light direction
                temp_Vector = Vector4.GetVector3(this.m_BaseRotation.multiply_WithPoint(new Vector4(m_DefaultLightDirection, 1)));
                this.m_BaseLightDirection = Vector3.CreateNormalizedVector(temp_Vector);

                temp_Vector = Vector4.GetVector3(this.m_OffsetRotation.multiply_WithPoint(new Vector4(m_BaseLightDirection, 1)));
                this.m_OffsetLightDirection = Vector3.CreateNormalizedVector(temp_Vector);

            }
            else
            {
                this.m_BaseLightDirection = new Vector3(m_DefaultLightDirection);
                temp_OffsetLightDirection = Vector4.GetVector3(m_OffsetRotation.multiply_WithPoint(new Vector4(m_DefaultLightDirection, 1)));
                this.m_OffsetLightDirection = Vector3.CreateNormalizedVector(temp_OffsetLightDirection);
            }
        }

        /// <summary>
        /// getter method for light color in normalized float format
        /// </summary>
        /// <returns>normalized light color array</returns>
        public float[] getNormalizedLightColorArray()
        {
            float[] temp_LightColor = null;
            Color temp_Color = Color.FromArgb(this.m_LightColor);

            temp_LightColor = new float[4];
            temp_LightColor[0] = (float)temp_Color.R / 255;
            temp_LightColor[1] = (float)temp_Color.G / 255;
            temp_LightColor[2] = (float)temp_Color.B / 255;
            temp_LightColor[3] = (float)temp_Color.A / 255;

            return temp_LightColor;
        }
        /// <summary>
        /// calculates the light direction for opengl representation
        /// </summary>
        /// <returns>the light direction for opengl representation</returns>
        public Vector3 getOpenGLLightDirection()
        {
            // mirror about x needed because of different positions of x-axis in GL and in World
            Matrix4 temp_MirrMat = null;
            temp_MirrMat = Matrix4.CreateReflectionAboutXMatrix(); 
            
            Vector3 temp_LightVector = Vector4.GetVector3(temp_MirrMat.multiply_WithPoint(new Vector4(this.m_OffsetLightDirection,1)));
            return temp_LightVector;
        }
        /// <summary>
        /// resets the Offset Light Direction
        /// </summary>
        public void resetOffsetLightDirection()
        {
            this.m_OffsetRotation = Matrix4.CreateIdentityMatrix();
            this.calculateLightDirection();
        }

        /// <summary>
        /// resets the Base Light Direction
        /// </summary>
        public void resetBaseLightDirection()
        {
            this.m_BaseRotation = Matrix4.CreateIdentityMatrix();
            this.calculateLightDirection();
        }
    }
}
