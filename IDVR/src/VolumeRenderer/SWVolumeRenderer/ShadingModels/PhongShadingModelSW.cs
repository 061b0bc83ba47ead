/*
 * Shades one ray sample with Phong lighting. The transfer function looks up a base colour from the
 * sample's density, and the ambient term is the light colour times that base colour. When the
 * gradient faces the light, diffuse and specular terms are added; they use the light colour only
 * and are divided by the depth-cue factor k_1 + k_2·d, where d is the sample's distance from the
 * image plane along V. The result is clamped to [0,1] and written back into the sample. The light,
 * the view direction and the image-plane point must be set before doShading, because L, H and d
 * depend on them.
 */
using System;
using IDVR;
using IDVR.Tools;
using IDVR.VolumeRenderer.RenderPrimitives;
using IDVR.Volume.DataStructures;

namespace IDVR.VolumeRenderer.SWVolumeRenderer.ShadingModels {
	/// <summary>
	/// Summary description for PhongShadingModel.
	/// </summary>
	public class PhongShadingModelSW:IDVR.Interfaces.IShadingModel {

		//*** Member variables ***
		//Coefficients for the phong shading model
		private double k_a;
		private double k_d;
		private double k_s;
		private double n;                       // specular exponent
		private double d;                       // distance of the voxel to the viewing plane
		private double k_1;                     // coefficents for depth cueing
		private double k_2;
		/// <summary>
		/// Light colour as three floats in [0,1], unpacked from the light's packed ARGB value.
		/// </summary>
		private float[] c_p;			// color of the light source

		//the light direction vector
		private Vector3 L;

		private Vector3 V;                       // viewing direction
		private Vector3 H;                       // halfway vector
		private Vector3 m_imgePlanePoint;		// a point on the imagePlane


		//*** METHODS ***
		private void calculateHalfwayVector() {
			// H is the normalised V + L and is recomputed whenever V or L changes. For example, V
			// (0,0,1) and L (1,0,0) give H ≈ (0.707, 0, 0.707).
			H = Vector3.CreateNormalizedVector(Vector3.Addition(V, L));
		}

		private void calculateVoxelToPlaneDistance(Vector3 n_SampleCoords) {
			double constant;

			// distance of voxel to view plane (for depth cueing)
			constant = -(V.X * m_imgePlanePoint.X) - (V.Y * m_imgePlanePoint.Y) - (V.Z * m_imgePlanePoint.Z) ;

			// Example: V (0,0,1), p (0,0,−10) and a sample at (3,4,5) give d = 5 − (−10) = 15.
			d = V.X * n_SampleCoords.X + V.Y * n_SampleCoords.Y + V.Z * n_SampleCoords.Z;
			d += constant;
		}

		private Transferfunction m_TransferFunc;

		//*** CONSTRUCTORS ***
		public PhongShadingModelSW(double n_Ambient, double n_Diffuse, double n_Specular,
															double n_SpExponent, 
															double n_DepthCue1, double n_DepthCue2, Transferfunction n_TransferFunc) {
			k_a = n_Ambient;
			k_d = n_Diffuse; 
			k_s = n_Specular;
			n = n_SpExponent;
			k_1 = n_DepthCue1;
			k_2 = n_DepthCue2;

			H = null;
			V = null;
			L = null;

			c_p = new float[3];
			m_TransferFunc = n_TransferFunc;
		}
		
		/// <summary>
		/// This constructor shades without depth cueing (k_1 = 1, k_2 = 0) and with the general transfer
		/// function.
		/// </summary>
		public PhongShadingModelSW(double n_Ambient, double n_Diffuse, double n_Specular,
															double n_SpExponent) {
			k_a = n_Ambient;
			k_d = n_Diffuse; 
			k_s = n_Specular;
			n = n_SpExponent;
			 
			d = 0.0;
			k_2=0.0;
			k_1=1.0;

			H = null;
			V = null;
			L = null;

			c_p = new float[3];
			m_TransferFunc = Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
		}

		public PhongShadingModelSW() {
			// Every coefficient is taken from the defaults held by Volume.DataLoader.
			k_a = Volume.DataLoader.Default_Ambient;
			k_d = Volume.DataLoader.Default_Diffuse;
			k_s = Volume.DataLoader.Default_Specular;
			n = Volume.DataLoader.Default_SpExponent;
			k_1 = Volume.DataLoader.Default_K1DepthCueing;
			k_2 = Volume.DataLoader.Default_K2DepthCueing;

			d = 0.0;

			H = null;
			V = null;
			L = null;

			c_p = new float[3];
			m_TransferFunc = Transferfunction.CreateGeneralTransfer(Volume.DataLoader.DensityScope);
		}

		//*** METHODS ***
		public virtual RaySample doShading(RaySample n_RaySample) {
			float dotP, specular;
			float[] temp = null;
			float[] transferShadedColor = null; 
			temp = null;

			// d must be refreshed for every sample, because the depth-cue factor below depends on
			// the sample's position.
			calculateVoxelToPlaneDistance(n_RaySample.Coords);

			transferShadedColor = m_TransferFunc.getColor(n_RaySample.Density);

			temp = new float[3];

			// dotP is the cosine-like term between the gradient and the light direction. It is
			// used both for the diffuse term and as the facing test.
			dotP = (float)n_RaySample.Gradient.GradientVector.dotProd(L);		

				temp[0] = (float)(k_a * c_p[0]) * transferShadedColor[0];
				temp[1] = (float)(k_a * c_p[1]) * transferShadedColor[1];
				temp[2] = (float)(k_a * c_p[2]) * transferShadedColor[2];
			
				// specular only if item is facing the light source
				if(dotP > 0) {
					specular = (float)(k_d * dotP) + (float)(k_s * Math.Pow(n_RaySample.Gradient.GradientVector.dotProd(H), n));
					temp[0] += (float)(c_p[0] / (k_1 + k_2 * d) * specular);
					temp[1] += (float)(c_p[1] / (k_1 + k_2 * d) * specular);
					temp[2] += (float)(c_p[2] / (k_1 + k_2 * d) * specular);
				}
			// make sure that the values stay in the range
			if (temp[0] > 1.0f) 
				temp[0] = 1.0f;
			else if (temp[0] < 0.0)
				temp[0] = 0.0f;
			
			if (temp[1] > 1.0f) 
				temp[1] = 1.0f;
			else if (temp[1] < 0.0)
				temp[1] = 0.0f;

			if (temp[2] > 1.0f) 
				temp[2] = 1.0f;
			else if (temp[2] < 0.0)
				temp[2] = 0.0f;

			// The shaded colour replaces the sample's Color array, and the same sample object is
			// returned.
			n_RaySample.Color = temp;
			return n_RaySample;
		}

		//*** SET, GET METHODS ***
		public Vector3 ViewingDirection {
			set  {
				V = value;
				calculateHalfwayVector();
			}
		}

		public Vector3 ImagePlanePoint {
			set {
				m_imgePlanePoint = value;
			}
		}

		public VolumeRenderer.RenderPrimitives.Light LightModel {
			set {
				// FromArgb unpacks the packed integer, and dividing by 255 maps each 0–255 byte to
				// 0–1; for example, 255 becomes 1.0.
				System.Drawing.Color colorCurrent = System.Drawing.Color.FromArgb(value.LightColor);
				c_p[0] = (float)colorCurrent.R/255.0f;
				c_p[1] = (float)colorCurrent.G/255.0f;
				c_p[2] = (float)colorCurrent.B/255.0f;
				
				L = value.OffsetLightDirection;
				calculateHalfwayVector();
			}
		}

		public Transferfunction TransferFunc {
			get { return m_TransferFunc; }
		}

		public double Ambient { get { return k_a; } }
		public double Diffuse { get { return k_d; } }
		public double Specular { get { return k_s; } }
		public double SpExponent { get { return n; } }
		public double DepthK1 { get { return k_1; } }
		public double DepthK2 { get { return k_2; } }

		/// <summary>
		/// Sets light, view and image plane together, so the halfway vector is computed only once.
		/// </summary>
		public void setViewLightParameters(Vector3 n_ViewDirection, Vector3 n_ImagePlanePoint, VolumeRenderer.RenderPrimitives.Light n_Light) {
			System.Drawing.Color colorCurrent = System.Drawing.Color.FromArgb(n_Light.LightColor);
			c_p[0] = (float)colorCurrent.R/255.0f;
			c_p[1] = (float)colorCurrent.G/255.0f;
			c_p[2] = (float)colorCurrent.B/255.0f;
				
			L = n_Light.OffsetLightDirection;
			V = n_ViewDirection;
			m_imgePlanePoint = n_ImagePlanePoint;
			calculateHalfwayVector();
		}
	}
}
