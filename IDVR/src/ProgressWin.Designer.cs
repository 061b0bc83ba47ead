/*
 * Layout of the progress window: a description, the progress bar running from 0 to 100 so that
 * its Value reads as the percentage, the percentage label and a note that closing the window
 * cancels the process.
 */
namespace IDVR
{
	public partial class ProgressWin
	{
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lab_ProgessbarDescritpion = new System.Windows.Forms.Label();
			this.prb_Progress = new System.Windows.Forms.ProgressBar();
			this.lab_ProgressDisplay = new System.Windows.Forms.Label();
			this.lab_ProgressDescription2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lab_ProgessbarDescritpion
			// 
			this.lab_ProgessbarDescritpion.Location = new System.Drawing.Point(8, 8);
			this.lab_ProgessbarDescritpion.Name = "lab_ProgessbarDescritpion";
			this.lab_ProgessbarDescritpion.Size = new System.Drawing.Size(320, 32);
			this.lab_ProgessbarDescritpion.TabIndex = 0;
			this.lab_ProgessbarDescritpion.Text = "Please wait.";
			// 
			// prb_Progress
			// 
			this.prb_Progress.Location = new System.Drawing.Point(8, 44);
			this.prb_Progress.Maximum = 100;
			this.prb_Progress.Minimum = 0;
			this.prb_Progress.Name = "prb_Progress";
			this.prb_Progress.Size = new System.Drawing.Size(264, 20);
			this.prb_Progress.Step = 1;
			this.prb_Progress.TabIndex = 1;
			this.prb_Progress.Value = 0;
			// 
			// lab_ProgressDisplay
			// 
			this.lab_ProgressDisplay.Location = new System.Drawing.Point(280, 46);
			this.lab_ProgressDisplay.Name = "lab_ProgressDisplay";
			this.lab_ProgressDisplay.Size = new System.Drawing.Size(48, 16);
			this.lab_ProgressDisplay.TabIndex = 2;
			this.lab_ProgressDisplay.Text = "0 %";
			this.lab_ProgressDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lab_ProgressDescription2
			// 
			this.lab_ProgressDescription2.Location = new System.Drawing.Point(8, 72);
			this.lab_ProgressDescription2.Name = "lab_ProgressDescription2";
			this.lab_ProgressDescription2.Size = new System.Drawing.Size(320, 16);
			this.lab_ProgressDescription2.TabIndex = 3;
			this.lab_ProgressDescription2.Text = "Close this window to cancel the process.";
			// 
			// ProgressWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 96);
			this.Controls.Add(this.lab_ProgressDescription2);
			this.Controls.Add(this.lab_ProgressDisplay);
			this.Controls.Add(this.prb_Progress);
			this.Controls.Add(this.lab_ProgessbarDescritpion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressWin";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Process Control";
			this.Closed += new System.EventHandler(this.ProgressWin_Closed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
