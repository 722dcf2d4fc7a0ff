/*
 * A user control that shows one cable section of the document, its type in Ohm per length and its
 * length, and writes user edits back to the model. On Load it fills the localized labels and
 * caption, then SetProperties fetches the section at ComponentsIndex from ParentDoc, picks metric
 * or imperial units, converts the model values into the boxes and marks errors; UpdateControl
 * repeats that refresh. When a box is validated with changed text, its handler stores the
 * converted value in the model and asks the doc to recompute if computing is enabled. Hovering a
 * box shows its tool tip, value and unit in the main form's status bar.
 */
namespace _9499.GUI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// Edits one trunk section: cable type and length. Section n+1 leads to trunk participant n;
	/// section 0 (host to power supply) belongs to the host in FF.
	/// </summary>
	public class CableFragmentControl : System.Windows.Forms.UserControl
	{
		#region Declaration

		private System.Windows.Forms.Label                 caption;
		private System.Windows.Forms.Label                 labelType;
		private System.Windows.Forms.Label                 labelTypeUnit;
		private System.Windows.Forms.Label                 labelLength;
		private System.Windows.Forms.Label                 labelLengthUnit;
		private NumericTextBox                             cableType;
		private NumericTextBox                             cableLength;
		private System.Windows.Forms.ErrorProvider         errorProvider1;
		private System.Windows.Forms.ToolTip               toolTip1;
		private System.ComponentModel.IContainer           components;
		/// <summary>
		/// Section being edited. SetProperties replaces it from the doc on every refresh, so a
		/// value assigned through CableFragmentObject lasts only until the next Load or
		/// UpdateControl.
		/// </summary>
		private TM.CableFragmentObject                     cableFragmentObject = null; // Model
		private Doc                                        myDoc = null;
		/// <summary>
		/// Position of the section in the doc, also shown in the caption; HostControl sets 0, the
		/// host-to-supply section.
		/// </summary>
		private int                                        index = 0;
		/// <summary>
		/// Holds a single entry, English, which is read only in the constructor.
		/// </summary>
		private Hashtable                                  langHash = null;
		private ResourceManager                            rm = null;

		#endregion

		#region Constructor & Dispose

		public CableFragmentControl()
		{
			InitializeComponent();
			rm                                         = new ResourceManager(typeof(CableFragmentControl));
			langHash                                   = new Hashtable();
			langHash.Add("English",                      new System.Globalization.CultureInfo("en"));
			// This sets the UI culture of the whole current thread, not just of this control, so
			// every later resource lookup on the thread that gives no culture uses English.
			System.Threading.Thread.CurrentThread.CurrentUICulture  = (System.Globalization.CultureInfo) langHash["English"];
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.caption = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.labelTypeUnit = new System.Windows.Forms.Label();
			this.labelLength = new System.Windows.Forms.Label();
			this.labelLengthUnit = new System.Windows.Forms.Label();
			this.cableType = new NumericTextBox();
			this.cableLength = new NumericTextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// caption
			// 
			this.caption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.caption.Location = new System.Drawing.Point(2, 2);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(186, 18);
			this.caption.TabIndex = 10;
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(2, 24);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(50, 22);
			this.labelType.TabIndex = 11;
			this.labelType.Text = "Cable";
			this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cableType
			// 
			this.cableType.AllowNegative = false;
			this.cableType.Location = new System.Drawing.Point(54, 24);
			this.cableType.Name = "cableType";
			this.cableType.NumericPrecision = 4;
			this.cableType.NumericScaleOnFocus = 1;
			this.cableType.NumericScaleOnLostFocus = 1;
			this.cableType.Size = new System.Drawing.Size(44, 21);
			this.cableType.TabIndex = 1;
			this.cableType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cableType.ZeroIsValid = true;
			this.cableType.Validated += new System.EventHandler(this.cableType_Validated);
			this.cableType.MouseHover += new System.EventHandler(this.cableType_MouseHover);
			this.cableType.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelTypeUnit
			// 
			this.labelTypeUnit.Font = new System.Drawing.Font("Arial", 7.8F);
			this.labelTypeUnit.Location = new System.Drawing.Point(100, 24);
			this.labelTypeUnit.Name = "labelTypeUnit";
			this.labelTypeUnit.Size = new System.Drawing.Size(90, 22);
			this.labelTypeUnit.TabIndex = 12;
			this.labelTypeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLength
			// 
			this.labelLength.Location = new System.Drawing.Point(2, 50);
			this.labelLength.Name = "labelLength";
			this.labelLength.Size = new System.Drawing.Size(50, 22);
			this.labelLength.TabIndex = 13;
			this.labelLength.Text = "Length";
			this.labelLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cableLength
			// 
			this.cableLength.AllowNegative = false;
			this.cableLength.Location = new System.Drawing.Point(54, 50);
			this.cableLength.Name = "cableLength";
			this.cableLength.NumericPrecision = 5;
			this.cableLength.NumericScaleOnFocus = 1;
			this.cableLength.NumericScaleOnLostFocus = 1;
			this.cableLength.Size = new System.Drawing.Size(44, 21);
			this.cableLength.TabIndex = 2;
			this.cableLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cableLength.ZeroIsValid = true;
			this.cableLength.Validated += new System.EventHandler(this.cableLength_Validated);
			this.cableLength.MouseHover += new System.EventHandler(this.cableLength_MouseHover);
			this.cableLength.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelLengthUnit
			// 
			this.labelLengthUnit.Location = new System.Drawing.Point(100, 50);
			this.labelLengthUnit.Name = "labelLengthUnit";
			this.labelLengthUnit.Size = new System.Drawing.Size(40, 22);
			this.labelLengthUnit.TabIndex = 14;
			this.labelLengthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// CableFragmentControl
			// 
			this.Controls.Add(this.caption);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.cableType);
			this.Controls.Add(this.labelTypeUnit);
			this.Controls.Add(this.labelLength);
			this.Controls.Add(this.cableLength);
			this.Controls.Add(this.labelLengthUnit);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "CableFragmentControl";
			this.Size = new System.Drawing.Size(192, 78);
			this.Load += new System.EventHandler(this.CableFragmentControl_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Properties

		public TM.CableFragmentObject CableFragmentObject
		{
			get { return cableFragmentObject; }
			set { cableFragmentObject = value; }
		}

		public Doc ParentDoc
		{
			get { return myDoc; }
			set { myDoc = value; }
		}

		public int ComponentsIndex
		{
			get { return index; }
			set { index = value; }
		}

		public string CableName
		{
			get { return caption.Text; }
			set { caption.Text = value; }
		}

		/// <summary>
		/// Ohm/km in the model; the box shows Ohm/1000 ft while the project is imperial.
		/// </summary>
		public double Type
		{
			get
			{
				// The displayed value goes back through OhmFeetToOhmKm only in an imperial
				// project, so the model receives Ohm/km whichever system the box shows.
				double value = Convert.ToDouble(cableType.Text);
				if(IsImperial)
				{
					value = TM.ConvertUnits.OhmFeetToOhmKm(value);
				}
				return value;
			}
			set
			{
				// Model to display: a model value in Ohm/km goes through OhmKmToOhmFeet before it
				// is written into the box, but only while the project is imperial.
				if(IsImperial)
				{
					value = TM.ConvertUnits.OhmKmToOhmFeet(value);
				}
				cableType.Text = value.ToString();
			}
		}

		/// <summary>
		/// Metres in the model; the box shows feet while the project is imperial.
		/// </summary>
		public double Length
		{
			// Same round trip as Type: for a model length of 100 m in an imperial project, the
			// setter writes MetersToFeet(100) into the box, and this getter passes the box text
			// back through FeetToMeters.
			get
			{
				double value = Convert.ToDouble(cableLength.Text);
				if(IsImperial)
				{
					value = TM.ConvertUnits.FeetToMeters(value);
				}
				return value;
			}
			set
			{
				if(IsImperial)
				{
					value = TM.ConvertUnits.MetersToFeet(value);
				}
				cableLength.Text = value.ToString();
			}
		}

		private bool IsImperial
		{
			// Decided by segment label data 0 alone; without a doc the control treats the project
			// as metric.
			get { return myDoc != null && myDoc.GetSegmentLabelData(0).MeasureSystem == Doc.ImperialAsString; }
		}

		#endregion

		#region Set-Methods

		public void SetComponentCaption(int componentIndex)
		{
			// The index is appended after a space, so index 0 shows the resource caption text
			// followed by " 0".
			CableName = rm.GetString("caption.Text") + " " + componentIndex.ToString();
		}

		public void UpdateControl()
		{
			SetProperties();
		}

		private void SetProperties()
		{
			if(ParentDoc != null)
			{
				// Reloads the section on every call; with no doc or no section for this index the
				// boxes keep their old contents.
				CableFragmentObject = ParentDoc.GetCableFragmentData(ComponentsIndex);
				if(CableFragmentObject != null)
				{
					// The unit labels use the same IsImperial test as the Type and Length setters,
					// so the label always matches the units of the value beside it.
					labelTypeUnit.Text = "[" + (IsImperial ? Doc.UnitOhmOver1000FootAsString : Doc.UnitOhmOverKmAsString) + "]";
					labelLengthUnit.Text = "[" + (IsImperial ? Doc.UnitFootAsString : Doc.UnitMetreAsString) + "]";
					Type = CableFragmentObject.Type;
					Length = CableFragmentObject.Length;
					// Errors come last because SetErorrs reads the section that was just loaded.
					SetErorrs();
				}
			}
		}

		#endregion

		#region Error-Handling

		private void SetErorrs()
		{
			// Both boxes are cleared first so that an error the model no longer reports
			// disappears; codes not listed below leave the boxes clear.
			errorProvider1.SetError(cableType, "");
			errorProvider1.SetError(cableLength, "");
			for(int i = 0; i < CableFragmentObject.CableFragmentError.Count; i++)
			{
				TM.ErrorsEnum errCode = (TM.ErrorsEnum)CableFragmentObject.CableFragmentError[i];
				switch(errCode)
				{
					case TM.ErrorsEnum.tmCableFragmentTypeRange:
					case TM.ErrorsEnum.tmCableFragmentTypeRangeI:
						// Negative padding pulls the icon 15 pixels toward the box. The message is
						// looked up in the resources under the enum name, and a later code for the
						// same box replaces an earlier message.
						errorProvider1.SetIconPadding(cableType, -15);
						errorProvider1.SetError(cableType, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmCableFragmentLengthRange:
					case TM.ErrorsEnum.tmCableFragmentLengthRangeI:
					case TM.ErrorsEnum.tmCableFragment0LengthRange:
					case TM.ErrorsEnum.tmCableFragment0LengthRangeI:
					case TM.ErrorsEnum.tmSpurLengthExceededError:
						errorProvider1.SetIconPadding(cableLength, -15);
						errorProvider1.SetError(cableLength, rm.GetString(errCode.ToString()));
						break;
				}
			}
		}

		#endregion

		#region Event Handling

		private void CableFragmentControl_Load(object sender, System.EventArgs e)
		{
			labelType.Text = rm.GetString("labelType.Text");
			labelLength.Text = rm.GetString("labelLength.Text");
			toolTip1.SetToolTip(this.cableType, rm.GetString("cableType.ToolTip"));
			toolTip1.SetToolTip(this.cableLength, rm.GetString("cableLength.ToolTip"));
			// Caption and values are filled here, so ParentDoc and ComponentsIndex must already be
			// set at Load, otherwise SetProperties fills nothing until UpdateControl is called.
			SetComponentCaption(ComponentsIndex);
			SetProperties();
		}

		private void cableType_Validated(object sender, System.EventArgs e)
		{
			// Writes back only when IsTextCanged is true; the Type getter has already converted
			// the text to Ohm/km.
			if(CableFragmentObject != null && cableType.IsTextCanged)
			{
				CableFragmentObject.Type = this.Type;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateCableFragmentData(true);
				}
			}
		}

		private void cableLength_Validated(object sender, System.EventArgs e)
		{
			if(CableFragmentObject != null && cableLength.IsTextCanged)
			{
				CableFragmentObject.Length = this.Length;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateCableFragmentData(true);
				}
			}
		}

		#endregion

		#region MaindFrame Status Bar Helper Methodes

		private void cableType_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				// Passes the tool tip text, the box's current text and the unit label text,
				// brackets included.
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("cableType.ToolTip"), (sender as Control).Text, labelTypeUnit.Text);
			}
		}

		private void cableLength_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("cableLength.ToolTip"), (sender as Control).Text, labelLengthUnit.Text);
			}
		}

		private void control_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		#endregion
	}
}
