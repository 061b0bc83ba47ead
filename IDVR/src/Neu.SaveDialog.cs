/*
 * Writes out what one of three save dialogs asked for once its OK is pressed, chosen by which
 * dialog raised the event. The three targets are the control settings as a configuration file, the
 * loaded transfer function, or the rendered picture. Config values are gathered into one object
 * array whose order is the contract with XMLParser.save_ConfigFile; the transfer function goes to
 * save_Transferfunction. Every failure is shown in a message box. The CancelEventArgs is left
 * alone, so the dialog closes whether writing succeeded or not.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;

using IDVR.Volume;
using IDVR.Tools;

#endregion

namespace IDVR
{
    public partial class Neu : System.Windows.Forms.Form
    {
        #region METHODS

        /*TOOLBAR,MENU- HANDLERS/LISTENERS*/

        private void perform_ActionSaveDialogOK(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // p is built per branch on that dialog's file name; the exception locals only carry
            // the caught error to its message box.
            XMLParser p = null;
            object[] configValues = null;
            Exception exceptionFromConfigfile = null;
            Exception exceptionFromTransFuncfile = null;

            // Senders are matched by reference against each dialog; a dialog that is none of the
            // three leads to nothing.
            if (((SaveFileDialog)sender).Equals(this.saveDia_SaveConfigFile)) //config file
            {
                //the values in the order the section writers of XMLParser take them
                configValues = new object[] {
                    /*appSettings*/
                    DataLoader.DensityScope,
                    DataLoader.Default_DataFileDirectory,
                    DataLoader.Default_MaskFileDirectory,
                    DataLoader.Default_TransFuncFileDirectory,
                    DataLoader.Default_ConfigFileDirectory,
                    DataLoader.MaxUsableMemory,
                    /*phong shading*/
                    Convert.ToSingle(this.nud_Ambient.Value),
                    Convert.ToSingle(this.nud_Diffuse.Value),
                    Convert.ToSingle(this.nud_Specular.Value),
                    Convert.ToInt16(this.nud_SpExponent.Value),
                    /*optimation*/
                    (float)this.trb_SamplingDist.Value / (this.trb_SamplingDist.Maximum / 2.0f),
                    Convert.ToSingle(this.nud_GradientThreshold.Value),
                    Convert.ToSingle(this.nud_OpacityThreshold.Value),
                    /*depth cueing*/
                    Convert.ToSingle(this.nud_DepthK1.Value),
                    Convert.ToSingle(this.nud_DepthK2.Value),
                    /*mip*/
                    this.trb_MipThreshold.Value,
                    this.colDia_MipColor.Color.R,
                    this.colDia_MipColor.Color.G,
                    this.colDia_MipColor.Color.B,
                    /*contour*/
                    this.trb_ContourThreshold.Value / 100.0f,
                    Convert.ToSingle(this.nud_ContourGradient.Value),
                    Convert.ToInt32(this.nud_ContourExponent.Value),
                    Convert.ToSingle(this.nud_ContourKTF.Value),
                    this.colDia_ContourColor.Color.R,
                    this.colDia_ContourColor.Color.G,
                    this.colDia_ContourColor.Color.B,
                    /*tone*/
                    this.trb_ToneThreshold.Value / 100.0f,
                    Convert.ToSingle(this.nud_ToneGradient.Value),
                    Convert.ToSingle(this.nud_ToneKW.Value),
                    Convert.ToSingle(this.nud_ToneKC.Value),
                    Convert.ToSingle(this.nud_ToneKTF.Value),
                    this.colDia_ToneColorWarm.Color.R,
                    this.colDia_ToneColorWarm.Color.G,
                    this.colDia_ToneColorWarm.Color.B,
                    this.colDia_ToneColorCold.Color.R,
                    this.colDia_ToneColorCold.Color.G,
                    this.colDia_ToneColorCold.Color.B };

                // The array holds the sampling distance as trb_SamplingDist.Value over half its
                // Maximum, e.g. 5 with Maximum 10 gives 1.0, the same ratio createRenderMachine
                // uses; it holds the contour and tone thresholds as trackbar value over 100.
                try
                {
                    // Any exception from building the parser or from writing is shown with its
                    // message; the success box only appears once save_ConfigFile has returned.
                    p = new XMLParser(this.saveDia_SaveConfigFile.FileName);
                    p.save_ConfigFile(configValues);

                    MessageBox.Show(this, "All configuration values are saved successfully!",
                                        "Configuration saving process",
                                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    exceptionFromConfigfile = ex;
                    MessageBox.Show(this, exceptionFromConfigfile.Message, "Error by writing the Config-File",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (((SaveFileDialog)sender).Equals(this.saveDia_SaveTransFunc)) //transfer function
            {
                //no customized transfer function: nothing to save
                if (this.m_TransFuncInput == null || this.m_TransFuncInput.FunctionLength == 0)
                {
                    MessageBox.Show(this, "There is no transfer function to save.", "Error by writing the Transfer Function-File",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning before a parser is built leaves the chosen file untouched.
                    return;
                }

                try
                {
                    p = new XMLParser(this.saveDia_SaveTransFunc.FileName);
                    // Only the externally loaded function is saved, not the default or classifier
                    // function the previews may show.
                    p.save_Transferfunction(this.m_TransFuncInput);

                    MessageBox.Show(this, "The Transfer Function is saved successfully!",
                                        "Transfer Function saving process",
                                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    exceptionFromTransFuncfile = ex;
                    MessageBox.Show(this, exceptionFromTransFuncfile.Message, "Error by writing the Transfer Function-File",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (((SaveFileDialog)sender).Equals(this.saveDia_SaveRenderedPicture)) //rendered picture
            {
                // FilterIndex is 1-based, so filters 1, 2 and 3 map to Bmp, Png and Tiff; any
                // other index throws inside the try and is reported below.
                System.Drawing.Imaging.ImageFormat[] formats = { System.Drawing.Imaging.ImageFormat.Bmp, System.Drawing.Imaging.ImageFormat.Png, System.Drawing.Imaging.ImageFormat.Tiff };
                try
                {
                    //the picture as the canvas shows it, at the resolution it was rendered with:
                    //the frame buffer holds side x side RGB triples
                    byte[] frameBuffer = m_Canvas.DrawModel.getFrameBuffer();
                    // The square side is recovered from the buffer length: a 512 by 512 render
                    // holds 786432 bytes, / 3 = 262144, whose root is 512.
                    IDVR.Tools.OpenGLTools.DrawModelGLSW.GetBitmap(frameBuffer, m_Canvas.getCanvas().Width, m_Canvas.getCanvas().Height,
                                                                     (int)Math.Round(Math.Sqrt(frameBuffer.Length / 3)))
                        .Save(this.saveDia_SaveRenderedPicture.FileName, formats[this.saveDia_SaveRenderedPicture.FilterIndex - 1]);
                }
                catch (Exception ex)
                {
                    // Errors from reading the buffer, building the bitmap or writing the file are
                    // all reported here.
                    MessageBox.Show(this, ex.Message, "Error by writing the Picture-File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
    }
}
