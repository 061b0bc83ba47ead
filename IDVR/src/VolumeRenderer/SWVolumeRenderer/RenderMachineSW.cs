/*
 * A software ray caster renders a volume data set into an RGB byte frame buffer, casting one ray
 * per pixel of an image plane. start_Raycasting chooses one of three passes from two flags. The
 * normal pass sends every sample through one renderer. The two-level pass composites each sample
 * with its own object's renderer and then merges the stored samples with a global DVR renderer.
 * The importance-driven pass first builds a footprint with generateFootprint and may move each
 * ray's entry point deeper. Every pass clips its ray with calculate_IntersectionPoints, steps by
 * m_SamplingDistance and writes three bytes per pixel in row order; if the progress window becomes
 * inactive mid-pass, the frame buffer is set to null.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Resources;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using IDVR.VolumeRenderer.SWVolumeRenderer.CompositingModels;
using IDVR.VolumeRenderer.SWVolumeRenderer.IDVRCompositingModels;

namespace IDVR.VolumeRenderer.SWVolumeRenderer
{
    /// <summary>
    /// Implements IRenderMachine. One frame buffer is overwritten from index 0 by every pass.
    /// Geometry is read from m_ImagePlane and voxels from m_DataSet at render time, so both must be
    /// set before start_Raycasting is called.
    /// </summary>
    public class RenderMachineSW : IDVR.Interfaces.IRenderMachine
    {
        #region "Members"

        /// <summary>
        /// Volume sampled by every pass. Its VolumeDimension bounds the clipping box, and its
        /// object members supply the per-object renderers used by the two-level and importance
        /// passes.
        /// </summary>
        private IDVR.Volume.DataStructures.VolumeData  m_DataSet;
        /// <summary>
        /// Supplies the view direction, the pixel grid spacing and the lower-left corner from which
        /// each pixel's ray origin is derived. The importance pass also uses it to measure signed
        /// distances of points from the plane.
        /// </summary>
        private IDVR.VolumeRenderer.RenderPrimitives.ImagePlane m_ImagePlane;
        /// <summary>
        /// Renderer whose accumulated opacity and intensity become the pixel colour. The normal
        /// pass takes it from the data set's general object. The two-level and importance passes
        /// replace it with a newly built RendererSW, which stays here after they finish.
        /// </summary>
        private IDVR.Interfaces.IRenderer m_GlobalRenderer;
       /// <summary>
       /// Importance compositing model fetched from the data set at the start of the importance
       /// pass. It is used per pixel to compute importance from the footprint and to modify samples
       /// lying in front of the most important object.
       /// </summary>
       private IDVR.Interfaces.IIDVRCompositingModel m_IDVRCompositingModel;
        
        private System.Drawing.Color m_BackColor;
        /// <summary>
        /// Holds three RGB bytes per pixel, filled row by row starting with the bottom row of the
        /// image plane. A pass sets it to null when it stops because the progress window is no
        /// longer active.
        /// </summary>
        private byte[] m_FrameBuffer;
        /// <summary>
        /// Optional. When null, passes run without progress updates and cannot be stopped early.
        /// When present but no longer active, a pass stops.
        /// </summary>
        private ProgressWin m_ProgressWin;
        /// <summary>
        /// Thread that start_Raycasting starts after rendering. The field is not cleared
        /// afterwards, and Thread.Start can be called only once per Thread object, so each run
        /// needs a new thread passed to setGUIHandler.
        /// </summary>
        private Thread m_GUIHandler;
        /// <summary>
        /// Target of drawImage at the end of start_Raycasting. It is reached only while the
        /// progress window exists and is still active.
        /// </summary>
        private IDVR.Interfaces.IOpenGLCanvas m_Canvas;
        
        
        /// <summary>
        /// Read together with m_IsImportance to select the pass in start_Raycasting.
        /// </summary>
        private bool m_IsTwoLevel;
        /// <summary>
        /// Takes effect only when m_IsTwoLevel is also true. Neither constructor sets it, so it
        /// starts false.
        /// </summary>
        private bool m_IsImportance;

        //Raycasting Parmeters
        private sbyte m_GradientEstimationMode;
        /// <summary>
        /// These modes are converted to bytes before being passed to the interpolation classes, and
        /// Convert.ToByte throws for negative values.
        /// </summary>
        private sbyte m_DensityInterpolationMode;
        private sbyte m_GradientInterpolationMode;
        private sbyte m_VoxelIDInterpolationMode;
		
        /// <summary>
        /// Step length between samples, and also the divisor of the per-ray sample count. Example:
        /// a 61-unit segment gives 61 samples at 1.0 and 122 at 0.5.
        /// </summary>
        private double m_SamplingDistance;
        /// <summary>
        /// Early ray termination limit on accumulated opacity. The normal pass stops a ray when
        /// opacity exceeds it; the other passes stop merging once opacity reaches it. In both cases
        /// the background is then not composited.
        /// </summary>
        private double m_ThresholdOpacity;
        /// <summary>
        /// Samples whose gradient ScaledLength falls below this value are neither shaded nor
        /// composited, so near-homogeneous regions contribute nothing.
        /// </summary>
        private double m_ThresholdGradient;
		
        //Raycasting Parmeters
        
		// Constants 
        private const int ENTRYPOINT = 0;
        /// <summary>
        /// Indexes into the two-element array returned by calculate_IntersectionPoints.
        /// </summary>
        private const int EXITPOINT = 1;
        #endregion
        
        #region "Constructor"
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="n_Dataset">Volume Dataset</param>
        /// <param name="n_ImagePlane">ImagePlane</param>
        /// <param name="n_BackColor">Background color.</param>
        /// <param name="n_Canvas">Canvas the image is drawn to.</param>
        public RenderMachineSW(IDVR.Volume.DataStructures.VolumeData n_Dataset,  IDVR.VolumeRenderer.RenderPrimitives.ImagePlane n_ImagePlane, System.Drawing.Color n_BackColor, IDVR.Interfaces.IOpenGLCanvas n_Canvas)
        {
            m_BackColor = new System.Drawing.Color();
            m_DataSet =  n_Dataset;
            m_ImagePlane = n_ImagePlane;

            // Buffer size is the image plane resolution rounded to an integer, squared, times
            // three colour bytes. Example: a resolution of 256 gives 196608 bytes. A new byte
            // array starts zeroed.
            m_FrameBuffer = new byte[System.Convert.ToInt32(Math.Round(m_ImagePlane.Resolution)) * System.Convert.ToInt32(Math.Round(m_ImagePlane.Resolution)) * 3];
            m_FrameBuffer.Initialize();
			m_BackColor = n_BackColor;
            m_Canvas = n_Canvas;
            //Create renderer. The render parameters are set in RenderMachine->camera_Update
            m_GlobalRenderer = null;

            //Set GUI Handler to null
            m_GUIHandler = null;
            m_ProgressWin = null;
            
            //Set default interpolation techniques
            m_GradientEstimationMode = 0;
            // Default modes are raw numbers handed unchanged to the interpolation and gradient
            // classes.
            m_DensityInterpolationMode = 1;
            m_GradientInterpolationMode = 1;
            m_VoxelIDInterpolationMode = 0;

            //Set default sampling distance
            m_SamplingDistance = 1.0;
            // Defaults are one unit per step, an opacity limit of 1.0 and a gradient limit of
            // 0.01.
            m_ThresholdOpacity = 1.0;
            m_ThresholdGradient = 0.01;

            //Set rendering technique
            m_IsTwoLevel = false;
        }

        /// <summary>
        /// Leaves the frame buffer, image plane and data set null and the raycasting parameters at
        /// zero. Only the four-argument constructor allocates m_FrameBuffer; the ImagePlane setter
        /// does not. Every pass divides by the sampling distance, so SampingDistance must be set
        /// before rendering.
        /// </summary>
        public RenderMachineSW()
        {
            m_BackColor = new System.Drawing.Color();
            m_ImagePlane = null;
            m_FrameBuffer = null;
            //Create renderer. The render parameters are set in RenderMachine->camera_Update
            m_GlobalRenderer = null;

            m_DataSet = null;
            m_Canvas = null;

            //Set GUI Handler to null
            m_GUIHandler = null;
            m_ProgressWin = null;
        }
        #endregion
        #region "Public Methods"

        /// <summary>
        /// Calculate intersection points for the current ray.
        /// </summary>
        /// <param name="startPoint">The starting point of the ray in object coords.</param>
        /// <returns>An arry of two Vector3 objects that include the coordinates of the intersection points for entry and exit.</returns>
        public IDVR.Tools.Vector3[] calculate_IntersectionPoints(IDVR.Tools.Vector3 startPoint)
        {
            //Get vector between startpoint and direction(EyeVector).
            IDVR.Tools.Vector3 viewVector = null;
            // Clips the ray against six planes: x = 1, x = dim0 - 2, y = 1, y = dim1 - 2, z = 1
            // and z = dim2 - 2. This inset box keeps sample cells, whose upper index can be one
            // past the floor, inside the volume. A plane hit counts as a candidate if its distance
            // is non-negative and its other two coordinates lie inside the box. The nearest
            // candidate becomes the entry point and the farthest the exit point.
            double viewVectorFactor;

            double A;
            double B;
            double C;
            double D;

            ushort[] dimension;
            //liefert den Schnittpunktvektor
            double factor;
            double[] factorArray = null;
            System.Collections.ArrayList altListe = null;
            double maxFactor;
            double minFactor;
            int i;
            int maxIndex;
            int minIndex;
            IDVR.Tools.Vector3 maxPoint;
            IDVR.Tools.Vector3 minPoint;

            IDVR.Tools.Vector3 leftMiddlePoint;
            IDVR.Tools.Vector3 rightMiddlePoint;
            IDVR.Tools.Vector3 lowerMiddlePoint;
            IDVR.Tools.Vector3 upperMiddlePoint;
            IDVR.Tools.Vector3 backMiddlePoint;
            IDVR.Tools.Vector3 frontMiddlePoint;

            IDVR.Tools.Vector3[] intersectionPoints = null;
            intersectionPoints = new IDVR.Tools.Vector3[2];
            dimension = m_DataSet.VolumeDimension;
            frontMiddlePoint = null;
            backMiddlePoint = null;
            upperMiddlePoint = null;
            lowerMiddlePoint = null;
            rightMiddlePoint = null;
            leftMiddlePoint = null;
            factorArray = null;
            factor = -1;


            altListe = new ArrayList(6);
            // The direction is normalised, so each factor equals the distance from startPoint to
            // the plane along the ray.
            viewVector = IDVR.Tools.Vector3.CreateNormalizedVector(m_ImagePlane.ViewDirection);

            ////////////////////////////////////////////////////////////Berechne Schnitt mit vorderer Grenzfläche
            A = 1;
            // Each face is written as A x + B y + C z + D = 0, here x - 1 = 0. Substituting
            // startPoint + t * view and solving gives t = -(A sx + B sy + C sz + D) / (A vx + B vy
            // + C vz).
            B = 0;
            C = 0;
            D = -1;

            // A zero denominator means the ray runs parallel to this plane, so no new factor is
            // computed for it.
            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            // Negative factors are plane hits behind startPoint, so they are ignored.
            if (factor >= 0)
            {
                frontMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                // The hit counts only if it lies on the face itself, meaning its other two
                // coordinates are inside the inset box.
                if (frontMiddlePoint.Y >= 1 && frontMiddlePoint.Y <= dimension[1] - 2 && frontMiddlePoint.Z >= 1 && frontMiddlePoint.Z <= dimension[2] - 2)
                {
                    altListe.Add(frontMiddlePoint);
                }
            }
            ////////////////////////////////////////////////////////////Berechne Schnitt mit hinterer Grenzfläche

            A = 1;
            B = 0;
            C = 0;
            // Far x face at dim0 - 2. Example: for dim0 = 64, D = -62. A ray from x = -10 along +x
            // gets factor -(-10 - 62) = 72 here and 11 at the near face, so the entry is at x = 1
            // and the exit at x = 62.
            D = -dimension[0] + 2;

            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            if (factor >= 0)
            {
                backMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                if (backMiddlePoint.Y >= 1 && backMiddlePoint.Y <= dimension[1] - 2 && backMiddlePoint.Z >= 1 && backMiddlePoint.Z <= dimension[2] - 2)
                {
                    altListe.Add(backMiddlePoint);
                }
            }
            ////////////////////////////////////////////////////////////Berechne Schnitt mit unterer Grenzfläche

            A = 0;
            B = 1;
            C = 0;
            D = -1;

            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            if (factor >= 0)
            {
                lowerMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                if (lowerMiddlePoint.X >= 1 && lowerMiddlePoint.X <= dimension[0] - 2 && lowerMiddlePoint.Z >= 1 && lowerMiddlePoint.Z <= dimension[2] - 2)
                {
                    altListe.Add(lowerMiddlePoint);
                }
            }
            ////////////////////////////////////////////////////////////Berechne Schnitt mit oberer Grenzfläche
            A = 0;
            B = 1;
            C = 0;
            // Far y face at dim1 - 2, built the same way as the far x face.
            D = -dimension[1] + 2;

            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            if (factor >= 0)
            {
                upperMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                if (upperMiddlePoint.X >= 1 && upperMiddlePoint.X <= dimension[0] - 2 && upperMiddlePoint.Z >= 1 && upperMiddlePoint.Z <= dimension[2] - 2)
                {
                    altListe.Add(upperMiddlePoint);
                }
            }

            ////////////////////////////////////////////////////////////Berechne Schnitt mit rechter Grenzfläche

            A = 0;
            B = 0;
            C = 1;
            D = -1;

            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            if (factor >= 0)
            {
                rightMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                if (rightMiddlePoint.X >= 1 && rightMiddlePoint.X <= dimension[0] - 2 && rightMiddlePoint.Y >= 1 && rightMiddlePoint.Y <= dimension[1] - 2)
                {
                    altListe.Add(rightMiddlePoint);
                }
            }

            //////////////////////////////////////////////////////////////Berechne Schnitt mit linker Grenzfläche

            A = 0;
            B = 0;
            C = 1;
            // Far z face at dim2 - 2, again mirroring the far x face.
            D = -dimension[2] + 2;

            if (A * viewVector.X + B * viewVector.Y + C * viewVector.Z != 0)
            {
                factor = -(A * startPoint.X + B * startPoint.Y + C * startPoint.Z + D) / (A * viewVector.X + B * viewVector.Y + C * viewVector.Z);
            }

            if (factor >= 0)
            {
                leftMiddlePoint = IDVR.Tools.Vector3.Addition(startPoint, viewVector.multSkalar(factor));
                if (leftMiddlePoint.X >= 1 && leftMiddlePoint.X <= dimension[0] - 2 && leftMiddlePoint.Y >= 1 && leftMiddlePoint.Y <= dimension[1] - 2)
                {
                    altListe.Add(leftMiddlePoint);
                }
            }


            // A segment needs at least two candidates. A ray that misses the box or grazes only
            // one face returns two nulls, and callers treat that pixel as background.
            if (altListe.Count > 1)
            {
                //Berechne Faktor des sichtbaren Schnitpunktvektors
                factorArray = new double[altListe.Count];
                factorArray.Initialize();

                // Seeds the search so that the first candidate sets both the minimum and the
                // maximum.
                maxFactor = Double.MinValue;
                minFactor = Double.MaxValue;

                minIndex = -1;
                maxIndex = -1;

                for (i = 0; i < factorArray.Length; i++)
                {
                    // Distance from startPoint to the candidate. All candidates lie on one
                    // straight ray, so ordering them by distance orders them along the ray.
                    factorArray[i] = IDVR.Tools.Vector3.Subtraction((IDVR.Tools.Vector3)altListe[i], startPoint).magnitude();
                    if (factorArray[i] < minFactor)
                    {
                        minFactor = factorArray[i];
                        minIndex = i;
                    }

                    if (factorArray[i] > maxFactor)
                    {
                        maxFactor = factorArray[i];
                        maxIndex = i;
                    }
                }
                // The comparisons are strict, so when several candidates share the minimum or
                // maximum distance, the earliest one in face order is kept.
                intersectionPoints[ENTRYPOINT] = (IDVR.Tools.Vector3)altListe[minIndex];
                intersectionPoints[EXITPOINT] = (IDVR.Tools.Vector3)altListe[maxIndex];
            }
            else
            {
                intersectionPoints[EXITPOINT] = null;
                intersectionPoints[ENTRYPOINT] = null;
            }

            altListe = null;
            return intersectionPoints;
        }//calculate_IntersectionPoints

        /// <summary>
        /// Start the raycasting.
        /// </summary>
        public virtual void start_Raycasting()
        {
            // Two-level without importance runs do_TwoLevelRayCasting. Two-level with importance
            // builds a footprint and runs the importance pass. Neither flag runs
            // do_NormalRayCasting. Importance without two-level matches no branch, so no pass
            // runs.
            IDVR.VolumeRenderer.RenderPrimitives.Footprint footprint = null;

            if (m_IsTwoLevel == true && m_IsImportance == false)
            {
                do_TwoLevelRayCasting();
            }
            else if (m_IsTwoLevel == true && m_IsImportance == true)
            {
                // generateFootprint returns null when its progress window stops being active, and
                // then the importance pass does not run.
                footprint = generateFootprint();
                if (footprint != null)
                {
                    do_ImportanceDrivenRayCasting(footprint);
                }
            }
            else if (m_IsTwoLevel == false && m_IsImportance == false)
            {
                do_NormalRayCasting();
            }
            

            //If the progress window is still open then close it now and draw the image.
            try
            {
                // With a null progress window this call throws and the outer catch swallows it. So
                // the canvas is drawn here only when a progress window exists and is still active.
                // Failures inside drawImage are swallowed as well.
                if (m_ProgressWin.isWindowActive() == true)
                {
                    m_ProgressWin.Close();
                    try
                    {
                        // The canvas receives the whole RGB buffer in the row order in which the
                        // passes wrote it.
                        m_Canvas.drawImage(m_FrameBuffer);
                    }
                    catch (System.Exception)
                    { }
                }
            }
            catch (System.Exception)
            { }

            //Start GUIHandleThread
            if (m_GUIHandler != null)
            {
                // The GUI thread is started but not joined, so this method returns while that
                // thread runs.
                m_GUIHandler.Start();
            }

            // Forces a full collection and waits for pending finalizers once the per-pass
            // temporaries are no longer referenced.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }//start_Raycasting

        /// <summary>
        /// Start the normal raycasting.
        /// </summary>
        public virtual void do_NormalRayCasting()
        {
            // Every sample, whatever its object, is classified, shaded and composited front to
            // back by the data set's general render model. Each ray starts at its entry point,
            // ends early on the opacity limit or a local-MIP maximum, and otherwise gets the
            // background blended behind it.
            IDVR.VolumeRenderer.RenderPrimitives.RaySample sample = null;
            int d = 0;
            decimal progressCounter = default(decimal);
            decimal progressBarStep = default(decimal);

            IDVR.Tools.Vector3[] intersectionPoints = null;

            //Counters
            ushort rayCapacity;

            //Backgroundcolor
            float[] bg = null; //in ShadingModel this array is initialized with the values 255; 255; 255;

            // Pixel counts per row and column are the plane extent divided by the ray spacing.
            // They stay doubles, so a fractional count adds one more pixel to the loop. Example:
            // 10.5 gives 11 iterations.
            double ImageWidth = m_ImagePlane.Width / m_ImagePlane.RayDistanceWidth; //Width of Image
            double ImageHeight = m_ImagePlane.Heigth / m_ImagePlane.RayDistanceHeigth; //Height of Image

            IDVR.Tools.Vector3 leftBottomPoint = null; //Variable for the startpoint

            //BufferData

            int pixelX;
            int pixelY;
            ushort x;
            ushort y;
            ushort z;
            ushort x1 = 0;
            ushort y1 = 0;
            ushort z1 = 0;
            int i;

            // Set when early ray termination stops the ray. It suppresses background compositing
            // for that pixel and is cleared after every pixel.
            bool observationHorizontTest = false; //true: ray skipped due to empty image background, false: ray computed
            bool isProgressWinExisting = false;
            IDVR.Interfaces.IGradientInterpolation gradientInterpolation = null;

            IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW interpolation = null;
            gradientInterpolation = null;
            sample = null;
            leftBottomPoint = null;
            intersectionPoints = null;

            observationHorizontTest = false;
            isProgressWinExisting = true;
            // Background colour scaled to 0..1 for compositing. Example: R = 255 gives 1.0 and 128
            // gives about 0.502. Any entries after the first three stay 0.
            bg = new float[Module.COLOR_COMPONENT_COUNT];
            bg.Initialize();
            bg[0] = m_BackColor.R / 255f;
            bg[1] = m_BackColor.G / 255f;
            bg[2] = m_BackColor.B / 255f;
            d = 0;
            interpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW();
          
            // The gradient interpolation class is chosen from the data set's
            // GradientsPreCalculated flag.
            if (m_DataSet.GradientsPreCalculated == true)
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithoutPreCalcSW();
            }
            else
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithPreCalcSW();
            }
            

            
            sample = null;
            progressCounter = 0;
            progressBarStep = 0;

            // Without a progress window no progress is tracked and the pass cannot be stopped
            // early.
            if (m_ProgressWin == null)
            {
                isProgressWinExisting = false;
            }
            else
            {
                progressCounter = 0;
                // Percent of the bar per image row: H / (H * W) * 100 reduces to 100 / W. Example:
                // 256 pixels per row gives 0.390625, and 50 gives 2.
                progressBarStep = (decimal)((float)ImageHeight / (float)(ImageHeight * ImageWidth) * 100);
                // A step above one percent widens the bar step to the rounded value. Example: W =
                // 50 advances the bar by 2 on every row.
                if (progressBarStep > 1)
                {
                    m_ProgressWin.setProgressbarStepRange(System.Convert.ToInt32(Math.Round(System.Convert.ToDouble(progressBarStep))));
                }
            }

            // The renderer comes from the data set's general object. The two-level and importance
            // passes install their own renderer instead.
            m_GlobalRenderer = m_DataSet.getGeneralDataObject().RenderModel; //Go through every row
			
				
			// Rows form the outer loop and columns the inner one, so pixel (pixelX, pixelY) lands
			// at byte 3 * (pixelY * rowCount + pixelX). Every branch writes exactly three bytes
			// per pixel, which keeps d aligned.
			for (pixelY = 0; pixelY < ImageHeight; pixelY++)
			{
				for (pixelX = 0; pixelX < ImageWidth; pixelX++)
				{
					// The ray origin is the pixel centre: the lower-left point plus (pixelX + 0.5)
					// horizontal steps and (pixelY + 0.5) vertical steps.
					leftBottomPoint = IDVR.Tools.Vector3.Addition(m_ImagePlane.getCurrentLeftBottomPoint(), m_ImagePlane.getHorizontalViewVector().multSkalar(pixelX + 0.5));
					leftBottomPoint = IDVR.Tools.Vector3.Addition(leftBottomPoint, m_ImagePlane.getVerticalViewVector().multSkalar(pixelY + 0.5));
					
					// Both results null means the ray misses the inset box. The pixel then gets
					// the raw background colour without any compositing.
					intersectionPoints = calculate_IntersectionPoints(leftBottomPoint);

					//Check if ray starts outside the volume
					if (intersectionPoints[ENTRYPOINT] == null && intersectionPoints[EXITPOINT] == null)
					{
						//set background color
						m_FrameBuffer[d] = m_BackColor.R;
						d++;
						m_FrameBuffer[d] = m_BackColor.G;
						d++;
						m_FrameBuffer[d] = m_BackColor.B;
						d++;
		
						continue; //Skip this ray
					}

					//Calculate rayCapacity of ray
					rayCapacity = System.Convert.ToUInt16(Math.Abs(System.Convert.ToInt16(Math.Floor(IDVR.Tools.Vector3.Subtraction(intersectionPoints[EXITPOINT], intersectionPoints[ENTRYPOINT]).magnitude() / m_SamplingDistance))));

					//reset the compositing models.					
					m_GlobalRenderer.reset_Compositor();
					// The sample count set just above is floor(|exit - entry| /
					// m_SamplingDistance). Example: a 61.7-unit segment at step 1.0 gives 61
					// samples. A local-MIP compositor also needs its LocalMaximumFound flag
					// cleared, because the loop below stops as soon as that flag is set.
					if (m_GlobalRenderer.getCompositor().GetType() == typeof(LMipCompositingModelSW))
					{
						((LMipCompositingModelSW)m_GlobalRenderer.getCompositor()).LocalMaximumFound = false;
					}
					//Set sample at the entry point
					sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(intersectionPoints[ENTRYPOINT]);
					//For rays apply "Empty Space Skipping", Early-Ray-Termination, Early-Ray-Skipping
					for (i = 0; i < rayCapacity; i++)
					{
						// Early ray termination is checked before each sample. Once opacity
						// exceeds the limit, the rest of the ray is skipped and, through
						// observationHorizontTest, so is the background.
						if (m_GlobalRenderer.getOpacity() > m_ThresholdOpacity)
						{
							observationHorizontTest = true;
							break;
						}
						else
						{
							// A local-MIP compositor that has found its maximum also ends the ray.
							// Unlike the opacity stop, this still lets the background be
							// composited.
							if (m_GlobalRenderer.getCompositor().GetType() == typeof(LMipCompositingModelSW) && ((LMipCompositingModelSW)m_GlobalRenderer.getCompositor()).LocalMaximumFound == true)
							{
								break;
							}
							// Finds the voxel cell around the sample from the floor and ceiling of
							// each axis. Example: 5.3 gives 5 and 6. Convert.ToUInt16 throws if a
							// floor falls below zero, so samples must stay at non-negative
							// coordinates.
							x = System.Convert.ToUInt16 (Math.Floor(sample.Coords.X));
							x1 = System.Convert.ToUInt16 (Math.Ceiling(sample.Coords.X));
							y = System.Convert.ToUInt16 (Math.Floor(sample.Coords.Y));
							y1 = System.Convert.ToUInt16 (Math.Ceiling(sample.Coords.Y));
							z = System.Convert.ToUInt16 (Math.Floor(sample.Coords.Z));
							z1 = System.Convert.ToUInt16 (Math.Ceiling(sample.Coords.Z));

							// An integral coordinate makes floor and ceiling equal. The upper
							// index is then pushed to the next voxel so that the cell always spans
							// one voxel. Example: 5.0 gives 5 and 6.
							if (x == x1)
							{
								x1 = System.Convert.ToUInt16 (x1 + 1);
							}

							if (y == y1)
							{
								y1 = System.Convert.ToUInt16 (y1 + 1);
							}

							if (z == z1)
							{
								z1 = System.Convert.ToUInt16 (z1 + 1);
							}
					
							////////////////////////////////////////////////////Interpolate Volume Intensity

							sample.Density = interpolation.interpolate_Density(System.Convert.ToByte(m_DensityInterpolationMode), sample, m_DataSet, x, x1, y, y1, z, z1);

							/////////////////////////////////////////////////////Perform Classification
					
							sample = m_GlobalRenderer.doClassification(sample);
							
							// A sample that classification makes fully transparent skips gradient
							// estimation, shading and compositing, and only advances along the
							// ray.
							if (sample.Opacity > 0)
							{
								//do GradientEstimation 
								if (m_GlobalRenderer.need_GradientEstimation() == true)
								{
									sample.Gradient = gradientInterpolation.interpolateGradient(System.Convert.ToByte(m_GradientInterpolationMode), System.Convert.ToByte(m_GradientEstimationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
									// For a near-zero gradient, a sample one step further replaces
									// this one and the loop continues. This keeps the shared step
									// at the bottom from being applied twice and leaves the sample
									// unshaded and uncomposited.
									if (sample.Gradient.ScaledLength < m_ThresholdGradient)
									{
										sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 
										continue; //Do not do the shading
									}
								}
								//do Shading and force Color to be between 0 and 1
								sample = m_GlobalRenderer.doShading(sample);

								//do Compositing. Compositing updates the Opacity of the renderer. 
								m_GlobalRenderer.doCompositing(sample);
					
							}//if Voxel is not transparent
				 
							//make one step along the ray.
							sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance)));
						}
					}//for
					// A ray that ended without crossing the opacity limit blends the background
					// behind everything it accumulated.
					if (observationHorizontTest == false)
					{
						m_GlobalRenderer.doCompositingBackground(bg);
					}
					observationHorizontTest = false;

					// Each intensity component is scaled to 0..255 and rounded. Convert.ToByte
					// throws if the rounded value falls outside 0..255, so intensities have to
					// stay within 0..1.
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[0] * 255))));
					d++;
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[1] * 255))));
					d++; 
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[2] * 255))));
					d++;
				}//for x

				// Progress is counted once per finished row.
				if (isProgressWinExisting)
				{
					progressCounter = progressCounter + progressBarStep;
					// Once a whole percent has accumulated, the bar advances one step and keeps
					// the fraction. Example: at 0.390625 per row the bar steps on the third row
					// and carries 0.171875 forward.
					if (progressCounter > 1)
					{
                        try
                        {
                            // An inactive progress window counts as a request to stop, so control
                            // jumps to the catch.
                            if (m_ProgressWin.isWindowActive() == false)
                            {
                                throw new Exception();
                            }
                            m_ProgressWin.setProgressbarStep(); //Set Progressbar one step
                            progressCounter = progressCounter % 1;
                        }
                        catch (System.Exception)
                        {
                            // Stopping drops the frame buffer and returns at once, which skips the
                            // final bar update.
                            isProgressWinExisting = false;
                            m_FrameBuffer = null;
                            return;
                        }
					}//if
				}//if (isProgressWinExisting)
			} //for z
			// Fills the bar only when the pass ran to the end.
			if (isProgressWinExisting == true)
			{
				m_ProgressWin.setProgressbarToMaximum();
			}
			
			leftBottomPoint = null;
			intersectionPoints = null;
			sample = null;
			interpolation = null;
            gradientInterpolation = null;
            progressCounter = 0;
            progressBarStep = 0;
        }//do_NormalRaycasting

        /// <summary>
        /// Start the twoLevelRaycasting.
        /// </summary>
        public virtual void do_TwoLevelRayCasting()
        {
            // Each sample is classified, shaded and composited by the renderer of its own object
            // ID, and a copy of the result is stored in a Ray. After the ray has been marched, the
            // global renderer composites the stored samples in order. This lets different objects
            // use different renderers while one compositing step produces the pixel.
            IDVR.VolumeRenderer.RenderPrimitives.RaySample sample = null;
            int d = 0;
            IDVR.Interfaces.IRenderer renderer = null;
            decimal progressCounter = default(decimal);
            IDVR.VolumeRenderer.RenderPrimitives.Ray ray = null;
            IDVR.Tools.Vector3[] intersectionPoints = null;

            //Counters
            //Within image
            ushort rayCapacity;

            //Backgroundcolor
            float[] bg = null;  //in ShadingModel this array is initialized with the values 255; 255; 255;

            double ImageWidth = m_ImagePlane.Width / m_ImagePlane.RayDistanceWidth; //Width of Image
            double ImageHeight = m_ImagePlane.Heigth / m_ImagePlane.RayDistanceHeigth; //Height of Image

            IDVR.Tools.Vector3 leftBottomPoint = null; //Variable for the startpoint

            //BufferData
            int pixelX;
            int pixelY;
            ushort x;
            ushort y;
            ushort z;
            ushort x1;
            ushort y1;
            ushort z1;
            int i;
            ushort[] usedObjectIDs;
            bool isProgressWinExisting;

            bool observationHorizontTest;
            decimal progressBarStep;
            IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW interpolation;
            IDVR.Interfaces.IGradientInterpolation gradientInterpolation;
            
                     
            isProgressWinExisting = false;
            sample = null;
            renderer = null;
            intersectionPoints = null;
            usedObjectIDs = null;
            observationHorizontTest = false;
            isProgressWinExisting = true;
            bg = new float[Module.COLOR_COMPONENT_COUNT];
            bg.Initialize();
            bg[0] = m_BackColor.R / 255f;
            bg[1] = m_BackColor.G / 255f;
            bg[2] = m_BackColor.B / 255f;
            d = 0;

            interpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW();
            gradientInterpolation = null;
            

            if (m_DataSet.GradientsPreCalculated == true)
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithoutPreCalcSW();
            }
            else
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithPreCalcSW();
            }

            sample = null;
            progressCounter = 0;
            progressBarStep = 0;

            if (m_ProgressWin == null)
            {
                isProgressWinExisting = false;
            }
            else
            {
                progressCounter = 0;
                progressBarStep = (decimal)((float)ImageHeight / (float)(ImageHeight * ImageWidth) * 100);
                if (progressBarStep > 1)
                {
                    m_ProgressWin.setProgressbarStepRange(Convert.ToInt32(Math.Round(Convert.ToDouble(progressBarStep))));
                }
            }

            // A new global renderer is built for each pass from RendererSW.TF_PHONG_DVR and a
            // DvrCompositingModelSW. It replaces m_GlobalRenderer and stays there afterwards.
            m_GlobalRenderer = new RendererSW(RendererSW.TF_PHONG_DVR, null, null, new DvrCompositingModelSW());
            renderer = null;

            // One Ray object is reused for every pixel. Its capacity is set per pixel, and it is
            // cleared after each pixel that recorded object IDs.
            ray = new IDVR.VolumeRenderer.RenderPrimitives.Ray();
			int k;

            for (pixelY = 0; pixelY < ImageHeight; pixelY++)
            {
                for (pixelX = 0; pixelX < ImageWidth; pixelX++)
                {
                    leftBottomPoint = IDVR.Tools.Vector3.Addition(m_ImagePlane.getCurrentLeftBottomPoint(), m_ImagePlane.getHorizontalViewVector().multSkalar(pixelX + 0.5));
                    leftBottomPoint = IDVR.Tools.Vector3.Addition(leftBottomPoint, m_ImagePlane.getVerticalViewVector().multSkalar(pixelY + 0.5));

                    intersectionPoints = calculate_IntersectionPoints(leftBottomPoint);

                    //Check if ray starts outside the volume
                    if (intersectionPoints[ENTRYPOINT] == null && intersectionPoints[EXITPOINT] == null)
                	{
                		//set background color
                        m_FrameBuffer[d] = m_BackColor.R;
                        d++;
                        m_FrameBuffer[d] = m_BackColor.G;
                        d++;
                        m_FrameBuffer[d] = m_BackColor.B;
                        d++;

                        continue;
    				}

                    // Same sample count as the normal pass, passed to the Ray before marching.
                    rayCapacity = Convert.ToUInt16(Math.Abs(Convert.ToInt32(Math.Floor(IDVR.Tools.Vector3.Subtraction(intersectionPoints[EXITPOINT],intersectionPoints[ENTRYPOINT]).magnitude() / m_SamplingDistance))));

                    ray.setRayCapacity(rayCapacity);

                    //reset the compositing models			
                    m_GlobalRenderer.reset_Compositor();


                    //Set sample at the entry point
                    sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(intersectionPoints[ENTRYPOINT]);
                    //For rays apply "Empty Space Skipping", Early-Ray-Termination, Early-Ray-Skipping
                    for (i = 0; i < rayCapacity; i++)
                    {

                        // Cell indices are found as in the normal pass. This loop has no opacity
                        // stop; the opacity test happens only when the stored samples are merged
                        // below.
                        x = Convert.ToUInt16(Math.Floor(sample.Coords.X));
                        x1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.X));
                        y = Convert.ToUInt16(Math.Floor(sample.Coords.Y));
                        y1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.Y));
                        z = Convert.ToUInt16(Math.Floor(sample.Coords.Z));
                        z1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.Z));

                        if (x == x1)
                        {
                            x1 = System.Convert.ToUInt16(x1 + 1);
                        }

                        if (y == y1)
                        {
                            y1 = System.Convert.ToUInt16(y1 + 1);
                        }

                        if (z == z1)
                        {
                            z1 = System.Convert.ToUInt16(z1 + 1);
                        }

                        ////////////////////////////////////////////////////Interpolate Volume Intensity
                        try
                        {
                            // The object ID, interpolated with its own mode, selects which
                            // object's renderer handles this sample.
                            sample.Density = interpolation.interpolate_Density(System.Convert.ToByte(m_DensityInterpolationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
                            sample.ObjectID = interpolation.interpolate_ObjectID(System.Convert.ToByte(m_VoxelIDInterpolationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
                        }
                        catch (System.Exception e)
                        {
                            // Rethrows with the same message and keeps the original exception as
                            // InnerException.
                            throw new System.Exception(e.Message, e);
                        }

                        /////////////////////////////////////////////////////get Renderer for given ObjectID
                        renderer = m_DataSet.getObjectMember(sample.ObjectID).RenderModel;


                        // When this object's local-MIP compositor has found its maximum, only this
                        // sample is skipped. Marching continues, so other objects further along
                        // the ray still contribute.
                        if (renderer.getCompositor().GetType() == typeof(LMipCompositingModelSW) && ((LMipCompositingModelSW)renderer.getCompositor()).LocalMaximumFound == true)
                        {
                            sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 
                            continue; 
                        }

                        /////////////////////////////////////////////////////Perform Classification
                        sample = renderer.doClassification(sample);

                        //perform shading, reconstruct gradient, perform compositing only for voxel with opacity <>0
                        if (sample.Opacity > 0)
                        {
                            //do GradientEstimation 
                            if (renderer.need_GradientEstimation() == true)
                            {
                                try
                                {
                                    // Gradient interpolation works as in the normal pass, but
                                    // through this object's renderer. Failures are wrapped the
                                    // same way as for density.
                                    sample.Gradient = gradientInterpolation.interpolateGradient(System.Convert.ToByte(m_GradientInterpolationMode), System.Convert.ToByte(m_GradientEstimationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
                                }
                                catch (System.Exception e)
                                {
                                    throw new System.Exception(e.Message, e);
                                }

                                // A near-homogeneous sample is skipped as in the normal pass, and
                                // nothing is stored in the ray for it.
                                if (sample.Gradient.ScaledLength < m_ThresholdGradient)
                                {
                                    sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 
                                    continue;
                                }
                            }
                            //do Shading and force Color to be between 0 and 1
                            sample = renderer.doShading(sample);

                            //do Compositing. Compositing updates the Opacity of the renderer and the i-th ray sample position. 
                            renderer.doCompositing(sample);
                            //Insert the ray sample into the i-th ray sample position
                            ray.insertSample(new IDVR.VolumeRenderer.RenderPrimitives.RaySample(sample.Color, sample.Opacity, sample.ObjectID));
                        }//if Voxel is not transparent

                        //make one step along the ray.
                        sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 


                    }//for i
            			
                    //Get a copy of the ray.
                    System.Array ray_Samples = ray.getRaySamples();

                    // Merge step: the global renderer composites the stored samples in order until
                    // its opacity reaches the limit.
                    if (ray_Samples != null)
                    {
                        for (k = 0; k < ray_Samples.Length; k++)
                        {
                            // This test uses >= where the normal pass uses >. With a limit of 1.0,
                            // merging therefore stops at fully opaque accumulation.
                            if (m_GlobalRenderer.getOpacity() >= m_ThresholdOpacity)
                            {
                                observationHorizontTest = true;
                                break;
                            }
                            else
                            {
                                m_GlobalRenderer.doCompositing((IDVR.VolumeRenderer.RenderPrimitives.RaySample)(ray_Samples.GetValue(k)));
                            }
                        }//for

                    }//if

                    // Rays that did not reach the opacity limit during the merge get the
                    // background blended behind them.
                    if (observationHorizontTest == false)
                    {
                        m_GlobalRenderer.doCompositingBackground(bg);
                    }
                    observationHorizontTest = false;

                    // Writes the three colour bytes in the same way as the normal pass, from the
                    // global renderer's intensity.
                    m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[0] * 255))));
                    d++;
                    m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[1] * 255))));
                    d++; 
                    m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[2] * 255))));
                    d++;

                          
                    // Object renderers keep their compositor state across all samples of one ray.
                    // They are reset here, after the pixel, and only for the IDs the ray recorded.
                    // The ray itself is emptied only when it recorded any.
                    usedObjectIDs = ray.getUsedObjectIDs();
                    if (usedObjectIDs != null)
                    {
                        for (i = 0; i < usedObjectIDs.Length; i++)
                        {
                            renderer = m_DataSet.getObjectMember(usedObjectIDs[i]).RenderModel;
                            renderer.reset_Compositor();
                            if (renderer.getCompositor().GetType() == typeof(LMipCompositingModelSW))
                            {
                                ((LMipCompositingModelSW)renderer.getCompositor()).LocalMaximumFound = false;
                            }
                        }
                        ray.clearRay();
                    }
                }//for x

                // Progress is advanced per row, as in the normal pass.
                if (isProgressWinExisting == true)
                {
				    progressCounter = progressCounter + progressBarStep;
                    if (progressCounter > 1)
                    {
                        try
                        {
                            if (m_ProgressWin.isWindowActive() == false)
                            {
                                throw new Exception();
                            }
                            m_ProgressWin.setProgressbarStep(); //Set Progressbar one step
                            progressCounter = progressCounter % 1;
                        }
                        catch (System.Exception)
                        {
                            isProgressWinExisting = false;
                            m_FrameBuffer = null;
                            // Stopping sets the buffer to null and leaves the row loop. The
                            // cleared flag then skips setProgressbarToMaximum.
                            break;
                        }
                    }//if
                }//if (isProgressWinExisting)
            } //for z


            if (isProgressWinExisting == true)
            {
                m_ProgressWin.setProgressbarToMaximum();
            }
            leftBottomPoint = null;
            intersectionPoints = null;
            sample = null;
            interpolation = null;
            gradientInterpolation = null;
            progressCounter = 0;
             
            progressCounter = 0;
            progressBarStep = 0;
        }//do_TwoLevelRayCasting

        




        /// <summary>
        /// Start the ImportanceDrivenRaycasting.
        /// </summary>
        public virtual void do_ImportanceDrivenRayCasting(IDVR.VolumeRenderer.RenderPrimitives.Footprint n_Footprint)
        {
            // Works like the two-level pass, with three additions. The footprint may move each
            // ray's entry deeper, so material in front of the new entry is not sampled. The
            // importance model computes importance per pixel from the footprint. Samples in front
            // of the most important object are modified by that model before local compositing.
            IDVR.VolumeRenderer.RenderPrimitives.RaySample sample = null;
            int d = 0;
            IDVR.Interfaces.IRenderer renderer = null;
            decimal progressCounter = 0;
            decimal progressBarStep = 0;
            IDVR.Tools.Vector3[] intersectionPoints = null;
            System.Array ray_Samples = null;

            //Counters
            //Within image
            ushort rayCapacity;
            double currentDepth;
            double maximumImportanceLocation;
            
            //Backgroundcolor
            float[] bg = null;//in ShadingModel this array is initialized with the values 255; 255; 255;
            
            double ImageWidth = m_ImagePlane.Width / m_ImagePlane.RayDistanceWidth; //Width of Image
            double ImageHeight = m_ImagePlane.Heigth / m_ImagePlane.RayDistanceHeigth; //Height of Image
            
            IDVR.Tools.Vector3 leftBottomPoint = null; //Variable for the startpoint

            //BufferData
            int pixelX;
            int pixelY;
            ushort x;
            ushort y;
            ushort z;
            ushort x1;
            ushort y1;
            ushort z1;
            int i;
            ushort[] usedObjectIDs;
            
            bool observationHorizontTest;
            bool progressBarExists;
            // Set per pixel when the footprint moved the entry point. It changes gradient handling
            // for the whole ray.
            bool isEntryPointNew;
            IDVR.Tools.Vector3 tmpPoint;
            double belongingDistance;

            IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW interpolation;
            IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientEstimationSW gradientEstimation;
            IDVR.Interfaces.IGradientInterpolation gradientInterpolation;

            interpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.InterpolationSW();
            // Used only for its scale factors when the gradient at a moved entry comes from the
            // footprint.
            gradientEstimation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientEstimationSW();

            observationHorizontTest = false;
            progressBarExists = true;
            belongingDistance = 0;
            currentDepth = 0;
            maximumImportanceLocation = 0;
            bg = new float[Module.COLOR_COMPONENT_COUNT];
			bg.Initialize();
			bg[0] = m_BackColor.R / 255f;
			bg[1] = m_BackColor.G / 255f;
			bg[2] = m_BackColor.B / 255f;


            d = 0;
            sample = null;
			usedObjectIDs = null;
			gradientInterpolation = null;

            if (m_DataSet.GradientsPreCalculated == true)
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithoutPreCalcSW();
            }
            else
            {
                gradientInterpolation = new IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations.GradientInterpolationWithPreCalcSW();
            }

            renderer = null;

            // Progress setup follows the same 100 / W per-row rule as the other passes.
            if (m_ProgressWin == null)
            {
                progressBarExists = false;
            }
            else
            {
                progressCounter = 0;
                progressBarStep = (decimal)((float)ImageHeight / (float)(ImageHeight * ImageWidth) * 100);
                if (progressBarStep > 1)
                {
                    m_ProgressWin.setProgressbarStepRange(System.Convert.ToInt32(Math.Round(System.Convert.ToDouble(progressBarStep))));
                }
                
                // Sets the window's title and message for the rendering stage that runs after
                // footprint generation.
                m_ProgressWin.resetGUIItems("Rendering Process Control", "The data is being rendered now");
            }


            // A new global renderer is built as in the two-level pass and replaces
            // m_GlobalRenderer.
            m_GlobalRenderer = new RendererSW(RendererSW.TF_PHONG_DVR, null, null, new DvrCompositingModelSW());
            renderer = null;
            IDVR.VolumeRenderer.RenderPrimitives.Ray ray = new IDVR.VolumeRenderer.RenderPrimitives.Ray();

            // The data set's importance model is cast to IDVRMImPCompositingModelSW to read the
            // countersink slope and gradient scale factor. Any other model type throws
            // InvalidCastException here.
            m_IDVRCompositingModel = m_DataSet.getIIDVRCompositingModel();
            n_Footprint.setSlope(((IDVRMImPCompositingModelSW)m_IDVRCompositingModel).getCountersinkSlope());
            n_Footprint.setGradientScaleFactor(((IDVRMImPCompositingModelSW)m_IDVRCompositingModel).getGradientScaleFactor());
            // The footprint distance array is computed once per pass, after the slope and scale
            // factor are set.
            n_Footprint.calculateDistanceArray();

			// Pixel order and ray origins match the other passes.
			for (pixelY = 0; pixelY < ImageHeight; pixelY++)
			{
				for (pixelX = 0; pixelX < ImageWidth; pixelX++)
				{
					leftBottomPoint = IDVR.Tools.Vector3.Addition(m_ImagePlane.getCurrentLeftBottomPoint(), m_ImagePlane.getHorizontalViewVector().multSkalar(pixelX + 0.5));
					leftBottomPoint = IDVR.Tools.Vector3.Addition(leftBottomPoint, m_ImagePlane.getVerticalViewVector().multSkalar(pixelY + 0.5));

					intersectionPoints = calculate_IntersectionPoints(leftBottomPoint);

					//Check if ray starts outside the volume
					if (intersectionPoints[ENTRYPOINT] == null && intersectionPoints[EXITPOINT] == null)
					{
						//set background color
						m_FrameBuffer[d] = m_BackColor.R;
						d++;
						m_FrameBuffer[d] = m_BackColor.G;
						d++;
						m_FrameBuffer[d] = m_BackColor.B;
						d++;
                    
						continue;
					}
					
					// Cleared for each pixel before the footprint is consulted.
					isEntryPointNew = false;
					// Signed distance of the original entry from the image plane. Its sign is
					// compared below with the sign of the footprint depth.
					belongingDistance = m_ImagePlane.calculateDistance(intersectionPoints[ENTRYPOINT]);
					// Footprint distance for this pixel. Double.MinValue means the footprint
					// offers no new start point.
					currentDepth = n_Footprint.calculateDistanceOfNewStartingPoint(pixelX, pixelY);
              
                    // The new start is used only if it exists and lies on the same side of the
                    // image plane as the original entry.
                    if (currentDepth != System.Double.MinValue && ((System.Math.Sign(belongingDistance)) == (System.Math.Sign(currentDepth))))
                    {
                        // The candidate point lies currentDepth along the normalised view
                        // direction from this pixel's ray origin.
                        tmpPoint = IDVR.Tools.Vector3.Addition(leftBottomPoint, IDVR.Tools.Vector3.CreateNormalizedVector(m_ImagePlane.ViewDirection).multSkalar(currentDepth));

                        // The candidate is accepted only if its plane distance lies strictly
                        // between those of the entry and the exit. Example: with the entry at 10
                        // and the exit at 70, a candidate at 40 moves the entry to 40, while 5 or
                        // 80 leaves it unchanged.
                        if (m_ImagePlane.calculateDistance(tmpPoint) < m_ImagePlane.calculateDistance(intersectionPoints[EXITPOINT]) && (m_ImagePlane.calculateDistance(tmpPoint) > m_ImagePlane.calculateDistance(intersectionPoints[ENTRYPOINT])))
                        {
                            // Replaces the entry only in this pixel's array; the exit point stays
                            // as clipped.
                            intersectionPoints[ENTRYPOINT] = tmpPoint;
                            isEntryPointNew = true;
                        }
                    }

					//Calculate rayCapacity of ray
					rayCapacity = System.Convert.ToUInt16(Math.Abs(System.Convert.ToInt32(Math.Floor(IDVR.Tools.Vector3.Subtraction(intersectionPoints[EXITPOINT],intersectionPoints[ENTRYPOINT]).magnitude() / m_SamplingDistance))));
					// The sample count comes from the possibly moved entry, so a deeper entry
					// gives fewer samples. Example: a 60-unit segment shortened to 30 gives 30
					// samples at step 1.0.
					ray.setRayCapacity(rayCapacity);

					//reset the compositing models
					m_GlobalRenderer.reset_Compositor();

					//Set sample at the entry point
					sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(intersectionPoints[ENTRYPOINT]);

					// The importance model receives this pixel's footprint list and computes
					// importance along the ray before marching starts.
					m_IDVRCompositingModel.setFootprintArrayList(n_Footprint.getFootprintArrayList(pixelX, pixelY));
					m_IDVRCompositingModel.doCompositing();			//calculate improtance along ray. set importancefactors in ray
					// Plane distance of the object with maximum importance along this footprint.
					// Samples nearer to the plane than this are modified below.
					maximumImportanceLocation = n_Footprint.calculateDepthOfObjectWithMaxImpAlongFootprintAL(pixelX, pixelY);
					//For rays apply "Empty Space Skipping", Early-Ray-Termination, Early-Ray-Skipping
					for (i = 0; i < rayCapacity; i++)
					{
						// Cell indices are found as in the normal pass, with the upper index
						// pushed up when it equals the lower one.
						x = Convert.ToUInt16(Math.Floor(sample.Coords.X));
						x1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.X));
						y = Convert.ToUInt16(Math.Floor(sample.Coords.Y));
						y1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.Y));
						z = Convert.ToUInt16(Math.Floor(sample.Coords.Z));
						z1 = Convert.ToUInt16(Math.Ceiling(sample.Coords.Z));

						if (x == x1)
						{
							x1 = System.Convert.ToUInt16(x1 + 1);
						}

						if (y == y1)
						{
							y1 = System.Convert.ToUInt16(y1 + 1);
						}

						if (z == z1)
						{
							z1 = System.Convert.ToUInt16(z1 + 1);                    
						}

						////////////////////////////////////////////////////Interpolate Volume Intensity
						try
						{
                            // Density and object ID are interpolated as in the two-level pass, and
                            // failures are wrapped the same way.
                            sample.Density = interpolation.interpolate_Density(System.Convert.ToByte(m_DensityInterpolationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
                            sample.ObjectID = interpolation.interpolate_ObjectID(System.Convert.ToByte(m_VoxelIDInterpolationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
						}
						catch (System.Exception e) 
						{
							throw new System.Exception(e.Message, e);
						}
                    
						/////////////////////////////////////////////////////get Renderer for given ObjectID
                
						renderer = m_DataSet.getObjectMember(sample.ObjectID).RenderModel;
						// A local-MIP object whose maximum is already found skips only this
						// sample, as in the two-level pass.
						if (renderer.getCompositor().GetType() == typeof(LMipCompositingModelSW) && ((LMipCompositingModelSW)renderer.getCompositor()).LocalMaximumFound == true)
						{
							sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 
							continue;
						}

						/////////////////////////////////////////////////////Perform Classification

						sample = renderer.doClassification(sample);

						//perform shading, reconstruct gradient, perform compositing only for voxel with opacity <>0
						if (sample.Opacity > 0)
						{
							//do GradientEstimation 
							if (renderer.need_GradientEstimation() == true)
							{
								try
								{
									// At the first sample of a ray whose entry was moved, if the
									// density is non-zero, the gradient comes from the footprint
									// instead of the volume. Which scale factor is used depends on
									// the estimation mode, and the image plane's RotMatrix is
									// passed along.
									if ((i == 0) && (isEntryPointNew == true) && (sample.Density != 0))
									{
										if ((m_GradientEstimationMode == RenderCalculations.GradientEstimationSW.BY_DIFFERENCES))
										{
                                            sample.Gradient = n_Footprint.modifyGradient(pixelX, pixelY, gradientEstimation.scaleFactorDifferences, m_ImagePlane.RotMatrix);
										}

										if (m_GradientEstimationMode == RenderCalculations.GradientEstimationSW.BY_4DREGRESSION)
										{
                                            sample.Gradient = n_Footprint.modifyGradient(pixelX, pixelY, gradientEstimation.scaleFactorRegression, m_ImagePlane.RotMatrix);
										}	
									}
									else
									{
                                        // Every other sample interpolates its gradient from the
                                        // volume, as in the other passes.
                                        sample.Gradient = gradientInterpolation.interpolateGradient(System.Convert.ToByte(m_GradientInterpolationMode), System.Convert.ToByte(m_GradientEstimationMode), sample, m_DataSet, x, x1, y, y1, z, z1);
									}
								}
								catch (System.Exception e)
								{
									throw new System.Exception(e.Message, e);
								}
								// isEntryPointNew stays set for the whole ray, so on a ray with a
								// moved entry no sample is skipped by the gradient limit.
								if (sample.Gradient.ScaledLength < m_ThresholdGradient && isEntryPointNew == false)
								{
									sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 
									continue;
								}
							}
							// Shading uses this object's renderer, as in the two-level pass.
							sample = renderer.doShading(sample);

							// Plane distance of the shaded sample; belongingDistance is reused for
							// it.
							belongingDistance = m_ImagePlane.calculateDistance(sample.Coords);
							// Samples in front of the maximum-importance location are altered by
							// the importance model before local compositing. Example: with that
							// location at 50, a sample at 30 is modified and one at 60 is not.
							if (belongingDistance < maximumImportanceLocation)
							{
                                sample = m_IDVRCompositingModel.modifyRaySample(sample);
							}
							renderer.doCompositing(sample);
							// Stores a copy of the final colour, opacity and object ID for the
							// global merge.
							ray.insertSample(new IDVR.VolumeRenderer.RenderPrimitives.RaySample(sample.Color, sample.Opacity, sample.ObjectID));
						}//if Voxel is not transparent 

						//make one step along the ray.
						sample = new IDVR.VolumeRenderer.RenderPrimitives.RaySample(IDVR.Tools.Vector3.Addition(sample.Coords, m_ImagePlane.ViewDirection.multSkalar(m_SamplingDistance))); 

					}//for i




                    // The merge below reuses i as its index. The march loop has finished, so its
                    // value is no longer needed.
                    ray_Samples = ray.getRaySamples();

                    if (ray_Samples != null)
                    {
                        for (i = 0; i < ray_Samples.Length; i++)
                        {
                            // Merging stops once the global opacity reaches the limit, using >= as
                            // in the two-level pass.
                            if (m_GlobalRenderer.getOpacity() >= m_ThresholdOpacity)
                            {
                                observationHorizontTest = true;
                                break;
                            }
                            else
                            {
                                m_GlobalRenderer.doCompositing((IDVR.VolumeRenderer.RenderPrimitives.RaySample)(ray_Samples.GetValue(i)));
                            }
                        }
                    }//for
					
					// The background is blended only for rays that did not reach the opacity
					// limit.
					if (observationHorizontTest == false)
					{
                        m_GlobalRenderer.doCompositingBackground(bg);
					}
					observationHorizontTest = false;

					// Pixel bytes are written as in the other passes, so d stays at three bytes
					// per pixel.
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[0] * 255))));
					d++;
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[1] * 255))));
					d++; 
					m_FrameBuffer[d] = System.Convert.ToByte(Math.Round(((m_GlobalRenderer.getIntensity()[2] * 255))));
					d++;

					// Resets the compositors of every object the ray used and then empties the
					// ray, as in the two-level pass.
					usedObjectIDs = ray.getUsedObjectIDs();
					if (usedObjectIDs != null)
					{
						
						for (i = 0; i < usedObjectIDs.Length; i++)
						{
							renderer = m_DataSet.getObjectMember(usedObjectIDs[i]).RenderModel;
							renderer.reset_Compositor();
							if (renderer.getCompositor().GetType() == typeof(LMipCompositingModelSW))
							{
								((LMipCompositingModelSW)renderer.getCompositor()).LocalMaximumFound = false;
							}

						}
						ray.clearRay();
					}

				}//for x


				// Per-row progress and the stop check follow the other passes.
				if (progressBarExists == true)
				{
					progressCounter = progressCounter + progressBarStep;
					if (progressCounter > 1)
					{
                        try
                        {
                            if (m_ProgressWin.isWindowActive() == false)
                            {
                                throw new Exception();
                            }
                            m_ProgressWin.setProgressbarStep(); //Set Progressbar one step
                            progressCounter = progressCounter % 1;
                        }
                        catch (System.Exception)
                        {
                            // Stopping sets the frame buffer to null and leaves the row loop
                            // without filling the bar.
                            progressBarExists = false;
                            m_FrameBuffer = null;
                            break;
                        }
					}//if
				}//if (isProgressWinExisting)
				
			} //for z



			// Fills the bar only if the pass ran to the end.
			if (progressBarExists == true)
			{
				m_ProgressWin.setProgressbarToMaximum();
			}
			leftBottomPoint = null;
			intersectionPoints = null;
			sample = null;
			interpolation = null;
			gradientInterpolation = null;
			progressCounter = 0;
			progressBarStep = 0;
			ray_Samples = null; 
			gradientEstimation = null;
 
        }//do_ImportanceDrivenRayCasting
        #endregion
        
        #region "Properties"
         /// <summary>
        /// Turn two level rendering on or off.
        /// </summary>
        public virtual bool TwoLevelRendering 
        {
            // Write-only. start_Raycasting reads the value to choose the pass.
            set
            {
                m_IsTwoLevel = value;
            }
        }//TwoLevelRendering

        /// <summary>
        /// Turn importance driven rendering on or off.
        /// </summary>
        public virtual bool ImportanceDrivenRendering 
        {
            // Write-only. It takes effect only when TwoLevelRendering is also on.
            set
            {
                m_IsImportance = value;
            }
        }//ImportanceDrivenRendering

        
        /// <summary>
        /// Set sampling distance for raycasting.
        /// </summary>
        public virtual double SampingDistance 
        {
            // Every pass uses this value as the step length and as the divisor of the per-ray
            // sample count, so it needs to be positive.
            set
            {
                m_SamplingDistance = value;
            }
        }//SampingDistance
        /// <summary>
        /// Set Opacity Treshold. No more samples are computed when the T_Threshhold reaches this value. Eraly-ray-termination.
        /// </summary>
        public virtual double OpacityThreshold 
        {
            set
            {
                m_ThresholdOpacity = value;
            }
        }//OpacityThreshold

        /// <summary>
        /// Set gradient treshold value. Setting this treshold value to a value>0.0 forces the compositing to ignore Voxel in regions of the volume that are quasi homogenous.
        /// </summary>
        public virtual double GradientThreshold 
        {
            // Write-only. It is compared with each sample's gradient ScaledLength in every pass.
            set
            {
                m_ThresholdGradient = value;
            }
        }//GradientThreshold

         /// <summary>
        /// Set mode for gradient estimation
        /// </summary>
        public virtual sbyte GradientEstimationMode 
        {
            // Compared with GradientEstimationSW.BY_DIFFERENCES and BY_4DREGRESSION in the
            // importance pass; otherwise passed on as a byte.
            set
            {
                m_GradientEstimationMode = value;
            }
        }//GradientEstimationMode

        /// <summary>
        /// Set mode for density interpolation
        /// </summary>
        public virtual sbyte DensityInterpolationMode 
        {
            // Passed as a byte to interpolate_Density in every pass.
            set
            {
                m_DensityInterpolationMode = value;
            }
        }//DensityInterpolationMode

        /// <summary>
        /// Set mode for gradient interpolation.
        /// </summary>
        public virtual sbyte GradientInterpolationMode 
        {
            // Passed as a byte to interpolateGradient in every pass.
            set
            {
                m_GradientInterpolationMode = value;
            }
        }//GradientInterpolationMode

        /// <summary>
        /// Set mode for VoxelID interpolation.
        /// </summary>
        public virtual sbyte VoxelIDInterpolationMode
        {
            // Used only by the two-level and importance passes, which interpolate object IDs; the
            // normal pass ignores it.
            set
            {
                m_VoxelIDInterpolationMode = value;
            }
        }//VoxelIDInterpolationMode

        
        /// <summary>
        /// Set/Get the ImagePlane.
        /// </summary>
        public virtual IDVR.VolumeRenderer.RenderPrimitives.ImagePlane ImagePlane
        {
            get
            {
                return m_ImagePlane;
            }
            // Replacing the plane does not resize m_FrameBuffer, which keeps the size computed in
            // the constructor.
            set
            {
                m_ImagePlane = value;
            }
        }//ImagePlane

        /// <summary>
        /// Set/Get the Volumedataset.
        /// </summary>
        public virtual IDVR.Volume.DataStructures.VolumeData Data
        {
            get
            {
                return m_DataSet;
            }
            // The new data set's dimensions take effect at the next intersection calculation.
            set
            {
                m_DataSet = value;
            }
        }//Data

        /// <summary>
        /// Returns the internal array itself, not a copy. It is null after a pass that stopped
        /// early, or when the default constructor was used.
        /// </summary>
        public byte[] getFrameBuffer()
        {
            return m_FrameBuffer;
        }//getFrameBuffer

        /// <summary>
        /// Generate the footprint.
        /// </summary>
        public IDVR.VolumeRenderer.RenderPrimitives.Footprint generateFootprint()
        {
            // Prepass for the importance mode. For every pixel whose ray hits the inset box, the
            // exit point and sample count are handed to the footprint; pixels that miss are
            // skipped. Returns null if the progress window becomes inactive.
            decimal progressCounter = default(decimal);
            decimal progressBarStep = default(decimal);

            IDVR.Tools.Vector3[] intersectionPoints = null;


            //Counters
            //Within image
            int z;
            ushort rayCapacity;


            // Pixel counts are found exactly as in the render passes, so the footprint grid
            // matches their pixel loops.
            double ImageWidth = m_ImagePlane.Width / m_ImagePlane.RayDistanceWidth; //Width of Image
            double ImageHeight = m_ImagePlane.Heigth / m_ImagePlane.RayDistanceHeigth; //Height of Image
            
            IDVR.Tools.Vector3 leftBottomPoint = null; //Variable for the startpoint

            //BufferData
            bool progressBarExists;
            IDVR.VolumeRenderer.RenderPrimitives.Footprint footprint = null;
            footprint = null;

            leftBottomPoint = null;
            intersectionPoints = null;
            progressBarExists = true;

            // Without a progress window, the footprint is always built to completion.
            if (m_ProgressWin == null)
            {
                progressBarExists = false;
            }
            else
            {
                progressCounter = 0;
                progressBarStep = (decimal)((float)ImageHeight / (float)(ImageHeight * ImageWidth) * 100);
                if (progressBarStep > 1)
                {
                    m_ProgressWin.setProgressbarStepRange(Convert.ToInt32(Math.Round(Convert.ToDouble(progressBarStep))));
                }
            }

            // The footprint is sized to the rounded image width and height; for example, 255.6 by
            // 200.2 gives 256 by 200. It also receives the plane, the step length and the data
            // set.
            footprint = new IDVR.VolumeRenderer.RenderPrimitives.Footprint(System.Convert.ToInt32(Math.Round(ImageWidth)), System.Convert.ToInt32(Math.Round(ImageHeight)), m_ImagePlane, m_SamplingDistance, m_DataSet);

			// Here z is the row index, matching pixelY in the render passes.
			for (z = 0; z < ImageHeight; z++)
			{
				for (int x = 0; x < ImageWidth; x++)
				{
					leftBottomPoint = IDVR.Tools.Vector3.Addition(m_ImagePlane.getCurrentLeftBottomPoint(), m_ImagePlane.getHorizontalViewVector().multSkalar(x + 0.5));
					leftBottomPoint = IDVR.Tools.Vector3.Addition(leftBottomPoint, m_ImagePlane.getVerticalViewVector().multSkalar(z + 0.5));

					intersectionPoints = calculate_IntersectionPoints(leftBottomPoint);
                    //Check if ray starts outside the volume
					if (intersectionPoints[EXITPOINT] == null || intersectionPoints[ENTRYPOINT] == null)
					{
						// calculate_IntersectionPoints sets both points or neither, so this ||
						// test behaves like the && test in the render passes.
						continue; 
					}

					//Calculate rayCapacity of ray
					rayCapacity = Convert.ToUInt16(Math.Abs(Convert.ToInt32(Math.Floor(IDVR.Tools.Vector3.Subtraction(intersectionPoints[EXITPOINT], intersectionPoints[ENTRYPOINT]).magnitude() / m_SamplingDistance))));
					// The footprint receives the exit point and sample count, not the entry point.
					footprint.createFootprint(x, z, intersectionPoints[EXITPOINT], rayCapacity, 0); 	
				}//for x

				if (progressBarExists == true)
				{
					progressCounter = progressCounter + progressBarStep;
					if (progressCounter > 1)
					{
                        try
                        {
                            if (m_ProgressWin.isWindowActive() == false)
                            {
                                throw new Exception();
                            }
                            m_ProgressWin.setProgressbarStep(); //Set Progressbar one step
                            progressCounter = progressCounter % 1;
                        }
                        catch (System.Exception)
                        {
                            // Stopping returns null, which makes start_Raycasting skip the
                            // importance pass.
                            progressBarExists = false;
                            footprint = null;
                            return footprint;
                        }
					}//if
				}//if (isProgressWinExisting)
				
			} //for z


			if (progressBarExists == true)
			{
				m_ProgressWin.setProgressbarToMaximum();
			}
			leftBottomPoint = null;
			intersectionPoints = null;
			progressCounter = 0;

            return footprint;
        }//generateFootprint

        /// <summary>
        /// Only replaces the canvas reference, which start_Raycasting draws to after rendering.
        /// </summary>
        public void setOpenGLCanvas(IDVR.Interfaces.IOpenGLCanvas n_Canvas)
        {
            m_Canvas = n_Canvas;
        } //setOpenGLCanvas

        /// <summary>
        /// set reference to progresswin.
        /// </summary>
        public void setProgressWin( ProgressWin n_ProgressWin)
        {
            // A null window turns off progress tracking and early stopping in every pass.
            m_ProgressWin = n_ProgressWin;
        }//setProgressWin

        /// <summary>
        /// Set reference to GUIHandler.
        /// </summary>
        public void setGUIHandler(Thread n_GUIHandler)
        {
            // The thread is started, not joined, after the next rendering run.
            m_GUIHandler = n_GUIHandler;
        }//setGUIHandler

        /// <summary>
        /// Hands every object's shader the view of this image plane and the light (the shaders have none of their own).
        /// </summary>
        public void setShaderViewLight(IDVR.VolumeRenderer.RenderPrimitives.Light n_Light)
        {
            // Each object ID key is converted to ushort before lookup, and Convert.ToUInt16 throws
            // if an ID does not fit.
            foreach (object objectID in m_DataSet.getObjectIDs())
            {
                // Each object's shader is reached through its render model.
                IDVR.Interfaces.IShadingModel shader = m_DataSet.getObjectMember(Convert.ToUInt16(objectID)).RenderModel.getShader();

                // Each supported shader type receives only what it uses. Phong gets the view
                // direction, the upper-left plane point and the light; contour gets only the view
                // direction; tone gets only the light's offset direction. Other shader types are
                // left unchanged.
                if (shader is ShadingModels.PhongShadingModelSW)
                    ((ShadingModels.PhongShadingModelSW)shader).setViewLightParameters(m_ImagePlane.ViewDirection, m_ImagePlane.getCurrentLeftUpperPoint(), n_Light);
                else if (shader is ShadingModels.ContourShadingModelSW)
                    ((ShadingModels.ContourShadingModelSW)shader).ViewDirection = m_ImagePlane.ViewDirection;
                else if (shader is ShadingModels.ToneShadingModelSW)
                    ((ShadingModels.ToneShadingModelSW)shader).LightDirection = n_Light.OffsetLightDirection;
            }
        }//setShaderViewLight
        #endregion

        #region "Private Methods"
        #endregion

    }//Class
}//Namespace
