/*
 * Draws a fixed-size 48×28 checkbox as a pill-shaped on/off switch, painting everything itself in
 * OnPaint. The mouse and enabled handlers only record a PushButtonState in a shared field and call
 * Invalidate. OnPaint then reads that state, the Checked value, and the dark-theme and highlight
 * flags to pick colours, thumb size and thumb side. The theme and highlight setters do not
 * invalidate, so a change to them shows at the next repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TelvaLio.Controls
{
    public class ctrl_ToogleSwitch : CheckBox
    {
        /// <summary>
        /// Selects the dark palette: lighter greys and white outlines instead of black-tinted ones,
        /// and a black thumb when checked instead of white.
        /// </summary>
        bool m_bDarkTheme;
        /// <summary>
        /// When false, the checked state reuses the unchecked fill, border and thumb colour, so
        /// only the thumb's side shows the value.
        /// </summary>
        bool m_HighlightTrue = true;
        /// <summary>
        /// When true, OnPaint skips the dashed focus outline even while the control has focus.
        /// </summary>
        bool m_DisableSelection;

        public bool DarkTheme
        {
            get { return m_bDarkTheme; }
            set { m_bDarkTheme = value; }
        }

        public bool HighlightTrue
        {
            get { return m_HighlightTrue; }
            set { m_HighlightTrue = value; }
        }
        
        /// <summary>
        /// The LicenseManager check also reports design time in cases where DesignMode is still
        /// false, such as during construction, so the mouse handlers leave the visual state alone
        /// in the designer.
        /// </summary>
        protected bool IsInDesignMode
        {
            get { return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        public bool DisableSelection
        {
            get { return m_DisableSelection; }
            set { m_DisableSelection = value; }
        }

        /// <summary>
        /// The interaction state that picks the colours and thumb size in OnPaint. It is written by
        /// the mouse handlers and OnEnabledChanged.
        /// </summary>
        private PushButtonState m_State = PushButtonState.Normal;

        public ctrl_ToogleSwitch()
        {
            InitializeComponent();

            // OnPaint clears and redraws the whole control each time, so double buffering keeps
            // that from flickering.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Equal minimum and maximum sizes pin the control at 48×28, which the fixed pixel offsets
        /// in OnPaint depend on.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            MaximumSize = new Size(48, 28);
            MinimumSize = new Size(48, 28);
            Size = new Size(48, 28);
            ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Int32 w1 = Width - 1;
            Int32 h1 = Height - 1;

            // At 48×28, s1 is (0,0,47,27), the focus box s2 is (1,1,47,25), and the track box s3
            // is (4,4,39,19).
            var s1 = new Rectangle(0, 0, w1, h1);
            var s2 = new Rectangle(1, 1, w1, h1 - 2);
            var s3 = new Rectangle(4, 4, w1 - 8, h1 - 8);

            // These are the thumb centres at that size: left (13,13) for unchecked and right
            // (33,13) for checked.
            var ln = new Point(s1.Height / 2, s1.Height / 2);
            var rn = new Point(s1.Width - 1 - s1.Height / 2, s1.Height / 2);

            // The parent's BackColor is forced to full alpha, so a translucent parent colour still
            // gives an opaque clear. Without a parent, the themed parent background is drawn
            // instead.
            if (Parent != null)
                e.Graphics.Clear(Color.FromArgb(255, Parent.BackColor));
            else
                ButtonRenderer.DrawParentBackground(e.Graphics, s1, this);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;

            using (var path = new GraphicsPath())
            {
                path.StartFigure();
                // Arcs of diameter 18 at x=4 and x=25 give semicircular ends, forming a capsule
                // from x 4 to 43 and y 4 to 22.
                Int32 acr = s3.Height - 1;
                path.AddArc(s3.X, s3.Y, acr, acr, 270, -180);
                path.AddArc(s3.X + s3.Width - acr, s3.Y, acr, acr, 90, -180);
                path.CloseFigure();
                var gray = m_bDarkTheme ? 200 : 154;

                // The pens and brushes start transparent. A state that does not set one leaves
                // that part invisible, such as the border pen and the unchecked fill when
                // disabled.
                using (var pen = new Pen(Color.Transparent))
                using (var borderPen = new Pen(Color.Transparent))
                using (var uncheckedBackBrush = new SolidBrush(Color.Transparent))
                using (var checkedBackBrush = new SolidBrush(Color.Transparent))
                using (var thumbBrush = new SolidBrush(Color.FromArgb(gray, gray, gray)))
                    using (var thumbBorderBrush = m_bDarkTheme
                        ? new SolidBrush(Color.FromArgb(255, Color.Black))
                        : new SolidBrush(Color.FromArgb(255, Color.White)))
                    {
                        switch (m_State)
                        {
                            case PushButtonState.Pressed:
                                pen.Color = m_bDarkTheme
                                    ? Color.FromArgb(138, Color.White)
                                    : Color.FromArgb(113, 0, 0, 0);
                                uncheckedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(17, Color.White)
                                    : Color.FromArgb(23, 0, 0, 0);
                                checkedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(204, 96, 205, 255)
                                    : Color.FromArgb(204, 0, 95, 184);

                                break;
                            case PushButtonState.Hot:
                                pen.Color = m_bDarkTheme
                                    ? Color.FromArgb(138, Color.White)
                                    : Color.FromArgb(113, 0, 0, 0);
                                uncheckedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(10, Color.White)
                                    : Color.FromArgb(14, 0, 0, 0);
                                checkedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(229, 96, 205, 255)
                                    : Color.FromArgb(229, 0, 95, 184);
                                break;
                            case PushButtonState.Normal:
                            case PushButtonState.Default:
                                pen.Color = m_bDarkTheme
                                    ? Color.FromArgb(138, Color.White)
                                    : Color.FromArgb(113, Color.Black);
                                uncheckedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(25, Color.Black)
                                    : Color.FromArgb(6, Color.Black);
                                checkedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(96, 205, 255)
                                    : Color.FromArgb(0, 95, 184);
                                break;
                            case PushButtonState.Disabled:
                                pen.Color = m_bDarkTheme
                                    ? Color.FromArgb(40, Color.White)
                                    : Color.FromArgb(55, 0, 0, 0);
                                checkedBackBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(40, Color.White)
                                    : Color.FromArgb(55, 0, 0, 0);
                                thumbBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(92, Color.White)
                                    : Color.FromArgb(55, 0, 0, 0);
                                thumbBorderBrush.Color = m_bDarkTheme
                                    ? Color.FromArgb(135, Color.White)
                                    : Color.FromArgb(255, Color.White);
                                break;
                        }
                        // With highlighting off, the checked state copies the unchecked look. The
                        // border pen is given the outline colour here, so a checked switch then
                        // gets a visible border, which it otherwise lacks.
                        if (!m_HighlightTrue)
                        {
                            borderPen.Color = pen.Color;
                            checkedBackBrush.Color = uncheckedBackBrush.Color;
                            thumbBorderBrush.Color = thumbBrush.Color;
                        }

                        // A checked switch is drawn with borderPen, which stays transparent unless
                        // highlighting is off. This leaves the filled track without an outline.
                        e.Graphics.FillPath(Checked ? checkedBackBrush : uncheckedBackBrush, path);
                        e.Graphics.DrawPath(Checked ? borderPen : pen, path);

                        // When checked, the thumb uses the contrasting thumbBorderBrush, white or
                        // black, on top of the coloured track.
                        switch (m_State)
                        {
                            // Two 14px circles offset by 2px form a 16px-wide oval that leans
                            // toward the centre of the track. For example, unchecked covers x 6 to
                            // 22 around the left centre 13.
                            case PushButtonState.Pressed:
                                e.Graphics.FillEllipse(Checked ? thumbBorderBrush : thumbBrush, Checked ? rn.X - 7 : ln.X - 7, ln.Y - 7, 14, 14);
                                e.Graphics.FillEllipse(Checked ? thumbBorderBrush : thumbBrush, Checked ? rn.X - 9 : ln.X - 5, ln.Y - 7, 14, 14);
                                break;
                            case PushButtonState.Hot:
                                e.Graphics.FillEllipse(Checked ? thumbBorderBrush : thumbBrush, Checked ? rn.X - 7 : ln.X - 7, ln.Y - 7, 14, 14);
                                break;
                            // This covers Normal, Default and Disabled: a 12px circle, so
                            // unchecked spans x 7 to 19.
                            default:
                                e.Graphics.FillEllipse(Checked ? thumbBorderBrush : thumbBrush, Checked ? rn.X - 6 : ln.X - 6, ln.Y - 6, 12, 12);
                                break;
                        }
                    }

                // Reuses the track path object for a larger dashed capsule from s2, which lies
                // just inside the control's edges.
                if (Focused && !DisableSelection)
                    using (var pen2 = new Pen(m_bDarkTheme ? Color.FromArgb(138, Color.White) : Color.FromArgb(113, Color.Black)))
                    {
                        pen2.DashStyle = DashStyle.Dash;
                        path.Reset();
                        path.AddArc(s2.X, s2.Y, s2.Height - 1, s2.Height - 1, 270, -180);
                        path.AddArc(s2.X + s2.Width - s2.Height - 1, s2.Y, s2.Height - 1, s2.Height - 1, 90, -180);
                        path.CloseFigure();
                        e.Graphics.DrawPath(pen2, path);
                    }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Handlers ignore the mouse while disabled, so the Disabled state set in
            // OnEnabledChanged stays until the control is enabled again.
            if (!IsInDesignMode && Enabled) m_State = PushButtonState.Pressed;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!IsInDesignMode && Enabled) m_State = PushButtonState.Hot;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!IsInDesignMode && Enabled) m_State = PushButtonState.Normal;
            Invalidate();
        }

        /// <summary>
        /// Release returns to the hover look by calling OnMouseEnter. That call also raises
        /// MouseEnter to subscribers again.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            OnMouseEnter(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // If a left-button drag leaves the client area while pressed, the state drops back to
            // Normal through OnMouseLeave, which also raises MouseLeave.
            if (!IsInDesignMode && (e.Button & MouseButtons.Left) == MouseButtons.Left)
                if (!ClientRectangle.Contains(e.Location) && m_State == PushButtonState.Pressed) OnMouseLeave(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Sets the state from Enabled alone. Re-enabling always shows Normal, even if the
            // pointer is over the control, until the next mouse event.
            m_State = Enabled ? PushButtonState.Normal : PushButtonState.Disabled;
            Invalidate();
        }
    }
}
