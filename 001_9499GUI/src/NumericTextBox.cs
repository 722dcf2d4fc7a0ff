namespace _9499.GUI
{
	using System;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// A text box that takes only a number: digits, one decimal separator and, where allowed, a
	/// leading minus. NumericPrecision limits the digits before the separator and
	/// NumericScaleOnFocus the digits after it while the user types.
	/// </summary>
	public class NumericTextBox : System.Windows.Forms.TextBox
	{
		private bool allowNegative = false;
		private bool zeroIsValid = true;
		private int numericPrecision = 10;
		private int numericScaleOnFocus = 2;
		private int numericScaleOnLostFocus = 2;
		private string textOnEnter = null;

		public NumericTextBox()
		{
		}

		public bool AllowNegative
		{
			get { return allowNegative; }
			set { allowNegative = value; }
		}

		public bool ZeroIsValid
		{
			get { return zeroIsValid; }
			set { zeroIsValid = value; }
		}

		public int NumericPrecision
		{
			get { return numericPrecision; }
			set { numericPrecision = value; }
		}

		public int NumericScaleOnFocus
		{
			get { return numericScaleOnFocus; }
			set { numericScaleOnFocus = value; }
		}

		public int NumericScaleOnLostFocus
		{
			get { return numericScaleOnLostFocus; }
			set { numericScaleOnLostFocus = value; }
		}

		public double NumericValue
		{
			set { Text = value.ToString(); }
		}

		/// <summary>
		/// True when the text differs from the text the box had when it got the focus; false
		/// once the change has been validated.
		/// </summary>
		public bool IsTextCanged
		{
			get { return textOnEnter != null && Text != textOnEnter; }
		}

		protected override void OnEnter(EventArgs e)
		{
			textOnEnter = Text;
			base.OnEnter(e);
		}

		/// <summary>
		/// A text that is not a number (empty, a lone minus or separator) becomes 0 before the
		/// Validated handlers read it.
		/// </summary>
		protected override void OnValidated(EventArgs e)
		{
			double value;
			if(!Double.TryParse(Text, out value))
			{
				Text = "0";
			}
			base.OnValidated(e);
			textOnEnter = null;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar))
			{
				string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
				string newText = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
				int sepPos = newText.IndexOf(separator);
				string intPart = (sepPos < 0) ? newText : newText.Substring(0, sepPos);
				string decPart = (sepPos < 0) ? "" : newText.Substring(sepPos + separator.Length);
				if (AllowNegative && intPart.StartsWith("-"))
				{
					intPart = intPart.Substring(1);
				}
				if (!IsDigits(intPart) || !IsDigits(decPart) || intPart.Length > NumericPrecision || decPart.Length > NumericScaleOnFocus)
				{
					e.Handled = true;
				}
			}
			base.OnKeyPress(e);
		}

		private static bool IsDigits(string text)
		{
			foreach (char c in text)
			{
				if (!Char.IsDigit(c))
				{
					return false;
				}
			}
			return true;
		}
	}
}
