using System;
using System.IO;
using System.Drawing;
using System.Threading;
using IDVR.VolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.RenderCalculations;
using IDVR.Volume.DataStructures;

namespace IDVR.Volume
{
    /// <summary>
    /// This class loads an raw 12 bit datafile and is included in the DataLoader
    /// POP-UP window. Its task is to load .raw datafiles with 12-bit resolution and 
    /// a certain header length into the volume database.
    /// </summary>
    public class DataLoader
    {
        /// <summary>
        /// Handles status and progress messages.
        /// </summary>
        ProgressWin m_ProgressbarHandler;

        /// <summary>
        /// Handler through which the DataLoader can visualize the dataset if it is loaded successfully.
        /// </summary>
        Thread m_GUIHandler1;

        /// <summary>
        /// Handler through which the DataLoader can visualize the dataset when data processing has been aborted.
        /// </summary>
        Thread m_GUIHandler2;

        /// <summary>
        /// Indicates the mode in which the gradient information is estimated (central differences or 4DLinearRegression)
        /// </summary>
        byte m_GradientEstimationMode;

        /// <summary>
        /// The complete location and name of the file which should be loaded. This location is set during execution of the dataloader.
        /// </summary>
        string m_FileName;

        /// <summary>
        /// Contains all data for the requested dataset.
        /// </summary>
        public VolumeData m_Dataset;

        /// <summary>
        /// Description of the default object of the dataset.
        /// </summary>
        public static string GeneralDescription = "Allgemein";

        /// <summary>
        /// Importance of the default object of the dataset.
        /// </summary>
        public static ushort GeneralImportance = 0;

        /// <summary>
        /// Canvassize of the picturebox. Used for calculation of pixel ray mapping.
        /// </summary>
        public static ushort CanvasSize = 512;

        /// <summary>
        /// Height of the header information.
        /// </summary>
        public const byte HeaderLength = 3;

        /// <summary>
        /// number of bytes to read.
        /// </summary>
        public const byte NumBytes = 2;

        /// <summary>
        /// Number of bytes a voxel value needs in its database.
        /// </summary>
        public const byte NumOfBytesPerVoxel = 14;

        /// <summary>
        /// default viewing direction for both render modes (x)
        /// </summary>
        public static float Default_Viewdirection_X = 0.0f;

        /// <summary>
        /// default viewing direction for both render modes (y)
        /// </summary>
        public static float Default_Viewdirection_Y = 0.0f;

        /// <summary>
        /// default viewing direction for the render modes (z) - SW
        /// </summary>
        public static float Default_Viewdirection_Z = 1.0f;

        /// <summary>
        /// default light direction (x)
        /// </summary>
        public static float Default_Lightdirection_X = 0.0f;

        /// <summary>
        /// default light direction (y)
        /// </summary>
        public static float Default_Lightdirection_Y = 0.0f;

        /// <summary>
        /// default light direction (z)
        /// </summary>
        public static float Default_Lightdirection_Z = 1.0f;

        /// <summary>
        /// Number of possible density values.
        /// </summary>
        public static ushort DensityScope = 4096;

        /// <summary>
        /// Maximum memory allocation (in MB)
        /// </summary>
        public static ushort MaxUsableMemory = 300;

        /// <summary>
        /// Filename of the config file which this application loads at start. It is possible to change this filename before compilation.
        /// </summary>
        public static string configFileName = "config.xml";

        /// <summary>
        /// The default directory where the program manager should search for volume data files
        /// </summary>
        public static string Default_DataFileDirectory;

        /// <summary>
        /// The default directory where the program manager should search for segmentation maske files
        /// </summary>
        public static string Default_MaskFileDirectory;

        /// <summary>
        /// The default directory where the program manager should search for config files
        /// </summary>
        public static string Default_ConfigFileDirectory;

        /// <summary>
        /// The default directory where the program manager should search for projection configuration files
        /// </summary>
        public static string Default_TransFuncFileDirectory;

        /// <summary>
        /// Default ambient portion of the lighting equation
        /// </summary>
        public static float Default_Ambient = 0.5f;

        /// <summary>
        /// Default diffuse portion of the lighting equation
        /// </summary>
        public static float Default_Diffuse = 0.8f;  

        /// <summary>
        /// Default specular portion of the lighting equation
        /// </summary>
        public static float Default_Specular = 0.5f;

        /// <summary>
        /// Default exponent for specular light calculations
        /// </summary>
        public static short Default_SpExponent = 10;

        /// <summary>
        /// Default K1 value for depth cueing
        /// </summary>
        public static float Default_K1DepthCueing = 1.0f;

        /// <summary>
        /// Default K2 value for depth cueing
        /// </summary>
        public static float Default_K2DepthCueing = 0.0f;

        /// <summary>
        /// Default sampling distance of the volume ray.
        /// </summary>
        public static float Default_SamplingDistance = 0.7f;

        /// <summary>
        /// Default gradient threshold which has to be exceeded for a voxel value so it is considered for isosurface calculations.
        /// </summary>
        public static float Default_GradientThreshold = 0.01f;

        /// <summary>
        /// Default opacity threshold for isosurface rendering mode. Isosurface will be seen through if chosen opacity is lower than 1.
        /// </summary>
        public static float Default_OpacityThreshold = 1f;

        /// <summary>
        /// Default maximum intensity threshold. Only considered for voxel data if they are below this intensity value.
        /// </summary>
        public static int Default_MipThreshold = 255;

        /// <summary>
        /// Default color for maximum intensity projection
        /// </summary>
        public static Color Default_MipColor = Color.White;

        /// <summary>
        /// Default threshold for isosurface voxels, which will be influenced by view direction
        /// </summary>
        public static float Default_ContourThreshold = 1f;

        /// <summary>
        /// Default threshold value for isosurface voxels, which will be influenced by view direction
        /// </summary>
        public static float Default_ContourGradientThreshold = 0.4f;

        /// <summary>
        /// Default exponent for contour enhancement
        /// </summary>
        public static int Default_ContourExponent = 4;

        /// <summary>
        /// Default color of contour enhancement
        /// </summary>
        public static Color Default_ContourColor = Color.White;

        /// <summary>
        /// Default K(d) for Contour enhancement visibility
        /// </summary>
        public static float Default_ContourKTF = 0.5f;

        /// <summary>
        /// Default isosurface threshold value for warm cold shading
        /// </summary>
        public static float Default_ToneThreshold = 1f;

        /// <summary>
        /// Default threshold value for warm cold shading
        /// </summary>
        public static float Default_ToneMagnitudeThreshold = 0.2f;

        /// <summary>
        /// Default k warm coefficient of warm cold shading
        /// </summary>
        public static float Default_ToneKWarm = 0.5f;

        /// <summary>
        /// Default k cold coefficient of warm cold shading
        /// </summary>
        public static float Default_ToneKCold = 0.5f;

        /// <summary>
        /// Default k(d) for warm cold shading Tone visibility
        /// </summary>
        public static float Default_ToneKTF = 0.5f;

        /// <summary>
        /// Default color of warm regions of warm cold shading
        /// </summary>
        public static Color Default_ToneWarmColor = Color.Yellow;

        /// <summary>
        /// Default color of cold regions of warm cold shading
        /// </summary>
        public static Color Default_ToneColdColor = Color.Blue;

        /// <summary>
        /// Default opacity of DVR rendering mode.
        /// </summary>
        public static float Default_DvrOpacity = 0.5f;

        /// <summary>
        /// Default transparency color of DVR rendering mode
        /// </summary>
        public static Color Default_DvrColor = Color.Blue;

        /// <summary>
        /// Constructor of the DataLoader Class
        /// </summary>
        public DataLoader() 
        {
            this.m_Dataset = null;
            this.m_GUIHandler1 = null;
            this.m_GUIHandler2 = null;
            this.m_ProgressbarHandler = null;
        }

        /// <summary>
        /// This method reads an .raw datafile with a certain header information and puts it into an volume database.
        /// </summary>
        /// <exception cref="Exception">An Exception will be thrown if a read error occurs.</exception>
        public void readDataFile()
        {
            BinaryReader reader = null;
            FileStream filestream = null;
            ushort[] v_Dimension = new ushort[DataLoader.HeaderLength];
            ushort[] v_VoxelPosition = new ushort[DataLoader.HeaderLength];
            v_Dimension.Initialize();
            v_VoxelPosition.Initialize();

            short x, y, z;
            decimal increment = 0;
            decimal tempValue = 0;
            bool displayProgressbar = true;

            try
            {
                filestream = new FileStream(this.m_FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        	    reader = new BinaryReader(filestream);

                //read x, y, z dimension
                for (int i = 0; i < DataLoader.HeaderLength; i++)
                {
                    v_Dimension[i] = (ushort)(reader.ReadUInt16() & 4095);
                }

                increment = Convert.ToDecimal(((float)(v_Dimension[0] * v_Dimension[1]) / (float)(v_Dimension[0] * v_Dimension[1] * v_Dimension[2])) * 100);

                this.clearDataSet(); //clears the old dataset from garbitcollector
                this.m_Dataset = new VolumeData(v_Dimension, DataLoader.DensityScope); //creates new dataset
                this.m_Dataset.addGeneralObject(DataLoader.GeneralDescription, DataLoader.GeneralImportance, null);

                for (z = 0; z < v_Dimension[2]; z++)
                {
                    for (y = (short)(v_Dimension[1]-1); y >= 0; y--)
                    {
                        for (x = 0; x < v_Dimension[0]; x++)
                        {
                            v_VoxelPosition[0] = (ushort)(x);
                            v_VoxelPosition[1] = (ushort)(y);
                            v_VoxelPosition[2] = (ushort)(z);
                            try{
                                this.m_Dataset.addVoxel(v_VoxelPosition, (ushort)(reader.ReadUInt16() & 4095));
                            }
                            catch(Exception ex)
                            {
                                throw new Exception(ex.Message,ex);
                            } 
                        }
                    }

                    tempValue = tempValue + increment;
                    if ((tempValue > 1)&&(displayProgressbar==true))
                    {
                        try
                        {
                            if (!m_ProgressbarHandler.isWindowActive()) { throw new Exception(); }
                            int steps = Convert.ToInt32(tempValue / (decimal)1);
                            for (int i = 0; i < steps; i++)
                            {
                                this.m_ProgressbarHandler.setProgressbarStep();
                                this.m_ProgressbarHandler.Refresh();
                                tempValue = tempValue - 1;
                            }
                        }
                        catch (Exception)
                        {
                            reader.Close();
                            filestream.Close();
                            this.m_ProgressbarHandler.Close();
                            this.clearDataSet();
                            this.m_GUIHandler1 = null;
                            if (this.m_GUIHandler2 != null)
                            {
                                this.m_GUIHandler2.Start();
                            }
                            return;
                        }
                    }
                }

                //If the progress bar is not working as it should the Progressbar is enforced
                //to be finished. This happens because of rounding errors.
                m_ProgressbarHandler.setProgressbarToMaximum();

                reader.Close();
                filestream.Close();

                m_GUIHandler2 = null;

                //In case I/O operation is completed the progress window should be hidden.
                this.m_ProgressbarHandler.Hide();

                short currMemoryNeeded = (short)((this.m_Dataset.VoxelCountOverall * DataLoader.NumOfBytesPerVoxel) / 1000000);

                if (currMemoryNeeded <= MaxUsableMemory)
                {
                    this.m_Dataset.GradientsPreCalculated = this.calculateGradients();
                }


                if (m_GUIHandler1 != null)
                {
                    m_GUIHandler1.Start();
                }
            }
            catch (EndOfStreamException ex)
            {
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (filestream != null)
                {
                    filestream.Close();
                }
                if (m_ProgressbarHandler != null)
                {
                    this.m_ProgressbarHandler.Close();
                    this.m_ProgressbarHandler = null;
                }
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        } //end readDataFile()

        /// <summary>
        /// This method loads a binary mask file into memory. This binary mask file can be opended with
        /// an inputstream reader since every bit in the mask file corresponds to a voxel in the dataset.
        /// If the bit is set to one the voxel marked by it will become visible otherwhise not.
        /// Visibility means that the alpha value of the color of the voxel is set to 255.
        /// </summary>
        /// <param name="n_ObjectDescription">The name of the object this mask consumes.</param>
        public ushort readMaskFile(string n_ObjectDescription)
        {
            int j;
            BinaryReader reader = null;
            ushort[] tempVoxPos = new ushort[3];
            ushort[] tempDim = m_Dataset.VolumeDimension;
            int sliceDim = tempDim[0] * tempDim[1];
            int readPosition1 = 0, modi = 0;
            FileStream filestream = null;            
            ushort objectID = 0;

            try
            {
                filestream = new FileStream(m_FileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(filestream);
                int progressValue = Math.Max(1, Convert.ToInt32(Math.Round((reader.BaseStream.Length * 0.01f)))); //at least 1: masks under 50 bytes
                objectID = m_Dataset.addObject(n_ObjectDescription, DataLoader.GeneralImportance, null);

                //Visualisation of process***********************
                for (int i = 0; i < reader.BaseStream.Length; i++)
                {
                    try
                    {
                        byte tempByte = reader.ReadByte();
                        for (j = 0; j < 8; j++)
                        {
                            byte copier = (byte)(0x80 >> j);
                            if ((tempByte & copier) != 0)
                            {
                                readPosition1 = i * 8;
                                modi = (readPosition1 + j) % sliceDim;
                                tempVoxPos[2] = (ushort)((readPosition1 + j) / sliceDim);
                                tempVoxPos[1] = (ushort)(modi / tempDim[0]);
                                tempVoxPos[0] = (ushort)(modi % tempDim[0]);

                                m_Dataset.VoxelDataset.setVoxelObjectID(tempVoxPos, objectID);
                                //add density of voxel to the density histogram of this mask.
                                this.m_Dataset.getObjectMember(objectID).DensityHistogram.addNewValue(
                                    this.m_Dataset.VoxelDataset.getVoxelDensity(tempVoxPos));
                            }
                        }
                    }
                    catch (System.IO.EndOfStreamException) { break; } // break for-loop.
                    catch (IndexOutOfRangeException) { break; }
                    if (i % progressValue == 0)
                    {
                        try
                        {
                            if (!m_ProgressbarHandler.isWindowActive()) { throw new Exception(); }
                            this.m_ProgressbarHandler.setProgressbarStep();
                            this.m_ProgressbarHandler.Refresh();
                        }
                        catch (Exception)
                        {
                            reader.Close();
                            filestream.Close();
                            this.m_ProgressbarHandler.Close();
                            this.resetObjectIDs();
                            return objectID;
                        }
                    }
                }
                //***********************************************
            }
            catch (Exception ex)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                throw new Exception(ex.Message, ex);
            }

            //If the progress bar is not working as it should the Progressbar is enforced
            //to be finished. This happens because of rounding errors.
            m_ProgressbarHandler.setProgressbarToMaximum();

            reader.Close();
            filestream.Close();

            this.m_ProgressbarHandler.Close();

            GC.Collect();
            GC.WaitForPendingFinalizers();

            return objectID;
        } //end readMaskFile()

        /// <summary>
        /// This method calculates the gradients of every voxel in the dataset.
        /// </summary>
        /// <returns>false if the calculation was cancelled or failed and the gradients were reset.</returns>
        public bool calculateGradients()
        { 
            ushort[] v_Dimension = null;
            short xx, yy, zz;
            float[] normals = null;
            GradientEstimationSW estObj = null;
            decimal currValue;
            decimal increment = 0;
            bool displayProgressbar = false;

            if (this.m_ProgressbarHandler != null)
            {
                if (this.m_GradientEstimationMode == (byte)GradientEstimationSW.BY_DIFFERENCES)
                {
                    this.m_ProgressbarHandler.resetGUIItems("Gradient Calculation Process", "Gradient values are being calculated by Central Differences.");
                }
                else if (this.m_GradientEstimationMode == (byte)GradientEstimationSW.BY_4DREGRESSION)
                {
                    this.m_ProgressbarHandler.resetGUIItems("Gradient Calculation Process", "Gradient values are being calculated by 4D Regression.");
                }
                this.m_ProgressbarHandler.Show();
                this.m_ProgressbarHandler.Refresh();
                displayProgressbar = true;
            }
            
            v_Dimension = this.m_Dataset.VolumeDimension;

            estObj = new GradientEstimationSW();
            increment = Convert.ToDecimal((((float)(v_Dimension[0] * v_Dimension[1]) / (float)(v_Dimension[0] * v_Dimension[1] * v_Dimension[2])) * 100));
            currValue = 0;

            try
            {
                if (this.m_GradientEstimationMode == (byte)GradientEstimationSW.BY_DIFFERENCES)
                {
                    for (zz = 0; zz < v_Dimension[2]; zz++)
                    {
                        for (yy = 0; yy < v_Dimension[1]; yy++)
                        {
                            for (xx = 0; xx < v_Dimension[0]; xx++)
                            {
                                normals = estObj.calculate_NormalEstimation((ushort)xx, (ushort)yy, (ushort)zz, this.m_Dataset);
                                this.m_Dataset.VoxelDataset.setVoxelGradient((ushort)xx, (ushort)yy, (ushort)zz, normals);
                            }
                        }
                        currValue = currValue + increment;

                        if ((currValue > 1) && (displayProgressbar == true))
                        {
                            if (!m_ProgressbarHandler.isWindowActive()) { throw new Exception(); }
                            int steps = Convert.ToInt32(currValue / (decimal)1);
                            for (int i = 0; i < steps; i++)
                            {
                                this.m_ProgressbarHandler.setProgressbarStep();
                                this.m_ProgressbarHandler.Refresh();
                                currValue = currValue - 1;
                            }
                        }
                    }
                }
                else if (this.m_GradientEstimationMode == (byte)GradientEstimationSW.BY_4DREGRESSION)
                {
                    for (zz = 0; zz < v_Dimension[2]; zz++)
                    {
                        for (yy = 0; yy < v_Dimension[1]; yy++)
                        {
                            for (xx = 0; xx < v_Dimension[0]; xx++)
                            {
                                normals = estObj.calculate_4DLinerRegressionEstimation((ushort)xx, (ushort)yy, (ushort)zz, this.m_Dataset);
                                this.m_Dataset.VoxelDataset.setVoxelGradient((ushort)xx, (ushort)yy, (ushort)zz, normals);
                            }
                        }
                        currValue = currValue + increment;

                        if ((currValue > 1) && (displayProgressbar == true))
                        {
                            if (!m_ProgressbarHandler.isWindowActive()) { throw new Exception(); }
                            int steps = Convert.ToInt32(currValue / (decimal)1);
                            for (int i = 0; i < steps; i++)
                            {
                                this.m_ProgressbarHandler.setProgressbarStep();
                                this.m_ProgressbarHandler.Refresh();
                                currValue = currValue - 1;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (displayProgressbar == true)
                {
                    this.m_ProgressbarHandler.Close();
                }
                this.m_Dataset.VoxelDataset.resetVoxelGradients();
                this.m_ProgressbarHandler = null;
                return false;
            }

            //ensure if progress bar does not work properly
            if (displayProgressbar == true)
            {
                this.m_ProgressbarHandler.setProgressbarToMaximum();

                this.m_ProgressbarHandler.Close();
            }
            this.m_ProgressbarHandler = null;
            return true;
        } //end calculateGradients

        /// <summary>
        /// This method enforces the garbage collector to clear the current dataset
        /// </summary>
        public void clearDataSet()
        {
            if (this.m_Dataset != null)
            {
                this.m_Dataset = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Resets all object ID fields.
        /// </summary>
        public void resetObjectIDs()
        {
            this.m_Dataset.resetDataset();
        }

        /// <summary>
        /// Get or set the filename and the complete corresponding file path.
        /// </summary>
        public string FileName
        {
            get { return this.m_FileName; }
            set { this.m_FileName = value; }
        }

        /// <summary>
        /// Sets the mode in which the gradient information will be estimated.
        /// </summary>
        public byte GradientEstimationMode
        {
            set 
            {
                this.m_GradientEstimationMode = value;
            }
        }

        /// <summary>
        /// Sets the pointer of the progressbar handler
        /// </summary>
        /// <param name="n_ProgressbarHandler">progress-handler which indicates the process of loading a dataset</param>
        public void setProgressbarHandler(ProgressWin n_ProgressbarHandler)
        {
            this.m_ProgressbarHandler = n_ProgressbarHandler;
        }

        /// <summary>
        /// Set GUIHandler method
        /// </summary>
        /// <param name="n_GUIHandler1">handler which will be started if the file is loaded successfull.</param>
        public void setGUIHandler1(Thread n_GUIHandler1)
        {
            this.m_GUIHandler1 = n_GUIHandler1;
        }

        /// <summary>
        /// Set GUIHandler method
        /// </summary>
        /// <param name="n_GUIHandler2">handler which will be started if loading the file has been aborted.</param>
        public void setGUIHandler2(Thread n_GUIHandler2)
        {
            this.m_GUIHandler2 = n_GUIHandler2;
        }

        /// <summary>
        /// Method for accessing the loaded dataset externally. 
        /// </summary>
        /// <returns>The dataset if it exists in memory</returns>
        public VolumeData getDataset()
        {
            return this.m_Dataset;
        }
    }
}
