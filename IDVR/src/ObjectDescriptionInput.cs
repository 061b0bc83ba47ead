/*
 * Lets the user name an object that is read from a mask file, and then loads that object. The
 * constructor fills in the mask path from the DataLoader and offers the bare file name as the
 * default name. On OK, the entered name is compared with the description of every object already
 * in the dataset. If the name is new, the mask is read, with the progress window if
 * setProgressBarDisplay was called first, and the renderer is attached to the new object. After
 * that, setGUIElementsToObjectLoadedStatus restores the cursors, starts the handler thread and
 * closes the dialog. Cancel only drops the references and closes, so the thread is never started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace IDVR
{
	/// <summary>
	/// Implements a window for getting an object description.
	/// </summary>
	public class ObjectDescriptionInput : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lab_MaskFile;
		private System.Windows.Forms.TextBox teb_MaskFile;
		private System.Windows.Forms.Label lab_Description;
		private System.Windows.Forms.TextBox teb_Description;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button but_OK;
		private System.Windows.Forms.Button but_Cancel;

		private IDVR.Volume.DataLoader			m_VolumeData;
		private IDVR.Interfaces.IRenderer		m_Renderer;
		/// <summary>
		/// Thread started once the dialog finishes an OK action. It must not have been started yet,
		/// because Thread.Start throws on a second start. Cancel sets it to null.
		/// </summary>
		private Thread							m_GUIElementHandler;
		/// <summary>
		/// Stays null unless setProgressBarDisplay is called before OK. When it is null, loading
		/// runs without a progress display.
		/// </summary>
		private ProgressWin						m_ProgressBarDisplay;
		/// <summary>
		/// Parent form whose cursor is switched to wait while loading, and which is repainted after
		/// this dialog hides.
		/// </summary>
		private System.Windows.Forms.Form		m_ParentForm;
		//--------------------------------------------------------

		/// <summary>
		/// The designers container- not used.
		/// </summary>
		private System.ComponentModel.Container components = null;
		//--------------------------
		//	Constructor 
		//--------------------------
		public ObjectDescriptionInput(IDVR.Volume.DataLoader n_VolumeData,
										Thread n_GUIElementHandler,
										IDVR.Interfaces.IRenderer n_Renderer,
										System.Windows.Forms.Form n_ParentForm)
		{
			String maskFileName;
			//
			// store the given handlers
			//
			//
			// store volume data for the case that we store the object values
			// into the volumetric data object
			//
			this.m_VolumeData				= n_VolumeData;
			this.m_Renderer					= n_Renderer;
			//
			// get the GUI element handler, that we maybe have to activate
			// and the progress bar display			
			//
			this.m_GUIElementHandler		= n_GUIElementHandler;
			this.m_ProgressBarDisplay		= null;
			this.m_ParentForm				= n_ParentForm;

			InitializeComponent();
			//
			// the state of this window doesn't appear in the taskbar
			//
			this.ShowInTaskbar = false;
			//
			// Extract file name and delete extension
			//
			maskFileName = this.m_VolumeData.FileName;
			// Example: for "C:\data\liver.mask", the last separator ('\\' here, '/' under Mono on
			// Linux) is at 7, so the name starts at 8.
			// indexEnd is 18 - 13 = 5, the length of ".mask". Substring(8, 18 - 8 - 5) then gives
			// "liver".
			this.teb_MaskFile.Text = maskFileName;
			int indexStart			= maskFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			indexStart				= indexStart + 1;
			int indexEnd			= maskFileName.Length - (maskFileName.LastIndexOf('.'));
			// The TextChanged handler is already hooked up by InitializeComponent, so assigning a
			// non-empty name here runs it and enables OK.
			this.teb_Description.Text = maskFileName.Substring(indexStart,(maskFileName.Length-indexStart-indexEnd));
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
			this.lab_MaskFile = new System.Windows.Forms.Label();
			this.teb_MaskFile = new System.Windows.Forms.TextBox();
			this.lab_Description = new System.Windows.Forms.Label();
			this.teb_Description = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.but_OK = new System.Windows.Forms.Button();
			this.but_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lab_MaskFile
			//
			this.lab_MaskFile.Location = new System.Drawing.Point(16, 48);
			this.lab_MaskFile.Name = "lab_MaskFile";
			this.lab_MaskFile.Size = new System.Drawing.Size(104, 16);
			this.lab_MaskFile.TabIndex = 4;
			this.lab_MaskFile.Text = "Choosen Mask File:";
			// 
			// teb_MaskFile
			//
			this.teb_MaskFile.Location = new System.Drawing.Point(136, 45);
			this.teb_MaskFile.Name = "teb_MaskFile";
			this.teb_MaskFile.ReadOnly = true;
			this.teb_MaskFile.Size = new System.Drawing.Size(208, 20);
			this.teb_MaskFile.TabIndex = 5;
			this.teb_MaskFile.TabStop = false;
			this.teb_MaskFile.Text = "";
			// 
			// lab_Description
			//
			this.lab_Description.Location = new System.Drawing.Point(16, 96);
			this.lab_Description.Name = "lab_Description";
			this.lab_Description.Size = new System.Drawing.Size(88, 16);
			this.lab_Description.TabIndex = 3;
			this.lab_Description.Text = "Description:";
			// 
			// teb_Description
			//
			this.teb_Description.Location = new System.Drawing.Point(136, 93);
			this.teb_Description.Name = "teb_Description";
			this.teb_Description.Size = new System.Drawing.Size(208, 20);
			this.teb_Description.TabIndex = 2;
			this.teb_Description.Text = "";
			this.teb_Description.TextChanged += new System.EventHandler(this.perform_ActionTextboxTextChanged);
			// 
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, (System.Drawing.FontStyle.Regular|System.Drawing.FontStyle.Bold), 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(48, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "Please enter a name for the choosen object";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// but_OK
			//
			this.but_OK.Location = new System.Drawing.Point(88, 144);
			this.but_OK.Name = "but_OK";
			this.but_OK.Size = new System.Drawing.Size(75, 25);
			this.but_OK.TabIndex = 0;
			this.but_OK.Text = "OK";
			this.but_OK.Click += new System.EventHandler(this.perform_ActionButtonClick);
			// 
			// but_Cancel
			//
			this.but_Cancel.Location = new System.Drawing.Point(208, 144);
			this.but_Cancel.Name = "but_Cancel";
			this.but_Cancel.Size = new System.Drawing.Size(75, 25);
			this.but_Cancel.TabIndex = 1;
			this.but_Cancel.Text = "Cancel";
			this.but_Cancel.Click += new System.EventHandler(this.perform_ActionButtonClick);
			//
			// ObjectDescriptionInput
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 190);
			this.Controls.Add(this.but_Cancel);
			this.Controls.Add(this.but_OK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.teb_Description);
			this.Controls.Add(this.teb_MaskFile);
			this.Controls.Add(this.lab_Description);
			this.Controls.Add(this.lab_MaskFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ObjectDescriptionInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Open Mask (.MASK) File";
			this.ResumeLayout(false);

		}
		#endregion
		//--------------------------
		//	Private methods
		//--------------------------
		private void perform_ActionButtonClick(object sender, System.EventArgs e)
		{
			//
			// first check if the type of the object is available, 
			// if this is the case, perform the necessary actions;
			// check first whether the pressed object is the OK button
			// else the cancel button has been pressed
			//
			if ((sender as System.Windows.Forms.Button).Equals(this.but_OK))
			{
				//
				// read MASK file with the given filename and store it into the 
				// volume data object
				//
				try
				{

					// Each ID is converted to UInt16 with invariant formatting before its object
					// is looked up.
					System.Array objectIDs				= this.m_VolumeData.m_Dataset.getObjectIDs();
					String descriptionToStore			= null;
					for(int index=0;index<objectIDs.Length;index++)
					{
						//
						// get the description of the actual object id within the volume data,
						// and verify if its name exists already, if yes show an error window
						// and stop here
						//
						descriptionToStore				= this.m_VolumeData.m_Dataset.getObjectMember(Convert.ToUInt16(objectIDs.GetValue(index),System.Globalization.NumberFormatInfo.InvariantInfo)).ObjectDescription;
						// The comparison is ordinal, so it is case-sensitive: "Liver" is accepted
						// when "liver" already exists.
						if (0 == String.CompareOrdinal(this.teb_Description.Text,descriptionToStore))
						{
							MessageBox.Show(this,"The given object name is already used. Please choose a different name for this object.",
											"Error by reading the .MASK File",MessageBoxButtons.OK,MessageBoxIcon.Error);
							// On a name clash this still starts the handler thread and closes the
							// dialog, so the user has to reopen it to try another name.
							this.setGUIElementsToObjectLoadedStatus();
							return;
						}
					}
					//
					// set the cursor to the wait cursor; the main form will be set to the "wait" cursor
					// as well
					//
					this.Cursor						= Cursors.WaitCursor;
					this.m_ParentForm.Cursor		= Cursors.WaitCursor;
					//
					// set the new handler for the progress display and let it appear on the screen
					//
					if (this.m_ProgressBarDisplay != null)
					{
						// The dialog is hidden and the parent repainted before the progress window
						// appears, so only the progress window stays on top during the read.
						this.Hide();
						this.m_ParentForm.Refresh();
						this.m_ProgressBarDisplay.Show();
						this.m_ProgressBarDisplay.Refresh();
						this.m_VolumeData.setProgressbarHandler(this.m_ProgressBarDisplay);
					}
					else
					{
						// Without a progress window, the loader's handler is explicitly cleared to
						// null.
						this.m_VolumeData.setProgressbarHandler(null);
					}
					//
					// start reading the .MASK file
					//
					UInt16 objectID								= this.m_VolumeData.readMaskFile(this.teb_Description.Text);
					//
					// assign the renderer to the loaded object
					//
					IDVR.Volume.DataStructures.DataObject obj			= this.m_VolumeData.m_Dataset.getObjectMember(objectID);
					// readMaskFile returns the ID under which the new object was stored, and this
					// object is fetched by that ID to receive the renderer.
					obj.RenderModel								= this.m_Renderer;
					//
					// after the progress is object-loaded, everything is done and we can show it
					//
					this.setGUIElementsToObjectLoadedStatus();
				}
				catch(System.Exception fileException)
				{
					//
					// if an error occured, show the error message box
					//
					MessageBox.Show(this,fileException.Message, "Error by reading the .MASK File",MessageBoxButtons.OK, MessageBoxIcon.Error); 
					// as on a name clash: cursors back, the handler thread started and the dialog closed,
					// with the progress window that the read left open
					if (this.m_ProgressBarDisplay != null)
					{
						this.m_ProgressBarDisplay.Close();
					}
					this.setGUIElementsToObjectLoadedStatus();
				}

			}
			else
			{
				// Both buttons share this handler, so the sender decides which action runs.
				if ((sender as System.Windows.Forms.Button).Equals(this.but_Cancel))
				{
					//
					// on a cancel press we don't care about 
					// multi-threading status setting, everything will be closed afterwards
					//
					this.m_GUIElementHandler	= null;
					// The dialog closes without calling setGUIElementsToObjectLoadedStatus, so the
					// cursors are not touched and the thread is not started.
					this.m_ProgressBarDisplay	= null;
					this.Close();
				}
			}
		}
		/// <summary>
		/// Keeps OK enabled only while the description is non-empty, so an empty name can never
		/// reach the duplicate check or readMaskFile.
		/// </summary>
		private void perform_ActionTextboxTextChanged(object sender, System.EventArgs e)
		{
			//
			// check if the text in the object description is greater than 0, if yes, show 
			// then ok button
			//
			if (this.teb_Description.TextLength == 0)
			{
				this.but_OK.Enabled				= false;
			}
			else
			{
				this.but_OK.Enabled				= true;
			}
		}
		/// <summary>
		/// Shared end point for a successful load and for a name clash. It resets both cursors,
		/// starts the handler thread if one is still set, and closes the dialog.
		/// </summary>
		private void setGUIElementsToObjectLoadedStatus()
		{
			//
			// and close this window; we can do this without further checking if the 
			// multi-threading status is set, because closing this window means that
			// everything in this window is processed and we can therefore set the cursor
			// and activate the GUI elements
			//
			this.Cursor							= Cursors.Default;
			this.m_ParentForm.Cursor			= Cursors.Default;
			if (this.m_GUIElementHandler != null)
			{
				this.m_GUIElementHandler.Start();
			}
			this.Close();
		}
		/// <summary>
		/// Must be called before OK is pressed to have any effect on loading.
		/// </summary>
		public void setProgressBarDisplay(ProgressWin n_ProgressBarDisplay)
		{
			this.m_ProgressBarDisplay			= n_ProgressBarDisplay;
		}
	}
}
