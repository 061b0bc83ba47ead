/*
 * Checks that an OpenGLPanel runs its code's Init once and its Draw on each repaint, using a code
 * object that counts both calls.
 */
using CsGL.OpenGL;
using System.Windows.Forms;
using Xunit;

namespace IDVR.Tests
{
    public class OpenGLPanelTests
    {
        // counts how often the panel runs it
        class CountingCode : OpenGLPanel.OpenGLCode
        {
            public int Inits;
            public int Draws;

            public override void Init()
            {
                Inits++;
            }

            public override void Draw()
            {
                Draws++;
                // The clear gives each Draw a real GL call to make on the panel's context.
                OpenGL.glClear(GL_COLOR_BUFFER_BIT);
            }
        }

        [Fact]
        public void PanelInitsItsCodeOnceAndDrawsItOnEveryPaint()
        {
            CountingCode code = new CountingCode();
            using (Form form = new Form())
            {
                OpenGLPanel.OpenGLPanel panel = new OpenGLPanel.OpenGLPanel();
                panel.Dock = DockStyle.Fill;
                panel.Code = code;
                form.Controls.Add(panel);
                form.Show();
                // Lets the form handle its pending messages, so the panel is created, and may
                // paint, before the two explicit refreshes.
                Application.DoEvents();

                panel.Refresh();
                panel.Refresh();

                Assert.Equal(1, code.Inits);
                // Checks for at least two, since painting while the form is shown can add draws
                // beyond the two Refresh calls.
                Assert.True(code.Draws >= 2, "Draw ran " + code.Draws + " times");
            }
        }
    }
}
