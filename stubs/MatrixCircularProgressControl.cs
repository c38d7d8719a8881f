// Stand-in for the outside CircularProgressControl library, which no package registry serves.
// Draws a circle of ticks whose bright tick turns while the control is started.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CircularProgressControl
{
    public class MatrixCircularProgressControl : UserControl
    {
        public enum Direction
        {
            CLOCKWISE,
            ANTICLOCKWISE
        }

        private const int Ticks = 12;
        private readonly Timer timer = new Timer();
        private int position;

        public MatrixCircularProgressControl()
        {
            DoubleBuffered = true;
            Interval = 100;
            TickColor = Color.Black;
            timer.Tick += delegate
            {
                position = (position + (Rotation == Direction.CLOCKWISE ? 1 : Ticks - 1)) % Ticks;
                Invalidate();
            };
        }

        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public Direction Rotation { get; set; }

        public float StartAngle { get; set; }

        public Color TickColor { get; set; }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float radius = Math.Min(Width, Height) / 2f - 2;
            e.Graphics.TranslateTransform(Width / 2f, Height / 2f);
            e.Graphics.RotateTransform(StartAngle);
            for (int i = 0; i < Ticks; i++)
            {
                int age = (position - i + Ticks) % Ticks;
                using (Pen pen = new Pen(Color.FromArgb(255 - age * 200 / Ticks, TickColor), 3))
                    e.Graphics.DrawLine(pen, radius / 2, 0, radius, 0);
                e.Graphics.RotateTransform(360f / Ticks);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
