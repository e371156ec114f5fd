/*
 * Binds chart data onto a Windows Forms Chart, where the last series holds the totals and the
 * series before it hold one generation each, in reverse order. update binds the data, applies the
 * visibility flags and caches the X values, so a later click can be turned into a label through
 * the hit-tested point index.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FaceApp
{
	//グラフViewです
	internal class ViewChart1
	{
		private Chart MainChart;
		private string[] ChartXValue;
		
		public ViewChart1(Chart mainChart)
		{
			this.MainChart = mainChart;
		}
		
		public void update(ChartData chartData, ChartParameter chartParameter)
		{
			this.setChart(chartData, chartParameter);
			this.setVisibleChart(chartParameter.VisibleKind);
			// getChart1XLabel reads this cache, so it stays null until update has run.
			this.ChartXValue = chartData.getXValue();
		}
		
		//ChartDataからChart1を表示します
		public void setChart(ChartData chartData, ChartParameter chartParameter)
		{
			//トータル年齢のバインド
			this.MainChart.Series[this.MainChart.Series.Count - 1].Points.DataBindXY(chartData.getXValue(), chartData.getTotalYValue(chartParameter.VisibleKind));

			//世代の年齢増を取得
			for (int i = 0; i < this.MainChart.Series.Count - 1; i++)
			{
				// The series index counts down from the end: with 4 series, generation 0 goes to
				// series 2 and generation 2 goes to series 0.
				this.MainChart.Series[this.MainChart.Series.Count - 2 - i].Points.DataBindXY(chartData.getXValue(), chartData.getGenerationYValue(i));
			}

			// Quarter, daily and monthly charts show a scrolled window about 12 points wide; other
			// kinds show the whole axis.
			if (chartParameter.getChartKind() <= ChartParameter.MONTHLY_CHART)
			{
				this.MainChart.ChartAreas[0].AxisX.ScaleView.Zoom(0, 12.5);
				this.MainChart.ChartAreas[0].AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
				this.MainChart.ChartAreas[0].AxisX.ScaleView.Size = 11.5;
				
				if (this.MainChart.ChartAreas[0].AxisX.ScaleView.ViewMaximum <= 11.5)
				{
					this.MainChart.ChartAreas[0].AxisX.ScaleView.Size = 12.5;
				}
			}
			else
			{
				this.MainChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
			}
		}
		
		//グラフの表示状態を変更します
		public void setVisibleChart(bool[] visibleChartList)
		{
			for (int i = 0; i < this.MainChart.Series.Count - 1; i++)
			{
				// Flag i matches the same series as generation i in setChart, so the array needs
				// at least Series.Count - 1 entries.
				this.MainChart.Series[this.MainChart.Series.Count - 2 - i].Enabled = visibleChartList[i];
			}
		}
		
		//クリックした場所にグラフがあれば、そのXの値を返します。
		public int getChart1XValue(MouseEventArgs e)
		{
			HitTestResult hit = this.MainChart.HitTest(e.X, e.Y);
			
			if (hit.ChartElementType == ChartElementType.DataPoint)
			{
				// PointIndex is the point's position in the bound series, and it is also the index
				// into ChartXValue.
				return hit.PointIndex;
	        }
			else
			{
				// -1 means no data point was under the cursor.
				return -1;
			}
		}
		
		//グラフの値の文字を取得
		public string getChart1XLabel(int index)
		{
			return this.ChartXValue[index];
		}
	}
}
