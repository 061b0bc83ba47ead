/*
 * Paints the two transfer function previews of the DVR tab, but only while that tab is selected
 * and a dataset is loaded. Both branches pick the function the same way. They use the loaded
 * m_TransFuncInput when it has samples. Otherwise they use the classifier's function for the
 * object chosen in cob_TransObj, if its renderer runs in TF_PHONG_DVR mode. Failing that, they use
 * a general function over DataLoader.DensityScope. pan_TFPreview gets the opacity curve with the
 * colour samples as dots on it, then invalidates pan_TFPreviewColor. That panel's repaint fills
 * one vertical line per pixel column with interpolated colours.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using IDVR.Interfaces;
using IDVR.Volume;
using IDVR.Volume.DataStructures;
using IDVR.VolumeRenderer.SWVolumeRenderer;
using IDVR.VolumeRenderer.SWVolumeRenderer.ClassificationModels;

namespace IDVR
{
		public partial class Neu : System.Windows.Forms.Form
		{

	    private void perform_ActionPanelPaint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
            // A paint of any other panel, or of this one on another tab or with no data loaded,
            // falls through to the second branch test and may draw nothing.
            if (((Panel)sender).Equals(pan_TFPreview) && tab_RenderControl.SelectedIndex == tabPage_DVR.TabIndex-1 && m_SystemStatus != NODATALOADED)
            {
                Transferfunction vTransferfunction = null;
                bool vTransLoaded = false;

                // A loaded function with FunctionLength 0 counts as none, so the fallback below is
                // used instead.
                if (m_TransFuncInput != null && m_TransFuncInput.FunctionLength != 0)
                    vTransLoaded = true;

                //Falls keine Transferfunktion von außen geladen wurde, so verwende die standardmäßig geladene Transferfunktion


                if (vTransLoaded)
                {
                    vTransferfunction = m_TransFuncInput;

                }
                else
                {
                    
                    IRenderer vCurrentRenderer;
                    try
                    {
                        // With no entry selected, SelectedIndex -1 becomes 65535 in the ushort
                        // cast; if the lookup throws, painting stops and nothing is drawn.
                        vCurrentRenderer = m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).RenderModel;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // Only a TF_PHONG_DVR renderer has its classifier cast to
                    // TFClassificationModelSW; no renderer, or any other mode, gets the general
                    // function.
                    if (vCurrentRenderer == null)
                        vTransferfunction = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                    else if (vCurrentRenderer.getRenderMode() == RendererSW.TF_PHONG_DVR)
                        vTransferfunction = ((TFClassificationModelSW)vCurrentRenderer.getClassificator()).TransferFunc;
                    else
                        vTransferfunction = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                }


                #region Zeichnen der Transferfunktion in pan_TFPreview
                //get Transferdimensions ready
                Size vTransDims;
                Size vTransPointsSpace;

                
                
                // Both the point space and the dimensions are the panel size; the mapping below
                // shrinks them by 5 pixels in width and 6 in height.
                vTransPointsSpace = pan_TFPreview.Size;
                vTransDims     = pan_TFPreview.Size;

                //Transformation der Transferpunkte auf den virtuellen Zeichenraum des Aktionspanels         
                Hashtable vOpacityPoints = Transferfunction.convertOpacitySamplesToDrawMode(vTransferfunction.OpacitySamples, vTransDims.Width - 5, vTransPointsSpace.Height - 6);
                // Both tables are keyed by x pixel; opacity values are y pixels and colour values
                // ARGB integers, as the reads below use them.
                Hashtable vColorPoints = Transferfunction.convertColorSamplesToDrawMode(vTransferfunction.ColorSamples, vTransDims.Width - 5);
            
                
                

                //Sortieren der Indizes
                int[] vOpacityIndices = TransferFuncWin.SortOpacityIndices(vOpacityPoints);
                // The colour keys go through the same sort; the loops below take both arrays as x
                // positions in ascending order.
                int[] vColorIndices = TransferFuncWin.SortOpacityIndices(vColorPoints);
                
                //start Drawing :)
                System.Drawing.Graphics     vDrawGraphics;
                // The Graphics is made for the panel itself rather than taken from the event, and
                // is disposed after the last shape.
                vDrawGraphics = pan_TFPreview.CreateGraphics();
               
                //Zeichne normale Punkte ein
                for (int vIndex = 0; vIndex < vOpacityPoints.Count - 1; vIndex++)
                {
                    // Each pass draws the segment between neighbouring opacity points, so n points
                    // give n-1 segments, and one or no point gives no line and no colour dots.
                    int vX1 = vOpacityIndices[vIndex];
                    int vY1 = Convert.ToInt32(vOpacityPoints[vOpacityIndices[vIndex]]);
                    int vX2 = vOpacityIndices[vIndex + 1];
                    int vY2 = Convert.ToInt32(vOpacityPoints[vOpacityIndices[vIndex + 1]]);

                    Color vLineColor = System.Drawing.Color.Gray;
                    using (System.Drawing.Pen vLinePen = new System.Drawing.Pen(vLineColor, 2))
                        vDrawGraphics.DrawLine(vLinePen, vX1, vY1, vX2, vY2);


                    // berechne Steigung zwischen points
                    float vAlpha;

                    // Slope in pixels, e.g. (10,40) to (30,20) gives -20/20 = -1; two points on
                    // the same x get 0, so their dots sit at vY1.
                    if (vX2 - vX1 != 0)
                        vAlpha = (float)(vY2 - vY1) / (float)(vX2 - vX1);
                    else
                        vAlpha = 0;


                    if (vColorPoints.Count != 0)
                    {

                        for (int cPointsCount = 0; cPointsCount < vColorPoints.Count; cPointsCount++)
                        {
                            // Iteriert über alle ColorPoints und entscheidet ob gezeichnet wird
                            int vColorPointXValue = vColorIndices[cPointsCount];


                            // Once a colour point lies past the segment's right end, no later one
                            // can lie inside it, so the scan ends; each segment rescans from the
                            // first colour point.
                            if (vColorPointXValue > vX2)
                                break;

                            Color vMyColor         = Color.FromArgb(System.Convert.ToInt32(vColorPoints[vColorIndices[cPointsCount]]));

                            // Both ends are inclusive, so a colour point on a shared opacity point
                            // is drawn by both neighbouring segments.
                            if (vColorPointXValue >= vX1 && vColorPointXValue <= vX2)
                            {

                                SolidBrush vColorBrush = new SolidBrush(vMyColor);
                                // The dot rides on the line: with the segment above, a colour
                                // point at x 20 gets 40 + 10 * -1 = 30 and a 6 by 6 circle centred
                                // there.
                                int        vYValue     = (int)Math.Round((vY1 + ((vColorPointXValue - vX1) * vAlpha)));

                                vDrawGraphics.FillEllipse(vColorBrush, vColorPointXValue - 3, vYValue - 3, 6, 6);
                                vColorBrush.Dispose();

                            }
                        }
                    }
                }
                //Zeichne Deckungspunkte
                System.Collections.IDictionaryEnumerator vOpacityEnumerator = vOpacityPoints.GetEnumerator();
                while (vOpacityEnumerator.MoveNext())
                {
                    // Every opacity point gets a 4 by 4 square centred on it, painted after lines
                    // and dots so the squares lie on top.
                    int vXValue = System.Convert.ToInt32(vOpacityEnumerator.Key);
                    int vYValue = System.Convert.ToInt32(vOpacityEnumerator.Value);
                    System.Drawing.SolidBrush vOpacityBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray);
                    vDrawGraphics.FillRectangle(vOpacityBrush, vXValue - 2, vYValue - 2, 4, 4);
                    vOpacityBrush.Dispose();

                }
                // After this the colour panel is invalidated, so each paint of the curve also
                // repaints the colour strip.
                vDrawGraphics.Dispose();
                //Ende der TF Funktion im Aktionspanel
                #endregion

              	// Activate preview of TransFunc in Color Panel
              	pan_TFPreviewColor.Invalidate();
            }

            
            else if (((Panel)sender).Equals(pan_TFPreviewColor) && tab_RenderControl.SelectedIndex == tabPage_DVR.TabIndex - 1 && m_SystemStatus != NODATALOADED)
            {

                Transferfunction vTransferfunction;
                bool            bTransLoaded = false;

                if (m_TransFuncInput != null && m_TransFuncInput.FunctionLength != 0)
                    bTransLoaded = true;

                //Falls keine Transferfunktion von außen geladen wurde, so verwende die standardmäßig geladene Transferfunktion



                if (bTransLoaded)
                {
                    vTransferfunction = m_TransFuncInput;
                }
                else
                {
                    IRenderer vRender;
                    try
                    {
                        // Versuche, volumen aus dem Lookup-dataset zu lesen. kann bei datei aud dvr modus zu Fehlern führen, d.h. wenn kein lookup datensatz da, aber ein aktuelles dvr
                        vRender = m_VolumeData.m_Dataset.getObjectMember((ushort)cob_TransObj.SelectedIndex).RenderModel;
                    }
                    catch (Exception)
                    {
                        // A failed lookup leaves the colour strip unpainted.
                        return;
                    }

                    if (vRender == null)
                    {
                        vTransferfunction = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                    }
                    else if (vRender.getRenderMode() == RendererSW.TF_PHONG_DVR)
                    {

                        vTransferfunction = ((TFClassificationModelSW)vRender.getClassificator()).TransferFunc;
                    }
                    else
                    {
                        vTransferfunction = Transferfunction.CreateGeneralTransfer(DataLoader.DensityScope);
                    }
                }

                System.Drawing.Graphics vDrawGraphics = pan_TFPreviewColor.CreateGraphics();


                // Mapped to the full width only to test for colour samples; the strip itself comes
                // from the interpolation below.
                Hashtable vTransferColorPoints = Transferfunction.convertColorSamplesToDrawMode(vTransferfunction.ColorSamples, pan_TFPreviewColor.Size.Width);


                //Falls keine TransferFunktion vorhanden, so male das Farbbild in der Hintergrundfarbe an
                if (vTransferColorPoints.Count == 0)
                {
                    // With no colour samples, the whole panel takes the function's background
                    // colour.
                    vDrawGraphics.Clear(vTransferfunction.BackColor);
                }
                else
                {
                    
                    int vPanelWidth = pan_TFPreviewColor.Size.Width;



                    int vPanelHeight = pan_TFPreviewColor.Size.Height;
                    // The loop reads one colour per pixel column, so the array has to hold at
                    // least the panel width.
                    Color[] vColorsRendered = TransferFuncWin.DoInterpolation(vTransferfunction, vPanelWidth);





                    for (int vXCount = 0; vXCount < vPanelWidth; vXCount++)
                    {
                        Color vCurrentColor = vColorsRendered[vXCount];
                        Pen vCurPen = new Pen(vCurrentColor);
                        // Each column is a line from top to bottom in its colour, which builds the
                        // strip left to right.
                        vDrawGraphics.DrawLine(vCurPen, vXCount, 0, vXCount, vPanelHeight);
                        vCurPen.Dispose();
                    }
                 
               
               }
               vDrawGraphics.Dispose();
            }
                
	    }

    }
}
