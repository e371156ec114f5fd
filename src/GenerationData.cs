/*
 * Counts people per age bracket under one label. Add merges another tally into this one, and
 * ToList gives a CSV row of the label followed by the seven counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FaceApp
{
    class GenerationData
    {
        // Ten-year brackets 0-9 ... 50-59, then 60 or over.
        public const int GENERATION_COUNT = 7;

        private string label;
        private int[] counts = new int[GENERATION_COUNT];

        public GenerationData(string label)
        {
            this.label = label;
        }

        public void increaseGenerationData(string[] row)
        {
            // Age / 10 picks the bracket and the cap folds older ages into the last one: an age of
            // 99 gives 9, which is capped to 6.
            int generation = Math.Min(Int32.Parse(row[CsvOrganizer.HUMANCSV_AGE_COLUMN]) / 10, GENERATION_COUNT - 1);
            this.counts[generation]++;
        }

        public void Add(GenerationData generationData)
        {
            for (int i = 0; i < GENERATION_COUNT; i++)
            {
                this.counts[i] += generationData.counts[i];
            }
        }

        public List<string> ToList()
        {
            return new[] { this.label }.Concat(this.counts.Select(count => count.ToString())).ToList();
        }
    }
}
