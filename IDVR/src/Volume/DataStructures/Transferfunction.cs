using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IDVR.Volume.DataStructures
{
    /// <summary> Transferfunction everytime with a related filterstatemachine and a colorfunction </summary>
    public class Transferfunction
    {
        private float[] m_OpacityFunction;	// Opacity-Values for all possible gray-values
        private float[,] m_ColorFunction;	/* Color-Values for all possible gray-values 
						   arrayposition(0,d) = R(Density d) 
						   arrayposition(1,d) = G(Density d) 
						   arrayposition(2,d) = B(Density d) */
        private int m_FunctionLength;		// number of grayvalues according to the selected datasource
        private Hashtable m_ColorSamples;	// samplepoints for color-interpolation
        private Hashtable m_OpacitySamples;	// samplepoints for opacity-interpolation
		
        private float m_InterpolationFactor;	// determines behavior of color hill interpolation
        private Color m_BackColor;		// transfer function color hills and planes will be interpolated from or to this color running from gray values 255-0

        /// <summary> Contructor sets all Attributes given by parameters </summary>
        /// <param name="n_OpacityFunction"> Reference to array of opacityfunction </param> 
        /// <param name="n_ColorFunction"> Reference to array of colorfunction </param>
        /// <param name="n_DensityScope"> Reference to numbers of density values </param>
        /// <param name="n_ColorSamples"> Reference to hashtable of samplepoints for colorfunction</param>
        /// <param name="n_OpacitySamples"> Reference to hashtable of samplepoints for opacityfunction</param>
        public Transferfunction(float[] n_OpacityFunction, float[,] n_ColorFunction, ushort n_DensityScope,
                                Hashtable n_ColorSamples, Hashtable n_OpacitySamples)
        {
            m_OpacityFunction = n_OpacityFunction;
            m_ColorFunction = n_ColorFunction;
            m_FunctionLength = n_DensityScope;
            m_ColorSamples = n_ColorSamples;
            m_OpacitySamples = n_OpacitySamples;
            m_InterpolationFactor = 0.5f;
            m_BackColor = DataLoader.Default_DvrColor;
        }

        /// <summary> Constructor to initialize a Transferfucntion with DensityScope-Values </summary>
        /// <param name="numOfDensityValues"> number of values according to the selected data-source </param>
        public Transferfunction(int numOfDensityValues)
        {
            m_FunctionLength = numOfDensityValues;
            m_OpacityFunction = new float[m_FunctionLength];
            m_OpacityFunction.Initialize();
            m_ColorFunction = new float[3, m_FunctionLength];
            m_ColorFunction.Initialize();
            m_ColorSamples = new Hashtable();
            m_OpacitySamples = new Hashtable();
            m_InterpolationFactor = 0.5f;
            m_BackColor = DataLoader.Default_DvrColor;
        }

        /// <summary> This Constructor sets all Attribute to null / 0-Values </summary>
        public Transferfunction()
        {
            m_OpacityFunction = null;
            m_ColorFunction = null;
            m_ColorSamples = null;
            m_OpacitySamples = null;
            m_FunctionLength = 0;
            m_InterpolationFactor = 0.5f;
            m_BackColor = DataLoader.Default_DvrColor;
        }

        /// <summary> Method sets a new Value of opacity for a given density </summary>
        /// <param name="n_Density"> Density of new Value </param>
        /// <param name="n_Opacity"> New Opacity-Value </param>
        public void addNewOpacityValue(int n_Density, float n_Opacity)
        {
            m_OpacityFunction[n_Density] = n_Opacity;
        }

        /// <summary> Method sets a new Value of color for a given density </summary>
        /// <param name="n_Density"> Density of new Value </param>
        /// <param name="n_Color"> Float-Array of colorvalues, size = 4(RGB;Alpha) </param>
        public void addNewColorValue(int n_Density, float[] n_Color)
        {
            m_ColorFunction[0, n_Density] = n_Color[0];
            m_ColorFunction[1, n_Density] = n_Color[1];
            m_ColorFunction[2, n_Density] = n_Color[2];
        }

        /// <summary> Method gives opacity of a density </summary>
        /// <param name="n_Density"> Density wich opacity you are interested in </param>
        /// <returns> opacity of the density given by the parameter </returns>
        public float getOpacity(int n_Density)
        {
            float fOpacity = m_OpacityFunction[n_Density];
            return fOpacity;
        }

        /// <summary> Method gives color of a density </summary>
        /// <param name="n_Density"> Density wich color you are interested in  </param>
        /// <returns> Float-Array = color of the density given by the parameter </returns>
        public float[] getColor(int n_Density)
        {
            float[] fColor = null;
            fColor = new float[3];
            fColor.Initialize();
            fColor[0] = m_ColorFunction[0, n_Density];
            fColor[1] = m_ColorFunction[1, n_Density];
            fColor[2] = m_ColorFunction[2, n_Density];
            return fColor;
        }

        /// <summary> Method calculte the OpacityFrequency </summary>
        /// <param name="n_DensityScope"> according to the selected datasource</param>
        public void calculateOpacityFrequency(ushort n_DensityScope)
        {
            float[] key = null;

            m_OpacityFunction = new float[n_DensityScope];
            m_OpacityFunction.Initialize();

            key = new float[m_OpacitySamples.Count];
            key.Initialize();

            IDictionaryEnumerator myEnumerator = m_OpacitySamples.GetEnumerator();
            int i = 0;
            while (myEnumerator.MoveNext())
            {
                key[i] = Convert.ToSingle(myEnumerator.Key, System.Globalization.NumberFormatInfo.InvariantInfo);

                i++;
            }

            //Kontrollstellen der Reihe nach abgegrasen
            Array.Sort(key);

            //Dichtebereich abgegrast
            for (int j = 0; j < key.Length - 1; j++)
            {
                int d1 = Convert.ToInt32(Math.Round((key[j] * (n_DensityScope - 1))));
                int d2 = Convert.ToInt32(Math.Round((key[j + 1] * (n_DensityScope - 1))));

                float op1 = Convert.ToSingle(this.m_OpacitySamples[key[j]], System.Globalization.NumberFormatInfo.InvariantInfo);
                float op2 = Convert.ToSingle(this.m_OpacitySamples[key[j + 1]], System.Globalization.NumberFormatInfo.InvariantInfo);

                float div;

                if ((d2 - d1) != 0)
                {
                    //diff 
                    div = (op2 - op1) / ((float)d2 - d1);
                }
                else
                {
                    div = 0;
                }

                //Berechnung der zusätzlichen Stellen zwischen den Kontrollstellen
                for (int k = 0; k < ((d2 - d1) + 1); k++)
                {
                    this.m_OpacityFunction[k + d1] = op1 + (k * div);
                }
            }
        }

        /// <summary> Method calculte the ColorFrequency </summary>
        /// <param name="n_DensityScope"> according to the selected datasource </param>
        public void calculateColorFrequency(ushort n_DensityScope)
        {
            int i, d;
            float[] key = null;

            this.m_ColorFunction = new float[3, n_DensityScope];
            this.m_ColorFunction.Initialize();

            if (this.m_ColorSamples.Count != 0)
            {
                key = new float[m_ColorSamples.Count];
                key.Initialize();
            }
            else
            {
                //No color samples to work with, solid background color transferfunction is set
                for (d = 0; d < n_DensityScope; d++)
                {
                    this.m_ColorFunction[0, d] = ((float)m_BackColor.R / 255.0f);
                    this.m_ColorFunction[1, d] = ((float)m_BackColor.G / 255.0f);
                    this.m_ColorFunction[2, d] = ((float)m_BackColor.B / 255.0f);
                }
                return;
            }

            #region SORT

            IDictionaryEnumerator myEnumerator = this.m_ColorSamples.GetEnumerator();
            int j = 0;
            while (myEnumerator.MoveNext())
            {
                key[j] = Convert.ToSingle(myEnumerator.Key, System.Globalization.NumberFormatInfo.InvariantInfo);
                j++;
            }

            //Sortierung der Kontrollstellen
            Array.Sort(key);

            //ersten Kontrollwert nehmen und dann (kontrollwert)-1
            // color sample = density-Interpolation-Value(1/4096 steps, 0-1)
            #endregion

            for (i = 0; i <= key.Length;i++)
            {
                // erste Kontrollstelle
                if (i == 0)
                {
                    int t1 = Convert.ToInt32(Math.Round((key[i] * (n_DensityScope - 1))));
					
                    Color c1 = Color.FromArgb(Convert.ToInt32(this.m_ColorSamples[key[i]], System.Globalization.NumberFormatInfo.InvariantInfo));
                    Color c0 = this.m_BackColor;
					
                    interpolate_ColorScope(0, t1, c0, c1);
                }
                else
                {
                    //Dichte/Abständer zwischen Kontrollpunkten i und i-1
                    int t0 = Convert.ToInt32(Math.Round((key[i - 1] * (n_DensityScope - 1))));

                    //letzte Kontrollstelle
                    if (i == key.Length)
                    {
                        Color c1 = this.m_BackColor;
						
                        // color value of the last control point key[i-1]
                        Color c0 = Color.FromArgb(Convert.ToInt32(this.m_ColorSamples[key[i - 1]], System.Globalization.NumberFormatInfo.InvariantInfo));
                        interpolate_ColorScope(t0, n_DensityScope, c0, c1);
                    }
                    else //alle anderen Kontrollstellen
                    {
                        if (i > 0)
                        {
                            int t1 = Convert.ToInt32(Math.Round((key[i] * (n_DensityScope - 1))));
							
                            Color c1 = Color.FromArgb(Convert.ToInt32(this.m_ColorSamples[key[i]], System.Globalization.NumberFormatInfo.InvariantInfo));
                            Color c0 = Color.FromArgb(Convert.ToInt32(this.m_ColorSamples[key[i - 1]], System.Globalization.NumberFormatInfo.InvariantInfo));
                            interpolate_ColorScope(t0, t1, c0, c1);
                        }
                    }
                }
            }//end for
        }

        #region Properties

        /// <summary> Set-Method and Get-Method for the Property OpacityFreqency </summary>
        public float[] OpacityFrequency
        {
            set { m_OpacityFunction = value; }
            get { return m_OpacityFunction; }
        }

        /// <summary>  Set-Method and Get-Method for the Property ColorFreqency </summary>
        public float[,] ColorFrequency
        {
            set { m_ColorFunction = value; }
            get { return m_ColorFunction; }
        }

        /// <summary>  Set-Method and Get-Method for the Property FunctionLength </summary>
        public int FunctionLength
        {
            set { m_FunctionLength = value; }
            get { return m_FunctionLength; }
        }

        /// <summary> Set-Method and Get-Method for the Property ColorSamples </summary>
        public Hashtable ColorSamples
        {
            set { m_ColorSamples = value; }
            get { return m_ColorSamples; }
        }

        /// <summary> Set-Method and Get-Method for the Property OpacitySamples </summary>
        public Hashtable OpacitySamples
        {
            set { m_OpacitySamples = value; }
            get { return m_OpacitySamples; }
        }

        /// <summary> Set-Method and Get-Method for the Property InterpolationFactor </summary>
        public float InterpolationFactor
        {
            set { m_InterpolationFactor = value; }
            get { return m_InterpolationFactor; }
        }

        /// <summary> Set-Method and Get-Method for the Property BackColor </summary>
        public Color BackColor
        {
            set { m_BackColor = value; }
            get { return m_BackColor; }
        }

        #endregion

        #region TransferForPlotPanel

        /// <summary> Method converts Samplepoint(key i.e. density) and  Interpolation-Values(value i.e. opacity) for drawing in a plotpanel with actual size </summary>
        /// <param name="n_OpacitySamples"> Hashtable of Density -> Opacity</param>
        /// <param name="panelWidth"> width of paintpanel to drawn in according to the selected data-source </param>
        /// <param name="panelHeight"> height of paintpanel to drawn in according to the selected data-source </param>
        /// <returns> Hashtable with up/to now drawable coordinates, x(1 - 4096) y(1 - paintPanel.Height) </returns>
        public static Hashtable convertOpacitySamplesToDrawMode(Hashtable n_OpacitySamples, int panelWidth, int panelHeight)
        {
            IDictionaryEnumerator myEnumerator = null;
            Hashtable l_Hash = null;
            int key, value;

            l_Hash = new Hashtable();

            myEnumerator = n_OpacitySamples.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                key = Convert.ToInt32(Math.Round(((double)Convert.ToSingle(myEnumerator.Key) * ((double)panelWidth))));
                value = Convert.ToInt32(Math.Round(((double)Convert.ToSingle(myEnumerator.Value) * ((double)panelHeight))));
                value = panelHeight - value;

                l_Hash[key] = value;
            }
            return (l_Hash);
        }

        /// <summary> Method converts PaintValues into normalized IntepolationValues for saving </summary>
        /// <param name="n_OpacitySamples"> Hashtable of Density -> Opacity</param>
        /// <param name="panelWidth"> width of paintpanel to drawn in according to the selected data-source </param>
        /// <param name="panelHeight"> height of paintpanel to drawn in according to the selected data-source </param>
        /// <returns> Hashtable with normalized x(0 - 1) y(0 - 1) coordinates (1=upper left paintpanel-corner, 0=lower left paintpanel-corner) </returns>
        public static Hashtable convertOpacitySamplesToSaveMode(Hashtable n_OpacitySamples, int panelWidth, int panelHeight)
        {
            IDictionaryEnumerator myEnumerator = null;
            Hashtable l_Hash = null;
            float key, value;

            l_Hash = new Hashtable();

            myEnumerator = n_OpacitySamples.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                key = Convert.ToSingle(myEnumerator.Key, System.Globalization.NumberFormatInfo.InvariantInfo) / ((float)panelWidth);
                value = Convert.ToSingle(myEnumerator.Value, System.Globalization.NumberFormatInfo.InvariantInfo) / ((float)panelHeight);
                value = 1 - value;

                l_Hash[key] = value;
            }
            return (l_Hash);
        }

        /// <summary> Method converts density for drawing purposes and color samples in the Hashtable have to be already normalized </summary>
        /// <param name="n_ColorSamples"> Hashtable of Density -> RGB</param>
        /// <param name="panelWidth"> width of paintpanel to drawn in according to the selected data-source </param>
        /// <returns> Hashtable with x(1 - "7ffh") normalized Interpolation-Values(key i.e. density), y normalized Color Points </returns>
        public static Hashtable convertColorSamplesToDrawMode(Hashtable n_ColorSamples, int panelWidth)
        {
            IDictionaryEnumerator myEnumerator = null;
            Hashtable l_Hash = null;
            int key;

            l_Hash = new Hashtable();

            myEnumerator = n_ColorSamples.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                key = Convert.ToInt32(Math.Round((Convert.ToSingle(myEnumerator.Key) * ((float)panelWidth))));
                l_Hash[key] = myEnumerator.Value;
            }
            return (l_Hash);
        }

        /// <summary> Method converts density for saving purposes and color samples in the Hashtable have to be already normalized </summary>
        /// <param name="n_ColorSamples"> Hashtable of Density -> RGB</param>
        /// <param name="panelWidth"> width of paintpanel to drawn in according to the selected data-source </param>
        /// <returns> Hashtable with x(normalized Interpolation-Values(key i.e. density)), y normalized Color Points </returns>
        public static Hashtable convertColorSamplesToSaveMode(Hashtable n_ColorSamples, int panelWidth)
        {
            IDictionaryEnumerator myEnumerator = null;
            Hashtable l_Hash = null;
            float key;

            l_Hash = new Hashtable();

            myEnumerator = n_ColorSamples.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                key = Convert.ToSingle(myEnumerator.Key) / ((float)panelWidth);
                l_Hash[key] = myEnumerator.Value;
            }
            return (l_Hash);
        }

        #endregion

        #region UP / DOWNSAMPLE

        /// <summary> Method calculates every n-th RGB Parameter of the float array, down sampling </summary>
        /// <param name="sampleFactor"> every n-th Parameter is taken </param> 
        /// <param name="colorValues"> float array of arrays mit R-G-B startvalues </param>
        /// <returns> downsampled float array of arrays mit R-G-B endvalues </returns>
        public static float[,] getDownSampledColors(int sampleFactor, float[,] colorValues)
        {
            int i, j;
            float[,] c = null;

            if (sampleFactor == 24)
            {
                colorValues = getDownSampledColors(8, colorValues);
                sampleFactor = 3;
            }

            c = new float[3, colorValues.Length / 3 / sampleFactor];
            c.Initialize();

            i = 0;
            j = 0;
            while (i < colorValues.Length)
            {
                try
                {
                    c[0, j] = colorValues[0, i];
                    c[1, j] = colorValues[1, i];
                    c[2, j] = colorValues[2, i];
                }
                catch (IndexOutOfRangeException)
                {
                    break;
                }

                i += sampleFactor;
                j++;
            }

            return c;
        }

        /// <summary> Method calculates every n-th opacity Parameter of the float array, down sampling </summary>
        /// <param name="sampleFactor"> every n-th Parameter is taken</param>
        /// <param name="opacityValues"> float array layout initially for opacity values </param>
        /// <returns> downsampled float array layout for opacity values </returns>
        public static float[] getDownSampledOpacity(int sampleFactor, float[] opacityValues)
        {
            int i, j;
            float[] c = null;

            if (sampleFactor == 24)
            {
                opacityValues = getDownSampledOpacity(8, opacityValues);
                sampleFactor = 3;
            }

            c = new float[opacityValues.Length / sampleFactor];
            c.Initialize();

            i = 0;
            j = 0;
            while (i < opacityValues.Length)
            {

                try
                {
                    c[j] = opacityValues[i];
                }
                catch (IndexOutOfRangeException)
                {
                    break;
                }

                i += sampleFactor;
                j++;
            }
            return c;
        }

        /// <summary> Method calculates a complete RGB color array by a given downsample array, upsampling </summary>
        /// <param name="n_DensityScope"> max. number of colorvalues = 4096 (or 256 for 8-bit datasatz) </param>
        /// <param name="sampleFactor"> stepwidth to calculate between every given RGB-Value, e.g. 16 </param>
        /// <param name="colorValues"> float array layout, format [Array[R][G][B]], gl ren double[4096][3] </param>
        /// <returns> float array layout with 4096 (or 256, according datasource) RGB entries </returns>
        public static float[,] getUpSampledColors(ushort n_DensityScope, int sampleFactor, float[,] colorValues)
        {
            int i;
            float[,] c = null;
            int j, k, l;
            float cr, cg, cb;
            float steps;

            c = new float[3, n_DensityScope];
            c.Initialize();

            cb = 0;
            for (i = 0; i < colorValues.Length / 3; i++)
            {
                try
                {
                    cr = colorValues[0, i + 1] - colorValues[0, i];
                    cg = colorValues[1, i + 1] - colorValues[1, i];
                    cb = colorValues[2, i + 1] - colorValues[2, i];
                    steps = ((i + 1) * sampleFactor) - (i * sampleFactor);
                }
                catch (IndexOutOfRangeException)
                {
                    cb = steps = cg = cr = 0;
                }

                if (steps == 0)
                {
                    for (j = 0; j < sampleFactor; j++)
                    {
                        c[0, i * sampleFactor + j] = colorValues[0, i];
                        c[1, i * sampleFactor + j] = colorValues[1, i];
                        c[2, i * sampleFactor + j] = colorValues[2, i];
                    }
                }
                else
                {
                    if (cr == 0)
                    {
                        for (k = 0; k < sampleFactor; k++)
                        {
                            c[0, i * sampleFactor + k] = colorValues[0, i];
                        }
                    }
                    else
                    {
                        float cr_step = cr / steps;
                        for (j = 0; j < sampleFactor; j++)
                        {
                            c[0, i * sampleFactor + j] = colorValues[0, i] + cr_step * j;
                        }
                    }

                    if (cg == 0)
                    {
                        for (l = 0; l < sampleFactor; l++)
                        {
                            c[1, i * sampleFactor + l] = colorValues[1, i];
                        }
                    }
                    else
                    {
                        float cg_step = cg / steps;
                        for (j = 0; j < sampleFactor; j++)
                        {
                            c[1, i * sampleFactor + j] = colorValues[1, i] + cg_step * j;
                        }
                    }

                    if (cb == 0)
                    {
                        for (int kk = 0; kk < sampleFactor; kk++)
                        {
                            c[2, i * sampleFactor + kk] = colorValues[2, i];
                        }
                    }
                    else
                    {
                        float cb_step = cb / steps;
                        for (j = 0; j < sampleFactor; j++)
                        {
                            c[2, i * sampleFactor + j] = colorValues[2, i] + cb_step * j;
                        }
                    }
                }
            }// end outer for
            return (c);
        }

        /// <summary> Method calculates a complete opacity array by a given downsample array, upsampling  </summary>
        /// <param name="n_DensityScope"> max. number of colorvalues = 4096 (or 256 for 8-bit datasatz) </param>
        /// <param name="sampleFactor"> stepwidth to calculate between every given opacity-Value, e.g. 16 </param>
        /// <param name="opacityValues"> float array layout initially for opacity values </param>
        /// <returns> extended float array layout with N=4096 (or 256, according datasource, dense) opacity entries </returns>
        public static float[] getUpSampledOpacity(ushort n_DensityScope, int sampleFactor, float[] opacityValues)
        {
            int i, j, k;
            float a;
            float[] c = null;
            float ct;

            c = new float[n_DensityScope];
            c.Initialize();

            a = 0;
            for (i = 0; i < opacityValues.Length; i++)
            {
                try
                {
                    a = opacityValues[i + 1] - opacityValues[i];
                    ct = ((i + 1) * sampleFactor) - (i * sampleFactor);
                }
                catch (IndexOutOfRangeException)
                {
                    a = 0;
                    ct = a;
                }

                if ((ct == 0) || (a == 0))
                {
                    for (j = 0; j < sampleFactor; j++)
                    {
                        c[i * sampleFactor + j] = opacityValues[i];
                    }
                }
                else
                {
                    float step = a / ct;
                    for (k = 0; k < sampleFactor; k++)
                    {
                        c[i * sampleFactor + k] = opacityValues[i] + step * k;
                    }
                }
            }
            return (c);
        }

        #endregion

        /// <summary> Method creates a standard Transferfunction </summary>
        /// <param name="n_DensityScope"> according to the selected datasource</param>
        /// <returns> Transferfunction contains arrays (OpacityFrequency, ColorFrequency) , HashTables (OpacitySamples, ColorSamples), Scope: DensityScope </returns>
        public static Transferfunction CreateGeneralTransfer(ushort n_DensityScope)
        {
            float[] opacityFreqency = null;
            Hashtable opacitySamples = null;
            float[,] colorFrequency = null;
            Transferfunction general = null;

            opacityFreqency = new float[n_DensityScope];
            opacityFreqency.Initialize();

            colorFrequency = new float[3, n_DensityScope];
            colorFrequency.Initialize();

            opacitySamples = new Hashtable();
            float opVal = 0;
            float oPkey = 0;
            opacitySamples.Add(oPkey, opVal);
            opVal = 1;
            oPkey = 1;
            opacitySamples.Add(oPkey, opVal);

            general = new Transferfunction(opacityFreqency, colorFrequency, n_DensityScope, new Hashtable(), opacitySamples);
            general.calculateOpacityFrequency(n_DensityScope);
            general.calculateColorFrequency(n_DensityScope);

            return (general);
        }

        /// <summary> Method interpolates in the whole scope of HU-Value (either 4096 0r 256) between two colors, e.g. for solid gray layers </summary>
        /// <param name="x1"> Start point (HU-Value) </param>
        /// <param name="x2"> End point (HU-Value) </param>
        /// <param name="c1"> color at start point </param>
        /// <param name="c2"> color at end point </param>
        private void interpolate_ColorScope(int x1, int x2, Color c1, Color c2)
        {
            int i, j, k;
            float p, p_diff;
            if (this.m_InterpolationFactor == 0.5f)
            {
                for (k = x1; k < x2; k++)
                {
                    p_diff = (((float)(k - x1) / (float)(x2 - x1)));
                    this.m_ColorFunction[0, k] = (((1 - p_diff) * c1.R + c2.R * p_diff) / 255);
                    this.m_ColorFunction[1, k] = (((1 - p_diff) * c1.G + c2.G * p_diff) / 255);
                    this.m_ColorFunction[2, k] = (((1 - p_diff) * c1.B + c2.B * p_diff) / 255);
                }
            }
            else
            {
                if (this.m_InterpolationFactor < 0.5)
                {
                    float fact = this.m_InterpolationFactor * 2;
                    int diff = Math.Abs(x2 - x1);

                    for (j = x1; j < x2; j++)
                    {
                        p = (j - x1) / (x1 + diff * (fact) - x1);

                        if (j < (x1 + diff * fact))
                        {
                            this.m_ColorFunction[0, j] = (((1 - p) * c1.R + c2.R * p) / 255);
                            this.m_ColorFunction[1, j] = (((1 - p) * c1.G + c2.G * p) / 255);
                            this.m_ColorFunction[2, j] = (((1 - p) * c1.B + c2.B * p) / 255);
                        }
                        else
                        {
                            this.m_ColorFunction[0, j] = (c2.R / 255f);
                            this.m_ColorFunction[1, j] = (c2.G / 255f);
                            this.m_ColorFunction[2, j] = (c2.B / 255f);
                        }
                    }
                }
                else
                {
                    if (this.m_InterpolationFactor > 0.5)
                    {
                        float fact = (this.m_InterpolationFactor - (float)0.5) * 2;
                        int diff = Math.Abs(x2 - x1 - 1);
                        for (i = x1; i < x2; i++)
                        {
                            p = (i - (x1 + diff * fact)) / (x2 - (x1 + diff * fact));
                            if (i < (x1 + diff * fact))
                            {
                                this.m_ColorFunction[0, i] = (c1.R / 255f);
                                this.m_ColorFunction[1, i] = (c1.G / 255f);
                                this.m_ColorFunction[2, i] = (c1.B / 255f);
                            }
                            else
                            {
                                this.m_ColorFunction[0, i] = (((1 - p) * c1.R + c2.R * p) / 255);
                                this.m_ColorFunction[1, i] = (((1 - p) * c1.G + c2.G * p) / 255);
                                this.m_ColorFunction[2, i] = (((1 - p) * c1.B + c2.B * p) / 255);
                            }
                        }
                    }
                }
            }
        }
    }
}
