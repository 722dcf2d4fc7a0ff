/*
 * Shows and edits a document's power supply or coupling device. On Load the control fills its
 * labels and tool tips from resources and lists the PowerSupplyTypes entries in its type box. It
 * then copies the model from ParentDoc.GetPowerSupplyData(0) into its fields and marks the errors
 * that the model reports. Edits flow the other way: each handler writes one value into the model
 * and, when ParentDoc.EnableComputing is set, calls UpdatePowerSupplyData. That call passes true
 * for every change except a tag change. The updating flag stops the change handlers from writing
 * values back while the model is being displayed. PowerSupplyTypes must be assigned before Load,
 * because the type list is filled only once.
 */
namespace _9499.GUI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// The power supply (FF) or coupling device (PA). A type chosen from the catalogue brings its
	/// idle voltage, nominal current and source resistance; idle voltage and nominal current can
	/// then be edited and are range-checked by the technical module.
	/// </summary>
	public class PowerSupplyControl : System.Windows.Forms.UserControl
	{
		#region Declaration

		private System.Windows.Forms.Label                 caption;
		private System.Windows.Forms.Label                 labelType;
		private ComboBoxWithoutMouseWheel                  psType;
		private System.Windows.Forms.Label                 labelTag;
		private System.Windows.Forms.TextBox               psTag;
		private System.Windows.Forms.Label                 labelIdleVoltage;
		private NumericTextBox                             idleVoltage;
		private System.Windows.Forms.Label                 labelIdleVoltageUnit;
		private System.Windows.Forms.Label                 labelNominalCurrent;
		private NumericTextBox                             nominalCurrent;
		private System.Windows.Forms.Label                 labelNominalCurrentUnit;
		private System.Windows.Forms.Label                 labelSourceResistance;
		private NumericLabel                               sourceResistance;
		private System.Windows.Forms.Label                 labelSourceResistanceUnit;
		private System.Windows.Forms.CheckBox              terminator;
		private System.Windows.Forms.CheckBox              redundant;
		private System.Windows.Forms.CheckBox              hostMasterIntegrated;
		private System.Windows.Forms.Label                 labelActualVoltage;
		private NumericLabel                               actualVoltage;
		private System.Windows.Forms.Label                 labelActualCurrent;
		private NumericLabel                               actualCurrent;
		private System.Windows.Forms.ErrorProvider         errorProvider1;
		private System.Windows.Forms.ToolTip               toolTip1;
		private System.ComponentModel.IContainer           components;
		/// <summary>
		/// Replaced on every SetProperties by the document's current object, so edits always write
		/// into the document's own instance.
		/// </summary>
		private TM.PowerSupplyObject                       powerSupplyObject = null; // Model
		/// <summary>
		/// Copied into the type box once, on Load; replacing the list afterwards does not change
		/// the items shown.
		/// </summary>
		private ArrayList                                  aPowerSupplyTypes = new ArrayList();
		private Doc                                        myDoc = null;
		private bool                                       hMIntegrated = false;
		/// <summary>
		/// True while model values are written into the controls, so that SelectedIndexChanged and
		/// CheckedChanged leave the model alone.
		/// </summary>
		private bool                                       updating = false;
		/// <summary>
		/// Holds a single entry, English.
		/// </summary>
		private Hashtable                                  langHash = null;
		private ResourceManager                            rm = null;

		#endregion

		#region Constructor & Dispose

		public PowerSupplyControl()
		{
			InitializeComponent();
			// Label texts, tool tips and error messages are all looked up by key in this control's
			// resources.
			rm                                         = new ResourceManager(typeof(PowerSupplyControl));
			langHash                                   = new Hashtable();
			langHash.Add("English",                      new System.Globalization.CultureInfo("en"));
			// Sets the UI culture for the whole thread, so every later resource lookup on this
			// thread uses English, not only this control's.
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
		/// <summary>
		/// While the user types, idleVoltage takes at most 3 digits before the separator and 2
		/// after it, so 24.55 is accepted and 1000 is refused. nominalCurrent takes 4 and 1, so
		/// 1234.5 is accepted. Each field's Tag holds the unit that the status bar shows.
		/// hostMasterIntegrated cannot be clicked, takes no tab stop and starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.caption = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.psType = new ComboBoxWithoutMouseWheel();
			this.labelTag = new System.Windows.Forms.Label();
			this.psTag = new System.Windows.Forms.TextBox();
			this.labelIdleVoltage = new System.Windows.Forms.Label();
			this.idleVoltage = new NumericTextBox();
			this.labelIdleVoltageUnit = new System.Windows.Forms.Label();
			this.labelNominalCurrent = new System.Windows.Forms.Label();
			this.nominalCurrent = new NumericTextBox();
			this.labelNominalCurrentUnit = new System.Windows.Forms.Label();
			this.labelSourceResistance = new System.Windows.Forms.Label();
			this.sourceResistance = new NumericLabel();
			this.labelSourceResistanceUnit = new System.Windows.Forms.Label();
			this.terminator = new System.Windows.Forms.CheckBox();
			this.redundant = new System.Windows.Forms.CheckBox();
			this.hostMasterIntegrated = new System.Windows.Forms.CheckBox();
			this.labelActualVoltage = new System.Windows.Forms.Label();
			this.actualVoltage = new NumericLabel();
			this.labelActualCurrent = new System.Windows.Forms.Label();
			this.actualCurrent = new NumericLabel();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// caption
			// 
			this.caption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.caption.Location = new System.Drawing.Point(4, 4);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(262, 18);
			this.caption.TabIndex = 20;
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(4, 28);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(60, 22);
			this.labelType.TabIndex = 21;
			this.labelType.Text = "Type:";
			this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// psType
			// 
			this.psType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.psType.Location = new System.Drawing.Point(66, 28);
			this.psType.Name = "psType";
			this.psType.Size = new System.Drawing.Size(198, 23);
			this.psType.TabIndex = 1;
			this.psType.SelectedIndexChanged += new System.EventHandler(this.psType_SelectedIndexChanged);
			this.psType.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.psType.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelTag
			// 
			this.labelTag.Location = new System.Drawing.Point(4, 56);
			this.labelTag.Name = "labelTag";
			this.labelTag.Size = new System.Drawing.Size(60, 22);
			this.labelTag.TabIndex = 22;
			this.labelTag.Text = "Tag-No:";
			this.labelTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// psTag
			// 
			this.psTag.Location = new System.Drawing.Point(66, 56);
			this.psTag.MaxLength = 40;
			this.psTag.Name = "psTag";
			this.psTag.Size = new System.Drawing.Size(198, 21);
			this.psTag.TabIndex = 2;
			this.psTag.Validated += new System.EventHandler(this.psTag_Validated);
			this.psTag.DoubleClick += new System.EventHandler(this.psTag_DoubleClick);
			this.psTag.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.psTag.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelIdleVoltage
			// 
			this.labelIdleVoltage.Location = new System.Drawing.Point(4, 84);
			this.labelIdleVoltage.Name = "labelIdleVoltage";
			this.labelIdleVoltage.Size = new System.Drawing.Size(140, 22);
			this.labelIdleVoltage.TabIndex = 23;
			this.labelIdleVoltage.Text = "Idle voltage";
			this.labelIdleVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// idleVoltage
			// 
			this.idleVoltage.AllowNegative = false;
			this.idleVoltage.Location = new System.Drawing.Point(146, 84);
			this.idleVoltage.Name = "idleVoltage";
			this.idleVoltage.NumericPrecision = 3;
			this.idleVoltage.NumericScaleOnFocus = 2;
			this.idleVoltage.NumericScaleOnLostFocus = 1;
			this.idleVoltage.Size = new System.Drawing.Size(56, 21);
			this.idleVoltage.TabIndex = 3;
			this.idleVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.idleVoltage.ZeroIsValid = true;
			this.idleVoltage.Validated += new System.EventHandler(this.idleVoltage_Validated);
			this.idleVoltage.Tag = "V";
			this.idleVoltage.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.idleVoltage.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelIdleVoltageUnit
			// 
			this.labelIdleVoltageUnit.Location = new System.Drawing.Point(204, 84);
			this.labelIdleVoltageUnit.Name = "labelIdleVoltageUnit";
			this.labelIdleVoltageUnit.Size = new System.Drawing.Size(60, 22);
			this.labelIdleVoltageUnit.TabIndex = 24;
			this.labelIdleVoltageUnit.Text = "[V]";
			this.labelIdleVoltageUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelNominalCurrent
			// 
			this.labelNominalCurrent.Location = new System.Drawing.Point(4, 110);
			this.labelNominalCurrent.Name = "labelNominalCurrent";
			this.labelNominalCurrent.Size = new System.Drawing.Size(140, 22);
			this.labelNominalCurrent.TabIndex = 25;
			this.labelNominalCurrent.Text = "Nominal current";
			this.labelNominalCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nominalCurrent
			// 
			this.nominalCurrent.AllowNegative = false;
			this.nominalCurrent.Location = new System.Drawing.Point(146, 110);
			this.nominalCurrent.Name = "nominalCurrent";
			this.nominalCurrent.NumericPrecision = 4;
			this.nominalCurrent.NumericScaleOnFocus = 1;
			this.nominalCurrent.NumericScaleOnLostFocus = 1;
			this.nominalCurrent.Size = new System.Drawing.Size(56, 21);
			this.nominalCurrent.TabIndex = 4;
			this.nominalCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nominalCurrent.ZeroIsValid = true;
			this.nominalCurrent.Validated += new System.EventHandler(this.nominalCurrent_Validated);
			this.nominalCurrent.Tag = "mA";
			this.nominalCurrent.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.nominalCurrent.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelNominalCurrentUnit
			// 
			this.labelNominalCurrentUnit.Location = new System.Drawing.Point(204, 110);
			this.labelNominalCurrentUnit.Name = "labelNominalCurrentUnit";
			this.labelNominalCurrentUnit.Size = new System.Drawing.Size(60, 22);
			this.labelNominalCurrentUnit.TabIndex = 26;
			this.labelNominalCurrentUnit.Text = "[mA]";
			this.labelNominalCurrentUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSourceResistance
			// 
			this.labelSourceResistance.Location = new System.Drawing.Point(4, 136);
			this.labelSourceResistance.Name = "labelSourceResistance";
			this.labelSourceResistance.Size = new System.Drawing.Size(140, 22);
			this.labelSourceResistance.TabIndex = 27;
			this.labelSourceResistance.Text = "Source resistance";
			this.labelSourceResistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sourceResistance
			// 
			this.sourceResistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.sourceResistance.Location = new System.Drawing.Point(146, 136);
			this.sourceResistance.Name = "sourceResistance";
			this.sourceResistance.Precision = 1;
			this.sourceResistance.Size = new System.Drawing.Size(56, 22);
			this.sourceResistance.TabIndex = 28;
			this.sourceResistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSourceResistanceUnit
			// 
			this.labelSourceResistanceUnit.Location = new System.Drawing.Point(204, 136);
			this.labelSourceResistanceUnit.Name = "labelSourceResistanceUnit";
			this.labelSourceResistanceUnit.Size = new System.Drawing.Size(60, 22);
			this.labelSourceResistanceUnit.TabIndex = 29;
			this.labelSourceResistanceUnit.Text = "[Ohm]";
			this.labelSourceResistanceUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// terminator
			// 
			this.terminator.Location = new System.Drawing.Point(4, 164);
			this.terminator.Name = "terminator";
			this.terminator.Size = new System.Drawing.Size(120, 22);
			this.terminator.TabIndex = 5;
			this.terminator.Text = "Terminator";
			this.terminator.CheckedChanged += new System.EventHandler(this.terminator_CheckedChanged);
			// 
			// redundant
			// 
			this.redundant.Location = new System.Drawing.Point(146, 164);
			this.redundant.Name = "redundant";
			this.redundant.Size = new System.Drawing.Size(118, 22);
			this.redundant.TabIndex = 6;
			this.redundant.Text = "Redundant";
			this.redundant.CheckedChanged += new System.EventHandler(this.redundant_CheckedChanged);
			// 
			// hostMasterIntegrated
			// 
			this.hostMasterIntegrated.AutoCheck = false;
			this.hostMasterIntegrated.Location = new System.Drawing.Point(4, 190);
			this.hostMasterIntegrated.Name = "hostMasterIntegrated";
			this.hostMasterIntegrated.Size = new System.Drawing.Size(260, 22);
			this.hostMasterIntegrated.TabIndex = 30;
			this.hostMasterIntegrated.TabStop = false;
			this.hostMasterIntegrated.Text = "Host master integrated";
			this.hostMasterIntegrated.Visible = false;
			// 
			// labelActualVoltage
			// 
			this.labelActualVoltage.Location = new System.Drawing.Point(4, 222);
			this.labelActualVoltage.Name = "labelActualVoltage";
			this.labelActualVoltage.Size = new System.Drawing.Size(140, 24);
			this.labelActualVoltage.TabIndex = 31;
			this.labelActualVoltage.Text = "Actual voltage [V]";
			this.labelActualVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// actualVoltage
			// 
			this.actualVoltage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.actualVoltage.Location = new System.Drawing.Point(146, 222);
			this.actualVoltage.Name = "actualVoltage";
			this.actualVoltage.Precision = 1;
			this.actualVoltage.Size = new System.Drawing.Size(56, 24);
			this.actualVoltage.TabIndex = 32;
			this.actualVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.actualVoltage.Tag = "V";
			this.actualVoltage.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.actualVoltage.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// labelActualCurrent
			// 
			this.labelActualCurrent.Location = new System.Drawing.Point(4, 250);
			this.labelActualCurrent.Name = "labelActualCurrent";
			this.labelActualCurrent.Size = new System.Drawing.Size(140, 24);
			this.labelActualCurrent.TabIndex = 33;
			this.labelActualCurrent.Text = "Actual current [mA]";
			this.labelActualCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// actualCurrent
			// 
			this.actualCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.actualCurrent.Location = new System.Drawing.Point(146, 250);
			this.actualCurrent.Name = "actualCurrent";
			this.actualCurrent.Precision = 1;
			this.actualCurrent.Size = new System.Drawing.Size(56, 24);
			this.actualCurrent.TabIndex = 34;
			this.actualCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.actualCurrent.Tag = "mA";
			this.actualCurrent.MouseHover += new System.EventHandler(this.control_MouseHover);
			this.actualCurrent.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// PowerSupplyControl
			// 
			this.BackColor = System.Drawing.Color.Silver;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.caption);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.psType);
			this.Controls.Add(this.labelTag);
			this.Controls.Add(this.psTag);
			this.Controls.Add(this.labelIdleVoltage);
			this.Controls.Add(this.idleVoltage);
			this.Controls.Add(this.labelIdleVoltageUnit);
			this.Controls.Add(this.labelNominalCurrent);
			this.Controls.Add(this.nominalCurrent);
			this.Controls.Add(this.labelNominalCurrentUnit);
			this.Controls.Add(this.labelSourceResistance);
			this.Controls.Add(this.sourceResistance);
			this.Controls.Add(this.labelSourceResistanceUnit);
			this.Controls.Add(this.terminator);
			this.Controls.Add(this.redundant);
			this.Controls.Add(this.hostMasterIntegrated);
			this.Controls.Add(this.labelActualVoltage);
			this.Controls.Add(this.actualVoltage);
			this.Controls.Add(this.labelActualCurrent);
			this.Controls.Add(this.actualCurrent);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "PowerSupplyControl";
			this.Size = new System.Drawing.Size(272, 282);
			this.Load += new System.EventHandler(this.PowerSupplyControl_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Properties

		public TM.PowerSupplyObject PowerSupplyObject
		{
			get { return powerSupplyObject; }
			set { powerSupplyObject = value; }
		}

		public ArrayList PowerSupplyTypes
		{
			get { return aPowerSupplyTypes; }
			set { aPowerSupplyTypes = value; }
		}

		public Doc ParentDoc
		{
			get { return myDoc; }
			set { myDoc = value; }
		}

		/// <summary>
		/// The size of the drawn supply box; the segment screen draws the trunk line from its
		/// centre.
		/// </summary>
		public Size ActualSize
		{
			get { return this.Size; }
		}

		public string ComponentName
		{
			get { return caption.Text; }
			set { caption.Text = value; }
		}

		public string Type
		{
			get { return psType.Text; }
			set { psType.Text = value; }
		}

		public string TagName
		{
			get { return psTag.Text; }
			set { psTag.Text = value; }
		}

		public double IdleVoltage
		{
			get { return Convert.ToDouble(idleVoltage.Text); }
			set { idleVoltage.Text = value.ToString(); }
		}

		public double NominalCurrent
		{
			get { return Convert.ToDouble(nominalCurrent.Text); }
			set { nominalCurrent.Text = value.ToString(); }
		}

		public double SourceResistance
		{
			get { return Convert.ToDouble(sourceResistance.Text); }
			// The label rounds to Precision 1 decimal, so a value of 12.345 reads back as 12.3,
			// not as the model's value.
			set { sourceResistance.Text = value.ToString(); }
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

		/// <summary>
		/// True for the PA coupling device, where the host master sits in the supply; the control
		/// then shows whether the chosen type integrates it.
		/// </summary>
		public bool HostMasterIntegrated
		{
			get { return hMIntegrated; }
			set
			{
				hMIntegrated = value;
				// Only visibility is set here; the check mark comes from the model in
				// SetProperties.
				hostMasterIntegrated.Visible = value;
			}
		}

		// The two check boxes are set here for display only; a user's click writes the model.
		public bool TerminatorStatus
		{
			get { return terminator.Checked; }
			set
			{
				// The flag is set to false on return, whatever it was before the call.
				updating = true;
				terminator.Checked = value;
				updating = false;
			}
		}

		public bool RedundantStatus
		{
			get { return redundant.Checked; }
			set
			{
				updating = true;
				redundant.Checked = value;
				updating = false;
			}
		}

		#endregion

		#region Set-Methods

		public void UpdateControl()
		{
			SetProperties();
		}

		private void SetProperties()
		{
			if(ParentDoc != null)
			{
				// Fetched again on every call, so the control always shows the object at index 0
				// of the current document.
				PowerSupplyObject = ParentDoc.GetPowerSupplyData(0);
				if(PowerSupplyObject != null)
				{
					updating = true;
					// FindStringExact returns -1 for a type missing from the list, which clears
					// the selection; updating keeps the handler from copying anything.
					psType.SelectedIndex = psType.FindStringExact(PowerSupplyObject.Type);
					TagName = PowerSupplyObject.TagName;
					IdleVoltage = PowerSupplyObject.IdleVoltage;
					NominalCurrent = PowerSupplyObject.NominalCurrent;
					SourceResistance = PowerSupplyObject.SourceResistance;
					TerminatorStatus = PowerSupplyObject.Terminator;
					RedundantStatus = PowerSupplyObject.Redundant;
					hostMasterIntegrated.Checked = PowerSupplyObject.HostMasterIntegrated;
					ActualVoltage = PowerSupplyObject.ActualVoltage;
					ActualCurrent = PowerSupplyObject.ActualCurrent;
					// Computed values are hidden while the document reports an error.
					actualVoltage.Visible = !ParentDoc.FoundError;
					actualCurrent.Visible = !ParentDoc.FoundError;
					updating = false;
					// Runs after the values are set, so the error markers match the model just
					// shown.
					SetErorrs();
				}
			}
		}

		#endregion

		#region Error-Handling

		private void SetErorrs()
		{
			// All four markers are cleared first; any marker with no matching code in the error
			// list stays empty.
			errorProvider1.SetError(idleVoltage, "");
			errorProvider1.SetError(nominalCurrent, "");
			errorProvider1.SetError(terminator, "");
			errorProvider1.SetError(actualCurrent, "");
			for(int i = 0; i < PowerSupplyObject.PowerSupplyError.Count; i++)
			{
				// Codes not listed below are ignored. Each message is looked up by the enum name:
				// tmPowerSupplyIdleVoltageRange, for example, reads the resource
				// "tmPowerSupplyIdleVoltageRange".
				TM.ErrorsEnum errCode = (TM.ErrorsEnum)PowerSupplyObject.PowerSupplyError[i];
				switch(errCode)
				{
					case TM.ErrorsEnum.tmPowerSupplyIdleVoltageRange:
						// Padding -15 places the icon over the box's right edge rather than beside
						// it.
						errorProvider1.SetIconPadding(idleVoltage, -15);
						errorProvider1.SetError(idleVoltage, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmPowerSupplyNominalCurrentRange:
						errorProvider1.SetIconPadding(nominalCurrent, -15);
						errorProvider1.SetError(nominalCurrent, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmPowerSupplyTerminatorMissing:
					// Both terminator codes share one marker; when both occur, the later message
					// replaces the earlier one.
					case TM.ErrorsEnum.tmPowerSupplyTooManyTerminators:
						errorProvider1.SetError(terminator, rm.GetString(errCode.ToString()));
						break;
					case TM.ErrorsEnum.tmTrunkOverloadError:
					// Both overload codes mark the actual current; the later one wins.
					case TM.ErrorsEnum.tmCheckTrunkOverloadError:
						errorProvider1.SetError(actualCurrent, rm.GetString(errCode.ToString()));
						break;
				}
			}
		}

		#endregion

		#region Event Handling

		private void PowerSupplyControl_Load(object sender, System.EventArgs e)
		{
			labelType.Text = rm.GetString("labelType.Text");
			labelTag.Text = rm.GetString("labelTag.Text");
			labelIdleVoltage.Text = rm.GetString("labelIdleVoltage.Text");
			labelNominalCurrent.Text = rm.GetString("labelNominalCurrent.Text");
			labelSourceResistance.Text = rm.GetString("labelSourceResistance.Text");
			terminator.Text = rm.GetString("terminator.Text");
			redundant.Text = rm.GetString("redundant.Text");
			hostMasterIntegrated.Text = rm.GetString("hostMasterIntegrated.Text");
			labelActualVoltage.Text = rm.GetString("labelActualVoltage.Text");
			labelActualCurrent.Text = rm.GetString("labelActualCurrent.Text");
			toolTip1.SetToolTip(this.psType, rm.GetString("psType.ToolTip"));
			toolTip1.SetToolTip(this.psTag, rm.GetString("psTag.ToolTip"));
			toolTip1.SetToolTip(this.idleVoltage, rm.GetString("idleVoltage.ToolTip"));
			toolTip1.SetToolTip(this.nominalCurrent, rm.GetString("nominalCurrent.ToolTip"));
			toolTip1.SetToolTip(this.terminator, rm.GetString("terminator.ToolTip"));
			toolTip1.SetToolTip(this.redundant, rm.GetString("redundant.ToolTip"));
			toolTip1.SetToolTip(this.actualVoltage, rm.GetString("actualVoltage.ToolTip"));
			toolTip1.SetToolTip(this.actualCurrent, rm.GetString("actualCurrent.ToolTip"));
			// Each catalogue object is shown by its Type property, which is the text
			// FindStringExact matches in SetProperties.
			psType.DisplayMember = "Type";
			psType.DropDownWidth = 320;
			for(int i = 0; i < aPowerSupplyTypes.Count; i++)
			{
				psType.Items.Add(aPowerSupplyTypes[i]);
			}
			// Called last, because the selection needs the type list filled first.
			SetProperties();
		}

		/// <summary>
		/// The chosen catalogue entry is copied into the project's power supply; the entry itself
		/// stays unchanged.
		/// </summary>
		private void psType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Null when the selection was cleared. Tag, terminator and redundancy are kept; only
			// the five catalogue values are replaced.
			TM.PowerSupplyObject newType = psType.SelectedItem as TM.PowerSupplyObject;
			if(!updating && newType != null && PowerSupplyObject != null)
			{
				PowerSupplyObject.Type = newType.Type;
				PowerSupplyObject.IdleVoltage = newType.IdleVoltage;
				PowerSupplyObject.NominalCurrent = newType.NominalCurrent;
				PowerSupplyObject.SourceResistance = newType.SourceResistance;
				PowerSupplyObject.HostMasterIntegrated = newType.HostMasterIntegrated;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdatePowerSupplyData(true);
				}
			}
		}

		private void psTag_Validated(object sender, System.EventArgs e)
		{
			// Comparing the strings means validating an unchanged tag does nothing.
			if(PowerSupplyObject != null && PowerSupplyObject.TagName != TagName)
			{
				PowerSupplyObject.TagName = TagName;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					// false here, while every other edit passes true.
					ParentDoc.UpdatePowerSupplyData(false);
				}
			}
		}

		private void idleVoltage_Validated(object sender, System.EventArgs e)
		{
			// The Validated event is raised before NumericTextBox resets its entry text, so this
			// check still sees the change. Typing 24.5 over an entry value of 24 counts as
			// changed.
			if(PowerSupplyObject != null && idleVoltage.IsTextCanged)
			{
				PowerSupplyObject.IdleVoltage = this.IdleVoltage;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdatePowerSupplyData(true);
				}
			}
		}

		private void nominalCurrent_Validated(object sender, System.EventArgs e)
		{
			if(PowerSupplyObject != null && nominalCurrent.IsTextCanged)
			{
				// A blank or non-numeric entry has already become "0", so this stores 0.
				PowerSupplyObject.NominalCurrent = this.NominalCurrent;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdatePowerSupplyData(true);
				}
			}
		}

		private void terminator_CheckedChanged(object sender, System.EventArgs e)
		{
			// Setting TerminatorStatus from the model raises this event too; updating skips the
			// write-back.
			if(!updating && PowerSupplyObject != null)
			{
				PowerSupplyObject.Terminator = terminator.Checked;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdatePowerSupplyData(true);
				}
			}
		}

		private void redundant_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!updating && PowerSupplyObject != null)
			{
				PowerSupplyObject.Redundant = redundant.Checked;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdatePowerSupplyData(true);
				}
			}
		}

		private void psTag_DoubleClick(object sender, System.EventArgs e)
		{
			FullTextTextBox full = new FullTextTextBox();
			full.Text = rm.GetString("psTag.ToolTip");
			// The dialog shows the whole tag, which can be up to psTag's 40 characters.
			full.FullText = psTag.Text;
			if(full.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				// This only sets the box text; the model takes it when psTag is next validated.
				psTag.Text = full.FullText;
			}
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
				// The tool tip is found by control name: for idleVoltage, the key
				// "idleVoltage.ToolTip" is combined with the field's text and its Tag "V". psType
				// and psTag have no Tag, so their unit is null and the line ends after the value.
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString(control.Name + ".ToolTip"), control.Text, (string)control.Tag);
			}
		}

		private void control_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				// Clears the panel so that no stale value stays shown after the pointer leaves the
				// field.
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		#endregion
	}
}
