/*
 * Edits a web log analysis configuration kept as an XML document, and launches an external batch
 * program on the saved file. Event handlers keep the form's controls and the document in step:
 * each text box, check box, radio button, date picker and list button writes its value into its
 * element and then calls ViewConfig. ViewConfig renders the whole document through an embedded
 * XSLT into the read-only pane. InitialiseConfig builds a fresh document with the expected element
 * layout and resets the controls, and many handlers assume those elements exist. Opening a file
 * first resets, then loads the XML, then pushes its values back into the controls, so the handlers
 * fire again and rewrite parts of the loaded document.
 */
namespace Talvinor.XlogControl
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Xsl;
	using System.Reflection;
	using System.Diagnostics;
	using System.Net;
	using Microsoft.Win32;
	using System.Resources;

	/// <summary>
	/// A C# Windows GUI interface to the XLog web analysis suite.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by the configuration, intermediate-file, report-page and executable dialogs. Each
		/// caller sets AddExtension, DefaultExt, Title, Multiselect, Filter and CheckFileExists
		/// itself, because the values from the previous use stay on the dialog otherwise.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button openConfig;
		/// <summary>
		/// Used only by logFileSelect_Click. Multiselect is on so that fixed mode can take several
		/// log files in one pick.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		/// <summary>
		/// The configuration being edited. InitialiseConfig swaps in a new instance, so handlers
		/// look up their nodes on every call instead of keeping references to them.
		/// </summary>
		private System.Xml.XmlDocument configuration;
		/// <summary>
		/// Path the configuration was last opened from or saved to. It is null after
		/// InitialiseConfig, which makes the next save ask for a name and makes a run refuse to
		/// start.
		/// </summary>
		private System.String sExistingFileName;
		/// <summary>
		/// Shows ViewConfig's transformed output, which replaces the whole pane after each change.
		/// </summary>
		private System.Windows.Forms.RichTextBox configView;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button saveConfig;
		private System.Windows.Forms.Button runXlog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private bool trialVersion;
		/// <summary>
		/// Set from CheckForXMLMiner each time InitialiseConfig runs.
		/// </summary>
		private bool xmlMinerAvailable;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button browseReportDest;
		private System.Windows.Forms.TextBox reportDest;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button browseTrendXmlSource;
		private System.Windows.Forms.TextBox webTrendsSource;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button browseWebXmlSource;
		private System.Windows.Forms.TextBox webXmlSource;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button browseLogXmlSource;
		private System.Windows.Forms.TextBox logXmlSource;
		private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button browsePopstatsDest;
		private System.Windows.Forms.CheckBox popBox;
		private System.Windows.Forms.TextBox popstatsdest;
		private System.Windows.Forms.Button browseTargetDest;
		private System.Windows.Forms.Button browseUsageDest;
		private System.Windows.Forms.Button browseTrendsDest;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox usageBox;
		private System.Windows.Forms.CheckBox basicBox;
		private System.Windows.Forms.CheckBox targetBox;
		private System.Windows.Forms.TextBox usageDest;
		private System.Windows.Forms.TextBox targetDest;
		private System.Windows.Forms.CheckBox trendBox;
		private System.Windows.Forms.TextBox trendsDest;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Button targetRemove;
		private System.Windows.Forms.Button targetAdd;
		/// <summary>
		/// Its Items mirror the target elements in the document. Add and Remove act on the text
		/// typed or shown in the box, not on the selected index.
		/// </summary>
		private System.Windows.Forms.ComboBox targetCombo;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TabControl configTabs;
		private System.Windows.Forms.Button logFileSelect;
		private System.Windows.Forms.TabPage dateTab;
		private System.Windows.Forms.Button newConfig;
		private System.Windows.Forms.DateTimePicker endDatePicker;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker startDatePicker;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Radio partner of rollingDates on the Dates tab. Only this button has a CheckedChanged
		/// handler, and because checking one partner unchecks the other, that handler runs for a
		/// change of either.
		/// </summary>
		private System.Windows.Forms.RadioButton fixedDates;
		private System.Windows.Forms.RadioButton rollingDates;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox filepath;
		private System.Windows.Forms.TextBox filespecname;
		/// <summary>
		/// Radio partner of wildcardfiles in the same group box. Only this button has a
		/// CheckedChanged handler, which runs whenever either button changes.
		/// </summary>
		private System.Windows.Forms.RadioButton fixedfiles;
		private System.Windows.Forms.RadioButton wildcardfiles;
		/// <summary>
		/// Mirrored into daterange/rollingdays while rolling dates are chosen. The control is
		/// disabled in fixed mode.
		/// </summary>
		private System.Windows.Forms.NumericUpDown rollingDayCount;
		private System.Windows.Forms.CheckBox countryBox;
		private System.Windows.Forms.TextBox countriesdest;
		private System.Windows.Forms.Button browseCountriesDest;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox webURL;
		private System.Windows.Forms.Button removeAlias;
		private System.Windows.Forms.Button addAlias;
		private System.Windows.Forms.ComboBox AliasCombo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox homepage;
        private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Both format buttons lead to selectIIS_CheckedChanged, which reads only selectIIS.
		/// </summary>
		private System.Windows.Forms.RadioButton selectApache;
		private System.Windows.Forms.RadioButton selectIIS;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textFromIP;
		private System.Windows.Forms.CheckBox checkRangeIP;
		private System.Windows.Forms.TextBox textToIp;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.Button excludeRemove;
		private System.Windows.Forms.Button excludeAdd;
		/// <summary>
		/// Holds one display string per exclusion: a single address, or "from - to" for a range.
		/// excludeRemove_Click splits a range string back into its two ends.
		/// </summary>
		private System.Windows.Forms.ComboBox excludeIPCombo;
		private System.Windows.Forms.Button browseSearchDest;
		private System.Windows.Forms.TextBox searchDest;
		private System.Windows.Forms.CheckBox searchBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The C# wrapping of Xlog. This constructs the GUI and prepares the log file configuration manager.
		/// </summary>
		public Form1()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent. It sets control values, and the handlers wired
			// above then write into the document that InitialiseConfig has just built.
			InitialiseConfig();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so here it stays null and only the
				// base disposal does any work.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.openConfig = new System.Windows.Forms.Button();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.configView = new System.Windows.Forms.RichTextBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.runXlog = new System.Windows.Forms.Button();
			this.filespecname = new System.Windows.Forms.TextBox();
			this.filepath = new System.Windows.Forms.TextBox();
			this.wildcardfiles = new System.Windows.Forms.RadioButton();
			this.fixedfiles = new System.Windows.Forms.RadioButton();
			this.logFileSelect = new System.Windows.Forms.Button();
			this.browseReportDest = new System.Windows.Forms.Button();
			this.reportDest = new System.Windows.Forms.TextBox();
			this.browseTrendXmlSource = new System.Windows.Forms.Button();
			this.webTrendsSource = new System.Windows.Forms.TextBox();
			this.browseWebXmlSource = new System.Windows.Forms.Button();
			this.webXmlSource = new System.Windows.Forms.TextBox();
			this.browseLogXmlSource = new System.Windows.Forms.Button();
			this.logXmlSource = new System.Windows.Forms.TextBox();
			this.browsePopstatsDest = new System.Windows.Forms.Button();
			this.popBox = new System.Windows.Forms.CheckBox();
			this.popstatsdest = new System.Windows.Forms.TextBox();
			this.browseTargetDest = new System.Windows.Forms.Button();
			this.browseUsageDest = new System.Windows.Forms.Button();
			this.browseTrendsDest = new System.Windows.Forms.Button();
			this.usageBox = new System.Windows.Forms.CheckBox();
			this.basicBox = new System.Windows.Forms.CheckBox();
			this.targetBox = new System.Windows.Forms.CheckBox();
			this.usageDest = new System.Windows.Forms.TextBox();
			this.targetDest = new System.Windows.Forms.TextBox();
			this.trendBox = new System.Windows.Forms.CheckBox();
			this.trendsDest = new System.Windows.Forms.TextBox();
			this.targetRemove = new System.Windows.Forms.Button();
			this.targetAdd = new System.Windows.Forms.Button();
			this.targetCombo = new System.Windows.Forms.ComboBox();
			this.configTabs = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.selectApache = new System.Windows.Forms.RadioButton();
			this.selectIIS = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.browseSearchDest = new System.Windows.Forms.Button();
			this.searchDest = new System.Windows.Forms.TextBox();
			this.searchBox = new System.Windows.Forms.CheckBox();
			this.browseCountriesDest = new System.Windows.Forms.Button();
			this.countriesdest = new System.Windows.Forms.TextBox();
			this.countryBox = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.label11 = new System.Windows.Forms.Label();
			this.webURL = new System.Windows.Forms.TextBox();
			this.removeAlias = new System.Windows.Forms.Button();
			this.addAlias = new System.Windows.Forms.Button();
			this.AliasCombo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.homepage = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.dateTab = new System.Windows.Forms.TabPage();
			this.label12 = new System.Windows.Forms.Label();
			this.rollingDayCount = new System.Windows.Forms.NumericUpDown();
			this.rollingDates = new System.Windows.Forms.RadioButton();
			this.fixedDates = new System.Windows.Forms.RadioButton();
			this.endDatePicker = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.startDatePicker = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.excludeRemove = new System.Windows.Forms.Button();
			this.excludeAdd = new System.Windows.Forms.Button();
			this.excludeIPCombo = new System.Windows.Forms.ComboBox();
			this.labelTo = new System.Windows.Forms.Label();
			this.textToIp = new System.Windows.Forms.TextBox();
			this.checkRangeIP = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.textFromIP = new System.Windows.Forms.TextBox();
			this.newConfig = new System.Windows.Forms.Button();
			this.saveConfig = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.configTabs.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.dateTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rollingDayCount)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// openConfig
			// 
			this.openConfig.Location = new System.Drawing.Point(96, 288);
			this.openConfig.Name = "openConfig";
			this.openConfig.Size = new System.Drawing.Size(80, 23);
			this.openConfig.TabIndex = 0;
			this.openConfig.Text = "Open config.";
			this.openConfig.Click += new System.EventHandler(this.openConfig_Click);
			// 
			// configView
			// 
			this.helpProvider1.SetHelpString(this.configView, "This read only pane shows the current configuration state.");
			this.configView.Location = new System.Drawing.Point(336, 8);
			this.configView.Name = "configView";
			this.configView.ReadOnly = true;
			this.helpProvider1.SetShowHelp(this.configView, true);
			this.configView.Size = new System.Drawing.Size(264, 304);
			this.configView.TabIndex = 2;
			this.configView.Text = "";
			this.configView.WordWrap = false;
			this.configView.TextChanged += new System.EventHandler(this.configView_TextChanged);
			// 
			// runXlog
			// 
			this.helpProvider1.SetHelpString(this.runXlog, "Runs XLog Batch, the log file processor, using the current configuration.");
			this.runXlog.Location = new System.Drawing.Point(264, 288);
			this.runXlog.Name = "runXlog";
			this.helpProvider1.SetShowHelp(this.runXlog, true);
			this.runXlog.Size = new System.Drawing.Size(64, 23);
			this.runXlog.TabIndex = 20;
			this.runXlog.Text = "Run Xlog";
			this.runXlog.Click += new System.EventHandler(this.runXlog_Click);
			// 
			// filespecname
			// 
			this.helpProvider1.SetHelpString(this.filespecname, "The file specification using wildcards \'*\' and \'?\'. ");
			this.filespecname.Location = new System.Drawing.Point(80, 72);
			this.filespecname.Name = "filespecname";
			this.helpProvider1.SetShowHelp(this.filespecname, true);
			this.filespecname.Size = new System.Drawing.Size(168, 20);
			this.filespecname.TabIndex = 22;
			this.filespecname.Text = "";
			this.filespecname.TextChanged += new System.EventHandler(this.filespecname_TextChanged);
			// 
			// filepath
			// 
			this.helpProvider1.SetHelpString(this.filepath, "The path to the directory where the log files can be found. ");
			this.filepath.Location = new System.Drawing.Point(80, 48);
			this.filepath.Name = "filepath";
			this.helpProvider1.SetShowHelp(this.filepath, true);
			this.filepath.Size = new System.Drawing.Size(168, 20);
			this.filepath.TabIndex = 21;
			this.filepath.Text = "";
			this.filepath.TextChanged += new System.EventHandler(this.filepath_TextChanged);
			// 
			// wildcardfiles
			// 
			this.helpProvider1.SetHelpString(this.wildcardfiles, "Web servers can be configured to produce new files every day or when they exceed" +
				" a certain size. Select this to define a wildcard format to access these files. ");
			this.wildcardfiles.Location = new System.Drawing.Point(8, 48);
			this.wildcardfiles.Name = "wildcardfiles";
			this.helpProvider1.SetShowHelp(this.wildcardfiles, true);
			this.wildcardfiles.Size = new System.Drawing.Size(72, 24);
			this.wildcardfiles.TabIndex = 20;
			this.wildcardfiles.Text = "Wildcard";
			// 
			// fixedfiles
			// 
			this.helpProvider1.SetHelpString(this.fixedfiles, "Select a fixed set of log files to process.");
			this.fixedfiles.Location = new System.Drawing.Point(8, 16);
			this.fixedfiles.Name = "fixedfiles";
			this.helpProvider1.SetShowHelp(this.fixedfiles, true);
			this.fixedfiles.Size = new System.Drawing.Size(56, 24);
			this.fixedfiles.TabIndex = 19;
			this.fixedfiles.Text = "Fixed";
			this.fixedfiles.CheckedChanged += new System.EventHandler(this.fixedfiles_CheckedChanged);
			// 
			// logFileSelect
			// 
			this.helpProvider1.SetHelpString(this.logFileSelect, "opens a dialog by which you can select fixed files, or choose the location for wi" +
				"ldcard files. Select at least one file.");
			this.logFileSelect.Location = new System.Drawing.Point(80, 16);
			this.logFileSelect.Name = "logFileSelect";
			this.helpProvider1.SetShowHelp(this.logFileSelect, true);
			this.logFileSelect.Size = new System.Drawing.Size(88, 23);
			this.logFileSelect.TabIndex = 18;
			this.logFileSelect.Text = "Browse...";
			this.logFileSelect.Click += new System.EventHandler(this.logFileSelect_Click);
			// 
			// browseReportDest
			// 
			this.helpProvider1.SetHelpString(this.browseReportDest, "Allows you to browse for the path and filename of the report  web page. This hold" +
				"s the processing data, a record of the files produced, any errors, and the times" +
				" at which events occured.");
			this.browseReportDest.Location = new System.Drawing.Point(248, 208);
			this.browseReportDest.Name = "browseReportDest";
			this.helpProvider1.SetShowHelp(this.browseReportDest, true);
			this.browseReportDest.Size = new System.Drawing.Size(56, 23);
			this.browseReportDest.TabIndex = 11;
			this.browseReportDest.Text = "browse";
			this.browseReportDest.Click += new System.EventHandler(this.browseReportDest_Click);
			// 
			// reportDest
			// 
			this.helpProvider1.SetHelpString(this.reportDest, "Allows you to set the path and filename of the report  web page. This holds the p" +
				"rocessing data, a record of the files produced, any errors, and the times at whi" +
				"ch events occured.");
			this.reportDest.Location = new System.Drawing.Point(80, 208);
			this.reportDest.Name = "reportDest";
			this.helpProvider1.SetShowHelp(this.reportDest, true);
			this.reportDest.Size = new System.Drawing.Size(160, 20);
			this.reportDest.TabIndex = 10;
			this.reportDest.Text = "report.htm";
			this.reportDest.TextChanged += new System.EventHandler(this.reportDest_TextChanged);
			// 
			// browseTrendXmlSource
			// 
			this.helpProvider1.SetHelpString(this.browseTrendXmlSource, "Allows you to browse for the path and filename of the webtrends intermediate fil" +
				"e. This holds the information used to create the trends diagram formatted in XML" +
				".");
			this.browseTrendXmlSource.Location = new System.Drawing.Point(248, 144);
			this.browseTrendXmlSource.Name = "browseTrendXmlSource";
			this.helpProvider1.SetShowHelp(this.browseTrendXmlSource, true);
			this.browseTrendXmlSource.Size = new System.Drawing.Size(56, 23);
			this.browseTrendXmlSource.TabIndex = 8;
			this.browseTrendXmlSource.Text = "browse";
			this.browseTrendXmlSource.Click += new System.EventHandler(this.browseTrendXmlSource_Click);
			// 
			// webTrendsSource
			// 
			this.helpProvider1.SetHelpString(this.webTrendsSource, "Allows you to set the path and filename of the webtrends intermediate file. This" +
				" holds the information used to create the trends diagram formatted in XML. ");
			this.webTrendsSource.Location = new System.Drawing.Point(80, 144);
			this.webTrendsSource.Name = "webTrendsSource";
			this.helpProvider1.SetShowHelp(this.webTrendsSource, true);
			this.webTrendsSource.Size = new System.Drawing.Size(160, 20);
			this.webTrendsSource.TabIndex = 7;
			this.webTrendsSource.Text = "webtrends.xml";
			this.webTrendsSource.TextChanged += new System.EventHandler(this.webTrendsSource_TextChanged);
			// 
			// browseWebXmlSource
			// 
			this.helpProvider1.SetHelpString(this.browseWebXmlSource, "Allows you to browse for the path and filename of the weblog intermediate file. " +
				"This holds the webmap information consisting of referring and internal pages, li" +
				"nks between them and their usages. ");
			this.browseWebXmlSource.Location = new System.Drawing.Point(248, 73);
			this.browseWebXmlSource.Name = "browseWebXmlSource";
			this.helpProvider1.SetShowHelp(this.browseWebXmlSource, true);
			this.browseWebXmlSource.Size = new System.Drawing.Size(56, 23);
			this.browseWebXmlSource.TabIndex = 5;
			this.browseWebXmlSource.Text = "browse";
			this.browseWebXmlSource.Click += new System.EventHandler(this.browseWebXmlSource_Click);
			// 
			// webXmlSource
			// 
			this.helpProvider1.SetHelpString(this.webXmlSource, "Allows you to set the path and filename of the weblog intermediate file. This ho" +
				"lds the webmap information consisting of referring and internal pages, links bet" +
				"ween them and their usages. ");
			this.webXmlSource.Location = new System.Drawing.Point(80, 76);
			this.webXmlSource.Name = "webXmlSource";
			this.helpProvider1.SetShowHelp(this.webXmlSource, true);
			this.webXmlSource.Size = new System.Drawing.Size(160, 20);
			this.webXmlSource.TabIndex = 4;
			this.webXmlSource.Text = "webmap.xml";
			this.webXmlSource.TextChanged += new System.EventHandler(this.webXmlSource_TextChanged);
			// 
			// browseLogXmlSource
			// 
			this.helpProvider1.SetHelpString(this.browseLogXmlSource, "Allows you to browse for the weblog intermediate file. This holds the weblog inf" +
				"ormation formatted into sessions. ");
			this.browseLogXmlSource.Location = new System.Drawing.Point(248, 17);
			this.browseLogXmlSource.Name = "browseLogXmlSource";
			this.helpProvider1.SetShowHelp(this.browseLogXmlSource, true);
			this.browseLogXmlSource.Size = new System.Drawing.Size(56, 23);
			this.browseLogXmlSource.TabIndex = 2;
			this.browseLogXmlSource.Text = "browse";
			this.browseLogXmlSource.Click += new System.EventHandler(this.browseLogXmlSource_Click);
			// 
			// logXmlSource
			// 
			this.helpProvider1.SetHelpString(this.logXmlSource, "Allows you to set the path and filename of the weblog intermediate file. This ho" +
				"lds the weblog information formatted into sessions. ");
			this.logXmlSource.Location = new System.Drawing.Point(80, 20);
			this.logXmlSource.Name = "logXmlSource";
			this.helpProvider1.SetShowHelp(this.logXmlSource, true);
			this.logXmlSource.Size = new System.Drawing.Size(160, 20);
			this.logXmlSource.TabIndex = 1;
			this.logXmlSource.Text = "weblog.xml";
			this.logXmlSource.TextChanged += new System.EventHandler(this.logXmlSource_TextChanged);
			// 
			// browsePopstatsDest
			// 
			this.helpProvider1.SetHelpString(this.browsePopstatsDest, "Allows you to browse for the path and filename of the popularity statistics web " +
				"page.");
			this.browsePopstatsDest.Location = new System.Drawing.Point(248, 136);
			this.browsePopstatsDest.Name = "browsePopstatsDest";
			this.helpProvider1.SetShowHelp(this.browsePopstatsDest, true);
			this.browsePopstatsDest.Size = new System.Drawing.Size(56, 23);
			this.browsePopstatsDest.TabIndex = 33;
			this.browsePopstatsDest.Text = "browse";
			this.browsePopstatsDest.Click += new System.EventHandler(this.browsePopstatsDest_Click);
			// 
			// popBox
			// 
			this.helpProvider1.SetHelpString(this.popBox, "Selecting this checkbox specifies that a web page should be generated containing" +
				" the usages of each page and referring site, and the same data for sessions inclu" +
				"ding each target.");
			this.popBox.Location = new System.Drawing.Point(8, 136);
			this.popBox.Name = "popBox";
			this.helpProvider1.SetShowHelp(this.popBox, true);
			this.popBox.Size = new System.Drawing.Size(88, 24);
			this.popBox.TabIndex = 31;
			this.popBox.Text = "Popularities";
			this.popBox.CheckedChanged += new System.EventHandler(this.popBox_CheckedChanged);
			// 
			// popstatsdest
			// 
			this.helpProvider1.SetHelpString(this.popstatsdest, "Allows you to set the path and filename of the popularity statistics web page.");
			this.popstatsdest.Location = new System.Drawing.Point(96, 136);
			this.popstatsdest.Name = "popstatsdest";
			this.helpProvider1.SetShowHelp(this.popstatsdest, true);
			this.popstatsdest.Size = new System.Drawing.Size(152, 20);
			this.popstatsdest.TabIndex = 32;
			this.popstatsdest.Text = "popstats.htm";
			this.popstatsdest.TextChanged += new System.EventHandler(this.popstatsdest_TextChanged);
			// 
			// browseTargetDest
			// 
			this.helpProvider1.SetHelpString(this.browseTargetDest, "Allows you to browse for the path and filename of the target usage web pages. Num" +
				"bers are appended to the stem of the filename, i.e. target0.htm, target1.htm etc" +
				".");
			this.browseTargetDest.Location = new System.Drawing.Point(248, 104);
			this.browseTargetDest.Name = "browseTargetDest";
			this.helpProvider1.SetShowHelp(this.browseTargetDest, true);
			this.browseTargetDest.Size = new System.Drawing.Size(56, 23);
			this.browseTargetDest.TabIndex = 29;
			this.browseTargetDest.Text = "browse";
			this.browseTargetDest.Click += new System.EventHandler(this.browseTargetDest_Click);
			// 
			// browseUsageDest
			// 
			this.helpProvider1.SetHelpString(this.browseUsageDest, "Allows you to browse for the path and filename of the overall usage web page.");
			this.browseUsageDest.Location = new System.Drawing.Point(248, 72);
			this.browseUsageDest.Name = "browseUsageDest";
			this.helpProvider1.SetShowHelp(this.browseUsageDest, true);
			this.browseUsageDest.Size = new System.Drawing.Size(56, 23);
			this.browseUsageDest.TabIndex = 28;
			this.browseUsageDest.Text = "browse";
			this.browseUsageDest.Click += new System.EventHandler(this.browseUsageDest_Click);
			// 
			// browseTrendsDest
			// 
			this.helpProvider1.SetHelpString(this.browseTrendsDest, "Allows you to browse for the path and filename of the trends web page.");
			this.browseTrendsDest.Location = new System.Drawing.Point(248, 40);
			this.browseTrendsDest.Name = "browseTrendsDest";
			this.helpProvider1.SetShowHelp(this.browseTrendsDest, true);
			this.browseTrendsDest.Size = new System.Drawing.Size(56, 23);
			this.browseTrendsDest.TabIndex = 27;
			this.browseTrendsDest.Text = "browse";
			this.browseTrendsDest.Click += new System.EventHandler(this.browseTrendsDest_Click);
			// 
			// usageBox
			// 
			this.helpProvider1.SetHelpString(this.usageBox, "Selecting this checkbox specifies that the overall usage web page should be gene" +
				"rated.");
			this.usageBox.Location = new System.Drawing.Point(8, 72);
			this.usageBox.Name = "usageBox";
			this.helpProvider1.SetShowHelp(this.usageBox, true);
			this.usageBox.Size = new System.Drawing.Size(56, 24);
			this.usageBox.TabIndex = 18;
			this.usageBox.Text = "Usage";
			this.usageBox.CheckedChanged += new System.EventHandler(this.usageBox_CheckedChanged);
			// 
			// basicBox
			// 
			this.helpProvider1.SetHelpString(this.basicBox, @"Selecting this checkbox specifies that the background file processing should be performed and the weblog and webmap intermediate files created. Usualy this should be selected unless you are experimenting with different analyses.");
			this.basicBox.Location = new System.Drawing.Point(8, 8);
			this.basicBox.Name = "basicBox";
			this.helpProvider1.SetShowHelp(this.basicBox, true);
			this.basicBox.TabIndex = 21;
			this.basicBox.Text = "Basic analysis";
			this.basicBox.CheckedChanged += new System.EventHandler(this.basicBox_CheckedChanged);
			// 
			// targetBox
			// 
			this.helpProvider1.SetHelpString(this.targetBox, "Selecting this checkbox specifies that a target usage web page should be generate" +
				"d for each target in the target list. These show usage patterns in sessions that" +
				" included an access the the given target page. ");
			this.targetBox.Location = new System.Drawing.Point(8, 96);
			this.targetBox.Name = "targetBox";
			this.helpProvider1.SetShowHelp(this.targetBox, true);
			this.targetBox.Size = new System.Drawing.Size(72, 32);
			this.targetBox.TabIndex = 19;
			this.targetBox.Text = "Target usage";
			this.targetBox.CheckedChanged += new System.EventHandler(this.targetBox_CheckedChanged);
			// 
			// usageDest
			// 
			this.helpProvider1.SetHelpString(this.usageDest, "Allows you to set the path and filename of the overall usage web page.");
			this.usageDest.Location = new System.Drawing.Point(96, 72);
			this.usageDest.Name = "usageDest";
			this.helpProvider1.SetShowHelp(this.usageDest, true);
			this.usageDest.Size = new System.Drawing.Size(152, 20);
			this.usageDest.TabIndex = 23;
			this.usageDest.Text = "usage.htm";
			this.usageDest.TextChanged += new System.EventHandler(this.usageDest_TextChanged);
			// 
			// targetDest
			// 
			this.helpProvider1.SetHelpString(this.targetDest, "Allows you to set the path and filename of the target usage web pages. Numbers ar" +
				"e appended to the stem of the filename, i.e. target0.htm, target1.htm etc.");
			this.targetDest.Location = new System.Drawing.Point(96, 104);
			this.targetDest.Name = "targetDest";
			this.helpProvider1.SetShowHelp(this.targetDest, true);
			this.targetDest.Size = new System.Drawing.Size(152, 20);
			this.targetDest.TabIndex = 24;
			this.targetDest.Text = "target.htm";
			this.targetDest.TextChanged += new System.EventHandler(this.targetDest_TextChanged);
			// 
			// trendBox
			// 
			this.helpProvider1.SetHelpString(this.trendBox, "Selecting this checkbox specifies that the trends data and webpage should be gen" +
				"erated.");
			this.trendBox.Location = new System.Drawing.Point(8, 40);
			this.trendBox.Name = "trendBox";
			this.helpProvider1.SetShowHelp(this.trendBox, true);
			this.trendBox.Size = new System.Drawing.Size(64, 24);
			this.trendBox.TabIndex = 17;
			this.trendBox.Text = "Trends";
			this.trendBox.CheckedChanged += new System.EventHandler(this.trendBox_CheckedChanged);
			// 
			// trendsDest
			// 
			this.helpProvider1.SetHelpString(this.trendsDest, "Allows you to set the path and filename of the trends web page.");
			this.trendsDest.Location = new System.Drawing.Point(96, 40);
			this.trendsDest.Name = "trendsDest";
			this.helpProvider1.SetShowHelp(this.trendsDest, true);
			this.trendsDest.Size = new System.Drawing.Size(152, 20);
			this.trendsDest.TabIndex = 22;
			this.trendsDest.Text = "trends.htm";
			this.trendsDest.TextChanged += new System.EventHandler(this.trendsDest_TextChanged);
			// 
			// targetRemove
			// 
			this.helpProvider1.SetHelpString(this.targetRemove, "Removes the selected target from the target list.");
			this.targetRemove.Location = new System.Drawing.Point(176, 72);
			this.targetRemove.Name = "targetRemove";
			this.helpProvider1.SetShowHelp(this.targetRemove, true);
			this.targetRemove.Size = new System.Drawing.Size(88, 23);
			this.targetRemove.TabIndex = 33;
			this.targetRemove.Text = "Remove";
			this.targetRemove.Click += new System.EventHandler(this.targetRemove_Click);
			// 
			// targetAdd
			// 
			this.helpProvider1.SetHelpString(this.targetAdd, "Adds the selected target to the target list.");
			this.targetAdd.Location = new System.Drawing.Point(88, 72);
			this.targetAdd.Name = "targetAdd";
			this.helpProvider1.SetShowHelp(this.targetAdd, true);
			this.targetAdd.Size = new System.Drawing.Size(88, 23);
			this.targetAdd.TabIndex = 32;
			this.targetAdd.Text = "Add";
			this.targetAdd.Click += new System.EventHandler(this.targetAdd_Click);
			// 
			// targetCombo
			// 
			this.helpProvider1.SetHelpString(this.targetCombo, "Processing targets are the key files that represent a goal achieved, like a down" +
				"load or purchase, or ar files you have selected that are of special interest. Us" +
				"e the name relative to the website root. ");
			this.targetCombo.ItemHeight = 13;
			this.targetCombo.Location = new System.Drawing.Point(16, 32);
			this.targetCombo.Name = "targetCombo";
			this.helpProvider1.SetShowHelp(this.targetCombo, true);
			this.targetCombo.Size = new System.Drawing.Size(280, 21);
			this.targetCombo.TabIndex = 31;
			// 
			// configTabs
			// 
			this.configTabs.Controls.Add(this.tabPage1);
			this.configTabs.Controls.Add(this.tabPage2);
			this.configTabs.Controls.Add(this.tabPage3);
			this.configTabs.Controls.Add(this.tabPage5);
			this.configTabs.Controls.Add(this.dateTab);
			this.configTabs.Controls.Add(this.tabPage4);
			this.helpProvider1.SetHelpString(this.configTabs, "Alternate website URLs pointing to the same website. Should start with \'HTTP://\'.");
			this.configTabs.ItemSize = new System.Drawing.Size(46, 18);
			this.configTabs.Location = new System.Drawing.Point(8, 8);
			this.configTabs.Name = "configTabs";
			this.configTabs.SelectedIndex = 0;
			this.helpProvider1.SetShowHelp(this.configTabs, true);
			this.configTabs.Size = new System.Drawing.Size(320, 272);
			this.configTabs.TabIndex = 19;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(312, 246);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Source";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.selectApache);
			this.groupBox2.Controls.Add(this.selectIIS);
			this.groupBox2.Location = new System.Drawing.Point(8, 120);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 120);
			this.groupBox2.TabIndex = 40;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Log file format";
			// 
			// selectApache
			// 
			this.selectApache.Location = new System.Drawing.Point(8, 64);
			this.selectApache.Name = "selectApache";
			this.selectApache.Size = new System.Drawing.Size(280, 24);
			this.selectApache.TabIndex = 41;
			this.selectApache.Text = "NCSA Extended/Combined Log Format (Apache)";
			this.selectApache.CheckedChanged += new System.EventHandler(this.selectApache_CheckedChanged);
			// 
			// selectIIS
			// 
			this.helpProvider1.SetHelpString(this.selectIIS, "Use this for Microsoft web servers.");
			this.selectIIS.Location = new System.Drawing.Point(8, 32);
			this.selectIIS.Name = "selectIIS";
			this.helpProvider1.SetShowHelp(this.selectIIS, true);
			this.selectIIS.Size = new System.Drawing.Size(248, 24);
			this.selectIIS.TabIndex = 40;
			this.selectIIS.Text = "W3C Extended Log File Format (IIS)";
			this.selectIIS.CheckedChanged += new System.EventHandler(this.selectIIS_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.filespecname);
			this.groupBox1.Controls.Add(this.filepath);
			this.groupBox1.Controls.Add(this.wildcardfiles);
			this.groupBox1.Controls.Add(this.fixedfiles);
			this.groupBox1.Controls.Add(this.logFileSelect);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 104);
			this.groupBox1.TabIndex = 32;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select log files";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(256, 72);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 23);
			this.label14.TabIndex = 24;
			this.label14.Text = "Files";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(256, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(32, 23);
			this.label13.TabIndex = 23;
			this.label13.Text = "Path";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.browseSearchDest);
			this.tabPage2.Controls.Add(this.searchDest);
			this.tabPage2.Controls.Add(this.searchBox);
			this.tabPage2.Controls.Add(this.browseCountriesDest);
			this.tabPage2.Controls.Add(this.countriesdest);
			this.tabPage2.Controls.Add(this.countryBox);
			this.tabPage2.Controls.Add(this.browsePopstatsDest);
			this.tabPage2.Controls.Add(this.popBox);
			this.tabPage2.Controls.Add(this.popstatsdest);
			this.tabPage2.Controls.Add(this.browseTargetDest);
			this.tabPage2.Controls.Add(this.browseUsageDest);
			this.tabPage2.Controls.Add(this.browseTrendsDest);
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Controls.Add(this.usageBox);
			this.tabPage2.Controls.Add(this.basicBox);
			this.tabPage2.Controls.Add(this.targetBox);
			this.tabPage2.Controls.Add(this.usageDest);
			this.tabPage2.Controls.Add(this.targetDest);
			this.tabPage2.Controls.Add(this.trendBox);
			this.tabPage2.Controls.Add(this.trendsDest);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(312, 246);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Processing";
			// 
			// browseSearchDest
			// 
			this.helpProvider1.SetHelpString(this.browseSearchDest, "Allows you to browse for the path and filename of the search terms statistics we" +
				"b page.");
			this.browseSearchDest.Location = new System.Drawing.Point(248, 200);
			this.browseSearchDest.Name = "browseSearchDest";
			this.helpProvider1.SetShowHelp(this.browseSearchDest, true);
			this.browseSearchDest.Size = new System.Drawing.Size(56, 23);
			this.browseSearchDest.TabIndex = 39;
			this.browseSearchDest.Text = "browse";
			this.browseSearchDest.Click += new System.EventHandler(this.browseSearchDest_Click);
			// 
			// searchDest
			// 
			this.helpProvider1.SetHelpString(this.searchDest, "Allows you to set the path and filename of the search terms statistics web page.");
			this.searchDest.Location = new System.Drawing.Point(96, 200);
			this.searchDest.Name = "searchDest";
			this.helpProvider1.SetShowHelp(this.searchDest, true);
			this.searchDest.Size = new System.Drawing.Size(152, 20);
			this.searchDest.TabIndex = 38;
			this.searchDest.Text = "search.htm";
			this.searchDest.TextChanged += new System.EventHandler(this.searchDest_TextChanged);
			// 
			// searchBox
			// 
			this.helpProvider1.SetHelpString(this.searchBox, "Selecting this checkbox specifies that a web page should be  created containg an" +
				" analysis of the search terms used in accessing the web site.");
			this.searchBox.Location = new System.Drawing.Point(8, 200);
			this.searchBox.Name = "searchBox";
			this.helpProvider1.SetShowHelp(this.searchBox, true);
			this.searchBox.Size = new System.Drawing.Size(80, 32);
			this.searchBox.TabIndex = 37;
			this.searchBox.Text = "Search terms";
			this.searchBox.CheckedChanged += new System.EventHandler(this.searchBox_CheckedChanged);
			// 
			// browseCountriesDest
			// 
			this.helpProvider1.SetHelpString(this.browseCountriesDest, "Allows you to browse for the path and filename of the country statistics web pag" +
				"e.");
			this.browseCountriesDest.Location = new System.Drawing.Point(248, 168);
			this.browseCountriesDest.Name = "browseCountriesDest";
			this.helpProvider1.SetShowHelp(this.browseCountriesDest, true);
			this.browseCountriesDest.Size = new System.Drawing.Size(56, 23);
			this.browseCountriesDest.TabIndex = 36;
			this.browseCountriesDest.Text = "browse";
			this.browseCountriesDest.Click += new System.EventHandler(this.browseCountriesDest_Click);
			// 
			// countriesdest
			// 
			this.helpProvider1.SetHelpString(this.countriesdest, "Allows you to set the path and filename of the countries statistics web page.");
			this.countriesdest.Location = new System.Drawing.Point(96, 168);
			this.countriesdest.Name = "countriesdest";
			this.helpProvider1.SetShowHelp(this.countriesdest, true);
			this.countriesdest.Size = new System.Drawing.Size(152, 20);
			this.countriesdest.TabIndex = 35;
			this.countriesdest.Text = "countries.htm";
			this.countriesdest.TextChanged += new System.EventHandler(this.countriesdest_TextChanged);
			// 
			// countryBox
			// 
			this.helpProvider1.SetHelpString(this.countryBox, "Selecting this checkbox specifies that a web page should be  created containg an" +
				" analysis of the countries sessions originated from.");
			this.countryBox.Location = new System.Drawing.Point(8, 168);
			this.countryBox.Name = "countryBox";
			this.helpProvider1.SetShowHelp(this.countryBox, true);
			this.countryBox.Size = new System.Drawing.Size(80, 24);
			this.countryBox.TabIndex = 34;
			this.countryBox.Text = "Countries";
			this.countryBox.CheckedChanged += new System.EventHandler(this.countryBox_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(128, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 26;
			this.label3.Text = "Destination files";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.browseReportDest);
			this.tabPage3.Controls.Add(this.reportDest);
			this.tabPage3.Controls.Add(this.label9);
			this.tabPage3.Controls.Add(this.browseTrendXmlSource);
			this.tabPage3.Controls.Add(this.webTrendsSource);
			this.tabPage3.Controls.Add(this.label8);
			this.tabPage3.Controls.Add(this.browseWebXmlSource);
			this.tabPage3.Controls.Add(this.webXmlSource);
			this.tabPage3.Controls.Add(this.label7);
			this.tabPage3.Controls.Add(this.browseLogXmlSource);
			this.tabPage3.Controls.Add(this.logXmlSource);
			this.tabPage3.Controls.Add(this.label6);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(312, 246);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Intermediate";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 200);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 32);
			this.label9.TabIndex = 9;
			this.label9.Text = "Report web page";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 136);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 32);
			this.label8.TabIndex = 6;
			this.label8.Text = "Trends XML file";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 3;
			this.label7.Text = "Web XML file";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "Log XML file";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.label11);
			this.tabPage5.Controls.Add(this.webURL);
			this.tabPage5.Controls.Add(this.removeAlias);
			this.tabPage5.Controls.Add(this.addAlias);
			this.tabPage5.Controls.Add(this.AliasCombo);
			this.tabPage5.Controls.Add(this.label5);
			this.tabPage5.Controls.Add(this.label4);
			this.tabPage5.Controls.Add(this.homepage);
			this.tabPage5.Controls.Add(this.targetRemove);
			this.tabPage5.Controls.Add(this.targetAdd);
			this.tabPage5.Controls.Add(this.targetCombo);
			this.tabPage5.Controls.Add(this.label10);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(312, 246);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Pages";
			// 
			// label11
			// 
			this.helpProvider1.SetHelpString(this.label11, "");
			this.label11.Location = new System.Drawing.Point(16, 112);
			this.label11.Name = "label11";
			this.helpProvider1.SetShowHelp(this.label11, true);
			this.label11.Size = new System.Drawing.Size(64, 16);
			this.label11.TabIndex = 40;
			this.label11.Text = "Web URL";
			// 
			// webURL
			// 
			this.helpProvider1.SetHelpString(this.webURL, "The primary URL of the website you want to analyse, starting with \'http://\'.");
			this.webURL.Location = new System.Drawing.Point(88, 112);
			this.webURL.Name = "webURL";
			this.helpProvider1.SetShowHelp(this.webURL, true);
			this.webURL.Size = new System.Drawing.Size(200, 20);
			this.webURL.TabIndex = 41;
			this.webURL.Text = "http://";
			this.webURL.TextChanged += new System.EventHandler(this.webURL_TextChanged);
			// 
			// removeAlias
			// 
			this.helpProvider1.SetHelpString(this.removeAlias, "Removes the selected alias from the alias list.");
			this.removeAlias.Location = new System.Drawing.Point(176, 168);
			this.removeAlias.Name = "removeAlias";
			this.helpProvider1.SetShowHelp(this.removeAlias, true);
			this.removeAlias.Size = new System.Drawing.Size(88, 23);
			this.removeAlias.TabIndex = 39;
			this.removeAlias.Text = "Remove";
			this.removeAlias.Click += new System.EventHandler(this.removeAlias_Click);
			// 
			// addAlias
			// 
			this.helpProvider1.SetHelpString(this.addAlias, "Adds the selected alias to the alias list.");
			this.addAlias.Location = new System.Drawing.Point(88, 168);
			this.addAlias.Name = "addAlias";
			this.helpProvider1.SetShowHelp(this.addAlias, true);
			this.addAlias.Size = new System.Drawing.Size(88, 23);
			this.addAlias.TabIndex = 38;
			this.addAlias.Text = "Add";
			this.addAlias.Click += new System.EventHandler(this.addAlias_Click);
			// 
			// AliasCombo
			// 
			this.AliasCombo.ItemHeight = 13;
			this.AliasCombo.Location = new System.Drawing.Point(88, 136);
			this.AliasCombo.Name = "AliasCombo";
			this.AliasCombo.Size = new System.Drawing.Size(176, 21);
			this.AliasCombo.TabIndex = 37;
			this.AliasCombo.Text = "http://";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 36;
			this.label5.Text = "Aliases";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 16);
			this.label4.TabIndex = 34;
			this.label4.Text = "Home page";
			// 
			// homepage
			// 
			this.helpProvider1.SetHelpString(this.homepage, "The primary home page or front door of your site, typically default.htm, default." +
				"asp etc.");
			this.homepage.Location = new System.Drawing.Point(88, 200);
			this.homepage.Name = "homepage";
			this.helpProvider1.SetShowHelp(this.homepage, true);
			this.homepage.Size = new System.Drawing.Size(200, 20);
			this.homepage.TabIndex = 35;
			this.homepage.Text = "default.htm";
			this.homepage.TextChanged += new System.EventHandler(this.homepage_TextChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(104, 16);
			this.label10.TabIndex = 30;
			this.label10.Text = "Processing targets";
			// 
			// dateTab
			// 
			this.dateTab.Controls.Add(this.label12);
			this.dateTab.Controls.Add(this.rollingDayCount);
			this.dateTab.Controls.Add(this.rollingDates);
			this.dateTab.Controls.Add(this.fixedDates);
			this.dateTab.Controls.Add(this.endDatePicker);
			this.dateTab.Controls.Add(this.label1);
			this.dateTab.Controls.Add(this.startDatePicker);
			this.dateTab.Controls.Add(this.label2);
			this.dateTab.Location = new System.Drawing.Point(4, 22);
			this.dateTab.Name = "dateTab";
			this.dateTab.Size = new System.Drawing.Size(312, 246);
			this.dateTab.TabIndex = 5;
			this.dateTab.Text = "Dates";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(168, 176);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(32, 16);
			this.label12.TabIndex = 30;
			this.label12.Text = "Days";
			// 
			// rollingDayCount
			// 
			this.helpProvider1.SetHelpString(this.rollingDayCount, "Select the number of days before the current date which you want to consider in" +
				" the analysis. The default is 90.");
			this.rollingDayCount.Location = new System.Drawing.Point(104, 176);
			this.rollingDayCount.Name = "rollingDayCount";
			this.helpProvider1.SetShowHelp(this.rollingDayCount, true);
			this.rollingDayCount.Size = new System.Drawing.Size(56, 20);
			this.rollingDayCount.TabIndex = 29;
			this.rollingDayCount.Value = new System.Decimal(new int[] {
																		  90,
																		  0,
																		  0,
																		  0});
			this.rollingDayCount.ValueChanged += new System.EventHandler(this.rollingDayCount_ValueChanged);
			// 
			// rollingDates
			// 
			this.helpProvider1.SetHelpString(this.rollingDates, "Select this if you want to analyse your web site for the last \'n\' days.");
			this.rollingDates.Location = new System.Drawing.Point(16, 144);
			this.rollingDates.Name = "rollingDates";
			this.helpProvider1.SetShowHelp(this.rollingDates, true);
			this.rollingDates.TabIndex = 28;
			this.rollingDates.Text = "Rolling dates";
			// 
			// fixedDates
			// 
			this.helpProvider1.SetHelpString(this.fixedDates, "Select this if you wish to analyse your web site between two fixed dates.");
			this.fixedDates.Location = new System.Drawing.Point(16, 16);
			this.fixedDates.Name = "fixedDates";
			this.helpProvider1.SetShowHelp(this.fixedDates, true);
			this.fixedDates.TabIndex = 27;
			this.fixedDates.Text = "Fixed dates";
			this.fixedDates.CheckedChanged += new System.EventHandler(this.fixedDates_CheckedChanged);
			// 
			// endDatePicker
			// 
			this.helpProvider1.SetHelpString(this.endDatePicker, "Select an end date for the fixed date analysis.");
			this.endDatePicker.Location = new System.Drawing.Point(104, 104);
			this.endDatePicker.Name = "endDatePicker";
			this.helpProvider1.SetShowHelp(this.endDatePicker, true);
			this.endDatePicker.TabIndex = 25;
			this.endDatePicker.Value = new System.DateTime(2002, 7, 19, 14, 10, 51, 302);
			this.endDatePicker.ValueChanged += new System.EventHandler(this.endDatePicker_ValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 24;
			this.label1.Text = "Start date";
			// 
			// startDatePicker
			// 
			this.helpProvider1.SetHelpString(this.startDatePicker, "Selec a start date for the fixed date analysis.");
			this.startDatePicker.Location = new System.Drawing.Point(104, 56);
			this.startDatePicker.Name = "startDatePicker";
			this.helpProvider1.SetShowHelp(this.startDatePicker, true);
			this.startDatePicker.TabIndex = 23;
			this.startDatePicker.Value = new System.DateTime(2002, 7, 19, 14, 10, 51, 427);
			this.startDatePicker.ValueChanged += new System.EventHandler(this.startDatePicker_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 26;
			this.label2.Text = "End date";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.groupBox3);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(312, 246);
			this.tabPage4.TabIndex = 6;
			this.tabPage4.Text = "Exclude";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.excludeRemove);
			this.groupBox3.Controls.Add(this.excludeAdd);
			this.groupBox3.Controls.Add(this.excludeIPCombo);
			this.groupBox3.Controls.Add(this.labelTo);
			this.groupBox3.Controls.Add(this.textToIp);
			this.groupBox3.Controls.Add(this.checkRangeIP);
			this.groupBox3.Controls.Add(this.label15);
			this.groupBox3.Controls.Add(this.textFromIP);
			this.groupBox3.Location = new System.Drawing.Point(8, 16);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(296, 216);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Exclude accesses from the following IP addresses:";
			// 
			// excludeRemove
			// 
			this.helpProvider1.SetHelpString(this.excludeRemove, "Removes the selected target from the target list.");
			this.excludeRemove.Location = new System.Drawing.Point(168, 144);
			this.excludeRemove.Name = "excludeRemove";
			this.helpProvider1.SetShowHelp(this.excludeRemove, true);
			this.excludeRemove.Size = new System.Drawing.Size(88, 23);
			this.excludeRemove.TabIndex = 36;
			this.excludeRemove.Text = "Remove";
			this.excludeRemove.Click += new System.EventHandler(this.excludeRemove_Click);
			// 
			// excludeAdd
			// 
			this.helpProvider1.SetHelpString(this.excludeAdd, "Adds the selected target to the target list.");
			this.excludeAdd.Location = new System.Drawing.Point(80, 144);
			this.excludeAdd.Name = "excludeAdd";
			this.helpProvider1.SetShowHelp(this.excludeAdd, true);
			this.excludeAdd.Size = new System.Drawing.Size(88, 23);
			this.excludeAdd.TabIndex = 35;
			this.excludeAdd.Text = "Add";
			this.excludeAdd.Click += new System.EventHandler(this.excludeAdd_Click);
			// 
			// excludeIPCombo
			// 
			this.helpProvider1.SetHelpString(this.excludeIPCombo, "Processing targets are the key files that represent a goal achieved, like a down" +
				"load or purchase, or ar files you have selected that are of special interest. Us" +
				"e the name relative to the website root. ");
			this.excludeIPCombo.ItemHeight = 13;
			this.excludeIPCombo.Location = new System.Drawing.Point(8, 104);
			this.excludeIPCombo.Name = "excludeIPCombo";
			this.helpProvider1.SetShowHelp(this.excludeIPCombo, true);
			this.excludeIPCombo.Size = new System.Drawing.Size(280, 21);
			this.excludeIPCombo.TabIndex = 34;
			// 
			// labelTo
			// 
			this.labelTo.Enabled = false;
			this.labelTo.Location = new System.Drawing.Point(8, 64);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(40, 16);
			this.labelTo.TabIndex = 4;
			this.labelTo.Text = "To";
			// 
			// textToIp
			// 
			this.textToIp.Enabled = false;
			this.textToIp.Location = new System.Drawing.Point(48, 64);
			this.textToIp.Name = "textToIp";
			this.textToIp.Size = new System.Drawing.Size(112, 20);
			this.textToIp.TabIndex = 3;
			this.textToIp.Text = "00.00.00.00";
			// 
			// checkRangeIP
			// 
			this.checkRangeIP.Location = new System.Drawing.Point(176, 32);
			this.checkRangeIP.Name = "checkRangeIP";
			this.checkRangeIP.Size = new System.Drawing.Size(64, 24);
			this.checkRangeIP.TabIndex = 2;
			this.checkRangeIP.Text = "Range";
			this.checkRangeIP.CheckedChanged += new System.EventHandler(this.checkRangeIP_CheckedChanged);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(40, 16);
			this.label15.TabIndex = 1;
			this.label15.Text = "From";
			// 
			// textFromIP
			// 
			this.textFromIP.Location = new System.Drawing.Point(48, 32);
			this.textFromIP.Name = "textFromIP";
			this.textFromIP.Size = new System.Drawing.Size(112, 20);
			this.textFromIP.TabIndex = 0;
			this.textFromIP.Text = "00.00.00.00";
			// 
			// newConfig
			// 
			this.helpProvider1.SetHelpString(this.newConfig, "Clears all configuration information and returns XLog Control to its defaults.");
			this.newConfig.Location = new System.Drawing.Point(8, 288);
			this.newConfig.Name = "newConfig";
			this.helpProvider1.SetShowHelp(this.newConfig, true);
			this.newConfig.Size = new System.Drawing.Size(80, 23);
			this.newConfig.TabIndex = 21;
			this.newConfig.Text = "New config.";
			this.newConfig.Click += new System.EventHandler(this.newConfig_Click);
			// 
			// saveConfig
			// 
			this.saveConfig.Location = new System.Drawing.Point(184, 288);
			this.saveConfig.Name = "saveConfig";
			this.saveConfig.TabIndex = 18;
			this.saveConfig.Tag = "If you have loaded or saved a configuration previously, the configuration is store" +
				"d to the same place, otherwise a file selection dialog box is opened. ";
			this.saveConfig.Text = "Save config.";
			this.saveConfig.Click += new System.EventHandler(this.saveConfig_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "doc1";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(608, 317);
			this.Controls.Add(this.newConfig);
			this.Controls.Add(this.runXlog);
			this.Controls.Add(this.configTabs);
			this.Controls.Add(this.saveConfig);
			this.Controls.Add(this.configView);
			this.Controls.Add(this.openConfig);
			this.HelpButton = true;
			this.helpProvider1.SetHelpString(this, "Opens a file selection dialog to choose a new configuration file to open.");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.helpProvider1.SetShowHelp(this, true);
			this.Text = "Xlog configuration © Talvinor LLC, 2005";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.configTabs.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.dateTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rollingDayCount)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the form closes. STAThread gives the single-threaded
			// apartment that the common file dialogs need.
			Application.Run(new Form1());
		}

		/// <summary>
		/// This opens an existing configuration file into the configuration editor. 
		/// The editor deals with XML files in the format produced by the configurator.
		/// </summary>
		private void openConfig_Click(object sender, System.EventArgs e)
		{
			// openFileDialog1 is shared by several buttons, so each caller sets the properties it
			// relies on.
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "xml";
			openFileDialog1.Title = "Select an existing configuration file";
			openFileDialog1.Multiselect = false;
			// The configuration file must already exist, unlike the output-file browses, which
			// clear this flag.
			openFileDialog1.CheckFileExists = true;
			openFileDialog1.Filter = "Configuration files (*.xml)|*.xml";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Load the specified configuration file
				InitialiseConfig();
				// With a null resolver, Load does not fetch external DTDs or entities that the
				// file refers to.
				configuration.XmlResolver = null;
				// Load replaces the document InitialiseConfig just built, while the controls still
				// show that method's defaults. The steps below copy the file's values into the
				// controls, and the controls' handlers write each value back into the loaded
				// document, so every element those handlers touch must already be in the file.
				configuration.Load(openFileDialog1.FileName);
				// From here on, a Save writes back to this same file without asking.
				sExistingFileName = openFileDialog1.FileName;
				XmlNode aNode;

				// webPrimaryName is read without a check on the element itself, so the file must
				// contain it. Only its text may be missing.
				aNode = configuration.DocumentElement.SelectSingleNode("webPrimaryName");
				XmlText webNameText = (XmlText)aNode.SelectSingleNode("text()");
				if (webNameText != null)
					webURL.Text = webNameText.Value;

				// A logfilespec means wildcard mode. Without one, the file holds either fixed
				// logFile entries or no log files at all.
				aNode = configuration.DocumentElement.SelectSingleNode("logFiles/logfilespec");
				if (aNode != null) // Do we have a wildcard spec?
				{
					// Unchecking fixedfiles runs fixedfiles_CheckedChanged, which empties the
					// logFiles just loaded. The two Text assignments below rebuild the logfilespec
					// through the boxes' TextChanged handlers, path first, whenever the loaded
					// text differs from the box.
					fixedfiles.Checked = false;
					wildcardfiles.Checked = true;
					filepath.Text = aNode.SelectSingleNode("logspecpath/text()").Value;
					filespecname.Text = aNode.SelectSingleNode("logspecname/text()").Value;
					filepath.Enabled = true;
					filespecname.Enabled = true;
				}
				else
				{
					// fixedfiles is already checked after InitialiseConfig, so no CheckedChanged
					// runs here and the file's logFile entries stay in the document.
					fixedfiles.Checked = true;
					wildcardfiles.Checked = false;
					filepath.Enabled = false;
					filespecname.Enabled = false;
				}


				// The "//" path matches a startDate anywhere in the document, not only under
				// daterange. The endDate and rollingdays lookups work the same way.
				XmlNode startDate = configuration.DocumentElement.SelectSingleNode("//startDate");
				// endDate is found before fixedDates below rebuilds daterange.
				XmlNode endDate = configuration.DocumentElement.SelectSingleNode("//endDate");
				if (startDate != null)
				{
					XmlText textNode = (XmlText)startDate.SelectSingleNode("text()");
					startDatePicker.Enabled = true;
					endDatePicker.Enabled = true;
					rollingDayCount.Enabled = false;
					// InitialiseConfig left fixedDates unchecked, so checking it runs
					// fixedDates_CheckedChanged. That handler clears daterange and writes
					// startDate and endDate from the pickers' current values. The Text assignments
					// that follow then replace those values through the pickers' ValueChanged
					// handlers.
					fixedDates.Checked = true;
					rollingDates.Checked = false;
					// The picker parses this text as a date in the current culture, so a string
					// written under another culture may not parse.
					startDatePicker.Text = textNode.Value;
				}
				// With a startDate present, this assignment reaches the endDate element that
				// fixedDates_CheckedChanged has just rebuilt.
				if (endDate != null)
				{
					XmlText textNode = (XmlText)endDate.SelectSingleNode("text()");
					endDatePicker.Text = textNode.Value;
				}

				XmlNode rolling = configuration.DocumentElement.SelectSingleNode("//rollingdays");
				// When a start date was also found, the file ends up in rolling mode. This block
				// runs last, and unchecking fixedDates rebuilds daterange so that it holds only
				// rollingdays.
				if (rolling != null)
				{
					startDatePicker.Enabled = false;
					endDatePicker.Enabled = false;
					rollingDayCount.Enabled = true;
					fixedDates.Checked = false;
					rollingDates.Checked = true;
					XmlText textNode = (XmlText)rolling.SelectSingleNode("text()");
					// The control keeps its default Minimum and Maximum, so the stored count must
					// lie within them, or setting Value throws. For example, "30" becomes 30, and
					// ValueChanged writes "30" back if it differs from the current value.
					rollingDayCount.Value = Decimal.Parse(textNode.Value);
				}

				// Like webPrimaryName, the webHomePage, logTree, webTree, trendsTree and report
				// elements are read without element checks, so the file must contain them. Each
				// may lack text, and then its box keeps the default text.
				XmlNode aHome = configuration.DocumentElement.SelectSingleNode("webHomePage");
				XmlText homeTextNode = (XmlText)aHome.SelectSingleNode("text()");
				if (homeTextNode != null)
					homepage.Text = homeTextNode.Value;

				XmlNode logTree = configuration.DocumentElement.SelectSingleNode("logTree");
				XmlText logTreeText = (XmlText)logTree.SelectSingleNode("text()");
				if (logTreeText != null)
					logXmlSource.Text = logTreeText.Value;

				XmlNode webTree = configuration.DocumentElement.SelectSingleNode("webTree");
				XmlText webTreeText = (XmlText)webTree.SelectSingleNode("text()");
				if (webTreeText != null)
					webXmlSource.Text = webTreeText.Value;

				XmlNode trendTree = configuration.DocumentElement.SelectSingleNode("trendsTree");
				XmlText trendTreeText = (XmlText)trendTree.SelectSingleNode("text()");
				if (trendTreeText != null)
					webTrendsSource.Text = trendTreeText.Value;

				XmlNode reportElement = configuration.DocumentElement.SelectSingleNode("report");
				XmlText reportText = (XmlText)reportElement.SelectSingleNode("text()");
				if (reportText != null)
					reportDest.Text = reportText.Value;

				// InitialisConfig emptied both combos, so afterwards they hold the file's
				// non-empty aliases and targets in document order.
				XmlNodeList aliases = configuration.DocumentElement.SelectNodes("aliases/webAlias");
				foreach(XmlNode alias in aliases)
				{
					XmlText textNode = (XmlText)alias.SelectSingleNode("text()");
					if(textNode != null)
						AliasCombo.Items.Add(textNode.Value);
				}

				XmlNodeList targets = configuration.DocumentElement.SelectNodes("targets/target");
				foreach(XmlNode target in targets)
				{
					XmlText textNode = (XmlText)target.SelectSingleNode("text()");
					if(textNode != null)
						targetCombo.Items.Add(textNode.Value);
				}

				// createWebTrees is a flag: its presence alone turns basic analysis on. The box is
				// checked after InitialiseConfig, so a file without the flag unchecks the box, and
				// the handler's removal then finds nothing to remove.
				XmlNode webTrees = configuration.DocumentElement.SelectSingleNode("functions/createWebTrees");
				if (webTrees != null)
					basicBox.Checked = true;
				else 
					basicBox.Checked = false;

				XmlNode targetTrees= configuration.DocumentElement.SelectSingleNode("functions/createPathsToTargetDiagram");
				if (targetTrees != null)
				{
					// The loaded name goes into the box before the box is checked, since checking
					// runs targetBox_CheckedChanged, which overwrites the element with targetDest's
					// current text. An element loaded empty ends up holding the box's current text.
					// The same holds for the other report boxes below.
					XmlText textNode = (XmlText)targetTrees.SelectSingleNode("text()");
					if(textNode != null)
						targetDest.Text = textNode.Value;
					targetBox.Checked = true;
				}
				else
					targetBox.Checked = false;

				XmlNode usageDiagram= configuration.DocumentElement.SelectSingleNode("functions/createUsageDiagram");
				if (usageDiagram != null)
				{
					XmlText textNode = (XmlText)usageDiagram.SelectSingleNode("text()");
					if(textNode != null)
						usageDest.Text = textNode.Value;
					usageBox.Checked = true;
				}
				else
					usageBox.Checked = false;

				XmlNode popstats = configuration.DocumentElement.SelectSingleNode("functions/popularities");
				if (popstats != null)
				{
					XmlText textNode = (XmlText)popstats.SelectSingleNode("text()");
					if(textNode != null)
						popstatsdest.Text = textNode.Value;
					popBox.Checked = true;
				}
				else
					popBox.Checked = false;

				XmlNode createTrendsDiagram= configuration.DocumentElement.SelectSingleNode("functions/createTrends");
				if (createTrendsDiagram != null)
				{
					XmlText textNode = (XmlText)createTrendsDiagram.SelectSingleNode("text()");
					if(textNode != null)
						trendsDest.Text = textNode.Value;
					trendBox.Checked = true;
				}
				else
					trendBox.Checked = false;

                XmlNode countries = configuration.DocumentElement.SelectSingleNode("functions/createCountryAnalysis");
                if (countries != null)
                {
                    XmlText textNode = (XmlText)countries.SelectSingleNode("text()");
                    if (textNode != null)
                        countriesdest.Text = textNode.Value;
                    countryBox.Checked = true;
                }
                else
                    countryBox.Checked = false;

				// get search terms file
                XmlNode search = configuration.DocumentElement.SelectSingleNode("functions/createSearchTermsAnalysis");
                if (search != null)
                {
                    XmlText textNode = (XmlText)search.SelectSingleNode("text()");
                    if (textNode != null)
                        searchDest.Text = textNode.Value;
                    searchBox.Checked = true;
                }
                else
                    searchBox.Checked = false;

				XmlNode exclusions = configuration.DocumentElement.SelectSingleNode("exclusions");
                if (exclusions != null)
                {
                    // Each iprange is shown as its first and second ipaddress joined by " - ".
                    // This is the form excludeAdd_Click builds and excludeRemove_Click splits.
                    // Both ipaddress children must hold text.
                    XmlNodeList ipranges = exclusions.SelectNodes("iprange");
                    foreach (XmlNode iprange in ipranges)
                    {
                        String from = iprange.SelectSingleNode("ipaddress[1]/text()").Value;
                        String to = iprange.SelectSingleNode("ipaddress[2]/text()").Value;
                        excludeIPCombo.Items.Add(from + " - " + to);
                    }

                    // This relative path selects only the direct ipaddress children of exclusions.
                    // Addresses inside an iprange are not picked up again.
                    XmlNodeList ipnonranges = exclusions.SelectNodes("ipaddress");
                    foreach (XmlNode ipnonrange in ipnonranges)
                    {
                        excludeIPCombo.Items.Add(ipnonrange.SelectSingleNode("text()").Value);
                    }
                }

					// InitialiseConfig does not touch the format buttons, so a file without a
					// format element keeps whatever button was checked before, even though the
					// document then has no format. Text other than "W3C" or "NCSA" also leaves the
					// buttons unchanged.
					XmlNode format = configuration.DocumentElement.SelectSingleNode("format");
				if (format != null)
				{
					string aFormat = format.SelectSingleNode("text()").Value;
					if(aFormat == "W3C")
						selectIIS.Checked = true;
					else if (aFormat == "NCSA")
						selectApache.Checked = true;
				}

				// The handlers above rendered along the way, and this last render shows the
				// complete loaded state.
				ViewConfig();
			}
		}

		/// <summary>
		/// This opens a file selection dialog for choosing the log files to work on. The working file path and file name are extracted
		/// from the entry, if any, selected and stored in the configuration document.
		/// </summary>
		private void logFileSelect_Click(object sender, System.EventArgs e)
		{
			// openFileDialog2 keeps these settings between uses. Only Title depends on the mode.
			openFileDialog2.AddExtension = true;
			openFileDialog2.DefaultExt = "log";
			if( wildcardfiles.Checked)
				openFileDialog2.Title = "Type in a wildcard expression that selects the files you want";
			else
				openFileDialog2.Title = "Select one or more log files";
			openFileDialog2.Multiselect = true;
			openFileDialog2.Filter = "Web log files (*.log)|*.log";
			// A cancel returns before logFiles is touched, so the earlier selection stays in
			// place.
			if (openFileDialog2.ShowDialog() != DialogResult.OK)
				return;
			// I now have all the information about the source logs I could need.

			XmlNode logFiles = configuration.DocumentElement.SelectSingleNode("logFiles");
			// All earlier logFile or logfilespec entries are dropped, so each pick replaces the
			// selection rather than adding to it.
			logFiles.RemoveAll();
			if( wildcardfiles.Checked)
			{
				// In wildcard mode only the folder of the chosen file is kept, and the name is
				// always the literal "*.log". For example, picking any file in folder D gives path
				// D and name "*.log". The name box can be edited afterwards to narrow the pattern.
				string dummyName = "*.log";
				string fullPathName = openFileDialog2.FileName;
				string fullPath = Path.GetDirectoryName(fullPathName);
				XmlNode wildNode = logFiles.AppendChild(configuration.CreateElement("logfilespec"));
				wildNode.AppendChild(configuration.CreateElement("logspecpath")).AppendChild(configuration.CreateTextNode(fullPath));
				wildNode.AppendChild(configuration.CreateElement("logspecname")).AppendChild(configuration.CreateTextNode(dummyName));

				// These assignments run filepath_TextChanged and filespecname_TextChanged when the
				// text differs. Those handlers find the logfilespec just built and set the same
				// values into it.
				filepath.Text = fullPath;
				filespecname.Text = dummyName;
			}
			else
			{
				// Fixed mode stores one logFile element per selected file, each holding that
				// file's full path.
				foreach(String fileName in openFileDialog2.FileNames) 
				{
					XmlNode fileNode = logFiles.AppendChild(configuration.CreateElement("logFile"));
					fileNode.AppendChild(configuration.CreateTextNode(fileName));
				}
			}
			ViewConfig();
		}

		private void browseLogXmlSource_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "xml";
			openFileDialog1.Title = "Select an intermediate log tree file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "Intermediate files (*.xml)|*.xml";
			// The intermediate file does not need to exist yet.
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			// When the name differs, setting the box runs logXmlSource_TextChanged, which writes
			// the same element as the next line. The other intermediate and report browses below
			// follow this same pattern.
			logXmlSource.Text = openFileDialog1.FileName;
			configuration.DocumentElement.SelectSingleNode("logTree").InnerText = logXmlSource.Text;
			ViewConfig();
		}

		private void browseWebXmlSource_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "xml";
			openFileDialog1.Title = "Select an intermediate map tree file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "Intermediate files (*.xml)|*.xml";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			webXmlSource.Text = openFileDialog1.FileName;
			configuration.DocumentElement.SelectSingleNode("webTree").InnerText = webXmlSource.Text;
			ViewConfig();
		}

		private void browseTrendXmlSource_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "xml";
			openFileDialog1.Title = "Select an intermediate trend tree file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "Intermediate files (*.xml)|*.xml";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			webTrendsSource.Text = openFileDialog1.FileName;
			configuration.DocumentElement.SelectSingleNode("trendsTree").InnerText = webTrendsSource.Text;
			ViewConfig();
		}

		private void browseReportDest_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "htm";
			openFileDialog1.Title = "Select a report output file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "web pages (*.htm)|*.htm";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			reportDest.Text = openFileDialog1.FileName;
			configuration.DocumentElement.SelectSingleNode("report").InnerText = reportDest.Text;
			ViewConfig();
		}

		private void logXmlSource_TextChanged(object sender, System.EventArgs e)
		{
			configuration.DocumentElement.SelectSingleNode("logTree").InnerText = logXmlSource.Text;
			ViewConfig();
		}

		private void webXmlSource_TextChanged(object sender, System.EventArgs e)
		{
			configuration.DocumentElement.SelectSingleNode("webTree").InnerText = webXmlSource.Text;
			ViewConfig();
		}

		private void webTrendsSource_TextChanged(object sender, System.EventArgs e)
		{
			configuration.DocumentElement.SelectSingleNode("trendsTree").InnerText = webTrendsSource.Text;
			ViewConfig();
		}

		private void reportDest_TextChanged(object sender, System.EventArgs e)
		{
			configuration.DocumentElement.SelectSingleNode("report").InnerText = reportDest.Text;
			ViewConfig();
		}

		private void basicBox_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
			// createWebTrees carries no text. It is added at most once and is removed when the box
			// is unchecked.
			if (basicBox.Checked)
			{
				if(aNode.SelectSingleNode("createWebTrees") == null )
					aNode.AppendChild(configuration.CreateElement("createWebTrees"));
			}
			else
			{
				// remove the element
				XmlNode nodeToRemove = aNode.SelectSingleNode("createWebTrees");
				if(nodeToRemove != null)
					aNode.RemoveChild(nodeToRemove);
			}
			ViewConfig();
		}

		private void browseTrendsDest_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "htm";
			openFileDialog1.Title = "Select a trends report output file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "web pages (*.htm)|*.htm";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			trendsDest.Text = openFileDialog1.FileName;
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createTrends");

			// createTrends exists only while the Trends box is checked. If the box is unchecked,
			// the chosen name waits in the text box, and trendBox_CheckedChanged copies it in once
			// the box is checked. The usage, target, popularity, country and search browses follow
			// the same rule.
			if(aNode != null )
			{
				aNode.InnerText = trendsDest.Text;
				ViewConfig();
			}
		}

		private void browseUsageDest_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "htm";
			openFileDialog1.Title = "Select a usage report output file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "web pages (*.htm)|*.htm";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			usageDest.Text = openFileDialog1.FileName;
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createUsageDiagram");

			if(aNode != null )
			{
				aNode.InnerText = usageDest.Text;
				ViewConfig();
			}
		}

		private void browseTargetDest_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "htm";
			openFileDialog1.Title = "Select a target report output file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "web pages (*.htm)|*.htm";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			targetDest.Text = openFileDialog1.FileName;
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createPathsToTargetDiagram");

			if(aNode != null )
			{
				aNode.InnerText = targetDest.Text;
				ViewConfig();
			}	
		}

		private void trendBox_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
			if (trendBox.Checked)
			{
				// Checking reuses the existing createTrends element or creates it, then copies
				// trendsDest's text in, so the element's text is the trends page file name.
				// Unchecking deletes the element together with that name.
				XmlNode trendNode = aNode.SelectSingleNode("createTrends");
				if( trendNode == null )
					trendNode = aNode.AppendChild(configuration.CreateElement("createTrends"));

				trendNode.InnerText = trendsDest.Text;
			}
			else
			{
				// remove the element
				XmlNode nodeToRemove = aNode.SelectSingleNode("createTrends");
				if(nodeToRemove != null)
					aNode.RemoveChild(nodeToRemove);
			}
			ViewConfig();
		}

		private void usageBox_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
			if (usageBox.Checked)
			{
				XmlNode usageNode = aNode.SelectSingleNode("createUsageDiagram");
				if( usageNode == null )
					usageNode = aNode.AppendChild(configuration.CreateElement("createUsageDiagram"));

				usageNode.InnerText= usageDest.Text;
			}
			else
			{
				// remove the element
				XmlNode nodeToRemove = aNode.SelectSingleNode("createUsageDiagram");
				if(nodeToRemove != null)
					aNode.RemoveChild(nodeToRemove);
			}
			ViewConfig();
		}

		private void targetBox_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
			if (targetBox.Checked)
			{
				XmlNode targetNode = aNode.SelectSingleNode("createPathsToTargetDiagram");
				if( targetNode == null )
					targetNode = aNode.AppendChild(configuration.CreateElement("createPathsToTargetDiagram"));

				targetNode.InnerText = targetDest.Text;
			}
			else
			{
				// remove the element
				XmlNode nodeToRemove = aNode.SelectSingleNode("createPathsToTargetDiagram");
				if(nodeToRemove != null)
					aNode.RemoveChild(nodeToRemove);
			}
			ViewConfig();
		}

		private void trendsDest_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createTrends");

			// Typing changes the document only while trends output is switched on. Otherwise the
			// document is unchanged, and no render is needed.
			if(aNode != null )
			{
				aNode.InnerText = trendsDest.Text;
				ViewConfig();
			}
		}


		private void usageDest_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createUsageDiagram");

			if(aNode != null )
			{
				aNode.InnerText = usageDest.Text;
				ViewConfig();
			}
		}

		private void targetDest_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createPathsToTargetDiagram");

			if(aNode != null )
			{
				aNode.InnerText = targetDest.Text;
				ViewConfig();
			}
		}

		private void targetAdd_Click(object sender, System.EventArgs e)
		{
			if(targetCombo.Text.Length > 0)			// avoid dead entries
			{
				// FindByText compares the exact text, case included, so "A.htm" and "a.htm" become
				// two targets. A repeat of an existing target is ignored with no message.
				XmlNode lastEntry = FindByText(configuration.DocumentElement.SelectSingleNode("targets"), "target", targetCombo.Text);
				if(lastEntry == null)
				{
					// The combo item and the target element are added together, which keeps the
					// list and the document in step.
					targetCombo.Items.Add(targetCombo.Text);	// add target to list.
					XmlNode aNode = configuration.DocumentElement.SelectSingleNode("targets");
					XmlNode eNode = aNode.AppendChild(configuration.CreateElement("target"));
					eNode.InnerText = targetCombo.Text;
					ViewConfig();
				}
			}
		}

		private void targetRemove_Click(object sender, System.EventArgs e)
		{
			 XmlNode aNode = configuration.DocumentElement.SelectSingleNode("targets");

			// Text that matches no target element changes nothing, not even the list.
			XmlNode rNode = FindByText(aNode, "target", targetCombo.Text);
			if(rNode != null)
			{
				aNode.RemoveChild(rNode);
				ViewConfig();
				// Items.Remove takes out the first item equal to that text.
				targetCombo.Items.Remove(targetCombo.Text);
			}
		}

		private void saveConfig_Click(object sender, System.EventArgs e)
		{
			// Only the first save asks for a name. Later saves overwrite the same file without a
			// prompt, and a cancelled dialog leaves the name null.
			if(sExistingFileName == null)
			{
				saveFileDialog1.AddExtension = true;
				saveFileDialog1.DefaultExt = "xml";
				saveFileDialog1.Title = "Save the configuration file";
				saveFileDialog1.Filter = "Configuration files (*.xml)|*.xml";
				saveFileDialog1.FileName=sExistingFileName;
				if (saveFileDialog1.ShowDialog()== DialogResult.OK)
				{
					configuration.Save(saveFileDialog1.FileName);
					sExistingFileName = saveFileDialog1.FileName;
				}
			}
			else
				configuration.Save(sExistingFileName);
		}

		private void runXlog_Click(object sender, System.EventArgs e)
		{
			// check we have the correct file
			String xlogPath;
			// Subkey under HKEY_LOCAL_MACHINE whose "runtime" value holds the executable's path.
			// HandleBadXlogBatchLocation writes that value when the user picks an executable.
			const string xlogRegistryName = @"SOFTWARE\talvinor\XLog";
			try 
			{
				// The key is only read, which needs no administrator rights. A missing key gives a
				// null xlogKey; that case and a missing value end in the catch, which asks the user
				// for the executable.
				RegistryKey xlogKey = Registry.LocalMachine.OpenSubKey(xlogRegistryName);
				xlogPath = (string)xlogKey.GetValue("runtime");
				xlogKey.Close();
				if (xlogPath == null)
						throw new Exception();
			}
			catch 
			{
				// The executable is found before the saved-file check below, so an unsaved
				// configuration can still bring up the locate dialog first.
				xlogPath = HandleBadXlogBatchLocation(xlogRegistryName);
			}

			// check we have saved the current configuration
			if(sExistingFileName == null || sExistingFileName.Length == 0) 
			{
				// The batch program reads the configuration from disk, so edits made after the
				// last save are not part of this run. Only a document that was never saved or
				// opened is refused here.
				MessageBox.Show("Please save the configuration file before running Xlog");
				return;
			}
			// run XLog with the current configuration
			try
			{
				// The path is wrapped in double quotes so that a path containing spaces reaches
				// the program as one argument. A file under a folder named "My Configs" would
				// otherwise split at the space. Process.Start returns once the program is
				// launched, and the form does not wait for it.
				ProcessStartInfo info = new ProcessStartInfo(xlogPath, @"""" + sExistingFileName + @"""");
				Process.Start(info);
			}
			catch
			{
				// A failed launch, for example from an empty path or a registered path that no
				// longer exists, asks for the executable again and retries one time before giving
				// up with a message.
				xlogPath = HandleBadXlogBatchLocation(xlogRegistryName);
				try 
				{
					ProcessStartInfo info = new ProcessStartInfo(xlogPath, @"""" + sExistingFileName + @"""");
					Process.Start(info);
				}
				catch
				{
					MessageBox.Show("Can't find XLogBatch!");
				}
			}   
		}

		/// <summary>
		/// keyName is a subkey path under HKLM, not a file path. Returns an empty string when no
		/// file is chosen, which makes the caller's Process.Start fail.
		/// </summary>
		private string HandleBadXlogBatchLocation(string keyName) 
		{
			// get the executable
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "exe";
			openFileDialog1.Title = "Can't find the XLog runtime, please locate";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "executables (*.exe)|*.exe";
			// Set to true here, after the output browses may have cleared it, so only an existing
			// file can be chosen.
			openFileDialog1.CheckFileExists = true;
			// A cancelled dialog gives no file, whatever name it kept from an earlier use.
			string xlog = openFileDialog1.ShowDialog() == DialogResult.OK ? openFileDialog1.FileName : "";
			if(xlog.Length == 0) {
				MessageBox.Show("You must select a valid executable!");
				return "";
			}

			// all is now well.
			try
			{
				Registry.LocalMachine.CreateSubKey(keyName).Close();
				// The key is created just above if it is missing, so this writable open finds it. Both
				// steps need write access to HKLM. Without it the catch below lets this run go on with
				// the chosen executable, which is then not stored.
				RegistryKey xlogKey = Registry.LocalMachine.OpenSubKey(keyName, true);
				xlogKey.SetValue("runtime", xlog);
				xlogKey.Close();
			}
			catch
			{
			}
			// The chosen path is returned even when the registry write failed, so the current run
			// can still use it.
			return xlog;
		}

		private void configView_TextChanged(object sender, System.EventArgs e)
		{
	
		}

		private void ViewConfig() 
		{
			// Builds and loads a fresh transform on every call, which means on every keystroke in
			// the mirrored text boxes, and reads the stylesheet from the assembly each time.
			XslTransform myTransform = new XslTransform();
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			XmlDocument xslDoc = new System.Xml.XmlDocument();
			string resourceName = myAssembly.GetName().Name + ".log_analysis.xslt";
			using (Stream xslStream = myAssembly.GetManifestResourceStream(resourceName))
				xslDoc.Load(xslStream);

			myTransform.Load(xslDoc);
			StringWriter aStringWriter = new StringWriter();
			// The whole document is transformed with no stylesheet parameters, and the pane's text
			// is replaced rather than appended to.
			myTransform.Transform(configuration,null,aStringWriter);
			configView.Text = aStringWriter.ToString();
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		private void browsePopstatsDest_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.AddExtension = true;
			openFileDialog1.DefaultExt = "htm";
			openFileDialog1.Title = "Select a popularities report output file";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = "web pages (*.htm)|*.htm";
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			popstatsdest.Text = openFileDialog1.FileName;
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/popularities");

			if(aNode != null )
			{
				aNode.InnerText = popstatsdest.Text;
				ViewConfig();
			}	
		}

		private void popBox_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
			if (popBox.Checked)
			{
				XmlNode popNode = aNode.SelectSingleNode("popularities");
				if( popNode == null )
					popNode = aNode.AppendChild(configuration.CreateElement("popularities"));
				// Only one popularities element is kept. Rechecking the box reuses it and
				// refreshes its file name from popstatsdest.
				popNode.InnerText= popstatsdest.Text;
			}
			else
			{
				// remove the element
				XmlNode nodeToRemove = aNode.SelectSingleNode("popularities");
				if(nodeToRemove != null)
					aNode.RemoveChild(nodeToRemove);
			}
			ViewConfig();
		}

		private void popstatsdest_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/popularities");

			if(aNode != null )
			{
				aNode.InnerText = popstatsdest.Text;
				ViewConfig();
			}
		}

		private void fixedfiles_CheckedChanged(object sender, System.EventArgs e)
		{
			// The wildcard path and name boxes can be edited only in wildcard mode.
			if( fixedfiles.Checked)
			{
				filepath.Enabled = false;
				filespecname.Enabled = false;
			}
			else
			{
				filepath.Enabled = true;
				filespecname.Enabled = true;
			}
			XmlNode logFiles = configuration.DocumentElement.SelectSingleNode("logFiles");
			// A switch of mode in either direction drops all log file entries, so the user must
			// pick or type the files again for the new mode.
			logFiles.RemoveAll();
			ViewConfig();
		}

		private void filepath_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode fileSpec = configuration.DocumentElement.SelectSingleNode("logFiles/logfilespec");
			// With a logfilespec present, only its path text changes. This relies on logspecpath
			// having a text node, which the builders in this form create even for empty text.
			if (fileSpec != null)
			{
				XmlNode logFilePath = fileSpec.SelectSingleNode("logspecpath/text()");
				logFilePath.Value = filepath.Text;
				ViewConfig();
			}
			else
			{
				// Otherwise a full logfilespec is built from both boxes' current text. The first
				// change in either box therefore also writes the other box's value.
				XmlNode logFiles = configuration.DocumentElement.SelectSingleNode("logFiles");
				if(logFiles == null)
					logFiles = configuration.DocumentElement.AppendChild(configuration.CreateElement("logFiles"));
				fileSpec = logFiles.AppendChild(configuration.CreateElement("logfilespec"));
				XmlNode logFilePath = fileSpec.AppendChild(configuration.CreateElement("logspecpath"));
				XmlNode logSpecName = fileSpec.AppendChild(configuration.CreateElement("logspecname"));
				logFilePath.AppendChild(configuration.CreateTextNode(filepath.Text));
				logSpecName.AppendChild(configuration.CreateTextNode(filespecname.Text));
				ViewConfig();
			}
		}

		private void filespecname_TextChanged(object sender, System.EventArgs e)
		{
			XmlNode fileSpec = configuration.DocumentElement.SelectSingleNode("logFiles/logfilespec");
			if (fileSpec != null)
			{
				XmlNode logSpecName = fileSpec.SelectSingleNode("logspecname/text()");
				logSpecName.Value = filespecname.Text;
				ViewConfig();
			}
			else
			{
				// Same build as in filepath_TextChanged, except that logFiles is taken to exist.
				XmlNode logFiles = configuration.DocumentElement.SelectSingleNode("logFiles");
				fileSpec = logFiles.AppendChild(configuration.CreateElement("logfilespec"));
				XmlNode logFilePath = fileSpec.AppendChild(configuration.CreateElement("logspecpath"));
				XmlNode logSpecName = fileSpec.AppendChild(configuration.CreateElement("logspecname"));
				logFilePath.AppendChild(configuration.CreateTextNode(filepath.Text));
				logSpecName.AppendChild(configuration.CreateTextNode(filespecname.Text));
				ViewConfig();
			}
		}

		private void fixedDates_CheckedChanged(object sender, System.EventArgs e)
		{
			XmlNode aDateRange=configuration.DocumentElement.SelectSingleNode("daterange");
			// The whole daterange is rebuilt on each switch: fixed mode holds startDate and
			// endDate, and rolling mode holds only rollingdays.
			aDateRange.RemoveAll();
			if(fixedDates.Checked)
			{
				startDatePicker.Enabled = true;
				endDatePicker.Enabled = true;
				rollingDayCount.Enabled = false;
				XmlNode startDate = aDateRange.AppendChild(configuration.CreateElement("startDate"));
				// The pickers' dates are stored in the current culture's long date format, as they
				// display them, and the loader parses them back the same way. Their Text is not
				// used: under Mono it stays empty until the Dates tab has been shown.
				startDate.AppendChild(configuration.CreateTextNode(startDatePicker.Value.ToLongDateString()));
				XmlNode endDate = aDateRange.AppendChild(configuration.CreateElement("endDate"));
				endDate.AppendChild(configuration.CreateTextNode(endDatePicker.Value.ToLongDateString()));
			}
			else
			{
				startDatePicker.Enabled = false;
				endDatePicker.Enabled = false;
				rollingDayCount.Enabled = true;
				XmlNode aRolling = aDateRange.AppendChild(configuration.CreateElement("rollingdays"));
				// For example, a count of 30 gives <rollingdays>30</rollingdays>.
				aRolling.AppendChild(configuration.CreateTextNode(rollingDayCount.Value.ToString()));
			}
			ViewConfig();
		}

		private void rollingDayCount_ValueChanged(object sender, System.EventArgs e)
		{
			// InitialiseConfig sets the count only after it selects rolling dates, so there this
			// handler runs against a daterange in rolling mode.
			XmlNode aDateRange=configuration.DocumentElement.SelectSingleNode("daterange");
			XmlNode aRolling = aDateRange.SelectSingleNode("rollingdays/text()");
			// When daterange has no rollingdays text, an element is appended with a "0" text node
			// that the next line overwrites. The stored count therefore comes from the control.
			if(aRolling == null)
			{
				aRolling = aDateRange.AppendChild(configuration.CreateElement("rollingdays"));
				aRolling = aRolling.AppendChild(configuration.CreateTextNode("0"));
			}
			aRolling.Value = rollingDayCount.Value.ToString();
			ViewConfig();
		}

		private void startDatePicker_ValueChanged(object sender, System.EventArgs e)
		{	
			// daterange/startDate exists only in fixed mode. The picker is disabled otherwise, and
			// openConfig_Click checks fixedDates before it sets the picker's text.
			XmlNode startDate = configuration.DocumentElement.SelectSingleNode("daterange/startDate");
			startDate.InnerText = startDatePicker.Value.ToLongDateString();
			ViewConfig();
		}

		private void endDatePicker_ValueChanged(object sender, System.EventArgs e)
		{
			XmlNode endDate = configuration.DocumentElement.SelectSingleNode("daterange/endDate");
			endDate.InnerText = endDatePicker.Value.ToLongDateString();
			ViewConfig();
		}

		private void newConfig_Click(object sender, System.EventArgs e)
		{
			// Discards the current document and file name without saving, then resets the controls
			// to their defaults.
			InitialiseConfig();
		}

		/// <summary>
		/// Default a new configuration document in readiness for a new configuration.
		/// </summary>
		private void InitialiseConfig()
		{
			// The child order built here is the order the elements take in a saved file. format
			// and exclusions are not created here; they appear once they are first used.
			configuration = new XmlDocument();
			XmlElement configurationRoot = configuration.CreateElement("analysis");
			configuration.AppendChild(configurationRoot);

			configuration.DocumentElement.AppendChild(configuration.CreateElement("webPrimaryName"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("aliases"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("logFiles"));
			XmlNode aDateRange = configuration.DocumentElement.AppendChild(configuration.CreateElement("daterange"));
			XmlNode aRolling = aDateRange.AppendChild(configuration.CreateElement("rollingdays"));
			// The default date range is rolling, 90 days, which matches the value rollingDayCount
			// gets in InitializeComponent.
			aRolling.AppendChild(configuration.CreateTextNode("90"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("functions"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("targets"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("webHomePage"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("logTree"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("webTree"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("trendsTree"));
			configuration.DocumentElement.AppendChild(configuration.CreateElement("report"));
						
			// The tree, report, web name and home page elements take the boxes' current text, and
			// basic analysis its box's state, before the boxes are reset below. Resetting a box to a
			// different value then rewrites its element through TextChanged or CheckedChanged.
			configuration.DocumentElement.SelectSingleNode("logTree").InnerText = logXmlSource.Text;
			configuration.DocumentElement.SelectSingleNode("webTree").InnerText = webXmlSource.Text;
			configuration.DocumentElement.SelectSingleNode("trendsTree").InnerText = webTrendsSource.Text;
			configuration.DocumentElement.SelectSingleNode("report").InnerText = reportDest.Text;
			configuration.DocumentElement.SelectSingleNode("webPrimaryName").InnerText = webURL.Text;
			configuration.DocumentElement.SelectSingleNode("webHomePage").InnerText = homepage.Text;
			if (basicBox.Checked)
				configuration.DocumentElement.SelectSingleNode("functions").AppendChild(configuration.CreateElement("createWebTrees"));
			
			// Setting fixedfiles runs fixedfiles_CheckedChanged only if it was unchecked, and that
			// empties logFiles. The date radios likewise run fixedDates_CheckedChanged only on a
			// change.
			fixedfiles.Checked = true;
			wildcardfiles.Checked = false;
			rollingDates.Checked = true;
			fixedDates.Checked = false;
			// If the count already equals 90, no ValueChanged runs and the 90 written above stays.
			rollingDayCount.Value = 90;
			startDatePicker.Enabled = false;
			endDatePicker.Enabled = false;
			filepath.Enabled = false;
			filepath.Text = "";
			filespecname.Enabled = false;
			filespecname.Text = "";
			// Emptying the boxes can build a logfilespec through their handlers, which fixed files
			// must not keep.
			configuration.DocumentElement.SelectSingleNode("logFiles").RemoveAll();
			webURL.Text = "http://";

			homepage.Text = "default.htm";
			AliasCombo.Items.Clear();
			targetCombo.Items.Clear();
			// If basicBox was unchecked, checking it now adds createWebTrees through its handler.
			// If it was already checked, the element came from the code above. Either way,
			// functions ends with one createWebTrees and no other outputs, since the other boxes'
			// handlers find nothing to remove.
			basicBox.Checked = true;
			trendBox.Checked = false;
			usageBox.Checked = false;
			targetBox.Checked = false;
			popBox.Checked = false;
            countryBox.Checked = false;
            searchBox.Checked = false;

            // Cleared so that the next save asks for a file, and a run is refused until then.
            sExistingFileName = null;
			logXmlSource.Text = "weblog.xml";
			webXmlSource.Text = "webmap.xml";
			webTrendsSource.Text = "webtrends.xml";
			reportDest.Text = "report.htm";
			// These destination boxes change no element now, because their output elements do not
			// exist. The names wait in the boxes until the matching check box is checked.
			trendsDest.Text = "trends.htm";
			usageDest.Text = "usage.htm";
			targetDest.Text = "target.htm";
			popstatsdest.Text = "popstats.htm";
            countriesdest.Text = "countries.htm";
            searchDest.Text = "search.htm";

			xmlMinerAvailable = CheckForXMLMiner();
			// The fresh document has no exclusions, so the list is emptied to match. The from and
			// to address boxes keep their text.
			excludeIPCombo.Items.Clear();
            // Renders even when none of the handlers above fired.
            ViewConfig();
		}

		/// <summary>
		/// Check if the current configuration has XMLMiner available for creating XSD files. Currently we do not have the capability, so it always returns false.
		/// </summary>
		private bool CheckForXMLMiner()
		{
			return false;
		}

        private void countryBox_CheckedChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
            if (countryBox.Checked)
            {
                XmlNode countriesNode = aNode.SelectSingleNode("createCountryAnalysis");
                if (countriesNode == null)
                    countriesNode = aNode.AppendChild(configuration.CreateElement("createCountryAnalysis"));
                // Checking reuses or creates createCountryAnalysis and sets its text to the
                // countries page name. Unchecking deletes the element.
                countriesNode.InnerText = countriesdest.Text;
            }
            else
            {
                // remove the element
                XmlNode nodeToRemove = aNode.SelectSingleNode("createCountryAnalysis");
                if (nodeToRemove != null)
                    aNode.RemoveChild(nodeToRemove);
            }
            ViewConfig();
        }

        private void countriesdest_TextChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createCountryAnalysis");

            if (aNode != null)
            {
                aNode.InnerText = countriesdest.Text;
                ViewConfig();
            }
        }

        private void browseCountriesDest_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.AddExtension = true;
            openFileDialog1.DefaultExt = "htm";
            openFileDialog1.Title = "Select a countries report output file";
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = "web pages (*.htm)|*.htm";
            openFileDialog1.CheckFileExists = false;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            countriesdest.Text = openFileDialog1.FileName;
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createCountryAnalysis");

            if (aNode != null)
            {
                aNode.InnerText = countriesdest.Text;
                ViewConfig();
            }
        }

        private void checkRangeIP_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only enables or disables the "To" box and its label. The document changes only when
            // Add is pressed.
            if (checkRangeIP.Checked)
            {
                textToIp.Enabled = true;
                labelTo.Enabled = true;
            }
            else
            {
                textToIp.Enabled = false;
                labelTo.Enabled = false;
            }
        }

        private void excludeAdd_Click(object sender, System.EventArgs e)
        {
            String item;
            // exclusions is created on first use, so a fresh document has none until an address is
            // added.
            XmlNode exclusions = configuration.DocumentElement.SelectSingleNode("exclusions");
            if (exclusions == null)
            {
                exclusions = configuration.DocumentElement.AppendChild(configuration.CreateElement("exclusions"));
            }
            if (checkRangeIP.Checked)
            {
                try
                {
                    // IPAddress.Parse throws on malformed or empty text, which lands in the catch.
                    // Both the shown form and the stored form come from the parsed address's
                    // ToString, so the duplicate test compares normalised text.
                    IPAddress ipFrom = IPAddress.Parse(textFromIP.Text);
                    IPAddress ipTo = IPAddress.Parse(textToIp.Text);
                    // With from a and to b, the item becomes "a - b". The iprange element gets two
                    // ipaddress children, from first, kept in the order entered.
                    item = ipFrom.ToString() + " - " + ipTo.ToString();
                    // Duplicates are checked against the combo list, which mirrors the exclusions
                    // in the document.
                    if (excludeIPCombo.FindStringExact(item) != -1)
                    {
                        MessageBox.Show("Ip address/range already excluded!");
                        return;
                    }
                    excludeIPCombo.Items.Add(item);
                    XmlNode iprange = exclusions.AppendChild(configuration.CreateElement("iprange"));
                    XmlNode ipfrom = iprange.AppendChild(configuration.CreateElement("ipaddress"));
                    ipfrom.AppendChild(configuration.CreateTextNode(ipFrom.ToString()));
                    XmlNode ipto = iprange.AppendChild(configuration.CreateElement("ipaddress"));
                    ipto.AppendChild(configuration.CreateTextNode(ipTo.ToString()));
                }
                catch
                {
                    MessageBox.Show("Incorrect or empty 'to' IP address!");
                    return;
                }
            }
            else
            {
                try
                {
                    IPAddress ipFrom = IPAddress.Parse(textFromIP.Text);
                    item = ipFrom.ToString();
                    if (excludeIPCombo.FindStringExact(item) != -1)
                    {
                        MessageBox.Show("Ip address/range already excluded!");
                        return;
                    }

                    // A single address is stored as a direct ipaddress child of exclusions, which
                    // is how the loader tells it apart from a range.
                    excludeIPCombo.Items.Add(item);
                    XmlNode ipnonrange = exclusions.AppendChild(configuration.CreateElement("ipaddress"));
                    ipnonrange.AppendChild(configuration.CreateTextNode(ipFrom.ToString()));
                }
                catch
                {
                    MessageBox.Show("Incorrect or empty 'from' IP address!");
                    return;
                }
            }
            ViewConfig();
        }

        private void excludeRemove_Click(object sender, System.EventArgs e)
        {
            // Acts only on a selected list item. Typed text without a selection does nothing.
            if (excludeIPCombo.SelectedItem == null)
                return;

            String xpath;
            // A " - " inside the item marks a range. Split() with no arguments splits on
            // whitespace, so "a - b" gives three parts, a, "-" and b, and parts 0 and 2 are the
            // two ends.
            if (((String)excludeIPCombo.SelectedItem).IndexOf(" - ") > 0)
            {
                String[] ips = ((String)excludeIPCombo.SelectedItem).Split();
                // Matches the iprange whose first and second ipaddress texts equal those ends, in
                // the same order excludeAdd_Click wrote them.
                xpath = "exclusions/iprange[ipaddress[1]/text()='" + ips[0] + "' and ipaddress[2]/text()='" + ips[2] + "']";
            }
            else
            {
                xpath = "exclusions/ipaddress[text()='" + excludeIPCombo.SelectedItem + "']";
            }

            // If no element matches, the list item is still removed below.
            XmlNode rNode = configuration.DocumentElement.SelectSingleNode(xpath);
            if (rNode != null)
            {
                XmlNode exclusions = configuration.DocumentElement.SelectSingleNode("exclusions");
                exclusions.RemoveChild(rNode);
            }
            excludeIPCombo.Items.Remove(excludeIPCombo.SelectedItem);
            // Clears the selected text left in the combo's edit box.
            excludeIPCombo.SelectedText = "";
            ViewConfig();
        }

        private void selectIIS_CheckedChanged(object sender, System.EventArgs e)
        {
            XmlNode format = configuration.DocumentElement.SelectSingleNode("format");
            // format is created on first use with an empty text node, so the text() lookup below
            // finds a node to set.
            if (format == null)
            {
                format = configuration.DocumentElement.AppendChild(configuration.CreateElement("format"));
                format.AppendChild(configuration.CreateTextNode(""));
            }
            // The value follows selectIIS alone: "W3C" when it is checked and "NCSA" otherwise.
            // The two buttons share a group, so IIS becoming unchecked means Apache was chosen.
            if (selectIIS.Checked)
                format.SelectSingleNode("text()").Value = "W3C";
            else
                format.SelectSingleNode("text()").Value = "NCSA";
            ViewConfig();
        }

        private void selectApache_CheckedChanged(object sender, System.EventArgs e)
        {
            // A switch between the buttons fires both handlers. Both end here and read only
            // selectIIS, so the same value is written twice.
            selectIIS_CheckedChanged(sender, e);
        }

        private void browseSearchDest_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.AddExtension = true;
            openFileDialog1.DefaultExt = "htm";
            openFileDialog1.Title = "Select a search report output file";
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = "web pages (*.htm)|*.htm";
            openFileDialog1.CheckFileExists = false;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            searchDest.Text = openFileDialog1.FileName;
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createSearchTermsAnalysis");

            if (aNode != null)
            {
                aNode.InnerText = searchDest.Text;
                ViewConfig();
            }
        }

        private void searchDest_TextChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions/createSearchTermsAnalysis");

            if (aNode != null)
            {
                aNode.InnerText = searchDest.Text;
                ViewConfig();
            }
        }

        private void searchBox_CheckedChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("functions");
            if (searchBox.Checked)
            {
                XmlNode searchNode = aNode.SelectSingleNode("createSearchTermsAnalysis");
                if (searchNode == null)
                    searchNode = aNode.AppendChild(configuration.CreateElement("createSearchTermsAnalysis"));
                // Checking reuses or creates createSearchTermsAnalysis and sets its text to the
                // search page name. Unchecking deletes the element.
                searchNode.InnerText = searchDest.Text;
            }
            else
            {
                // remove the element
                XmlNode nodeToRemove = aNode.SelectSingleNode("createSearchTermsAnalysis");
                if (nodeToRemove != null)
                    aNode.RemoveChild(nodeToRemove);
            }
            ViewConfig();
        }

        private void webURL_TextChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("webPrimaryName");
            if (aNode != null)
            {
                // Replaces the element's whole text on every change, so the element always equals
                // the box.
                aNode.InnerText = webURL.Text;
                ViewConfig();
            }
        }

        private void homepage_TextChanged(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("webHomePage");
            if (aNode != null)
            {
                aNode.InnerText = homepage.Text;
                ViewConfig();
            }
        }

        private void addAlias_Click(object sender, System.EventArgs e)
        {
            // Unlike targetAdd_Click, empty text is not skipped here, so an empty alias can reach
            // both the list and the document. Exact-text matching still blocks a repeat of a
            // non-empty alias.
            XmlNode lastEntry = FindByText(configuration.DocumentElement.SelectSingleNode("aliases"), "webAlias", AliasCombo.Text);
            if (lastEntry == null)
            {
                AliasCombo.Items.Add(AliasCombo.Text);	// add target to list.
                XmlNode aNode = configuration.DocumentElement.SelectSingleNode("aliases");
                XmlNode eNode = aNode.AppendChild(configuration.CreateElement("webAlias"));
                eNode.InnerText = AliasCombo.Text;
                ViewConfig();
            }
        }

        private void removeAlias_Click(object sender, System.EventArgs e)
        {
            XmlNode aNode = configuration.DocumentElement.SelectSingleNode("aliases");

            XmlNode rNode = FindByText(aNode, "webAlias", AliasCombo.Text);
            if (rNode != null)
            {
                // The element is removed before the list item, and the list changes only when a
                // matching element was found.
                aNode.RemoveChild(rNode);
                ViewConfig();
                AliasCombo.Items.Remove(AliasCombo.Text);
            }
        }

        /// <summary>
        /// Finds the first child element of the given name whose text equals the given value.
        /// </summary>
        private XmlNode FindByText(XmlNode parent, string childName, string text)
        {
            if (parent == null)
                return null;
            // SelectNodes with a bare name selects only the direct children of that name.
            foreach (XmlNode child in parent.SelectNodes(childName))
            {
                XmlNode textNode = child.SelectSingleNode("text()");
                // A child with no text node never matches. The comparison is ordinal and
                // case-sensitive, and only the first match is returned.
                if (textNode != null && textNode.Value == text)
                    return child;
            }
            return null;
        }
}
}
