namespace BrareVia
{
    public partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbResult = new System.Windows.Forms.ListBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.cbFilterFullMatch = new System.Windows.Forms.CheckBox();
            this.gbSearchFilter = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbReportsShowShort = new System.Windows.Forms.RadioButton();
            this.rbReportsShowFull = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbListReports = new System.Windows.Forms.RadioButton();
            this.rbListItems = new System.Windows.Forms.RadioButton();
            this.cbFilterMonth = new System.Windows.Forms.CheckBox();
            this.cbMonth = new System.Windows.Forms.ComboBox();
            this.lblSearchType = new System.Windows.Forms.Label();
            this.cbSearchType = new System.Windows.Forms.ComboBox();
            this.rbItemsShowSummary = new System.Windows.Forms.RadioButton();
            this.rbItemsShowFull = new System.Windows.Forms.RadioButton();
            this.dtDateTo = new System.Windows.Forms.DateTimePicker();
            this.dtDateFrom = new System.Windows.Forms.DateTimePicker();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.cbFilterPeriod = new System.Windows.Forms.CheckBox();
            this.lblReportTo = new System.Windows.Forms.Label();
            this.cbReportTo = new System.Windows.Forms.ComboBox();
            this.lblReportFrom = new System.Windows.Forms.Label();
            this.cbReportFrom = new System.Windows.Forms.ComboBox();
            this.cbFilterReportNumber = new System.Windows.Forms.CheckBox();
            this.cbVATGroup = new System.Windows.Forms.ComboBox();
            this.cbFilterVAT = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbInfoDateTo = new System.Windows.Forms.TextBox();
            this.tbInfoDateFrom = new System.Windows.Forms.TextBox();
            this.tbInfoToNumber = new System.Windows.Forms.TextBox();
            this.tbInfoFromNumber = new System.Windows.Forms.TextBox();
            this.tbInfoTotalReports = new System.Windows.Forms.TextBox();
            this.lblInfoDateTo = new System.Windows.Forms.Label();
            this.lblInfoDateFrom = new System.Windows.Forms.Label();
            this.lbInfolToNumber = new System.Windows.Forms.Label();
            this.lblInfoFromNumber = new System.Windows.Forms.Label();
            this.lblInfoTotalReports = new System.Windows.Forms.Label();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.lblDataFolder = new System.Windows.Forms.Label();
            this.btBrowse = new System.Windows.Forms.Button();
            this.cbSDCardNum = new System.Windows.Forms.ComboBox();
            this.lblSDCardNum = new System.Windows.Forms.Label();
            this.lblECRID = new System.Windows.Forms.Label();
            this.cbECRID = new System.Windows.Forms.ComboBox();
            this.btReload = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.btPrint = new System.Windows.Forms.Button();
            this.btCardInfo = new System.Windows.Forms.Button();
            this.btCardLabel = new System.Windows.Forms.Button();
            this.gbSearchFilter.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbResult
            // 
            this.lbResult.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbResult.FormattingEnabled = true;
            this.lbResult.ItemHeight = 15;
            this.lbResult.Location = new System.Drawing.Point(245, 80);
            this.lbResult.Name = "lbResult";
            this.lbResult.ScrollAlwaysVisible = true;
            this.lbResult.Size = new System.Drawing.Size(223, 574);
            this.lbResult.TabIndex = 0;
            this.lbResult.SelectedIndexChanged += new System.EventHandler(this.lbResult_SelectedIndexChanged);
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(6, 110);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(213, 20);
            this.tbSearch.TabIndex = 1;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // tbInfo
            // 
            this.tbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInfo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbInfo.Location = new System.Drawing.Point(475, 80);
            this.tbInfo.Multiline = true;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbInfo.Size = new System.Drawing.Size(682, 577);
            this.tbInfo.TabIndex = 2;
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(3, 94);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(72, 13);
            this.lblSearch.TabIndex = 3;
            this.lblSearch.Text = "Search string:";
            // 
            // cbFilterFullMatch
            // 
            this.cbFilterFullMatch.AutoSize = true;
            this.cbFilterFullMatch.Location = new System.Drawing.Point(6, 136);
            this.cbFilterFullMatch.Name = "cbFilterFullMatch";
            this.cbFilterFullMatch.Size = new System.Drawing.Size(74, 17);
            this.cbFilterFullMatch.TabIndex = 4;
            this.cbFilterFullMatch.Text = "Full match";
            this.cbFilterFullMatch.UseVisualStyleBackColor = true;
            this.cbFilterFullMatch.CheckedChanged += new System.EventHandler(this.cbFilterFullMatch_CheckedChanged);
            // 
            // gbSearchFilter
            // 
            this.gbSearchFilter.Controls.Add(this.panel2);
            this.gbSearchFilter.Controls.Add(this.panel1);
            this.gbSearchFilter.Controls.Add(this.cbFilterMonth);
            this.gbSearchFilter.Controls.Add(this.cbMonth);
            this.gbSearchFilter.Controls.Add(this.lblSearchType);
            this.gbSearchFilter.Controls.Add(this.cbSearchType);
            this.gbSearchFilter.Controls.Add(this.rbItemsShowSummary);
            this.gbSearchFilter.Controls.Add(this.rbItemsShowFull);
            this.gbSearchFilter.Controls.Add(this.dtDateTo);
            this.gbSearchFilter.Controls.Add(this.dtDateFrom);
            this.gbSearchFilter.Controls.Add(this.lblDateTo);
            this.gbSearchFilter.Controls.Add(this.lblDateFrom);
            this.gbSearchFilter.Controls.Add(this.cbFilterPeriod);
            this.gbSearchFilter.Controls.Add(this.lblReportTo);
            this.gbSearchFilter.Controls.Add(this.cbReportTo);
            this.gbSearchFilter.Controls.Add(this.lblReportFrom);
            this.gbSearchFilter.Controls.Add(this.cbReportFrom);
            this.gbSearchFilter.Controls.Add(this.cbFilterReportNumber);
            this.gbSearchFilter.Controls.Add(this.cbVATGroup);
            this.gbSearchFilter.Controls.Add(this.cbFilterVAT);
            this.gbSearchFilter.Controls.Add(this.tbSearch);
            this.gbSearchFilter.Controls.Add(this.cbFilterFullMatch);
            this.gbSearchFilter.Controls.Add(this.lblSearch);
            this.gbSearchFilter.Location = new System.Drawing.Point(13, 74);
            this.gbSearchFilter.Name = "gbSearchFilter";
            this.gbSearchFilter.Size = new System.Drawing.Size(225, 433);
            this.gbSearchFilter.TabIndex = 5;
            this.gbSearchFilter.TabStop = false;
            this.gbSearchFilter.Text = "Search Filter:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbReportsShowShort);
            this.panel2.Controls.Add(this.rbReportsShowFull);
            this.panel2.Location = new System.Drawing.Point(1, 408);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(223, 24);
            this.panel2.TabIndex = 28;
            // 
            // rbReportsShowShort
            // 
            this.rbReportsShowShort.AutoSize = true;
            this.rbReportsShowShort.Location = new System.Drawing.Point(127, 3);
            this.rbReportsShowShort.Name = "rbReportsShowShort";
            this.rbReportsShowShort.Size = new System.Drawing.Size(85, 17);
            this.rbReportsShowShort.TabIndex = 30;
            this.rbReportsShowShort.Text = "Short Report";
            this.rbReportsShowShort.UseVisualStyleBackColor = true;
            this.rbReportsShowShort.CheckedChanged += new System.EventHandler(this.rbReportsShowShort_CheckedChanged);
            // 
            // rbReportsShowFull
            // 
            this.rbReportsShowFull.AutoSize = true;
            this.rbReportsShowFull.Checked = true;
            this.rbReportsShowFull.Location = new System.Drawing.Point(7, 3);
            this.rbReportsShowFull.Name = "rbReportsShowFull";
            this.rbReportsShowFull.Size = new System.Drawing.Size(76, 17);
            this.rbReportsShowFull.TabIndex = 29;
            this.rbReportsShowFull.TabStop = true;
            this.rbReportsShowFull.Text = "Full Report";
            this.rbReportsShowFull.UseVisualStyleBackColor = true;
            this.rbReportsShowFull.CheckedChanged += new System.EventHandler(this.rbReportsShowFull_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rbListReports);
            this.panel1.Controls.Add(this.rbListItems);
            this.panel1.Location = new System.Drawing.Point(6, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(213, 29);
            this.panel1.TabIndex = 27;
            // 
            // rbListReports
            // 
            this.rbListReports.AutoSize = true;
            this.rbListReports.Location = new System.Drawing.Point(121, 5);
            this.rbListReports.Name = "rbListReports";
            this.rbListReports.Size = new System.Drawing.Size(81, 17);
            this.rbListReports.TabIndex = 28;
            this.rbListReports.Text = "List Reports";
            this.rbListReports.UseVisualStyleBackColor = true;
            this.rbListReports.CheckedChanged += new System.EventHandler(this.rbListReports_CheckedChanged);
            // 
            // rbListItems
            // 
            this.rbListItems.AutoSize = true;
            this.rbListItems.Checked = true;
            this.rbListItems.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.rbListItems.FlatAppearance.BorderSize = 2;
            this.rbListItems.Location = new System.Drawing.Point(14, 5);
            this.rbListItems.Name = "rbListItems";
            this.rbListItems.Size = new System.Drawing.Size(69, 17);
            this.rbListItems.TabIndex = 27;
            this.rbListItems.TabStop = true;
            this.rbListItems.Text = "List Items";
            this.rbListItems.UseVisualStyleBackColor = true;
            this.rbListItems.CheckedChanged += new System.EventHandler(this.rbListItems_CheckedChanged);
            // 
            // cbFilterMonth
            // 
            this.cbFilterMonth.AutoSize = true;
            this.cbFilterMonth.Location = new System.Drawing.Point(7, 238);
            this.cbFilterMonth.Name = "cbFilterMonth";
            this.cbFilterMonth.Size = new System.Drawing.Size(95, 17);
            this.cbFilterMonth.TabIndex = 26;
            this.cbFilterMonth.Text = "Limit By Month";
            this.cbFilterMonth.UseVisualStyleBackColor = true;
            this.cbFilterMonth.CheckedChanged += new System.EventHandler(this.cbFilterMonth_CheckedChanged);
            // 
            // cbMonth
            // 
            this.cbMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonth.Enabled = false;
            this.cbMonth.FormattingEnabled = true;
            this.cbMonth.Location = new System.Drawing.Point(7, 257);
            this.cbMonth.Name = "cbMonth";
            this.cbMonth.Size = new System.Drawing.Size(105, 21);
            this.cbMonth.Sorted = true;
            this.cbMonth.TabIndex = 25;
            this.cbMonth.SelectedIndexChanged += new System.EventHandler(this.cbMonth_SelectedIndexChanged);
            // 
            // lblSearchType
            // 
            this.lblSearchType.AutoSize = true;
            this.lblSearchType.Location = new System.Drawing.Point(4, 52);
            this.lblSearchType.Name = "lblSearchType";
            this.lblSearchType.Size = new System.Drawing.Size(71, 13);
            this.lblSearchType.TabIndex = 15;
            this.lblSearchType.Text = "Search Type:";
            // 
            // cbSearchType
            // 
            this.cbSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchType.FormattingEnabled = true;
            this.cbSearchType.Location = new System.Drawing.Point(6, 68);
            this.cbSearchType.Name = "cbSearchType";
            this.cbSearchType.Size = new System.Drawing.Size(213, 21);
            this.cbSearchType.TabIndex = 24;
            this.cbSearchType.SelectedIndexChanged += new System.EventHandler(this.cbSearchType_SelectedIndexChanged);
            // 
            // rbItemsShowSummary
            // 
            this.rbItemsShowSummary.AutoSize = true;
            this.rbItemsShowSummary.Location = new System.Drawing.Point(128, 389);
            this.rbItemsShowSummary.Name = "rbItemsShowSummary";
            this.rbItemsShowSummary.Size = new System.Drawing.Size(98, 17);
            this.rbItemsShowSummary.TabIndex = 22;
            this.rbItemsShowSummary.Text = "Show Summary";
            this.rbItemsShowSummary.UseVisualStyleBackColor = true;
            this.rbItemsShowSummary.CheckedChanged += new System.EventHandler(this.rbItemsShowSummary_CheckedChanged);
            // 
            // rbItemsShowFull
            // 
            this.rbItemsShowFull.AutoSize = true;
            this.rbItemsShowFull.Checked = true;
            this.rbItemsShowFull.Location = new System.Drawing.Point(8, 389);
            this.rbItemsShowFull.Name = "rbItemsShowFull";
            this.rbItemsShowFull.Size = new System.Drawing.Size(71, 17);
            this.rbItemsShowFull.TabIndex = 21;
            this.rbItemsShowFull.TabStop = true;
            this.rbItemsShowFull.Text = "Show Full";
            this.rbItemsShowFull.UseVisualStyleBackColor = true;
            this.rbItemsShowFull.CheckedChanged += new System.EventHandler(this.rbItemsShowFull_CheckedChanged);
            // 
            // dtDateTo
            // 
            this.dtDateTo.Enabled = false;
            this.dtDateTo.Location = new System.Drawing.Point(8, 363);
            this.dtDateTo.Name = "dtDateTo";
            this.dtDateTo.ShowUpDown = true;
            this.dtDateTo.Size = new System.Drawing.Size(211, 20);
            this.dtDateTo.TabIndex = 20;
            this.dtDateTo.Value = new System.DateTime(2015, 11, 17, 0, 0, 0, 0);
            this.dtDateTo.ValueChanged += new System.EventHandler(this.dtDateTo_ValueChanged);
            // 
            // dtDateFrom
            // 
            this.dtDateFrom.Enabled = false;
            this.dtDateFrom.Location = new System.Drawing.Point(8, 320);
            this.dtDateFrom.Name = "dtDateFrom";
            this.dtDateFrom.ShowUpDown = true;
            this.dtDateFrom.Size = new System.Drawing.Size(211, 20);
            this.dtDateFrom.TabIndex = 19;
            this.dtDateFrom.Value = new System.DateTime(2015, 11, 17, 0, 0, 0, 0);
            this.dtDateFrom.ValueChanged += new System.EventHandler(this.dtDateFrom_ValueChanged);
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(5, 347);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(49, 13);
            this.lblDateTo.TabIndex = 18;
            this.lblDateTo.Text = "To Date:";
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.AutoSize = true;
            this.lblDateFrom.Location = new System.Drawing.Point(5, 304);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(59, 13);
            this.lblDateFrom.TabIndex = 16;
            this.lblDateFrom.Text = "From Date:";
            // 
            // cbFilterPeriod
            // 
            this.cbFilterPeriod.AutoSize = true;
            this.cbFilterPeriod.Location = new System.Drawing.Point(7, 284);
            this.cbFilterPeriod.Name = "cbFilterPeriod";
            this.cbFilterPeriod.Size = new System.Drawing.Size(88, 17);
            this.cbFilterPeriod.TabIndex = 14;
            this.cbFilterPeriod.Text = "Limit By Date";
            this.cbFilterPeriod.UseVisualStyleBackColor = true;
            this.cbFilterPeriod.CheckedChanged += new System.EventHandler(this.cbFilterPeriod_CheckedChanged);
            // 
            // lblReportTo
            // 
            this.lblReportTo.AutoSize = true;
            this.lblReportTo.Location = new System.Drawing.Point(111, 197);
            this.lblReportTo.Name = "lblReportTo";
            this.lblReportTo.Size = new System.Drawing.Size(58, 13);
            this.lblReportTo.TabIndex = 13;
            this.lblReportTo.Text = "To Report:";
            // 
            // cbReportTo
            // 
            this.cbReportTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportTo.DropDownWidth = 105;
            this.cbReportTo.Enabled = false;
            this.cbReportTo.FormattingEnabled = true;
            this.cbReportTo.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G"});
            this.cbReportTo.Location = new System.Drawing.Point(114, 213);
            this.cbReportTo.Name = "cbReportTo";
            this.cbReportTo.Size = new System.Drawing.Size(105, 21);
            this.cbReportTo.Sorted = true;
            this.cbReportTo.TabIndex = 12;
            this.cbReportTo.SelectedIndexChanged += new System.EventHandler(this.cbReportTo_SelectedIndexChanged);
            // 
            // lblReportFrom
            // 
            this.lblReportFrom.AutoSize = true;
            this.lblReportFrom.Location = new System.Drawing.Point(3, 197);
            this.lblReportFrom.Name = "lblReportFrom";
            this.lblReportFrom.Size = new System.Drawing.Size(68, 13);
            this.lblReportFrom.TabIndex = 11;
            this.lblReportFrom.Text = "From Report:";
            // 
            // cbReportFrom
            // 
            this.cbReportFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportFrom.Enabled = false;
            this.cbReportFrom.FormattingEnabled = true;
            this.cbReportFrom.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G"});
            this.cbReportFrom.Location = new System.Drawing.Point(7, 213);
            this.cbReportFrom.Name = "cbReportFrom";
            this.cbReportFrom.Size = new System.Drawing.Size(105, 21);
            this.cbReportFrom.Sorted = true;
            this.cbReportFrom.TabIndex = 10;
            this.cbReportFrom.SelectedIndexChanged += new System.EventHandler(this.cbReportFrom_SelectedIndexChanged);
            // 
            // cbFilterReportNumber
            // 
            this.cbFilterReportNumber.AutoSize = true;
            this.cbFilterReportNumber.Location = new System.Drawing.Point(6, 177);
            this.cbFilterReportNumber.Name = "cbFilterReportNumber";
            this.cbFilterReportNumber.Size = new System.Drawing.Size(137, 17);
            this.cbFilterReportNumber.TabIndex = 9;
            this.cbFilterReportNumber.Text = "Limit By Report Number";
            this.cbFilterReportNumber.UseVisualStyleBackColor = true;
            this.cbFilterReportNumber.CheckedChanged += new System.EventHandler(this.cbFilterReportNumber_CheckedChanged);
            // 
            // cbVATGroup
            // 
            this.cbVATGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVATGroup.Enabled = false;
            this.cbVATGroup.FormattingEnabled = true;
            this.cbVATGroup.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G"});
            this.cbVATGroup.Location = new System.Drawing.Point(114, 153);
            this.cbVATGroup.Name = "cbVATGroup";
            this.cbVATGroup.Size = new System.Drawing.Size(105, 21);
            this.cbVATGroup.TabIndex = 6;
            this.cbVATGroup.SelectedIndexChanged += new System.EventHandler(this.cbVATGroup_SelectedIndexChanged);
            // 
            // cbFilterVAT
            // 
            this.cbFilterVAT.AutoSize = true;
            this.cbFilterVAT.Location = new System.Drawing.Point(6, 157);
            this.cbFilterVAT.Name = "cbFilterVAT";
            this.cbFilterVAT.Size = new System.Drawing.Size(73, 17);
            this.cbFilterVAT.TabIndex = 5;
            this.cbFilterVAT.Text = "VAT Rate";
            this.cbFilterVAT.UseVisualStyleBackColor = true;
            this.cbFilterVAT.CheckedChanged += new System.EventHandler(this.cbFilterVAT_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbInfoDateTo);
            this.groupBox2.Controls.Add(this.tbInfoDateFrom);
            this.groupBox2.Controls.Add(this.tbInfoToNumber);
            this.groupBox2.Controls.Add(this.tbInfoFromNumber);
            this.groupBox2.Controls.Add(this.tbInfoTotalReports);
            this.groupBox2.Controls.Add(this.lblInfoDateTo);
            this.groupBox2.Controls.Add(this.lblInfoDateFrom);
            this.groupBox2.Controls.Add(this.lbInfolToNumber);
            this.groupBox2.Controls.Add(this.lblInfoFromNumber);
            this.groupBox2.Controls.Add(this.lblInfoTotalReports);
            this.groupBox2.Location = new System.Drawing.Point(13, 513);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(225, 144);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Result Statistics:";
            // 
            // tbInfoDateTo
            // 
            this.tbInfoDateTo.Location = new System.Drawing.Point(109, 110);
            this.tbInfoDateTo.Name = "tbInfoDateTo";
            this.tbInfoDateTo.ReadOnly = true;
            this.tbInfoDateTo.Size = new System.Drawing.Size(110, 20);
            this.tbInfoDateTo.TabIndex = 33;
            // 
            // tbInfoDateFrom
            // 
            this.tbInfoDateFrom.Location = new System.Drawing.Point(109, 87);
            this.tbInfoDateFrom.Name = "tbInfoDateFrom";
            this.tbInfoDateFrom.ReadOnly = true;
            this.tbInfoDateFrom.Size = new System.Drawing.Size(110, 20);
            this.tbInfoDateFrom.TabIndex = 32;
            // 
            // tbInfoToNumber
            // 
            this.tbInfoToNumber.Location = new System.Drawing.Point(109, 64);
            this.tbInfoToNumber.Name = "tbInfoToNumber";
            this.tbInfoToNumber.ReadOnly = true;
            this.tbInfoToNumber.Size = new System.Drawing.Size(110, 20);
            this.tbInfoToNumber.TabIndex = 31;
            // 
            // tbInfoFromNumber
            // 
            this.tbInfoFromNumber.Location = new System.Drawing.Point(109, 42);
            this.tbInfoFromNumber.Name = "tbInfoFromNumber";
            this.tbInfoFromNumber.ReadOnly = true;
            this.tbInfoFromNumber.Size = new System.Drawing.Size(110, 20);
            this.tbInfoFromNumber.TabIndex = 30;
            // 
            // tbInfoTotalReports
            // 
            this.tbInfoTotalReports.Location = new System.Drawing.Point(109, 19);
            this.tbInfoTotalReports.Name = "tbInfoTotalReports";
            this.tbInfoTotalReports.ReadOnly = true;
            this.tbInfoTotalReports.Size = new System.Drawing.Size(110, 20);
            this.tbInfoTotalReports.TabIndex = 25;
            // 
            // lblInfoDateTo
            // 
            this.lblInfoDateTo.AutoSize = true;
            this.lblInfoDateTo.Location = new System.Drawing.Point(4, 113);
            this.lblInfoDateTo.Name = "lblInfoDateTo";
            this.lblInfoDateTo.Size = new System.Drawing.Size(47, 13);
            this.lblInfoDateTo.TabIndex = 29;
            this.lblInfoDateTo.Text = "To date:";
            // 
            // lblInfoDateFrom
            // 
            this.lblInfoDateFrom.AutoSize = true;
            this.lblInfoDateFrom.Location = new System.Drawing.Point(4, 90);
            this.lblInfoDateFrom.Name = "lblInfoDateFrom";
            this.lblInfoDateFrom.Size = new System.Drawing.Size(57, 13);
            this.lblInfoDateFrom.TabIndex = 27;
            this.lblInfoDateFrom.Text = "From date:";
            // 
            // lbInfolToNumber
            // 
            this.lbInfolToNumber.AutoSize = true;
            this.lbInfolToNumber.Location = new System.Drawing.Point(4, 67);
            this.lbInfolToNumber.Name = "lbInfolToNumber";
            this.lbInfolToNumber.Size = new System.Drawing.Size(61, 13);
            this.lbInfolToNumber.TabIndex = 25;
            this.lbInfolToNumber.Text = "To number:";
            // 
            // lblInfoFromNumber
            // 
            this.lblInfoFromNumber.AutoSize = true;
            this.lblInfoFromNumber.Location = new System.Drawing.Point(4, 45);
            this.lblInfoFromNumber.Name = "lblInfoFromNumber";
            this.lblInfoFromNumber.Size = new System.Drawing.Size(71, 13);
            this.lblInfoFromNumber.TabIndex = 23;
            this.lblInfoFromNumber.Text = "From number:";
            // 
            // lblInfoTotalReports
            // 
            this.lblInfoTotalReports.AutoSize = true;
            this.lblInfoTotalReports.Location = new System.Drawing.Point(4, 23);
            this.lblInfoTotalReports.Name = "lblInfoTotalReports";
            this.lblInfoTotalReports.Size = new System.Drawing.Size(69, 13);
            this.lblInfoTotalReports.TabIndex = 21;
            this.lblInfoTotalReports.Text = "Total reports:";
            // 
            // tbFolder
            // 
            this.tbFolder.Location = new System.Drawing.Point(475, 33);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(682, 20);
            this.tbFolder.TabIndex = 7;
            this.tbFolder.Text = "C:\\Data\\SD_Card";
            // 
            // lblDataFolder
            // 
            this.lblDataFolder.AutoSize = true;
            this.lblDataFolder.Location = new System.Drawing.Point(472, 17);
            this.lblDataFolder.Name = "lblDataFolder";
            this.lblDataFolder.Size = new System.Drawing.Size(65, 13);
            this.lblDataFolder.TabIndex = 8;
            this.lblDataFolder.Text = "Data Folder:";
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(942, 56);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(107, 22);
            this.btBrowse.TabIndex = 9;
            this.btBrowse.Text = "Select Folder";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // cbSDCardNum
            // 
            this.cbSDCardNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSDCardNum.FormattingEnabled = true;
            this.cbSDCardNum.Location = new System.Drawing.Point(104, 32);
            this.cbSDCardNum.Name = "cbSDCardNum";
            this.cbSDCardNum.Size = new System.Drawing.Size(134, 21);
            this.cbSDCardNum.TabIndex = 10;
            this.cbSDCardNum.SelectedIndexChanged += new System.EventHandler(this.cbSDCardNum_SelectedIndexChanged);
            // 
            // lblSDCardNum
            // 
            this.lblSDCardNum.AutoSize = true;
            this.lblSDCardNum.Location = new System.Drawing.Point(10, 36);
            this.lblSDCardNum.Name = "lblSDCardNum";
            this.lblSDCardNum.Size = new System.Drawing.Size(90, 13);
            this.lblSDCardNum.TabIndex = 11;
            this.lblSDCardNum.Text = "SD Card Number:";
            // 
            // lblECRID
            // 
            this.lblECRID.AutoSize = true;
            this.lblECRID.Location = new System.Drawing.Point(10, 10);
            this.lblECRID.Name = "lblECRID";
            this.lblECRID.Size = new System.Drawing.Size(46, 13);
            this.lblECRID.TabIndex = 13;
            this.lblECRID.Text = "ECR ID:";
            // 
            // cbECRID
            // 
            this.cbECRID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbECRID.FormattingEnabled = true;
            this.cbECRID.Location = new System.Drawing.Point(104, 7);
            this.cbECRID.Name = "cbECRID";
            this.cbECRID.Size = new System.Drawing.Size(134, 21);
            this.cbECRID.TabIndex = 12;
            this.cbECRID.SelectedIndexChanged += new System.EventHandler(this.cbECRID_SelectedIndexChanged);
            // 
            // btReload
            // 
            this.btReload.Location = new System.Drawing.Point(1051, 56);
            this.btReload.Name = "btReload";
            this.btReload.Size = new System.Drawing.Size(107, 22);
            this.btReload.TabIndex = 14;
            this.btReload.Text = "Reload Data";
            this.btReload.UseVisualStyleBackColor = true;
            this.btReload.Click += new System.EventHandler(this.btReload_Click);
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(244, 56);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(107, 22);
            this.btSave.TabIndex = 15;
            this.btSave.Text = "Save Result";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btPrint
            // 
            this.btPrint.Location = new System.Drawing.Point(362, 56);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(107, 22);
            this.btPrint.TabIndex = 16;
            this.btPrint.Text = "Print Result";
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // btCardInfo
            // 
            this.btCardInfo.Location = new System.Drawing.Point(244, 6);
            this.btCardInfo.Name = "btCardInfo";
            this.btCardInfo.Size = new System.Drawing.Size(107, 48);
            this.btCardInfo.TabIndex = 17;
            this.btCardInfo.Text = "Card History";
            this.btCardInfo.UseVisualStyleBackColor = true;
            this.btCardInfo.Click += new System.EventHandler(this.btCardInfo_Click);
            // 
            // btCardLabel
            // 
            this.btCardLabel.Location = new System.Drawing.Point(362, 5);
            this.btCardLabel.Name = "btCardLabel";
            this.btCardLabel.Size = new System.Drawing.Size(107, 48);
            this.btCardLabel.TabIndex = 18;
            this.btCardLabel.Text = "Card Label";
            this.btCardLabel.UseVisualStyleBackColor = true;
            this.btCardLabel.Click += new System.EventHandler(this.btCardLabel_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1169, 665);
            this.Controls.Add(this.btCardLabel);
            this.Controls.Add(this.btCardInfo);
            this.Controls.Add(this.btPrint);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btReload);
            this.Controls.Add(this.lblECRID);
            this.Controls.Add(this.cbECRID);
            this.Controls.Add(this.lblSDCardNum);
            this.Controls.Add(this.cbSDCardNum);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.lblDataFolder);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbSearchFilter);
            this.Controls.Add(this.tbInfo);
            this.Controls.Add(this.lbResult);
            this.Name = "FormMain";
            this.Text = "BrareVia 2.1.7";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.gbSearchFilter.ResumeLayout(false);
            this.gbSearchFilter.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lbResult;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.TextBox tbInfo;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.CheckBox cbFilterFullMatch;
        private System.Windows.Forms.GroupBox gbSearchFilter;
        private System.Windows.Forms.ComboBox cbVATGroup;
        private System.Windows.Forms.CheckBox cbFilterVAT;
        private System.Windows.Forms.DateTimePicker dtDateFrom;
        private System.Windows.Forms.Label lblDateTo;
        private System.Windows.Forms.Label lblDateFrom;
        private System.Windows.Forms.CheckBox cbFilterPeriod;
        private System.Windows.Forms.Label lblReportTo;
        private System.Windows.Forms.ComboBox cbReportTo;
        private System.Windows.Forms.Label lblReportFrom;
        private System.Windows.Forms.ComboBox cbReportFrom;
        private System.Windows.Forms.CheckBox cbFilterReportNumber;
        private System.Windows.Forms.DateTimePicker dtDateTo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblInfoDateTo;
        private System.Windows.Forms.Label lblInfoDateFrom;
        private System.Windows.Forms.Label lbInfolToNumber;
        private System.Windows.Forms.Label lblInfoFromNumber;
        private System.Windows.Forms.Label lblInfoTotalReports;
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Label lblDataFolder;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.ComboBox cbSDCardNum;
        private System.Windows.Forms.Label lblSDCardNum;
        private System.Windows.Forms.Label lblECRID;
        private System.Windows.Forms.ComboBox cbECRID;
        private System.Windows.Forms.Button btReload;
        private System.Windows.Forms.RadioButton rbItemsShowSummary;
        private System.Windows.Forms.RadioButton rbItemsShowFull;
        private System.Windows.Forms.Label lblSearchType;
        private System.Windows.Forms.ComboBox cbSearchType;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btPrint;
        private System.Windows.Forms.Button btCardInfo;
        private System.Windows.Forms.TextBox tbInfoDateTo;
        private System.Windows.Forms.TextBox tbInfoDateFrom;
        private System.Windows.Forms.TextBox tbInfoToNumber;
        private System.Windows.Forms.TextBox tbInfoFromNumber;
        private System.Windows.Forms.TextBox tbInfoTotalReports;
        private System.Windows.Forms.RadioButton rbListReports;
        private System.Windows.Forms.RadioButton rbListItems;
        private System.Windows.Forms.CheckBox cbFilterMonth;
        private System.Windows.Forms.ComboBox cbMonth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btCardLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbReportsShowShort;
        private System.Windows.Forms.RadioButton rbReportsShowFull;
    }
}
