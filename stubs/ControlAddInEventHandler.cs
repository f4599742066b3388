// Stand-in for a NAV client type.
namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    public delegate void ControlAddInEventHandler(int index, string data);
}
