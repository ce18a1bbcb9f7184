/*
 * Checks the parser and the report arithmetic below the user interface. Some tests parse a card
 * straight into the static Parser.Objects list. Others load a card through FormDriver, because
 * cancelled receipts get their report numbers only when the form loads a card. Two tests build a
 * temporary card with a PLN report, a cancelled receipt and an EUR report, and delete it after the
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrareVia.Tests
{
    // The rules the jobs rest on: the parser's documents, and the numbers and grouping of the reports.
    public class RulesTests
    {
        static List<DataObject> ParseCard(string folder)
        {
            // Parser.Objects is static and shared by all tests, so it is cleared first; the
            // returned list is that same shared list.
            Parser.Objects.Clear();
            Parser.Parse(folder);
            return Parser.Objects;
        }

        [Fact]
        public void Header_DateWithOrWithoutTime_ControlCopy_AndBlocksThatAreNoDocument()
        {
            var withTime = new EmptyObject();
            // A header needs a NIP line, then a date with an optional time and a document number,
            // then at least two more lines; "00000100" gives ID 100.
            Assert.True(withTime.Parse(new[] { "NIP: 584-025-35-71", "16-11-2015 08:05 00000100", "#01 KIEROWNIK", " ABC 1234567890" }));
            Assert.Equal(new DateTime(2015, 11, 16, 8, 5, 0), withTime.Date);
            Assert.Equal(100, withTime.ID);

            var withoutTime = new EmptyObject();
            Assert.True(withoutTime.Parse(new[] { "NIP: 584-025-35-71", "16-11-2015 00000101", "#01 KIEROWNIK", " ABC 1234567890" }));
            Assert.Equal(new DateTime(2015, 11, 16), withoutTime.Date);
            Assert.Equal(101, withoutTime.ID);

            var copy = new SaleObject();
            // The control copy line is skipped, so the item line that follows is still read as the
            // only item.
            Assert.True(copy.Parse(new[] { "NIP: 584-025-35-71", "16-11-2015 09:15 00000102", "   KOPIA  KONTROLNA", "          PARAGON FISKALNY",
                " ----------", "CHLEB ŻYTNI   1x3.20   3.20 B", " ----------", "00001/0002 #01 KIEROWNIK        16-11-2015 09:15" }));
            Assert.Equal("CHLEB ŻYTNI", copy.Items.Single().Name);

            // The three blocks that are not documents are one that does not start with NIP, one
            // with only three lines, and one whose second line holds no date.
            Assert.False(new EmptyObject().Parse(new[] { "Zapis kopii elektronicznej: OK", "16-11-2015 08:05 00000100", "#01 KIEROWNIK", " ABC" }));
            Assert.False(new EmptyObject().Parse(new[] { "NIP: 584-025-35-71", "16-11-2015 08:05 00000100", "#01 KIEROWNIK" }));
            Assert.False(new EmptyObject().Parse(new[] { "NIP: 584-025-35-71", "WPŁATA", "#01 KIEROWNIK", " ABC" }));
        }

        [Fact]
        public void Receipts_ItemsTaxLinesDiscountsCancelledItemsAndCancelledReceipt()
        {
            var sales = ParseCard(Path.Combine(FormDriver.Data, "ABC1234567890.001")).OfType<SaleObject>().ToList();
            Assert.Equal(5, sales.Count);

            var first = sales[0];
            Assert.Equal(new[] { "BUŁKA KAJZERKA", "MLEKO 2% 1L", "CHLEB ŻYTNI" }, first.Items.Select(i => i.Name));
            var item = first.Items[0];
            // Quantities are kept in thousandths and amounts in grosze: 4000 is 4.000 pieces at
            // 0.40, giving 4 × 40 = 160.
            Assert.Equal(new object[] { 4000, 40, 160, "A" }, new object[] { item.Quantity, item.Price, item.TotalPrice, item.Group });
            var tax = first.TaxGroups["A"];
            Assert.Equal(new[] { "7.18", "23.00%", "1.34" }, new[] { tax.TotalAmount, tax.Percent, tax.TaxAmount });
            Assert.Equal(new object[] { 1, 2, new DateTime(2015, 11, 16, 9, 15, 0), "PLN", "10.38" },
                new object[] { first.SaleNum, first.ZReportNum, first.Date, first.TotalCashCurrency, first.TotalCash });

            // A cancelled item line sets its own quantity to 0 and lowers the matching sold line,
            // here leaving 2000 on both sold lines.
            Assert.Equal(new[] { 2000, 0, 2000 }, sales[1].Items.Select(i => i.Quantity));
            Assert.Equal("SP.ZW.PTU", sales[1].TaxGroups["G"].Percent);

            Assert.Equal(new[] { "10%", "1.30" }, new[] { sales[2].Items[0].DiscountPercent, sales[2].Items[0].Discount });
            Assert.Null(sales[2].Items[1].Discount);

            Assert.Equal(new[] { true, false }, new[] { sales[3].Cancelled, sales[4].Cancelled });
            // Right after parsing, the cancelled receipt has no report number yet; it is assigned
            // when a card is loaded.
            Assert.Equal(0, sales[3].ZReportNum);

            var weighed = new SaleObject();
            Assert.True(weighed.Parse(new[] { "NIP: 584-025-35-71", "16-11-2015 09:15 00000102", "          PARAGON FISKALNY", "         ----------",
                "KIEŁBASA   1.250x19.98   24.98 A", "KIEŁBASA   -0.500x19.98   -9.99 A", "         ----------", "00001/0002 #01 KIEROWNIK        16-11-2015 09:15" }));
            // The cancel line takes 0.500 off the weighed 1.250, leaving 750, and shows 0 itself,
            // while both amounts keep their sign: 2498 and -999.
            Assert.Equal(new[] { 750, 0 }, weighed.Items.Select(i => i.Quantity));
            Assert.Equal(new[] { 2498, -999 }, weighed.Items.Select(i => i.TotalPrice));
        }

        [Fact]
        public void DailyReports_RatesNumberTotalsUpToNarastajAndRateChangeOnNextReport()
        {
            var objects = ParseCard(Path.Combine(FormDriver.Data, "ABC1234567890.001"));
            var reports = objects.OfType<ReportObject>().ToList();
            Assert.Equal(new[] { 2, 3, 4 }, reports.Select(r => r.ZReportNum));

            var first = reports[0];
            Assert.Equal(new[] { "PTU A                  23.00 %", "PTU B                   8.00 %", "PTU C                   5.00 %", "SP.ZW.PTU G" }, first.Rates.Select(r => r.Trim()));
            Assert.Equal(new DateTime(2015, 11, 16, 21, 0, 0), first.Date);
            Assert.Equal("WALUTA PLN", first.Currency);
            Assert.Contains("16-11-2015 21:00        NR RAPORTU: 0002", first.Data);
            // The totals run up to the cumulative section only, and they hold 10 keys for this
            // report.
            Assert.Equal(10, first.Totals.Count);
            Assert.Equal(new[] { "18.96", "2" }, new[] { first.Totals["SUMA NALEŻNOŚCI"], first.Totals["ILOŚĆ PARAGONÓW"] });

            Assert.Single(objects.OfType<ChangeRatesObject>());
            // Only the report after the rate change carries the new rates' date; the others keep
            // DateTime.MinValue.
            Assert.Equal(new[] { DateTime.MinValue, DateTime.MinValue, new DateTime(2015, 12, 1, 8, 0, 0) }, reports.Select(r => r.NewRatesDate));
        }

        // A card with a PLN report, a cancelled receipt right after it and an EUR report.
        static string CardWithTwoCurrencies()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The card folder is named as the cash register ID, a dot and the card number, inside
            // a fresh temp folder.
            var card = Directory.CreateDirectory(Path.Combine(root, "TST0000000001.001")).FullName;
            var lines = Report("01-01-2016", 5, "PLN", "10.00").Concat(new[] {
                "NIP: 584-025-35-71", "02-01-2016 10:00 00000300", "          PARAGON FISKALNY", " ----------",
                "HERBATA CZARNA 100G       1x6.49   6.49 A", " ----------", "     *  A N U L O W A N Y  *", "   " })
                .Concat(Report("02-01-2016", 6, "EUR", "20.00"));
            // The day file is written in code page 1250 so the Polish letters come through as in
            // the sample cards.
            File.WriteAllLines(Path.Combine(card, "2016-01-01.day"), lines, Encoding.GetEncoding(1250));
            return root;
        }

        static string[] Report(string date, int number, string currency, string sum)
        {
            // Builds one daily report block with a single PTU rate and a sum; number 5 gives the
            // header number "00000205" and "NR RAPORTU: 0005".
            return new[] { "NIP: 584-025-35-71", date + " 21:00 0000020" + number, "   R A P O R T   F I S K A L N Y", "          D O B O W Y",
                " ----------", "     PTU A                  23.00 %", " ----------", "NR RAPORTU:      " + number.ToString("D4"),
                "SPRZED.OPOD.PTU A      " + sum, "SUMA NALEŻNOŚCI        " + sum, " ----------", "NARASTAJĄCO:", " ----------",
                "WALUTA " + currency, " ----------", "Zapis kopii elektronicznej: OK", "#01 KIEROWNIK       " + date + " 21:00", " ABC 1234567890", "   " };
        }

        [Fact]
        public void CancelledReceipt_GetsNumberOfLastReceiptOrOfReportAfterLastReport_OnLoad()
        {
            using (new FormDriver(FormDriver.Data))
            {
                // In the sample card the cancelled receipt follows receipt 00003/0003, so it takes
                // report number 3 from that receipt.
                Assert.Equal(3, Parser.Objects.OfType<SaleObject>().Single(s => s.Cancelled).ZReportNum);
            }
            var root = CardWithTwoCurrencies();
            using (new FormDriver(root))
            {
                // Here no receipt comes before it, so it takes the number of the report that
                // follows, 6.
                Assert.Equal(6, Parser.Objects.OfType<SaleObject>().Single().ZReportNum);
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void PeriodicSummary_SumsIntegersAndDecimalsInFixedOrder()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                var summary = JobTests.Summary(d.Info);
                // Each key is searched after a line break so that it matches only at a line start;
                // the keys must appear in this fixed order.
                var order = new[] { "SPRZED.OPOD.PTU A", "SPRZED.OPOD.PTU C", "SPRZED.ZW.PTU G", "KWOTA PTU A", "SUMA PTU", "SUMA NALEŻNOŚCI",
                    "ILOŚĆ ANUL.PARAGONÓW", "WARTOŚĆ ANUL.PARAGONÓW", "ILOŚĆ PARAGONÓW" }.Select(k => summary.IndexOf("\n" + k)).ToArray();
                Assert.DoesNotContain(-1, order);
                Assert.Equal(order.OrderBy(p => p), order);
                // Integer totals are added as whole numbers and decimal totals keep two decimals,
                // as 27.25 shows.
                Assert.Matches(@"(?m)^ILOŚĆ PARAGONÓW +4\r?$", summary);
                Assert.Matches(@"(?m)^SPRZED.OPOD.PTU A +27\.25\r?$", summary);
            }
        }

        [Fact]
        public void Reports_InTwoCurrencies_AreSummedApart()
        {
            var root = CardWithTwoCurrencies();
            using (var d = new FormDriver(root))
            {
                d.Check("rbListReports");
                // [^Ł] keeps each match inside one summary block, since no Ł occurs between a
                // block's title and its currency line, so each currency gives one match.
                var sums = Regex.Matches(d.Info, @"ŁĄCZNY RAPORT OKRESOWY[^Ł]*?SUMA NALEŻNOŚCI +(\S+)\s+WALUTA (\w+)");
                Assert.Equal(new[] { "10.00 PLN", "20.00 EUR" }, sums.Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
            }
            Directory.Delete(root, true);
        }
    }
}
