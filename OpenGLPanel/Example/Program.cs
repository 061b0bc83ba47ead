using System;
using System.Windows.Forms;

namespace Example
{
	// A window with one OpenGLPanel; with no code of its own the panel draws its default model,
	// a light-blue wire teapot.
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "OpenGLPanel example";
			form.ClientSize = new System.Drawing.Size(400, 400);

			OpenGLPanel.OpenGLPanel panel = new OpenGLPanel.OpenGLPanel();
			panel.Dock = DockStyle.Fill;
			panel.Code = null;
			form.Controls.Add(panel);

			Application.Run(form);
		}
	}
}
