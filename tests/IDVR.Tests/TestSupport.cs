using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace IDVR.Tests
{
    // Shared by the tests: small volumes written in the .dat format, the main window built as
    // Program.Main builds it, and reach into the form's private members.
    static class TestSupport
    {
        // Writes a .dat volume: three little-endian uint16 dimensions, then the voxels, z outer,
        // then file rows (row r is y = Y-1-r), x inner.
        public static string WriteVolume(int dimX, int dimY, int dimZ, Func<int, int, int, int> density)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((ushort)dimX); writer.Write((ushort)dimY); writer.Write((ushort)dimZ);
                for (int z = 0; z < dimZ; z++)
                    for (int y = dimY - 1; y >= 0; y--)
                        for (int x = 0; x < dimX; x++)
                            writer.Write((ushort)density(x, y, z));
            }
            return path;
        }

        // A dense cube in the middle of an empty box.
        public static string WriteCubeVolume(int size)
        {
            return WriteVolume(size, size, size, (x, y, z) =>
                Math.Abs(x - size / 2.0 + 0.5) < size / 4.0 && Math.Abs(y - size / 2.0 + 0.5) < size / 4.0 && Math.Abs(z - size / 2.0 + 0.5) < size / 4.0 ? 4000 : 0);
        }

        // The main window, started from the program's working directory with its config.xml.
        public static Neu CreateMainWindow()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Neu form = new Neu();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Loads a .dat file through the form's own open-dialog handler and waits until it is ready.
        public static void LoadDataset(Neu form, string path)
        {
            OpenFileDialog dialog = Get<OpenFileDialog>(form, "openDia_LoadDataFile");
            dialog.FileName = path;
            Call(form, "perform_ActionOpenDialogOK", dialog, new System.ComponentModel.CancelEventArgs());
            WaitFor(() => Get<byte>(form, "m_SystemStatus") == 1);
        }

        // Renders through the form's Render button at the given image resolution (track bar value
        // times 16 pixels) and gives back the frame buffer: RGB bytes, row 0 at the top.
        public static byte[] Render(Neu form, int imageResolutionSteps)
        {
            Get<TrackBar>(form, "trb_ImageRes").Value = imageResolutionSteps;
            Call(form, "perform_ActionButtonClick", Get<Button>(form, "but_Render"), EventArgs.Empty);
            WaitFor(() => Get<byte>(form, "m_SystemStatus") == 1);
            return Get<OpenGLCanvas>(form, "m_Canvas").DrawModel.getFrameBuffer();
        }

        // Saves the rendered picture through File > Save rendered picture as a PNG and loads it.
        public static System.Drawing.Bitmap SavePicture(Neu form)
        {
            SaveFileDialog dialog = Get<SaveFileDialog>(form, "saveDia_SaveRenderedPicture");
            dialog.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            dialog.FilterIndex = 2;
            Call(form, "perform_ActionSaveDialogOK", dialog, new System.ComponentModel.CancelEventArgs());
            return new System.Drawing.Bitmap(dialog.FileName);
        }

        // The RGB of pixel (x, y) of a square frame buffer, y counted from the top.
        public static int[] Pixel(byte[] frameBuffer, int x, int y)
        {
            int side = (int)Math.Round(Math.Sqrt(frameBuffer.Length / 3));
            int i = 3 * (y * side + x);
            return new int[] { frameBuffer[i], frameBuffer[i + 1], frameBuffer[i + 2] };
        }

        // Pumps the form's messages until the condition holds or 60 s have passed.
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Runs the action, which shows a modal window, while a timer offers every tick to answer,
        // until answer reports that it has dealt with the window.
        static void AnswerWhileRunning(Func<bool> answer, Action action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                if (answer())
                    timer.Stop();
            };
            timer.Start();
            action();
            timer.Stop();
        }

        // Runs the action and closes the first message box it shows; gives back "caption: text".
        public static string CaptureMessageBox(Action action)
        {
            string shown = null;
            AnswerWhileRunning(() =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        shown = open.Text + ": " + Get<string>(open, "msgbox_text");
                        open.Close();
                        return true;
                    }
                return false;
            }, action);
            return shown;
        }

        // Runs the action and, in the colour dialog it opens, picks the colour and presses OK as a
        // user does (Mono's dialog shows the pick in its selectedColorPanel).
        public static void PickColour(ColorDialog dialog, System.Drawing.Color colour, Action action)
        {
            AnswerWhileRunning(() =>
            {
                Form shown = Get<Form>(dialog, "form");
                if (shown == null || !shown.Visible)
                    return false;
                Get<Panel>(dialog, "selectedColorPanel").BackColor = colour;
                Get<Button>(dialog, "okButton").PerformClick();
                return true;
            }, action);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Field(target.GetType(), name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target.GetType(), name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = null;
            for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length == args.Length)
                        method = candidate;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static FieldInfo Field(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(name);
        }
    }
}
