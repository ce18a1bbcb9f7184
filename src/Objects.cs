/*
 * Reads *.day text files of receipts and reports and turns their text into typed document objects.
 * Parser walks a directory tree and opens every *.day file in the Windows-1250 code page. It
 * splits each file into blocks at lines of exactly three spaces, offers every block to five object
 * kinds, and appends each one that accepts it to the shared static Objects list. A second pass
 * over that list, which is in file and block order, copies each rates-change date onto the next
 * report. ReportObject pulls tax-rate lines, currency, report number and totals out of report
 * text, and SaleObject pulls items, discounts, tax groups, numbers, date and total out of
 * receipts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace BrareVia
{
    internal class ReportInfo
    {
        public string Currency = "PLN";
        public Int32 Count = 0;
        public Int32 Quantity = 0;
        public Int32 Price = 0;
        public Int32 nSales = 0;
    }

    internal class NonFiscalObject : EmptyObject
    {
        /// <summary>
        /// Accepts the block when NonFiscalData has any line, reading the printed date first; an
        /// empty list or any exception gives false.
        /// </summary>
        protected override bool TryParse(int index)
        {
            try
            {
                if (NonFiscalData.Count == 0)
                    return false;
                FindPrintedDate();
                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Returns only the header "NONFISCAL" with a line break, without any document content.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("NONFISCAL");
            return sb.ToString();
        }
    }

    internal class Parser
    {
        /// <summary>
        /// Shared results of every Parse call, in the order blocks were read; Parse only appends,
        /// so calling it again adds to what is already here.
        /// </summary>
        public static  List<DataObject> Objects = new List<DataObject>();

        /// <summary>
        /// Parses the whole tree first and only then links rates changes to reports, because that
        /// pass needs the complete ordered list.
        /// </summary>
        public static void Parse(string dir)
        {
            _Parse(dir);

            // attach the rates change date to the next report
            DateTime NewRatesDate = DateTime.MinValue;
            // The most recent rates date waits until the next ReportObject, which takes it and
            // resets the wait; e.g. ChangeRates d1, Sale, Report A, Report B gives A the date d1
            // and leaves B at MinValue, and two changes before one report leave only the later
            // date.
            for (int i = 0; i < Objects.Count; i++)
            {
                if (Objects[i] is ChangeRatesObject)
                {
                    NewRatesDate = Objects[i].Date;
                }
                if (Objects[i] is ReportObject && NewRatesDate > DateTime.MinValue)
                {
                    ReportObject rObj = (ReportObject)Objects[i];
                    rObj.NewRatesDate = NewRatesDate;
                    NewRatesDate = DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Depth first: files of this folder in case-insensitive name order, then each subfolder
        /// likewise, so Objects keeps a stable reading order that the rates pass relies on.
        /// </summary>
        private static void _Parse(string dir)
        {
            foreach (var file in Directory.GetFiles(dir, "*.day").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                // Code page 1250 is the Windows Central European encoding, so the Polish text in
                // the files decodes correctly.
                var text = File.ReadAllLines(file, Encoding.GetEncoding(1250));

                List<string> buffer = new List<string>();
                foreach (var str in text)
                {
                    // A line of exactly three spaces ends a block; the count check skips runs of
                    // separators so no empty block is parsed.
                    if (str.Equals("   "))
                    {
                        if (buffer.Count > 0)
                        {
                            // Every kind gets its own fresh array from ToArray and the checks are
                            // not exclusive, so one block can yield several objects, added in this
                            // fixed order.
                            SaleObject sObj = new SaleObject();
                            if (sObj.Parse(buffer.ToArray()))
                                Objects.Add(sObj);

                            ReportObject rObj = new ReportObject();
                            if (rObj.Parse(buffer.ToArray()))
                                Objects.Add(rObj);

                            EmptyObject eObj = new EmptyObject();
                            if (eObj.Parse(buffer.ToArray()))
                                Objects.Add(eObj);

                            NonFiscalObject nfObj = new NonFiscalObject();
                            if (nfObj.Parse(buffer.ToArray()))
                                Objects.Add(nfObj);

                            ChangeRatesObject crObj = new ChangeRatesObject();
                            if (crObj.Parse(buffer.ToArray()))
                                Objects.Add(crObj);

                            buffer.Clear();
                        }
                    }
                    else
                    {
                        buffer.Add(str);
                    }
                }
            }
            foreach (var subdir in Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                _Parse(subdir);
            }
        }
    }

    /// <summary>
    /// Fiscal report parsed from one block; its Data lines are edited in place: rate lines move to
    /// Rates, the report-number line is rewritten and one line near the end is dropped.
    /// </summary>
    internal class ReportObject : DataObject
    {
        /// <summary>
        /// Maps a label, the line without its last word, to that last word as text; a repeated
        /// label keeps the later value.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Totals = new System.Collections.Generic.Dictionary<string, string>();
        public System.Collections.Generic.List<string> Rates = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Left at MinValue unless Parser.Parse finds a rates change before this report.
        /// </summary>
        public DateTime NewRatesDate = DateTime.MinValue;
        /// <summary>
        /// Holds the whole first line beginning "WALUTA", not just the code, and stays empty when
        /// there is none.
        /// </summary>
        public string Currency = "";
        public int ZReportNum;

        /// <summary>
        /// Pads str1 with spaces so str2 ends at column len, then adds a newline; e.g. ("A", "12",
        /// 6) gives "A   12". When the two strings already reach len, no spaces are added.
        /// </summary>
        string BuildLine(string str1, string str2, int len)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(str1);
            for (int i = str1.Length; i < len - str2.Length; i++)
                sb.Append(' ');
            sb.AppendLine(str2);
            return sb.ToString();
        }

        protected override bool TryParse(int index)
        {
            int ratesIndex = 0;
            int i;
            string item;

            try
            {
                // Only blocks whose Type holds the spaced heading are reports; others are declined
                // before Data is touched.
                if (!Type.Contains("R A P O R T   F I S K A L N Y"))
                    return false;

                FindPrintedDate();

                ratesIndex = 0;
                // Rate lines are moved out of Data, with i-- so the line that slides into the
                // freed slot is still checked; after the first rate, the first other non-delimiter
                // line marks where the totals scan starts, and without rates ratesIndex stays 0.
                for (i = 0; i < Data.Count; i++)
                {
                    item = Data[i];
                    if (item.TrimStart().StartsWith("PTU") || item.TrimStart().Contains("SP.ZW.PTU"))
                    {
                        Rates.Add(item);
                        Data.RemoveAt(i--);
                    }
                    else if (Rates.Count > 0 && !IsDelimiter(item))
                    {
                        ratesIndex = i;
                        break;
                    }
                }

                foreach (var line in Data)
                {
                    if (line.StartsWith("WALUTA"))
                    {
                        Currency = line;
                        break;
                    }
                }

                // Each report-number line is rebuilt as the date on the left and a four-digit
                // number on the right, padded to its old width; e.g. number 7 on a 40-character
                // line gives 16 date characters, 8 spaces and "NR RAPORTU: 0007". A last word that
                // is not an integer throws and fails the parse.
                for (i = 0; i < Data.Count; i++)
                {
                    item = Data[i];
                    if (item.Contains("NR RAPORTU:"))
                    {
                        var words = item.Split(' ');
                        ZReportNum = Convert.ToInt32(words[words.Length - 1]);

                        int lineLength = item.Length;

                        Data[i] = Date.ToString("dd-MM-yyyy HH:mm");
                        string reportNumber = "NR RAPORTU: " + ZReportNum.ToString("D4");
                        for (int k = Data[i].Length; k < lineLength - reportNumber.Length; k++)
                            Data[i] = Data[i] + " ";
                        Data[i] = Data[i] + reportNumber;
                    }
                }

                // From ratesIndex up to the first "NARASTAJ" line, further rate lines are removed,
                // and lines starting with a letter and ending with a digit, except those
                // containing "POZYCJI", become Totals.
                for (i = ratesIndex; i < Data.Count; i++)
                {
                    item = Data[i];
                    if (item.TrimStart().StartsWith("PTU") || item.TrimStart().StartsWith("G SP"))
                    {
                        Rates.Add(item);
                        Data.RemoveAt(i--);
                    }
                    else if (item.StartsWith("NARASTAJ"))
                    {
                        break;
                    }
                    else if (!IsDelimiter(item) && Char.IsLetter(item[0]) && Char.IsDigit(item[item.Length-1]) && !item.Contains("POZYCJI"))
                    {
                        var cashItems = item.Split(' ');
                        string key = item.Replace(cashItems[cashItems.Length - 1], "").Trim();
                        Totals[key] = cashItems[cashItems.Length - 1];
                    }
                }
                // Drops the second-to-last line; with fewer than two lines this throws and the
                // report is declined.
                Data.RemoveAt(Data.Count - 2);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("FISCAL REPORT");
            sb.AppendLine(SubType);
            return sb.ToString();
        }
    }

    /// <summary>
    /// One receipt line: Quantity, Price and TotalPrice come from the parsing helpers, while the
    /// discount fields and Group keep the printed text.
    /// </summary>
    internal class SaleItem
    {
        public string Name;
        public Int32 Quantity;
        public Int32 Price;
        public Int32 TotalPrice;
        public string DiscountPercent;
        public string Discount;
        public string Group;
    }

    /// <summary>
    /// One tax group's totals, all kept as printed text.
    /// </summary>
    internal class SaleTaxGroup
    {
        public string TotalAmount;
        public string Percent;
        public string TaxAmount;
    }

    internal class SaleObject : DataObject
    {
        /// <summary>
        /// Set when the cancellation mark is found, either among items or in the footer; items read
        /// before it are kept.
        /// </summary>
        public bool Cancelled = false;
        public List<SaleItem> Items = new List<SaleItem>();
        public Dictionary<string, SaleTaxGroup> TaxGroups = new Dictionary<string, SaleTaxGroup>();
        public int ZReportNum;
        public int SaleNum;
        public string TotalCash;
        public string TotalCashCurrency;

        /// <summary>
        /// Reads items from index up to the first delimiter, then scans the rest for the total, tax
        /// groups and the closing number line, and finally nets out cancelled quantities.
        /// </summary>
        protected override bool TryParse(int index)
        {
            string[] parts;

            try
            {
                if (!Type.Contains("PARAGON FISKALNY"))
                    return false;

                FindPrintedDate();

                // Lines starting with a space or '#' are skipped; a RABAT or MAR line with at most
                // three tokens attaches to the last item, and any other line starts a new item.
                while(!IsDelimiter(Data[index]))
                {
                    if (Data[index].Contains("*  A N U L O W A N Y  *"))
                    {
                        Cancelled = true;
                        break;
                    }
                    if (Data[index][0] != ' ' && Data[index][0] != '#')
                    {
                        parts = Split(Data[index]);
                        if ((Data[index].StartsWith("RABAT") || Data[index].StartsWith("MAR")) && parts.Length <= 3)
                        {
                            if (Items.Count > 0)
                            {
                                // With three tokens the middle one is the percent and the last the
                                // amount; with two only the amount is set; a discount before any
                                // item is ignored.
                                int j = 1;
                                if (parts.Length >= 3)
                                {
                                    Items[Items.Count - 1].DiscountPercent = parts[j++];
                                }
                                Items[Items.Count - 1].Discount = parts[j++];
                            }
                        }
                        else
                        {
                            // GetItemLine takes index by ref, so it can move past more lines;
                            // tokens are then read from the end: group, total, "quantity x price",
                            // and all earlier tokens joined as the name. E.g. [MLEKO, 2%, 2x3,50,
                            // 7,00, A] gives group A, quantity from 2, price from 3,50 and name
                            // "MLEKO 2%". A token without 'x' throws and the sale fails.
                            parts = Split(GetItemLine(ref index));
                            
                            int count = parts.Length - 1;

                            SaleItem newItem = new SaleItem();
                            
                            newItem.Group = parts[count--];
                            newItem.TotalPrice = GetAmount(parts[count--]);
                            newItem.Quantity = GetQuantity(parts[count].Split('x')[0]);
                            newItem.Price = GetAmount(parts[count].Split('x')[1]);

                            count--;
                            for (int j = 0; j <= count; j++)
                            {
                                newItem.Name += parts[j] + " ";
                            }
                            newItem.Name = newItem.Name.Trim();
                            Items.Add(newItem);
                        }
                    }
                    index++;
                }

                for (; index < Data.Count; index++)
                {
                    // The closing line has '/' at column 5 and '#' at column 11, e.g. "00012/0345
                    // #..." gives SaleNum 12 and ZReportNum 345, with date and time from the last
                    // two words, and ends the scan. Every line reached here must be at least 12
                    // characters long, or the indexing throws and the sale fails.
                    if (Data[index][5] == '/' && Data[index][11] == '#')
                    {
                        parts = Data[index].Split(new char[]{'/',' '});
                        SaleNum = Int32.Parse(parts[0]);
                        ZReportNum = Int32.Parse(parts[1]);
                        Date = DateTime.ParseExact(parts[parts.Length - 2] + " " + parts[parts.Length - 1], "dd-MM-yyyy HH:mm", null);
                        break;
                    }
                    if (Data[index].Contains(" S U M A "))
                    {
                        // Spaces are removed and four characters cut, so " S U M A  PLN 12,50"
                        // gives currency "PLN" and amount "12,50".
                        string total = Data[index].Replace(" ", "").Substring("SUMA".Length);
                        TotalCashCurrency = total.Substring(0, 3);
                        TotalCash = total.Substring(3);
                    }
                    if (Data[index].Contains("*  A N U L O W A N Y  *"))
                    {
                        Cancelled = true;
                        break;
                    }
                    // These checks are not else-if, so once GetItemLine moves index, the later
                    // checks look at the new line.
                    if (Data[index].StartsWith("SP.OP."))
                    {
                        // Tokens 1, 3, 4 and 5 are total, group key, percent and tax; a repeated
                        // key replaces the earlier group.
                        parts = Split(GetItemLine(ref index));
                        SaleTaxGroup newItem = new SaleTaxGroup();
                        newItem.TotalAmount = parts[1];
                        newItem.Percent = parts[4];
                        newItem.TaxAmount = parts[5];
                        TaxGroups[parts[3]] = newItem;
                    }
                    if (Data[index].StartsWith("SP.ZW."))
                    {
                        // The key is the first token without its "SP.ZW." prefix; exempt groups
                        // get a fixed percent label and zero tax.
                        parts = Split(GetItemLine(ref index));
                        SaleTaxGroup newItem = new SaleTaxGroup();
                        newItem.TotalAmount = parts[1];
                        newItem.Percent = "SP.ZW.PTU";
                        newItem.TaxAmount = "0";
                        TaxGroups[parts[0].Substring("SP.ZW.".Length)] = newItem;
                    }
                }

                //take cancelled quantities off the earlier items of the same name
                for (int j = 0; j < Items.Count; j++)
                {
                    // A negative quantity is zeroed and subtracted from earlier same-name items in
                    // order; e.g. A 2, A 1, A -3 leaves all three at 0. Any excess beyond the
                    // earlier quantities is dropped, and prices are left as parsed.
                    if (Items[j].Quantity < 0)
                    {
                        int canceled = -Items[j].Quantity;
                        Items[j].Quantity = 0;
                        for (int k = 0; k < j; k++)
                        {
                            if (Items[k].Name.Equals(Items[j].Name) 
                                && Items[k].Quantity>0)
                            {
                                int toCancel = Math.Min(canceled, Items[k].Quantity);
                                Items[k].Quantity -= toCancel;
                                canceled -= toCancel;
                            }
                        }
                    }
                }

                return true;
            }
            catch(Exception err) {
                // Any failure is only written to the debug output and the block is declined.
                Debug.WriteLine("Sale parsing exception: " + err.Message);
            }
            return false;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Sale");
            foreach (var item in Items)
            {
                sb.AppendLine("Item: " + item.Name + " Qty: " + item.Quantity + " Price: " + item.Price + " Total: " + item.TotalPrice);
            }
            return sb.ToString();
        }
    }
}
