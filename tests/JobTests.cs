/*
 * Checks each user job end to end on the sample cards: the tests open FormMain through FormDriver,
 * load the data folder, change filters and options, and assert on the list contents and the text
 * shown in the info box. Summary cuts the last periodic summary block out of a report so that
 * totals can be checked alone. The expected sums add up from the daily reports: 18.96 for report
 * 0002, 12.49 for 0003 and 23.40 for 0004. Two tests overwrite shared state, the Configuration.xml
 * file in the working folder and the saved folder setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BrareVia.Tests
{
    // One test a job of JOBS.md, driving FormMain as a user does, on the sample data.
    public class JobTests
    {
        /// <summary>
        /// A folder under the sample data that holds no card folders, so loading it empties both
        /// card lists.
        /// </summary>
        static readonly string NoCards = Path.Combine(FormDriver.Data, "kopia zapasowa");

        internal static string Summary(string report)
        {
            // LastIndexOf picks the last summary block, so with several blocks only the last is
            // returned; if none is present it returns -1 and Substring throws.
            return report.Substring(report.LastIndexOf("ŁĄCZNY RAPORT OKRESOWY"));
        }

        [Fact]
        public void Start_ShowsTitleSearchTypesAndFolderFromSettings()
        {
            using (var d = new FormDriver())
            {
                Assert.Equal("BrareVia 2.1.7", d.Form.Text);
                Assert.Equal(new[] { "Fiscal Rcepits", "Cancelled Recepits", "Non-fiscal Documents", "Reports" }, d.Items("cbSearchType"));
                Assert.Equal(Properties.Settings.Default.Folder, d.Get<TextBox>("tbFolder").Text);
            }
        }

        [Fact]
        public void FindCards_ByTypedFolderAndBySelectFolder()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                // The data folder holds cards for two cash register IDs; the card number list at
                // first shows the cards of the first ID and is refilled when another ID is chosen.
                Assert.Equal(new[] { "ABC1234567890", "XYZ0000000001" }, d.Items("cbECRID"));
                Assert.Equal(new[] { "001", "002" }, d.Items("cbSDCardNum"));
                d.Select("cbECRID", "XYZ0000000001");
                Assert.Equal(new[] { "001" }, d.Items("cbSDCardNum"));

                d.Get<TextBox>("tbFolder").Text = NoCards;
                d.Click("btReload");
                Assert.Empty(d.Items("cbECRID"));
                Assert.Empty(d.Items("cbSDCardNum"));

                // The browse button opens a folder dialog; the answer walks its tree to the data
                // folder and confirms, and the form then shows that folder and reloads the cards
                // from it.
                d.AnswerDialog("btBrowse", dialog => { SelectFolder(dialog, FormDriver.Data); FormDriver.Press(dialog, "OK"); });
                Assert.Equal(FormDriver.Data, d.Get<TextBox>("tbFolder").Text);
                Assert.Equal(new[] { "ABC1234567890", "XYZ0000000001" }, d.Items("cbECRID"));
            }
        }

        // Opens the folder tree down to path and selects it, as a user clicks through it.
        static void SelectFolder(Form dialog, string path)
        {
            var tree = FormDriver.All(dialog).OfType<TreeView>().Single();
            // The filesystem root is found under "My Computer" by its tag "/" instead of its text.
            var node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
            node.Expand();
            node = node.Nodes.Cast<TreeNode>().Single(n => n.Tag.ToString() == "/");
            // The path is split on '/' only, so it must be an absolute path with '/' separators;
            // each node is expanded before its children are searched, as a user would click
            // through.
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
            }
            tree.SelectedNode = node;
        }

        [Fact]
        public void LoadCard_FillsStatisticsAndReportAndMonthLists()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                // Card 001 of the first ID holds daily reports 0002 to 0004, so the total is 3 and
                // the dates run from the first to the last report.
                Assert.Equal(new[] { "3", "0002", "0004", "16-11-2015", "01-12-2015" },
                    new[] { "tbInfoTotalReports", "tbInfoFromNumber", "tbInfoToNumber", "tbInfoDateFrom", "tbInfoDateTo" }.Select(n => d.Get<TextBox>(n).Text));
                Assert.Equal(new[] { "0002", "0003", "0004" }, d.Items("cbReportFrom"));
                Assert.Equal(new[] { "0002", "0003", "0004" }, d.Items("cbReportTo"));
                // The month items are built with ToString, since "/" in a custom format is the
                // current culture's date separator, so the expected text follows the culture the
                // form runs under.
                Assert.Equal(new[] { new DateTime(2015, 11, 1).ToString("yyyy/MM"), new DateTime(2015, 12, 1).ToString("yyyy/MM") }, d.Items("cbMonth"));

                d.Select("cbSDCardNum", "002");
                // Card 002 has no daily report, and its start date comes from its own documents,
                // 02-12-2015.
                Assert.Equal("0", d.Get<TextBox>("tbInfoTotalReports").Text);
                Assert.Equal("02-12-2015", d.Get<TextBox>("tbInfoDateFrom").Text);
            }
        }

        [Fact]
        public void ListDocuments_BySearchTypeItemNameAndVatRate()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                // The default search type lists fiscal receipts: the card has five receipts and
                // one of them is cancelled, which leaves 4.
                Assert.Equal(4, d.Items("lbResult").Length);
                d.Get<TextBox>("tbSearch").Text = "mleko";
                // A partial search ignores case, so "mleko" matches the item "MLEKO 2% 1L"; each
                // entry shows the date, the time and the receipt number over the report number.
                Assert.Equal(new[] { "16-11-2015 09:15 00001/0002", "16-11-2015 11:40 00002/0002" }, d.Items("lbResult"));
                d.Check("cbFilterFullMatch");
                // With full match the whole item name must match, so the partial term now finds
                // nothing.
                Assert.Empty(d.Items("lbResult"));
                d.Get<TextBox>("tbSearch").Text = "MLEKO 2% 1L";
                Assert.Equal(2, d.Items("lbResult").Length);

                d.Get<TextBox>("tbSearch").Text = "";
                d.Check("cbFilterVAT");
                d.Select("cbVATGroup", "C");
                // With the search text empty, only the VAT group filter applies, and group C
                // occurs on one receipt.
                Assert.Equal(new[] { "01-12-2015 10:10 00004/0004" }, d.Items("lbResult"));
                d.Get<ListBox>("lbResult").SelectedIndex = 0;
                // Selecting a result shows that document's full text in the info box, with CRLF
                // line breaks.
                Assert.StartsWith("NIP: 584-025-35-71\r\n01-12-2015 10:10 00000108\r\n          PARAGON FISKALNY\r\n", d.Info);
                Assert.Contains("KSIĄŻKA KUCHARSKA         1x21.40 21.40 C\r\n", d.Info);

                d.Check("cbFilterVAT", false);
                d.Select("cbSearchType", "Cancelled Recepits");
                // The other search types list their documents by date, time and document or report
                // number.
                Assert.Equal(new[] { "17-11-2015 10:02 0000105" }, d.Items("lbResult"));
                d.Select("cbSearchType", "Non-fiscal Documents");
                Assert.Equal(new[] { "16-11-2015 08:05 0000100", "01-12-2015 08:00 0000107" }, d.Items("lbResult"));
                d.Select("cbSearchType", "Reports");
                Assert.Equal(new[] { "16-11-2015 21:00 0002", "17-11-2015 21:00 0003", "01-12-2015 21:00 0004" }, d.Items("lbResult"));
            }
        }

        [Fact]
        public void ItemSalesSummary_OneLinePerItemSoldAndTotals()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbItemsShowSummary");
                Assert.StartsWith("WYSZUKIWANIE TOWARU" + Environment.NewLine, d.Info);
                // Lines starting with "000" are counted as the item lines of the summary, one for
                // each item name sold.
                Assert.Equal(9, d.Info.Split('\n').Count(l => l.StartsWith("000")));
                // The totals line counts the items, adds up quantities with three decimals, and
                // adds up amounts in PLN.
                Assert.Matches(@"POZ\.: 9 +ILOŚĆ: 20\.000 +KWOTA: 58\.94 +PLN", d.Info);

                d.Check("cbFilterMonth");
                // Index 1 is the second month on the card, December 2015; the range line shows
                // that month, and only items sold in it are counted.
                d.Get<ComboBox>("cbMonth").SelectedIndex = 1;
                Assert.Contains("Zakres: " + new DateTime(2015, 12, 1).ToString("yyyy/MM") + Environment.NewLine, d.Info);
                Assert.Matches(@"POZ\.: 2 +ILOŚĆ: 6\.000 +KWOTA: 23\.40 +PLN", d.Info);

                d.Check("cbFilterMonth", false);
                d.Select("cbSDCardNum", "002");
                // Without a month filter the range runs from the first to the last date of the
                // chosen card.
                Assert.Contains("Zakres: 02-12-2015 -> 02-12-2015" + Environment.NewLine, d.Info);
                Assert.Matches(@"POZ\.: 1 +ILOŚĆ: 1\.000 +KWOTA: 0\.40 +PLN", d.Info);
            }
        }

        [Fact]
        public void PeriodicReport_DailyReportsInOrderRateChangeAndSums()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                var text = d.Info;
                Assert.Contains("RAPORT OKRESOWY Z KOPII ELEKTRONICZNEJ", text);
                // Each date appears twice, once in the report header and once in the summary
                // block.
                Assert.Equal(2, Regex.Matches(text, "OD DATY: 16-11-2015").Count);
                Assert.Equal(2, Regex.Matches(text, "DO DATY: 01-12-2015").Count);
                // Daily reports come in number order, and the rate change notice sits between
                // reports 0003 and 0004 because the new rates first apply on report 0004.
                var positions = new[] { "NR RAPORTU: 0002", "NR RAPORTU: 0003", "NOWE STAWKI PTU", "NR RAPORTU: 0004", "ŁĄCZNY RAPORT OKRESOWY" }.Select(s => text.IndexOf(s)).ToArray();
                Assert.Equal(positions.OrderBy(p => p), positions);
                // A missing text gives -1, which would sort first and could still pass the order
                // check, so it is ruled out here.
                Assert.DoesNotContain(-1, positions);
                Assert.Matches(@"OD RAPORTU 0004 +01-12-2015", text);
                // 54.85 is 18.96 + 12.49 + 23.40, the three daily reports; (?m) with \r? is used
                // because lines end in CRLF and $ matches only before \n.
                Assert.Matches(@"(?m)^SUMA NALEŻNOŚCI +54\.85\r?$", Summary(text));
            }
        }

        [Fact]
        public void ShortPeriodicReport_RatesChangesAndSumsOnly()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                d.Check("rbReportsShowShort");
                var text = d.Info;
                Assert.Contains("SKRÓCONY RAPORT OKRESOWY", text);
                Assert.Matches(@"OD RAPORTU 0004 +01-12-2015", text);
                // The short form leaves the daily reports out but keeps the rate changes and the
                // same summary sums.
                Assert.DoesNotContain("NR RAPORTU: 0003", text);
                Assert.Matches(@"(?m)^SUMA NALEŻNOŚCI +54\.85\r?$", Summary(text));
            }
        }

        [Fact]
        public void Limits_ByReportNumberMonthOrDate_ExcludeEachOther()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                d.Check("cbFilterReportNumber");
                d.Select("cbReportFrom", "0003");
                d.Select("cbReportTo", "0003");
                // From 0003 to 0003 only one daily report is left, so the summary equals that
                // report's 12.49.
                Assert.Contains("NR RAPORTU OD: 0003 DO: 0003", d.Info);
                Assert.Matches(@"(?m)^SUMA NALEŻNOŚCI +12\.49\r?$", Summary(d.Info));

                d.Check("cbFilterMonth");
                // The limits exclude each other: checking the month filter unchecks the report
                // number filter.
                Assert.False(d.Get<CheckBox>("cbFilterReportNumber").Checked);
                d.Get<ComboBox>("cbMonth").SelectedIndex = 1;
                Assert.Contains("RAPORT MIESIĘCZNY Z KOPII ELEKTRONICZNEJ", d.Info);
                // December holds only report 0004, so the sum is 23.40 and the title becomes the
                // monthly report.
                Assert.Matches(@"(?m)^SUMA NALEŻNOŚCI +23\.40\r?$", Summary(d.Info));

                d.Check("cbFilterPeriod");
                Assert.False(d.Get<CheckBox>("cbFilterMonth").Checked);
                // From 17-11-2015 on, reports 0003 and 0004 remain: 12.49 + 23.40 = 35.89.
                d.Get<DateTimePicker>("dtDateFrom").Value = new DateTime(2015, 11, 17);
                Assert.Contains("OD DATY: 17-11-2015", d.Info);
                Assert.Contains("DO DATY: 01-12-2015", d.Info);
                Assert.Matches(@"(?m)^SUMA NALEŻNOŚCI +35\.89\r?$", Summary(d.Info));

                d.Check("rbListItems");
                // The date limit applies to the receipt list too, so only the receipts in reports
                // 0003 and 0004 are left.
                Assert.Equal(new[] { "17-11-2015 09:30 00003/0003", "01-12-2015 10:10 00004/0004" }, d.Items("lbResult"));
            }
        }

        [Fact]
        public void SaveResult_WritesShownTextToChosenFile()
        {
            // A fresh name in the temp folder, so the save dialog never asks about overwriting.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Check("rbListReports");
                d.AnswerDialog("btSave", dialog =>
                {
                    // The file name box is taken as the only control of exact type ComboBox with
                    // an editable drop-down, which excludes derived combo boxes in the dialog.
                    FormDriver.All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    FormDriver.Press(dialog, "Save");
                });
                // The file must hold exactly the text shown, and the text is read after saving.
                Assert.Equal(d.Info, File.ReadAllText(file));
            }
            File.Delete(file);
        }

        static string NoCardMessage(FormDriver d, string button)
        {
            string message = null;
            // Returns null if no dialog opened; otherwise it gives the message text and closes the
            // box with OK.
            d.AnswerDialog(button, box => { message = FormDriver.MessageText(box); FormDriver.Press(box, "OK"); });
            return message;
        }

        [Fact]
        public void CardHistory_ShowsHistoriaOrNoDataMessage()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Click("btCardInfo");
                // The history header names the card by its folder name, the cash register ID and
                // the card number.
                Assert.StartsWith("HISTORIA KARTY SD ABC1234567890.001\r\n", d.Info);

                d.Get<TextBox>("tbFolder").Text = NoCards;
                d.Click("btReload");
                // Without a loaded card the form shows a message box made of the operation-failed
                // text, ": " and the no-data text.
                Assert.Equal("Operation failed: No data to show!", NoCardMessage(d, "btCardInfo"));
            }
        }

        [Fact]
        public void CardLabel_ShowsEtykietaOrNoDataMessage()
        {
            using (var d = new FormDriver(FormDriver.Data))
            {
                d.Click("btCardLabel");
                Assert.StartsWith("ETYKIETA KARTY\r\nNR UNIKATOWY: ABC1234567890\r\n", d.Info);

                d.Get<TextBox>("tbFolder").Text = NoCards;
                d.Click("btReload");
                Assert.Equal("Operation failed: No data to show!", NoCardMessage(d, "btCardLabel"));
            }
        }

        [Fact]
        public void InterfaceTexts_FromConfigurationXml_MissingOnesAddedInEnglishOnClose()
        {
            // The file is written to the working folder in code page 1250, the encoding its header
            // declares, with only two Polish texts in it.
            File.WriteAllText("Configuration.xml", "<?xml version=\"1.0\" encoding=\"windows-1250\"?><Settings><Resources><pl-PL>"
                + "<btReload>Wczytaj ponownie</btReload><MessageNoData>Brak danych do wyświetlenia!</MessageNoData></pl-PL></Resources></Settings>", Encoding.GetEncoding(1250));
            try
            {
                using (var d = new FormDriver(NoCards))
                {
                    Assert.Equal("Wczytaj ponownie", d.Get<Button>("btReload").Text);
                    // The message joins the English fallback for the missing operation-failed text
                    // with the Polish no-data text from the file.
                    Assert.Equal("Operation failed: Brak danych do wyświetlenia!", NoCardMessage(d, "btCardInfo"));
                }
                // The form has been closed here, and by then it must have written the missing
                // texts into the file in English, keeping the Polish ones.
                var saved = new XmlDocument();
                saved.Load("Configuration.xml");
                var texts = saved.SelectSingleNode("Settings/Resources/pl-PL");
                Assert.Equal("Wczytaj ponownie", texts["btReload"].InnerText);
                Assert.Equal("Save Result", texts["btSave"].InnerText);
                Assert.Equal("Operation failed", texts["MessageOperationFailed"].InnerText);
            }
            finally
            {
                // Deleted in finally so that later tests start with the default texts.
                File.Delete("Configuration.xml");
            }
        }

        [Fact]
        public void RememberedFolder_ShownAtNextStart()
        {
            // A folder under the data folder that does not exist; it is only typed, never loaded.
            var folder = Path.Combine(FormDriver.Data, Guid.NewGuid().ToString());
            using (var d = new FormDriver())
            {
                d.Get<TextBox>("tbFolder").Text = folder;
            }
            // Reload drops the values in memory and reads the saved ones, so the test passes only
            // if closing the form saved the typed folder.
            Properties.Settings.Default.Reload();
            using (var d = new FormDriver())
            {
                Assert.Equal(folder, d.Get<TextBox>("tbFolder").Text);
            }
        }
    }
}
