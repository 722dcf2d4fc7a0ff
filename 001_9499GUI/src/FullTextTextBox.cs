/*
 * A fixed-size modal dialog with one text box of at most 40 characters: the caller sets FullText,
 * calls ShowDialog and reads FullText back after OK, which Enter also triggers, while Escape
 * cancels.
 */
namespace _9499.GUI
{
	using System.Windows.Forms;

	/// <summary>
	/// Small modal dialog that shows and edits a tag in full length.
	/// </summary>
	public class FullTextTextBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox fullText;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FullTextTextBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.fullText = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fullText
			// 
			this.fullText.Location = new System.Drawing.Point(8, 8);
			this.fullText.MaxLength = 40;
			this.fullText.Name = "fullText";
			this.fullText.Size = new System.Drawing.Size(336, 21);
			this.fullText.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(188, 38);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(269, 38);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// FullTextTextBox
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(352, 70);
			this.Controls.Add(this.fullText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FullTextTextBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		public string FullText
		{
			get { return fullText.Text; }
			set { fullText.Text = value; }
		}
	}
}
