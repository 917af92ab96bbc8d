// Stand-in for the maker's framework (Garretor.Windows): the control helper that the screens call.
using System.Reflection;
using System.Windows.Forms;

namespace Garretor.Windows
{
    public static class ControlExtension
    {
        private static readonly PropertyInfo DoubleBufferedProperty =
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Sets the protected DoubleBuffered property of any control.
        /// </summary>
        public static void SetDoubleBuffered(this Control control, bool enabled)
        {
            DoubleBufferedProperty.SetValue(control, enabled, null);
        }
    }
}
