/*
 * Classes for use with XmlSerializer that map a geographiclist document. The root holds region
 * elements, and regions can nest further regions and countries. Each region and country carries a
 * session count and a percentage for three periods: overall, the last seven days and the last
 * thirty days.
 */
using System.Xml.Serialization;
using System.Xml;

namespace Talvinor.xlogbatch
{
    [System.Xml.Serialization.XmlRootAttribute("geographiclist", Namespace = "", IsNullable = false)]
    public class geographiclist
    {
        [System.Xml.Serialization.XmlElementAttribute("region")]
        public region[] region;
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class region
    {
        public string name;

        /// <summary>
        /// Declaring the type as xsd:integer with a string field keeps the element's full text,
        /// since xsd:integer has no size limit and could overflow an int.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string sessions;

        public double percent;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string sevendaysessions;

        public double sevendaypercent;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string thirtydaysessions;

        public double thirtydaypercent;

        /// <summary>
        /// The field is named region1 because C# forbids a member named like its enclosing class,
        /// while the attribute still maps it to nested "region" elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("region")]
        public region[] region1;

        [System.Xml.Serialization.XmlElementAttribute("country")]
        public country[] country;
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class country
    {
        /// <summary>
        /// Only countries carry a code in addition to a name.
        /// </summary>
        public string code;

        public string name;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string sessions;

        public double percent;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string sevendaysessions;

        public double sevendaypercent;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string thirtydaysessions;

        public double thirtydaypercent;
    }
}
