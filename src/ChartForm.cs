/*
 * Plots one summary CSV of a channel in a window: a line for each age bracket plus a total, with
 * radio buttons to pick the daily or monthly file and check boxes to hide brackets. showChart
 * loads a file and records its kind, and updateChart passes that data and the box states to
 * ViewChart1. Clicking a daily point loads that day's quarter-hour file.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FaceApp
{
    internal class ChartForm : Form
    {
        private static readonly string[] GENERATION_NAMES = { "0-9", "10-19", "20-29", "30-39", "40-49", "50-59", "60-" };

        /// <summary>
        /// File names are appended to this directly, so the folder must end with a separator.
        /// </summary>
        private string channelFolder;
        private Chart chart1 = new Chart();
        private ViewChart1 viewChart1;
        private CheckBox[] generationCheckBoxes;
        private Label xLabel = new Label { AutoSize = true };
        private ChartData chartData;
        private int chartKind;

        public ChartForm(string channelFolder)
        {
            this.channelFolder = channelFolder;
            this.ClientSize = new Size(900, 500);

            // ViewChart1 binds generation i to Series[Count - 2 - i] and the total to the last series.
            this.chart1.Dock = DockStyle.Fill;
            this.chart1.ChartAreas.Add(new ChartArea());
            // The series are added from the last bracket down, so Series[0] is 60-, Series[6] is
            // 0-9 and the total sits at Series[7].
            for (int i = GENERATION_NAMES.Length - 1; i >= 0; i--)
            {
                this.chart1.Series.Add(new Series(GENERATION_NAMES[i]));
            }
            this.chart1.Series.Add(new Series("total"));
            this.chart1.MouseClick += this.chart1_MouseClick;
            this.viewChart1 = new ViewChart1(this.chart1);

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            panel.Controls.Add(this.kindButton("daily", ChartParameter.DAILY_CHART, "daily_data.csv"));
            panel.Controls.Add(this.kindButton("monthly", ChartParameter.MONTHLY_CHART, "monthly_data.csv"));
            this.generationCheckBoxes = GENERATION_NAMES.Select(name => new CheckBox { Text = name, Checked = true, AutoSize = true }).ToArray();
            foreach (CheckBox checkBox in this.generationCheckBoxes)
            {
                checkBox.CheckedChanged += (sender, e) => this.updateChart();
                panel.Controls.Add(checkBox);
            }
            panel.Controls.Add(this.xLabel);
            // The filled chart is added before the top panel, so docking gives the panel its strip
            // and the chart the rest.
            this.Controls.Add(this.chart1);
            this.Controls.Add(panel);

            this.showChart(ChartParameter.DAILY_CHART, "daily_data.csv");
        }

        private RadioButton kindButton(string text, int chartKind, string fileName)
        {
            RadioButton button = new RadioButton { Text = text, AutoSize = true, Checked = chartKind == ChartParameter.DAILY_CHART };
            // Click, unlike CheckedChanged, also fires on a button that is already checked, so
            // daily can be picked again to leave a quarter chart.
            button.Click += (sender, e) => this.showChart(chartKind, fileName);
            return button;
        }

        private void showChart(int chartKind, string fileName)
        {
            this.chartKind = chartKind;
            this.chartData = new ChartData(new CSVFileStream().readCSV(this.channelFolder + fileName));
            this.updateChart();
        }

        private void updateChart()
        {
            bool[] visibleKind = this.generationCheckBoxes.Select(checkBox => checkBox.Checked).ToArray();
            this.viewChart1.update(this.chartData, new ChartParameter(this.chartKind, visibleKind));
            this.chart1.Invalidate();
        }

        // A clicked day opens its quarter-hour chart.
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            int index = this.viewChart1.getChart1XValue(e);
            if (index == -1)
            {
                return;
            }
            this.xLabel.Text = this.viewChart1.getChart1XLabel(index);
            if (this.chartKind == ChartParameter.DAILY_CHART)
            {
                // The day label is used as a file name under the day folder. After this, chartKind
                // is QUARTER_CHART, so further clicks only set the label.
                this.showChart(ChartParameter.QUARTER_CHART, "day\\" + this.xLabel.Text + ".csv");
            }
        }
    }
}
