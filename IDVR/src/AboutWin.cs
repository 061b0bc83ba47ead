/*
 * Shows a fixed-size, centered information window whose label texts are set in code after the
 * designer layout is built. Its only action is the OK button, which disposes and closes the
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IDVR
{
	/// <summary>
	/// Class for implementing an additional window with an 
	/// information about the program
	/// </summary>
	public class AboutWin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lab_GeneralInfo;
		private System.Windows.Forms.Label lab_Notice;
		private System.Windows.Forms.Button but_Close;
		private System.Windows.Forms.Label lab_NamesDescription;
		private System.Windows.Forms.Label lab_Names;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor; Implements the building of the window
		/// </summary>
		public AboutWin()
		{
			// The designer code creates the labels without text, so every text is assigned after
			// this call.
			InitializeComponent();
			//
			// specify the individual texts of the window
			//
			lab_GeneralInfo.Text       = "This Importance Driven Volume Renderer (IDVR) has been developed as a student project " +
										"between September 2004 and March 2005 at the Computer Graphics institute of the Technology " +
										"University Vienna.";
			lab_NamesDescription.Text  = "The following students have been involved in the implementation of this IDVR RayCaster:";
			// The newline splits the names onto two lines of the bold, centered label.
			lab_Names.Text             = "Max Sample\nErika Example";

			// The notice label has a border and centered text.
			lab_Notice.Text			   = "The GUI of this application has been created with the help of the SandBar toolkit:\n" +
										 "SandBar Copyright (c) 2004 by Sam Placeholder, http://www.sandbar-toolkit.example/net/";
		}
		//--------------------------
		//	Public methods
		//--------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//--------------------------
		//	Private methods
		//--------------------------
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lab_NamesDescription = new System.Windows.Forms.Label();
			this.lab_GeneralInfo = new System.Windows.Forms.Label();
			this.lab_Notice = new System.Windows.Forms.Label();
			this.but_Close = new System.Windows.Forms.Button();
			this.lab_Names = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lab_NamesDescription
			// 
			this.lab_NamesDescription.Location = new System.Drawing.Point(16, 88);
			this.lab_NamesDescription.Name = "lab_NamesDescription";
			this.lab_NamesDescription.Size = new System.Drawing.Size(264, 32);
			this.lab_NamesDescription.TabIndex = 0;
			// 
			// lab_GeneralInfo
			// 
			this.lab_GeneralInfo.Location = new System.Drawing.Point(16, 16);
			this.lab_GeneralInfo.Name = "lab_GeneralInfo";
			this.lab_GeneralInfo.Size = new System.Drawing.Size(264, 64);
			this.lab_GeneralInfo.TabIndex = 1;
			// 
			// lab_Notice
			// 
			this.lab_Notice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lab_Notice.Location = new System.Drawing.Point(8, 168);
			this.lab_Notice.Name = "lab_Notice";
			this.lab_Notice.Size = new System.Drawing.Size(272, 56);
			this.lab_Notice.TabIndex = 2;
			this.lab_Notice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// but_Close
			// 
			this.but_Close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.but_Close.Location = new System.Drawing.Point(104, 232);
			this.but_Close.Name = "but_Close";
			this.but_Close.Size = new System.Drawing.Size(72, 24);
			this.but_Close.TabIndex = 3;
			this.but_Close.Text = "OK";
			this.but_Close.Click += new System.EventHandler(this.but_Close_Click);
			// 
			// lab_Names
			// 
			this.lab_Names.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Regular|System.Drawing.FontStyle.Bold), 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lab_Names.Location = new System.Drawing.Point(14, 128);
			this.lab_Names.Name = "lab_Names";
			this.lab_Names.Size = new System.Drawing.Size(264, 32);
			this.lab_Names.TabIndex = 4;
			this.lab_Names.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// AboutWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.lab_Names);
			this.Controls.Add(this.but_Close);
			this.Controls.Add(this.lab_Notice);
			this.Controls.Add(this.lab_GeneralInfo);
			this.Controls.Add(this.lab_NamesDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutWin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About IDVR Volume RayCaster";
			this.ResumeLayout(false);

		}
		#endregion
		//--------------------------
		//	Private methods
		//--------------------------
		/// <summary>
		/// Method to be called when pressin the close button
		/// </summary>
		private void but_Close_Click(object sender, System.EventArgs e)
		{
			// Both buttons and labels go away with the form. The designer container is null here,
			// so Dispose(true) only reaches the base form's cleanup.
			this.Dispose(true);
			this.Close();
		}
	}
}
