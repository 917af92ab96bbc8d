// Stand-in for the maker's framework (Garretor.Windows.Themes): plain Form / UserControl bases, a
// message box that hands on to MessageBox.Show, and the current theme's colours.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garretor.Windows.Themes
{
    public class ThemeForm : Form
    {
    }

    public class ThemeUserControl : UserControl
    {
        /// <summary>
        /// Sets this control's cursor; callable from any thread (marshalled to the control's thread).
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            try
            {
                if (InvokeRequired)
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        BeginInvoke(new Action(() => Cursor = cursor));
                    }
                }
                else
                {
                    Cursor = cursor;
                }
            }
            catch (InvalidOperationException)
            {
                // The handle went away between the check and the call: nothing left to set.
            }
        }

        public DialogResult ShowMsg(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return new ThemeMessageBox().Show(text, caption, buttons, icon);
        }
    }

    public class ThemeMessageBox
    {
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // A box asked for off the UI thread is shown on the UI thread, through the first open
            // form, so that it lives with the other forms of the program.
            Form uiForm = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (uiForm != null && uiForm.IsHandleCreated && uiForm.InvokeRequired)
            {
                return (DialogResult)uiForm.Invoke(new Func<DialogResult>(() => MessageBox.Show(text, caption, buttons, icon)));
            }
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, string.Empty, buttons, icon);
        }
    }

    public class Theme
    {
        /// <summary>
        /// Null unless a theme is set.
        /// </summary>
        public static Theme CurrentTheme { get; set; }

        public Color FormForeColor { get; set; }

        public Color FormBackColor { get; set; }
    }
}
