/*
 * Hosts one design-time element inside a panel, lets the user move and resize it with the mouse,
 * and keeps a property object in step with it for a property view. CreateControl builds the
 * element from a type name or takes an existing control. SetupEvents then routes the element's
 * mouse and paint events into the panel's own handlers and applies every writable property of the
 * property object. SetProperty maps each property-object name onto the element or onto the panel's
 * geometry and records it, pushing a snapshot onto an undo stack first unless told not to; Undo
 * pops and reapplies one. Dragging runs through OnMouseDown, OnMouseMove and OnMouseUp, and
 * painting draws the selection frame, handles and markers on the element's surface.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using zControls;

namespace VelmeLixDesigner
{
	/// <summary>
	/// The panel is the sizing frame; the hosted element fills it and follows its size in OnResize.
	/// </summary>
	public class zCtlContainer : Panel
	{
		/// <summary>
		/// Either a Windows Forms control or, for the Image type, a Bitmap; code that needs a
		/// control checks with "is Control" first.
		/// </summary>
		private object control = null;
		/// <summary>
		/// Drag reference point in panel client coordinates. It is set on mouse down and advanced
		/// when a right or bottom edge is resized. While it is null, OnMouseMove does not drag.
		/// </summary>
		private MouseEventArgs mouseArgs = null;
		/// <summary>
		/// With the grid on, drags snap to multiples of gridX and gridY. Both must be non-zero,
		/// because OnMouseMove takes remainders by them even when the grid is off.
		/// </summary>
		private bool useGrid = false;
		private int gridX = 8;
		private int gridY = 8;
		/// <summary>
		/// Size of each of the eight handle squares and of the margin around the element;
		/// GetCurHandle and UserControl_Paint both rely on it.
		/// </summary>
		private int handleWidth = 8;
		private int handleHeight = 8;
		private int tabInfoWidth = 24;
		private int tabInfoHeight = 12;
		/// <summary>
		/// Starts true, so a new container shows its frame and handles.
		/// </summary>
		private bool isSelected = true;
		private object propertyObject = null;
		/// <summary>
		/// 0 means a press in the body, which moves the panel; 1 to 8 are the handles numbered by
		/// GetCurHandle. It is cleared on mouse up.
		/// </summary>
		private int currentHandle = 0;
		/// <summary>
		/// The hosted element's child collection; SetSelected expects every item in it to be a
		/// zCtlContainer.
		/// </summary>
		private ControlCollection controls = null;
		/// <summary>
		/// Snapshots of the property object, newest on top. While this is null, CopyProps pushes
		/// nothing.
		/// </summary>
		private Stack undoBuffer = null;
		/// <summary>
		/// True while the body is dragged; OnPaintBackground then draws a thick outline in place of
		/// the hidden element.
		/// </summary>
		private bool isMoving = false;
		private bool isLocked = false;
		private bool showTabIndex = false;
		private bool isInFront = false;
		private Image lockedImage = null;
		/// <summary>
		/// When set, UserControl_Paint returns before drawing any overlay or raising Paint.
		/// </summary>
		private bool isNoPaint = false;

		#region eventhandlers
		/// <summary>
		/// Raised after Undo and after every mouse up, so a property view can reread the property
		/// object.
		/// </summary>
		public event EventHandler UpdateProperties;
		/// <summary>
		/// Hides the inherited Paint event. It is raised last in UserControl_Paint with the
		/// element's paint arguments, so subscribers draw over every overlay.
		/// </summary>
		public new event System.Windows.Forms.PaintEventHandler Paint;
		#endregion eventhandlers

		#region properties
		/// <summary>
		/// Replacing the object does not apply its values to the element; SetAllProps does that.
		/// </summary>
		public object PropertyObject {
			get { return propertyObject;}
			set { propertyObject = value;}
		}
		public object ContainedControl {
			get { return control;}
		}
		public bool UseGrid {
			get { return useGrid;}
			set { useGrid = value;}
		}
		public int GridX {
			get { return gridX;}
			set { gridX = value;}
		}
		public int GridY {
			get { return gridY;}
			set { gridY = value;}
		}
		/// <summary>
		/// Setting either value also deselects every sub-container and repaints.
		/// </summary>
		public bool Selected {
			get { return isSelected;}
			set { SetSelected(value);}
		}
		public ControlCollection SubControls {
			get { return controls;}
		}
		public bool HasSubControls {
			get {
				if(controls == null || controls.Count == 0)
					return false;
				else
					return true;
			}
		}
		/// <summary>
		/// A locked container ignores drags but still changes the cursor, and its frame is drawn
		/// dark red.
		/// </summary>
		public bool Locked {
			get { return isLocked;}
			set { isLocked = value; Invalidate();}
		}
		public Image LockedImage {
			get { return lockedImage;}
			set { lockedImage = value; Invalidate();}
		}
		public bool ShowTabIndex {
			get { return showTabIndex;}
			set { showTabIndex = value; Invalidate();}
		}
		public bool InFront {
			get { return isInFront;}
			set { isInFront = value;}
		}
		public bool NoPaint {
			get { return isNoPaint;}
			set { isNoPaint = value;}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// The default 100 by 50 size is the size CreateControl(string,...) gives the new element,
		/// so set the size before that call.
		/// </summary>
		public zCtlContainer() {
			this.BackColor = Color.Transparent;
			base.Size = new Size(100,50);
			base.Visible = true;
		}

		/// <summary>
		/// Each element accepts both a short name and its full type name, which CopyControl passes.
		/// Unknown names throw ArgumentException with controlType as the parameter name. The
		/// TextBox case sets no property object, so the previous one stays.
		/// </summary>
		public void CreateControl(string controlType,string captionText,string type) {
			switch(controlType) {
				case "zButton":
				case "zControls.zButton":
					control = new zButton(0,0,base.Width,base.Height,captionText);
					propertyObject = new zButtonProps(type);
					break;
				case "zPanel":
				case "zControls.zPanel":
					control = new zPanel(0,0,base.Width,base.Height,captionText);
					propertyObject = new zPanelProps(type);
					controls = ((zPanel)control).Controls;
					break;
				case "zListbox":
				case "zControls.zListbox":
					control = new zListbox(0,0,base.Width,base.Height);
					propertyObject = new zListboxProps(type);
					controls = ((zListbox)control).Controls;
					// Set through reflection, so DesignMode must be a public writable property on
					// that type.
					control.GetType().GetProperty("DesignMode").SetValue(control,true,null);
					break;
				case "Label":
				case "System.Windows.Forms.Label":
					control = new Label();
					((Label)control).Size = new Size(base.Width,base.Height);
					((Label)control).Text = captionText;
					controls = ((Label)control).Controls;
					propertyObject = new LabelProps();
					break;
				case "Image":
				case "System.Drawing.Bitmap":
					control = new Bitmap(base.Width,base.Height);
					propertyObject = new ImageProps();
					break;
				case "Textbox":
				case "System.Windows.Forms.TextBox":
					control = new TextBox();
					break;
				default:
					throw new ArgumentException("Control type not supported!",controlType);
			}
			// Runs last because it needs both the element and its property object in place.
			SetupEvents();
		}
		/// <summary>
		/// The control keeps its own location and size. Forwarded mouse coordinates match the
		/// panel's only while it sits at the panel's origin.
		/// </summary>
		public void CreateControl(System.Windows.Forms.Control newControl,object newPropertyObject) {
			control = newControl;
			controls = newControl.Controls;
			propertyObject = newPropertyObject;
			SetupEvents();
		}

		/// <summary>
		/// Restores through SetAllProps, which passes isCopy false, so restoring pushes nothing.
		/// Example: two SetProperty calls push two snapshots; two Undo calls return true, and a
		/// third returns false with nothing changed.
		/// </summary>
		public bool Undo() {
			if(undoBuffer != null && undoBuffer.Count > 0) {
				SetAllProps(undoBuffer.Pop());
				Refresh();
				if(UpdateProperties != null)
					UpdateProperties(this,new EventArgs());
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// 4 is only the starting capacity; the stack grows, so history is unbounded.
		/// </summary>
		public void ResetUndoBuffer() {
			undoBuffer = new Stack(4);
		}
		/// <summary>
		/// An unknown name or a null property object returns null, the same as a property whose
		/// value is null.
		/// </summary>
		public object GetProperty(string name) {
			try {
				return propertyObject.GetType().GetProperty(name).GetValue(propertyObject,null);
			}
			catch(Exception) {
			}
			return null;
		}
		public void SetProperty(string name,object value) {
			SetProperty(name,value,true);
		}
		/// <summary>
		/// Nothing happens when there is no property object. With isCopy set, the snapshot is
		/// pushed before anything changes.
		/// </summary>
		public void SetProperty(string name,object value,bool isCopy) {
			string controlPropName = null;
			if(propertyObject != null) {
				if(isCopy)
					CopyProps();
				// DeclaredOnly means the property object's exact type must declare
				// TranslatePropName itself. A null result keeps the name, and an empty string
				// keeps the value in the property object alone.
				controlPropName = (string) propertyObject.GetType().InvokeMember("TranslatePropName",BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly,null,propertyObject,new object[]{name});
				if(controlPropName == null)
					controlPropName = name;
				if(controlPropName != "") {
					try {
						// A leading star marks an image property: the element receives the
						// zBitmap's Image, or null to clear it.
						if(controlPropName.StartsWith("*")) {
							if(value == null)
								control.GetType().GetProperty(controlPropName.Substring(1)).SetValue(control,null,null);
							else
								control.GetType().GetProperty(controlPropName.Substring(1)).SetValue(control,((zBitmap)value).Image,null);
						}
						else {
							// Matching is case-sensitive. These six names move or size the panel
							// itself; OnResize passes the size on to the element.
							switch(controlPropName) {
								case "Left":
									Left = (int)value;
									break;
								case "Top":
									Top = (int)value;
									break;
								case "Width":
									Width = (int)value;
									break;
								case "Height":
									Height = (int)value;
									break;
								case "Location":
									Location = (Point)value;
									break;
								case "Size":
									Size = (Size)value;
									break;
								default:
									control.GetType().GetProperty(controlPropName).SetValue(control,value,null);
									break;
							}
						}
						// Reached only after the element accepted the value. A failure above, such
						// as an unknown property or a wrong value type, skips this step and is
						// swallowed.
						propertyObject.GetType().GetProperty(name).SetValue(propertyObject,value,null);
					}
					catch(Exception) {
					}
				}
				else {
					// A change to Visible here leaves the element shown but repaints it, so the
					// hatch from UserControl_Paint appears or disappears.
					propertyObject.GetType().GetProperty(name).SetValue(propertyObject,value,null);
					if(name.ToLower() == "visible") {
						try {
							// Checked first because a Bitmap has no Invalidate method.
							MemberInfo[] mi = control.GetType().GetMember("Invalidate",BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
							if(mi.Length > 0)
								control.GetType().InvokeMember("Invalidate",BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,null,control,null);
						}
						catch(Exception) {
						}
					}
				}
			}
		}

		/// <summary>
		/// Any failure, such as a Bitmap lacking Visible or the mouse events, silently ends the try
		/// block.
		/// </summary>
		private void SetupEvents() {
			try {
				control.GetType().GetProperty("Visible").SetValue(control,true,null);
				control.GetType().GetEvent("MouseDown").AddEventHandler(control,new MouseEventHandler(this.UserControl_MouseDown));
				control.GetType().GetEvent("MouseUp").AddEventHandler(control,new MouseEventHandler(this.UserControl_MouseUp));
				control.GetType().GetEvent("MouseMove").AddEventHandler(control,new MouseEventHandler(this.UserControl_MouseMove));
				control.GetType().GetEvent("MouseHover").AddEventHandler(control,new EventHandler(this.UserControl_MouseHover));
				control.GetType().GetEvent("Click").AddEventHandler(control,new EventHandler(this.UserControl_Click));
				control.GetType().GetEvent("Paint").AddEventHandler(control,new PaintEventHandler(this.UserControl_Paint));
				Controls.Add((System.Windows.Forms.Control)control);
				SetAllProps(propertyObject);
			}
			catch(Exception) {
			}
			// These lines run even after a failure. The fresh stack gives every new element an
			// empty history.
			ResizeRedraw = false;
			undoBuffer = new Stack(4);
		}

		/// <summary>
		/// The snapshot is a new instance built with the parameterless constructor, holding each
		/// writable property's value. A type without that constructor gets no snapshot.
		/// </summary>
		private void CopyProps() {
			if(undoBuffer == null)
				return;
			object newProps = null;

			ConstructorInfo ci = propertyObject.GetType().GetConstructor(Type.EmptyTypes);
			if(ci != null && undoBuffer != null) {
				newProps = ci.Invoke(null);
				PropertyInfo[] pia = propertyObject.GetType().GetProperties();
				foreach(PropertyInfo pi in pia) {
					if(pi.CanWrite) {
						newProps.GetType().GetProperty(pi.Name).SetValue(newProps,propertyObject.GetType().GetProperty(pi.Name).GetValue(propertyObject,null),null);
					}
				}
				undoBuffer.Push(newProps);
			}
		}
		/// <summary>
		/// Only the destination's property object changes; its element keeps what CreateControl
		/// applied. The two property objects need matching property names.
		/// </summary>
		private void CopyProps(ref zCtlContainer destination) {
			PropertyInfo[] pia = propertyObject.GetType().GetProperties();
			object value;
			foreach(PropertyInfo pi in pia) {
				if(pi.CanWrite) {
					value = propertyObject.GetType().GetProperty(pi.Name).GetValue(propertyObject,null);
					destination.PropertyObject.GetType().GetProperty(pi.Name).SetValue(destination.PropertyObject,value,null);
				}
			}
		}
		/// <summary>
		/// The copy is not added to any parent.
		/// </summary>
		public zCtlContainer CopyControl() {
			zCtlContainer copy = new zCtlContainer();
			// The copy is built from the full type name, which the "zControls.*" cases and those of
			// Label, Bitmap and TextBox accept, with the Type of the property object (null when it
			// has none), then takes a writable-property copy; the new container has no undo
			// history beyond its creation.
			copy.CreateControl(ContainedControl.GetType().ToString(),"",(string)GetProperty("Type"));
			CopyProps(ref copy);
			return copy;
		}
		/// <summary>
		/// Each writable property goes through SetProperty without a snapshot, in whatever order
		/// reflection returns them.
		/// </summary>
		public void SetAllProps(object pi_oProps) {
			PropertyInfo[] pia = pi_oProps.GetType().GetProperties();
			foreach(PropertyInfo pi in pia) {
				if(pi.CanWrite) {
					SetProperty(pi.Name,pi.GetValue(pi_oProps,null),false);
				}
			}
		}
		#endregion methods


		#region privatemethods
		/// <summary>
		/// Every child of the hosted element is cast to zCtlContainer and deselected, whichever
		/// value is set.
		/// </summary>
		private void SetSelected(bool value) {
			isSelected = value;
			if(HasSubControls) {
				foreach(System.Windows.Forms.Control item in SubControls) {
					((zCtlContainer)item).Selected = false;
				}
			}
			Invalidate();
		}
		/// <summary>
		/// Hit tests use inclusive bounds, corners first and then edge centres, and the first match
		/// wins. Example at 100 by 50 with 8-pixel handles: x 92–100, y 0–8 gives 2; x 46–54, y 0–8
		/// gives 5; x 0–8, y 21–29 gives 6.
		/// </summary>
		private int GetCurHandle(MouseEventArgs e) {

			int x = e.X;
			int y = e.Y;

			if(x >= 0 && x <= handleWidth && y >= 0 && y <= handleHeight)
				return 1;	// UL
			else if(x >= base.Width - handleWidth && x <= base.Width && y >= 0 && y <= handleHeight)
				return 2;	// UR
			else if(x >= 0 && x <= handleWidth && y >= base.Height - handleHeight && y <= base.Height)
				return 3;	// LL
			else if(x >= base.Width - handleWidth && x <= base.Width && y >= base.Height - handleHeight && y <= base.Height)
				return 4;	// LR
			else if(x >= (base.Width - handleWidth) / 2 && x <= (base.Width - handleWidth) / 2 + handleWidth && y >= 0 && y <= handleHeight)
				return 5;	// UC
			else if(x >= 0 && x <= handleWidth && y >= (base.Height - handleHeight) / 2 && y <= (base.Height - handleHeight) / 2 + handleHeight)
				return 6;	// LC
			else if(x >= base.Width - handleWidth && x <= base.Width && y >= (base.Height - handleHeight) / 2 && y <= (base.Height - handleHeight) / 2 + handleHeight)
				return 7;	// RC
			else if(x >= (base.Width - handleWidth) / 2 && x <= (base.Width - handleWidth) / 2 + handleWidth && y >= base.Height - handleHeight && y <= base.Height)
				return 8;	// BC
			else
				return 0;
		}
		#endregion privatemethods

		#region overrides
		/// <summary>
		/// Focus makes OnGotFocus repaint.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			mouseArgs = e;
			currentHandle = GetCurHandle(e);
			base.OnMouseDown(e);
			Focus();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			currentHandle = 0;
			if(PropertyObject != null && PropertyObject.GetType().GetProperty("Width") != null) {
				// One snapshot per mouse-up, taken before the new geometry is written, so a whole
				// drag undoes as one step. Property objects without geometry, such as ImageProps,
				// are left out.
				CopyProps();
				PropertyObject.GetType().GetProperty("Width").SetValue(propertyObject,Width,null);
				PropertyObject.GetType().GetProperty("Height").SetValue(propertyObject,Height,null);
				PropertyObject.GetType().GetProperty("Left").SetValue(propertyObject,Left,null);
				PropertyObject.GetType().GetProperty("Top").SetValue(propertyObject,Top,null);
			}
			if(UpdateProperties != null)
				UpdateProperties(this,new EventArgs());
			// Moving hid the control to show only the outline; it is restored here. A Bitmap has
			// no Visible and is never hidden.
			if(control is Control)
				control.GetType().GetProperty("Visible").SetValue(control,true,null);
			isMoving = false;
		}
		/// <summary>
		/// The cursor always follows the handle under the pointer. A drag needs the left button, a
		/// prior press and an unlocked container.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			switch(GetCurHandle(e)) {
				case 0:
					Cursor = Cursors.Default;
					break;
				case 1:
				case 4:
					Cursor = Cursors.SizeNWSE;
					break;
				case 2:
				case 3:
					Cursor = Cursors.SizeNESW;
					break;
				case 5:
				case 8:
					Cursor = Cursors.SizeNS;
					break;
				case 6:
				case 7:
					Cursor = Cursors.SizeWE;
					break;
			}

			if(e.Button == MouseButtons.Left && mouseArgs != null && !Locked) {
				// In a body move the panel shifts under the pointer, so the reference can stay.
				// Example: a press at 10,10 and a pointer at 15,12 move the panel 5 right and 2
				// down, and the pointer is again at client 10,10.
				int newX = e.X - mouseArgs.X;
				int newY = e.Y - mouseArgs.Y;

				// Both the current and the reference coordinate are floored to the grid, each axis
				// separately, and the stored reference is replaced. Example with gridX 8: a
				// reference of 10 becomes 8 and a current 21 becomes 16, so newX is 8.
				if(useGrid) {
					if(e.X % gridX != 0) {
						e = new MouseEventArgs(e.Button,e.Clicks,(e.X / gridX) * gridX,e.Y,e.Delta);
						mouseArgs = new MouseEventArgs(mouseArgs.Button,mouseArgs.Clicks,(mouseArgs.X / gridX) * gridX,mouseArgs.Y,mouseArgs.Delta);
						newX = e.X - mouseArgs.X;
					}
					if(e.Y % gridY != 0) {
						e = new MouseEventArgs(e.Button,e.Clicks,e.X,(e.Y / gridY) * gridY,e.Delta);
						mouseArgs = new MouseEventArgs(mouseArgs.Button,mouseArgs.Clicks,mouseArgs.X,(mouseArgs.Y / gridY) * gridY,mouseArgs.Delta);
						newY = e.Y - mouseArgs.Y;
					}
				}

				// A zero step counts as positive; the != 0 checks below make it do nothing.
				bool newXPositiveDelta = newX < 0 ? false : true;
				bool newYPositiveDelta = newY < 0 ? false : true;
				bool newXNegitiveDelta = !newXPositiveDelta;
				bool newYNegitiveDelta  = !newYPositiveDelta;
				newX = Math.Abs(newX);
				newY = Math.Abs(newY);
				// The top and bottom centre handles change height only; the left and right centre
				// handles change width only.
				if(currentHandle == 5 || currentHandle == 8)
					newX = 0;
				if(currentHandle == 6 || currentHandle == 7)
					newY = 0;

				// Layout is suspended so several geometry changes are laid out once, and Refresh
				// repaints during the drag.
				SuspendLayout();

				if(currentHandle == 0) {
					if(control is Control)
						control.GetType().GetProperty("Visible").SetValue(control,false,null);
					isMoving = true;
					if(newXNegitiveDelta && newX != 0) {
						Left -= newX;
					}
					else {
						Left += newX;
					}
					if(newYNegitiveDelta && newY != 0) {
						Top -= newY;
					}
					else {
						Top += newY;
					}
				}
				else {
					isMoving = false;
					// Left-edge handles 1, 3 and 6 shift Left by the width change, so the pointer
					// keeps its client x and the reference stays. Other handles grow rightward and
					// move the reference to the pointer. Example: handle 4 pressed at x 96 and
					// moved to 100 widens the panel by 4, and the reference becomes 100.
					if(e.X % gridX == 0 || !useGrid) {
						if(newXNegitiveDelta && newX != 0) {
							if(currentHandle == 1 || currentHandle == 3 || currentHandle == 6) {
								Width += newX;
								Left -= newX;
							}
							else {
								Width -= newX;
								mouseArgs = e;
							}
						}
						if(newXPositiveDelta && newX != 0) {
							if(currentHandle == 1 || currentHandle == 3 || currentHandle == 6) {
								Width -= newX;
								Left += newX;
							}
							else {
								Width += newX;
								mouseArgs = e;
							}
						}
					}
					// The same rule applies vertically: top-edge handles 1, 5 and 2 move Top along
					// with Height.
					if(e.Y % gridY == 0 || !useGrid) {
						if(newYNegitiveDelta && newY != 0) {
							if(currentHandle == 1 || currentHandle == 5 || currentHandle == 2) {
								Height += newY;
								Top -= newY;
							}
							else {
								Height -= newY;
								mouseArgs = e;
							}
						}
						if(newYPositiveDelta && newY != 0) {
							if(currentHandle == 1 || currentHandle == 5 || currentHandle == 2) {
								Height -= newY;
								Top += newY;
							}
							else {
								Height += newY;
								mouseArgs = e;
							}
						}
					}
				}

				ResumeLayout();
				Refresh();
			}
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus (e);
			Invalidate();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus (e);
			Invalidate();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			// A Bitmap's size is read-only, so only a hosted control follows the panel.
			if(control is Control) {
				control.GetType().GetProperty("Width").SetValue(control,base.Width,null);
				control.GetType().GetProperty("Height").SetValue(control,base.Height,null);
			}
		}
		/// <summary>
		/// The element is hidden during a body drag, so this 4-pixel frame is all that shows of it.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe) {
			base.OnPaintBackground (pe);
			if(isMoving) {
				SolidBrush sb = new SolidBrush(Color.Black);
				pe.Graphics.DrawRectangle(new Pen(sb,4),0,0,Width,Height);
			}
		}
		#endregion overrides

		#region eventHandlers
		/// <summary>
		/// The live cursor position is mapped into the element's client coordinates, so a press on
		/// the element starts a drag just as one on the panel.
		/// </summary>
		void UserControl_MouseDown(object sender, MouseEventArgs e) {
			Point p = ((Control)sender).PointToClient(Cursor.Position);
			OnMouseDown(new MouseEventArgs(e.Button,e.Clicks,p.X,p.Y,e.Delta));
		}
		void UserControl_MouseUp(object sender, MouseEventArgs e) {
			Point p = ((Control)sender).PointToClient(Cursor.Position);
			OnMouseUp(new MouseEventArgs(e.Button,e.Clicks,p.X,p.Y,e.Delta));
		}
		void UserControl_MouseMove(object sender, MouseEventArgs e) {
			Point p = ((Control)sender).PointToClient(Cursor.Position);
			OnMouseMove(new MouseEventArgs(e.Button,e.Clicks,p.X,p.Y,e.Delta));
		}
		void UserControl_MouseHover(object sender, EventArgs e) {}
		void UserControl_Click(object sender, EventArgs e) {}
		/// <summary>
		/// Draws on the element's own surface. The property object must have a Visible property,
		/// while the custom-drawn checks tolerate missing ones.
		/// </summary>
		void UserControl_Paint(object sender, PaintEventArgs pe) {
			if(isNoPaint)
				return;
			// When selected, the base painting gets a rectangle inset by one handle on each side.
			Rectangle rect = ClientRectangle;
			if(Selected)
				rect = new Rectangle(handleWidth,handleHeight,ClientRectangle.Width - (handleWidth * 2),ClientRectangle.Height - (handleHeight * 2));
			using(Graphics g = CreateGraphics())
				base.OnPaint(new PaintEventArgs(g,rect));

			// A design-time Visible of false shows as a light diagonal hatch instead of hiding the
			// element.
			if(PropertyObject.GetType().GetProperty("Visible").GetValue(propertyObject,null).Equals(false)) {
				HatchBrush hb = new HatchBrush(HatchStyle.ForwardDiagonal,Color.LightGray,Color.Transparent);
				pe.Graphics.FillRectangle(hb,handleWidth,handleHeight,Width - (handleWidth * 2),Height - (handleHeight * 2));
			}
			if(Selected) {
				HatchBrush hb = new HatchBrush(HatchStyle.Percent50,Locked ? Color.DarkRed : Color.Black,Color.White);
				// The 6-pixel pen is centred on a rectangle inset by half a handle, so it covers
				// the handle margin.
				pe.Graphics.DrawRectangle(new Pen(hb,6),handleWidth / 2,handleHeight / 2,Width - handleWidth,Height - handleHeight);

				SolidBrush sb = new SolidBrush(Color.White);
				pe.Graphics.FillRectangle(sb,new Rectangle(0,0,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle(Width - handleWidth - 1,0,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle(Width - handleWidth - 1,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle(0,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle((Width - handleWidth) / 2 - 1,0,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle((Width - handleWidth) / 2 - 1,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle(0,(Height - handleHeight) / 2 - 1,handleWidth,handleHeight));
				pe.Graphics.FillRectangle(sb,new Rectangle(Width - handleWidth - 1,(Height - handleHeight) / 2 - 1,handleWidth,handleHeight));
				
				Pen p = new Pen(new SolidBrush(Color.Black),1);
				pe.Graphics.DrawRectangle(p,new Rectangle(0,0,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle(Width - handleWidth - 1,0,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle(Width - handleWidth - 1,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle(0,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle((Width - handleWidth) / 2 - 1,0,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle((Width - handleWidth) / 2 - 1,Height - handleHeight - 1,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle(0,(Height - handleHeight) / 2 - 1,handleWidth,handleHeight));
				pe.Graphics.DrawRectangle(p,new Rectangle(Width - handleWidth - 1,(Height - handleHeight) / 2 - 1,handleWidth,handleHeight));
			}
			else {
				try {
					if(propertyObject.GetType().GetProperty("CustomDrawn").GetValue(propertyObject,null).Equals(true)) {
						bool missingImage = false;
						// The dashed mark is drawn when a custom-drawn control has no image: for
						// buttons all three state images are null, for other types the background
						// image is null.
						if(((string)propertyObject.GetType().GetProperty("Type").GetValue(propertyObject,null)) == "Button") {
							if(propertyObject.GetType().GetProperty("NormalImage").GetValue(propertyObject,null) == null &&
								propertyObject.GetType().GetProperty("ClickedImage").GetValue(propertyObject,null) == null &&
								propertyObject.GetType().GetProperty("FocusedImage").GetValue(propertyObject,null) == null)
								missingImage = true;
						}
						else {
							if(propertyObject.GetType().GetProperty("BackgroundImage").GetValue(propertyObject,null) == null)
								missingImage = true;
						}
						if(missingImage) {
							HatchBrush hb = new HatchBrush(HatchStyle.ZigZag,Color.Black,Color.White);
							pe.Graphics.DrawRectangle(new Pen(hb,2),0,0,Width,Height);
						}
					}
				}
				catch(Exception) {
				}
			}

			// A black badge at the top right, inside the margin, shows the TabIndex; the contained
			// object must be a Control.
			if(ShowTabIndex) {
				SolidBrush sb = new SolidBrush(Color.Black);
				pe.Graphics.FillRectangle(sb,new Rectangle(Width - (tabInfoWidth + handleWidth),handleHeight,tabInfoWidth,tabInfoHeight));
				sb = new SolidBrush(Color.White);
				string tabIndex = ((Control)ContainedControl).TabIndex.ToString();
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				pe.Graphics.DrawString(tabIndex,new Font("Arial",8f),sb,new RectangleF(Width - (tabInfoWidth + handleWidth),handleHeight,tabInfoWidth,tabInfoHeight),sf);
			}
			// Drawn at its natural size 3 pixels in from the corner, over the frame.
			if(Locked && LockedImage != null) {
				pe.Graphics.DrawImage(LockedImage,3,3,LockedImage.Width,LockedImage.Height);
			}
			if(Paint != null)
				Paint(this,pe);
		}
		#endregion eventHandlers
	}
}
