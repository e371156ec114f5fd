/*
 * Aggregates CSV rows into a three-level dictionary keyed by the yyyyMM, dd and HHmm entries of
 * each row's parsed local time, then writes three CSV summaries for one channel from it.
 * addSummaryData runs each row's local-time column through DateConverter and appends "*" to the
 * time key for summer-time rows. It creates any missing dictionary levels and folds the row into
 * the GenerationData leaf. writeSummary walks that shared dictionary three times: one file per day
 * with a row per time key, daily_data.csv with a row per day, and monthly_data.csv with a row per
 * month.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FaceApp
{
    class CsvOrganizer
    {
        /// <summary>
        /// Indices into the list returned by convertColumnLocalTimeToList; they also choose the key
        /// for each dictionary level, outer to inner.
        /// </summary>
        private const int yyyyMM = 0;
        private const int dd = 1;
        private const int HHmm = 2;

        /// <summary>
        /// Column indices into each row given to addSummaryData; only the local-time and
        /// summer-time columns are read here, and the whole row is handed to GenerationData.
        /// </summary>
        public const int HUMANCSV_LOCALTIME_COLUMN = 0;
        public const int HUMANCSV_GMTTIME_COLUMN = 1;
        public const int HUMANCSV_GMTOFFSET_COLUMN = 2;
        public const int HUMANCSV_SUMMERTIME_COLUMN = 3;
        public const int HUMANCSV_SEX_COLUMN = 4;
        public const int HUMANCSV_AGE_COLUMN = 5;

        /// <summary>
        /// Only SUMMERTIME is tested, so any other integer in the summer-time column counts as not
        /// summer time.
        /// </summary>
        public const int NOT_SUMMERTIME = 0;
        public const int SUMMERTIME = 1;

        public const int SEX_MALE = 0;
        public const int SEX_FEMALE = 1;
        public const int SEX_UNKNOWN = 255;

        /// <summary>
        /// MAKE_NEW_SUMMARY_FOLDER_FLAG is passed as the fourth argument of every writeCSV call
        /// below, and SUMMARY_APPEND_FLAG as the third.
        /// </summary>
        public const bool MAKE_NEW_SUMMARY_FOLDER_FLAG = true;
        public const bool SUMMARY_APPEND_FLAG = false;

        /// <summary>
        /// Used as a subfolder name under the summary folder, so instances with different channels
        /// write to separate directories.
        /// </summary>
        private string channel;
        private string summaryFolderName;
        private string SummaryFolderName
        {
            set { this.summaryFolderName = value; }
            get { return this.summaryFolderName; }
        }
        /// <summary>
        /// Outer key is the yyyyMM entry, middle key the dd entry, and inner key the HHmm entry,
        /// with "*" added for summer time. Each leaf accumulates every row with that key triple.
        /// Nothing clears it, so repeated addSummaryData calls keep adding.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, GenerationData>>> summaryDictionary =
            new Dictionary<string, Dictionary<string, Dictionary<string, GenerationData>>>();

        public CsvOrganizer(string channel)
        {
            this.channel = channel;
        }

        public void setFolderName(string folderName)
        {
            // If this is never called, the field stays null and the string concatenation in the
            // write paths treats it as empty.
            this.SummaryFolderName = folderName;
        }

        public void addSummaryData(string[][] summaryData)
        {
            foreach (var row in summaryData)
            {
                DateConverter dateConverter = new DateConverter();
                List<string> dateStringList = dateConverter.convertColumnLocalTimeToList(row[HUMANCSV_LOCALTIME_COLUMN]);
                // Summer-time rows get a distinct time key, so the same clock time in and out of
                // summer time is counted in two separate leaves.
                if (isRowSummerTime(row))
                {
                    dateStringList[HHmm] += "*";
                }

                // The leaf must exist before the indexer chain below, which would throw
                // KeyNotFoundException on any missing level.
                if (isEmptySummaryDictionary(dateStringList))
                {
                    allocateSummaryDictionary(dateStringList);
                }
                this.summaryDictionary[dateStringList[yyyyMM]][dateStringList[dd]][dateStringList[HHmm]].increaseGenerationData(row);
            }
        }

        private void allocateSummaryDictionary(List<string> dateStringList)
        {
            // If the entries were "201805", "12" and "0930*", the name would be "201805120930*".
            string dateKeyName = dateStringList[yyyyMM] + dateStringList[dd] + dateStringList[HHmm];

            if (!this.summaryDictionary.ContainsKey(dateStringList[yyyyMM]))
            {
                this.summaryDictionary.Add(dateStringList[yyyyMM], new Dictionary<string, Dictionary<string, GenerationData>>());
            }
            if (!this.summaryDictionary[dateStringList[yyyyMM]].ContainsKey(dateStringList[dd]))
            {
                this.summaryDictionary[dateStringList[yyyyMM]].Add(dateStringList[dd], new Dictionary<string, GenerationData>());
            }
            // Reached only when isEmptySummaryDictionary found this leaf missing, so Add does not
            // meet a duplicate key.
            this.summaryDictionary[dateStringList[yyyyMM]][dateStringList[dd]].Add(dateStringList[HHmm], new GenerationData(dateKeyName));
        }

        public void writeSummary(string folderPath)
        {
            writeQuarterSummaryData(folderPath);
            writeDailySummaryData(folderPath);
            writeMonthlySummaryData(folderPath);
        }

        private void writeQuarterSummaryData(string folderPath)
        {
            // With no data the loops write nothing, so this still creates the day directory; the
            // daily and monthly writers still run with empty lists.
            if (this.summaryDictionary.Count == 0)
            {
                System.IO.Directory.CreateDirectory(folderPath + this.SummaryFolderName + "\\" + this.channel + "\\day");
            }

            foreach (var monthSummaryRow in this.summaryDictionary)
            {
                foreach (var daySummaryRow in monthSummaryRow.Value)
                {
                    // ソート
                    SortedList sortedGenerationList = new SortedList(daySummaryRow.Value);

                    // リスト変換
                    List<List<string>> dayList = new List<List<string>>();
                    // SortedList orders entries by the time key string, so each day file lists its
                    // rows in key order rather than dictionary order.
                    foreach (GenerationData generationData in sortedGenerationList.Values)
                    {
                        dayList.Add(generationData.ToList());
                    }

                    // 書き込み
                    string outputFileName = monthSummaryRow.Key + daySummaryRow.Key;
                    CSVFileStream csvFile = new CSVFileStream();
                    // Paths are plain concatenation with hard-coded backslashes and no separator
                    // between folderPath and the summary folder name, so files land in the
                    // intended folder only if folderPath ends with one.
                    string outputFilePath = folderPath + this.SummaryFolderName + "\\" + this.channel + "\\day\\" + outputFileName + ".csv";
                    csvFile.writeCSV(outputFilePath, dayList, SUMMARY_APPEND_FLAG, MAKE_NEW_SUMMARY_FOLDER_FLAG);
                }
            }
        }

        private void writeDailySummaryData(string folderPath)
        {
            List<List<string>> dayList = new List<List<string>>();
            foreach (var monthSummaryRow in this.summaryDictionary)
            {
                foreach (var daySummaryRow in monthSummaryRow.Value)
                {
                    // 日付ごとに加算
                    string dateKey = monthSummaryRow.Key + daySummaryRow.Key;

                    // A fresh accumulator per day sums every time leaf of that day, summer-time
                    // leaves included, into one row named by the yyyyMM and dd entries joined.
                    GenerationData generationDataDay = new GenerationData(dateKey);

                    foreach (var generationRow in daySummaryRow.Value)
                    {
                        generationDataDay.Add(generationRow.Value);
                    }
                    dayList.Add(generationDataDay.ToList());
                }
            }

            // 書き込み
            CSVFileStream csvFile = new CSVFileStream();
            string outputFilePath = folderPath + this.SummaryFolderName + "\\" + this.channel + "\\daily_data.csv";
            csvFile.writeCSV(outputFilePath, dayList, SUMMARY_APPEND_FLAG, MAKE_NEW_SUMMARY_FOLDER_FLAG);
        }

        private void writeMonthlySummaryData(string folderPath)
        {
            List<List<string>> monthList = new List<List<string>>();
            foreach (var monthSummaryRow in this.summaryDictionary)
            {
                // One accumulator per month sums all leaves of all its days; rows follow the
                // dictionary's enumeration order, not a sorted one.
                GenerationData generationDataMonth = new GenerationData(monthSummaryRow.Key);
                foreach (var daySummaryRow in monthSummaryRow.Value)
                {
                    foreach (var generationRow in daySummaryRow.Value)
                    {
                        // 日付ごとに加算
                        generationDataMonth.Add(generationRow.Value);
                    }
                }
                monthList.Add(generationDataMonth.ToList());
            }

            // 書き込み
            CSVFileStream csvFile = new CSVFileStream();
            string outputFilePath = folderPath + this.SummaryFolderName + "\\" + this.channel + "\\monthly_data.csv";
            csvFile.writeCSV(outputFilePath, monthList, SUMMARY_APPEND_FLAG, MAKE_NEW_SUMMARY_FOLDER_FLAG);
        }

        private bool isEmptySummaryDictionary(List<string> dateStringList)
        {
            // The || chain short-circuits, so each deeper lookup runs only after the level above
            // is known to exist; reordering it could throw KeyNotFoundException.
            if (!this.summaryDictionary.ContainsKey(dateStringList[yyyyMM]) ||
                !this.summaryDictionary[dateStringList[yyyyMM]].ContainsKey(dateStringList[dd]) ||
                !this.summaryDictionary[dateStringList[yyyyMM]][dateStringList[dd]].ContainsKey(dateStringList[HHmm]))
            {
                return true;
            }

            return false;
        }

        public bool isRowSummerTime(string[] row)
        {
            // Int32.Parse throws on a blank or non-numeric cell, which ends addSummaryData there;
            // the rows before it stay counted.
            if (Int32.Parse(row[HUMANCSV_SUMMERTIME_COLUMN]) == SUMMERTIME)
            {
                return true;
            }
            return false;
        }
    }
}
