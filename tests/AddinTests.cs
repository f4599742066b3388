/*
 * Builds a fresh form per test with a one-column grid inside a panel and the add-in's control,
 * records each add-in event as "index:data", then drives the add-in by setting Value and feeding
 * key presses to the grid. Type pumps the message loop between keys so timers can tick, and the
 * assertions fix which values hook the grid, how backspace edits the search and what is raised.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using Xunit;

namespace Hooker.AddIn.Tests
{
    public class AddinTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly BusinessGridView grid = new BusinessGridView();
        private readonly Addin addin = new Addin();
        private readonly List<string> events = new List<string>();

        public AddinTests()
        {
            grid.Columns.Add("Name", "Name");
            grid.Rows.Add("Adatum");
            Panel panel = new Panel();
            panel.Controls.Add(grid);
            form.Controls.Add(panel);
            form.Controls.Add(addin.Control);
            addin.ControlAddIn += (index, data) => events.Add(index + ":" + data);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        // Types the keys with a gap between them, then pauses past the 700 ms timer.
        private void Type(string keys, int gap)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                // OnKeyPress is protected, so reflection calls it on the grid directly, raising
                // KeyPress without needing focus.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs(keys[i]) });
                Stopwatch watch = Stopwatch.StartNew();
                // With a gap of 0 the loop exits at once, so those keys arrive with no message
                // pumping between them.
                while (watch.ElapsedMilliseconds < (i < keys.Length - 1 ? gap : 1000))
                {
                    Application.DoEvents();
                }
            }
        }

        [Fact]
        public void ControlIsReadOnlyLoadedBoxWithoutCaption()
        {
            TextBox box = (TextBox)addin.Control;
            Assert.True(box.ReadOnly && box.Text == "Loaded" && !addin.AllowCaptionControl);
        }

        [Fact]
        public void OnlyTheInteger100HooksTheGridsAndOnlyOnce()
        {
            addin.Value = 5;
            // The string "100", 5 and null must leave the grid unhooked, so the "a" below raises
            // nothing; the second 100 must not add a second event.
            addin.Value = "100";
            addin.Value = null;
            Type("a", 0);
            addin.Value = 100;
            addin.Value = 100;
            Type("b", 0);
            Assert.Equal(new[] { "1:Name,b" }, events);
        }

        [Fact]
        public void BackspaceRemovesTheLastKeyAndAnEmptySearchRaisesNothing()
        {
            addin.Value = 100;
            // Here a, b, backspace, c gives "ac", which Value reports back as text.
            Type("ab\bc", 100);
            Assert.Equal("Searching in Name for ac", addin.Value);
            Type("a\b", 0);
            // With no current cell, typing must raise nothing.
            grid.CurrentCell = null;
            Type("d", 0);
            Assert.Equal(new[] { "1:Name,ac" }, events);
        }

        [Fact]
        public void SearchTypedAfterBackspacingToEmptyIsReportedWhole()
        {
            addin.Value = 100;
            // Keys 300 ms apart must reach the add-in as one search, raised once as "xyzw".
            Type("a\bxyzw", 300);
            Assert.Equal(new[] { "1:Name,xyzw" }, events);
        }
    }
}
