/*
 * Draws a bordered bar whose filled part is proportional to Value within Maximum, filled with a
 * horizontal gradient from ForeColor to a darker shade. Setting Value starts a 10 ms timer, and
 * each tick moves the shown value linearly from the old value toward the new one until
 * AnimationTime has passed. ValueNoAnim skips the animation and repaints at once. The fields from,
 * to and startTime carry the animation state between the Value setter and the timer handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using QuaviLor.Dashboard.Components;

/* This class is a custom progress bar control that can animate to its new value */

namespace DriveWatcher2
{
    public class DiskProgress : Control
    {
        /// <summary>
        /// Drawable width inside the one-pixel border on each side. It is recalculated whenever the
        /// control is resized.
        /// </summary>
        private int maxLengthPixels;
        private int max;
        private int min;
        private int val;
        private Color borderColor;
        private int animTime;

        private int startTime;
        /// <summary>
        /// Start and target values of the current animation, read on every timer tick.
        /// </summary>
        int from, to;

        private System.Timers.Timer timer;
        private Pen pen;
        private LinearGradientBrush brush;
        private Color colour2;

        public int Maximum
        {
            get
            {
                return this.max;
            }
            set
            {
                this.max = value;
                this.Invalidate();
            }
        }

        public int Minimum
        {
            get
            {
                return this.min;
            }
            set
            {
                this.min = value;
                this.Invalidate();
            }
        }

        public int ValueNoAnim
        {
            get
            {
                return this.val;
            }
            set
            {
              this.val = value;
              this.Invalidate();
            }
        }

        public int Value
        {
            get
            {
                return this.val;
            }
            set
            {
                // The animation begins at the value shown right now, so a new Value set
                // mid-animation continues smoothly from there.
                this.from = this.val;
                this.to = value;

                startTime = Environment.TickCount;

                this.animateTo();
            }
        }

        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
                this.Invalidate();
            }
        }

        public int AnimationTime
        {
            get
            {
                return this.animTime;
            }
            set
            {
                this.animTime = value;
            }
        }

        /// <summary>
        /// Hides the base property so that each new colour also sets the gradient's second colour.
        /// </summary>
        new public Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Each channel moves 50 away from the original, and Math.Abs keeps it
                // non-negative. For example, Beige (245,245,220) becomes (195,195,170), and a
                // channel of 20 becomes 30.
                this.colour2 = Color.FromArgb(Math.Abs(value.R - 50), Math.Abs(value.G - 50), Math.Abs(value.B - 50));
                this.Invalidate();
            }
        }

        public DiskProgress()
	    {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);

            // Uses the default width at construction. OnSizeChanged corrects this once the real
            // size is set.
            this.maxLengthPixels = Width - 2;
            this.min = 0;
            this.max = 100;
            this.val = 50;
            this.animTime = 500;
            this.startTime = 0;
            this.pen = new Pen(Brushes.Black);
            this.colour2 = Color.FromArgb(Math.Abs(ForeColor.R - 50), Math.Abs(ForeColor.G - 50), Math.Abs(ForeColor.B - 50));

            this.brush = new LinearGradientBrush(new Point(0, 0), new Point((int)(((double)maxLengthPixels / max) * val) - min, 0), this.ForeColor, this.colour2);

            this.Invalidate();
	    }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle background = new Rectangle(0, 0, Width, Height);

            // When the value is 0 or lies outside Minimum..Maximum, nothing is drawn, not even the
            // border.
            if ((this.val != 0) && (this.max >= this.val) && (this.min <= this.val))
            {
                Rectangle progress;
                try
                {
                    // Width is the scaled value minus Minimum. With a 142-pixel drawable width,
                    // Maximum 100 and val 50, it is 142/100*50 = 71, minus 0, giving 71.
                    progress = new Rectangle(1, 1, (int)(((double)maxLengthPixels / max) * val) - min, Height - 2);
                    // The brush is recreated on every paint so the gradient spans the current fill
                    // width. The old one is disposed first to release its GDI+ resources.
                    this.brush.Dispose();
                    this.brush = new LinearGradientBrush(new Point(0, 0), new Point((int)(((double)maxLengthPixels / max) * val) - min+2, 0),
                        this.ForeColor, this.colour2);
                }
                catch (DivideByZeroException)
                {
                    progress = new Rectangle(0, 0, 0, 0);
                }
                e.Graphics.DrawRectangle(this.pen, background);
                e.Graphics.FillRectangle(this.brush, progress);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.maxLengthPixels = this.Width - 2;

            this.Invalidate();
        }

        private void animateTo()
        {
            // Every Value set starts its own 10 ms timer, after the earlier one is stopped. Elapsed
            // is raised on the control's own thread once its handle exists.
            if (this.timer != null)
            {
                this.timer.Dispose();
            }
            this.timer = new System.Timers.Timer(10);
            this.timer.SynchronizingObject = this;
            this.timer.Elapsed += new ElapsedEventHandler(incrementAnimation);
            timer.Start();
        }

        private void incrementAnimation(object source, ElapsedEventArgs e)
        {
            // Integer linear interpolation. For example, going from 0 to 100 with AnimationTime
            // 500 and 250 ms elapsed gives 0 + 100*250/500 = 50.
            if (Environment.TickCount - this.startTime < this.animTime)
            {

                this.ValueNoAnim = this.from + ((this.to - this.from) * (Environment.TickCount - startTime)) / this.animTime;
            }
            else
            {
                // Once the time is up the timer stops and the bar snaps exactly to the target, so
                // integer rounding cannot leave it short.
                this.timer.Stop();
                this.ValueNoAnim = to;
            }
        }
    }
}
