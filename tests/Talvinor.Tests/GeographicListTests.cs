/*
 * Checks that XmlSerializer writes a geographiclist of one region, holding a sub-region with two
 * countries, and reads it back with the nesting, the array order, the double percent and the
 * string fields intact.
 */
namespace Talvinor.Tests
{
	using System.IO;
	using System.Xml.Serialization;
	using Talvinor.xlogbatch;
	using Xunit;

	public class GeographicListTests
	{
		/// <summary>
		/// A region holding a sub-region with two countries survives XmlSerializer both ways.
		/// </summary>
		[Fact]
		public void NestedRegionsAndCountriesAreWrittenAndReadBack()
		{
			country first = new country();
			first.code = "fr";
			first.sessions = "120";
			country second = new country();
			second.code = "es";
			second.sessions = "80";
			region inner = new region();
			inner.name = "Western Europe";
			inner.percent = 62.5;
			inner.country = new country[] { first, second };
			region outer = new region();
			outer.name = "Europe";
			outer.region1 = new region[] { inner };
			geographiclist list = new geographiclist();
			list.region = new region[] { outer };

			XmlSerializer serializer = new XmlSerializer(typeof(geographiclist));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, list);
			// The written text is checked before it is deserialized, so a failure here points at
			// writing rather than reading.
			Assert.Contains("<region>", writer.ToString());
			geographiclist read = (geographiclist)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.Single(read.region);
			// Assert.Single returns the one element it found, so readInner is the deserialized
			// Western Europe region.
			region readInner = Assert.Single(read.region[0].region1);
			Assert.Equal("Western Europe", readInner.name);
			Assert.Equal(62.5, readInner.percent);
			Assert.Equal(2, readInner.country.Length);
			// Index 1 checks the array order: "es" was the second country written.
			Assert.Equal("es", readInner.country[1].code);
			Assert.Equal("80", readInner.country[1].sessions);
		}
	}
}
