/*
 * Turns typing in a host form's BusinessGridView grids into a debounced search request raised to
 * the host. Once Value is set to 100, every grid in the form's control tree gets a key handler.
 * Keys build a search string and restart a 700 ms timer. When typing pauses, the ControlAddIn
 * event fires with id 1 and "header,text", and the string is cleared. All hooked grids share one
 * search string, field name and timer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;

namespace Hooker.AddIn
{
    [ControlAddInExport("NAV.Hooker.Addin")]
    public class Addin : WinFormsControlAddInBase, IObjectControlAddInDefinition, IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {

        private TextBox HookingTextBox;
        private bool hooksInitialized = false;
        private string searchText;
        private string currField;
        private Timer timer;

        protected override Control CreateControl()
        {

            HookingTextBox = new TextBox
            {
                Name = "HookingTextBox",
                Text = "Loaded",
                ReadOnly = true
            };

            return HookingTextBox;
        }

        private void grid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only BusinessGridView controls are given this handler, so the cast holds.
            BusinessGridView dg = (BusinessGridView)sender;
            if (dg.CurrentCell == null)
                return;
            currField = dg.CurrentCell.OwningColumn.HeaderText;
            // One timer serves every search; it is made on the first key.
            if(timer == null)
            {
                timer = new Timer();
                timer.Interval = 700;
                timer.Tick += timer_Tick;
            }
            // Stopping and restarting resets the countdown, so typing "abc" quickly yields one
            // Tick carrying "abc".
            timer.Stop();
            // Character 8 is backspace; it drops the last character and does nothing when the
            // string is empty.
            if (e.KeyChar == (char)8)
            {
                if (!String.IsNullOrEmpty(searchText))
                    searchText = searchText.Remove(searchText.Length - 1, 1);
            }
            else
                searchText += e.KeyChar;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            HookingTextBox.Text = "Searching in " + currField+" for " + searchText;
            if (!String.IsNullOrEmpty(searchText))
            {
                ControlAddIn.Invoke(1, currField + "," + searchText);
            }
            // Clearing here makes the next key start a fresh search.
            searchText = null;
        }

        public override bool AllowCaptionControl
        {
            get { return false; }
        }

        private void HookAllControls()
        {
            HookControl(HookingTextBox.FindForm());
        }
        
        private void HookControl(Control ctrl)
        {
            if (ctrl is BusinessGridView)
            {
                ctrl.KeyPress += grid_KeyPress;
            }
            // Recursion reaches every descendant, including nested containers.
            foreach (Control ctrlChild in ctrl.Controls)
            {
                HookControl(ctrlChild);
            }
        }

        public void InitializeHooks()
        {
            // The flag keeps a second call from attaching the handler twice, which would add each
            // key twice.
            if (!hooksInitialized)
            {
                HookAllControls();
                hooksInitialized = true;
            }
        }

        public bool HasValueChanged
        {
            get { return false; }
        }

        public object Value
        {
            get { return HookingTextBox.Text; }
            set
            {
                try
                {
                    // Any value that is not a boxed int, null included, throws here and is ignored
                    // by the catch.
                    if((int)value == 100)
                    {
                        InitializeHooks();
                    }
                }
                catch (Exception) { }
            }
        }

        public event ControlAddInEventHandler ControlAddIn;
    }
}
