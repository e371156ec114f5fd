/*
 * Carries the chart kind and the visibility flag of each generation from ChartForm to
 * ViewChart1.update. The kind constants match the file that each kind loads.
 */
namespace FaceApp
{
    internal class ChartParameter
    {
        public const int QUARTER_CHART = 0;   // day\yyyyMMdd.csv
        public const int DAILY_CHART = 1;     // daily_data.csv
        public const int MONTHLY_CHART = 2;   // monthly_data.csv

        private int chartKind;
        public bool[] VisibleKind;

        public ChartParameter(int chartKind, bool[] visibleKind)
        {
            this.chartKind = chartKind;
            this.VisibleKind = visibleKind;
        }

        public int getChartKind()
        {
            return this.chartKind;
        }
    }
}
