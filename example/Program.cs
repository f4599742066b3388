// Does the NAV client's part: shows the add-in on a list page and prints its events.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;

namespace Hooker.Example
{
    /// <summary>
    /// Runs a Windows Forms window with a read-only three-row customer grid and the add-in's
    /// control docked above it, and writes each event the add-in raises to the console as index and
    /// data.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Picks the add-in by its export name rather than its class name, taking the first
            // type in the loaded assembly whose ControlAddInExport attribute carries that name;
            // First throws if none does.
            Type type = Assembly.Load("Hooker.AddIn").GetTypes().First(t => (Attribute.GetCustomAttribute(t, typeof(ControlAddInExportAttribute)) as ControlAddInExportAttribute)?.Name == "NAV.Hooker.Addin");
            WinFormsControlAddInBase addin = (WinFormsControlAddInBase)Activator.CreateInstance(type);
            BusinessGridView grid = new BusinessGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            grid.Columns.Add("No", "No.");
            grid.Columns.Add("Name", "Name");
            grid.Rows.Add("10000", "Adatum");
            grid.Rows.Add("20000", "Trey Research");
            grid.Rows.Add("30000", "Fabrikam");
            addin.Control.Dock = DockStyle.Top;
            Form form = new Form { Text = "Customers" };
            form.Controls.Add(grid);
            // Docking runs from the last added control, so the Top-docked add-in takes its strip
            // first and the Fill grid gets the rest.
            form.Controls.Add(addin.Control);
            ((IEventControlAddInDefinition)addin).ControlAddIn += (index, data) => Console.WriteLine(index + " " + data);
            // Value is assigned only once the form is shown, after the grid and add-in are on
            // screen.
            form.Shown += (sender, e) => ((IValueControlAddInDefinition<object>)addin).Value = 100;
            Application.Run(form);
        }
    }
}
