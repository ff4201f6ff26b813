namespace Talvinor.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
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
