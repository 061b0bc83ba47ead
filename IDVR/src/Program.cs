using System;
using System.Windows.Forms;

namespace IDVR
{
    /// <summary> Entry point of the application </summary>
    internal static class Program
    {
        /// <summary> Starts the main window in a single threaded apartment </summary>
        [STAThread]
        private static int Main()
        {
            Application.Run(new Neu());
            return 0;
        }
    }
}
