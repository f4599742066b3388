// Stand-in for a NAV client type.
namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    public interface IValueControlAddInDefinition<T>
    {
        bool HasValueChanged { get; }

        T Value { get; set; }
    }
}
