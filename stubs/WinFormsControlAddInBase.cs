// Stand-in for a NAV client type.
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms
{
    public abstract class WinFormsControlAddInBase
    {
        private Control control;

        public Control Control
        {
            get { return control ?? (control = CreateControl()); }
        }

        public abstract bool AllowCaptionControl { get; }

        protected abstract Control CreateControl();
    }
}
