/*
 * Loads the records of one card folder, filters them and shows either a clickable list of matching
 * records or a text summary in tbInfo. FormMain_Load reads Configuration.xml, localizes the
 * control texts and scans the data folder; picking an ECR ID fills the card numbers, and picking a
 * card runs LoadData, which parses that folder into the shared Parser.Objects and refills the
 * filter combos. Nearly every control handler then calls FilterResults, which applies the number,
 * date and month limits in FilterObjects and passes the rest to one of four renderers chosen by
 * the radio buttons. The `found` list must stay in the same order as lbResult, because selecting a
 * row indexes into it.
 */
using System;
using System.Xml;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace BrareVia
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Records shown in lbResult, in the same order, so lbResult.SelectedIndex indexes straight
        /// into this list; FilterResults replaces it on every run.
        /// </summary>
        private List<DataObject> found = new List<DataObject>();
        /// <summary>
        /// Guard flag: any FilterResults call made while a run is in progress returns at once
        /// instead of starting a second pass.
        /// </summary>
        private bool filtering = false;
        /// <summary>
        /// Design-time left edges and tbInfo width, captured in FormMain_Load, so UpdateInterface
        /// can stretch tbInfo over the hidden list and later put it back.
        /// </summary>
        private int lbLeft = 0, tbLeft = 0, tbWidth = 0;
        /// <summary>
        /// Set only at the end of FormMain_Load; until then cbSearchType_SelectedIndexChanged skips
        /// UpdateInterface, because the layout fields above are not captured yet.
        /// </summary>
        private bool formLoaded = false;
        /// <summary>
        /// Full names of the subfolders that passed the name pattern; cbECRID_SelectedIndexChanged
        /// splits each one at its dot into ID and card number.
        /// </summary>
        private List<string> folders = new List<string>();

        /// <summary>
        /// Date span of the loaded data, set by LoadData and used to clamp the two date pickers;
        /// before any load the extreme values make the clamps do nothing.
        /// </summary>
        private DateTime dataMinDate = DateTime.MinValue;
        private DateTime dataMaxDate = DateTime.MaxValue;
        /// <summary>
        /// English fallback text for each Message key; GetLocalizedString writes these into the
        /// configuration whenever the current locale has no entry for a key.
        /// </summary>
        private Dictionary<Message, string> MessageDefaults = new Dictionary<Message, string>() {
            { Message.NoData, "No data to show!" },
            { Message.OperationFailed, "Operation failed" },
            { Message.TypeFiscalRcepits, "Fiscal Rcepits" },
            { Message.TypeCancelledRecepits, "Cancelled Recepits" },
            { Message.TypeNonFiscalDocuments, "Non-fiscal Documents"},
            { Message.TypeReports, "Reports"},
        };
        /// <summary>
        /// In-memory configuration document: filled by LoadConfiguration, extended with any missing
        /// entries, and written back to Configuration.xml when the form closes.
        /// </summary>
        XmlDocument xmlProgram = new XmlDocument();

        public FormMain()
        {
            // The culture is fixed before the controls are built, so date and number formatting
            // and the locale element name looked up in the configuration
            // (CultureInfo.CurrentCulture.Name) all follow pl-PL.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
            InitializeComponent();
        }

        /// <summary>
        /// Checks a folder name against a pattern one character at a time: 'S' needs a letter, 'N'
        /// a digit, and any other character must match exactly. With "SSSNNNNNNNNNN.NNN", a name of
        /// three letters, ten digits, a dot and three digits passes, while a digit in one of the
        /// first three places fails. Char.IsLetter and Char.IsDigit accept any Unicode letter or
        /// decimal digit.
        /// </summary>
        private bool IsValidFolder(string pattern, string folder)
        {
            // Lengths must match first; this also keeps folder[i] in range inside the loop.
            if (pattern.Length != folder.Length) return false;
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] == 'S')
                {
                    if (!Char.IsLetter(folder[i])) return false;
                }
                else if (pattern[i] == 'N')
                {
                    if (!Char.IsDigit(folder[i])) return false;
                }
                else if (pattern[i] != folder[i]) return false;
            }
            // Every position matched its pattern character.
            return true;
        }

        /// <summary>
        /// Rebuilds the ECR ID list from the subfolders of tbFolder; card numbers are not filled
        /// here but through the selection cascade that follows.
        /// </summary>
        private void LoadFolder()
        {
            cbECRID.Items.Clear();
            cbSDCardNum.Items.Clear();
            folders.Clear();

            try
            {                
                // The case-insensitive sort gives IDs in order in cbECRID and keeps each ID's card
                // numbers ascending in `folders`. If the folder does not exist this throws, and
                // the empty catch leaves both combos empty.
                string[] directories = Directory.GetDirectories(tbFolder.Text).OrderBy(d => d, StringComparer.OrdinalIgnoreCase).ToArray();                
                foreach (string directory in directories)
                {
                    string s = Path.GetFileName(directory);
                    if (IsValidFolder("SSSNNNNNNNNNN.NNN", s))
                    {
                        // The ID is everything before the dot, which for the pattern above is the
                        // first thirteen characters.
                        string ecrId = s.Substring(0, s.IndexOf('.'));
                        folders.Add(s);
                        // Several cards can share one ID, so each ID is added to the combo only
                        // once.
                        if (!cbECRID.Items.Contains(ecrId))
                        {
                            cbECRID.Items.Add(ecrId);
                        }
                    }                    
                }
                // Selecting the first ID fires cbECRID_SelectedIndexChanged, which fills the card
                // numbers and, by selecting the first one, triggers LoadData.
                if (cbECRID.Items.Count > 0) cbECRID.SelectedIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Parses one card folder and rebuilds everything that depends on its contents: report and
        /// month combos, statistics boxes, date bounds and picker values.
        /// </summary>
        private void LoadData(string dir)
        {
            // Parser.Objects is shared static state, so it is emptied first; otherwise records of
            // the previous card would stay in it.
            Parser.Objects.Clear();
            Parser.Parse(dir);
            foreach (DataObject obj in Parser.Objects) {
                Debug.WriteLine(obj.ToString());
            }
            // Zero marks "not yet set" for both bounds, as DateTime.MinValue does for the dates
            // below.
            int minReport = 0;
            int maxReport = 0;
            DateTime minDate = DateTime.MinValue;
            DateTime maxDate = DateTime.MinValue;
            cbReportFrom.Items.Clear();
            cbReportTo.Items.Clear();
            cbMonth.Items.Clear();
            foreach (DataObject obj in Parser.Objects) {
                if (obj is ReportObject) {
                    ReportObject report = (ReportObject)obj;
                    if (minReport == 0 || report.ZReportNum < minReport) minReport = report.ZReportNum;
                    if (maxReport == 0 || report.ZReportNum > maxReport) maxReport = report.ZReportNum;
                    // Numbers are stored as four-digit text (7 becomes "0007") so the sorted
                    // combos order them numerically up to 9999, and FilterObjects can int.Parse
                    // them back.
                    if (!cbReportFrom.Items.Contains(report.ZReportNum.ToString("D4")))
                    {
                        cbReportFrom.Items.Add(report.ZReportNum.ToString("D4"));
                        cbReportTo.Items.Add(report.ZReportNum.ToString("D4"));
                    }                    
                }
                // Bounds are kept on the day part only, since the date filters compare whole days.
                if (minDate == DateTime.MinValue || obj.Date.Date < minDate.Date) minDate = obj.Date.Date;
                if (maxDate == DateTime.MinValue || obj.Date.Date > maxDate.Date) maxDate = obj.Date.Date;
                // The "/" in this format is replaced by the current culture's date separator, so
                // FilterObjects must build its month key with the same culture and format to match
                // these entries.
                string month = obj.Date.ToString("yyyy/MM");
                if (!cbMonth.Items.Contains(month)) cbMonth.Items.Add(month);
                // These entries do not last: every FilterResults call triggered below clears
                // lbResult and lists the filtered records instead.
                lbResult.Items.Add(obj.Date.ToString()+"/"+obj.ID);
            }
            // With no records at all, both bounds fall back to today.
            if (minDate == DateTime.MinValue) minDate = DateTime.Now;
            if (maxDate == DateTime.MinValue) maxDate = DateTime.Now;

            // First and last entries give the widest report range; each assignment raises its
            // SelectedIndexChanged handler, which runs FilterResults.
            if (cbReportFrom.Items.Count > 0)
            {
                cbReportFrom.SelectedIndex = 0;
            }
            if (cbReportTo.Items.Count > 0)
            {
                cbReportTo.SelectedIndex = cbReportTo.Items.Count - 1;
            }
            if (cbMonth.Items.Count > 0) {
                cbMonth.SelectedIndex = 0;
            }

            // Gives cancelled sales that carry report number 0 a number, walking Parser.Objects in
            // order. After report 41, such a sale gets 42; after a sale holding 42 it also gets
            // 42. Any other sale resets fixZRep to its own number, and before any report or
            // numbered sale it stays 0, so the sale keeps 0. This runs after the combos are
            // filled, so it never adds numbers to them.
            int fixZRep = 0;
            foreach (DataObject obj in Parser.Objects)
            {
                if (obj is ReportObject) {
                    fixZRep = ((ReportObject)obj).ZReportNum + 1;
                }
                if (obj is SaleObject) {
                    SaleObject sale = (SaleObject)obj;
                    if (sale.Cancelled && sale.ZReportNum == 0) {
                        if (fixZRep != 0) sale.ZReportNum = fixZRep;
                    } else {
                        fixZRep = sale.ZReportNum;
                    }
                }
            }

            // The combo holds each report number once, so its count is the number of distinct
            // reports.
            tbInfoTotalReports.Text = cbReportFrom.Items.Count.ToString();
            tbInfoFromNumber.Text = minReport.ToString("D4");
            tbInfoToNumber.Text = maxReport.ToString("D4");
            tbInfoDateFrom.Text = minDate.Date.ToString("dd-MM-yyyy");
            tbInfoDateTo.Text = maxDate.Date.ToString("dd-MM-yyyy");
            // dataMinDate is stored before the picker is set, so the lower clamp in
            // dtDateFrom_ValueChanged lands on minDate even when the old To value is earlier.
            dataMinDate = minDate;
            dataMaxDate = maxDate;
            dtDateFrom.Value = minDate;
            dtDateTo.Value = maxDate;
            // Filtering triggered by the combo selections above ran before the report-number
            // correction; this call lays out the controls and filters again with the corrected
            // numbers.
            UpdateInterface();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.icon;
            // Must run before the search type names are added, because GetLocalizedString needs
            // the locale node that LoadConfiguration creates; it also localizes every control
            // text.
            LoadConfiguration();
            // The folder saved by FormMain_FormClosing is restored here.
            tbFolder.Text = Properties.Settings.Default.Folder;           
            // The order of these four items matters: the code everywhere casts
            // cbSearchType.SelectedIndex directly to SearchType.
            cbSearchType.Items.Add(GetLocalizedString(Message.TypeFiscalRcepits));
            cbSearchType.Items.Add(GetLocalizedString(Message.TypeCancelledRecepits));
            cbSearchType.Items.Add(GetLocalizedString(Message.TypeNonFiscalDocuments));
            cbSearchType.Items.Add(GetLocalizedString(Message.TypeReports));
            // First VAT letter; the handler re-filters, which does nothing useful before data is
            // loaded.
            cbVATGroup.SelectedIndex = 0;
            // Fires cbSearchType_SelectedIndexChanged, which sets the enabled state of the search
            // controls but skips UpdateInterface because formLoaded is still false.
            cbSearchType.SelectedIndex = 0;
            // Captured before any code moves or resizes these controls, so they hold the designer
            // layout.
            lbLeft = lbResult.Left;
            tbLeft = tbInfo.Left;
            tbWidth = tbInfo.Width;
            // Scanning the folder cascades through the ID and card selections into LoadData.
            LoadFolder();
            this.ActiveControl = tbSearch;

            tbInfo.BackColor = Color.White;

            formLoaded = true;
        }

        /// <summary>
        /// Localizes the text of labels, group boxes, check boxes, radio buttons and buttons,
        /// recursing into group boxes and panels. Each control is looked up by its Name as a child
        /// of the locale node; a missing entry is created from the current text with a comment
        /// showing the English text, so the first run seeds the file and later edits to it change
        /// the interface. Controls with empty text are skipped, and an exception leaves that
        /// control's text unchanged.
        /// </summary>
        private void LoadControls(Control.ControlCollection controls, XmlDocument xmlProgram, XmlNode localeNode) {
            foreach (Control control in controls) {
                if (control is Label || control is GroupBox || control is CheckBox || control is RadioButton || control is Button) {
                    try {
                        string value = control.Text;
                        if (!String.IsNullOrEmpty(value)) {
                            XmlNode node = localeNode.SelectSingleNode(control.Name);
                            if (node == null) {
                                localeNode.AppendChild(xmlProgram.CreateComment("English: (" + control.Text + ")"));
                                node = xmlProgram.CreateElement(control.Name);
                                node.InnerText = value;
                                localeNode.AppendChild(node);
                            }
                            control.Text = node.InnerText;
                        }
                    } catch { }
                }
                if (control is GroupBox || control is Panel) {
                    LoadControls(control.Controls, xmlProgram, localeNode);
                }
            }
        }

        /// <summary>
        /// Returns the text of the element named "Message" plus the enum name (Message.NoData looks
        /// for "MessageNoData") under Resources/&lt;culture&gt;. Needs the locale node to exist, so
        /// it can only be called after LoadConfiguration; a missing element is created from
        /// MessageDefaults.
        /// </summary>
        private string GetLocalizedString(Message msg) {
            string xname = "Message" + msg.ToString();
            XmlNode localeNode = xmlProgram.DocumentElement.SelectSingleNode("Resources/" + CultureInfo.CurrentCulture.Name);
            XmlNode node = localeNode.SelectSingleNode(xname);
            if (node == null) {
                localeNode.AppendChild(xmlProgram.CreateComment("English: (" + MessageDefaults[msg] + ")"));
                node = xmlProgram.CreateElement(xname);
                node.InnerText = MessageDefaults[msg];
                localeNode.AppendChild(node);
            }
            return node.InnerText;
        }

        /// <summary>
        /// Loads Configuration.xml from the working directory through a code page 1250 reader; if
        /// that fails for any reason, a new document with an XML declaration and a Settings root is
        /// started instead. The result always has Settings/Resources/&lt;culture&gt;.
        /// </summary>
        private void LoadConfiguration() {
            try {
                using (StreamReader sr = new StreamReader("Configuration.xml", Encoding.GetEncoding(1250))) {
                    xmlProgram.Load(sr);
                }
            } catch (Exception) {
                XmlNode xmlDec = xmlProgram.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlProgram.AppendChild(xmlDec);
                XmlNode root = xmlProgram.CreateElement("Settings");
                xmlProgram.AppendChild(root);
            }

            string locale = CultureInfo.CurrentCulture.Name;
            XmlNode localeNode = xmlProgram.DocumentElement.SelectSingleNode("Resources");
            if (localeNode == null) {
                localeNode = xmlProgram.CreateElement("Resources");
                xmlProgram.DocumentElement.AppendChild(localeNode);
            }
            XmlNode curNode = localeNode.SelectSingleNode(locale);
            if (curNode == null) {
                curNode = xmlProgram.CreateElement(locale);
                localeNode.AppendChild(curNode);
            }           
            // Looks up every message once so each missing one is added, and the saved file lists
            // them all for translation.
            foreach (Message msg in MessageDefaults.Keys) {
                GetLocalizedString(msg);
            }
            LoadControls(this.Controls, xmlProgram, curNode);
        }

        /// <summary>
        /// First filter stage, run over all of Parser.Objects. The report-number range applies only
        /// to sales and reports, so other records always pass it; the date range is inclusive on
        /// whole days; the month limit compares the "yyyy/MM" key. The handlers keep the three
        /// checkboxes mutually exclusive, but this method applies every one that is checked.
        /// </summary>
        private List<DataObject> FilterObjects()
        {
            List<DataObject> newFound = new List<DataObject>();
            int fromReport = -1;
            // -1 means no bound; "0041" parses to 41.
            if (cbFilterReportNumber.Checked && cbReportFrom.SelectedIndex != -1) fromReport = int.Parse((string)cbReportFrom.SelectedItem);
            int toReport = -1;
            if (cbFilterReportNumber.Checked && cbReportTo.SelectedIndex != -1) toReport = int.Parse((string)cbReportTo.SelectedItem);
            string onlyMonth = "";
            // When the month box is checked but nothing is selected, SelectedItem is null,
            // IsNullOrEmpty below is true and no month limit applies.
            if (cbFilterMonth.Checked) onlyMonth = (string)cbMonth.SelectedItem;

            foreach (DataObject dataObj in Parser.Objects)
            {
                if (dataObj is SaleObject)
                {
                    SaleObject sale = (SaleObject)dataObj;
                    if (fromReport != -1 && sale.ZReportNum < fromReport)
                    {
                        continue;
                    }
                    if (toReport != -1 && sale.ZReportNum > toReport)
                    {
                        continue;
                    }
                }
                if (dataObj is ReportObject)
                {
                    ReportObject report = (ReportObject)dataObj;
                    if (fromReport != -1 && report.ZReportNum < fromReport)
                    {
                        continue;
                    }
                    if (toReport != -1 && report.ZReportNum > toReport)
                    {
                        continue;
                    }
                }
                // Both ends are inclusive: a record dated on the To day passes.
                if (cbFilterPeriod.Checked)
                {
                    if (dataObj.Date.Date < dtDateFrom.Value.Date)
                    {
                        continue;
                    }
                    if (dataObj.Date.Date > dtDateTo.Value.Date)
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(onlyMonth))
                {
                    // Same format and culture as the cbMonth entries built in LoadData.
                    string ym = dataObj.Date.ToString("yyyy/MM");
                    if (!onlyMonth.Equals(ym))
                    {
                        continue;
                    }
                }
                newFound.Add(dataObj);
            }
            return newFound;
        }

        /// <summary>
        /// Second stage for the "Show Full" item view. Sales of the chosen receipt type are kept
        /// when at least one item passes the name and VAT filters; non-fiscal documents are matched
        /// on their text; reports all pass. The search text is upper-cased and trimmed, then
        /// compared ordinally against item names, so matching is case-sensitive against the stored
        /// names.
        /// </summary>
        private List<DataObject> FilterSalesByItem(List<DataObject> objects)
        {
            List<DataObject> newFound = new List<DataObject>();
            string lookingName = tbSearch.Text.ToUpper().Trim();
            SearchType st = (SearchType)cbSearchType.SelectedIndex;
            foreach (DataObject dataObj in objects)
            {
                // Receipt types share one branch; the Cancelled flag must match the chosen type.
                if ((st == SearchType.FiscalReceipts || st == SearchType.CancelledReceipts) && dataObj is SaleObject)
                {
                    SaleObject sale = (SaleObject)dataObj;
                    if (sale.Cancelled != (st == SearchType.CancelledReceipts))
                    {
                        continue;
                    }
                    foreach (SaleItem item in sale.Items)
                    {
                        // An empty search accepts every item; otherwise Full match needs equal
                        // names and the default is a substring match.
                        if (!String.IsNullOrEmpty(lookingName))
                        {
                            if (!String.IsNullOrEmpty(lookingName) && cbFilterFullMatch.Checked && !item.Name.Equals(lookingName))
                            {
                                continue;
                            }
                            if (!String.IsNullOrEmpty(lookingName) && !cbFilterFullMatch.Checked && !item.Name.Contains(lookingName))
                            {
                                continue;
                            }
                        }
                        // The item's group must equal the selected letter, such as "A".
                        if (cbFilterVAT.Checked && !item.Group.Equals(cbVATGroup.SelectedItem.ToString())) continue;
                        newFound.Add(dataObj);
                        // One matching item is enough; break keeps the sale from being listed once
                        // per item.
                        break;
                    }
                }
                if (st == SearchType.NonFiscal && dataObj is NonFiscalObject)
                {
                    NonFiscalObject nonfiscal = (NonFiscalObject)dataObj;
                    // && binds tighter than ||, so this reads: text given and contained, or no
                    // text at all. cbSearchType_SelectedIndexChanged clears the text for this
                    // type, so in practice every non-fiscal document passes.
                    if (!String.IsNullOrEmpty(lookingName) && nonfiscal.NonFiscalData.Contains(lookingName) || String.IsNullOrEmpty(lookingName))
                        newFound.Add(dataObj);
                }
                if (st == SearchType.Reports && dataObj is ReportObject)
                {
                    newFound.Add(dataObj);
                }
            }
            return newFound;
        }

        /// <summary>
        /// Returns a line of '=' of the given length; a length of zero gives an empty string.
        /// </summary>
        private string MakeSeparator(int len) {
            return MakeSeparator(len, '=');
        }

        private string MakeSeparator(int len, char c) {
            StringBuilder sb = new StringBuilder(len);
            for (int i = 0; i < len; i++) sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// Item summary view: writes one text line per matching item into tbInfo, followed by
        /// totals, and returns the matching sales. A sale is added to the result once for each of
        /// its matching items. Totals are kept per run of equal currency, in the order the sales
        /// arrive.
        /// </summary>
        private List<DataObject> FilterSalesByItemSummary(List<DataObject> objects)
        {
            List<DataObject> newFound = new List<DataObject>();
            StringBuilder all = new StringBuilder();
            int lineLong = 0;
            // reportInfos stays null until the first line is built; reportInfo holds the running
            // totals of the current currency run.
            List<ReportInfo> reportInfos = null;
            ReportInfo reportInfo = new ReportInfo();
            string lookingName = tbSearch.Text.ToUpper().Trim();
            SearchType st = (SearchType)cbSearchType.SelectedIndex;
            foreach (DataObject dataObj in objects)
            {
                if ((st == SearchType.FiscalReceipts || st == SearchType.CancelledReceipts) && dataObj is SaleObject)
                {
                    SaleObject sale = (SaleObject)dataObj;
                    if (sale.Cancelled != (st == SearchType.CancelledReceipts))
                    {
                        continue;
                    }
                    foreach (SaleItem item in sale.Items)
                    {
                        // Items with zero quantity are neither listed nor counted.
                        if (item.Quantity == 0) continue;
                        if (!String.IsNullOrEmpty(lookingName))
                        {
                            if (!String.IsNullOrEmpty(lookingName) && cbFilterFullMatch.Checked && !item.Name.Equals(lookingName))
                            {
                                continue;
                            }
                            if (!String.IsNullOrEmpty(lookingName) && !cbFilterFullMatch.Checked && !item.Name.Contains(lookingName))
                            {
                                continue;
                            }
                        }
                        if (cbFilterVAT.Checked && !item.Group.Equals(cbVATGroup.SelectedItem.ToString())) continue;
                        try{
                            // Columns: report number (4 digits), sale number (5), date, name
                            // padded to 40, quantity, price, currency and tax percent. If anything
                            // here throws, the catch below leaves the item out of the text, the
                            // totals and the result.
                            string data = sale.ZReportNum.ToString("D4") + " " + sale.SaleNum.ToString("D5") + " " + sale.Date.ToString("dd-MM-yyyy") +
                                " " + item.Name.PadRight(40) + 
                                (" x " + DataObject.GetQuantity(item.Quantity)).PadLeft(15) + " " + DataObject.GetString(item.TotalPrice).PadLeft(15) + " " + sale.TotalCashCurrency +
                                " " + sale.TaxGroups[item.Group].Percent.PadLeft(10);
                            all.AppendLine(data);
                            // Only the last line's length is kept; it sets the separator width,
                            // and stays 0 when nothing matched, which gives empty separators.
                            lineLong = data.Length;

                            if (reportInfos == null) {
                                reportInfos = new List<ReportInfo>();
                                reportInfo = new ReportInfo();
                                reportInfo.Currency = sale.TotalCashCurrency;
                            }

                            // A currency change closes the current group; a currency that comes
                            // back later starts a new group of its own.
                            if (!sale.TotalCashCurrency.Equals(reportInfo.Currency)) {
                                reportInfos.Add(reportInfo);
                                reportInfo = new ReportInfo();
                                reportInfo.Currency = sale.TotalCashCurrency;
                            }

                            reportInfo.Price += item.TotalPrice;
                            reportInfo.Quantity += item.Quantity;
                            reportInfo.Count++;
                            // Increased once per item, like Count; a non-zero value marks a group
                            // with content.
                            reportInfo.nSales++;

                            newFound.Add(dataObj);
                        } catch { Debug.WriteLine("blah"); }
                    }
                }
            }

            // Adds the last open group; reportInfos is non-null here because nSales can only grow
            // after it was created.
            if (reportInfo.nSales > 0) reportInfos.Add(reportInfo);

            string separator = MakeSeparator(lineLong);
            StringBuilder sb = new StringBuilder();
            // Header lines: title, searched name and range. The range shows the month if the month
            // filter is on, the dates if the date filter is on or no report is selected, and
            // otherwise the report numbers chosen in the combos.
            sb.AppendLine("WYSZUKIWANIE TOWARU");
            sb.AppendLine("Nazwa: " + lookingName);
            if (cbFilterMonth.Checked)
            {
                sb.AppendLine("Zakres: " + cbMonth.SelectedItem);
            } else if (cbFilterPeriod.Checked || cbReportFrom.SelectedIndex == -1)
            {
                sb.AppendLine("Zakres: " + dtDateFrom.Value.ToString("dd-MM-yyyy") + " -> " + dtDateTo.Value.ToString("dd-MM-yyyy"));
            } else {
                sb.AppendLine("Zakres: " + int.Parse((string)cbReportFrom.SelectedItem).ToString("D4") + " -> " + int.Parse((string)cbReportTo.SelectedItem).ToString("D4"));
            }
            sb.AppendLine(separator);
            // The header is inserted in front because the separator width is known only after all
            // lines are built.
            all.Insert(0, sb.ToString());
            all.AppendLine(separator);

            if (reportInfos == null) reportInfos = new List<ReportInfo>();

            // One totals line per currency group, each followed by a dashed copy of the separator.
            foreach (ReportInfo ri in reportInfos) {
                all.AppendLine("POZ.: " + ri.Count.ToString().PadRight(15) + " ILOŚĆ: " + DataObject.GetQuantity(ri.Quantity).PadRight(15) + " KWOTA: " + DataObject.GetString(ri.Price).PadRight(15) + " " + ri.Currency);
                all.AppendLine(separator.Replace('=', '-'));
            } 
            
            tbInfo.Text = all.ToString();
            return newFound;
        }

        /// <summary>
        /// Pads str to len with it centered; odd spare space goes to the right. "ABC" with len 10
        /// gives 3 spaces, "ABC", 4 spaces. A string longer than len is returned unpadded.
        /// </summary>
        private string CenterString(string str, int len)
        {
            StringBuilder sb = new StringBuilder(len);
            for (int i = 0; i < (len - str.Length) / 2; i++) sb.Append(' ');
            sb.Append(str);
            for (int i = sb.Length; i < len; i++) sb.Append(' ');
            return sb.ToString();
        }

        /// <summary>
        /// Total values are told apart only by a dot: "12" counts as a whole number, "12.50" as an
        /// amount.
        /// </summary>
        private bool IsInt(string data) {
            return !data.Contains(".");
        }

        private bool IsFloat(string data) {
            return data.Contains(".");
        }

        /// <summary>
        /// Puts str1 on the left and str2 flush right so the line is len wide, ending with a
        /// newline. "SUMA" and "12.50" with len 20 give "SUMA", eleven spaces, "12.50". When the
        /// two are longer than len together, no spaces are added.
        /// </summary>
        private string BuildLine(string str1, string str2, int len) {
            StringBuilder sb = new StringBuilder();
            sb.Append(str1);
            for (int i = str1.Length; i < len-str2.Length; i++) sb.Append(' ');
            sb.AppendLine(str2);
            return sb.ToString();
        }

        /// <summary>
        /// Full report view: takes the reports in order and hands each run of equal currency to
        /// FilterReportsPartial, which appends that run's text to tbInfo.
        /// </summary>
        private List<DataObject> FilterReports(List<DataObject> objects) {
            List<DataObject> newFound = new List<DataObject>();
            List<DataObject> activeFound = new List<DataObject>();

            string currency = "";
            for (int i=0;i<objects.Count;i++) {
                if (objects[i] is ReportObject) {
                    newFound.Add(objects[i]);

                    // group by currency
                    ReportObject r = (ReportObject)objects[i];
                    if (String.IsNullOrEmpty(currency)) currency = r.Currency;
                    // A currency change closes the current run before this report starts the next
                    // one.
                    if (!currency.Equals(r.Currency)) {
                        newFound.AddRange(FilterReportsPartial(activeFound));
                        activeFound.Clear();
                        currency = r.Currency;
                    }
                    activeFound.Add(objects[i]);
                }
            }
            // Renders the last run; with no reports, nothing is written.
            if (activeFound.Count > 0) newFound.AddRange(FilterReportsPartial(activeFound));
            return newFound;
        }

        /// <summary>
        /// Chooses the layout from the checkboxes: the monthly title when the month filter is on,
        /// and the number line first when the report-number filter is on.
        /// </summary>
        public string GenerateReportsHeader(string monthlyTitle, string title, int fromReport, int toReport, DateTime fromDate, DateTime toDate, int separatorLen) {
            return GenerateReportsHeader(cbFilterMonth.Checked, cbFilterReportNumber.Checked, monthlyTitle, title, fromReport, toReport, fromDate, toDate, separatorLen);
        }

        /// <summary>
        /// Builds centered header lines. Monthly layout: title, month of fromDate, report range.
        /// Otherwise: title, then the date lines, with the report range placed before them when
        /// numberOnTop is true and after them when it is false.
        /// </summary>
        public string GenerateReportsHeader(bool monthly, bool numberOnTop, string monthlyTitle, string title, int fromReport, int toReport, DateTime fromDate, DateTime toDate, int separatorLen) {
            StringBuilder sb = new StringBuilder();
            if (monthly) {
                sb.AppendLine(CenterString(monthlyTitle, separatorLen));
                sb.AppendLine(CenterString(fromDate.ToString("MM-yyyy"), separatorLen));
                sb.AppendLine(CenterString("NR RAPORTU OD: " + fromReport.ToString("D4") + " DO: " + toReport.ToString("D4"), separatorLen));
            } else {                
                sb.AppendLine(CenterString(title, separatorLen));                
                if (numberOnTop) sb.AppendLine(CenterString("NR RAPORTU OD: " + fromReport.ToString("D4") + " DO: " + toReport.ToString("D4"), separatorLen));
                sb.AppendLine(CenterString("OD DATY: " + fromDate.ToString("dd-MM-yyyy"), separatorLen));
                sb.AppendLine(CenterString("DO DATY: " + toDate.ToString("dd-MM-yyyy"), separatorLen));
                if (!numberOnTop) sb.AppendLine(CenterString("NR RAPORTU OD: " + fromReport.ToString("D4") + " DO: " + toReport.ToString("D4"), separatorLen));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the tax-rate block to print before a report. OldRates holds the rate lines
        /// printed last in this run: the first report prints its rates without a heading; a later
        /// report whose rates contain a line not in OldRates prints a "new rates" heading with its
        /// number and date, then all its rates. A report whose lines are all already in OldRates
        /// prints nothing.
        /// </summary>
        private string GenerateReportRates(List<string> OldRates, ReportObject report, int separatorLen) {
            StringBuilder sb = new StringBuilder();

            bool newRates = false;
            bool updateRates = false;

            if (OldRates.Count == 0) {
                newRates = false;
                updateRates = true;
            } else {
                foreach (string rate in report.Rates) {
                    if (!OldRates.Contains(rate)) {
                        newRates = true;
                        updateRates = true;
                    }
                }
            }

            if (newRates) {
                sb.AppendLine(CenterString("NOWE STAWKI PTU", separatorLen));
                DateTime date = report.NewRatesDate;
                // With no separate date for the new rates, the report's own date is shown.
                if (date == DateTime.MinValue) date = report.Date;
                sb.AppendLine(BuildLine("OD RAPORTU " + report.ZReportNum.ToString("D4"), date.ToString("dd-MM-yyyy"), separatorLen));
            }

            if (updateRates) {
                OldRates.Clear();
                OldRates.AddRange(report.Rates);
                foreach (string rate in report.Rates) {
                    sb.AppendLine(rate);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the 1-based position of the first key that data starts with, or 0 when none
        /// does; a line starting "SUMA PTU" gives 4.
        /// </summary>
        private int IsKey(string data, string[] keys) {
            for (int i = 0; i < keys.Length; i++) {
                if (data.StartsWith(keys[i])) return i+1;
            }
            return 0;
        }

        /// <summary>
        /// Turns the accumulated totals into right-aligned lines. Every key starting "SPRZED.ZW.PTU
        /// " is merged into one line: the second word of each key is collected and sorted, and the
        /// amounts are summed in hundredths. Keys ending in E and G with 1.50 and 2.25 give
        /// "SPRZED.ZW.PTU E,G" and 3.75. The lines are then ordered by sortOrder.
        /// </summary>
        private string BuildSummaryByTotals(Dictionary<string, string> Totals, int separatorLen) {
            StringBuilder sb = new StringBuilder();            
            List<string> lines = new List<string>();
            string[] sortOrder = new string[] {
                "SPRZED.OPOD", "SPRZED.ZW", "KWOTA", "SUMA PTU", "SUMA NALEŻNOŚCI", 
                "ILOŚĆ ZEROWAŃ RAM", "WYKONANO ZMIANY W BAZIE TOW.", "ILOŚĆ ANUL.PARAGONÓW", "WARTOŚĆ ANUL.PARAGONÓW", "ILOŚĆ PARAGONÓW"
            };
            string key = "";
            List<string> keys = new List<string>();
            int zw = 0;
            foreach (string s in Totals.Keys) {
                if (s.StartsWith("SPRZED.ZW.PTU ")) {
                    if (String.IsNullOrEmpty(key)) key += "SPRZED.ZW.PTU ";
                    keys.Add(s.Split(' ')[1]);
                    // Amounts are read as hundredths after removing the dot: "1.50" becomes 150.
                    zw += int.Parse(Totals[s].Replace(".", ""));
                } else lines.Add(BuildLine(s, Totals[s], separatorLen));
            }
            keys.Sort();
            if (!String.IsNullOrEmpty(key)) {
                foreach (string s in keys) {
                    key += s + ",";
                }
                // Drops the trailing comma left by the loop above.
                key = key.Substring(0, key.Length-1);
                // Hundredths back to text: 375 becomes "3.75".
                lines.Add(BuildLine(key, (zw/100) + "." + (zw%100).ToString("D2"), separatorLen));
            }            
            // Lines whose start matches a sortOrder entry come first, in that entry's order, with
            // ties broken by CompareTo on the whole line; all other lines compare equal, and
            // because List.Sort is not stable their order among themselves is not fixed.
            lines.Sort((a, b) => {
                int ia = IsKey(a, sortOrder);
                int ib = IsKey(b, sortOrder);
                if (ia > 0 && ib == 0) return -1;
                else if (ia == 0 && ib > 0) return 1;
                else if (ia > 0 && ib > 0) {
                    if (ia == ib) return a.CompareTo(b);
                    else return ia.CompareTo(ib);
                }
                else return 0;
            });
            foreach (string s in lines) sb.Append(s);
            return sb.ToString();
        }

        /// <summary>
        /// Renders one currency run in full: a header with the first record's NIP, today's date and
        /// the period, then for each report its rate changes, its Data lines and a separator, then
        /// a combined summary of all Totals, the currency, the current time and the selected ECR
        /// ID. The text is appended to tbInfo.
        /// </summary>
        private List<DataObject> FilterReportsPartial(List<DataObject> objects) {
            List<DataObject> newFound = new List<DataObject>();
            Dictionary<string, string> Totals = new Dictionary<string, string>();
            List<string> OldRates = new List<string>();
            StringBuilder sbData = new StringBuilder();
            // Width comes from the first report's Data lines, so every centered or right-aligned
            // line matches the report body.
            int linelen = GetLineLen(objects);
            string separator = MakeSeparator(linelen);
            int FromReport = 0;
            int ToReport = 0;
            // Only the number range is used here; the returned count of distinct numbers is
            // ignored.
            GetZReportInfo(objects, out FromReport, out ToReport);
            DateTime fromDate = DateTime.Now;
            DateTime toDate = DateTime.Now;
            GetDateInfo(objects, out fromDate, out toDate);

            // A blank line separates this run from a run already written to tbInfo.
            if (!String.IsNullOrEmpty(tbInfo.Text)) {
                tbInfo.Text += "\r\n";
            }
            string nip = "";
            if (objects.Count>0) {
                nip = objects[0].NIP;
            }
            StringBuilder sbHeader = new StringBuilder();
            sbHeader.AppendLine(nip);
            sbHeader.AppendLine(DateTime.Now.ToString("dd-MM-yyyy"));
            sbHeader.Append(GenerateReportsHeader("RAPORT MIESIĘCZNY Z KOPII ELEKTRONICZNEJ", "RAPORT OKRESOWY Z KOPII ELEKTRONICZNEJ", FromReport, ToReport, fromDate, toDate, linelen));
            sbHeader.AppendLine(separator);
            sbData.Append(sbHeader);
            string currency = "";

            for (int i=0;i<objects.Count;i++) {
                if (objects[i] is ReportObject) {
                    ReportObject r = (ReportObject)objects[i];

                    if (String.IsNullOrEmpty(currency)) currency = r.Currency;

                    sbData.Append(GenerateReportRates(OldRates, r, linelen));                    

                    foreach (string data in r.Data) {
                        sbData.AppendLine(data);
                    }
                    sbData.AppendLine(separator);
                    sbData.AppendLine();
                    // Sums each total by key across reports: whole numbers as integers, amounts in
                    // hundredths. An existing "10.05" plus "2.50" gives 1005 + 250 = 1255, written
                    // back as "12.55"; a key not seen before starts from "0".
                    foreach (string total in r.Totals.Keys) {
                        string val = "0";
                        if (Totals.ContainsKey(total)) val = Totals[total];
                        if (IsInt(r.Totals[total])) {
                            int i2 = int.Parse(val);
                            i2 += int.Parse(r.Totals[total]);
                            val = i2.ToString();
                        }
                        if (IsFloat(r.Totals[total])) {
                            int i2 = int.Parse(val.Replace(".", ""));
                            i2 += int.Parse(r.Totals[total].Replace(".", ""));
                            val = (i2/100) + "." + (i2%100).ToString("D2");
                        }
                        Totals[total] = val;
                    }
                    newFound.Add(objects[i]);
                }
            }

            sbData.AppendLine();
            sbData.AppendLine(separator);
            // The combined summary always uses the dated layout with the report range on top.
            sbData.Append(GenerateReportsHeader(false, true, "ŁĄCZNY RAPORT OKRESOWY", "ŁĄCZNY RAPORT OKRESOWY", FromReport, ToReport, fromDate, toDate, linelen));
            sbData.AppendLine(separator);            
            sbData.Append(BuildSummaryByTotals(Totals, linelen));
            sbData.AppendLine(currency);

            sbData.AppendLine();
            sbData.AppendLine(separator);
            string time = DateTime.Now.ToString("HH:mm");
            // Pads the HH:mm time so it ends at the right edge of the line.
            for (int i = 0; i < linelen - time.Length; i++) sbData.Append(' ');
            sbData.AppendLine(time);
            sbData.AppendLine(CenterString((string)cbECRID.SelectedItem, linelen));
            tbInfo.Text += sbData.ToString();

            return newFound;
        }

        /// <summary>
        /// Width of the widest Data line of the first record, but at least 20 columns; an empty
        /// list gives 20.
        /// </summary>
        private int GetLineLen(List<DataObject> objects) {
            int linelen = 20;
            if (objects.Count > 0) {
                foreach (string line in objects[0].Data) {
                    if (line.Length > linelen) linelen = line.Length;
                }
            }
            return linelen;
        }

        /// <summary>
        /// Short report view: the same currency grouping as FilterReports, with each run rendered
        /// by FilterReportsSummaryPartial.
        /// </summary>
        private List<DataObject> FilterReportsSummary(List<DataObject> objects) {
            List<DataObject> newFound = new List<DataObject>();
            List<DataObject> activeFound = new List<DataObject>();

            string currency = "";
            for (int i = 0; i < objects.Count; i++) {
                if (objects[i] is ReportObject) {
                    newFound.Add(objects[i]);

                    // group by currency
                    ReportObject r = (ReportObject)objects[i];
                    if (String.IsNullOrEmpty(currency)) currency = r.Currency;
                    if (!currency.Equals(r.Currency)) {
                        newFound.AddRange(FilterReportsSummaryPartial(activeFound));
                        activeFound.Clear();
                        currency = r.Currency;
                    }
                    activeFound.Add(objects[i]);
                }
            }
            if (activeFound.Count > 0) newFound.AddRange(FilterReportsSummaryPartial(activeFound));
            return newFound;
        }

        /// <summary>
        /// Renders one currency run in short form: no report bodies, only rate changes and the
        /// summed totals. Totals are collected first; the number range and dates come from the
        /// reports found, and the header is then inserted in front. Top and bottom carry the
        /// centered non-fiscal marker.
        /// </summary>
        private List<DataObject> FilterReportsSummaryPartial(List<DataObject> objects) {
            List<DataObject> newFound = new List<DataObject>();
            Dictionary<string, string> Totals = new Dictionary<string, string>();
            StringBuilder sbHeader = new StringBuilder();
            StringBuilder sbData = new StringBuilder();
            List<string> OldRates = new List<string>();
            int linelen = GetLineLen(objects);
            string separator = MakeSeparator(linelen);

            if (!String.IsNullOrEmpty(tbInfo.Text)) {
                tbInfo.Text += "\r\n";
            }

            foreach (DataObject o in objects) {
                if (o is ReportObject) {
                    ReportObject r = (ReportObject)o;

                    string newRates = GenerateReportRates(OldRates, r, linelen);                    

                    sbData.Append(newRates);

                    // A dashed line follows each non-empty rate block.
                    if (!String.IsNullOrEmpty(newRates)) sbData.AppendLine(separator.Replace("=", "-"));
                    foreach (string total in r.Totals.Keys) {
                        string val = "0";
                        if (Totals.ContainsKey(total)) val = Totals[total];
                        if (IsInt(r.Totals[total])) {
                            int i = int.Parse(val);
                            i += int.Parse(r.Totals[total]);
                            val = i.ToString();
                        }
                        if (IsFloat(r.Totals[total])) {
                            int i = int.Parse(val.Replace(".", ""));
                            i += int.Parse(r.Totals[total].Replace(".", ""));
                            val = (i / 100) + "." + (i % 100).ToString("D2");
                        }
                        Totals[total] = val;
                    }
                    newFound.Add(o);
                }                
            }

            string nip = "";
            if (newFound.Count > 0) {
                nip = newFound[0].NIP;
            }
            int FromReport = 0;
            int ToReport = 0;
            GetZReportInfo(newFound, out FromReport, out ToReport);
            DateTime fromDate = DateTime.Now;
            DateTime toDate = DateTime.Now;
            GetDateInfo(newFound, out fromDate, out toDate);

            sbHeader.AppendLine(nip);
            sbHeader.AppendLine(DateTime.Now.ToString("dd-MM-yyyy"));
            
            sbHeader.AppendLine(CenterString("# N I E F I S K A L N Y #", linelen));
            // The report range comes before the dates unless the date filter is on.
            sbHeader.Append(GenerateReportsHeader(false, !cbFilterPeriod.Checked, "SKRÓCONY RAPORT OKRESOWY", "SKRÓCONY RAPORT OKRESOWY", FromReport, ToReport, fromDate, toDate, linelen));
            sbHeader.AppendLine(separator);            
            
            sbData.Insert(0, sbHeader.ToString());
            
            sbData.AppendLine(separator);

            sbData.AppendLine(CenterString("ŁĄCZNY RAPORT OKRESOWY", linelen));            
            sbData.AppendLine(separator);
            sbData.Append(BuildSummaryByTotals(Totals, linelen));
            
            if (newFound.Count > 0) {
                foreach (string data in newFound[0].Data) {
                    // After the totals, lines of the first report that start with "WALUTA" or
                    // "Zapis" (ignoring leading spaces) are copied unchanged.
                    if (data.TrimStart().StartsWith("WALUTA") || data.TrimStart().StartsWith("Zapis")) sbData.AppendLine(data);
                }
            }            

            sbData.AppendLine(separator);
            sbData.AppendLine(CenterString("# N I E F I S K A L N Y #", linelen));
            string time = DateTime.Now.ToString("HH:mm");
            for (int i = 0; i < linelen - time.Length; i++) sbData.Append(' ');
            sbData.AppendLine(time);
            sbData.AppendLine(CenterString((string)cbECRID.SelectedItem, linelen));
            tbInfo.Text += sbData.ToString();            
            return newFound;
        }

        /// <summary>
        /// Finds the lowest and highest report number among sales and reports, using 0 as "not yet
        /// set", and returns how many distinct numbers occur. Sales in 41, 41 and 42 plus report 42
        /// give 41, 42 and a count of 2; with none of these types both stay 0.
        /// </summary>
        private int GetZReportInfo(List<DataObject> objects, out int fromReport, out int toReport) {
            fromReport = 0;
            toReport = 0;
            List<int> numbers = new List<int>();
            foreach (var obj in objects) {
                if (obj is SaleObject) {
                    SaleObject o = (SaleObject)obj;
                    if (fromReport == 0 || o.ZReportNum < fromReport) fromReport = o.ZReportNum;
                    if (toReport == 0 || o.ZReportNum > toReport) toReport = o.ZReportNum;
                    if (!numbers.Contains(o.ZReportNum)) numbers.Add(o.ZReportNum);
                }                
                if (obj is ReportObject) {
                    ReportObject o = (ReportObject)obj;
                    if (fromReport == 0 || o.ZReportNum < fromReport) fromReport = o.ZReportNum;
                    if (toReport == 0 || o.ZReportNum > toReport) toReport = o.ZReportNum;
                    if (!numbers.Contains(o.ZReportNum)) numbers.Add(o.ZReportNum);
                }
            }
            return numbers.Count;
        }

        /// <summary>
        /// Gives the earliest and latest day among the records. The start time `now` serves as the
        /// "not yet set" marker, so the first record sets both; records on the 3rd and 5th give
        /// those days at midnight, and an empty list leaves both at the current time.
        /// </summary>
        private void GetDateInfo(List<DataObject> objects, out DateTime fromDate, out DateTime toDate) {
            DateTime now = DateTime.Now;
            fromDate = now;
            toDate = now;
            foreach (var obj in objects) {
                if (obj.Date.Date < fromDate || fromDate == now) fromDate = obj.Date.Date;
                if (obj.Date.Date > toDate || toDate == now) toDate = obj.Date.Date;
            }
        }

        private void FilterResults()
        {
            // Nested calls made while a run is in progress return here.
            if (filtering) return;
            // Renderers append to tbInfo with +=, and add their blank-line separator only when
            // text is already present, so it must start empty.
            tbInfo.Text = "";
            filtering = true;
            List<DataObject> newFound = FilterObjects();
            lbResult.Items.Clear();
            tbInfo.Clear();
            found.Clear();
            // The radio groups leave exactly one mode and one display option checked. An exception
            // from any stage is swallowed, which leaves found empty but keeps any text already
            // written.
            try{
                if (rbListItems.Checked)
                {
                    if (rbItemsShowFull.Checked) found = FilterSalesByItem(newFound);
                    if (rbItemsShowSummary.Checked) found = FilterSalesByItemSummary(newFound);
                }
                if (rbListReports.Checked) {
                    if (rbReportsShowFull.Checked) found = FilterReports(newFound);
                    if (rbReportsShowShort.Checked) found = FilterReportsSummary(newFound);
                }
            } catch {  }
            // List labels: a numbered sale shows date, sale number and report number
            // ("00012/0041"), a sale numbered 0 its seven-digit ID, a report its four-digit
            // number, and any other record its ID.
            foreach (DataObject obj in found)
            {
                if (obj is SaleObject)
                {
                    string name = obj.Date.ToString("dd-MM-yyyy HH:mm") + " ";
                    if (((SaleObject)obj).SaleNum != 0)
                    {
                        name += ((SaleObject)obj).SaleNum.ToString("D5") + "/" + ((SaleObject)obj).ZReportNum.ToString("D4");
                    }
                    else
                    {
                        name += obj.ID.ToString("D7");
                    }
                    lbResult.Items.Add(name);
                }
                else if (obj is ReportObject)
                {
                    lbResult.Items.Add(obj.Date.ToString("dd-MM-yyyy HH:mm") + " " + ((ReportObject)obj).ZReportNum.ToString("D4"));
                }
                else
                {
                    lbResult.Items.Add(obj.Date.ToString("dd-MM-yyyy HH:mm") + " " + obj.ID.ToString("D7"));
                }
            }
            filtering = false;
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            FilterResults();            
        }

        /// <summary>
        /// Shows the raw lines of the selected record; this relies on lbResult and found having the
        /// same order.
        /// </summary>
        private void lbResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbInfo.Text = "";
            if (lbResult.SelectedIndex != -1){
                foreach (string data in found[lbResult.SelectedIndex].RawData)
                {
                    tbInfo.Text += data + "\r\n";
                }
            }
        }

        private void cbFilterFullMatch_CheckedChanged(object sender, EventArgs e)
        {
            FilterResults();
        }

        private void cbVATGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterResults();
        }

        private void cbFilterVAT_CheckedChanged(object sender, EventArgs e)
        {
            // The VAT letter can be chosen only while its checkbox is on.
            cbVATGroup.Enabled = cbFilterVAT.Checked;
            FilterResults();
        }

        private void cbFilterReportNumber_CheckedChanged(object sender, EventArgs e)
        {
            cbReportFrom.Enabled = cbReportTo.Enabled = cbFilterReportNumber.Checked;
            // The number, date and month filters exclude each other: checking one unchecks the
            // other two, and each uncheck fires its own handler, which also re-filters.
            if ((sender as CheckBox).Checked) {
                cbFilterMonth.Checked = false;
                cbFilterPeriod.Checked = false;
            }
            FilterResults();
        }

        private void cbFilterPeriod_CheckedChanged(object sender, EventArgs e)
        {
            dtDateFrom.Enabled = dtDateTo.Enabled = cbFilterPeriod.Checked;
            if ((sender as CheckBox).Checked) {
                cbFilterMonth.Checked = false;
                cbFilterReportNumber.Checked = false;
            }
            FilterResults();
        }

        private void cbReportFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps From at or below To. The combos are sorted four-digit strings, so index order
            // is numeric order. If From is set past To, it is moved back to To's index; that fires
            // this handler again, which now passes.
            if (cbReportFrom.SelectedIndex != -1 && cbReportTo.SelectedIndex != -1 && cbReportFrom.SelectedIndex > cbReportTo.SelectedIndex)
                cbReportFrom.SelectedIndex = cbReportTo.SelectedIndex;
            FilterResults();
        }

        private void cbReportTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirror of the From rule: a To below From is raised to From.
            if (cbReportFrom.SelectedIndex != -1 && cbReportTo.SelectedIndex != -1 && cbReportFrom.SelectedIndex > cbReportTo.SelectedIndex)
                cbReportTo.SelectedIndex = cbReportFrom.SelectedIndex;
            FilterResults();
        }

        private void dtDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Clamps From into [dataMinDate, To]. Assigning a corrected value fires this handler
            // again, which then finds nothing to change.
            DateTime newValue = dtDateFrom.Value;
            if (newValue > dtDateTo.Value) newValue = dtDateTo.Value;
            if (newValue < dataMinDate) newValue = dataMinDate;
            if (newValue != dtDateFrom.Value) dtDateFrom.Value = newValue;
            FilterResults();
        }

        private void dtDateTo_ValueChanged(object sender, EventArgs e)
        {
            DateTime newValue = dtDateTo.Value;
            // When From is later than To, To is raised to From; it is also capped at the last data
            // day.
            if (dtDateFrom.Value > dtDateTo.Value) newValue = dtDateFrom.Value;
            if (newValue > dataMaxDate) newValue = dataMaxDate;
            if (newValue != dtDateTo.Value) dtDateTo.Value = newValue;
            FilterResults();
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            if (fb.ShowDialog() == DialogResult.OK)
            {
                tbFolder.Text = fb.SelectedPath;
                // A new folder only refills the ID list; data loading follows from the selection
                // cascade.
                LoadFolder();
            }
        }

        /// <summary>
        /// Lists the card numbers (the part after the dot) of the folders whose ID matches the
        /// selection, in the sorted folder order. Selecting the first one loads its data.
        /// </summary>
        private void cbECRID_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbSDCardNum.Items.Clear();
            if (cbECRID.SelectedIndex == -1) return;
            try
            {                
                foreach(string folder in folders) {
                    string ecrId = folder.Substring(0, folder.IndexOf('.'));
                    string sdCardNum = folder.Substring(folder.IndexOf('.') + 1);
                    if (ecrId.Equals((string)cbECRID.SelectedItem))
                        cbSDCardNum.Items.Add(sdCardNum);
                }                
                if (cbSDCardNum.Items.Count > 0) cbSDCardNum.SelectedIndex = 0;
            }
            catch { }
        }

        private void cbSDCardNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The card folder path is rebuilt from the combos as <folder>\<ID>.<card>; the history
            // and label buttons build it the same way.
            LoadData(tbFolder.Text + "\\" + cbECRID.SelectedItem + "." + cbSDCardNum.SelectedItem);
            tbSearch.Focus(); 
        }

        private void btReload_Click(object sender, EventArgs e)
        {
            LoadFolder();
        }

        /// <summary>
        /// Brings the layout in line with the radio buttons and search type, then re-filters. The
        /// item views show the list only for "Show Full"; otherwise the list is hidden and tbInfo
        /// is stretched over its area. With the designer values (list at 245, tbInfo at 475 and 682
        /// wide), tbInfo moves to 245 and becomes 912 wide.
        /// </summary>
        private void UpdateInterface() {
            SearchType st = (SearchType)cbSearchType.SelectedIndex;

            if (rbListItems.Checked) {
                // The Reports type has no item summary, so the full view is forced; this fires
                // rbItemsShowFull_CheckedChanged, which runs this method again before the current
                // call goes on.
                if (st == SearchType.Reports && rbItemsShowSummary.Checked) rbItemsShowFull.Checked = true;
            }

            if (rbListItems.Checked && rbItemsShowFull.Checked) {
                lbResult.Visible = true;
                tbInfo.Left = tbLeft;
                tbInfo.Width = tbWidth;
            }
            if (rbListReports.Checked || (rbListItems.Checked && rbItemsShowSummary.Checked)) {
                lbResult.Visible = false;
                tbInfo.Left = lbLeft;
                tbInfo.Width = tbWidth + (tbLeft - lbLeft);
            }

            rbReportsShowShort.Visible = rbReportsShowFull.Visible = rbListReports.Checked;
            rbItemsShowFull.Visible = rbItemsShowSummary.Visible = rbListItems.Checked;

            // The Reports type offers no item display choice at all.
            if (rbListItems.Checked && st == SearchType.Reports) {
                rbItemsShowSummary.Visible = rbItemsShowFull.Visible = false;
            }

            FilterResults();
        }

        private void rbItemsShowFull_CheckedChanged(object sender, EventArgs e)
        {
            UpdateInterface();
        }

        private void rbItemsShowSummary_CheckedChanged(object sender, EventArgs e) {
            UpdateInterface();
        }

        /// <summary>
        /// Name and VAT search apply only to the receipt types; for the other types these controls
        /// are disabled and reset, and each reset fires its own handler, which re-filters.
        /// </summary>
        private void cbSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchType st = (SearchType)cbSearchType.SelectedIndex;
            if (st == SearchType.FiscalReceipts || st == SearchType.CancelledReceipts) {
                lblSearch.Enabled = true;
                tbSearch.Enabled = true;
                cbFilterFullMatch.Enabled = true;
                cbFilterVAT.Enabled = true;
                cbVATGroup.Enabled = true;
            }
            else
            {
                lblSearch.Enabled = false;
                tbSearch.Enabled = false;
                cbFilterFullMatch.Enabled = false;
                cbFilterVAT.Enabled = false;
                cbVATGroup.Enabled = false;
                tbSearch.Text = "";
                cbFilterFullMatch.Checked = false;
                cbFilterVAT.Checked = false;
            }
            // Skipped during FormMain_Load, before the layout fields are captured.
            if (formLoaded) UpdateInterface();
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            // Saves whatever tbInfo shows (list detail, summary, report, history or label text),
            // only when it is not empty. File.WriteAllText writes UTF-8 here.
            if (tbInfo.Text.Length > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "Text Files|*.txt";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    File.WriteAllText(sfd.FileName, tbInfo.Text);
                }
            }
        }

        /// <summary>
        /// Returns the pixel width of the string with the most characters. With the monospaced
        /// tbInfo font, the longest string is also the widest.
        /// </summary>
        private int FindColumnWidth(Graphics gr, Font body_font, string[] data)
        {
            string best = "";
            foreach (string s in data) {
                if (s.Length > best.Length) best = s;
            }
            return (int)gr.MeasureString(best, body_font).Width;
        }

        /// <summary>
        /// Prints tbInfo in columns. Lines start at 70,70 and go down; when the next line would
        /// pass PageHeight, a new column starts 70 plus the widest line further right, and when
        /// that column would not fit the page ends. index and pagenum live outside the handler, so
        /// each PrintPage call resumes with the next line; a line that does not fit is not consumed
        /// and starts the next page.
        /// </summary>
        private void btPrint_Click(object sender, EventArgs e)
        {
            if (tbInfo.Text.Length > 0)
            {
                Font printFont = tbInfo.Font;
                // Splitting on '\n' leaves the '\r' at the end of each line.
                string[] lines = tbInfo.Text.Split('\n');
                int index = 0;
                int pagenum = 1;
                PrintDialog PrintDialog1 = new PrintDialog();
                try
                {
                    PrintDocument docToPrint = new PrintDocument();
                    docToPrint.DocumentName = "Report";
                    docToPrint.PrintPage += new PrintPageEventHandler((s, ev) =>
                    {
                        float yPos = 0;
                        int count = 0;
                        float leftMargin = 70;
                        int wid = FindColumnWidth(ev.Graphics, printFont, lines);
                        float lineHeight = printFont.GetHeight(ev.Graphics);
                        RectangleF rectangle = ev.MarginBounds;
                        RectangleF rectangle2 = ev.PageSettings.PrintableArea;
                        if (rectangle2.IsEmpty) { rectangle2 = ev.PageBounds; ev.Graphics.ScaleTransform(0.72f, 0.72f); } // Mono: no printable area, and it draws in points
                        // Uses the margin bounds when the origin is at the margins; otherwise the
                        // printable area, with width and height swapped in landscape.
                        int PageWidth = (int)Math.Floor(docToPrint.OriginAtMargins ? rectangle.Width : (ev.PageSettings.Landscape ? rectangle2.Height : rectangle2.Width));
                        int PageHeight = (int)Math.Floor(docToPrint.OriginAtMargins ? rectangle.Height : (ev.PageSettings.Landscape ? rectangle2.Width : rectangle2.Height));
                        // Leaves room on the right, and at the bottom for the page footer.
                        PageWidth -= 70;
                        PageHeight -= 140;
                        while (index < lines.Length)
                        {
                            yPos = 70 + (count * lineHeight);
                            if (yPos + lineHeight > PageHeight)
                            {
                                leftMargin += 70 + wid;
                                yPos = 70;
                                count = 0;
                                if (leftMargin + wid > PageWidth)
                                {
                                    break;
                                }
                            }

                            ev.Graphics.DrawString(lines[index++], printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                            count++;
                        }
                        // The footer "Strona N" is centered below the text area.
                        string footer = "Strona " + (pagenum++);
                        int wide = FindColumnWidth(ev.Graphics, printFont, new string[] { footer });
                        ev.Graphics.DrawString(footer, printFont, Brushes.Black, 0 + (PageWidth - wide) / 2, 70 + PageHeight, new StringFormat());
                        // More pages are requested while lines remain.
                        if (index < lines.Length)
                            ev.HasMorePages = true;
                        else
                            ev.HasMorePages = false;
                    });

                    PrintDialog1.UseEXDialog = true;
                    PrintDialog1.Document = docToPrint;

                    DialogResult result = PrintDialog1.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        docToPrint.Print();
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void btCardInfo_Click(object sender, EventArgs e)
        {
            try
            {
                // With no card listed there is no folder to read, so the localized "no data"
                // message is raised and shown through the catch below.
                if (cbSDCardNum.Items.Count == 0) throw new Exception(GetLocalizedString(Message.NoData));
                // Replaces tbInfo with the card's Historia.dat, read as code page 1250; the next
                // filter run overwrites it.
                string data = File.ReadAllText(tbFolder.Text + "\\" + cbECRID.SelectedItem + "." + cbSDCardNum.Items[cbSDCardNum.SelectedIndex] + "\\Historia.dat", 
                    System.Text.Encoding.GetEncoding(1250));
                tbInfo.Text = data;
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetLocalizedString(Message.OperationFailed)+": " + ex.Message);
            }
        }

        private void rbListItems_CheckedChanged(object sender, EventArgs e)
        {
            // The item view needs the search type, name and VAT controls; switching between views
            // fires both radio handlers, and each calls UpdateInterface.
            lblSearchType.Visible = cbSearchType.Visible = lblSearch.Visible
                = tbSearch.Visible = cbFilterFullMatch.Visible = cbFilterVAT.Visible = cbVATGroup.Visible = true;
            UpdateInterface();
        }

        private void rbListReports_CheckedChanged(object sender, EventArgs e)
        {
            // The report view ignores these filters, so their controls are hidden.
            lblSearchType.Visible = cbSearchType.Visible = lblSearch.Visible
                = tbSearch.Visible = cbFilterFullMatch.Visible = cbFilterVAT.Visible = cbVATGroup.Visible = false;
            UpdateInterface();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try {
                // Writes the configuration, with any entries added this session; a failed save is
                // ignored so closing still stores the folder.
                xmlProgram.Save("Configuration.xml");
            } catch { }            
            Properties.Settings.Default.Folder = tbFolder.Text;
            Properties.Settings.Default.Save();
        }

        private void cbFilterMonth_CheckedChanged(object sender, EventArgs e)
        {
            cbMonth.Enabled = cbFilterMonth.Checked;
            // Same exclusion rule as the number and date filters.
            if ((sender as CheckBox).Checked) {
                cbFilterReportNumber.Checked = false;
                cbFilterPeriod.Checked = false;
            }            
            FilterResults();
        }

        private void cbMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterResults();                
        }

        private void btCardLabel_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbSDCardNum.Items.Count == 0) throw new Exception(GetLocalizedString(Message.NoData));
                // Every Etykieta_*.dat file in the card folder is read as code page 1250 and
                // appended with a line break; Directory.GetFiles does not guarantee the order of
                // the files.
                string[] files = Directory.GetFiles(tbFolder.Text + "\\" + cbECRID.SelectedItem + "." + cbSDCardNum.Items[cbSDCardNum.SelectedIndex], "Etykieta_*.dat");
                StringBuilder sb = new StringBuilder();
                foreach (string s in files) {
                    sb.AppendLine(File.ReadAllText(s, Encoding.GetEncoding(1250)));
                }
                tbInfo.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetLocalizedString(Message.OperationFailed) + ": " + ex.Message);
            }
        }

        private void rbReportsShowFull_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between the full and short report views only needs the layout and a new
            // filter run.
            UpdateInterface();
        }

        private void rbReportsShowShort_CheckedChanged(object sender, EventArgs e)
        {
            UpdateInterface();
        }
    }
}
