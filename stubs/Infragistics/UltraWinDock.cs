// Stand-in for the commercial Infragistics dock manager (no package is served), built on WinForms.
// It lays out each docked area of panes when the host's window is created: a tab group becomes a
// TabControl, a control pane a captioned panel, and the panes of an area stack from top to bottom
// with splitters between them. Floating, pinning and moving panes are not offered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Docked layout is built each time the host's window handle is created after EndInit, from
	/// whatever DockAreas hold then. Each area that is not floating and has panes reuses or adds a
	/// WindowDockingArea owned by this manager on its edge, clears it and passes its panes to Fill.
	/// Fill turns a tab group into a TabControl and otherwise stacks the panes with splitters.
	/// Place then nests a group's panes through Fill again, or docks a control pane's control to
	/// fill its cell, and puts a caption label on control panes but not on tab pages.
	/// </summary>
	public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
	public enum ChildPaneStyle { VerticalSplit, HorizontalSplit, TabGroup }
	public enum CaptionStyle { Default, NonClientArea }

	public abstract class DockablePaneBase
	{
		public Size Size { get; set; }
		public string Text { get; set; }
	}

	public class DockablePanesCollection : IEnumerable
	{
		private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();

		public int Count { get { return panes.Count; } }
		public DockablePaneBase this[int index] { get { return panes[index]; } }
		public void AddRange(DockablePaneBase[] range) { panes.AddRange(range); }
		public IEnumerator GetEnumerator() { return panes.GetEnumerator(); }
	}

	public class DockableControlPane : DockablePaneBase
	{
		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { }

		public Control Control { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
	}

	public class DockableGroupPane : DockablePaneBase
	{
		public DockableGroupPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { }

		public ChildPaneStyle ChildPaneStyle { get; set; }
		public DockablePanesCollection Panes { get; } = new DockablePanesCollection();
	}

	public class DockAreaPane : DockablePaneBase
	{
		public DockAreaPane(DockedLocation location, Guid id) { DockedLocation = location; }

		public DockedLocation DockedLocation { get; private set; }
		public Guid DockedBefore { get; set; }
		public DockablePanesCollection Panes { get; } = new DockablePanesCollection();
		public int SelectedTabIndex { get; set; }
		public Point FloatingLocation { get; set; }
	}

	public class DockAreasCollection : IEnumerable
	{
		private readonly List<DockAreaPane> areas = new List<DockAreaPane>();

		public void AddRange(DockAreaPane[] range) { areas.AddRange(range); }
		public IEnumerator GetEnumerator() { return areas.GetEnumerator(); }
	}

	/// <summary>Base of the controls the dock manager owns.</summary>
	public class DockControlBase : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public class UnpinnedTabArea : DockControlBase { }
	public class AutoHideControl : DockControlBase { }
	public class DockableWindow : DockControlBase { }
	public class WindowDockingArea : DockControlBase { }

	public class UltraDockManager : Component, ISupportInitialize
	{
		public UltraDockManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public UIElementButtonStyle CaptionButtonStyle { get; set; }
		public CaptionStyle CaptionStyle { get; set; }
		public DockAreasCollection DockAreas { get; } = new DockAreasCollection();
		public ContainerControl HostControl { get; set; }
		public bool ShowCloseButton { get; set; }
		public bool ShowPinButton { get; set; }
		public int SplitterBarWidth { get; set; } = 4;

		public void BeginInit() { }

		public void EndInit()
		{
			if (HostControl != null)
				HostControl.HandleCreated += delegate { Layout(); };
		}

		private void Layout()
		{
			foreach (DockAreaPane area in DockAreas)
			{
				if (area.DockedLocation == DockedLocation.Floating || area.Panes.Count == 0)
					continue;
				DockStyle side = area.DockedLocation == DockedLocation.DockedLeft ? DockStyle.Left
					: area.DockedLocation == DockedLocation.DockedTop ? DockStyle.Top
					: area.DockedLocation == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Right;
				WindowDockingArea host = null;
				foreach (Control c in HostControl.Controls)
					if (c is WindowDockingArea && ((WindowDockingArea)c).Owner == this && c.Dock == side)
						host = (WindowDockingArea)c;
				if (host == null)
				{
					host = new WindowDockingArea { Owner = this, Dock = side, Size = area.Size };
					HostControl.Controls.Add(host);
				}
				host.SuspendLayout();
				host.Controls.Clear();
				Fill(host, area.Panes, ChildPaneStyle.HorizontalSplit);
				host.ResumeLayout();
			}
		}

		/// <summary>Puts the panes into the parent: as tabs, or stacked with splitters, the first filling the rest.</summary>
		private void Fill(Control parent, DockablePanesCollection panes, ChildPaneStyle style)
		{
			if (style == ChildPaneStyle.TabGroup)
			{
				TabControl tabs = new TabControl { Dock = DockStyle.Fill };
				foreach (DockablePaneBase pane in panes)
				{
					TabPage page = new TabPage(pane.Text);
					Place(page, pane, false);
					tabs.TabPages.Add(page);
				}
				parent.Controls.Add(tabs);
				return;
			}
			// controls added later dock first, so the first pane fills what the later ones leave
			for (int i = 0; i < panes.Count; i++)
			{
				if (i > 0)
					parent.Controls.Add(new Splitter { Dock = DockStyle.Bottom, Height = SplitterBarWidth });
				Panel cell = new Panel { Dock = i == 0 ? DockStyle.Fill : DockStyle.Bottom, Height = panes[i].Size.Height };
				Place(cell, panes[i], true);
				parent.Controls.Add(cell);
			}
		}

		private void Place(Control cell, DockablePaneBase pane, bool caption)
		{
			DockableControlPane controlPane = pane as DockableControlPane;
			DockableGroupPane group = pane as DockableGroupPane;
			if (group != null)
				Fill(cell, group.Panes, group.ChildPaneStyle);
			else if (controlPane != null && controlPane.Control != null)
			{
				controlPane.Control.Dock = DockStyle.Fill;
				cell.Controls.Add(controlPane.Control);
			}
			if (caption && controlPane != null)
			{
				Label title = new Label { Text = pane.Text, Dock = DockStyle.Top, Height = 18, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
				cell.Controls.Add(title);
			}
		}
	}
}
