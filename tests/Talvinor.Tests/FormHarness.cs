// Windows Forms under Mono is not safe from several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Talvinor.Tests
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml;
	using Talvinor.XlogControl;

	/// <summary>
	/// Drives a Form1, built as Main builds it, the way a user does: controls are set, buttons clicked.
	/// </summary>
	public class FormHarness : IDisposable
	{
		public Form1 Form;

		public FormHarness()
		{
			Form = new Form1();
			Form.Show();
		}

		public void Dispose()
		{
			Form.Dispose();
		}

		/// <summary>
		/// One of the form's controls, or its configuration document, by its field name.
		/// </summary>
		public T Get<T>(string field)
		{
			return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public XmlDocument Configuration
		{
			get { return Get<XmlDocument>("configuration"); }
		}

		/// <summary>
		/// The text of the first node that the XPath selects in the configuration, or null.
		/// </summary>
		public string Text(string xpath)
		{
			XmlNode node = Configuration.DocumentElement.SelectSingleNode(xpath);
			return node == null ? null : node.InnerText;
		}

		public int Count(string xpath)
		{
			return Configuration.DocumentElement.SelectNodes(xpath).Count;
		}
	}
}
