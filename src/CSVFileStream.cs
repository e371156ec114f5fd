/*
 * Writes lists of fields as comma-joined lines and reads a file back as arrays split on commas.
 * Nothing is quoted, so a field holding a comma reads back as two fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FaceApp
{
    class CSVFileStream
    {
        public void writeCSV(string filePath, List<List<string>> rows, bool append, bool makeFolder)
        {
            if (makeFolder)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath.Replace('\\', Path.DirectorySeparatorChar)));
            }
            using (StreamWriter writer = new StreamWriter(filePath, append))
            {
                foreach (List<string> row in rows)
                {
                    writer.WriteLine(string.Join(",", row));
                }
            }
        }

        public string[][] readCSV(string filePath)
        {
            // Lines that are empty or hold only whitespace are dropped, so they yield no row.
            return File.ReadAllLines(filePath).Where(line => line.Trim().Length > 0).Select(line => line.Split(',')).ToArray();
        }
    }
}
