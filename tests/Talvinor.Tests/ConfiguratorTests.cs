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

	public class ConfiguratorTests
	{
		/// <summary>
		/// Job 1: the window opens on the default configuration, shown in the preview pane.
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
		/// Job 2: New config. puts every control and the configuration back to the defaults, and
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
		/// Job 9: the site's URL and home page are stored as typed; aliases and targets are added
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
		/// Job 11: single addresses and ranges are excluded once each, a bad address is refused, and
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
		/// Job 3: after a browse, which lets its dialog name a file that does not exist, Open config.
		/// still refuses a missing file and keeps the configuration.
		/// </summary>
		[Fact]
		public void OpenConfigRefusesAMissingFileAfterABrowse()
		{
			using (FormHarness ui = new FormHarness())
			{
				string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
				ui.Click("BrowseReportDest", missing);
				Assert.Equal(missing, ui.Text("report"));

				List<string> messages = ui.Click("button1", missing);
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

		private const string XlogKey = @"SOFTWARE\talvinor\XLog";
		private static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XLogBatch.exe");

		/// <summary>
		/// Job 5: after a save to a folder whose name has a space, Run Xlog starts the batch
		/// processor found in the registry, which writes the report page of what was configured.
		/// </summary>
		[Fact]
		public void RunXlogStartsTheBatchProcessorOnTheSavedFile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "xlog run " + Guid.NewGuid());
			Directory.CreateDirectory(folder);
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
					Directory.Delete(folder, true);
				}
			}
		}

		/// <summary>
		/// Job 5: with no runtime in the registry Run Xlog asks for the executable and stores it,
		/// then refuses to run a configuration that was never saved.
		/// </summary>
		[Fact]
		public void RunXlogAsksForTheBatchProcessorOnceAndRefusesWhileUnsaved()
		{
			using (FormHarness ui = new FormHarness())
			{
				object old = SetRuntime(null);
				try
				{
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
