/*
 * Reads a CSV named on the command line, has a CsvOrganizer for the given channel write a summary
 * into the output folder, and then opens a chart window on that summary.
 */
using System;
using System.Windows.Forms;

namespace FaceApp
{
    static class Program
    {
        //FaceApp.exe HUMAN_CSV OUTPUT_FOLDER CHANNEL
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: FaceApp.exe HUMAN_CSV OUTPUT_FOLDER CHANNEL");
                // Exits before any argument is read, because fewer than three would make args[2]
                // throw.
                Environment.Exit(1);
            }
            // writeSummary puts the folder path straight in front of the folder name.
            string outputFolder = args[1] + "\\";

            CsvOrganizer csvOrganizer = new CsvOrganizer(args[2]);
            csvOrganizer.setFolderName("summary");
            csvOrganizer.addSummaryData(new CSVFileStream().readCSV(args[0]));
            csvOrganizer.writeSummary(outputFolder);

            // Rebuilds the summary path from the same "summary" folder name and channel given to
            // the organizer.
            Application.Run(new ChartForm(outputFolder + "summary\\" + args[2] + "\\"));
        }
    }
}
