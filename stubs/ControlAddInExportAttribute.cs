// Stand-in for a NAV client type.
using System;

namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    public class ControlAddInExportAttribute : Attribute
    {
        public ControlAddInExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
