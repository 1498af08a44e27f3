// Stand-in for the commercial Infragistics toolbars manager (no package is served), built on
// WinForms MenuStrip, ToolStrip and ContextMenuStrip. It has the members the skin designer calls:
// toolbars and tools by key, tool instances that share their root tool's SharedProps and checked
// state, ToolClick (a state button toggles first), shortcuts and context menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// EndInit builds the menu bar and toolbars once, ordered by DockedRow then DockedColumn,
	/// through AddItems and MakeItem. Each ToolStrip item is recorded under its tool key, so
	/// Refresh can apply shared properties, images and checked state again to every instance when
	/// Caption, Enabled or Checked changes. Tools learn their manager through
	/// ToolsCollection.Attach, which also walks popup menus, and Root resolves an instance to the
	/// registered tool of the same key. Clicks, context menus rebuilt on each opening and shortcuts
	/// caught by the message filter all go through OnClick, which ignores disabled tools.
	/// </summary>
	public enum StateButtonMenuDisplayStyle { Button }
	public enum ToolDisplayStyle { Default, ImageAndText, TextOnlyAlways }
	public enum ToolbarStyle { Office2003 }
	public enum MenuAnimationStyle { Slide }
	public enum DropDownArrowStyle { Standard, None }
	public enum DockedPosition { Top, Left, Right, Bottom }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; private set; }
	}

	public class AppearancesSmall
	{
		public Appearance Appearance { get; set; }
	}

	/// <summary>Properties shared by all instances of a tool key (they live on the root tool).</summary>
	public class SharedProps
	{
		internal ToolBase Owner;
		private bool enabled = true;
		private string caption;

		public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
		public Shortcut Shortcut { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public string ToolTipText { get; set; }
		public bool ShowInCustomizer { get; set; } = true;

		private void Changed()
		{
			if (Owner != null && Owner.Manager != null)
				Owner.Manager.Refresh(Owner.Key);
		}
	}

	/// <summary>Properties of one placement of a tool on a toolbar or menu.</summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public bool RecentlyUsed { get; set; } = true;
		public DefaultableBoolean Visible { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
	}

	public abstract class ToolBase
	{
		private readonly SharedProps shared;
		internal UltraToolbarsManager Manager;

		protected ToolBase(string key)
		{
			Key = key;
			shared = new SharedProps { Owner = this };
		}

		public string Key { get; private set; }

		/// <summary>The tool of the same key in the manager's Tools; this one before it is registered.</summary>
		internal ToolBase Root
		{
			get { return (Manager == null ? null : Manager.Tools.Find(Key)) ?? this; }
		}

		public SharedProps SharedProps { get { return Root.shared; } }
		public InstanceProps InstanceProps { get; } = new InstanceProps();
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	public class StateButtonTool : ToolBase
	{
		private bool isChecked;

		/// <summary>
		/// The option set is not kept, so checking one state button leaves the others of its set as
		/// they are, whereas Infragistics unchecks the rest of an option set.
		/// </summary>
		public StateButtonTool(string key, string optionSet) : base(key) { }

		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

		public bool Checked
		{
			get { return (Root as StateButtonTool ?? this).isChecked; }
			set
			{
				(Root as StateButtonTool ?? this).isChecked = value;
				if (Manager != null)
					Manager.Refresh(Key);
			}
		}
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(); }

		public ToolsCollection Tools { get; private set; }
		public DropDownArrowStyle DropDownArrowStyle { get; set; }
	}

	public class ToolsCollection : IEnumerable
	{
		private readonly List<ToolBase> tools = new List<ToolBase>();
		private UltraToolbarsManager manager;

		public int Count { get { return tools.Count; } }
		public ToolBase this[int index] { get { return tools[index]; } }

		public ToolBase this[string key]
		{
			get
			{
				ToolBase tool = Find(key);
				if (tool == null)
					throw new ArgumentException("Key not found: " + key);
				return tool;
			}
		}

		public void AddRange(ToolBase[] range)
		{
			tools.AddRange(range);
			if (manager != null)
				Attach(manager);
		}

		internal ToolBase Find(string key)
		{
			return tools.Find(t => t.Key == key);
		}

		internal void Attach(UltraToolbarsManager m)
		{
			manager = m;
			foreach (ToolBase tool in tools)
			{
				tool.Manager = m;
				if (tool is PopupMenuTool)
					((PopupMenuTool)tool).Tools.Attach(m);
			}
		}

		public IEnumerator GetEnumerator() { return tools.GetEnumerator(); }
	}

	public class ToolbarSettings
	{
		public TextPlacement CaptionPlacement { get; set; }
	}

	public class UltraToolbar
	{
		private bool visible = true;
		internal ToolStrip Strip;

		public UltraToolbar(string key)
		{
			Key = key;
			Tools = new ToolsCollection();
		}

		public string Key { get; private set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public bool IsMainMenuBar { get; set; }
		public string Text { get; set; }
		public Size FloatingSize { get; set; }
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public ToolsCollection Tools { get; private set; }

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (Strip != null)
				{
					Strip.Visible = value;
					if (Strip.Parent != null)
						Strip.Parent.PerformLayout();
				}
			}
		}
	}

	public class ToolbarsCollection : IEnumerable
	{
		private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
		private readonly UltraToolbarsManager manager;

		internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		public UltraToolbar this[string key]
		{
			get
			{
				UltraToolbar toolbar = toolbars.Find(t => t.Key == key);
				if (toolbar == null)
					throw new ArgumentException("Key not found: " + key);
				return toolbar;
			}
		}

		public void AddRange(UltraToolbar[] range)
		{
			foreach (UltraToolbar toolbar in range)
			{
				toolbars.Add(toolbar);
				toolbar.Tools.Attach(manager);
			}
		}

		public IEnumerator GetEnumerator() { return toolbars.GetEnumerator(); }
	}

	/// <summary>The strip of the form's edge that holds the toolbars, one toolbar a line.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition position;

		public UltraToolbarsManager ToolbarsManager { get; set; }

		public DockedPosition DockedPosition
		{
			get { return position; }
			set
			{
				position = value;
				Dock = value == DockedPosition.Left ? DockStyle.Left
					: value == DockedPosition.Right ? DockStyle.Right
					: value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
			}
		}

		/// <summary>Adds the strips, the first on top, and keeps the height at that of the visible ones.</summary>
		internal void Stack(List<UltraToolbar> toolbars)
		{
			for (int i = toolbars.Count - 1; i >= 0; i--)
			{
				ToolStrip strip = toolbars[i].Strip;
				strip.Dock = DockStyle.Top;
				Controls.Add(strip);
				strip.VisibleChanged += delegate { Fit(toolbars); };
			}
			Fit(toolbars);
		}

		private void Fit(List<UltraToolbar> toolbars)
		{
			int height = 0;
			foreach (UltraToolbar toolbar in toolbars)
				if (toolbar.Visible)
					height += toolbar.Strip.Height;
			Height = height;
		}
	}

	public class UltraToolbarsManager : Component, ISupportInitialize, IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_SYSKEYDOWN = 0x104;
		private readonly Dictionary<string, List<KeyValuePair<ToolStripItem, ToolBase>>> items = new Dictionary<string, List<KeyValuePair<ToolStripItem, ToolBase>>>();

		public UltraToolbarsManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
			Toolbars = new ToolbarsCollection(this);
			Tools = new ToolsCollection();
			Tools.Attach(this);
		}

		public event ToolClickEventHandler ToolClick;

		public ToolbarsCollection Toolbars { get; private set; }
		public ToolsCollection Tools { get; private set; }
		public ContainerControl DockWithinContainer { get; set; }
		public ImageList ImageListSmall { get; set; }
		/// <summary>
		/// MenuAnimationStyle, ShowFullMenusDelay and Style are only stored: menus open without
		/// animation, always show every item, and keep the default ToolStrip look rather than the
		/// Office 2003 style.
		/// </summary>
		public MenuAnimationStyle MenuAnimationStyle { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public ToolbarStyle Style { get; set; }

		/// <summary>Gives the control a context menu with the tools of the popup menu tool of that key.</summary>
		public void SetContextMenuUltra(Control control, string popupKey)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Opening += delegate(object sender, CancelEventArgs e)
			{
				menu.Items.Clear();
				PopupMenuTool popup = Tools.Find(popupKey) as PopupMenuTool;
				if (popup == null)
					e.Cancel = true;
				else
					AddItems(menu.Items, popup.Tools, true);
			};
			control.ContextMenuStrip = menu;
		}

		public void BeginInit() { }

		/// <summary>Builds the menu bar and the toolbars into the top dock area of the container.</summary>
		public void EndInit()
		{
			if (DockWithinContainer == null)
				return;
			UltraToolbarsDockArea area = null;
			foreach (Control c in DockWithinContainer.Controls)
			{
				UltraToolbarsDockArea a = c as UltraToolbarsDockArea;
				if (a != null && a.ToolbarsManager == this && a.DockedPosition == DockedPosition.Top)
					area = a;
			}
			if (area == null)
			{
				// Only the top dock area is built. Every toolbar gets a line of its own there,
				// whatever its DockedRow and DockedColumn, and none can float or move to another
				// edge. Infragistics places toolbars of one row side by side and lets them dock on
				// any edge or float.
				area = new UltraToolbarsDockArea { ToolbarsManager = this, DockedPosition = DockedPosition.Top };
				DockWithinContainer.Controls.Add(area);
			}
			List<UltraToolbar> ordered = new List<UltraToolbar>();
			foreach (UltraToolbar toolbar in Toolbars)
				ordered.Add(toolbar);
			ordered.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));
			area.SuspendLayout();
			foreach (UltraToolbar toolbar in ordered)
			{
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Text = toolbar.Text;
				strip.GripStyle = toolbar.IsMainMenuBar ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
				AddItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar);
				toolbar.Strip = strip;
				strip.Visible = toolbar.Visible;
				if (toolbar.IsMainMenuBar && DockWithinContainer is Form)
					((Form)DockWithinContainer).MainMenuStrip = (MenuStrip)strip;
			}
			area.Stack(ordered);
			area.ResumeLayout();
			Application.AddMessageFilter(this);
		}

		protected override void Dispose(bool disposing)
		{
			Application.RemoveMessageFilter(this);
			base.Dispose(disposing);
		}

		private void AddItems(ToolStripItemCollection target, ToolsCollection tools, bool inMenu)
		{
			foreach (ToolBase tool in tools)
			{
				if (tool.InstanceProps.IsFirstInGroup && target.Count > 0)
					target.Add(new ToolStripSeparator());
				target.Add(MakeItem(tool, inMenu));
			}
		}

		private ToolStripItem MakeItem(ToolBase tool, bool inMenu)
		{
			ToolStripItem item;
			PopupMenuTool popup = tool.Root as PopupMenuTool;
			if (popup != null)
			{
				ToolStripDropDownItem dropDown;
				if (inMenu)
					dropDown = new ToolStripMenuItem();
				else
				{
					// on a toolbar the main part raises the popup's own key, the arrow opens its tools
					ToolStripSplitButton split = new ToolStripSplitButton();
					split.ButtonClick += delegate { OnClick(tool); };
					dropDown = split;
				}
				AddItems(dropDown.DropDownItems, popup.Tools, true);
				item = dropDown;
			}
			else
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate { OnClick(tool); };
			}
			List<KeyValuePair<ToolStripItem, ToolBase>> list;
			if (!items.TryGetValue(tool.Key, out list))
				items[tool.Key] = list = new List<KeyValuePair<ToolStripItem, ToolBase>>();
			item.Name = tool.Key;
			list.Add(new KeyValuePair<ToolStripItem, ToolBase>(item, tool));
			Apply(item, tool, inMenu);
			return item;
		}

		private void Apply(ToolStripItem item, ToolBase tool, bool inMenu)
		{
			SharedProps shared = tool.SharedProps;
			Image image = null;
			object look = shared.AppearancesSmall.Appearance == null ? null : shared.AppearancesSmall.Appearance.Image;
			if (look is int && ImageListSmall != null && (int)look >= 0 && (int)look < ImageListSmall.Images.Count)
				image = ImageListSmall.Images[(int)look];
			else
				image = look as Image;
			item.Text = shared.Caption ?? tool.Key;
			item.Image = image;
			item.Enabled = shared.Enabled;
			item.ToolTipText = shared.ToolTipText ?? (shared.Caption ?? tool.Key).Replace("&", "");
			item.Visible = tool.InstanceProps.Visible != DefaultableBoolean.False;
			ToolDisplayStyle style = tool.InstanceProps.DisplayStyle != ToolDisplayStyle.Default ? tool.InstanceProps.DisplayStyle : shared.DisplayStyle;
			if (!inMenu)
				item.DisplayStyle = IsBlank(image) || style == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text
					: style == ToolDisplayStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null && shared.Shortcut != Shortcut.None)
				menuItem.ShortcutKeyDisplayString = new KeysConverter().ConvertToString((Keys)(int)shared.Shortcut);
			StateButtonTool state = tool as StateButtonTool;
			if (state != null)
			{
				if (menuItem != null)
					menuItem.Checked = state.Checked;
				else if (item is ToolStripButton)
					((ToolStripButton)item).Checked = state.Checked;
			}
		}

		/// <summary>True for no image or one of a single colour (a placeholder): the toolbar then shows the caption.</summary>
		private static bool IsBlank(Image image)
		{
			Bitmap bitmap = image as Bitmap;
			if (bitmap == null)
				return image == null;
			Color first = bitmap.GetPixel(0, 0);
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y) != first)
						return false;
			return true;
		}

		internal void Refresh(string key)
		{
			List<KeyValuePair<ToolStripItem, ToolBase>> list;
			if (items.TryGetValue(key, out list))
				foreach (KeyValuePair<ToolStripItem, ToolBase> pair in list)
					Apply(pair.Key, pair.Value, pair.Key.IsOnDropDown || pair.Key.Owner is MenuStrip);
		}

		private void OnClick(ToolBase tool)
		{
			if (!tool.SharedProps.Enabled)
				return;
			StateButtonTool state = tool as StateButtonTool;
			if (state != null)
				state.Checked = !state.Checked;
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool));
		}

		/// <summary>Raises the tool whose shortcut is pressed while the container's form is active.</summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
				return false;
			Control target = Control.FromHandle(m.HWnd);
			if (target == null || DockWithinContainer == null || target.FindForm() != DockWithinContainer)
				return false;
			Keys keys = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
			foreach (ToolBase tool in Tools)
			{
				if (tool.SharedProps.Shortcut != Shortcut.None && (Keys)(int)tool.SharedProps.Shortcut == keys && tool.SharedProps.Enabled)
				{
					OnClick(tool);
					return true;
				}
			}
			return false;
		}
	}
}
