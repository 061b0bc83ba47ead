/*
 * Shows one of four drawings on a single OpenGLPanel by assigning a drawing object to the panel's
 * Code property and refreshing it: an empty canvas, the rendered frame buffer (DrawModelGLSW), the
 * proxy box (ProxyObjectGL) or the light arrow (LightObjectGL). Three flags record which drawing
 * is current, so resizes, light changes and resets redraw the same one. Mouse input is handled
 * only while the status byte equals READY. A left drag feeds two ArcBalls: one gets panel
 * coordinates and rotates the proxy, the other gets y-flipped coordinates and builds the world
 * rotation that mouse-up passes to the image plane and the main light. A right drag turns the main
 * light, the proxy light and the arrow by the same offsets, and the wheel scales the image plane
 * one way and the proxy the other. The create methods, LightModel and the two status-panel setters
 * must run before READY is set, because the handlers use those objects directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

//OpenGL
using OpenGLPanel;
using IDVR.VolumeRenderer.RenderPrimitives; //for ImagePlane
using IDVR.Tools.OpenGLTools;               //for DrawModel
using IDVR.Tools;
using IDVR.Interfaces;

namespace IDVR
{
	/// <summary>
	/// OpenGL main window for displaying results.
	/// It also handles the drawing proxy geometric and lighting for user to specify the look transform and 
	/// ligihting directions.
	/// </summary>
	public class OpenGLCanvas : System.Windows.Forms.Form, IOpenGLCanvas
	{
		#region Member fields

        OpenGLPanel.OpenGLPanel m_OpenGLPanel;
		ImagePlane m_ImagePlane;
        /// <summary>
        /// Main light as passed to LightModel. It is rotated with the world matrix and its offset
        /// direction is shown in the light status panel.
        /// </summary>
        Light m_MainLight;
        /// <summary>
        /// Separate Light object constructed from the main light in LightModel and handed to the
        /// proxy and light drawings. Its base rotation follows the proxy object's matrix rather
        /// than the world matrix.
        /// </summary>
        Light m_ProxyLight;
		/// <summary>
		/// Each of the next four objects is a possible value of m_OpenGLPanel.Code, and only the
		/// one assigned last is painted on Refresh.
		/// </summary>
		DrawModelGLSW m_DrawModel               = null;
		ProxyObjectGL m_ProxyObject             = null;
        LightObjectGL m_LightObject             = null;
        ClearCanvasGL m_ClearCanvasGL           = null;
        
		/// <summary>
		/// Filled with direction vectors rounded to one decimal. Set both panels through
		/// setLightDirectionPanel and setViewDirectionPanel before any reset or left-button
		/// release, because those paths write their Text directly.
		/// </summary>
		System.Windows.Forms.StatusBarPanel m_LightDirectionPanel;
        System.Windows.Forms.StatusBarPanel m_ViewDirectionPanel;
        
        private System.ComponentModel.Container components;

        /// <summary>
        /// Holds the default Color only until the constructor stores the caller's color. It is
        /// copied into each drawing object when that object is created or when CanvasBackColor is
        /// set.
        /// </summary>
        Color m_CanvasBackColor = new Color();

        /// <summary>
        /// The three flags are set by drawProxy, drawLightArrow, drawImage and clearCanvas, and the
        /// OpenGLCanvasSize indexer reads them to choose what to redraw after a resize. Proxy and
        /// light can both be true at once, but drawImage and clearCanvas clear both.
        /// </summary>
        bool m_IsProxyObjectDrawn;
        bool m_IsResultDrawn;
        bool m_IsLightObjectDrawn;
        /// <summary>
        /// Records the button of the most recent press so that a double-click resets the view
        /// (left) or the light (right).
        /// </summary>
        bool m_IsLeftMouseButton;
        bool m_IsRightMouseButton;

        /// <summary>
        /// Values compared with m_Status after a cast to byte. Every mouse handler and both reset
        /// methods do nothing unless m_Status equals READY.
        /// </summary>
        const sbyte NODATALOADED    = 0;
        const sbyte READY           = 1;
        const sbyte RENDERING       = 2;
        
        
        byte m_Status;
        /// <summary>
        /// Copied into the proxy light and the light object, and into every light object that is
        /// created later.
        /// </summary>
        byte m_LightViewMode;

	    //Variables for mouse rotation.
        ArcBall m_ArcBallProxy;
        /// <summary>
        /// Both ArcBalls are bounded by the panel size, not the form size. m_ArcBallProxy receives
        /// raw panel coordinates, while m_ArcBallWorld receives the same point with y measured from
        /// the bottom edge.
        /// </summary>
        ArcBall m_ArcBallWorld;
        
        Matrix4 m_ThisRotProxy;     //Rotation of the last mouse move.
        Matrix4 m_TransformMatrixProxy; //Rotation of the proxy object since the button was pressed.

        Matrix4 m_ThisRotWorld;     //Rotation of the last mouse move.

        /// <summary>
        /// Only mouse-up reads this matrix, so the image plane and main light change on button
        /// release and not while dragging.
        /// </summary>
        Matrix4 m_CurrentTransformWorld;    //Rotation in the world coordinate system since the button was pressed.

        /// <summary>
        /// The turn of the default view (set by setDefaultViewTurn, identity for a new proxy):
        /// resetViewPointPosition gives it to the main light base, and the proxy turn to the proxy,
        /// the proxy light and (inverted) the arrow.
        /// </summary>
        Matrix4 m_DefaultViewTurn;
        Matrix4 m_DefaultProxyTurn;

        /// <summary>
        /// Anchor of the right-button drag. After each move it is set to the end point, so each
        /// event turns the light by the movement since the previous event.
        /// </summary>
        PointF m_BeginPointLightRotation;
        PointF m_EndPointLightRotation;

		#endregion


		#region Constructors/Destructor

		/// <summary>
		/// The contructor deal.
        /// </summary>
		public OpenGLCanvas(int n_LoactionX,int n_LocationY, int n_Width, int n_Heigth,int n_CanvasWidth,int n_CanvasHeight, Color n_CanvasBackColor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //Create ArcBalls.
            m_ArcBallProxy = new ArcBall(n_CanvasWidth, n_CanvasHeight);
            // Bounded by the canvas size, which is the same size the panel is given below.
            m_ArcBallWorld = new ArcBall(n_CanvasWidth, n_CanvasHeight);

            //Create various rotation matrix given mouse motion.
            m_ThisRotProxy          = Matrix4.CreateIdentityMatrix();   //temporary variable. 
            m_TransformMatrixProxy  = Matrix4.CreateIdentityMatrix();   //transformation matrix for proxy.

            m_ThisRotWorld          = Matrix4.CreateIdentityMatrix();   //temporary variable. 
            m_CurrentTransformWorld = Matrix4.CreateIdentityMatrix();   
            m_DefaultViewTurn       = Matrix4.CreateIdentityMatrix();
            m_DefaultProxyTurn      = Matrix4.CreateIdentityMatrix();

            // Overrides the fixed location and size from InitializeComponent. Resizing the panel
            // raises its SizeChanged event, which moves it to the centre of the form.
            this.m_OpenGLPanel.Location = new Point(n_LoactionX, n_LocationY);
            this.Width                  = n_Width;
            this.Height                 = n_Heigth;
            this.m_OpenGLPanel.Width     = n_CanvasWidth;
            this.m_OpenGLPanel.Height    = n_CanvasHeight;
			this.m_CanvasBackColor       = n_CanvasBackColor;

            m_ImagePlane         = new ImagePlane();
            // Uses the overload without a texture size; drawImage and ImagePlaneModel later set
            // the texture size from the image plane resolution.
            m_DrawModel          = new DrawModelGLSW((short)n_CanvasWidth,(short)n_CanvasHeight,n_CanvasBackColor);
            // The proxy and light drawings stay null until createProxyObjectGL and
            // createLightObjectGL run, and the null checks in the draw methods depend on this.
            m_ProxyObject        = null;
            m_LightObject        = null;
			m_ClearCanvasGL      = new ClearCanvasGL();
			m_ClearCanvasGL.CanvasBackColor = m_CanvasBackColor;
            
			m_LightDirectionPanel	= null;

            m_ProxyLight         = null;
            m_MainLight          = null;
            
            m_IsRightMouseButton  = false;
            m_IsLeftMouseButton   = false;
            m_IsLightObjectDrawn  = false;
            m_IsResultDrawn       = false;
            m_IsProxyObjectDrawn  = false;
            // The canvas starts in NODATALOADED, so mouse input is ignored until SystemStatus is
            // set to READY.
            m_Status              = (byte)NODATALOADED;
            m_LightViewMode      = 0;
            // Makes the clear drawing current and sets all three drawn flags to false.
            this.clearCanvas();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The OpenGLPanel, as a child control,
			// is disposed by base.Dispose through the form's Controls collection.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Set control variables, delegates, add them to the canvas...
		/// </summary>
		private void InitializeComponent()
		{
            this.m_OpenGLPanel = new OpenGLPanel.OpenGLPanel();
			this.SuspendLayout();

			this.m_OpenGLPanel.Code = null;
			this.m_OpenGLPanel.Location = new System.Drawing.Point(128, 128);
			this.m_OpenGLPanel.Name = "m_OpenGLPanel";
			this.m_OpenGLPanel.Size = new System.Drawing.Size(512, 512);
			this.m_OpenGLPanel.TabIndex = 1;
			this.m_OpenGLPanel.SizeChanged          += new System.EventHandler(this.sizeChanged_OpenGLCanvas);
			this.m_OpenGLPanel.MouseUp              += new System.Windows.Forms.MouseEventHandler(this.mouseUp_OpenGLCanvas);
			this.m_OpenGLPanel.DoubleClick          += new System.EventHandler(m_OpenGLPanel_DoubleClick);
			this.m_OpenGLPanel.MouseMove            += new System.Windows.Forms.MouseEventHandler(this.mouseMove_OpenGLCanvas);
			this.m_OpenGLPanel.MouseWheel           += new System.Windows.Forms.MouseEventHandler(this.mouseWheel_OpenGLCanvas);
			this.m_OpenGLPanel.MouseDown            += new System.Windows.Forms.MouseEventHandler(this.mouseDown_OpenGLCanvas);

            // 
            // OpenGLCanvas
            // 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None; //the panel keeps the size the code gives it
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(768, 768);
			this.Controls.Add(this.m_OpenGLPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenGLCanvas";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "IDVR Canvas";
			this.SizeChanged += new System.EventHandler(this.sizeChanged);
			this.ResumeLayout(false);
		}
		#endregion


		#region Interface
		//-------------------------------------------------------------
        // PUBLIC   :   INTERFACE
        //-------------------------------------------------------------


        



		#region Properties

		/// <summary>
		/// Set the size of the canvas. Refresh the draw areas.
		/// </summary>
		/// <param name="n_Width">Width of the window.</param>
		/// <param name="n_Height">Height of the window.</param>
		public void set_Size(int n_Width, int n_Height)
		{
			// Changes only the form size. The form's SizeChanged handler then recentres the panel
			// without resizing it.
			this.Width	 = n_Width;
			this.Height  = n_Height;
		}


		/// <summary>
		/// Set the new size of the OpenGL window.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("OpenGLCanvasSize")]
		public int this[int n_Width]
		{
			set
			{
				// The index argument is the width and the assigned value is the height, so
				// canvas[640] = 480 gives a 640x480 panel. The panel's SizeChanged handler
				// recentres it within the form.
				m_OpenGLPanel.Width			= n_Width;
				m_OpenGLPanel.Height		= value; 


				//reset arcball.
                if (m_ArcBallProxy != null)
                {
                    // Gives the ArcBall the new panel size so that it maps mouse points correctly
                    // after the resize.
                    m_ArcBallProxy.setBounds(m_OpenGLPanel.Width,m_OpenGLPanel.Height);
                }
                
                if (m_ArcBallWorld != null)
                {
                    m_ArcBallWorld.setBounds(m_OpenGLPanel.Width, m_OpenGLPanel.Height);
                }


                

				if (m_ProxyObject != null)
				{
					// Only the width is passed to the proxy and light objects as their canvas
					// size.
					m_ProxyObject.NewCanvasSize = m_OpenGLPanel.Width;
				}
								           

				if (m_LightObject != null)
				{
					m_LightObject.NewCanvasSize = m_OpenGLPanel.Width;
				}


				// Redraw priority after a resize: the proxy (with the arrow on top if the arrow
				// was showing), otherwise the rendered result at the new size, otherwise an empty
				// canvas.
				if ((m_ProxyObject != null) && m_IsProxyObjectDrawn)
				{
					this.drawProxy();

                    if (m_IsLightObjectDrawn)
                        drawLightArrow();
                    
                    m_OpenGLPanel.Refresh();
				}

                else if ( (m_DrawModel != null) && m_IsResultDrawn)
                {
                    // The casts to short wrap sizes above 32767.
                    m_DrawModel.CanvasWidth  = (short)n_Width;
                    m_DrawModel.CanvasHeight = (short)value;

                    // The model is assigned again before the refresh so that the panel repaints it
                    // at the new size.
                    m_OpenGLPanel.Code       = m_DrawModel;
                    m_OpenGLPanel.Refresh();
                }

                else
                    this.clearCanvas();
            }
        }

		/// <summary>
		/// Set the current imageplane model for this container.
		/// </summary>
		public ImagePlane ImagePlaneModel
		{
			set
			{
				// Assigning null here fails when the draw model exists, because its Resolution is
				// read at once.
				m_ImagePlane = value;

				if (m_DrawModel != null)
				{
                    // Convert.ToInt16 throws OverflowException for values outside the short range.
                    // Math.Round rounds halves to even, so 255.6 gives 256 and 256.5 also gives
                    // 256.
                    m_DrawModel.TextureWidth = System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution));
                    m_DrawModel.TextureHeight = System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution));
				}
			}
			get
			{
				return m_ImagePlane;
			}
		}



        public Light LightModel
        {
            set
            {
                // The proxy drawings get their own Light built from a new value, so rotations
                // applied to m_ProxyLight do not go through m_MainLight. The same light again (a new
                // light colour) only gives the proxy light its colour, so it keeps its turns.
                if (m_ProxyLight != null && value == m_MainLight)
                    m_ProxyLight.LightColor = value.LightColor;
                else
                    m_ProxyLight = new Light(value);
                m_MainLight      = value;

                if (m_ProxyObject != null)
                {
                    // Only objects that already exist receive the proxy light. A proxy or light
                    // object created after this setter runs does not get it from here.
                    m_ProxyObject.setLightModel(m_ProxyLight);
                }

                if (m_LightObject != null)
                {
                    m_LightObject.setLightModel(m_ProxyLight);
                }

                
				// Repaints whichever of the proxy or the arrow is current so the new light takes
				// effect at once.
				if (m_OpenGLPanel.Code.Equals(m_ProxyObject))
				{
                    this.drawProxy();
				}

                else if (m_OpenGLPanel.Code.Equals(m_LightObject))
                {
                    this.drawLightArrow();
                }
            }
        }


		/// <summary>
		/// Set the application status.
		/// </summary>
		public byte SystemStatus
		{
			set
			{
				// Any byte other than READY disables all mouse input and both resets.
				m_Status = value;
			}    
        }


		/// <summary>
		/// Set the background color of both the Proxy Object and Volume Renderer.
		/// </summary>
		public Color CanvasBackColor
		{
			set
			{
				// Stored for objects created later and given to the existing ones; nothing is
				// repainted until the next draw call.
				m_CanvasBackColor = value;

				if (m_ProxyObject != null)
                    m_ProxyObject.CanvasBackColor = m_CanvasBackColor;

				if (m_LightObject != null)
                    m_LightObject.CanvasBackColor = m_CanvasBackColor;

                if (m_DrawModel != null)
                    m_DrawModel.CanvasBackColor = m_CanvasBackColor;

                m_ClearCanvasGL.CanvasBackColor = m_CanvasBackColor;
			}
		}


		public DrawModelGLSW DrawModel
		{ 
			get 
			{	
				return m_DrawModel;
			}

			set
			{	
				// Replaces the model without redrawing. The panel keeps painting the old object
				// until drawImage or the resize path assigns Code again.
				m_DrawModel = value;
			}
		}


		public ProxyObjectGL ProxyObject
		{ 
			get 
			{	
				return m_ProxyObject;
			}

			set
			{	
				// Replaces the proxy without redrawing and without passing it the proxy light or
				// the back color.
				m_ProxyObject = value;
			}
		}


		public void setLightDirectionPanel(System.Windows.Forms.StatusBarPanel n_LightDirectionPanel)
		{
			m_LightDirectionPanel = n_LightDirectionPanel;
		}


        public void setViewDirectionPanel(System.Windows.Forms.StatusBarPanel n_ViewDirectionPanel)
        {
            m_ViewDirectionPanel = n_ViewDirectionPanel;
        }

        
        public void setProxyObjectTransMatrix(Matrix4 n_TransMatrix)
        {
			// Replaces the proxy matrix outright, whereas modifyProxyObjectTransMatrix multiplies
			// into it. The proxy must already exist.
			m_ProxyObject.TransformationMatrix = n_TransMatrix;
		}
		

		/// <summary>
		/// Sets the view that resetViewPointPosition returns to: the turn of the image plane from
		/// the unturned view and the matching turn of the proxy.
		/// </summary>
		public void setDefaultViewTurn(Matrix4 n_ViewTurn, Matrix4 n_ProxyTurn)
		{
			m_DefaultViewTurn  = n_ViewTurn;
			m_DefaultProxyTurn = n_ProxyTurn;
		}


		public void setLightViewMode(byte n_LightViewMode)
		{
			m_LightViewMode = n_LightViewMode;

            if (m_MainLight != null)
            {
                // The main light lights the renders, so it takes the mode too.
                m_MainLight.LightViewMode = m_LightViewMode;
                m_MainLight.calculateLightDirection();
            }

            if (m_ProxyLight != null)
            {
                //Ssstt... this is not really a clean way to do this...
                //since the necessary updates are already performed by the base-/offsetLightDirection setters...
                m_ProxyLight.LightViewMode = m_LightViewMode;
                // Recomputes the proxy light direction now that its view mode has changed.
                m_ProxyLight.calculateLightDirection();
            }

            if (m_LightObject != null)
            {
                m_LightObject.LightViewMode = m_LightViewMode;
            }
            // drawLightArrow repaints the proxy first when the proxy is current, so the call
            // sequence ends with the arrow as the panel's Code.
            this.drawProxy();
            this.drawLightArrow();
        }

		#endregion


		#region Public Methods

        public OpenGLPanel.OpenGLPanel getCanvas()
        {
            // Returns the panel itself, so callers can attach handlers or read its size.
            return m_OpenGLPanel;
        }
		


		public void createProxyObjectGL(int n_CanvasLength, float[] n_RelLength)
		{
			m_ProxyObject = null;

			
			// Any earlier proxy is replaced. The new proxy has the current back color but no light
			// model until LightModel is set again, and the default view is the unturned one.
			m_ProxyObject = new ProxyObjectGL(n_CanvasLength, n_RelLength);
			m_ProxyObject.CanvasBackColor = m_CanvasBackColor;
			m_DefaultViewTurn  = Matrix4.CreateIdentityMatrix();
			m_DefaultProxyTurn = Matrix4.CreateIdentityMatrix();
		}

        public void createProxyObjectGL(int n_CanvasLength, float[] n_RelLength, Matrix4 n_TransMatrix )
		{
			m_ProxyObject = null;


			m_ProxyObject = new ProxyObjectGL(n_CanvasLength, n_RelLength, n_TransMatrix);
			m_ProxyObject.CanvasBackColor = m_CanvasBackColor;
		}

        public void createDrawModelGLSW(int n_Width, int n_Height, short n_Resolution)
        {
            m_DrawModel = null;

            
            // The single resolution is used for both texture width and height.
            m_DrawModel = new DrawModelGLSW((short)n_Width, (short)n_Height, n_Resolution,n_Resolution);
            m_DrawModel.CanvasBackColor = m_CanvasBackColor;
        }


        public void createLightObjectGL(int n_CanvasLength, Light n_LightModel, Matrix4 n_TransMatrix)
        {
            m_LightObject = null;

            // Uses the light passed in, not m_ProxyLight, and copies the current light view mode.
            m_LightObject = new LightObjectGL(n_CanvasLength, n_LightModel, n_TransMatrix);
            m_LightObject.CanvasBackColor = m_CanvasBackColor;
            m_LightObject.LightViewMode = m_LightViewMode;
        }

        public void createLightObjectGL(int n_CanvasLength, Light n_LightModel)
        {
            m_LightObject = null;


            m_LightObject = new LightObjectGL(n_CanvasLength, n_LightModel);
            m_LightObject.CanvasBackColor = m_CanvasBackColor;
            m_LightObject.LightViewMode = m_LightViewMode;
        }




		public void modifyProxyObjectTransMatrix( Matrix4 n_TransMatrix )
		{
			// Multiplies the current matrix by the new one on the right, in that order. The mouse
			// wheel uses this to add its scale step.
			m_ProxyObject.TransformationMatrix = Matrix4.MultiplyMatices(m_ProxyObject.TransformationMatrix,n_TransMatrix);
		}


        public void modifyLightObjectGLOffsetRotation( Matrix4 n_OffsetRotation )
        {
            // Applies the same offset to the proxy light and the arrow without repainting. The
            // main light is left unchanged.
            if (m_ProxyLight != null) 
            {
                m_ProxyLight.modifyOffsetRotation(n_OffsetRotation);
                m_ProxyLight.calculateLightDirection();
            }
            
            if (m_LightObject != null) 
            {
                m_LightObject.modifyOffsetRotation(n_OffsetRotation);
            }

            
            
        }


		public void modifyLightObjectGLBaseRotation( Matrix4 n_BaseRotation )
		{
            if (m_ProxyLight != null) 
            {
                m_ProxyLight.modifyBaseRotation(n_BaseRotation);
                m_ProxyLight.calculateLightDirection();
            }
            
            if (m_LightObject != null) 
			{
				// The arrow receives the inverse of the base rotation, matching mouse-up, where
				// the arrow's base is the inverse of the proxy matrix while the proxy light gets
				// the matrix itself.
				m_LightObject.modifyBaseRotation(Matrix4.InvertMatrix(n_BaseRotation));
			}
		}



		public void drawImage(byte[] n_FrameBuffer)
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { drawImage(n_FrameBuffer); })); return; } //the render thread hands the image on: draw it on the canvas's thread
            if (m_DrawModel != null) 
			{
				// The draw model is resized to the current panel before each frame, so the result
				// always fills the panel.
				m_DrawModel.CanvasWidth 	= (short)m_OpenGLPanel.Width;
				m_DrawModel.CanvasHeight 	= (short)m_OpenGLPanel.Height;

                // The texture size follows the image plane resolution; for example, a resolution
                // of 127.8 gives a 128x128 texture.
                m_DrawModel.TextureWidth    = System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution));
                m_DrawModel.TextureHeight   = System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution));
                
                m_DrawModel.setFrameBuffer(n_FrameBuffer);
				m_DrawModel.CanvasBackColor = m_CanvasBackColor;
			}

            else 
			{
				// With no draw model, a new one is built that takes the buffer and all sizes in
				// one step.
				m_DrawModel = null;
                m_DrawModel = new DrawModelGLSW(
				(short)m_OpenGLPanel.Width,			//width of the window.
				(short)m_OpenGLPanel.Height,		//height of the window.
                System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution)),
                System.Convert.ToInt16(Math.Round(m_ImagePlane.Resolution)),
                n_FrameBuffer,
				m_CanvasBackColor);
			}


            //prepare drawing.
            m_IsLightObjectDrawn    = false;
            // Only the result is marked as drawn, so a later resize redraws the image rather than
            // the proxy.
            m_IsProxyObjectDrawn    = false;
            m_IsResultDrawn         = true;

            // Tells the light object that the proxy is no longer on screen.
            if (m_LightObject != null)
                m_LightObject.ProxyDrawnMode = false;
            

			m_OpenGLPanel.Code     = m_DrawModel;
			m_OpenGLPanel.Refresh();
		}




        public void drawProxy()
        {
            // The flags are updated even when no proxy exists yet, and in that case the panel
            // keeps its previous drawing.
            m_IsProxyObjectDrawn = true;
			m_IsResultDrawn      = false;
            
			// Tells the light object that the proxy is on screen.
			if (m_LightObject != null)
				m_LightObject.ProxyDrawnMode = true;

            
            if (m_ProxyObject != null) 
            {
                m_OpenGLPanel.Code = m_ProxyObject;
                m_OpenGLPanel.Refresh();
            }
        }



		public void clearCanvas()
		{
			// Clears every drawn flag so that a resize after this keeps the canvas empty.
			m_IsResultDrawn       = false;
            m_IsLightObjectDrawn  = false;
			m_IsProxyObjectDrawn  = false;
			

			if (m_LightObject != null)
				m_LightObject.ProxyDrawnMode = false;
			

			m_OpenGLPanel.Code   = m_ClearCanvasGL;
			m_OpenGLPanel.Refresh();
		}



        public void drawLightArrow()
        {
            // If the proxy was current it is repainted first, and m_IsProxyObjectDrawn stays true.
            // The resize path then sees both flags and redraws proxy and arrow together.
            if ((m_ProxyObject != null) && m_IsProxyObjectDrawn)
            {
                this.drawProxy();
            }

            // Set even when the light object is null, in which case nothing new is painted.
            m_IsLightObjectDrawn = true;
			m_IsResultDrawn      = false;

            if (m_LightObject != null) 
            {
                m_OpenGLPanel.Code = m_LightObject;
                m_OpenGLPanel.Refresh();
            }
        }



        public void resetViewPointPosition()
        {   
            // Resets all accumulated ArcBall rotations, so the next left drag starts from identity
            // as at construction.
            if (m_Status == (byte)READY)
            {
                //Reset mouse rotation variables.
                m_ThisRotProxy = Matrix4.CreateIdentityMatrix();
				m_TransformMatrixProxy = Matrix4.CreateIdentityMatrix();

                m_ThisRotWorld = Matrix4.CreateIdentityMatrix();
                m_CurrentTransformWorld = Matrix4.CreateIdentityMatrix();

                if (m_ImagePlane != null)
                {
                    m_ImagePlane.resetMatrices();
                    // The image plane returns to its default points and the view direction they
                    // give, and the status panel shows it rounded to one decimal per axis.
                    m_ImagePlane.transformImagePlane();

                    m_ViewDirectionPanel.Text = "View:   "
                    + decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.X), 1).ToString() + "  |  "
                    + decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.Y), 1).ToString() + "  |  "
                    + decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.Z), 1).ToString();
                }
	
				if (m_MainLight != null)
                {
                    // Only the base direction is reset, so any light offset applied with the right
                    // button stays, and the panel shows the resulting offset direction.
                    m_MainLight.BaseRotation = m_DefaultViewTurn;
                    m_MainLight.calculateLightDirection();
                    m_LightDirectionPanel.Text =	  "Light:   "
                        + decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.X), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Y), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Z), 1).ToString();
				}


                if (m_ProxyLight != null)
                {
                    m_ProxyLight.BaseRotation = m_DefaultProxyTurn;
                    m_ProxyLight.calculateLightDirection();
                }
                                

                if (m_LightObject != null)
                {
                    m_LightObject.BaseRotation = Matrix4.InvertMatrix(m_DefaultProxyTurn);
                }
                

                if (m_ProxyObject != null)
                {
                    m_ProxyObject.TransformationMatrix = new Matrix4(m_DefaultProxyTurn);
                }

                // The proxy is drawn first and the arrow on top of it.
                drawProxy();
                drawLightArrow();


                // Cleared so that another double-click does nothing until the left button is
                // pressed again.
                m_IsLeftMouseButton = false;
            }
        }

        public void resetLightDirection()
        {
            if (m_Status == (byte)READY)
            {
                if (m_MainLight != null)
                {
                    // Only the offset from right-button dragging is reset. The base rotation from
                    // the view is kept.
                    m_MainLight.resetOffsetLightDirection();
                    m_LightDirectionPanel.Text =	  "Light:   "
                        + decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.X), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Y), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Z), 1).ToString();
                }

                if (m_ProxyLight != null)
                {
                    m_ProxyLight.resetOffsetLightDirection();
                }
                

                if (m_LightObject != null)
                {
                    // Clears the arrow's offset to match, then repaints the arrow.
                    m_LightObject.OffsetRotation = Matrix4.CreateIdentityMatrix();
                    drawLightArrow();
                }


                // Cleared so that a second double-click does not reset again until a new right
                // press.
                m_IsRightMouseButton = false;
            }
        }

        #endregion
        #endregion

        #region EventHandling
		//-------------------------------------------------------------
        // EVENT HANDLING
        //-------------------------------------------------------------
		

		#region Method:	sizeChanged
		/// <summary>
		/// The size of of the OpenGL canvas changed. Reflect this change by changing the viewport.
		/// </summary>
		void sizeChanged(object sender, System.EventArgs e)
		{
			// Centres the panel in the form: a 768x768 form with a 512x512 panel gives (128,128).
			// A panel larger than the form gets a negative position.
			m_OpenGLPanel.Location = new Point( ( this.Width  - m_OpenGLPanel.Width  ) / 2  ,
												( this.Height - m_OpenGLPanel.Height ) / 2      );
		}

		void sizeChanged_OpenGLCanvas(object sender, System.EventArgs e)
		{
			// The same centring as above, run when the panel itself is resized.
			m_OpenGLPanel.Location = new Point( ( this.Width  - m_OpenGLPanel.Width  ) / 2  ,
												( this.Height - m_OpenGLPanel.Height ) / 2      );
		}
		#endregion

		#region Method:	mouseDown_OpenGLCanvas

		void mouseDown_OpenGLCanvas(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Status == (byte)READY)
			{
				if (e.Button == MouseButtons.Left)
				{
					PointF l_Point  = new PointF(e.X, e.Y); //current mouse position.
					// Flips y for the world ArcBall: on a 512-pixel panel, e.Y = 100 becomes 412.
					PointF l_PointWorld = new PointF(e.X,m_OpenGLPanel.Size.Height - e.Y);

					//Setup for rotation: the drag starts unturned.
					m_TransformMatrixProxy = Matrix4.CreateIdentityMatrix();
					m_ArcBallProxy.click(l_Point);       //Tell ArcBall to store the win-coordinates

					m_CurrentTransformWorld = Matrix4.CreateIdentityMatrix();
					m_ArcBallWorld.click(l_PointWorld);      //Tell ArcBall to store the win-coordinates

					// The proxy is shown for the whole left drag in place of any result image.
					drawProxy();

					m_IsLeftMouseButton  = true;
					m_IsRightMouseButton = false;
				}

				else if (e.Button == MouseButtons.Right)
				{
					// Start point for the light rotation. The arrow is shown, over the proxy if
					// the proxy was current.
					m_BeginPointLightRotation = new PointF(e.X, e.Y);

					drawLightArrow();

					m_IsLeftMouseButton  = false;
					m_IsRightMouseButton = true;
				}                                
			}
		}
		#endregion
		#region Method:	mouseUp
        void mouseUp_OpenGLCanvas(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        	if (m_Status == (byte)READY)
        	{
        		if (e.Button == MouseButtons.Left)
        		{
        			// Only a left release does work here; releasing the right button leaves
        			// everything as the last move set it.
        			m_ArcBallProxy.resetVectors();
        			m_ArcBallWorld.resetVectors();
                    

                    //Volume Main Thread has to recalculate the clipping planes and
                    //propagate the change to the seperate renderers!
        			m_ImagePlane.RotMatrix = Matrix4.MultiplyMatices(m_ImagePlane.RotMatrix, m_CurrentTransformWorld);
        			// Adds the world rotation accumulated during the drag to the image plane's
        			// turn (after it, as the proxy got the drag before its matrix), the plane
        			// recomputes its geometry, and the new view direction is then shown.
        			m_ImagePlane.transformImagePlane();
	

					//Show the new arrows in the status window.
					m_ViewDirectionPanel.Text   = "View:   "
						+ decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.X), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.Y), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_ImagePlane.ViewDirection.Z), 1).ToString();


        			// The main light's base follows the same world rotation so that it keeps its
        			// position relative to the view.
        			m_MainLight.modifyBaseRotation(m_CurrentTransformWorld);
                    m_MainLight.calculateLightDirection();

					m_LightDirectionPanel.Text = "Light:   "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.X), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Y), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Z), 1).ToString();


                    // The proxy light turns with the proxy, and the arrow gets the inverse of that
                    // turn. The method ends showing the arrow.
                    m_ProxyLight.BaseRotation = Matrix4.MultiplyMatices(m_TransformMatrixProxy, m_ProxyLight.BaseRotation);
                    m_ProxyLight.calculateLightDirection();


                    m_LightObject.BaseRotation = Matrix4.MultiplyMatices(m_LightObject.BaseRotation, Matrix4.InvertMatrix(m_TransformMatrixProxy));
                    drawLightArrow();
        		}        

        	}
        }
		#endregion
		#region Method:	mouseMove
		void mouseMove_OpenGLCanvas(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Status == (byte)READY)
			{
                Vector4 l_CurrentRot           = null;
                Vector4 l_CurrentRotWorld      = null;
            
				Matrix4 l_ResultingRotMatrix   = null;
				double l_XRotationAngle;
				double l_YRotationAngle;


				// During a move, e.Button reports the buttons being held, so a left drag takes
				// this branch and a plain move without a button does nothing.
				if (e.Button == MouseButtons.Left)
				{				
					l_CurrentRot      = new Vector4();    //Vector of last rotation for Proxy.
					l_CurrentRotWorld = new Vector4();    //Vector of last rotation for whole scene.

					//Get the mouse position .
					PointF l_Point   = new PointF(e.X, e.Y);
					PointF l_PointWorld = new PointF(e.X, m_OpenGLPanel.Size.Height - e.Y);

					//Calculate the transformation matrix for the proxy object.
					m_ArcBallProxy.drag(l_Point, l_CurrentRot);
					// The drag vector becomes this step's rotation. It is premultiplied into the
					// proxy's own matrix and into the proxy turn of this drag.
					m_ArcBallProxy.CreateRotationMatrixFromVector4(m_ThisRotProxy, l_CurrentRot);
					m_ProxyObject.TransformationMatrix = Matrix4.MultiplyMatices(m_ThisRotProxy, m_ProxyObject.TransformationMatrix);
					m_TransformMatrixProxy = Matrix4.MultiplyMatices(m_ThisRotProxy, m_TransformMatrixProxy);

					//Calculate the transformation matrix for the world.
					m_ArcBallWorld.drag(l_PointWorld, l_CurrentRotWorld);
					// The same runs on the world ArcBall with y flipped, and its step is added
					// after m_CurrentTransformWorld, which mouse-up reads.
					m_ArcBallWorld.CreateRotationMatrixFromVector4(m_ThisRotWorld, l_CurrentRotWorld);
					m_CurrentTransformWorld = Matrix4.MultiplyMatices(m_CurrentTransformWorld, m_ThisRotWorld);
                    
                    drawProxy();

					//Reset the vectors for the next rotation step.
					m_ArcBallProxy.resetVectors();
					// Re-anchoring at the current point makes the next move measure only the
					// motion since this event.
					m_ArcBallProxy.click(l_Point);

					m_ArcBallWorld.resetVectors();
					m_ArcBallWorld.click(l_PointWorld);
				}

                    
                else if (e.Button == MouseButtons.Right)
                {
                    m_EndPointLightRotation = new PointF(e.X, e.Y); //current mouse position.

                    PointF l_MouseOffset = new PointF(m_EndPointLightRotation.X - m_BeginPointLightRotation.X, m_EndPointLightRotation.Y - m_BeginPointLightRotation.Y);
              
                    // A drag across the full panel turns the light by pi. On a 512-pixel-high
                    // panel, moving 64 pixels down gives pi/8 about X. Vertical motion turns about
                    // X and horizontal motion about Y.
                    l_XRotationAngle = ((double)l_MouseOffset.Y / m_OpenGLPanel.Size.Height) * Math.PI; 
                    l_YRotationAngle = ((double)l_MouseOffset.X / m_OpenGLPanel.Size.Width) *  Math.PI; 

                    //Calculate rotation matrices that will be applied to the light vector.
                    l_ResultingRotMatrix = Matrix4.MultiplyMatices(Matrix4.CreateRotXMatrix(l_XRotationAngle),Matrix4.CreateRotYMatrix(l_YRotationAngle));
                    // Same rotation for the main light but with the X angle negated. The arrow and
                    // proxy light get the first matrix.
                    Matrix4 l_ResultingRotationMatrix2 = Matrix4.MultiplyMatices(Matrix4.CreateRotXMatrix(-l_XRotationAngle),Matrix4.CreateRotYMatrix(l_YRotationAngle));
                    
                    //Modify the offset rotation in the LightObjectGL that is used in drawArrow();
                    m_LightObject.modifyOffsetRotation(l_ResultingRotMatrix);
                    
                    
                    //Modify the offset rotations in the Light class used for Slice- and VolumeRenderer.
                    m_MainLight.modifyOffsetRotation(l_ResultingRotationMatrix2);
                    // The main light is updated during the drag, and its offset direction is shown
                    // in the status panel.
                    m_MainLight.calculateLightDirection();
                    
                    m_ProxyLight.modifyOffsetRotation(l_ResultingRotMatrix);
                    m_ProxyLight.calculateLightDirection();

                    //Show the new arrows in the status window.
					m_LightDirectionPanel.Text = "Light:   "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.X), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Y), 1).ToString() + "  |  "
						+ decimal.Round(System.Convert.ToDecimal(m_MainLight.OffsetLightDirection.Z), 1).ToString();


                    //Make new world transformation (transform visualized arrows 
                    //according to proxy geometry and look at what we actually have).
                    drawLightArrow();

                    //next time take new begin point.
                    m_BeginPointLightRotation.X = m_EndPointLightRotation.X;
                    m_BeginPointLightRotation.Y = m_EndPointLightRotation.Y;
                }
            }
		}
		#endregion		
		#region Method:	mouseWheel
		void mouseWheel_OpenGLCanvas(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Status == (byte)READY)
			{
				// Each wheel event is one zoom step, whatever the size of Delta, and a Delta of 0
				// changes nothing.
				Matrix4 l_ScaleMatrix      	  = null;
				Matrix4 l_InverseScaleMatrix  = null;
				Vector3 l_NullPoint           = null;

				int l_MouseWheelDirection = e.Delta;

				if (l_MouseWheelDirection > 0)
				{
					l_NullPoint     = m_ImagePlane.NullPoint;
					// A positive Delta scales the image plane by 0.9 about its NullPoint and the
					// proxy by 1/0.9 (about 1.11), so the proxy grows as the image plane shrinks.
					l_ScaleMatrix   = Matrix4.CreateScaleUniformMatrix(0.9,l_NullPoint);  
					m_ImagePlane.modifyScaleMatrix(l_ScaleMatrix);
					m_ImagePlane.transformImagePlane();
					
                    l_InverseScaleMatrix = Matrix4.CreateScaleUniformMatrix(1/0.9);
					this.modifyProxyObjectTransMatrix(l_InverseScaleMatrix);
					this.drawProxy();					
				}

				else if (l_MouseWheelDirection < 0)
				{
					l_NullPoint     = m_ImagePlane.NullPoint;
					// A negative Delta does the reverse: the image plane by 1/0.9 and the proxy by
					// 0.9, so one step forward and one back cancel.
					l_ScaleMatrix   = Matrix4.CreateScaleUniformMatrix(1/0.9,l_NullPoint);
					m_ImagePlane.modifyScaleMatrix(l_ScaleMatrix);
					m_ImagePlane.transformImagePlane();
					
                    l_InverseScaleMatrix = Matrix4.CreateScaleUniformMatrix(0.9);
					this.modifyProxyObjectTransMatrix(l_InverseScaleMatrix);
					this.drawProxy();
				}
			}
		}

        private void m_OpenGLPanel_DoubleClick(object sender, System.EventArgs e)
        {
            // Windows raises MouseDown before DoubleClick, so the flags reflect the button used. A
            // left double-click resets the view, and a right one resets only the light offset.
            if (m_IsLeftMouseButton)
            {
                this.resetViewPointPosition();
            }

            else if (m_IsRightMouseButton)
            {
                this.resetLightDirection();
            }
        }
		#endregion
        #endregion
	
	}
}
