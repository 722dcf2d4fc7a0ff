namespace _9499.GUI
{
	using System.Windows.Forms;

	/// <summary>
	/// A combo box whose selection the mouse wheel does not change, so scrolling the segment
	/// screen cannot switch a type by accident.
	/// </summary>
	public class ComboBoxWithoutMouseWheel : System.Windows.Forms.ComboBox
	{
		public ComboBoxWithoutMouseWheel()
		{
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			HandledMouseEventArgs handled = e as HandledMouseEventArgs;
			if (handled != null)
			{
				handled.Handled = true;
			}
		}
	}
}
