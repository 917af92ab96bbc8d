using Garretor.Windows.Themes;
using System.Drawing;
using System.Windows.Forms;

namespace Garretor.Dispenser.UI.Forms.ProcessDatas
{
    /// <summary>
    /// A window that hosts a new <typeparamref name="T"/> filling it.
    /// </summary>
    public class FrmReportBase<T> : ThemeForm where T : Control, new()
    {
        public FrmReportBase()
        {
            ClientSize = new Size(960, 640);
            Controls.Add(new T { Dock = DockStyle.Fill });
        }
    }
}
