/*
 * Checks ViewChart1 against a stub chart of 600 by 400 pixels: which series get the counts of
 * which generation, which series are enabled, how far the X view reaches and how a click maps to a
 * label.
 */
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace FaceApp
{
    // The chart as ChartForm lays it out: a series per generation, then the total.
    public class ViewChart1Tests
    {
        private Chart chart = new Chart { Width = 600, Height = 400 };
        private ViewChart1 viewChart1;
        // Row n is labelled dn and counts n + k people of generation k.
        private ChartData chartData = new ChartData(Enumerable.Range(0, 20)
            .Select(n => new[] { "d" + n }.Concat(Enumerable.Range(0, 7).Select(k => (n + k).ToString())).ToArray()).ToArray());

        public ViewChart1Tests()
        {
            this.chart.ChartAreas.Add(new ChartArea());
            for (int i = 0; i < 8; i++)
            {
                this.chart.Series.Add(new Series(i.ToString()));
            }
            this.viewChart1 = new ViewChart1(this.chart);
        }

        private void update(int chartKind, int hidden)
        {
            // hidden names the one unchecked generation, and -1 leaves all seven visible.
            this.viewChart1.update(this.chartData, new ChartParameter(chartKind, Enumerable.Range(0, 7).Select(k => k != hidden).ToArray()));
        }

        [Fact]
        public void updateBindsGenerationsBackwardsAndVisibleTotalLast()
        {
            for (int kind = ChartParameter.QUARTER_CHART; kind <= ChartParameter.MONTHLY_CHART; kind++)
            {
                this.update(kind, 2);
                // Unzoomed, the view would end at 21, one past 20 points, so 12.5 shows that every
                // kind is zoomed to part of the axis.
                Assert.Equal(12.5, this.chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum);
            }
            for (int k = 0; k < 7; k++)
            {
                // Row 5 holds 5 + k for generation k, including the hidden generation 2, so hiding
                // a generation still binds its counts.
                Assert.Equal(5 + k, this.chart.Series[6 - k].Points[5].YValues[0]);
            }
            // The total of row 5 over the visible generations 0, 1, 3, 4, 5 and 6 is 6 × 5 +
            // (0+1+3+4+5+6) = 49.
            Assert.Equal(6 * 5 + 19, this.chart.Series[7].Points[5].YValues[0]);
        }

        [Fact]
        public void seriesShowOnlyVisibleGenerations()
        {
            this.update(ChartParameter.DAILY_CHART, 0);
            // Hiding generation 0 disables Series[6] only, and the total stays enabled.
            Assert.Equal(new[] { true, true, true, true, true, true, false, true }, this.chart.Series.Select(s => s.Enabled));
            this.update(ChartParameter.DAILY_CHART, -1);
            Assert.True(this.chart.Series[6].Enabled);
        }

        [Fact]
        public void clickedPointGivesItsLabel()
        {
            this.update(ChartParameter.DAILY_CHART, -1);
            // Point 3 stands at X value 4.
            int x = (int)this.chart.ChartAreas[0].AxisX.ValueToPixelPosition(4);
            // Casting to int moves the click by under a pixel, which is inside the stub's 5-pixel
            // hit radius.
            int y = (int)this.chart.ChartAreas[0].AxisY.ValueToPixelPosition(this.chart.Series[7].Points[3].YValues[0]);
            Assert.Equal("d3", this.viewChart1.getChart1XLabel(this.viewChart1.getChart1XValue(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0))));
            // (0, 0) lies left of and above the plot area, which starts at (40, 10), so no point
            // is hit.
            Assert.Equal(-1, this.viewChart1.getChart1XValue(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }
    }
}
