/*
 * Handles the toolbar buttons that move the view and the light. Each view button changes
 * m_ImagePlane through one of its modify calls and recomputes it with transformImagePlane. It then
 * applies a matching matrix to the canvas proxy and redraws it, so the render plane and the
 * on-screen proxy move together. View rotations also turn the light's base rotation and refresh
 * the view- and light-direction displays; light rotations change only the light's offset rotation
 * and its arrow. Every move and turn is ignored unless m_SystemStatus is READY, and the load and
 * colour buttons reuse the menu handler.
 */
using System;
using System.Windows.Forms;

using IDVR.Tools;
using IDVR.VolumeRenderer;
using IDVR.VolumeRenderer.RenderPrimitives;

namespace IDVR {
    public partial class Neu : System.Windows.Forms.Form {

		/// <summary>
		/// One handler serves every toolbar button. sender is compared with each button in turn and
		/// must be a TD.SandBar.ButtonItem, or the cast throws InvalidCastException. The plane and
		/// the proxy each keep their own matrix, so every step updates both; otherwise the two
		/// drift apart.
		/// </summary>
		private void perform_ActionTbButtonActivate(object sender, System.EventArgs e) {

			//the button 'tbb_TranslateLeft' has been pressed down
			if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_TranslateLeft)) {
				if(m_SystemStatus == READY) { 
					// The step follows the plane's current horizontal vector, so after a rotation
					// it moves along the turned view, not along a fixed world axis.
					Vector3 trans = m_ImagePlane.getHorizontalViewVector().multSkalar(stepLength);
								
					Matrix4 transMat = Matrix4.CreateTranslationMatrix(trans);
			
					//add the translation to the plane-matrix:
					// - calculate inverse translation matrix
					// - update the proxy's transformation matrix
					m_ImagePlane.modifyTranslateMatrix(transMat);
					m_ImagePlane.transformImagePlane();

					// The proxy moves on the fixed canvas x axis by -stepLength, the opposite sign
					// to the plane's step along its horizontal vector; the right button swaps both
					// signs.
					Vector3 proxyTrans = new Vector3(-stepLength, 0, 0);
					Matrix4 proxyTransMat = Matrix4.CreateTranslationMatrix(proxyTrans);
					m_Canvas.modifyProxyObjectTransMatrix(proxyTransMat);
					m_Canvas.drawProxy();
				}
			}
			
			//the button 'tbb_TranslateRight' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_TranslateRight)) {
				if(m_SystemStatus == READY) { 
					// Mirror of the left button: the plane moves by the negated step along its
					// horizontal vector, and the proxy by +stepLength in x.
					Vector3 trans = m_ImagePlane.getHorizontalViewVector().multSkalar(stepLength).getNegativeVector();
			
					Matrix4 transMat = Matrix4.CreateTranslationMatrix(trans);
			
					//add the translation to the plane-matrix:
					// - calculate inverse translation matrix
					// - update the proxy's transformation matrix
					m_ImagePlane.modifyTranslateMatrix(transMat);
					m_ImagePlane.transformImagePlane();

					Vector3 proxyTrans = new Vector3(stepLength, 0, 0);
					Matrix4 proxyTransMat = Matrix4.CreateTranslationMatrix(proxyTrans);
					m_Canvas.modifyProxyObjectTransMatrix(proxyTransMat);
					m_Canvas.drawProxy();
				}
			}

			//the button 'tbb_TranslateUp' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_TranslateUp)) {
				if(m_SystemStatus == READY) {
					Vector3 trans = m_ImagePlane.getVerticalViewVector().multSkalar(stepLength);
			
					Matrix4 transMat = Matrix4.CreateTranslationMatrix(trans);
			
					//add the translation to the plane-matrix:
					// - calculate inverse translation matrix
					// - update the proxy's transformation matrix
					m_ImagePlane.modifyTranslateMatrix(transMat);
					m_ImagePlane.transformImagePlane();

					// Unlike left and right, up and down move the proxy with the same sign as the
					// plane: up gives +stepLength in y, and down gives -stepLength.
					Vector3 proxyTrans = new Vector3(0, stepLength, 0);
					Matrix4 proxyTransMat = Matrix4.CreateTranslationMatrix(proxyTrans);
					m_Canvas.modifyProxyObjectTransMatrix(proxyTransMat);
					m_Canvas.drawProxy();
				}
			}
			
			//the button 'tbb_TranslateDown' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_TranslateDown)) {
				if(m_SystemStatus == READY) {
					Vector3 trans = m_ImagePlane.getVerticalViewVector().multSkalar(stepLength).getNegativeVector();
														
					Matrix4 transMat = Matrix4.CreateTranslationMatrix(trans);
			
					//add the translation to the plane-matrix:
					// - calculate inverse translation matrix
					// - update the proxy's transformation matrix
					m_ImagePlane.modifyTranslateMatrix(transMat);
					m_ImagePlane.transformImagePlane();


					Vector3 proxyTrans = new Vector3(0, -stepLength, 0);
					Matrix4 proxyTransMat = Matrix4.CreateTranslationMatrix(proxyTrans);
					m_Canvas.modifyProxyObjectTransMatrix(proxyTransMat);
					m_Canvas.drawProxy();
				}
			}

			//the button 'tbb_ZoomIn' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_ZoomIn)) {
				if(m_SystemStatus == READY) {
					Vector3 NullPoint = m_ImagePlane.NullPoint;
					// Zoom in scales the plane by 0.9 about its NullPoint and the proxy by 1/0.9 ≈
					// 1.111, so a plane edge of 256 becomes 230.4. One zoom in followed by one
					// zoom out multiplies back to scale 1, up to floating-point rounding.
					Matrix4 scaleMat = Matrix4.CreateScaleUniformMatrix(0.9, NullPoint);
					m_ImagePlane.modifyScaleMatrix(scaleMat);
					m_ImagePlane.transformImagePlane();

					Matrix4 proxyScale = Matrix4.CreateScaleUniformMatrix(1.0/0.9);
					m_Canvas.modifyProxyObjectTransMatrix(proxyScale);
					m_Canvas.drawProxy();
				}
			}
			
			//the button 'tbb_ZoomOut' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_ZoomOut)) {
				if(m_SystemStatus == READY) {
					Vector3 NullPoint = m_ImagePlane.NullPoint;
					// Zoom out is the exact inverse pair: the plane is scaled by 1/0.9 and the
					// proxy by 0.9.
					Matrix4 scaleMat = Matrix4.CreateScaleUniformMatrix(1.0/0.9, NullPoint);
					m_ImagePlane.modifyScaleMatrix(scaleMat);
					m_ImagePlane.transformImagePlane();

					Matrix4 proxyScale = Matrix4.CreateScaleUniformMatrix(0.9);
					m_Canvas.modifyProxyObjectTransMatrix(proxyScale);
					m_Canvas.drawProxy();
				}
			}

			//the button 'tbb_VPCCWRotation' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_VPCCWRotation)) {
				if(m_SystemStatus == READY) {
					// The three axis checks are separate ifs, not else-ifs. Only one string can
					// match, so at most one turn runs. The selected item must be exactly the
					// string X, Y or Z, otherwise nothing turns.
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("X")) {
						// The plane turns by +ROTATIONSTEP. The proxy and light arrow turn the
						// opposite way about X, but the same way about Y and Z; the clockwise
						// button below keeps this pattern with every sign flipped.
						Matrix4 rotMatrix = Matrix4.CreateRotXMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotXMatrix(-ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						// The plane is recomputed before setViewDirectionDisplay reads it. The
						// light's base rotation then takes the same matrix as the plane before
						// calculateLightDirection, so the light turns together with the view.
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);
						m_Canvas.drawProxy();

						// The light arrow on the canvas takes the proxy matrix, so it turns with
						// the drawn proxy.
						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("Y")) {
						Matrix4 rotMatrix = Matrix4.CreateRotYMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotYMatrix(ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);
						m_Canvas.drawProxy();

						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("Z")) {
						Matrix4 rotMatrix = Matrix4.CreateRotZMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotZMatrix(ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);
						m_Canvas.drawProxy();

						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
				}
			}

			//the button tbb_VPCWRotation has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_VPCWRotation)) {
				if(m_SystemStatus == READY) {
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("X")) {
						// Clockwise mirrors the CCW branch with every angle negated: the plane
						// turns by -ROTATIONSTEP, and the proxy by +ROTATIONSTEP about X and
						// -ROTATIONSTEP about Y and Z.
						Matrix4 rotMatrix = Matrix4.CreateRotXMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotXMatrix(ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);	
						m_Canvas.drawProxy();

						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("Y")) {
						Matrix4 rotMatrix = Matrix4.CreateRotYMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotYMatrix(-ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);
						m_Canvas.drawProxy();

						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_VPRotationAxis.ComboBox.SelectedItem).Equals("Z")) {
						Matrix4 rotMatrix = Matrix4.CreateRotZMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotZMatrix(-ROTATIONSTEP);
						m_ImagePlane.modifyRotMatrix(rotMatrix);
						m_ImagePlane.transformImagePlane();
						this.setViewDirectionDisplay();

						m_Light.modifyBaseRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyProxyObjectTransMatrix(rotMatrixProxy);
						m_Canvas.drawProxy();

						m_Canvas.modifyLightObjectGLBaseRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
				}
			}

			//the button 'tbb_LightCWRotation' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_LightCWRotation)) {
				// Light turns leave the plane, the view display and the proxy alone. They change
				// only the light's offset rotation, not the base rotation that the view buttons
				// turn.
				if(m_SystemStatus == READY) {
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("X")) {
						// Light CW uses -ROTATIONSTEP. As for the view, the canvas arrow gets the
						// opposite angle about X and the same angle about Y and Z.
						Matrix4 rotMatrix = Matrix4.CreateRotXMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotXMatrix(ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("Y")) {
						Matrix4 rotMatrix = Matrix4.CreateRotYMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotYMatrix(-ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("Z")) {
						Matrix4 rotMatrix = Matrix4.CreateRotZMatrix(-ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotZMatrix(-ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
				}
			}

			//the button 'tbb_LightCCWRotation' has been pressed down
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_LightCCWRotation)) {
				if(m_SystemStatus == READY) {
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("X")) {
						// Light CCW is the sign-flipped twin of light CW.
						Matrix4 rotMatrix = Matrix4.CreateRotXMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotXMatrix(-ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("Y")) {
						Matrix4 rotMatrix = Matrix4.CreateRotYMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotYMatrix(ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
					if(((string)this.tbc_LightRotationAxis.ComboBox.SelectedItem).Equals("Z")) {
						Matrix4 rotMatrix = Matrix4.CreateRotZMatrix(ROTATIONSTEP);
						Matrix4 rotMatrixProxy = Matrix4.CreateRotZMatrix(ROTATIONSTEP);
						m_Light.modifyOffsetRotation(rotMatrix);
						m_Light.calculateLightDirection();
						this.setLightDirectionDisplay();

						m_Canvas.modifyLightObjectGLOffsetRotation(rotMatrixProxy);
						m_Canvas.drawLightArrow();
					}
				}
			}

			//the buttons 'tbb_LoadData', 'tbb_LoadMask', 'tbb_BackColor' and 'tbb_LightColor' do what their menu twins do
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_LoadData)) {
				// The menu sub-item is passed as sender, so the sender comparison in
				// perform_ActionSubItemActivate selects the same branch the menu entry would.
				perform_ActionSubItemActivate(subItem_LoadDataFile, new EventArgs());
			}
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_LoadMask)) {
				perform_ActionSubItemActivate(subItem_LoadMaskFile, new EventArgs());
			}
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_BackColor)) {
				perform_ActionSubItemActivate(subItem_BackColor, new EventArgs());
			}
			else if(((TD.SandBar.ButtonItem)sender).Equals(this.tbb_LightColor)) {
				perform_ActionSubItemActivate(subItem_LightColor, new EventArgs());
			}
		}

	}
}
