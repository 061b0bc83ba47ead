#region class comment
// klasse, welche ein ProgressFrame in der Anwendung darstellt
#endregion

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IDVR
{
	/// <summary>
	/// Anzeige für die Laufzeitanzeige. 
	/// </summary>
	public partial class ProgressWin : System.Windows.Forms.Form
	{
		#region member-variablen
		private System.Windows.Forms.Label lab_ProgessbarDescritpion;
		private System.Windows.Forms.ProgressBar prb_Progress;
		private System.Windows.Forms.Label lab_ProgressDisplay;
		private System.Windows.Forms.Label lab_ProgressDescription2;
		/// <summary>
		/// True from construction until the close handler runs; isWindowActive reports this flag.
		/// </summary>
		private bool m_IsActive;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region methoden
		/// <summary>
		/// Konstruktor  
		/// </summary>
		public ProgressWin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Marks the window as active so that callers polling isWindowActive keep updating it.
			m_IsActive = true;
		}

			
		/// <summary>
		/// Konstruktor mit Titel und Beschreibungstext
		/// </summary>
		public ProgressWin(string n_Title, string n_Description)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = n_Title;
			// Sets the label above the progress bar to the given description.
			lab_ProgessbarDescritpion.Text = n_Description;

			m_IsActive = true;
		}
		#endregion

		#region Windows-Methoden

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finaliser.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region eigene methoden
		/// <summary>
		/// method, der beim schließen des Fensters aufgerufen wird
		/// </summary>
		private void ProgressWin_Closed(object sender, System.EventArgs e)
		{
			// Clearing the flag lets a long-running caller find out through isWindowActive that
			// the window has closed.
			m_IsActive = false;
		}

		/// <summary>
		/// Ändern der Beschreibung
		/// </summary>
		public string Description
		{
			set 
			{
				if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { Description = value; })); return; }
				lab_ProgessbarDescritpion.Text = value;
				// Refresh redraws at once, so the new text appears even while the caller keeps the
				// UI thread busy.
				this.Refresh();
			}
		}

		/// <summary>
		/// Ändern des Titels
		/// </summary>
		public string Title
		{
			set 
			{
				if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { Title = value; })); return; }
				this.Text = value;
				this.Refresh();
			}
		}
			
		/// <summary>
		/// Progressbar aktualisieren
		/// </summary>
		public void setProgressbarStep()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { setProgressbarStep(); })); return; }
			// PerformStep advances Value by Step and stops at Maximum. The label shows the raw
			// Value followed by " %"; for example, Step 5 after three calls from 0 shows "15 %".
			this.prb_Progress.PerformStep();
			lab_ProgressDisplay.Text = Convert.ToString(prb_Progress.Value) + " %";
			this.Refresh();
		}

		/// <summary>
		/// Progressbar ganz gefüllt darstellen
		/// </summary>
		public void setProgressbarToMaximum()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { setProgressbarToMaximum(); })); return; }
			// Fills the bar completely and shows Maximum as the percentage.
			this.prb_Progress.Value = prb_Progress.Maximum;
			lab_ProgressDisplay.Text = Convert.ToString(prb_Progress.Value) + " %";
			this.Refresh();
		}

		/// <summary>
		/// Progressbar aktualisieren
		/// </summary>
		public void setProgressbarStepRange(int n_StepRange)
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { setProgressbarStepRange(n_StepRange); })); return; }
			// Sets the increment that each later setProgressbarStep call adds.
			this.prb_Progress.Step = n_StepRange;
		}

		/// <summary>
		/// The loader and render threads show, refresh, hide and close this window: on the window's own thread
		/// </summary>
		public new void Show()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(Show)); return; }
			base.Show();
		}

		public new void Refresh()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(Refresh)); return; }
			base.Refresh();
		}

		public new void Hide()
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(Hide)); return; }
			base.Hide();
		}

		public new void Close()
		{
			if (!m_IsActive) { return; }
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(Close)); return; }
			base.Close();
		}

		/// <summary>
		/// Aktivität des Fenster abfragen
		/// </summary>
		public bool isWindowActive()
		{
			return m_IsActive;
		}

		/// <summary>
		/// zurueckstellen der Progressanzeige, um sie von neuem zu verwenden
		/// </summary>
		public void resetGUIItems(string n_Title, string n_Description)
		{
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(delegate { resetGUIItems(n_Title, n_Description); })); return; }
			// Reuses the window for a new task: title, description, bar and label all return to
			// their starting state.
			this.Text = n_Title;
			lab_ProgessbarDescritpion.Text = n_Description;
			
			lab_ProgressDisplay.Text = "";

			// The bar returns to Minimum and the label shows that value as its percentage.
			this.prb_Progress.Value = prb_Progress.Minimum;
			lab_ProgressDisplay.Text = Convert.ToString(prb_Progress.Minimum) + " %";
			this.Refresh();
		}
		#endregion
	}
}
