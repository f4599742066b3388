// Stand-in for a NAV client type.
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.WinForms.Controls
{
    public class BusinessGridView : DataGridView
    {
    }
}
