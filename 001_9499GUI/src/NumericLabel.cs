namespace _9499.GUI
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A label that shows a number, given as its Text, with Precision decimals.
	/// </summary>
	public class NumericLabel : System.Windows.Forms.Label
	{
		private int precision = 1;

		public NumericLabel()
		{
		}

		public int Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				double number;
				if (Double.TryParse(value, out number))
				{
					base.Text = number.ToString("F" + Precision.ToString());
				}
				else
				{
					base.Text = value;
				}
			}
		}
	}
}
