/*
 * Stand-in for the TD.SandBar menu and toolbar library, which cannot be had here. It holds only the
 * types and members that IDVR calls, built on WinForms' own MenuStrip/ToolStrip family: a click on
 * an item raises Activate, Checked and Enabled are the ToolStrip item's own.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary> Owner of a form's bars; the docks and bars do the work here. </summary>
    public class SandBarManager : Component
    {
        public SandBarManager() { }
        public SandBarManager(IContainer container) { container.Add(this); }
    }

    /// <summary> A dock at one side of the form that holds tool bars. </summary>
    public class ToolBarContainer : ToolStripPanel { }

    /// <summary> The form's menu bar. </summary>
    public class MenuBar : MenuStrip { }

    /// <summary> A tool bar holding buttons, boxes, labels and drop-down menus. </summary>
    public class ToolBar : ToolStrip { }

    /// <summary> A docked bar whose client panel holds ordinary controls. </summary>
    public class ContainerBar : Panel { }

    /// <summary> The client area of a ContainerBar. </summary>
    public class ContainerBarClientPanel : Panel { }

    /// <summary> A top-level entry of the menu bar. </summary>
    public class MenuBarItem : ToolStripMenuItem
    {
        public MenuBarItem() { }
        public MenuBarItem(string text) : base(text) { }
    }

    /// <summary> An entry that opens a menu, in a menu or on a tool bar. </summary>
    public class DropDownMenuItem : ToolStripMenuItem
    {
        public DropDownMenuItem() { }
        public DropDownMenuItem(string text) : base(text) { }
    }

    /// <summary> A menu entry that raises Activate when it is clicked. </summary>
    public class MenuButtonItem : ToolStripMenuItem
    {
        public event EventHandler Activate;
        public MenuButtonItem() { }
        public MenuButtonItem(string text) : base(text) { }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Activate != null && DropDownItems.Count == 0)
                Activate(this, e);
        }
    }

    /// <summary> A tool bar button that raises Activate when it is clicked. </summary>
    public class ButtonItem : ToolStripButton
    {
        public event EventHandler Activate;
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Activate != null)
                Activate(this, e);
        }
    }

    /// <summary> A tool bar box; ComboBox gives the hosted System.Windows.Forms.ComboBox. </summary>
    public class ComboBoxItem : ToolStripComboBox { }

    /// <summary> A text label on a tool bar. </summary>
    public class LabelItem : ToolStripLabel { }
}
