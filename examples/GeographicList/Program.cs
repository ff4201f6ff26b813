/*
 * Builds a geographiclist holding one region, whose region1 holds a sub-region that holds two
 * countries. It serializes the list to XML text with XmlSerializer and prints that text. It then
 * deserializes the same text and prints one country read back from the nested arrays.
 */
namespace GeographicList
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using Talvinor.xlogbatch;

	/// <summary>
	/// Writes a country analysis with a region, a sub-region and two countries, then reads it back.
	/// </summary>
	class Program
	{
		static void Main()
		{
			country france = new country();
			france.code = "fr";
			france.name = "France";
			france.sessions = "120";
			france.percent = 60.0;
			country spain = new country();
			spain.code = "es";
			spain.name = "Spain";
			spain.sessions = "80";
			spain.percent = 40.0;

			region western = new region();
			western.name = "Western Europe";
			western.sessions = "200";
			western.percent = 100.0;
			// Sessions are strings and percent is a double; the region's 200 sessions match the
			// countries' 120 + 80.
			western.country = new country[] { france, spain };

			region europe = new region();
			europe.name = "Europe";
			europe.sessions = "200";
			europe.percent = 100.0;
			// A sub-region goes in region1, not in country, which puts western one level below
			// europe.
			europe.region1 = new region[] { western };

			geographiclist list = new geographiclist();
			list.region = new region[] { europe };

			XmlSerializer serializer = new XmlSerializer(typeof(geographiclist));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, list);
			Console.WriteLine(writer.ToString());

			// The same serializer reads the text just written; region[0].region1[0].country[0]
			// walks europe, then western, then france, so the line prints "France has 120
			// sessions".
			geographiclist readBack = (geographiclist)serializer.Deserialize(new StringReader(writer.ToString()));
			country first = readBack.region[0].region1[0].country[0];
			Console.WriteLine();
			Console.WriteLine("Read back: " + first.name + " has " + first.sessions + " sessions");
		}
	}
}
