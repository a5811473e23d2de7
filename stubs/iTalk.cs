// Stand-in for the iTalk theme's progress bar, written only from how this program's callers use it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Evaluation_Tool
{
    /// <summary>
    /// Circular progress bar: a ring whose arc covers Value/Maximum of the circle, painted with a
    /// gradient from ProgressColor1 to ProgressColor2, with the percentage written in the middle
    /// in LabelColor. ProgressShape gives the ends of the arc: Round or Flat.
    /// </summary>
    public class iTalk_ProgressBar : Control
    {
        public enum _ProgressShape
        {
            Round,
            Flat
        }

        private long value;
        private long maximum = 100;
        private Color labelColor = Color.DimGray;
        private Color progressColor1 = Color.SteelBlue;
        private Color progressColor2 = Color.SteelBlue;
        private _ProgressShape progressShape = _ProgressShape.Round;

        public iTalk_ProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(100, 100);
        }

        /// <summary>Out-of-range values are clamped into 0..Maximum.</summary>
        public long Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(maximum, value));
                Invalidate();
            }
        }

        public long Maximum
        {
            get { return maximum; }
            set
            {
                maximum = Math.Max(1, value);
                if (this.value > maximum)
                {
                    this.value = maximum;
                }
                Invalidate();
            }
        }

        public Color LabelColor
        {
            get { return labelColor; }
            set
            {
                labelColor = value;
                Invalidate();
            }
        }

        public Color ProgressColor1
        {
            get { return progressColor1; }
            set
            {
                progressColor1 = value;
                Invalidate();
            }
        }

        public Color ProgressColor2
        {
            get { return progressColor2; }
            set
            {
                progressColor2 = value;
                Invalidate();
            }
        }

        public _ProgressShape ProgressShape
        {
            get { return progressShape; }
            set
            {
                progressShape = value;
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
            int side = Math.Min(Width, Height);
            float thickness = Math.Max(4f, side / 8f);
            RectangleF ring = new RectangleF((Width - side) / 2f + thickness / 2f + 1f,
                (Height - side) / 2f + thickness / 2f + 1f, side - thickness - 2f, side - thickness - 2f);
            if (ring.Width <= 0f || ring.Height <= 0f)
            {
                return;
            }
            float sweep = (float)(360.0 * value / maximum);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen track = new Pen(Color.FromArgb(225, 225, 225), thickness))
            using (LinearGradientBrush gradient = new LinearGradientBrush(ring, progressColor1, progressColor2,
                LinearGradientMode.ForwardDiagonal))
            using (Pen arc = new Pen(gradient, thickness))
            {
                g.DrawEllipse(track, ring);
                if (sweep > 0f)
                {
                    LineCap cap = progressShape == _ProgressShape.Round ? LineCap.Round : LineCap.Flat;
                    arc.StartCap = cap;
                    arc.EndCap = cap;
                    g.DrawArc(arc, ring, -90f, sweep);
                }
            }
            int percent = (int)(100 * value / maximum);
            using (SolidBrush label = new SolidBrush(labelColor))
            using (StringFormat centre = new StringFormat())
            {
                centre.Alignment = StringAlignment.Center;
                centre.LineAlignment = StringAlignment.Center;
                g.DrawString(percent.ToString(CultureInfo.InvariantCulture) + "%", Font, label,
                    new RectangleF(0, 0, Width, Height), centre);
            }
        }
    }
}
