using System;
using System.Linq;

namespace FaceApp
{
    // The rows of a summary file, for the chart.
    internal class ChartData
    {
        private string[][] rows;

        public ChartData(string[][] rows)
        {
            this.rows = rows;
        }

        public string[] getXValue()
        {
            return this.rows.Select(row => row[0]).ToArray();
        }

        public int[] getGenerationYValue(int i)
        {
            return this.rows.Select(row => Int32.Parse(row[i + 1])).ToArray();
        }

        // The total of the shown generations.
        public int[] getTotalYValue(bool[] visibleKind)
        {
            return this.rows.Select(row => Enumerable.Range(0, visibleKind.Length).Where(i => visibleKind[i]).Sum(i => Int32.Parse(row[i + 1]))).ToArray();
        }
    }
}
