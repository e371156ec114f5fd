// A stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's assembly of that name throws
// NotImplementedException as soon as a ChartArea or Series is added, and no NuGet package serves one for
// net48. It holds only the members that FaceApp calls and paints each enabled series as a plain line.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartElementType { Nothing, DataPoint }

    public enum ScrollBarButtonStyles { None, SmallScroll }

    public class Chart : Control
    {
        private static readonly Color[] PALETTE = { Color.Blue, Color.Orange, Color.Green, Color.Red, Color.Purple, Color.Brown, Color.Teal, Color.Black };
        /// <summary>
        /// This scroll bar shows at all times, even with the view unzoomed, whereas the real chart
        /// shows an axis scroll bar only while zoomed.
        /// </summary>
        private HScrollBar scrollBar = new HScrollBar { Dock = DockStyle.Bottom };

        public Chart()
        {
            this.ChartAreas = new ChartAreaCollection(this);
            this.BackColor = Color.White;
            this.scrollBar.Scroll += (sender, e) =>
            {
                this.ChartAreas[0].AxisX.ScaleView.Position = this.scrollBar.Value;
                this.Invalidate();
            };
            this.Controls.Add(this.scrollBar);
        }

        public List<Series> Series { get; } = new List<Series>();
        public ChartAreaCollection ChartAreas { get; }

        // The point drawn within a few pixels of (x, y), by the same geometry as the painting.
        public HitTestResult HitTest(int x, int y)
        {
            foreach (Series series in this.Series.Where(s => s.Enabled))
            {
                foreach (int i in this.indexesInView(series))
                {
                    PointF point = this.pointPosition(series, i);
                    if (Math.Abs(point.X - x) <= 5 && Math.Abs(point.Y - y) <= 5)
                    {
                        return new HitTestResult { ChartElementType = ChartElementType.DataPoint, PointIndex = i };
                    }
                }
            }
            // A click more than 5 pixels from every enabled point gives Nothing here, whereas the
            // real HitTest would still report an element such as an axis or the plotting area.
            return new HitTestResult { PointIndex = -1 };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Point i stands at X value i + 1; the scroll bar moves the view a point a step.
            AxisScaleView view = this.ChartAreas[0].AxisX.ScaleView;
            this.scrollBar.Maximum = this.pointCount() + 1;
            this.scrollBar.LargeChange = double.IsNaN(view.Size) ? this.scrollBar.Maximum : (int)view.Size;
            this.scrollBar.Value = (int)view.Position;
            Rectangle plot = this.plotArea();
            e.Graphics.DrawRectangle(Pens.Gray, plot);
            e.Graphics.DrawString(this.maximumY().ToString(), this.Font, Brushes.Black, 2, plot.Top);
            for (int s = 0; s < this.Series.Count; s++)
            {
                Series series = this.Series[s];
                PointF[] line = this.indexesInView(series).Select(i => this.pointPosition(series, i)).ToArray();
                if (series.Enabled && line.Length > 1)
                {
                    using (Pen pen = new Pen(PALETTE[s % PALETTE.Length], 2))
                    {
                        e.Graphics.DrawLines(pen, line);
                    }
                    e.Graphics.DrawString(series.Name, this.Font, Brushes.Black, line.Last().X + 4, line.Last().Y - 14);
                }
            }
            // The X labels, left out where they would overlap.
            float labelEnd = 0;
            foreach (Series series in this.Series.OrderBy(s => -s.Points.Count).Take(1))
            {
                foreach (int i in this.indexesInView(series))
                {
                    string label = series.Points[i].AxisLabel;
                    SizeF size = e.Graphics.MeasureString(label, this.Font);
                    float left = this.pointPosition(series, i).X - size.Width / 2;
                    if (left > labelEnd)
                    {
                        e.Graphics.DrawString(label, this.Font, Brushes.Black, left, plot.Bottom + 4);
                        labelEnd = left + size.Width + 4;
                    }
                }
            }
        }

        internal Rectangle plotArea()
        {
            return new Rectangle(40, 10, Math.Max(1, this.ClientSize.Width - 120), Math.Max(1, this.ClientSize.Height - 40 - this.scrollBar.Height));
        }

        internal int pointCount()
        {
            return this.Series.Select(s => s.Points.Count).DefaultIfEmpty(0).Max();
        }

        internal double maximumY()
        {
            return Math.Max(1, this.Series.Where(s => s.Enabled).SelectMany(s => s.Points).Select(p => p.YValues[0]).DefaultIfEmpty(0).Max());
        }

        private IEnumerable<int> indexesInView(Series series)
        {
            AxisScaleView view = this.ChartAreas[0].AxisX.ScaleView;
            return Enumerable.Range(0, series.Points.Count).Where(i => i + 1 >= view.ViewMinimum && i + 1 <= view.ViewMaximum);
        }

        private PointF pointPosition(Series series, int i)
        {
            ChartArea area = this.ChartAreas[0];
            return new PointF((float)area.AxisX.ValueToPixelPosition(i + 1), (float)area.AxisY.ValueToPixelPosition(series.Points[i].YValues[0]));
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private Chart chart;

        internal ChartAreaCollection(Chart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.AxisX = new Axis(this.chart, false);
            item.AxisY = new Axis(this.chart, true);
            base.InsertItem(index, item);
        }
    }

    public class ChartArea
    {
        public Axis AxisX { get; internal set; }
        public Axis AxisY { get; internal set; }
    }

    public class Axis
    {
        private Chart chart;
        private bool vertical;

        internal Axis(Chart chart, bool vertical)
        {
            this.chart = chart;
            this.vertical = vertical;
            this.ScaleView = new AxisScaleView(chart);
        }

        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();

        public double ValueToPixelPosition(double axisValue)
        {
            Rectangle plot = this.chart.plotArea();
            if (this.vertical)
            {
                return plot.Bottom - axisValue / this.chart.maximumY() * plot.Height;
            }
            return plot.Left + (axisValue - this.ScaleView.ViewMinimum) / (this.ScaleView.ViewMaximum - this.ScaleView.ViewMinimum) * plot.Width;
        }
    }

    public class AxisScaleView
    {
        private Chart chart;

        internal AxisScaleView(Chart chart)
        {
            this.chart = chart;
        }

        public double Position { get; set; }
        // NaN while the whole axis is shown.
        public double Size { get; set; } = double.NaN;
        public double ViewMinimum => double.IsNaN(this.Size) ? 0 : this.Position;
        public double ViewMaximum => double.IsNaN(this.Size) ? this.chart.pointCount() + 1 : this.Position + this.Size;

        public void Zoom(double viewStart, double viewEnd)
        {
            this.Position = viewStart;
            this.Size = viewEnd - viewStart;
        }

        public void ZoomReset()
        {
            this.Position = 0;
            this.Size = double.NaN;
        }
    }

    public class AxisScrollBar
    {
        /// <summary>
        /// The stub never reads ButtonStyle, so setting it has no effect, whereas the real axis
        /// scroll bar shows the buttons it names.
        /// </summary>
        public ScrollBarButtonStyles ButtonStyle;
    }

    public class Series
    {
        public string Name;
        public bool Enabled = true;
        public DataPointCollection Points = new DataPointCollection();

        public Series(string name)
        {
            this.Name = name;
        }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            this.Clear();
            // Only the first Y list is bound and the rest are ignored, whereas the real DataBindXY
            // binds one Y value from each list to each point.
            this.AddRange(xValue.Cast<object>().Zip(yValues[0].Cast<object>(), (x, y) => new DataPoint { AxisLabel = x.ToString(), YValues = new[] { Convert.ToDouble(y) } }));
        }
    }

    public class DataPoint
    {
        public string AxisLabel;
        public double[] YValues;
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType;
        public int PointIndex;
    }
}
