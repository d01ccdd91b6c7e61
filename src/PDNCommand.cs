using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PetriTool
{
    // This class was made for two reasons: So we can label Checked menu items
    // with a nice little checkbox, and so we can fit an object that is shared
    // amongst several different controls (both MenuItems and Buttons)
    public class PDNCommand
    {
        /// <summary>
        /// Represents command delegates. Object param has as value the object set in sender.Tag by the sender, or null if there is no value.
        /// Example: Menu item sender = (Menu item)sender; return (children)sender.Tag;
        /// </summary>
        public delegate void CommandDelegate(object param);

        private Commands commandID;
        private bool enabled = true;
        private string name;
        private string helpDescription;
        private bool containsControls = false;
		/// <summary>
		/// Null marks a stateless command; HasStates and Checked depend on this.
		/// </summary>
		private bool? _checked = null;
		private Shortcut shortcut = Shortcut.None;
		private Image image = null;
        CommandDelegate command;
        private List<Control> attachedControls = null;
        private List<ToolStripButton> attachedToolStripButtons = null;
        private List<MenuItem> attachedMenuItems = null;

        public PDNCommand(Commands commandID, CommandDelegate command)
        {
            this.commandID = commandID;
            this.command = command;
        }

        public bool Enabled
        {
			get { return enabled; }
            set
			{
				enabled = value;
				RefreshControls();
			}
        }

        public bool HasStates
        {
            get { return _checked.HasValue; }
			// Turning states on keeps an existing checked value and otherwise starts unchecked.
			// Turning them off discards it.
			set
			{
				if (value)
				{
					if (!_checked.HasValue)
						_checked = false;
				}
				else
					_checked = default(bool?);
				RefreshControls();
			}
        }

        public bool Checked
        {
            // Reads false on stateless commands. Setting it throws there, so HasStates must be set
            // first.
            get { return _checked == true; }
            set
			{
				if (!_checked.HasValue)
					throw new ArgumentException("Not supported on stateless commands!");

				_checked = value;
				RefreshControls();
			}
        }

        public Commands CommandID
        {
            get { return commandID; }
        }

        public string Name
        {
			get { return name; }
            set
            {
				name = value;
				RefreshControls();
			}
        }

        private string NameWithoutAmpersand
        {
			get
			{
				// Only the first '&' is removed, e.g. "&Save" gives "Save". Name must not be null
				// when this is read, which happens while refreshing toolstrip buttons.
				int index = name.IndexOf('&');
				return index < 0 ? name : name.Remove(index, 1);
			}
        }

        public string HelpDescription
        {
            get { return helpDescription; }
        }

        public Shortcut Shortcut
        {
			get { return shortcut; }
            set
			{
				shortcut = value;
				RefreshControls();
			}
        }

        /// <summary>
        /// Add a control (a menu item or button) to this object. This control will mirror this object's state.
        /// If the "Checked" property is set, the menu item control will be checked/unchecked accordingly.
        /// If Enabled = true, then the menu item control will be enabled, and vice versa.
        /// If an event is raised by any control attached to this object, or by this object itself, then all other commands
        /// will be called, regardless of where the event was raised.
        /// </summary>
        public void AddControl(Control control)
        {
            // Only the first control attached, of any kind, sets the enabled state. The field is
            // assigned without a refresh, so attached controls are synced only at the next change
            // or AddToDictionary.
            if (!containsControls)
            {
                containsControls = true;
                enabled = control.Enabled;
            }
            if (attachedControls == null)
                attachedControls = new List<Control>();
			attachedControls.Add(control);
        	// A click runs the command only while enabled. Attaching the same control twice
        	// subscribes it twice, and the command then runs twice per click.
        	control.Click += control_Click;
		}

		public void AddControl(MenuItem control)
		{
			if (!containsControls)
			{
				containsControls = true;
				enabled = control.Enabled;
			}
            if (attachedMenuItems == null)
                attachedMenuItems = new List<MenuItem>();
			attachedMenuItems.Add(control);
			control.Click += control_Click;
		}

		public void AddControl(ToolStripButton control)
        {
            if (!containsControls)
            {
                containsControls = true;
                enabled = control.Enabled;
            }
            if (attachedToolStripButtons == null)
                attachedToolStripButtons = new List<ToolStripButton>();
            attachedToolStripButtons.Add(control);
            control.Click += control_Click;
        }

        /// <summary>
        /// Adds this command, using "CommandID" as the key, and the Command itself as the value,
        /// to the provided dictionary. Raises RefreshControls()
        /// </summary>
        public void AddToDictionary(Dictionary<Commands, PDNCommand> dict)
        {
            // Add throws if this CommandID is already present. The refresh pushes state to
            // controls attached so far.
            dict.Add(CommandID, this);
            RefreshControls();
        }

		void control_Click(object sender, EventArgs e)
		{
			// Clicks always pass a null parameter.
			InvokeCommand();
		}

        public void InvokeCommand()
        {
            if (enabled)
                command(null);
        }

        public void InvokeCommand(object param)
        {
            if (enabled)
                command(param);
        }

        private void RefreshControls()
        {
            // Plain controls get Enabled and Text. Menu items also get Checked and Shortcut.
            // Toolstrip buttons get Enabled, Checked and the name without its ampersand as
            // tooltip, with no Text.
            if (attachedControls != null)
            {
                foreach (Control c in attachedControls)
                {
                    c.Enabled = Enabled;
                    c.Text = Name;
                }
            }
            if (attachedMenuItems != null)
            {
                foreach (MenuItem m in attachedMenuItems)
                {
                    m.Enabled = Enabled;
                    m.Text = Name;
                    m.Checked = Checked;
                    m.Shortcut = Shortcut;
                }
            }
            if (attachedToolStripButtons != null)
            {
                foreach (ToolStripButton t in attachedToolStripButtons)
                {
                    t.Enabled = Enabled;
                    t.Checked = Checked;
                    t.ToolTipText = NameWithoutAmpersand;
                    if (image != null)
                        t.Image = image;
                }
            }
        }

		public override string ToString()
		{
			return CommandID.ToString();
		}
    }
}
