// Stand-in for a NAV client type.
namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    public interface IEventControlAddInDefinition
    {
        event ControlAddInEventHandler ControlAddIn;
    }
}
