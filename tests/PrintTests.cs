/*
 * Prints the periodic report and reads back the PDF that the print queue writes. Files already in
 * the output folder are noted first, so that only a new PDF counts. The form is closed before
 * polling, and each poll converts the newest PDF to text until its page footer appears.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace BrareVia.Tests
{
    // Job 10: Print Result on the default printer, the cups-pdf queue, which writes each job as a PDF into ~/PDF.
    public class PrintTests
    {
        [Fact]
        public void PrintResult_PrintsShownReportInPagesNumberedStrona()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(folder);
            var before = Directory.GetFiles(folder, "*.pdf");
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                d.AnswerDialog("btPrint", dialog => FormDriver.Press(dialog, "OK"));
            }
            string text = "";
            // Polls up to 60 times at 500 ms, about 30 seconds, and rereads the file each time,
            // since the PDF may exist before it is complete.
            for (int i = 0; i < 60 && !text.Contains("Strona 1"); i++)
            {
                Thread.Sleep(500);
                var pdf = Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault();
                if (pdf != null) text = PdfText(pdf);
            }
            Assert.Contains("ŁĄCZNY RAPORT OKRESOWY", text);
            Assert.Contains("Strona 1", text);
        }

        static string PdfText(string pdf)
        {
            // Passing "-" makes pdftotext write the text to standard output, which is redirected
            // and read as UTF-8.
            var start = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            using (var process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child process.
                var text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
