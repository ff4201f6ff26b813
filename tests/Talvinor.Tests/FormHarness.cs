// Windows Forms under Mono is not safe from several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Talvinor.Tests
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml;
	using Talvinor.XlogControl;
	using Xunit;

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
			return (T)Field(Form, field);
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

		/// <summary>
		/// Runs the action while a timer answers each modal dialog that it opens, as a user would: a
		/// file dialog of the form's gets the next of the answers typed in and accepted (it is
		/// cancelled when none is left), a message box is read and closed. Returns the messages.
		/// </summary>
		public List<string> Answer(Action action, params string[] answers)
		{
			List<string> messages = new List<string>();
			Queue<string> left = new Queue<string>(answers);
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Closing a form while walking the live collection throws.
				foreach (Form open in new ArrayList(Application.OpenForms))
				{
					if (open.GetType().Name == "MessageBoxForm" && open.Visible)
					{
						messages.Add((string)Field(open, "msgbox_text"));
						open.Close();
						return;
					}
				}
				foreach (string name in new string[] { "openFileDialog1", "openFileDialog2", "saveFileDialog1" })
				{
					FileDialog dialog = Get<FileDialog>(name);
					if (!((Form)Field(dialog, "form")).Visible)
						continue;
					Button button = (Button)Field(dialog, left.Count == 0 ? "cancelButton" : "openSaveButton");
					if (left.Count > 0)
					{
						// Mono's dialog refuses a file while the folder it shows is missing, so it is
						// first shown the answer's folder, as a user goes there.
						string answer = left.Dequeue();
						string folder = Path.GetDirectoryName(answer.Trim('"').Split('"')[0]);
						object view = Field(dialog, "mwfFileView");
						view.GetType().GetMethod("ChangeDirectory", new Type[] { typeof(object), typeof(string), typeof(string) })
							.Invoke(view, new object[] { null, folder, null });
						((ComboBox)Field(dialog, "fileNameComboBox")).Text = answer;
					}
					// Clicked once this tick is over, since the dialog may open a message box.
					button.BeginInvoke((MethodInvoker)button.PerformClick);
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Empty(left);
			return messages;
		}

		/// <summary>
		/// Brings the button's tab to the front and clicks it, answering the dialogs it opens as
		/// Answer does.
		/// </summary>
		public List<string> Click(string button, params string[] answers)
		{
			Button target = Get<Button>(button);
			for (Control parent = target.Parent; parent != null; parent = parent.Parent)
			{
				if (parent is TabPage)
					((TabControl)parent.Parent).SelectedTab = (TabPage)parent;
			}
			return Answer(delegate { target.PerformClick(); }, answers);
		}

		private static object Field(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (field != null)
					return field.GetValue(owner);
			}
			return null;
		}
	}
}
