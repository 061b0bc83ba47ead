using System;
using System.Collections;
using IDVR.Tools;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;

namespace IDVR.VolumeRenderer.RenderPrimitives
{
    /// <summary>
    /// Implements the footprint of the volume objects on the image plane.
    /// </summary>
    public class Footprint
    {
        /// <summary>
        /// Contains the footprint <c>2DArray</c>. Oversamples the volume but only saves the footprint.
        /// </summary>
        private ArrayList[,] m_Footprint;

        /// <summary>
        /// The image plane the footprint is projected on.
        /// </summary>
        private ImagePlane m_ImagePlane;

        /// <summary>
        /// The scale factor for the sampling density.
        /// </summary>
        private double m_SamplingDistance;

        /// <summary>
        /// The volumeData.
        /// </summary>
        private VolumeData m_Data;

        /// <summary>
        /// A reference to the used interpolation mode.
        /// </summary>
        private InterpolationSW m_Interpolation;

        /// <summary>
        /// The <c>ObjectID</c> with the highest importance.
        /// </summary>
        private short m_ObjectIDWithMaxImportance;

        /// <summary>
        /// The <c>Width</c> of the image.
        /// </summary>
        private int m_Width;

        /// <summary>
        /// The <c>Height</c> of the image.
        /// </summary>
        private int m_Height;

        /// <summary>
        /// An two dimensional array with calculated distance fields.
        /// </summary>
        private double[,] m_DistanceToObjectWithMaxImportance;

        /// <summary>
        /// The slope of the distance calculations.
        /// </summary>
        private double m_Slope;

        /// <summary>
        /// The scaling value for the gradients.
        /// </summary>
        private double m_GradientScaleFactor;

        /// <summary>
        /// Heighest value of depth.
        /// </summary>
        private double m_HighestDepthValue;


        private void calculateObjectIDWithMaxImportance()
        {
            m_ObjectIDWithMaxImportance = Int16.MinValue;
            short tmpMax = Int16.MinValue;
            for (int i = 0; i < m_Data.ObjectCount; i++)
            {
                if (m_Data.getObjectMember((ushort)i).Importance > tmpMax)
                {
                    m_ObjectIDWithMaxImportance = (short)i;
                    tmpMax = (short)m_Data.getObjectMember((ushort)i).Importance;
                }
            }
        }

        private double calculateHighestDepthValue()
        {
            double retVal = Double.MinValue;
            double tmpValue = Double.MinValue;
            bool found = false;

            for (int j = 0; j < m_Height; j++)
            {
                for (int i = 0; i < m_Width; i++)
                {
                    if (m_Footprint[i, j] == null)
                        continue;

                    found = false; ;

                    for (int k = 0; k < m_Footprint[i, j].Count; k++)
                    {
                        if (((FootprintElement)m_Footprint[i, j][k]).getObjectID() == m_ObjectIDWithMaxImportance)
                        {
                            tmpValue = ((FootprintElement)m_Footprint[i, j][k]).getDistance();
                            found = true;
                        }
                    }

                    if (found)
                        retVal = Math.Max(tmpValue, retVal);
                }
            }

            return retVal;
        }


        /// <summary>
        /// A simple constructor.
        /// </summary>
        /// <param name="n_Width">The <c>Width</c> of the image.</param>
        /// <param name="n_Height">The <c>Height</c> of the image.</param>
        /// <param name="n_ImagePlane">The imageplane of the image.</param>
        /// <param name="n_SamplingDistance">The sampling distance.</param>
        /// <param name="n_Data">The <c>VolumeData</c>.</param>
        public Footprint(int n_Width, int n_Height, ImagePlane n_ImagePlane, double n_SamplingDistance, VolumeData n_Data)
        {
            m_Footprint = new ArrayList[n_Width, n_Height];
            m_Width = n_Width;
            m_Height = n_Height;
            m_ImagePlane = n_ImagePlane;
            m_SamplingDistance = n_SamplingDistance;
            m_Data = n_Data;

            m_Interpolation = new InterpolationSW();

            calculateObjectIDWithMaxImportance();
        }

        /// <summary>
        /// A simple constructor that creates an empty footprint.
        /// </summary>
        public Footprint()
        {
            m_Footprint = null;
        }

        /// <summary>
        /// Creates a footprint.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <param name="n_ExitPoint">The exit point of the object.</param>
        /// <param name="n_NumOfSamples">The number of samples to create the footprint.</param>
        /// <param name="n_InterpolationMode">The interpolation mode to use.</param>
        public void createFootprint(int n_X, int n_Y, Vector3 n_ExitPoint, int n_NumOfSamples, byte n_InterpolationMode)
        {
            RaySample tmpSample = null;
            ushort tmpObjectID;
            short tmpImportance;

            tmpSample = new RaySample(n_ExitPoint);

            // cast the ray back through the volume and save every unique objectID
            for (int i = 0; i < n_NumOfSamples; i++)
            {
                short x0 = Convert.ToInt16(Math.Floor(tmpSample.Coords.X));
                short x1 = Convert.ToInt16(Math.Ceiling(tmpSample.Coords.X));
                short y0 = Convert.ToInt16(Math.Floor(tmpSample.Coords.Y));
                short y1 = Convert.ToInt16(Math.Ceiling(tmpSample.Coords.Y));
                short z0 = Convert.ToInt16(Math.Floor(tmpSample.Coords.Z));
                short z1 = Convert.ToInt16(Math.Ceiling(tmpSample.Coords.Z));

                if (x0 == x1)
                    x1++;
                if (y0 == y1)
                    y1++;
                if (z0 == z1)
                    z1++;
                
                try
                {
                    tmpSample.ObjectID = m_Interpolation.interpolate_ObjectID(n_InterpolationMode, tmpSample, m_Data, x0, x1, y0, y1, z0, z1);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }

                tmpObjectID = tmpSample.ObjectID;
                tmpImportance = (short)(m_Data.getObjectMember(tmpObjectID)).Importance;
                double dist = m_ImagePlane.calculateDistance(tmpSample.Coords);

                if (m_Footprint[n_X, n_Y] == null || m_Footprint[n_X, n_Y].Count == 0)
                {
                    m_Footprint[n_X, n_Y] = new ArrayList(0);
                    m_Footprint[n_X, n_Y].Add(new FootprintElement(tmpObjectID, tmpImportance, dist));
                }
                else
                {
                    bool contains = false;
                    for (int j = 0; j < m_Footprint[n_X, n_Y].Count; j++)
                    {
                        if (((FootprintElement)m_Footprint[n_X, n_Y][j]).getObjectID() == tmpObjectID)
                            contains = true;
                        else
                            continue;
                    }
                    if (!contains)
                        m_Footprint[n_X, n_Y].Add(new FootprintElement(tmpObjectID, tmpImportance, dist));
                }

                tmpSample = new RaySample(Vector3.Addition(tmpSample.Coords, (m_ImagePlane.ViewDirection.getNegativeVector()).multSkalar(m_SamplingDistance)));
            }
        }

        /// <summary>
        /// Gets the footprint.
        /// </summary>
        /// <returns>The footprint</returns>
        public ArrayList[,] getFootprint()
        {
            return m_Footprint;
        }

        /// <summary>
        /// Gets the footprint in a pixel.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <returns>The footprint in the pixel as an <c>ArrayList</c></returns>
        public ArrayList getFootprintArrayList(int n_X, int n_Y)
        {
            return m_Footprint[n_X, n_Y];
        }

        /// <summary>
        /// Gets the object id with the highest importance.
        /// </summary>
        /// <returns>The <c>ObjectID</c></returns>
        public short getObjectIDWithMaxImportance()
        {
            return m_ObjectIDWithMaxImportance;
        }


        /// <summary>
        /// Gets the distance to the object with the highest importance.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <returns>The distance</returns>
        public double getDistanceToObjectWithMaxImportance(int n_X, int n_Y)
        {
            return m_DistanceToObjectWithMaxImportance[n_X, n_Y];
        }

        /// <summary>
        /// Gets the distances to the object with the highest importance.
        /// </summary>
        /// <returns>The distances</returns>
        public double[,] getDistanceToObjectWithMaxImportance()
        {
            return m_DistanceToObjectWithMaxImportance;
        }

        /// <summary>
        /// Copies the slope value.
        /// </summary>
        /// <param name="n_Slope">The slope value.</param>
        public void setSlope(double n_Slope)
        {
            m_Slope = n_Slope;
        }

        /// <summary>
        /// Copies the gradientscalefactor.
        /// </summary>
        /// <param name="n_GradientScaleFactor">The gradientscalefactor.</param>
        public void setGradientScaleFactor(double n_GradientScaleFactor)
        {
            m_GradientScaleFactor = n_GradientScaleFactor;
        }

        /// <summary>
        /// Calculates the distance of a new starting point.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <returns>The distance.</returns>
        public double calculateDistanceOfNewStartingPoint(int n_X, int n_Y)
        {
            double tmpValue;

            // highest depth value - actual depth value * slope
            if (m_DistanceToObjectWithMaxImportance[n_X, n_Y] != Double.MinValue)
                tmpValue = (m_HighestDepthValue - (m_DistanceToObjectWithMaxImportance[n_X, n_Y] * m_Slope));
            else
                tmpValue = Double.MinValue;

            return tmpValue;
        }


        /// <summary>
        /// Calculates the depth of the object with the highest importance.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <returns>The depth.</returns>
        public double calculateDepthOfObjectWithMaxImpAlongFootprintAL(int n_X, int n_Y)
        {
            if (m_Footprint[n_X, n_Y] == null || m_Footprint[n_X, n_Y].Count == 0)
                return Double.MinValue;
            else
            {
                FootprintElement fpe = null;
                short tmpImp = Int16.MinValue;
                double rVal = Double.MinValue;
                for (int i = 0; i < m_Footprint[n_X, n_Y].Count; i++)
                {
                    fpe = ((FootprintElement)m_Footprint[n_X, n_Y][i]);
                    if (fpe.getImportance() > tmpImp)
                    {
                        tmpImp = fpe.getImportance();
                        rVal = fpe.getDistance();
                    }
                }
                return rVal;
            }
        }


        /// <summary>
        /// Calculates an distance fied with the 4SSED Algorithm.
        /// </summary>
        public void calculateDistanceArray()
        {
            double[] tmpDistances = null;
            FootprintElement tmp = null;
            int cntr;

            m_DistanceToObjectWithMaxImportance = new double[m_Width, m_Height];
            m_DistanceToObjectWithMaxImportance.Initialize();

            tmpDistances = new double[m_Width * m_Height];
            tmpDistances.Initialize();

            // init of the array
            for (int j = 0; j < m_Height; j++)
            {
                for (int i = 0; i < m_Width; i++)
                {
                    if (m_Footprint[i, j] == null || m_Footprint[i, j].Count == 0)
                        m_DistanceToObjectWithMaxImportance[i, j] = Double.MaxValue;
                    else
                    {
                        for (int k = 0; k < m_Footprint[i, j].Count; k++)
                        {
                            tmp = (FootprintElement)m_Footprint[i, j][k];
                            if (tmp.getObjectID() == m_ObjectIDWithMaxImportance)
                            {
                                m_DistanceToObjectWithMaxImportance[i, j] = 0;
                                break;
                            }
                            else
                                m_DistanceToObjectWithMaxImportance[i, j] = Double.MaxValue;
                        }
                    }
                }
            }
            double hori = 1.0;
            double diag = Math.Sqrt(2.0);

            for (int k = 1; k < m_Height - 1; k++)
            {
                for (int j = 1; j < m_Width - 1; j++)
                {
                    if (m_DistanceToObjectWithMaxImportance[j, k] != 0)
                    {
                        double tmp0 = Double.MaxValue;
                        double tmp1 = Double.MaxValue;
                        double tmp2 = Double.MaxValue;
                        double tmp3 = Double.MaxValue;
                        double min = Double.MaxValue;

                        if (m_DistanceToObjectWithMaxImportance[j - 1, k - 1] != Double.MaxValue)
                            tmp0 = m_DistanceToObjectWithMaxImportance[j - 1, k - 1] + diag;
                        if (m_DistanceToObjectWithMaxImportance[j, k - 1] != Double.MaxValue)
                            tmp1 = m_DistanceToObjectWithMaxImportance[j, k - 1] + hori;
                        if (m_DistanceToObjectWithMaxImportance[j + 1, k - 1] != Double.MaxValue)
                            tmp2 = m_DistanceToObjectWithMaxImportance[j + 1, k - 1] + diag;
                        if (m_DistanceToObjectWithMaxImportance[j - 1, k] != Double.MaxValue)
                            tmp3 = m_DistanceToObjectWithMaxImportance[j - 1, k] + hori;

                        min = Math.Min(min, tmp0);
                        min = Math.Min(min, tmp1);
                        min = Math.Min(min, tmp2);
                        min = Math.Min(min, tmp3);


                        if (min != Double.MaxValue)
                            m_DistanceToObjectWithMaxImportance[j, k] = min;
                    }
                }
            }

            for (int k = m_Height - 2; k > 0; k--)
            {
                for (int j = m_Width - 2; j > 0; j--)
                {
                    if (m_DistanceToObjectWithMaxImportance[j, k] != 0)
                    {
                        double tmp0 = Double.MaxValue;
                        double tmp1 = Double.MaxValue;
                        double tmp2 = Double.MaxValue;
                        double tmp3 = Double.MaxValue;
                        double min = Double.MaxValue;
                        if (m_DistanceToObjectWithMaxImportance[j + 1, k] != Double.MaxValue)
                            tmp0 = m_DistanceToObjectWithMaxImportance[j + 1, k] + hori;
                        if (m_DistanceToObjectWithMaxImportance[j - 1, k + 1] != Double.MaxValue)
                            tmp1 = m_DistanceToObjectWithMaxImportance[j - 1, k + 1] + diag;
                        if (m_DistanceToObjectWithMaxImportance[j, k + 1] != Double.MaxValue)
                            tmp2 = m_DistanceToObjectWithMaxImportance[j, k + 1] + hori;
                        if (m_DistanceToObjectWithMaxImportance[j + 1, k + 1] != Double.MaxValue)
                            tmp3 = m_DistanceToObjectWithMaxImportance[j + 1, k + 1] + diag;

                        min = Math.Min(min, tmp0);
                        min = Math.Min(min, tmp1);
                        min = Math.Min(min, tmp2);
                        min = Math.Min(min, tmp3);
                        min = Math.Min(min, m_DistanceToObjectWithMaxImportance[j, k]);

                        if (min != Double.MaxValue)
                            m_DistanceToObjectWithMaxImportance[j, k] = min;
                    }
                }
            }
            cntr = 0;
            for (int j = 0; j < m_Height; j++)
            {
                for (int i = 0; i < m_Width; i++)
                {
                    if (m_DistanceToObjectWithMaxImportance[i, j] == 0 || m_DistanceToObjectWithMaxImportance[i, j] == Double.MaxValue)
                        m_DistanceToObjectWithMaxImportance[i, j] = Double.MinValue;
                }
            }
            m_HighestDepthValue = calculateHighestDepthValue();
        }

        /// <summary>
        /// Modifies a gradient by finding the nearest pixel of the most important object in a growing environment based on the heightfield.
        /// </summary>
        /// <param name="n_X">The x coordinate of the image.</param>
        /// <param name="n_Y">The y coordinate of the image.</param>
        /// <param name="n_ScaleFactor">The maximum value the new gradient can differ from the original in its length.</param>
        /// <param name="n_RotMatrix">The rotationsmatrix with which the air vectors get rotated.</param>
        /// <returns>The modified gradient.</returns>
        public Gradient modifyGradient(int n_X, int n_Y, double n_ScaleFactor, Matrix4 n_RotMatrix)
        {
            Gradient retVal = null;

            // distance for every check
            int dist = 1;

            // amount of checks to perform
            int numberOfChecks = 2;

            // the minimum distance found
            double minDistance = Double.MaxValue;

            // flag for stopping the search if a gradient has been found
            bool done = false;
            Vector3 tempGradient;
            while (!done)
            {
                // first check : on top of pixel : read values to the left and to the right
                for (int i = 0; i < numberOfChecks; i++)
                {
                    // check if the indices are valid
                    int tmpX = n_X - dist + i;
                    int tmpY = n_Y - dist;

                    if ((tmpX < 0) || (tmpY < 0) || (tmpX >= m_Width) || (tmpY >= m_Height))
                        continue;

                    // check if footprint pointer is empty
                    if (m_Footprint[tmpX, tmpY] == null)
                        continue;

                    // go through all elements in the ArrayList
                    for (int j = 0; j < m_Footprint[tmpX, tmpY].Count; j++)
                    {

                        // if object ids are matching, add the gradient
                        if (((FootprintElement)m_Footprint[tmpX, tmpY][j]).getObjectID() == m_ObjectIDWithMaxImportance)
                        {
                            // test : get distance between points
                            Vector2 tmpV0 = new Vector2(n_X, n_Y);
                            Vector2 tmpV1 = new Vector2(tmpX, tmpY);
                            Vector2 dV = Vector2.Subtraction(tmpV0, tmpV1);
                            double tmpDist = dV.magnitude();

                            if (tmpDist <= minDistance)
                            {
                                minDistance = tmpDist;
                                tempGradient = new Vector3(dV.X, dV.Y, 1 / m_Slope);
                                retVal = new Gradient(Vector3.CreateNormalizedVector(tempGradient));
                                done = true;
                            }
                        }
                    }
                }

                // second check : on top of the right column
                for (int i = 0; i < numberOfChecks; i++)
                {
                    int tmpX = n_X + dist;
                    int tmpY = n_Y - dist + i;

                    if ((tmpX < 0) || (tmpY < 0) || (tmpX >= m_Width) || (tmpY >= m_Height))
                        continue;

                    // check if footprint pointer is empty
                    if (m_Footprint[tmpX, tmpY] == null)
                        continue;

                    // go through all elements in the ArrayList
                    for (int j = 0; j < m_Footprint[tmpX, tmpY].Count; j++)
                    {

                        // if object ids are matching, add the gradient
                        if (((FootprintElement)m_Footprint[tmpX, tmpY][j]).getObjectID() == m_ObjectIDWithMaxImportance)
                        {
                            // test : get distance between points
                            Vector2 tmpV0 = new Vector2(n_X, n_Y);
                            Vector2 tmpV1 = new Vector2(tmpX, tmpY);
                            Vector2 dV = Vector2.Subtraction(tmpV0, tmpV1);
                            double tmpDist = dV.magnitude();

                            if (tmpDist <= minDistance)
                            {
                                minDistance = tmpDist;
                                tempGradient = new Vector3(dV.X, dV.Y, 1 / m_Slope);
                                retVal = new Gradient(Vector3.CreateNormalizedVector(tempGradient));
                                done = true;
                            }
                        }

                    }
                }

                // third check : on top of the bottom row
                for (int i = 0; i < numberOfChecks; i++)
                {
                    int tmpX = n_X + dist - i;
                    int tmpY = n_Y + dist;

                    if ((tmpX < 0) || (tmpY < 0) || (tmpX >= m_Width) || (tmpY >= m_Height))
                        continue;

                    // check if footprint pointer is empty
                    if (m_Footprint[tmpX, tmpY] == null)
                        continue;

                    // go through all elements in the ArrayList
                    for (int j = 0; j < m_Footprint[tmpX, tmpY].Count; j++)
                    {

                        // if object ids are matching, add the gradient
                        if (((FootprintElement)m_Footprint[tmpX, tmpY][j]).getObjectID() == m_ObjectIDWithMaxImportance)
                        {
                            // test : get distance between points
                            Vector2 tmpV0 = new Vector2(n_X, n_Y);
                            Vector2 tmpV1 = new Vector2(tmpX, tmpY);
                            Vector2 dV = Vector2.Subtraction(tmpV0, tmpV1);
                            double tmpDist = dV.magnitude();

                            if (tmpDist <= minDistance)
                            {
                                minDistance = tmpDist;
                                tempGradient = new Vector3(dV.X, dV.Y, 1 / m_Slope);
                                retVal = new Gradient(Vector3.CreateNormalizedVector(tempGradient));
                                done = true;
                            }
                        }

                    }
                }

                // fourth check : on top of the left column
                for (int i = 0; i < numberOfChecks; i++)
                {
                    int tmpX = n_X - dist;
                    int tmpY = n_Y + dist - i;

                    if ((tmpX < 0) || (tmpY < 0) || (tmpX >= m_Width) || (tmpY >= m_Height))
                        continue;

                    // check if footprint pointer is empty
                    if (m_Footprint[tmpX, tmpY] == null)
                        continue;

                    // go through all elements in the ArrayList
                    for (int j = 0; j < m_Footprint[tmpX, tmpY].Count; j++)
                    {

                        // if object ids are matching, add the gradient
                        if (((FootprintElement)m_Footprint[tmpX, tmpY][j]).getObjectID() == m_ObjectIDWithMaxImportance)
                        {
                            // test : get distance between points
                            Vector2 tmpV0 = new Vector2(n_X, n_Y);
                            Vector2 tmpV1 = new Vector2(tmpX, tmpY);
                            Vector2 dV = Vector2.Subtraction(tmpV0, tmpV1);
                            double tmpDist = dV.magnitude();

                            if (tmpDist <= minDistance)
                            {
                                minDistance = tmpDist;
                                tempGradient = new Vector3(dV.X, dV.Y, 1 / m_Slope);
                                retVal = new Gradient(Vector3.CreateNormalizedVector(tempGradient));
                                done = true;
                            }
                        }
                    }
                }
                dist++;
                numberOfChecks += 2;
            }

            // check if calculated gradient is within the scalefactor, else scale it down
            if (retVal.GradientVector.multSkalar(m_GradientScaleFactor).magnitude() <= n_ScaleFactor)
            {
                Vector3 tmp = new Vector3(retVal.GradientVector.X, retVal.GradientVector.Y, retVal.GradientVector.Z);
                tmp = tmp.multSkalar(m_GradientScaleFactor);
                retVal = new Gradient(tmp);
            }

            // set the scalefactor for later enlargement
            retVal.ScaleFactor = n_ScaleFactor;
            retVal.scale_Length();

            retVal.GradientVector = Vector4.GetVector3(n_RotMatrix.multiply_WithPoint(new Vector4(retVal.GradientVector, 1)));

            return retVal;
        }
    }
}
