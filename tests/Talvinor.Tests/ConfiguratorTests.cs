namespace Talvinor.Tests
{
	using System.Windows.Forms;
	using System.Xml;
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
	}
}
