/*
 * Hosts an OpenGL drawing in a WinForms control. The context is created lazily on the first read
 * of Context and made current again on every paint. The assigned OpenGLCode gets setSize and Init
 * once before its first Draw and again after each Reinitialize. The firstTime flag ties this
 * together: the Code setter, resizing and handle destruction set it, and OnPaint clears it after
 * Init. Every paint ends with glFinish, a buffer swap and OpenGLException.Assert, which throws if
 * OpenGL recorded an error. Destroying the window handle disposes the context, so the next paint
 * builds a new one for the new window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsGL.OpenGL;

namespace OpenGLPanel
{
	public partial class OpenGLPanel : UserControl
	{
		private System.ComponentModel.IContainer components;
		private OpenGLCode myCode;
		private bool firstTime;
		private OpenGLContext ctxt;

		public OpenGLPanel()
		{
			components = null;
			InitializeComponent();
			
			// Opaque with AllPaintingInWmPaint, together with the empty OnPaintBackground, stops
			// WinForms from erasing over the GL surface. Double buffering is off because the
			// context swaps its own buffers.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, false);
			myCode = null;
			firstTime = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
				if(ctxt != null && ctxt.Valid)
					ctxt.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			//
			// OpenGLPanel
			//
			Name = "OpenGLPanel";
			Size = new System.Drawing.Size(400, 400);
		}
		
		public OpenGLCode Code
		{
			get
			{
				return myCode;
			}
			set
			{
				// Null falls back to a DefaultModel only when no code was set before. Setting null
				// over existing code stores null, and OnPaint then only finishes and swaps.
				myCode = ((value == null) && (myCode == null) ? new DefaultModel() : value);
				firstTime = true;
			}
		}
		
		public void Reinitialize()
		{
			firstTime = true;
		}

		protected virtual OpenGLContext CreateContext()
		{
			ControlGLContext context = new ControlGLContext(this);
			context.Create(new DisplayType(DisplayFlags.Rgba | DisplayFlags.DoubleBuffer, true), null);
			return context;
		}

		protected virtual void DisposeContext()
		{
			if (ctxt == null) return;
			OpenGLContext context = ctxt;
			// The field is cleared before Dispose, so the Context getter cannot hand out the
			// disposed context and creates a fresh one instead.
			ctxt = null;
			context.Dispose();
		}

		public OpenGLContext Context
		{
			get
			{
				if (ctxt == null)
				{
					ctxt = CreateContext();
					ctxt.Grab();
				}
				return ctxt;
			}
		}

		protected virtual void SwapBuffer()
		{
			if (ctxt != null)
				ctxt.SwapBuffer();
		}
	
		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			
			// Reading Context here also creates the context on the first paint.
			Context.Grab();

			if (myCode != null)
			{
				if(firstTime)
				{
					myCode.setSize(this.Size);
					myCode.Init();
					firstTime = false;
				}
				myCode.Draw();
			}
			
			OpenGL.glFinish();
			SwapBuffer();
			OpenGLException.Assert();
		}
		
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// ignore
		}
		
		public void GrabContext()
		{
			Context.Grab();
		}
		
		// the context lets go of the window before the window goes; a new window gets a new context
		protected override void OnHandleDestroyed(EventArgs e)
		{
			DisposeContext();
			Reinitialize();
			base.OnHandleDestroyed(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Reinitialize();
		}
	}
}
