/*
 * Turns a set of bound child controls into a simple designer. Clicking a control selects it,
 * records an outline rectangle and places nine small picture boxes on its parent: eight resize
 * grips and one move grip. Dragging a grip hands the drag to Windows by sending a non-client
 * button-down with a hit-test code, so the system's own size or move loop does the work. The
 * selected control's paint, resize and move events then reposition the grips. Arrow keys nudge or
 * resize by one pixel, and Delete and Ctrl+C are reported through events. BoundControls must be
 * filled and BindControls called before selection works, because the selected control's parent is
 * looked up in that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using melviRia;

namespace Calsaria.Mts.App
{
    public class CControlHandler
    {
        /// <summary>
        /// Slots 0 to 7 are the resize grips clockwise from top-left, in the same order as
        /// arrLocations, and slot 8 is the move grip. They are recreated on each selection and
        /// disposed when another control is selected or on deselection.
        /// </summary>
        private PictureBox[] arrGrabBoxes = new PictureBox[9];
        /// <summary>
        /// These flags are set on mouse-down over a grip and cleared once the system drag loop has
        /// ended, so moving the mouse over a grip without a press does nothing.
        /// </summary>
        private bool blnIsMouseOnHandle = false;
        private bool blnIsMouseOnMove = false;
        /// <summary>
        /// The selected control and the container that holds its grips; the parent comes from the
        /// SBoundControl entry whose control matches.
        /// </summary>
        private Control ctlActiveControl = null;
        private Control ctlActiveParent = null;
        private List<SBoundControl> lstBoundControls = new List<SBoundControl>();
        private bool blnCanDeselect = true;

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with one of these hit-test codes makes Windows treat the press
        /// as if it landed on that border or on the caption, which starts its built-in resize or
        /// move loop.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTBORDER = 18;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        private const int HTCAPTION = 2;
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;

        /// <summary>
        /// Scratch values shared by OnControlMouseDown and PaintResize for computing grip
        /// positions.
        /// </summary>
        private int intHorizontalMidPoint;
        private int intVerticalMidPoint;
        private Point[] arrLocations;
        /// <summary>
        /// The selected control's bounds grown by one pixel on each side, or null when nothing is
        /// selected.
        /// </summary>
        private Rectangle? rectBoundingRectangle;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetCapture")]
        private static extern IntPtr GetCapture();

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Returns the live list rather than a copy; entries added to it are hooked up only when
        /// BindControls runs.
        /// </summary>
        public List<SBoundControl> BoundControls { get { return lstBoundControls; } }
        public Rectangle? BoundingRectangle { get { return rectBoundingRectangle; } }
        public bool CanDeselect { get { return blnCanDeselect; } }

        public event EventHandler SelectedControlChanged;
        public event EventHandler ControlSizeChanged;
        public event EventHandler ControlMoved;
        public event EventHandler ControlDeleted;
        public event EventHandler ControlCopied;
        public event EventHandler TextChanged;
        public event MouseEventHandler ContextMenuRequest;

        /// <summary>
        /// Hooks the mouse, paint, resize, move, key and text events of every control currently in
        /// the list; controls added afterwards need BindControl or another call.
        /// </summary>
        public void BindControls()
        {
            foreach (SBoundControl b in lstBoundControls)
            {
                Control ctl = b.ctlControl;
                ctl.MouseDown += new MouseEventHandler(ctl_MouseDown);
                ctl.Paint += new PaintEventHandler(ctl_Paint);
                ctl.Resize += new EventHandler(ctl_Resize);
                ctl.Move += new EventHandler(ctl_Move);
                ctl.KeyDown += new KeyEventHandler(ctl_KeyDown);
                ctl.TextChanged += new EventHandler(ctl_TextChanged);
            }
        }

        /// <summary>
        /// Hooks a single control without adding it to BoundControls, so its parent can only be
        /// found on selection if it is also in that list.
        /// </summary>
        public void BindControl(Control ctl)
        {
            ctl.MouseDown += new MouseEventHandler(ctl_MouseDown);
            ctl.Paint += new PaintEventHandler(ctl_Paint);
            ctl.Resize += new EventHandler(ctl_Resize);
            ctl.Move += new EventHandler(ctl_Move);
            ctl.KeyDown += new KeyEventHandler(ctl_KeyDown);
            ctl.TextChanged += new EventHandler(ctl_TextChanged);
        }

        /// <summary>
        /// Selects a control from code by faking a left click at (0,0); since the button is not
        /// Right, no context menu request is raised.
        /// </summary>
        public void FocusControl(Control ctl)
        {
            OnControlMouseDown(ctl, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
        }

        /// <summary>
        /// Acts only when something is selected. Disposing the grips takes them off the parent, and
        /// the parent is invalidated so it repaints.
        /// </summary>
        public void DeselectAll()
        {
            if (ctlActiveControl != null && blnCanDeselect)
            {
                ctlActiveControl = null;
                rectBoundingRectangle = null;
                foreach (PictureBox picGrabBox in arrGrabBoxes) picGrabBox.Dispose();

                ctlActiveParent.Invalidate();
            }
        }

        /// <summary>
        /// Builds the grips at the positions already in arrLocations, so arrLocations and
        /// ctlActiveParent must be set first. Each resize grip keeps its hit-test code in Tag and
        /// gets the cursor for its corner or edge.
        /// </summary>
        private void AddDragHandles()
        {
            Cursor[] arrCursors = new Cursor[8] { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE };
            int[] arrHotSpots = new int[8] { HTTOPLEFT, HTTOP, HTTOPRIGHT, HTRIGHT, HTBOTTOMRIGHT, HTBOTTOM, HTBOTTOMLEFT, HTLEFT };
            for (int intCounter = 0; intCounter < 8; intCounter++)
            {
                arrGrabBoxes[intCounter] = new PictureBox();
                arrGrabBoxes[intCounter].BackColor = Color.White;
                arrGrabBoxes[intCounter].Size = new Size(6, 6);
                arrGrabBoxes[intCounter].BorderStyle = BorderStyle.FixedSingle;
                arrGrabBoxes[intCounter].Location = arrLocations[intCounter];
                arrGrabBoxes[intCounter].Cursor = arrCursors[intCounter];
                arrGrabBoxes[intCounter].Tag = arrHotSpots[intCounter];
                ctlActiveParent.Controls.Add(arrGrabBoxes[intCounter]);
                // Raising each grip keeps it above its siblings, including the selected control,
                // so it receives the clicks.
                arrGrabBoxes[intCounter].BringToFront();

                arrGrabBoxes[intCounter].MouseDown += new MouseEventHandler(ctlResize_MouseDown);
                arrGrabBoxes[intCounter].MouseMove += new MouseEventHandler(ctlResize_MouseMove);
            }

            // The move grip is larger, shows an image and has no Tag, because its handler always
            // sends HTCAPTION.
            arrGrabBoxes[8] = new PictureBox();
            arrGrabBoxes[8].Size = new Size(15, 15);
            arrGrabBoxes[8].BorderStyle = BorderStyle.None;
            arrGrabBoxes[8].Location = arrLocations[8];
            arrGrabBoxes[8].Cursor = Cursors.SizeAll;
            arrGrabBoxes[8].Image = Properties.Resources.img_move;
            ctlActiveParent.Controls.Add(arrGrabBoxes[8]);
            arrGrabBoxes[8].BringToFront();
            arrGrabBoxes[8].MouseDown += new MouseEventHandler(ctlMove_MouseDown);
            arrGrabBoxes[8].MouseMove += new MouseEventHandler(ctlMove_MouseMove);
        }

        private void ctlResize_MouseDown(object sender, MouseEventArgs e)
        {
            blnIsMouseOnHandle = true;
        }

        private void ctlResize_MouseMove(object sender, MouseEventArgs e)
        {
            OnGrabResizeControlMouseMove(sender);
        }

        /// <summary>
        /// ReleaseCapture drops the capture the grip took on mouse-down, so the non-client message
        /// can start a fresh system drag on the selected control. SendMessage returns only when
        /// that loop ends, so a zero GetCapture afterwards means the drag is over and the size
        /// change is reported.
        /// </summary>
        private void OnGrabResizeControlMouseMove(object sender)
        {
            if (blnIsMouseOnHandle)
            {
                ReleaseCapture();

                // For example, the top-right grip carries HTTOPRIGHT (14), so the control is
                // resized from that corner.
                SendMessage(ctlActiveControl.Handle, WM_NCLBUTTONDOWN, new IntPtr(Convert.ToInt32(((PictureBox)sender).Tag)), IntPtr.Zero);
                if (GetCapture() == IntPtr.Zero)
                {
                    blnIsMouseOnHandle = false;
                    if (ControlSizeChanged != null) ControlSizeChanged(ctlActiveControl, new EventArgs());
                }

                // Lets queued paint and layout messages run so the grips and outline catch up with
                // the new size.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Recomputes all nine grip positions from the selected control's current bounds and moves
        /// the existing boxes there; the boxes must already exist from AddDragHandles.
        /// </summary>
        private void PaintResize()
        {
            if (ctlActiveControl == null) return;

            intHorizontalMidPoint = Convert.ToInt32(ctlActiveControl.Left + (ctlActiveControl.Width / 2));
            intVerticalMidPoint = Convert.ToInt32(ctlActiveControl.Top + (ctlActiveControl.Height / 2));
            // Grips are 6 by 6, so -3 centres them on the left and top edges, while Right and
            // Bottom, which lie one past the last pixel, use -2. With Left 100, Top 50, Width 40
            // and Height 20, the midpoints are 120 and 60, top-left lands at (97,47), bottom-right
            // at (138,68) and the move grip at (109,40).
            arrLocations = new Point[9] { new Point(ctlActiveControl.Left - 3, ctlActiveControl.Top - 3),//Top Left
                                          new Point(intHorizontalMidPoint - 3, ctlActiveControl.Top - 3),//Top
                                          new Point(ctlActiveControl.Right - 2, ctlActiveControl.Top - 3),//Top Right
                                          new Point(ctlActiveControl.Right - 2, intVerticalMidPoint - 3),//Right
                                          new Point(ctlActiveControl.Right - 2, ctlActiveControl.Bottom - 2),//Bottom Right
                                          new Point(intHorizontalMidPoint - 3, ctlActiveControl.Bottom - 2),//Bottom
                                          new Point(ctlActiveControl.Left - 3, ctlActiveControl.Bottom - 2),//Bottom Left
                                          new Point(ctlActiveControl.Left - 3, intVerticalMidPoint - 3),//Left
                                          new Point(ctlActiveControl.Left + 9, ctlActiveControl.Top - 10)//Move
                                        };

            for (int intCounter = 0; intCounter <= 8; intCounter++) arrGrabBoxes[intCounter].Location = arrLocations[intCounter];
        }

        private void ctlMove_MouseDown(object sender, MouseEventArgs e)
        {
            blnIsMouseOnMove = true;
        }

        private void ctlMove_MouseMove(object sender, MouseEventArgs e)
        {
            OnGrabMoveControlMouseMove(sender);
        }

        /// <summary>
        /// Same approach as the resize grips, but always with HTCAPTION, which makes Windows move
        /// the selected control instead of sizing it.
        /// </summary>
        private void OnGrabMoveControlMouseMove(object sender)
        {
            if (blnIsMouseOnMove)
            {
                bool blnFunctionReturn = ReleaseCapture();

                SendMessage(ctlActiveControl.Handle, WM_NCLBUTTONDOWN, new IntPtr(HTCAPTION), IntPtr.Zero);
                if (GetCapture() == IntPtr.Zero)
                {
                    blnIsMouseOnMove = false;
                    // After a move the grips are raised again so they stay above the moved
                    // control.
                    foreach (PictureBox picBox in arrGrabBoxes) picBox.BringToFront();
                    if (ControlMoved != null) ControlMoved(ctlActiveControl, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Paints of controls other than the selected one are ignored.
        /// </summary>
        private void OnControlPaint(object sender)
        {
            if (sender.Equals(ctlActiveControl))
            {
                DrawBoundingRectangle();
                PaintResize();
            }
        }

        /// <summary>
        /// Invalidating the control and recomputing the outline and grips keeps them attached while
        /// the system resize loop changes the bounds.
        /// </summary>
        private void OnControlResize()
        {
            if (ctlActiveControl == null)
                return;

            ctlActiveControl.Invalidate();
            DrawBoundingRectangle();
            PaintResize();
        }

        /// <summary>
        /// Same refresh as on resize, driven by each Move event during the system move loop or an
        /// arrow-key nudge.
        /// </summary>
        private void OnControlMove()
        {
            if (ctlActiveControl == null)
                return;

            ctlActiveControl.Invalidate();
            DrawBoundingRectangle();
            PaintResize();
        }

        /// <summary>
        /// Drops the selected control's entry from BoundControls and raises ControlDeleted with the
        /// control as sender; here the control stays selected and on its parent.
        /// </summary>
        private void OnControlDelete()
        {
            SBoundControl b = lstBoundControls.FirstOrDefault(c => c.ctlControl.Equals(ctlActiveControl));
            lstBoundControls.Remove(b);

            if (ControlDeleted != null) ControlDeleted(ctlActiveControl, new EventArgs());
        }

        /// <summary>
        /// Selection runs in this order: invalidate the old parent, compute grip positions for the
        /// new control, dispose the old grips, switch the active control, look up its parent, store
        /// the outline, build the grips and raise the events. The old grips must be disposed before
        /// AddDragHandles overwrites the array slots.
        /// </summary>
        private void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            if (ctlActiveControl != null)
                ctlActiveParent.Invalidate();

            Control ctlNewActiveControl = (Control)sender;
            intHorizontalMidPoint = Convert.ToInt32(ctlNewActiveControl.Left + (ctlNewActiveControl.Width / 2));
            intVerticalMidPoint = Convert.ToInt32(ctlNewActiveControl.Top + (ctlNewActiveControl.Height / 2));
            arrLocations = new Point[9] { new Point(ctlNewActiveControl.Left - 3, ctlNewActiveControl.Top - 3),//Top Left
                                          new Point(intHorizontalMidPoint - 3, ctlNewActiveControl.Top - 3),//Top
                                          new Point(ctlNewActiveControl.Right - 2, ctlNewActiveControl.Top - 3),//Top Right
                                          new Point(ctlNewActiveControl.Right - 2, intVerticalMidPoint - 3),//Right
                                          new Point(ctlNewActiveControl.Right - 2, ctlNewActiveControl.Bottom - 2),//Bottom Right
                                          new Point(intHorizontalMidPoint - 3, ctlNewActiveControl.Bottom - 2),//Bottom
                                          new Point(ctlNewActiveControl.Left - 3, ctlNewActiveControl.Bottom - 2),//Bottom Left
                                          new Point(ctlNewActiveControl.Left - 3, intVerticalMidPoint - 3),//Left
                                          new Point(ctlNewActiveControl.Left + 9, ctlNewActiveControl.Top - 10)//Move  
                                        };

            // Guarded because on the first selection the array still holds nulls.
            if (ctlActiveControl != null)
                foreach (PictureBox picGrabBox in arrGrabBoxes)
                    picGrabBox.Dispose();
            ctlActiveControl = ctlNewActiveControl;

            // If no entry matches, ctlActiveParent keeps its previous value.
            foreach (SBoundControl c in lstBoundControls)
            {
                if (c.ctlControl.Equals(ctlActiveControl))
                {
                    ctlActiveParent = c.ctlParent;
                    break;
                }
            }

            DrawBoundingRectangle();
            AddDragHandles();
            if (SelectedControlChanged != null) SelectedControlChanged(sender, new EventArgs());
            // A right click both selects the control and asks for a context menu, passing on the
            // original mouse arguments.
            if (e.Button == MouseButtons.Right && ContextMenuRequest != null) ContextMenuRequest(sender, e);
        }

        /// <summary>
        /// Arrow keys move the control by one pixel or, with Shift held, change its size by one
        /// pixel, and each change is followed by ControlMoved or ControlSizeChanged.
        /// </summary>
        private void OnControlKeyDown(KeyEventArgs e)
        {
            if (ctlActiveControl == null) return;

            switch (e.KeyCode)
            {
                case Keys.Delete:
                    OnControlDelete();
                    break;
                case Keys.Right:
                    // The right edge must stay inside the parent's width. At Left 90 and Width 10
                    // in a 100-wide parent, the sum 100 is not below 100, so neither moving nor
                    // widening happens.
                    if (ctlActiveControl.Left + ctlActiveControl.Width < ctlActiveParent.Width)
                    {
                        if (e.Shift)
                        {
                            ctlActiveControl.Width++;
                            ControlSizeChanged(ctlActiveControl, new EventArgs());
                        }
                        else
                        {
                            ctlActiveControl.Left++;
                            ControlMoved(ctlActiveControl, new EventArgs());
                        }
                    }
                    break;
                case Keys.Left:
                    // Shift+Left narrows the control rather than widening it; both moving and
                    // narrowing need Left above 0.
                    if (ctlActiveControl.Left > 0 && ctlActiveControl.Width > 0)
                    {
                        if (e.Shift)
                        {
                            ctlActiveControl.Width--;
                            ControlSizeChanged(ctlActiveControl, new EventArgs());
                        }
                        else
                        {
                            ctlActiveControl.Left--;
                            ControlMoved(ctlActiveControl, new EventArgs());
                        }
                    }
                    break;
                case Keys.Up:
                    // Shift+Up reduces the height, mirroring Shift+Left.
                    if (ctlActiveControl.Top > 0 && ctlActiveControl.Height > 0)
                    {
                        if (e.Shift)
                        {
                            ctlActiveControl.Height--;
                            ControlSizeChanged(ctlActiveControl, new EventArgs());
                        }
                        else
                        {
                            ctlActiveControl.Top--;
                            ControlMoved(ctlActiveControl, new EventArgs());
                        }
                    }
                    break;
                case Keys.Down:
                    if (ctlActiveControl.Top + ctlActiveControl.Height < ctlActiveParent.Height)
                    {
                        if (e.Shift)
                        {
                            ctlActiveControl.Height++;
                            ControlSizeChanged(ctlActiveControl, new EventArgs());
                        }
                        else
                        {
                            ctlActiveControl.Top++;
                            ControlMoved(ctlActiveControl, new EventArgs());
                        }
                    }
                    break;

                // Ctrl+C only raises ControlCopied; any copying is left to the subscriber.
                case Keys.C:
                    if (e.Control)
                    {
                        if (ControlCopied != null) ControlCopied(ctlActiveControl, new EventArgs());
                    }
                    break;
            }

            // Flushes pending messages so the repaint from the change shows before the next key.
            Application.DoEvents();
        }

        /// <summary>
        /// Stores the selected control's bounds grown by one pixel on every side, in parent
        /// coordinates; bounds (10,10,50,20) become (9,9,52,22). The parent is invalidated so it
        /// repaints.
        /// </summary>
        private void DrawBoundingRectangle()
        {
            if (ctlActiveControl == null) return;

            Rectangle rectBounds = ctlActiveControl.Bounds;
            rectBounds.Inflate(1, 1);
            rectBoundingRectangle = rectBounds;
            ctlActiveParent.Invalidate();
        }

        /// <summary>
        /// Unhooks the mouse, paint, resize and move handlers from every listed control and empties
        /// the list; the grips and the selection are left as they are.
        /// </summary>
        public void Dispose()
        {
            foreach (SBoundControl b in lstBoundControls)
            {
                b.ctlControl.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                b.ctlControl.Paint -= new PaintEventHandler(ctl_Paint);
                b.ctlControl.Resize -= new EventHandler(ctl_Resize);
                b.ctlControl.Move -= new EventHandler(ctl_Move);
            }
            lstBoundControls.Clear();
        }

        private void ctl_Paint(object sender, PaintEventArgs e)
        {
            OnControlPaint(sender);
        }

        private void ctl_MouseDown(object sender, MouseEventArgs e)
        {
            OnControlMouseDown(sender, e);
        }

        private void ctl_Resize(object sender, EventArgs e)
        {
            OnControlResize();
        }

        private void ctl_Move(object sender, EventArgs e)
        {
            OnControlMove();
        }

        private void ctl_KeyDown(object sender, KeyEventArgs e)
        {
            OnControlKeyDown(e);
        }

        /// <summary>
        /// Raised with this handler as sender rather than the control whose text changed.
        /// </summary>
        private void ctl_TextChanged(object sender, EventArgs e)
        {
            if (TextChanged != null) TextChanged(this, new EventArgs());
        }
    }
}
