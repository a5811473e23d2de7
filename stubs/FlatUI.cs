// Stand-in for the FlatUI theme controls, written only from how this program's callers use them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace FlatUI
{
    /// <summary>
    /// Borderless-form skin: fills its form, paints a header with its Text and lets the form be
    /// dragged by that header. A double click on the header maximises or restores the form when
    /// HeaderMaximize is set.
    /// </summary>
    public class FormSkin : ContainerControl
    {
        private const int HeaderHeight = 50;
        private bool dragging;
        private Point dragMouseStart;
        private Point dragFormStart;

        public FormSkin()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BaseColor = Color.White;
            BorderColor = Color.DimGray;
            FlatColor = Color.SeaGreen;
            HeaderColor = Color.White;
        }

        public Color BaseColor { get; set; }

        public Color BorderColor { get; set; }

        public Color FlatColor { get; set; }

        public Color HeaderColor { get; set; }

        public bool HeaderMaximize { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Form form = FindForm();
            if (e.Button == MouseButtons.Left && e.Y < HeaderHeight && form != null
                && form.WindowState == FormWindowState.Normal)
            {
                dragging = true;
                dragMouseStart = Control.MousePosition;
                dragFormStart = form.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form form = FindForm();
            if (dragging && form != null)
            {
                Point now = Control.MousePosition;
                form.Location = new Point(dragFormStart.X + now.X - dragMouseStart.X,
                    dragFormStart.Y + now.Y - dragMouseStart.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Form form = FindForm();
            if (HeaderMaximize && e.Y < HeaderHeight && form != null)
            {
                dragging = false;
                form.WindowState = form.WindowState == FormWindowState.Maximized
                    ? FormWindowState.Normal
                    : FormWindowState.Maximized;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush body = new SolidBrush(BaseColor))
            using (SolidBrush header = new SolidBrush(HeaderColor))
            using (SolidBrush title = new SolidBrush(BorderColor))
            using (SolidBrush accent = new SolidBrush(FlatColor))
            using (Pen border = new Pen(BorderColor))
            using (StringFormat centre = new StringFormat())
            {
                g.FillRectangle(body, ClientRectangle);
                Rectangle head = new Rectangle(0, 0, Width, HeaderHeight);
                g.FillRectangle(header, head);
                centre.Alignment = StringAlignment.Center;
                centre.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, Font, title, head, centre);
                SizeF textSize = g.MeasureString(Text, Font);
                int accentWidth = (int)textSize.Width;
                g.FillRectangle(accent, (Width - accentWidth) / 2,
                    (HeaderHeight + (int)textSize.Height) / 2, accentWidth, 2);
                g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            }
        }
    }

    /// <summary>Shared look of the two caption buttons: BaseColor fill, TextColor glyph.</summary>
    public abstract class FlatCaptionButton : Control
    {
        private bool hover;

        protected FlatCaptionButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BaseColor = Color.White;
            TextColor = Color.DimGray;
            Size = new Size(18, 18);
            Cursor = Cursors.Hand;
        }

        public Color BaseColor { get; set; }

        public Color TextColor { get; set; }

        protected abstract void DrawGlyph(Graphics g, Pen pen, Rectangle box);

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color fill = hover ? ControlPaint.Dark(BaseColor, 0.05f) : BaseColor;
            using (SolidBrush back = new SolidBrush(fill))
            using (Pen pen = new Pen(TextColor, 2f))
            {
                g.FillRectangle(back, ClientRectangle);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle box = new Rectangle(Width / 4, Height / 4, Width / 2, Height / 2);
                DrawGlyph(g, pen, box);
            }
        }
    }

    /// <summary>Minimises the form it sits on.</summary>
    public class FlatMini : FlatCaptionButton
    {
        protected override void DrawGlyph(Graphics g, Pen pen, Rectangle box)
        {
            g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Bottom);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (form != null)
            {
                form.WindowState = FormWindowState.Minimized;
            }
        }
    }

    /// <summary>Closes the form it sits on.</summary>
    public class FlatClose : FlatCaptionButton
    {
        protected override void DrawGlyph(Graphics g, Pen pen, Rectangle box)
        {
            g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
            g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (form != null)
            {
                form.Close();
            }
        }
    }

    /// <summary>
    /// Horizontal bar showing Value of Maximum in ProgressColor, shaded at the bottom with
    /// DarkerProgress, striped when Pattern is set, with the value in a balloon above the bar when
    /// ShowBalloon is set (followed by "%" when PercentSign is set).
    /// </summary>
    public class FlatProgressBar : Control
    {
        private int value;
        private int maximum = 100;

        public FlatProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ProgressColor = Color.SeaGreen;
            DarkerProgress = Color.DarkGreen;
            Size = new Size(300, 42);
        }

        public Color ProgressColor { get; set; }

        public Color DarkerProgress { get; set; }

        public bool Pattern { get; set; }

        public bool PercentSign { get; set; }

        public bool ShowBalloon { get; set; }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = Math.Max(0, value);
                if (this.value > maximum)
                {
                    this.value = maximum;
                }
                Invalidate();
            }
        }

        /// <summary>Out-of-range values are clamped into 0..Maximum.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(maximum, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            int balloonHeight = ShowBalloon ? Height / 2 : 0;
            int barHeight = Math.Max(4, Math.Min(16, Height - balloonHeight - 4));
            Rectangle bar = new Rectangle(0, balloonHeight + (Height - balloonHeight - barHeight) / 2,
                Width - 1, barHeight);
            int filled = maximum > 0 ? (int)((long)bar.Width * value / maximum) : 0;
            Rectangle done = new Rectangle(bar.X, bar.Y, filled, bar.Height);
            using (SolidBrush track = new SolidBrush(Color.FromArgb(230, 230, 230)))
            using (SolidBrush progress = new SolidBrush(ProgressColor))
            using (SolidBrush darker = new SolidBrush(DarkerProgress))
            {
                g.FillRectangle(track, bar);
                if (filled > 0)
                {
                    g.FillRectangle(progress, done);
                    g.FillRectangle(darker, done.X, done.Bottom - 3, done.Width, 3);
                    if (Pattern)
                    {
                        using (HatchBrush stripes = new HatchBrush(HatchStyle.WideUpwardDiagonal,
                            Color.FromArgb(60, Color.White), Color.Transparent))
                        {
                            g.FillRectangle(stripes, done);
                        }
                    }
                }
            }
            if (ShowBalloon)
            {
                string text = value.ToString(CultureInfo.InvariantCulture) + (PercentSign ? "%" : "");
                SizeF size = g.MeasureString(text, Font);
                int w = (int)size.Width + 6;
                int x = Math.Max(0, Math.Min(Width - w, done.Right - w / 2));
                Rectangle balloon = new Rectangle(x, 0, w, balloonHeight - 2);
                using (SolidBrush fill = new SolidBrush(DarkerProgress))
                using (StringFormat centre = new StringFormat())
                {
                    centre.Alignment = StringAlignment.Center;
                    centre.LineAlignment = StringAlignment.Center;
                    g.FillRectangle(fill, balloon);
                    g.DrawString(text, Font, Brushes.White, balloon, centre);
                }
            }
        }
    }

    /// <summary>
    /// Drop-down list that paints its own items: the selected or hovered item in HoverColor, the
    /// others in BackColor, text in ForeColor.
    /// </summary>
    public class FlatComboBox : ComboBox
    {
        public FlatComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            ItemHeight = 18;
            HoverColor = Color.SeaGreen;
        }

        public Color HoverColor { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit;
            using (SolidBrush back = new SolidBrush(selected ? HoverColor : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Color textColor = Enabled ? (selected ? Color.White : ForeColor) : SystemColors.GrayText;
                using (SolidBrush text = new SolidBrush(textColor))
                using (StringFormat left = new StringFormat())
                {
                    left.LineAlignment = StringAlignment.Center;
                    left.FormatFlags = StringFormatFlags.NoWrap;
                    Rectangle bounds = new Rectangle(e.Bounds.X + 3, e.Bounds.Y,
                        Math.Max(0, e.Bounds.Width - 3), e.Bounds.Height);
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), Font, text, bounds, left);
                }
            }
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// Whole-number box holding Value within Minimum..Maximum. The user types digits (committed
    /// on Enter or when focus leaves, Escape cancels), or steps by Increment with the Up/Down
    /// keys, the mouse wheel or the two small buttons at the right. KeyDown is raised after an
    /// Enter has committed the typed value.
    /// </summary>
    public class FlatNumeric : Control
    {
        private const int ButtonWidth = 18;
        private long value;
        private long minimum;
        private long maximum = 100;
        private string typed;

        public FlatNumeric()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable, true);
            Increment = 1;
            BaseColor = Color.White;
            ButtonColor = Color.SeaGreen;
            Size = new Size(120, 30);
        }

        public Color BaseColor { get; set; }

        public Color ButtonColor { get; set; }

        public long Increment { get; set; }

        public long Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum)
                {
                    maximum = minimum;
                }
                Value = this.value;
            }
        }

        public long Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (minimum > maximum)
                {
                    minimum = maximum;
                }
                Value = this.value;
            }
        }

        /// <summary>Out-of-range values are clamped into Minimum..Maximum.</summary>
        public long Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
            }
        }

        private Rectangle UpButton
        {
            get { return new Rectangle(Width - ButtonWidth - 1, 1, ButtonWidth, (Height - 2) / 2); }
        }

        private Rectangle DownButton
        {
            get
            {
                int top = 1 + (Height - 2) / 2;
                return new Rectangle(Width - ButtonWidth - 1, top, ButtonWidth, Height - 1 - top);
            }
        }

        private void Step(int direction)
        {
            Commit();
            long next = value + direction * Increment;
            if (direction > 0 && next < value)
            {
                next = long.MaxValue;
            }
            else if (direction < 0 && next > value)
            {
                next = long.MinValue;
            }
            Value = next;
        }

        private void Commit()
        {
            if (typed == null)
            {
                return;
            }
            long parsed;
            if (long.TryParse(typed, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out parsed))
            {
                Value = parsed;
            }
            typed = null;
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if (key == Keys.Up || key == Keys.Down || key == Keys.Return || key == Keys.Escape)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Step(1);
                    break;
                case Keys.Down:
                    Step(-1);
                    break;
                case Keys.Return:
                    Commit();
                    break;
                case Keys.Escape:
                    typed = null;
                    Invalidate();
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }
            string current = typed ?? "";
            if (char.IsDigit(e.KeyChar) && current.Length < 19)
            {
                typed = current + e.KeyChar;
            }
            else if (e.KeyChar == '-' && current.Length == 0 && minimum < 0)
            {
                typed = "-";
            }
            else if (e.KeyChar == '\b' && current.Length > 0)
            {
                typed = current.Substring(0, current.Length - 1);
            }
            else
            {
                return;
            }
            e.Handled = true;
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Commit();
            base.OnLostFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            typed = null;
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (UpButton.Contains(e.Location))
            {
                Step(1);
            }
            else if (DownButton.Contains(e.Location))
            {
                Step(-1);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Delta != 0)
            {
                Step(e.Delta > 0 ? 1 : -1);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        private static bool Similar(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 60;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The text is drawn in ForeColor, or in ButtonColor when ForeColor would not show
            // on BaseColor.
            Color textColor = Similar(ForeColor, BaseColor) ? ButtonColor : ForeColor;
            if (!Enabled)
            {
                textColor = SystemColors.GrayText;
            }
            using (SolidBrush border = new SolidBrush(BackColor))
            using (SolidBrush field = new SolidBrush(BaseColor))
            using (SolidBrush buttons = new SolidBrush(Enabled ? ButtonColor : ControlPaint.Light(ButtonColor)))
            using (SolidBrush glyph = new SolidBrush(BaseColor))
            using (SolidBrush text = new SolidBrush(textColor))
            using (StringFormat left = new StringFormat())
            {
                g.FillRectangle(border, ClientRectangle);
                Rectangle inner = new Rectangle(1, 1, Width - ButtonWidth - 3, Height - 2);
                g.FillRectangle(field, inner);
                g.FillRectangle(buttons, UpButton);
                g.FillRectangle(buttons, DownButton);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPolygon(glyph, Triangle(UpButton, true));
                g.FillPolygon(glyph, Triangle(DownButton, false));
                g.SmoothingMode = SmoothingMode.Default;
                string shown = typed != null
                    ? typed + (Focused ? "|" : "")
                    : value.ToString(CultureInfo.InvariantCulture);
                left.LineAlignment = StringAlignment.Center;
                left.FormatFlags = StringFormatFlags.NoWrap;
                Rectangle textBox = new Rectangle(inner.X + 4, inner.Y, Math.Max(0, inner.Width - 4), inner.Height);
                g.DrawString(shown, Font, text, textBox, left);
            }
        }

        private static Point[] Triangle(Rectangle r, bool up)
        {
            int cx = r.X + r.Width / 2;
            int cy = r.Y + r.Height / 2;
            int half = Math.Max(2, Math.Min(r.Width, r.Height) / 4);
            if (up)
            {
                return new[]
                {
                    new Point(cx - half, cy + half / 2), new Point(cx + half, cy + half / 2),
                    new Point(cx, cy - half / 2 - 1)
                };
            }
            return new[]
            {
                new Point(cx - half, cy - half / 2), new Point(cx + half, cy - half / 2),
                new Point(cx, cy + half / 2 + 1)
            };
        }
    }

    /// <summary>
    /// Coloured notice box showing its Text; the colour follows kind. A click on it hides it.
    /// </summary>
    public class FlatAlertBox : Control
    {
        public enum _Kind
        {
            Success,
            Error,
            Info
        }

        private _Kind alertKind = _Kind.Success;

        public FlatAlertBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(400, 42);
            Cursor = Cursors.Hand;
        }

        // Lower-case name because the program sets it as "kind".
        public _Kind kind
        {
            get { return alertKind; }
            set
            {
                alertKind = value;
                Invalidate();
            }
        }

        private Color KindColor
        {
            get
            {
                switch (alertKind)
                {
                    case _Kind.Error:
                        return Color.FromArgb(214, 48, 49);
                    case _Kind.Info:
                        return Color.FromArgb(0, 112, 192);
                    default:
                        return Color.FromArgb(35, 168, 109);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Visible = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color colour = KindColor;
            using (SolidBrush pale = new SolidBrush(Color.FromArgb(colour.R + (255 - colour.R) * 7 / 8,
                colour.G + (255 - colour.G) * 7 / 8, colour.B + (255 - colour.B) * 7 / 8)))
            using (SolidBrush strong = new SolidBrush(colour))
            using (Pen edge = new Pen(colour))
            using (StringFormat left = new StringFormat())
            {
                g.FillRectangle(pale, ClientRectangle);
                g.FillRectangle(strong, 0, 0, 6, Height);
                g.DrawRectangle(edge, 0, 0, Width - 1, Height - 1);
                left.LineAlignment = StringAlignment.Center;
                left.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(Text, Font, strong, new RectangleF(14, 0, Width - 20, Height), left);
            }
        }
    }

    /// <summary>
    /// Track bar holding Value within Minimum..Maximum. Pressing the left button sets the value
    /// at the pointer and dragging follows it; MouseMove and Click are raised after the value has
    /// moved. The filled part of the track is TrackColor, the rest HatchColor; ShowValue writes
    /// the value in ForeColor on the thumb.
    /// </summary>
    public class FlatTrackBar : Control
    {
        public enum _Style
        {
            Slider,
            Knob
        }

        private int value;
        private int minimum;
        private int maximum = 10;
        private bool dragging;
        private bool moved;

        public FlatTrackBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable, true);
            HatchColor = Color.Silver;
            TrackColor = Color.SeaGreen;
            Size = new Size(160, 23);
            Cursor = Cursors.Hand;
        }

        public Color HatchColor { get; set; }

        public Color TrackColor { get; set; }

        public bool ShowValue { get; set; }

        public _Style Style { get; set; }

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum)
                {
                    maximum = minimum;
                }
                Value = this.value;
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (minimum > maximum)
                {
                    minimum = maximum;
                }
                Value = this.value;
            }
        }

        /// <summary>Out-of-range values are clamped into Minimum..Maximum.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                int clamped = Math.Max(minimum, Math.Min(maximum, value));
                if (clamped != this.value)
                {
                    this.value = clamped;
                    Invalidate();
                }
            }
        }

        private int ThumbWidth
        {
            get { return Style == _Style.Knob ? Math.Max(6, Height - 4) : 12; }
        }

        private int TrackLeft
        {
            get { return ThumbWidth / 2; }
        }

        private int TrackLength
        {
            get { return Math.Max(1, Width - ThumbWidth); }
        }

        private int ThumbCentre
        {
            get
            {
                int range = maximum - minimum;
                return TrackLeft + (range > 0 ? (int)((long)TrackLength * (value - minimum) / range) : 0);
            }
        }

        private void SetValueFromX(int x)
        {
            int range = maximum - minimum;
            double fraction = Math.Max(0.0, Math.Min(1.0, (x - TrackLeft) / (double)TrackLength));
            Value = minimum + (int)Math.Round(fraction * range);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                dragging = true;
                moved = false;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Dragging sets the value; a press without a drag leaves it to the program's Click
        /// handler, which is how the 0/1 switches toggle. A drag raises no Click.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                moved = true;
                SetValueFromX(e.X);
            }
            base.OnMouseMove(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!moved)
            {
                base.OnClick(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            int trackHeight = Math.Max(4, Height / 4);
            int trackTop = (Height - trackHeight) / 2;
            int thumb = ThumbCentre;
            int thumbWidth = ThumbWidth;
            using (SolidBrush empty = new SolidBrush(HatchColor))
            using (SolidBrush filled = new SolidBrush(TrackColor))
            using (SolidBrush knob = new SolidBrush(Color.White))
            using (Pen knobEdge = new Pen(Enabled ? TrackColor : HatchColor, 2f))
            {
                g.FillRectangle(empty, TrackLeft, trackTop, TrackLength, trackHeight);
                g.FillRectangle(filled, TrackLeft, trackTop, thumb - TrackLeft, trackHeight);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle thumbBox = Style == _Style.Knob
                    ? new Rectangle(thumb - thumbWidth / 2, (Height - thumbWidth) / 2, thumbWidth - 1, thumbWidth - 1)
                    : new Rectangle(thumb - thumbWidth / 2, 2, thumbWidth - 1, Height - 5);
                if (Style == _Style.Knob)
                {
                    g.FillEllipse(knob, thumbBox);
                    g.DrawEllipse(knobEdge, thumbBox);
                }
                else
                {
                    g.FillRectangle(knob, thumbBox);
                    g.DrawRectangle(knobEdge, thumbBox);
                }
                g.SmoothingMode = SmoothingMode.Default;
                if (ShowValue)
                {
                    using (SolidBrush text = new SolidBrush(ForeColor))
                    using (StringFormat centre = new StringFormat())
                    {
                        centre.Alignment = StringAlignment.Center;
                        centre.LineAlignment = StringAlignment.Center;
                        g.DrawString(value.ToString(CultureInfo.InvariantCulture), Font, text,
                            new RectangleF(thumb - 20, 0, 40, Height), centre);
                    }
                }
            }
        }
    }
}
