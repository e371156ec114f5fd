/*
 * Checks the summary path end to end and in parts. CsvOrganizer must write quarter-hour, daily and
 * monthly count files, times must floor to quarter-hour slots, ages must fall into seven brackets
 * and only a summer-time flag of 1 must count.
 */
using System;
using System.IO;
using Xunit;

namespace FaceApp
{
    public class SummaryTests
    {
        private static string[] row(string localTime, string summerTime, string age)
        {
            // The time is the first field, the summer-time flag the fourth and the age the sixth.
            return new[] { localTime, "", "9", summerTime, "0", age };
        }

        [Fact]
        public void summaryWritesSlotDayAndMonthCounts()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "\\";
            CsvOrganizer csvOrganizer = new CsvOrganizer("ch1");
            csvOrganizer.setFolderName("summary");
            csvOrganizer.addSummaryData(new[]
            {
                row("2024/01/15 10:00:00", "0", "5"), row("2024/01/15 10:20:00", "0", "25"), row("2024/01/15 10:10:00", "1", "70"),
                row("2024/01/16 08:00:00", "0", "45"), row("2024/02/01 23:50:00", "0", "19")
            });
            csvOrganizer.writeSummary(folder);

            folder += "summary\\ch1\\";
            // The 10:10 summer-time row gets its own key ending in *, so the day file has two rows
            // for slot 1000. The 10:20 row floors to 1015, and its age of 25 lands in bracket 2.
            Assert.Equal(new[] { "202401151000,1,0,0,0,0,0,0", "202401151000*,0,0,0,0,0,0,1", "202401151015,0,0,1,0,0,0,0" }, File.ReadAllLines(folder + "day\\20240115.csv"));
            // The daily row for 20240115 still counts the summer-time person, in bracket 6 for age
            // 70.
            Assert.Equal(new[] { "20240115,1,0,1,0,0,0,1", "20240116,0,0,0,0,1,0,0", "20240201,0,1,0,0,0,0,0" }, File.ReadAllLines(folder + "daily_data.csv"));
            Assert.Equal(new[] { "202401,1,0,1,0,1,0,1", "202402,0,1,0,0,0,0,0" }, File.ReadAllLines(folder + "monthly_data.csv"));
        }

        [Fact]
        public void quarterSlotStartsAtItsEdge()
        {
            DateConverter dateConverter = new DateConverter();
            Assert.Equal(new[] { "202412", "31", "1000" }, dateConverter.convertColumnLocalTimeToList("2024/12/31 10:14:59"));
            Assert.Equal("1015", dateConverter.convertColumnLocalTimeToList("2024/12/31 10:15:00")[2]);
        }

        [Fact]
        public void generationsAreTenYearsUpToSixtyOrOver()
        {
            GenerationData generationData = new GenerationData("x");
            foreach (string age in new[] { "9", "10", "59", "60", "99" })
            {
                generationData.increaseGenerationData(row("", "0", age));
            }
            Assert.Equal(new[] { "x", "1", "1", "0", "0", "0", "1", "2" }, generationData.ToList());
        }

        [Fact]
        public void onlyFlagOneIsSummerTime()
        {
            CsvOrganizer csvOrganizer = new CsvOrganizer("ch1");
            Assert.True(csvOrganizer.isRowSummerTime(row("", "1", "0")));
            Assert.False(csvOrganizer.isRowSummerTime(row("", "2", "0")));
            // A flag that isn't a number is expected to throw FormatException rather than read as
            // false.
            Assert.Throws<FormatException>(() => csvOrganizer.isRowSummerTime(row("", "x", "0")));
        }
    }
}
