namespace Talvinor.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using Microsoft.Win32;
	using Xunit;

	public class ConfiguratorTests : IDisposable
	{
		// A folder of the test's own, with a space in its name.
		private readonly string folder = Path.Combine(Path.GetTempPath(), "xlog tests " + Guid.NewGuid());

		public ConfiguratorTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// The window opens on the default configuration, shown in the preview pane.
		/// </summary>
		[Fact]
		public void StartShowsTheDefaultConfigurationInThePreview()
		{
			using (FormHarness ui = new FormHarness())
			{
				XmlDocument preview = new XmlDocument();
				preview.LoadXml(ui.Get<RichTextBox>("configView").Text);
				XmlElement analysis = preview.DocumentElement;
				Assert.Equal("analysis", analysis.Name);
				Assert.Equal("90", analysis.SelectSingleNode("daterange/rollingdays").InnerText);
				Assert.NotNull(analysis.SelectSingleNode("functions/createWebTrees"));
				Assert.Equal("weblog.xml", analysis.SelectSingleNode("logTree").InnerText);
				Assert.Equal("webmap.xml", analysis.SelectSingleNode("webTree").InnerText);
				Assert.Equal("webtrends.xml", analysis.SelectSingleNode("trendsTree").InnerText);
				Assert.Equal("report.htm", analysis.SelectSingleNode("report").InnerText);
			}
		}

		/// <summary>
		/// New config. puts every control and the configuration back to the defaults, and
		/// the configuration holds just what the controls show.
		/// </summary>
		[Fact]
		public void NewConfigGoesBackToTheDefaults()
		{
			using (FormHarness ui = new FormHarness())
			{
				string defaults = Shape(ui.Configuration);
				ui.Get<RadioButton>("wildcardfiles").Checked = true;
				ui.Get<TextBox>("filepath").Text = "/var/log/web";
				ui.Get<TextBox>("filespecname").Text = "ex*.log";
				ui.Get<NumericUpDown>("rollingDayCount").Value = 30;
				ui.Get<CheckBox>("searchBox").Checked = true;
				ui.Get<CheckBox>("basicBox").Checked = false;
				ui.Get<CheckBox>("basicBox").Checked = true;
				ui.Get<TextBox>("webURL").Text = "http://www.example.com";

				ui.Click("newConfig");

				Assert.True(ui.Get<RadioButton>("fixedfiles").Checked);
				Assert.Equal(0, ui.Count("logFiles/*"));
				Assert.Equal(90, ui.Get<NumericUpDown>("rollingDayCount").Value);
				Assert.Equal("90", ui.Text("daterange/rollingdays"));
				Assert.False(ui.Get<CheckBox>("searchBox").Checked);
				Assert.Equal(1, ui.Count("functions/*"));
				Assert.Equal(1, ui.Count("functions/createWebTrees"));
				Assert.Equal("http://", ui.Text("webPrimaryName"));
				Assert.Equal("default.htm", ui.Text("webHomePage"));
				Assert.Equal(defaults, Shape(ui.Configuration));
			}
		}

		/// <summary>
		/// Fixed log files chosen together, or a wildcard folder and name, and the log format.
		/// </summary>
		[Fact]
		public void SourceTabSetsTheLogFilesAndFormat()
		{
			using (FormHarness ui = new FormHarness())
			{
				string first = Write("ex0601.log", "");
				string second = Write("ex0602.log", "");
				ui.Click("logFileSelect", "\"" + first + "\" \"" + second + "\"");
				Assert.Equal(2, ui.Count("logFiles/logFile"));
				Assert.Equal(1, ui.Count("logFiles/logFile[text()='" + second + "']"));

				ui.Get<RadioButton>("wildcardfiles").Checked = true;
				Assert.Equal(0, ui.Count("logFiles/*"));
				ui.Click("logFileSelect", first);
				Assert.Equal(folder, ui.Text("logFiles/logfilespec/logspecpath"));
				Assert.Equal("*.log", ui.Text("logFiles/logfilespec/logspecname"));
				ui.Get<TextBox>("filepath").Text = "/var/log/web";
				ui.Get<TextBox>("filespecname").Text = "ex*.log";
				Assert.Equal("/var/log/web", ui.Text("logFiles/logfilespec/logspecpath"));
				Assert.Equal("ex*.log", ui.Text("logFiles/logfilespec/logspecname"));
				// A cancelled dialog changes nothing.
				ui.Click("logFileSelect");
				Assert.Equal("/var/log/web", ui.Text("logFiles/logfilespec/logspecpath"));
				Assert.Equal("ex*.log", ui.Text("logFiles/logfilespec/logspecname"));

				ui.Get<RadioButton>("fixedfiles").Checked = true;
				Assert.Equal(0, ui.Count("logFiles/*"));

				ui.Get<RadioButton>("selectIIS").Checked = true;
				Assert.Equal("W3C", ui.Text("format"));
				ui.Get<RadioButton>("selectApache").Checked = true;
				Assert.Equal("NCSA", ui.Text("format"));
			}
		}

		/// <summary>
		/// Each report box adds or removes its function, which holds the page typed or
		/// browsed for.
		/// </summary>
		[Fact]
		public void ProcessingTabAddsEachReportWithItsPage()
		{
			string[][] reports = new string[][] {
				new string[] { "trendBox", "trendsDest", "browseTrendsDest", "createTrends" },
				new string[] { "usageBox", "usageDest", "browseUsageDest", "createUsageDiagram" },
				new string[] { "targetBox", "targetDest", "browseTargetDest", "createPathsToTargetDiagram" },
				new string[] { "popBox", "popstatsdest", "browsePopstatsDest", "popularities" },
				new string[] { "countryBox", "countriesdest", "browseCountriesDest", "createCountryAnalysis" },
				new string[] { "searchBox", "searchDest", "browseSearchDest", "createSearchTermsAnalysis" } };
			using (FormHarness ui = new FormHarness())
			{
				foreach (string[] report in reports)
				{
					CheckBox box = ui.Get<CheckBox>(report[0]);
					TextBox page = ui.Get<TextBox>(report[1]);
					string function = "functions/" + report[3];
					page.Text = "R&D/" + report[3] + ".htm";
					Assert.Equal(0, ui.Count(function));
					box.Checked = true;
					Assert.Equal("R&D/" + report[3] + ".htm", ui.Text(function));
					page.Text = "typed.htm";
					Assert.Equal("typed.htm", ui.Text(function));
					string browsed = Path.Combine(folder, report[3] + ".htm");
					ui.Click(report[2], browsed);
					Assert.Equal(browsed, page.Text);
					Assert.Equal(browsed, ui.Text(function));
					// A cancelled browse keeps the page typed.
					page.Text = "kept.htm";
					ui.Click(report[2]);
					Assert.Equal("kept.htm", ui.Text(function));
					box.Checked = false;
					Assert.Equal(0, ui.Count(function));
				}
				Assert.Equal(1, ui.Count("functions/*"));
			}
		}

		/// <summary>
		/// The intermediate files and the report page are typed or browsed for.
		/// </summary>
		[Fact]
		public void IntermediateTabSetsTheTreesAndReport()
		{
			string[][] files = new string[][] {
				new string[] { "logXmlSource", "browseLogXmlSource", "logTree" },
				new string[] { "webXmlSource", "browseWebXmlSource", "webTree" },
				new string[] { "webTrendsSource", "browseTrendXmlSource", "trendsTree" },
				new string[] { "reportDest", "browseReportDest", "report" } };
			using (FormHarness ui = new FormHarness())
			{
				foreach (string[] file in files)
				{
					ui.Get<TextBox>(file[0]).Text = "typed " + file[2];
					Assert.Equal("typed " + file[2], ui.Text(file[2]));
					string browsed = Path.Combine(folder, file[2] + ".xml");
					ui.Click(file[1], browsed);
					Assert.Equal(browsed, ui.Get<TextBox>(file[0]).Text);
					Assert.Equal(browsed, ui.Text(file[2]));
					// A cancelled browse keeps the name typed.
					ui.Get<TextBox>(file[0]).Text = "kept " + file[2];
					ui.Click(file[1]);
					Assert.Equal("kept " + file[2], ui.Text(file[2]));
				}
			}
		}

		/// <summary>
		/// The site's URL and home page are stored as typed; aliases and targets are added
		/// once each, stored as text, and removed from both the list and the configuration.
		/// </summary>
		[Fact]
		public void PagesTabStoresTheSiteAliasesAndTargets()
		{
			using (FormHarness ui = new FormHarness())
			{
				ui.Get<TextBox>("webURL").Text = "http://www.example.com";
				ui.Get<TextBox>("homepage").Text = "index.asp";
				ComboBox aliases = ui.Get<ComboBox>("AliasCombo");
				aliases.Text = "http://example.com/?lang=en&id=2";
				ui.Click("addAlias");
				ComboBox targets = ui.Get<ComboBox>("targetCombo");
				targets.Text = "order.asp?id=1&step=2";
				ui.Click("targetAdd");
				ui.Click("targetAdd");
				targets.Text = "download.htm";
				ui.Click("targetAdd");

				Assert.Equal("http://www.example.com", ui.Text("webPrimaryName"));
				Assert.Equal("index.asp", ui.Text("webHomePage"));
				Assert.Equal("http://example.com/?lang=en&id=2", ui.Text("aliases/webAlias"));
				Assert.Single(aliases.Items);
				Assert.Equal("order.asp?id=1&step=2", ui.Text("targets/target"));
				Assert.Equal(2, ui.Count("targets/target"));
				Assert.Equal(2, targets.Items.Count);

				targets.Text = "order.asp?id=1&step=2";
				ui.Click("targetRemove");
				Assert.Equal("download.htm", ui.Text("targets/target"));
				Assert.Equal(1, ui.Count("targets/target"));
				Assert.Equal(new object[] { "download.htm" }, targets.Items.Cast<object>());
			}
		}

		/// <summary>
		/// Fixed start and end dates from the pickers, or a rolling number of days.
		/// </summary>
		[Fact]
		public void DatesTabSetsFixedOrRollingDates()
		{
			using (FormHarness ui = new FormHarness())
			{
				ui.Get<TabControl>("configTabs").SelectedTab = ui.Get<TabPage>("dateTab");
				DateTimePicker start = ui.Get<DateTimePicker>("startDatePicker");
				ui.Get<RadioButton>("fixedDates").Checked = true;
				Assert.Equal(0, ui.Count("daterange/rollingdays"));
				Assert.Equal(start.Value.ToLongDateString(), ui.Text("daterange/startDate"));
				Assert.Equal(ui.Get<DateTimePicker>("endDatePicker").Value.ToLongDateString(), ui.Text("daterange/endDate"));
				start.Value = new DateTime(2026, 2, 1);
				Assert.Equal(new DateTime(2026, 2, 1).ToLongDateString(), ui.Text("daterange/startDate"));

				ui.Get<NumericUpDown>("rollingDayCount").Value = 30;
				ui.Get<RadioButton>("rollingDates").Checked = true;
				Assert.Equal(0, ui.Count("daterange/startDate"));
				Assert.Equal("30", ui.Text("daterange/rollingdays"));
				ui.Get<NumericUpDown>("rollingDayCount").Value = 60;
				Assert.Equal("60", ui.Text("daterange/rollingdays"));
			}
		}

		/// <summary>
		/// Single addresses and ranges are excluded once each, a bad address is refused, and
		/// a removed range leaves the configuration.
		/// </summary>
		[Fact]
		public void ExcludeTabAddsAndRemovesAddressesAndRanges()
		{
			using (FormHarness ui = new FormHarness())
			{
				TextBox from = ui.Get<TextBox>("textFromIP");
				from.Text = "10.0.0.12";
				Assert.Empty(ui.Click("excludeAdd"));
				from.Text = "10.0.0.1";
				Assert.Empty(ui.Click("excludeAdd"));
				Assert.Equal(new string[] { "Ip address/range already excluded!" }, ui.Click("excludeAdd"));
				from.Text = "not an address";
				Assert.Equal(new string[] { "Incorrect or empty 'from' IP address!" }, ui.Click("excludeAdd"));
				Assert.Equal(2, ui.Count("exclusions/ipaddress"));
				Assert.Equal(1, ui.Count("exclusions/ipaddress[text()='10.0.0.1']"));

				ui.Get<CheckBox>("checkRangeIP").Checked = true;
				from.Text = "192.168.1.1";
				ui.Get<TextBox>("textToIp").Text = "192.168.1.20";
				Assert.Empty(ui.Click("excludeAdd"));
				Assert.Equal("192.168.1.1", ui.Text("exclusions/iprange/ipaddress[1]"));
				Assert.Equal("192.168.1.20", ui.Text("exclusions/iprange/ipaddress[2]"));

				ComboBox excluded = ui.Get<ComboBox>("excludeIPCombo");
				excluded.SelectedItem = "192.168.1.1 - 192.168.1.20";
				ui.Click("excludeRemove");
				Assert.Equal(0, ui.Count("exclusions/iprange"));
				Assert.Equal(2, excluded.Items.Count);
			}
		}

		/// <summary>
		/// An opened file fills every control and becomes the configuration; a second one
		/// replaces all of it.
		/// </summary>
		[Fact]
		public void OpenConfigFillsTheControlsAndReplacesTheConfiguration()
		{
			using (FormHarness ui = new FormHarness())
			{
				DateTime start = new DateTime(2026, 3, 1);
				DateTime end = new DateTime(2026, 5, 31);
				string first = Write("first.xml", "<analysis><webPrimaryName>http://www.example.com</webPrimaryName>"
					+ "<aliases><webAlias>http://example.com</webAlias><webAlias>http://www.example.org</webAlias></aliases>"
					+ "<logFiles><logfilespec><logspecpath>/var/log/web</logspecpath><logspecname>ex*.log</logspecname></logfilespec></logFiles>"
					+ "<daterange><startDate>" + start.ToLongDateString() + "</startDate><endDate>" + end.ToLongDateString() + "</endDate></daterange>"
					+ "<functions><createWebTrees /><createTrends>t.htm</createTrends><createUsageDiagram>u.htm</createUsageDiagram>"
					+ "<createPathsToTargetDiagram>p.htm</createPathsToTargetDiagram><createCountryAnalysis>c.htm</createCountryAnalysis></functions>"
					+ "<targets><target>order.asp</target><target>download.htm</target></targets><webHomePage>index.asp</webHomePage>"
					+ "<logTree>l.xml</logTree><webTree>w.xml</webTree><trendsTree>tr.xml</trendsTree><report>r.htm</report>"
					+ "<exclusions><iprange><ipaddress>192.168.1.1</ipaddress><ipaddress>192.168.1.20</ipaddress></iprange>"
					+ "<ipaddress>10.0.0.1</ipaddress></exclusions><format>W3C</format></analysis>");

				ui.Click("openConfig", first);

				Assert.True(ui.Get<RadioButton>("wildcardfiles").Checked);
				Assert.Equal("/var/log/web", ui.Get<TextBox>("filepath").Text);
				Assert.Equal("ex*.log", ui.Get<TextBox>("filespecname").Text);
				Assert.True(ui.Get<RadioButton>("fixedDates").Checked);
				Assert.Equal(start, ui.Get<DateTimePicker>("startDatePicker").Value.Date);
				Assert.Equal(end, ui.Get<DateTimePicker>("endDatePicker").Value.Date);
				Assert.True(ui.Get<CheckBox>("trendBox").Checked);
				Assert.Equal("u.htm", ui.Get<TextBox>("usageDest").Text);
				Assert.Equal("p.htm", ui.Get<TextBox>("targetDest").Text);
				Assert.True(ui.Get<CheckBox>("countryBox").Checked);
				Assert.False(ui.Get<CheckBox>("popBox").Checked);
				Assert.Equal("index.asp", ui.Get<TextBox>("homepage").Text);
				Assert.Equal("r.htm", ui.Get<TextBox>("reportDest").Text);
				Assert.Equal(2, ui.Get<ComboBox>("AliasCombo").Items.Count);
				Assert.Equal(new object[] { "order.asp", "download.htm" }, ui.Get<ComboBox>("targetCombo").Items.Cast<object>());
				Assert.Equal(new object[] { "192.168.1.1 - 192.168.1.20", "10.0.0.1" }, ui.Get<ComboBox>("excludeIPCombo").Items.Cast<object>());
				Assert.True(ui.Get<RadioButton>("selectIIS").Checked);
				Assert.Equal(Shape(Load(first)), Shape(ui.Configuration));

				string second = Write("second.xml", "<analysis><webPrimaryName>http://b.example</webPrimaryName><aliases />"
					+ "<logFiles><logFile>/logs/a.log</logFile><logFile>/logs/b.log</logFile></logFiles>"
					+ "<daterange><rollingdays>45</rollingdays></daterange><functions><createSearchTermsAnalysis>s.htm</createSearchTermsAnalysis></functions>"
					+ "<targets /><webHomePage>default.asp</webHomePage><logTree>weblog.xml</logTree><webTree>webmap.xml</webTree>"
					+ "<trendsTree>webtrends.xml</trendsTree><report>report.htm</report><format>NCSA</format></analysis>");

				ui.Click("openConfig", second);

				Assert.True(ui.Get<RadioButton>("fixedfiles").Checked);
				Assert.Equal("", ui.Get<TextBox>("filepath").Text);
				Assert.True(ui.Get<RadioButton>("rollingDates").Checked);
				Assert.Equal(45, ui.Get<NumericUpDown>("rollingDayCount").Value);
				Assert.False(ui.Get<CheckBox>("basicBox").Checked);
				Assert.False(ui.Get<CheckBox>("trendBox").Checked);
				Assert.True(ui.Get<CheckBox>("searchBox").Checked);
				Assert.Equal("s.htm", ui.Get<TextBox>("searchDest").Text);
				Assert.Empty(ui.Get<ComboBox>("AliasCombo").Items);
				Assert.Empty(ui.Get<ComboBox>("targetCombo").Items);
				Assert.Empty(ui.Get<ComboBox>("excludeIPCombo").Items);
				Assert.True(ui.Get<RadioButton>("selectApache").Checked);
				Assert.Equal(Shape(Load(second)), Shape(ui.Configuration));
			}
		}

		/// <summary>
		/// The first save asks for a file, a later one overwrites it without asking, and the
		/// file opened again gives the same configuration.
		/// </summary>
		[Fact]
		public void SaveConfigAsksOnceThenOverwritesTheSameFile()
		{
			using (FormHarness ui = new FormHarness())
			{
				string file = Path.Combine(folder, "site.xml");
				ui.Get<TextBox>("webURL").Text = "http://www.example.com";
				ui.Click("saveConfig", file);
				Assert.Equal("http://www.example.com", Load(file).SelectSingleNode("analysis/webPrimaryName").InnerText);

				ui.Get<TextBox>("homepage").Text = "index.asp";
				// A dialog opened now would be cancelled, and nothing saved.
				ui.Click("saveConfig");
				Assert.Equal("index.asp", Load(file).SelectSingleNode("analysis/webHomePage").InnerText);

				string saved = Shape(ui.Configuration);
				ui.Click("newConfig");
				ui.Click("openConfig", file);
				Assert.Equal(saved, Shape(ui.Configuration));
			}
		}

		/// <summary>
		/// After a browse, which lets its dialog name a file that does not exist, Open config.
		/// still refuses a missing file and keeps the configuration.
		/// </summary>
		[Fact]
		public void OpenConfigRefusesAMissingFileAfterABrowse()
		{
			using (FormHarness ui = new FormHarness())
			{
				string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
				ui.Click("browseReportDest", missing);
				Assert.Equal(missing, ui.Text("report"));

				List<string> messages = ui.Click("openConfig", missing);
				Assert.Single(messages);
				Assert.Equal(missing, ui.Text("report"));
			}
		}

		/// <summary>
		/// Each element's name and text in document order, so that an empty element reads the same
		/// however it is written.
		/// </summary>
		private static string Shape(XmlDocument document)
		{
			return string.Join("|", document.SelectNodes("//*").Cast<XmlNode>().Select(node => node.Name + "=" + node.SelectSingleNode("text()")?.Value));
		}

		private string Write(string name, string text)
		{
			string file = Path.Combine(folder, name);
			File.WriteAllText(file, text);
			return file;
		}

		private static XmlDocument Load(string file)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			return document;
		}

		private const string XlogKey = @"SOFTWARE\talvinor\XLog";
		private static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XLogBatch.exe");

		/// <summary>
		/// After a save to a folder whose name has a space, Run Xlog starts the batch
		/// processor found in the registry, which writes the report page of what was configured.
		/// </summary>
		[Fact]
		public void RunXlogStartsTheBatchProcessorOnTheSavedFile()
		{
			using (FormHarness ui = new FormHarness())
			{
				object old = SetRuntime(StandIn);
				try
				{
					ui.Get<CheckBox>("usageBox").Checked = true;
					ui.Click("saveConfig", Path.Combine(folder, "site config.xml"));
					Assert.Empty(ui.Click("runXlog"));

					string report = Path.Combine(folder, "report.htm");
					string page = "";
					for (int wait = 0; wait < 300 && !page.Contains("</html>"); wait++)
					{
						Thread.Sleep(100);
						if (File.Exists(report))
							page = File.ReadAllText(report);
					}
					Assert.Contains("site config.xml", page);
					Assert.Contains("<td>createWebTrees</td>", page);
					Assert.Contains("<td>createUsageDiagram</td><td>usage.htm</td>", page);
				}
				finally
				{
					SetRuntime(old);
				}
			}
		}

		/// <summary>
		/// With no runtime in the registry Run Xlog asks for the executable, stores nothing
		/// when that is cancelled after another dialog's use, else stores the one chosen, then
		/// refuses to run a configuration that was never saved.
		/// </summary>
		[Fact]
		public void RunXlogAsksForTheBatchProcessorOnceAndRefusesWhileUnsaved()
		{
			using (FormHarness ui = new FormHarness())
			{
				object old = SetRuntime(null);
				try
				{
					ui.Click("browseReportDest", Path.Combine(folder, "report.htm"));
					Assert.Equal(new string[] { "You must select a valid executable!", "Please save the configuration file before running Xlog" }, ui.Click("runXlog"));
					Assert.Null(Registry.LocalMachine.OpenSubKey(XlogKey).GetValue("runtime"));
					List<string> messages = ui.Click("runXlog", StandIn);
					Assert.Equal(new string[] { "Please save the configuration file before running Xlog" }, messages);
					Assert.Equal(StandIn, Registry.LocalMachine.OpenSubKey(XlogKey).GetValue("runtime"));
				}
				finally
				{
					SetRuntime(old);
				}
			}
		}

		/// <summary>
		/// Sets, or with null removes, the registry's runtime value, and returns what it was.
		/// </summary>
		private static object SetRuntime(object path)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(XlogKey);
			object old = key.GetValue("runtime");
			if (path == null)
				key.DeleteValue("runtime", false);
			else
				key.SetValue("runtime", path);
			key.Close();
			return old;
		}
	}
}
