/*
 * A user control that shows the document's first host, with its tag, type, operating current,
 * terminator and redundancy settings and its computed voltage and current, beside an embedded
 * CableFragmentControl for section 0. Load localizes the texts, passes ParentDoc and index 0 to
 * that child and fills the fields through SetProperties; UpdateControl refreshes host and child
 * together. Each edit handler writes one value into the HostObject and, while the doc's
 * EnableComputing is true, calls UpdateHostData. The updating flag keeps model-to-view loading
 * from being taken as user edits. Hovering a field shows its tool tip, value and unit in the main
 * form's status bar.
 */
namespace _9499.GUI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// The FF host: tag, operating current, terminator and redundancy, with its computed voltage
	/// and current. Trunk section 0, from the host to the power supply, is edited here too.
	/// </summary>
	public class HostControl : System.Windows.Forms.UserControl
	{
		#region Declaration

		private System.Windows.Forms.Panel                 panel1;
		private System.Windows.Forms.Label                 caption;
		private System.Windows.Forms.Label                 labelTag;
		private System.Windows.Forms.TextBox               hostTag;
		private System.Windows.Forms.Label                 labelType;
		private System.Windows.Forms.Label                 hostType;
		private System.Windows.Forms.Label                 labelCurrent;
		private NumericTextBox                             operatingCurrent;
		private System.Windows.Forms.Label                 labelCurrentUnit;
		private System.Windows.Forms.CheckBox              terminator;
		private System.Windows.Forms.CheckBox              redundant;
		private System.Windows.Forms.Label                 labelActualVoltage;
		private NumericLabel                               actualVoltage;
		private System.Windows.Forms.Label                 labelActualCurrent;
		private NumericLabel                               actualCurrent;
		/// <summary>
		/// Edits trunk section 0; it receives ParentDoc and index 0 in HostControl_Load.
		/// </summary>
		private _9499.GUI.CableFragmentControl             cableFragmentControl1;
		private System.Windows.Forms.ErrorProvider         errorProvider1;
		private System.Windows.Forms.ToolTip               toolTip1;
		private System.ComponentModel.IContainer           components;
		private TM.HostObject                              hostObject = null; // Model
		private Doc                                        myDoc = null;
		/// <summary>
		/// True while SetProperties copies the model into the check boxes, so their CheckedChanged
		/// handlers do not write the same values back and start a recompute.
		/// </summary>
		private bool                                       updating = false;
		private Hashtable                                  langHash = null;
		private ResourceManager                            rm = null;

		#endregion

		#region Constructor & Dispose

		public HostControl()
		{
			InitializeComponent();
			rm                                         = new ResourceManager(typeof(HostControl));
			langHash                                   = new Hashtable();
			langHash.Add("English",                      new System.Globalization.CultureInfo("en"));
			// As in CableFragmentControl, this switches the UI culture of the whole current thread
			// to English.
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.caption = new System.Windows.Forms.Label();
			this.labelTag = new System.Windows.Forms.Label();
			this.hostTag = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.hostType = new System.Windows.Forms.Label();
			this.labelCurrent = new System.Windows.Forms.Label();
			this.operatingCurrent = new NumericTextBox();
			this.labelCurrentUnit = new System.Windows.Forms.Label();
			this.terminator = new System.Windows.Forms.CheckBox();
			this.redundant = new System.Windows.Forms.CheckBox();
			this.labelActualVoltage = new System.Windows.Forms.Label();
			this.actualVoltage = new NumericLabel();
			this.labelActualCurrent = new System.Windows.Forms.Label();
			this.actualCurrent = new NumericLabel();
			this.cableFragmentControl1 = new _9499.GUI.CableFragmentControl();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Silver;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.caption);
			this.panel1.Controls.Add(this.labelTag);
			this.panel1.Controls.Add(this.hostTag);
			this.panel1.Controls.Add(this.labelType);
			this.panel1.Controls.Add(this.hostType);
			this.panel1.Controls.Add(this.labelCurrent);
			this.panel1.Controls.Add(this.operatingCurrent);
			this.panel1.Controls.Add(this.labelCurrentUnit);
			this.panel1.Controls.Add(this.terminator);
			this.panel1.Controls.Add(this.redundant);
			this.panel1.Controls.Add(this.labelActualVoltage);
			this.panel1.Controls.Add(this.actualVoltage);
			this.panel1.Controls.Add(this.labelActualCurrent);
			this.panel1.Controls.Add(this.actualCurrent);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 150);
			this.panel1.TabIndex = 0;
			// 
			// caption
			// 
			this.caption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.caption.Location = new System.Drawing.Point(4, 2);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(262, 18);
			this.caption.TabIndex = 20;
			this.caption.Text = "Host";
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelTag
			// 
			this.labelTag.Location = new System.Drawing.Point(4, 22);
			this.labelTag.Name = "labelTag";
			this.labelTag.Size = new System.Drawing.Size(110, 22);
			this.labelTag.TabIndex = 21;
			this.labelTag.Text = "Tag-No:";
			this.labelTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// hostTag
			// 
			this.hostTag.Location = new System.Drawing.Point(116, 22);
			this.hostTag.MaxLength = 40;
			this.hostTag.Name = "hostTag";
			this.hostTag.Size = new System.Drawing.Size(150, 21);
			this.hostTag.TabIndex = 1;
			this.hostTag.Validated += new System.EventHandler(this.hostTag_Validated);
			this.hostTag.DoubleClick += new System.EventHandler(this.hostTag_DoubleClick);
			this.hostTag.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.hostTag.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(4, 46);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(110, 20);
			this.labelType.TabIndex = 22;
			this.labelType.Text = "Type:";
			this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// hostType
			// 
			this.hostType.Location = new System.Drawing.Point(116, 46);
			this.hostType.Name = "hostType";
			this.hostType.Size = new System.Drawing.Size(150, 20);
			this.hostType.TabIndex = 23;
			this.hostType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCurrent
			// 
			this.labelCurrent.Location = new System.Drawing.Point(4, 68);
			this.labelCurrent.Name = "labelCurrent";
			this.labelCurrent.Size = new System.Drawing.Size(110, 22);
			this.labelCurrent.TabIndex = 24;
			this.labelCurrent.Text = "Operating current";
			this.labelCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// operatingCurrent
			// 
			this.operatingCurrent.AllowNegative = false;
			this.operatingCurrent.Location = new System.Drawing.Point(116, 68);
			this.operatingCurrent.Name = "operatingCurrent";
			this.operatingCurrent.NumericPrecision = 4;
			this.operatingCurrent.NumericScaleOnFocus = 1;
			this.operatingCurrent.NumericScaleOnLostFocus = 1;
			this.operatingCurrent.Size = new System.Drawing.Size(56, 21);
			this.operatingCurrent.TabIndex = 2;
			this.operatingCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.operatingCurrent.ZeroIsValid = true;
			this.operatingCurrent.Validated += new System.EventHandler(this.operatingCurrent_Validated);
			this.operatingCurrent.Tag = "mA";
			this.operatingCurrent.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.operatingCurrent.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelCurrentUnit
			// 
			this.labelCurrentUnit.Location = new System.Drawing.Point(174, 68);
			this.labelCurrentUnit.Name = "labelCurrentUnit";
			this.labelCurrentUnit.Size = new System.Drawing.Size(40, 22);
			this.labelCurrentUnit.TabIndex = 25;
			this.labelCurrentUnit.Text = "[mA]";
			this.labelCurrentUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// terminator
			// 
			this.terminator.Location = new System.Drawing.Point(4, 92);
			this.terminator.Name = "terminator";
			this.terminator.Size = new System.Drawing.Size(110, 22);
			this.terminator.TabIndex = 3;
			this.terminator.Text = "Terminator";
			this.terminator.CheckedChanged += new System.EventHandler(this.terminator_CheckedChanged);
			// 
			// redundant
			// 
			this.redundant.Location = new System.Drawing.Point(116, 92);
			this.redundant.Name = "redundant";
			this.redundant.Size = new System.Drawing.Size(150, 22);
			this.redundant.TabIndex = 4;
			this.redundant.Text = "Redundant";
			this.redundant.CheckedChanged += new System.EventHandler(this.redundant_CheckedChanged);
			// 
			// labelActualVoltage
			// 
			this.labelActualVoltage.Location = new System.Drawing.Point(4, 118);
			this.labelActualVoltage.Name = "labelActualVoltage";
			this.labelActualVoltage.Size = new System.Drawing.Size(24, 24);
			this.labelActualVoltage.TabIndex = 26;
			this.labelActualVoltage.Text = "V";
			this.labelActualVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// actualVoltage
			// 
			this.actualVoltage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.actualVoltage.Location = new System.Drawing.Point(30, 118);
			this.actualVoltage.Name = "actualVoltage";
			this.actualVoltage.Precision = 1;
			this.actualVoltage.Size = new System.Drawing.Size(56, 24);
			this.actualVoltage.TabIndex = 27;
			this.actualVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.actualVoltage.Tag = "V";
			this.actualVoltage.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.actualVoltage.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelActualCurrent
			// 
			this.labelActualCurrent.Location = new System.Drawing.Point(116, 118);
			this.labelActualCurrent.Name = "labelActualCurrent";
			this.labelActualCurrent.Size = new System.Drawing.Size(30, 24);
			this.labelActualCurrent.TabIndex = 28;
			this.labelActualCurrent.Text = "mA";
			this.labelActualCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// actualCurrent
			// 
			this.actualCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.actualCurrent.Location = new System.Drawing.Point(148, 118);
			this.actualCurrent.Name = "actualCurrent";
			this.actualCurrent.Precision = 1;
			this.actualCurrent.Size = new System.Drawing.Size(56, 24);
			this.actualCurrent.TabIndex = 29;
			this.actualCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.actualCurrent.Tag = "mA";
			this.actualCurrent.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.actualCurrent.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// cableFragmentControl1
			// 
			this.cableFragmentControl1.ComponentsIndex = 0;
			this.cableFragmentControl1.Location = new System.Drawing.Point(282, 36);
			this.cableFragmentControl1.Name = "cableFragmentControl1";
			this.cableFragmentControl1.Size = new System.Drawing.Size(192, 78);
			this.cableFragmentControl1.TabIndex = 5;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// HostControl
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cableFragmentControl1);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "HostControl";
			this.Size = new System.Drawing.Size(476, 172);
			this.Load += new System.EventHandler(this.HostControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.HostControl_Paint);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Properties

		public TM.HostObject HostObject
		{
			get { return hostObject; }
			set { hostObject = value; }
		}

		public Doc ParentDoc
		{
			get { return myDoc; }
			set { myDoc = value; }
		}

		public string HostTage
		{
			get { return hostTag.Text; }
			set { hostTag.Text = value; }
		}

		public string Type
		{
			get { return hostType.Text; }
			set { hostType.Text = value; }
		}

		public double OperatingCurrent
		{
			// Parsed as is, with no unit conversion; the unit label shows mA.
			get { return Convert.ToDouble(operatingCurrent.Text); }
			set { operatingCurrent.Text = value.ToString(); }
		}

		public double ActualVoltage
		{
			get { return Convert.ToDouble(actualVoltage.Text); }
			set { actualVoltage.Text = value.ToString(); }
		}

		public double ActualCurrent
		{
			get { return Convert.ToDouble(actualCurrent.Text); }
			set { actualCurrent.Text = value.ToString(); }
		}

		#endregion

		#region Set-Methods

		public void UpdateControl()
		{
			SetProperties();
			// The child needs its own refresh because SetProperties covers only the host fields.
			cableFragmentControl1.UpdateControl();
		}

		private void SetProperties()
		{
			if(ParentDoc != null)
			{
				// Only the first host, index 0, is shown.
				HostObject = ParentDoc.GetHostData(0);
				if(HostObject != null)
				{
					// Set before the check boxes change so that terminator_CheckedChanged and
					// redundant_CheckedChanged ignore these assignments.
					updating = true;
					HostTage = HostObject.TagName;
					Type = HostObject.Type;
					OperatingCurrent = HostObject.OperatingCurrent;
					terminator.Checked = HostObject.Terminator;
					redundant.Checked = HostObject.Redundant;
					ActualVoltage = HostObject.ActualVoltage;
					ActualCurrent = HostObject.ActualCurrent;
					// Computed values are hidden while the document reports an error.
					actualVoltage.Visible = !ParentDoc.FoundError;
					actualCurrent.Visible = !ParentDoc.FoundError;
					updating = false;
					// Runs after updating is cleared and reads the host just loaded.
					SetErorrs();
				}
			}
		}

		#endregion

		#region Error-Handling

		private void SetErorrs()
		{
			// Clears the three fields that can carry an error here; tag, type and redundancy never
			// get one.
			errorProvider1.SetError(operatingCurrent, "");
			errorProvider1.SetError(terminator, "");
			errorProvider1.SetError(actualVoltage, "");
			for(int i = 0; i < HostObject.HostError.Count; i++)
			{
				TM.ErrorsEnum errCode = (TM.ErrorsEnum)HostObject.HostError[i];
				switch(errCode)
				{
					case TM.ErrorsEnum.tmHostOperatingCurrentRange:
						// Messages are looked up by enum name, and a later code for the same field
						// replaces an earlier message.
						errorProvider1.SetError(operatingCurrent, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmHostTerminatorMissing:
					case TM.ErrorsEnum.tmHostTooManyTerminators:
						errorProvider1.SetError(terminator, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmTrunkUndervoltageError:
					case TM.ErrorsEnum.tmCheckTrunkUndervoltageError:
						errorProvider1.SetError(actualVoltage, rm.GetString(errCode.ToString()));
						break;
				}
			}
		}

		#endregion

		#region Event Handling

		private void HostControl_Load(object sender, System.EventArgs e)
		{
			caption.Text = rm.GetString("caption.Text");
			labelTag.Text = rm.GetString("labelTag.Text");
			labelType.Text = rm.GetString("labelType.Text");
			labelCurrent.Text = rm.GetString("labelCurrent.Text");
			terminator.Text = rm.GetString("terminator.Text");
			redundant.Text = rm.GetString("redundant.Text");
			toolTip1.SetToolTip(this.hostTag, rm.GetString("hostTag.ToolTip"));
			toolTip1.SetToolTip(this.operatingCurrent, rm.GetString("operatingCurrent.ToolTip"));
			toolTip1.SetToolTip(this.terminator, rm.GetString("terminator.ToolTip"));
			toolTip1.SetToolTip(this.redundant, rm.GetString("redundant.ToolTip"));
			toolTip1.SetToolTip(this.actualVoltage, rm.GetString("actualVoltage.ToolTip"));
			toolTip1.SetToolTip(this.actualCurrent, rm.GetString("actualCurrent.ToolTip"));
			// The child reads the doc only once ParentDoc is set, and UpdateControl refreshes it
			// later together with the host.
			cableFragmentControl1.ParentDoc = ParentDoc;
			cableFragmentControl1.ComponentsIndex = 0;
			SetProperties();
		}

		private void HostControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Trunk section 0 runs from the host down to the power supply.
			Pen myPen = new Pen(System.Drawing.Color.Black, 3);
			// A 3-pixel line at x=116, the column of the input fields, from the panel's bottom to
			// the control's bottom: at the designer size that runs from y=150 to y=172.
			e.Graphics.DrawLine(myPen, 116f, panel1.Bottom, 116f, this.Height);
		}

		private void hostTag_Validated(object sender, System.EventArgs e)
		{
			// Compares the text with the model instead of using an IsTextCanged flag, and passes
			// false to UpdateHostData, while every other host edit passes true.
			if(HostObject != null && HostObject.TagName != HostTage)
			{
				HostObject.TagName = HostTage;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateHostData(false);
				}
			}
		}

		private void operatingCurrent_Validated(object sender, System.EventArgs e)
		{
			if(HostObject != null && operatingCurrent.IsTextCanged)
			{
				// Only changed text is written back, and the value is stored without conversion.
				HostObject.OperatingCurrent = this.OperatingCurrent;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateHostData(true);
				}
			}
		}

		private void terminator_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignored while SetProperties is loading values, so only user clicks reach the model.
			if(!updating && HostObject != null)
			{
				HostObject.Terminator = terminator.Checked;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateHostData(true);
				}
			}
		}

		private void redundant_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!updating && HostObject != null)
			{
				HostObject.Redundant = redundant.Checked;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateHostData(true);
				}
			}
		}

		private void hostTag_DoubleClick(object sender, System.EventArgs e)
		{
			FullTextTextBox full = new FullTextTextBox();
			full.Text = rm.GetString("hostTag.ToolTip");
			full.FullText = hostTag.Text;
			// On OK the text goes into hostTag only; the model gets it later through
			// hostTag_Validated, the one place that sets TagName.
			if(full.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				hostTag.Text = full.FullText;
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			full.Dispose();
		}

		#endregion

		#region MaindFrame Status Bar Helper Methodes

		/// <summary>
		/// The status bar shows the field's tool tip, its text and the unit kept in its Tag.
		/// </summary>
		private void control_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				Control control = (Control)sender;
				// The resource key is built from the control name: hovering actualVoltage looks up
				// "actualVoltage.ToolTip" and passes "V" from its Tag, while hostTag has no Tag,
				// so its unit is null.
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString(control.Name + ".ToolTip"), control.Text, (string)control.Tag);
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
