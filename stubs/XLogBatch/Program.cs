//*************************************************************************
//** A stand-in for the XLog batch processor, which is not part of this
//** repository. It does no log analysis: it reads the configuration file it
//** is given and writes the report page that the configuration names.
//*************************************************************************

namespace XLogBatch
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Xml;

	class Program
	{
		/// <summary>
		/// XLogBatch.exe "configuration file": writes a plain report page listing the configuration
		/// file and each element under functions with its output page.
		/// </summary>
		static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("Usage: XLogBatch.exe \"<configuration file>\"");
				return 1;
			}
			try
			{
				string configFile = Path.GetFullPath(args[0]);
				XmlDocument configuration = new XmlDocument();
				configuration.Load(configFile);

				StringBuilder page = new StringBuilder();
				page.Append("<html><head><title>XLog report</title></head><body>\n<h1>XLog report</h1>\n");
				page.Append("<p>Configuration: " + WebUtility.HtmlEncode(configFile) + "</p>\n");
				page.Append("<table>\n<tr><th>Function</th><th>Output page</th></tr>\n");
				foreach (XmlNode function in configuration.DocumentElement.SelectNodes("functions/*"))
					page.Append("<tr><td>" + function.Name + "</td><td>" + WebUtility.HtmlEncode(function.InnerText) + "</td></tr>\n");
				page.Append("</table>\n</body></html>\n");

				// A relative report name is taken from the configuration file's folder.
				string report = Path.Combine(Path.GetDirectoryName(configFile), configuration.DocumentElement.SelectSingleNode("report").InnerText);
				File.WriteAllText(report, page.ToString());
				Console.WriteLine("Report written to " + report);
				return 0;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Can't process " + args[0] + ": " + ex.Message);
				return 1;
			}
		}
	}
}
