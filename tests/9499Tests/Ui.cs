using System;
using System.Reflection;
using System.Windows.Forms;

namespace _9499.Tests
{
	/// <summary>
	/// Drives controls as a user does: focus a box, type, leave it.
	/// </summary>
	public static class Ui
	{
		public static T Find<T>(Control root, string name) where T : Control
		{
			Control[] found = root.Controls.Find(name, true);
			return found.Length > 0 ? (T)found[0] : null;
		}

		public static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { e });
		}

		public static void Type(Control box, string text)
		{
			Raise(box, "OnEnter", EventArgs.Empty);
			box.Text = text;
			Raise(box, "OnValidated", EventArgs.Empty);
		}

		/// <summary>
		/// Clicks the button with the given text on the next message box that opens.
		/// </summary>
		public static void AnswerMessageBox(string button)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					foreach (Control control in form.Controls)
					{
						if (control is Button && control.Text == button)
						{
							timer.Dispose();
							((Button)control).PerformClick();
							return;
						}
					}
				}
			};
			timer.Start();
		}

		public static bool KeyRefused(Control box, char key)
		{
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			Raise(box, "OnKeyPress", e);
			return e.Handled;
		}
	}
}
