/*
 * A WinForms user control that shows and edits one segment label model taken from a Doc, and
 * writes each edit back into that model before asking the Doc to act on it. Load fills in the
 * localized texts and the fixed list items, then SetProperties copies label 0 of the Doc into the
 * controls. While it does so the updating flag is set, so the list handlers do not write those
 * values back. Each edit handler stores its field in SegmentLabelObject and then calls the Doc,
 * with flags saying whether to recompute and whether field-device defaults change. Temperature and
 * spur length are held metric in the model and converted for display when the model's measure
 * system is imperial.
 */
namespace _9499.GUI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using _9499.TM;

	/// <summary>
	/// Edits the segment label: editor, names, measure system, cable types, ambient temperature,
	/// the defaults that new field devices take, spur short-circuit checking and comments, and
	/// shows the result of the segment check.
	/// </summary>
	public class SegmentLabelControl : System.Windows.Forms.UserControl
	{
		#region Declaration

		private System.Windows.Forms.Label                 caption;
		private System.Windows.Forms.Label                 labelEditor;
		private System.Windows.Forms.TextBox               editor;
		private System.Windows.Forms.Label                 labelProjectName;
		private System.Windows.Forms.TextBox               projectName;
		private System.Windows.Forms.Label                 labelSegmentName;
		private System.Windows.Forms.TextBox               segmentName;
		private System.Windows.Forms.Label                 labelMeasureSystem;
		private ComboBoxWithoutMouseWheel                  measureSystem;
		private System.Windows.Forms.Label                 labelTrunkCableType;
		private ComboBoxWithoutMouseWheel                  trunkCableType;
		private System.Windows.Forms.Label                 labelSpurCableType;
		private ComboBoxWithoutMouseWheel                  spurCableType;
		private System.Windows.Forms.Label                 labelTemperature;
		private NumericTextBox                             temperature;
		private System.Windows.Forms.Label                 temperatureUnit;
		private System.Windows.Forms.Label                 labelFdLoad;
		private NumericTextBox                             fdLoad;
		private System.Windows.Forms.Label                 fdLoadUnit;
		private System.Windows.Forms.Label                 labelSpurLength;
		private NumericTextBox                             spurLength;
		private System.Windows.Forms.Label                 spurLengthUnit;
		private System.Windows.Forms.Label                 labelFdMinVoltage;
		private NumericTextBox                             fdMinVoltage;
		private System.Windows.Forms.Label                 fdMinVoltageUnit;
		private System.Windows.Forms.Label                 labelSpurShortCircuit;
		private ComboBoxWithoutMouseWheel                  spurShortCircuit;
		private System.Windows.Forms.Label                 labelComments;
		private System.Windows.Forms.TextBox               comments;
		private System.Windows.Forms.Button                standardValues;
		private System.Windows.Forms.Label                 labelFieldbusSegment;
		private System.Windows.Forms.Label                 fieldbusSegment;
		private System.Windows.Forms.ToolTip               toolTip1;
		private System.ComponentModel.IContainer           components;
		/// <summary>
		/// The model being edited. SetProperties replaces it with label 0 of ParentDoc whenever a
		/// Doc is set, so a value assigned through the property survives only when there is no Doc.
		/// </summary>
		private SegmentLabelObject                         segmentLabelObject = null; // Model
		private Doc                                        myDoc = null;
		/// <summary>
		/// True only inside SetProperties; the SelectedIndexChanged handlers check it so that
		/// filling the lists does not write back to the model or start a recomputation. The
		/// Validated handlers do not check it and instead rely on change tests.
		/// </summary>
		private bool                                       updating = false;
		/// <summary>
		/// Maps a language name to its culture; only "English" is added, and the constructor reads
		/// it back at once.
		/// </summary>
		private Hashtable                                  langHash = null;
		/// <summary>
		/// Looks up the localized control texts that Load applies, under the UI culture set in the
		/// constructor.
		/// </summary>
		private ResourceManager                            rm = null;

		#endregion

		#region Constructor & Dispose

		/// <summary>
		/// After the designer layout is built, the current thread's UI culture is set to English;
		/// this affects every later resource lookup on this thread, including rm.GetString in Load.
		/// </summary>
		public SegmentLabelControl()
		{
			InitializeComponent();
			rm                                         = new ResourceManager(typeof(SegmentLabelControl));
			langHash                                   = new Hashtable();
			langHash.Add("English",                      new System.Globalization.CultureInfo("en"));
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
		/// The Name of each input matters beyond layout: input_MouseHover finds its caption as
		/// "label" plus the name with a capital first letter, and its unit as the name plus "Unit"
		/// (fdLoad gives labelFdLoad and fdLoadUnit). Renaming one side breaks the status-bar text.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.caption = new System.Windows.Forms.Label();
			this.labelEditor = new System.Windows.Forms.Label();
			this.editor = new System.Windows.Forms.TextBox();
			this.labelProjectName = new System.Windows.Forms.Label();
			this.projectName = new System.Windows.Forms.TextBox();
			this.labelSegmentName = new System.Windows.Forms.Label();
			this.segmentName = new System.Windows.Forms.TextBox();
			this.labelMeasureSystem = new System.Windows.Forms.Label();
			this.measureSystem = new ComboBoxWithoutMouseWheel();
			this.labelTrunkCableType = new System.Windows.Forms.Label();
			this.trunkCableType = new ComboBoxWithoutMouseWheel();
			this.labelSpurCableType = new System.Windows.Forms.Label();
			this.spurCableType = new ComboBoxWithoutMouseWheel();
			this.labelTemperature = new System.Windows.Forms.Label();
			this.temperature = new NumericTextBox();
			this.temperatureUnit = new System.Windows.Forms.Label();
			this.labelFdLoad = new System.Windows.Forms.Label();
			this.fdLoad = new NumericTextBox();
			this.fdLoadUnit = new System.Windows.Forms.Label();
			this.labelSpurLength = new System.Windows.Forms.Label();
			this.spurLength = new NumericTextBox();
			this.spurLengthUnit = new System.Windows.Forms.Label();
			this.labelFdMinVoltage = new System.Windows.Forms.Label();
			this.fdMinVoltage = new NumericTextBox();
			this.fdMinVoltageUnit = new System.Windows.Forms.Label();
			this.labelSpurShortCircuit = new System.Windows.Forms.Label();
			this.spurShortCircuit = new ComboBoxWithoutMouseWheel();
			this.labelComments = new System.Windows.Forms.Label();
			this.comments = new System.Windows.Forms.TextBox();
			this.standardValues = new System.Windows.Forms.Button();
			this.labelFieldbusSegment = new System.Windows.Forms.Label();
			this.fieldbusSegment = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// caption
			// 
			this.caption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.caption.Location = new System.Drawing.Point(4, 4);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(430, 18);
			this.caption.Text = "Segment label";
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelEditor
			// 
			this.labelEditor.Location = new System.Drawing.Point(4, 26);
			this.labelEditor.Name = "labelEditor";
			this.labelEditor.Size = new System.Drawing.Size(170, 22);
			this.labelEditor.Text = "Editor";
			this.labelEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// editor
			// 
			this.editor.Location = new System.Drawing.Point(176, 26);
			this.editor.Name = "editor";
			this.editor.Size = new System.Drawing.Size(250, 21);
			this.editor.TabIndex = 1;
			this.editor.MaxLength = 40;
			this.editor.Validated += new System.EventHandler(this.textField_Validated);
			this.editor.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.editor.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelProjectName
			// 
			this.labelProjectName.Location = new System.Drawing.Point(4, 50);
			this.labelProjectName.Name = "labelProjectName";
			this.labelProjectName.Size = new System.Drawing.Size(170, 22);
			this.labelProjectName.Text = "Project name";
			this.labelProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// projectName
			// 
			this.projectName.Location = new System.Drawing.Point(176, 50);
			this.projectName.Name = "projectName";
			this.projectName.Size = new System.Drawing.Size(250, 21);
			this.projectName.TabIndex = 2;
			this.projectName.MaxLength = 40;
			this.projectName.Validated += new System.EventHandler(this.textField_Validated);
			this.projectName.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.projectName.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelSegmentName
			// 
			this.labelSegmentName.Location = new System.Drawing.Point(4, 74);
			this.labelSegmentName.Name = "labelSegmentName";
			this.labelSegmentName.Size = new System.Drawing.Size(170, 22);
			this.labelSegmentName.Text = "Segment name";
			this.labelSegmentName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// segmentName
			// 
			this.segmentName.Location = new System.Drawing.Point(176, 74);
			this.segmentName.Name = "segmentName";
			this.segmentName.Size = new System.Drawing.Size(250, 21);
			this.segmentName.TabIndex = 3;
			this.segmentName.MaxLength = 40;
			this.segmentName.Validated += new System.EventHandler(this.textField_Validated);
			this.segmentName.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.segmentName.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelMeasureSystem
			// 
			this.labelMeasureSystem.Location = new System.Drawing.Point(4, 98);
			this.labelMeasureSystem.Name = "labelMeasureSystem";
			this.labelMeasureSystem.Size = new System.Drawing.Size(170, 22);
			this.labelMeasureSystem.Text = "Measure system";
			this.labelMeasureSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// measureSystem
			// 
			this.measureSystem.Location = new System.Drawing.Point(176, 98);
			this.measureSystem.Name = "measureSystem";
			this.measureSystem.Size = new System.Drawing.Size(110, 21);
			this.measureSystem.TabIndex = 4;
			this.measureSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.measureSystem.SelectedIndexChanged += new System.EventHandler(this.measureSystem_SelectedIndexChanged);
			this.measureSystem.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.measureSystem.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelTrunkCableType
			// 
			this.labelTrunkCableType.Location = new System.Drawing.Point(4, 122);
			this.labelTrunkCableType.Name = "labelTrunkCableType";
			this.labelTrunkCableType.Size = new System.Drawing.Size(170, 22);
			this.labelTrunkCableType.Text = "Trunk cable type";
			this.labelTrunkCableType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trunkCableType
			// 
			this.trunkCableType.Location = new System.Drawing.Point(176, 122);
			this.trunkCableType.Name = "trunkCableType";
			this.trunkCableType.Size = new System.Drawing.Size(110, 21);
			this.trunkCableType.TabIndex = 5;
			this.trunkCableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.trunkCableType.SelectedIndexChanged += new System.EventHandler(this.trunkCableType_SelectedIndexChanged);
			this.trunkCableType.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.trunkCableType.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelSpurCableType
			// 
			this.labelSpurCableType.Location = new System.Drawing.Point(4, 146);
			this.labelSpurCableType.Name = "labelSpurCableType";
			this.labelSpurCableType.Size = new System.Drawing.Size(170, 22);
			this.labelSpurCableType.Text = "Spur cable type";
			this.labelSpurCableType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spurCableType
			// 
			this.spurCableType.Location = new System.Drawing.Point(176, 146);
			this.spurCableType.Name = "spurCableType";
			this.spurCableType.Size = new System.Drawing.Size(110, 21);
			this.spurCableType.TabIndex = 6;
			this.spurCableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.spurCableType.SelectedIndexChanged += new System.EventHandler(this.spurCableType_SelectedIndexChanged);
			this.spurCableType.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.spurCableType.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelTemperature
			// 
			this.labelTemperature.Location = new System.Drawing.Point(4, 170);
			this.labelTemperature.Name = "labelTemperature";
			this.labelTemperature.Size = new System.Drawing.Size(170, 22);
			this.labelTemperature.Text = "Max. ambient temperature";
			this.labelTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// temperature
			// 
			this.temperature.Location = new System.Drawing.Point(176, 170);
			this.temperature.Name = "temperature";
			this.temperature.Size = new System.Drawing.Size(60, 21);
			this.temperature.TabIndex = 7;
			this.temperature.AllowNegative = true;
			this.temperature.NumericPrecision = 4;
			this.temperature.NumericScaleOnFocus = 1;
			this.temperature.NumericScaleOnLostFocus = 1;
			this.temperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.temperature.ZeroIsValid = true;
			this.temperature.Validated += new System.EventHandler(this.temperature_Validated);
			this.temperature.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.temperature.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// temperatureUnit
			// 
			this.temperatureUnit.Location = new System.Drawing.Point(240, 170);
			this.temperatureUnit.Name = "temperatureUnit";
			this.temperatureUnit.Size = new System.Drawing.Size(196, 22);
			this.temperatureUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFdLoad
			// 
			this.labelFdLoad.Location = new System.Drawing.Point(4, 194);
			this.labelFdLoad.Name = "labelFdLoad";
			this.labelFdLoad.Size = new System.Drawing.Size(170, 22);
			this.labelFdLoad.Text = "Default field device load";
			this.labelFdLoad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fdLoad
			// 
			this.fdLoad.Location = new System.Drawing.Point(176, 194);
			this.fdLoad.Name = "fdLoad";
			this.fdLoad.Size = new System.Drawing.Size(60, 21);
			this.fdLoad.TabIndex = 8;
			this.fdLoad.AllowNegative = false;
			this.fdLoad.NumericPrecision = 4;
			this.fdLoad.NumericScaleOnFocus = 1;
			this.fdLoad.NumericScaleOnLostFocus = 1;
			this.fdLoad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.fdLoad.ZeroIsValid = true;
			this.fdLoad.Validated += new System.EventHandler(this.fdLoad_Validated);
			this.fdLoad.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.fdLoad.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// fdLoadUnit
			// 
			this.fdLoadUnit.Location = new System.Drawing.Point(240, 194);
			this.fdLoadUnit.Name = "fdLoadUnit";
			this.fdLoadUnit.Size = new System.Drawing.Size(196, 22);
			this.fdLoadUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSpurLength
			// 
			this.labelSpurLength.Location = new System.Drawing.Point(4, 218);
			this.labelSpurLength.Name = "labelSpurLength";
			this.labelSpurLength.Size = new System.Drawing.Size(170, 22);
			this.labelSpurLength.Text = "Default spur length";
			this.labelSpurLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spurLength
			// 
			this.spurLength.Location = new System.Drawing.Point(176, 218);
			this.spurLength.Name = "spurLength";
			this.spurLength.Size = new System.Drawing.Size(60, 21);
			this.spurLength.TabIndex = 9;
			this.spurLength.AllowNegative = false;
			this.spurLength.NumericPrecision = 4;
			this.spurLength.NumericScaleOnFocus = 1;
			this.spurLength.NumericScaleOnLostFocus = 1;
			this.spurLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.spurLength.ZeroIsValid = true;
			this.spurLength.Validated += new System.EventHandler(this.spurLength_Validated);
			this.spurLength.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.spurLength.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// spurLengthUnit
			// 
			this.spurLengthUnit.Location = new System.Drawing.Point(240, 218);
			this.spurLengthUnit.Name = "spurLengthUnit";
			this.spurLengthUnit.Size = new System.Drawing.Size(196, 22);
			this.spurLengthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFdMinVoltage
			// 
			this.labelFdMinVoltage.Location = new System.Drawing.Point(4, 242);
			this.labelFdMinVoltage.Name = "labelFdMinVoltage";
			this.labelFdMinVoltage.Size = new System.Drawing.Size(170, 22);
			this.labelFdMinVoltage.Text = "Min. field device voltage";
			this.labelFdMinVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fdMinVoltage
			// 
			this.fdMinVoltage.Location = new System.Drawing.Point(176, 242);
			this.fdMinVoltage.Name = "fdMinVoltage";
			this.fdMinVoltage.Size = new System.Drawing.Size(60, 21);
			this.fdMinVoltage.TabIndex = 10;
			this.fdMinVoltage.AllowNegative = false;
			this.fdMinVoltage.NumericPrecision = 4;
			this.fdMinVoltage.NumericScaleOnFocus = 1;
			this.fdMinVoltage.NumericScaleOnLostFocus = 1;
			this.fdMinVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.fdMinVoltage.ZeroIsValid = true;
			this.fdMinVoltage.Validated += new System.EventHandler(this.fdMinVoltage_Validated);
			this.fdMinVoltage.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.fdMinVoltage.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// fdMinVoltageUnit
			// 
			this.fdMinVoltageUnit.Location = new System.Drawing.Point(240, 242);
			this.fdMinVoltageUnit.Name = "fdMinVoltageUnit";
			this.fdMinVoltageUnit.Size = new System.Drawing.Size(196, 22);
			this.fdMinVoltageUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSpurShortCircuit
			// 
			this.labelSpurShortCircuit.Location = new System.Drawing.Point(4, 266);
			this.labelSpurShortCircuit.Name = "labelSpurShortCircuit";
			this.labelSpurShortCircuit.Size = new System.Drawing.Size(170, 22);
			this.labelSpurShortCircuit.Text = "Spur short-circuit checking";
			this.labelSpurShortCircuit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spurShortCircuit
			// 
			this.spurShortCircuit.Location = new System.Drawing.Point(176, 266);
			this.spurShortCircuit.Name = "spurShortCircuit";
			this.spurShortCircuit.Size = new System.Drawing.Size(110, 21);
			this.spurShortCircuit.TabIndex = 11;
			this.spurShortCircuit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.spurShortCircuit.SelectedIndexChanged += new System.EventHandler(this.spurShortCircuit_SelectedIndexChanged);
			this.spurShortCircuit.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.spurShortCircuit.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// labelComments
			// 
			this.labelComments.Location = new System.Drawing.Point(4, 290);
			this.labelComments.Name = "labelComments";
			this.labelComments.Size = new System.Drawing.Size(170, 22);
			this.labelComments.Text = "Comments";
			this.labelComments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comments
			// 
			this.comments.Location = new System.Drawing.Point(176, 290);
			this.comments.Name = "comments";
			this.comments.Size = new System.Drawing.Size(250, 50);
			this.comments.TabIndex = 12;
			this.comments.Multiline = true;
			this.comments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.comments.Validated += new System.EventHandler(this.textField_Validated);
			this.comments.MouseHover += new System.EventHandler(this.input_MouseHover);
			this.comments.MouseLeave += new System.EventHandler(this.input_MouseLeave);
			// 
			// standardValues
			// 
			this.standardValues.Location = new System.Drawing.Point(176, 346);
			this.standardValues.Name = "standardValues";
			this.standardValues.Size = new System.Drawing.Size(150, 24);
			this.standardValues.TabIndex = 13;
			this.standardValues.Text = "Standard values";
			this.standardValues.Click += new System.EventHandler(this.standardValues_Click);
			// 
			// labelFieldbusSegment
			// 
			this.labelFieldbusSegment.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.labelFieldbusSegment.Location = new System.Drawing.Point(4, 376);
			this.labelFieldbusSegment.Name = "labelFieldbusSegment";
			this.labelFieldbusSegment.Size = new System.Drawing.Size(170, 26);
			this.labelFieldbusSegment.Text = "Fieldbus segment";
			this.labelFieldbusSegment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fieldbusSegment
			// 
			this.fieldbusSegment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fieldbusSegment.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.fieldbusSegment.Location = new System.Drawing.Point(176, 376);
			this.fieldbusSegment.Name = "fieldbusSegment";
			this.fieldbusSegment.Size = new System.Drawing.Size(150, 26);
			this.fieldbusSegment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SegmentLabelControl
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.caption);
			this.Controls.Add(this.labelEditor);
			this.Controls.Add(this.editor);
			this.Controls.Add(this.labelProjectName);
			this.Controls.Add(this.projectName);
			this.Controls.Add(this.labelSegmentName);
			this.Controls.Add(this.segmentName);
			this.Controls.Add(this.labelMeasureSystem);
			this.Controls.Add(this.measureSystem);
			this.Controls.Add(this.labelTrunkCableType);
			this.Controls.Add(this.trunkCableType);
			this.Controls.Add(this.labelSpurCableType);
			this.Controls.Add(this.spurCableType);
			this.Controls.Add(this.labelTemperature);
			this.Controls.Add(this.temperature);
			this.Controls.Add(this.temperatureUnit);
			this.Controls.Add(this.labelFdLoad);
			this.Controls.Add(this.fdLoad);
			this.Controls.Add(this.fdLoadUnit);
			this.Controls.Add(this.labelSpurLength);
			this.Controls.Add(this.spurLength);
			this.Controls.Add(this.spurLengthUnit);
			this.Controls.Add(this.labelFdMinVoltage);
			this.Controls.Add(this.fdMinVoltage);
			this.Controls.Add(this.fdMinVoltageUnit);
			this.Controls.Add(this.labelSpurShortCircuit);
			this.Controls.Add(this.spurShortCircuit);
			this.Controls.Add(this.labelComments);
			this.Controls.Add(this.comments);
			this.Controls.Add(this.standardValues);
			this.Controls.Add(this.labelFieldbusSegment);
			this.Controls.Add(this.fieldbusSegment);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "SegmentLabelControl";
			this.Size = new System.Drawing.Size(440, 408);
			this.Load += new System.EventHandler(this.SegmentLabelControl_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Properties

		public SegmentLabelObject SegmentLabelObject
		{
			get { return segmentLabelObject; }
			set { segmentLabelObject = value; }
		}

		public Doc ParentDoc
		{
			get { return myDoc; }
			set { myDoc = value; }
		}

		/// <summary>
		/// The result of the segment check as shown: OK, WARNING or ERROR.
		/// </summary>
		public string BusFragmentChecking
		{
			// The text is shown as given; the colour is chosen case-insensitively: "ok" gives
			// green, "warning" gives blue, and anything else, including an empty string, gives
			// red.
			get { return fieldbusSegment.Text; }
			set
			{
				fieldbusSegment.Text = value;
				switch(value.ToLower())
				{
					case "ok":
						fieldbusSegment.ForeColor = System.Drawing.Color.Green;
						break;
					case "warning":
						fieldbusSegment.ForeColor = System.Drawing.Color.Blue;
						break;
					default:
						fieldbusSegment.ForeColor = System.Drawing.Color.Red;
						break;
				}
			}
		}

		/// <summary>
		/// True while the segment result is ERROR; computed values are then not shown.
		/// </summary>
		public bool IsError
		{
			// Compares without regard to case, so "ERROR" and "Error" both count.
			get { return BusFragmentChecking.ToLower() == "error"; }
		}

		public string Comments
		{
			get { return comments.Text; }
			set { comments.Text = value; }
		}

		public string DefaultProjectName
		{
			get { return projectName.Text; }
			set { projectName.Text = value; }
		}

		public string DefaultSegmentName
		{
			get { return segmentName.Text; }
			set { segmentName.Text = value; }
		}

		public string SpurShortCircuitChecking
		{
			get { return spurShortCircuit.Text; }
			// FindStringExact returns -1 for text not in the list, which clears the selection; the
			// change handler ignores an index below zero.
			set { spurShortCircuit.SelectedIndex = spurShortCircuit.FindStringExact(value); }
		}

		/// <summary>
		/// °C in the model; the box shows °F while the project is imperial.
		/// </summary>
		public double MaxAmbientTemperature
		{
			get
			{
				double value = Convert.ToDouble(temperature.Text);
				return IsImperial ? ConvertUnits.FahrenheitToCelsia(value) : value;
			}
			// Which way the value is converted follows the model's measure system, not the combo
			// box, so the shown number changes only when this setter runs again.
			set { temperature.Text = (IsImperial ? ConvertUnits.CelsiaToFahrenheit(value) : value).ToString(); }
		}

		public double DefaultFieldDeviceLoad
		{
			get { return Convert.ToDouble(fdLoad.Text); }
			set { fdLoad.Text = value.ToString(); }
		}

		public double DefaultFieldDeviceMinVoltage
		{
			get { return Convert.ToDouble(fdMinVoltage.Text); }
			set { fdMinVoltage.Text = value.ToString(); }
		}

		/// <summary>
		/// Metres in the model; the box shows feet while the project is imperial.
		/// </summary>
		public double DefaultSpurLength
		{
			get
			{
				double value = Convert.ToDouble(spurLength.Text);
				return IsImperial ? ConvertUnits.FeetToMeters(value) : value;
			}
			set { spurLength.Text = (IsImperial ? ConvertUnits.MetersToFeet(value) : value).ToString(); }
		}

		/// <summary>
		/// Ohm/km of the chosen trunk cable; setting a value selects the catalogue cable with it.
		/// </summary>
		public double TrunkCableType
		{
			// A combo index is used directly as an index into ValueCableTypes; this holds because
			// SetProperties fills both lists from CableTypes in order, so CableTypes and
			// ValueCableTypes must stay parallel.
			get { return CableValue(trunkCableType.SelectedIndex); }
			set { trunkCableType.SelectedIndex = CableIndex(value); }
		}

		public double SpurCableType
		{
			get { return CableValue(spurCableType.SelectedIndex); }
			set { spurCableType.SelectedIndex = CableIndex(value); }
		}

		private bool IsImperial
		{
			// False while no model is set, so values show as metric until a label is loaded.
			get { return SegmentLabelObject != null && SegmentLabelObject.MeasureSystem == Doc.ImperialAsString; }
		}

		private double CableValue(int index)
		{
			return Convert.ToDouble(SegmentLabelObject.ValueCableTypes[index]);
		}

		/// <summary>
		/// Linear search with exact double equality, where the first match wins when values repeat.
		/// For example, ValueCableTypes {"22", "44"} and 44 give 1. It returns -1 with no model or
		/// no match, which clears the combo selection.
		/// </summary>
		private int CableIndex(double value)
		{
			if(SegmentLabelObject != null)
			{
				for(int i = 0; i < SegmentLabelObject.ValueCableTypes.Count; i++)
				{
					if(Convert.ToDouble(SegmentLabelObject.ValueCableTypes[i]) == value)
					{
						return i;
					}
				}
			}
			return -1;
		}

		#endregion

		#region Set-Methods

		/// <summary>
		/// Public entry through which the owner asks for the controls to be reloaded from the Doc.
		/// </summary>
		public void UpdateControl()
		{
			SetProperties();
		}

		public void SetSegmentEditorFocus()
		{
			editor.Focus();
		}

		/// <summary>
		/// With no Doc and no model it returns before touching any control, so the controls keep
		/// whatever they showed.
		/// </summary>
		private void SetProperties()
		{
			if(ParentDoc != null)
			{
				SegmentLabelObject = ParentDoc.GetSegmentLabelData(0);
			}
			if(SegmentLabelObject == null)
			{
				return;
			}
			updating = true;
			// Both cable lists are rebuilt together whenever the trunk list's count differs from
			// the model's, so that a given index names the same cable in both lists.
			if(trunkCableType.Items.Count != SegmentLabelObject.CableTypes.Count)
			{
				trunkCableType.Items.Clear();
				spurCableType.Items.Clear();
				for(int i = 0; i < SegmentLabelObject.CableTypes.Count; i++)
				{
					trunkCableType.Items.Add(SegmentLabelObject.CableTypes[i]);
					spurCableType.Items.Add(SegmentLabelObject.CableTypes[i]);
				}
			}
			editor.Text = SegmentLabelObject.Editor;
			DefaultProjectName = SegmentLabelObject.ProjectName;
			DefaultSegmentName = SegmentLabelObject.SegmentName;
			// Before Load has added the measure-system items this finds nothing and leaves the
			// selection cleared; Load calls this method again after adding them.
			measureSystem.SelectedIndex = measureSystem.FindStringExact(SegmentLabelObject.MeasureSystem);
			trunkCableType.SelectedIndex = SegmentLabelObject.DefaultTrunkCableIndex;
			spurCableType.SelectedIndex = SegmentLabelObject.DefaultSpurCableIndex;
			// These property setters convert to °F and feet on the way into the boxes when
			// IsImperial is true.
			MaxAmbientTemperature = SegmentLabelObject.MaxAvailableTemperature;
			DefaultFieldDeviceLoad = SegmentLabelObject.DefaultFieldDeviceLoad;
			DefaultSpurLength = SegmentLabelObject.DefaultSpurLength;
			DefaultFieldDeviceMinVoltage = SegmentLabelObject.DefaultFieldDeviceMinVoltage;
			SpurShortCircuitChecking = SegmentLabelObject.SpurShortCircuitChecking;
			Comments = SegmentLabelObject.Comments;
			// The unit labels are derived from the same IsImperial test as the values above, so
			// units and numbers always agree after a reload.
			temperatureUnit.Text = "[" + (IsImperial ? Doc.UnitFahrenhaitAsString : Doc.UnitCelsiusAsString) + "]";
			spurLengthUnit.Text = "[" + (IsImperial ? Doc.UnitFootAsString : Doc.UnitMetreAsString) + "]";
			fdLoadUnit.Text = "[mA]";
			fdMinVoltageUnit.Text = "[V]";
			// A null result is shown as empty text, which the BusFragmentChecking setter colours
			// red.
			BusFragmentChecking = (SegmentLabelObject.FieldbusSegment != null) ? SegmentLabelObject.FieldbusSegment : "";
			updating = false;
		}

		/// <summary>
		/// Hands a changed label to the document. Defaults that field devices take are offered to
		/// the spurs of active trunk participants; other fields change nothing else.
		/// </summary>
		private void UpdateLabel(bool compute, bool fieldDeviceDefaults)
		{
			if(ParentDoc != null)
			{
				// The same flag is passed as both the second and the third argument; only
				// standardValues_Click calls the Doc with those two differing.
				ParentDoc.UpdateSegmentLabelData(compute, fieldDeviceDefaults, fieldDeviceDefaults);
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// The list items are added here rather than in the designer code, and SetProperties must
		/// come after them or the measure-system and short-circuit selections would find nothing.
		/// </summary>
		private void SegmentLabelControl_Load(object sender, System.EventArgs e)
		{
			caption.Text = rm.GetString("caption.Text");
			labelEditor.Text = rm.GetString("labelEditor.Text");
			labelProjectName.Text = rm.GetString("labelProjectName.Text");
			labelSegmentName.Text = rm.GetString("labelSegmentName.Text");
			labelMeasureSystem.Text = rm.GetString("labelMeasureSystem.Text");
			labelTrunkCableType.Text = rm.GetString("labelTrunkCableType.Text");
			labelSpurCableType.Text = rm.GetString("labelSpurCableType.Text");
			labelTemperature.Text = rm.GetString("labelTemperature.Text");
			labelFdLoad.Text = rm.GetString("labelFdLoad.Text");
			labelSpurLength.Text = rm.GetString("labelSpurLength.Text");
			labelFdMinVoltage.Text = rm.GetString("labelFdMinVoltage.Text");
			labelSpurShortCircuit.Text = rm.GetString("labelSpurShortCircuit.Text");
			labelComments.Text = rm.GetString("labelComments.Text");
			labelFieldbusSegment.Text = rm.GetString("labelFieldbusSegment.Text");
			standardValues.Text = rm.GetString("standardValues.Text");
			toolTip1.SetToolTip(this.standardValues, rm.GetString("standardValues.ToolTip"));
			// The result box reuses its caption's localized text as its tooltip.
			toolTip1.SetToolTip(this.fieldbusSegment, rm.GetString("labelFieldbusSegment.Text"));
			measureSystem.Items.Add(Doc.MetricAsString);
			measureSystem.Items.Add(Doc.ImperialAsString);
			spurShortCircuit.Items.Add(Doc.YesAsString);
			spurShortCircuit.Items.Add(Doc.NOAsString);
			SetProperties();
		}

		private void textField_Validated(object sender, System.EventArgs e)
		{
			// One handler serves all four text boxes. When any of them differs from the model, all
			// four are copied back and the Doc is called without recomputation, so leaving an
			// unchanged box does nothing.
			if(SegmentLabelObject != null && (SegmentLabelObject.Editor != editor.Text ||
				SegmentLabelObject.ProjectName != DefaultProjectName ||
				SegmentLabelObject.SegmentName != DefaultSegmentName ||
				SegmentLabelObject.Comments != Comments))
			{
				SegmentLabelObject.Editor = editor.Text;
				SegmentLabelObject.ProjectName = DefaultProjectName;
				SegmentLabelObject.SegmentName = DefaultSegmentName;
				SegmentLabelObject.Comments = Comments;
				UpdateLabel(false, false);
			}
		}

		private void measureSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This handler does not redisplay the numeric boxes or their units; they follow the
			// new system only when SetProperties runs again.
			if(!updating && SegmentLabelObject != null && measureSystem.SelectedIndex >= 0)
			{
				// Stored values stay metric; only their display follows the measure system.
				SegmentLabelObject.MeasureSystem = measureSystem.Text;
				UpdateLabel(true, false);
			}
		}

		private void trunkCableType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!updating && SegmentLabelObject != null && trunkCableType.SelectedIndex >= 0)
			{
				// The index, the ohm value read through the property and the visible text are all
				// stored before the Doc is called, so both Doc calls see a consistent trunk cable.
				SegmentLabelObject.DefaultTrunkCableIndex = trunkCableType.SelectedIndex;
				SegmentLabelObject.TrunkCableType = TrunkCableType;
				SegmentLabelObject.FullTrunkCableType = trunkCableType.Text;
				UpdateLabel(true, false);
				if(ParentDoc != null)
				{
					// Called after UpdateLabel, so the Doc applies the trunk cable only after the
					// label data has been handed over.
					ParentDoc.UpdateTrunkCableType(true);
				}
			}
		}

		private void spurCableType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!updating && SegmentLabelObject != null && spurCableType.SelectedIndex >= 0)
			{
				SegmentLabelObject.DefaultSpurCableIndex = spurCableType.SelectedIndex;
				SegmentLabelObject.SpurCableType = SpurCableType;
				SegmentLabelObject.FullSpurCableType = spurCableType.Text;
				// The spur cable is a field-device default, so the second flag asks the Doc to
				// offer it to existing spurs.
				UpdateLabel(true, true);
			}
		}

		private void spurShortCircuit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!updating && SegmentLabelObject != null && spurShortCircuit.SelectedIndex >= 0)
			{
				SegmentLabelObject.SpurShortCircuitChecking = SpurShortCircuitChecking;
				UpdateLabel(true, false);
			}
		}

		private void temperature_Validated(object sender, System.EventArgs e)
		{
			// Writes back only when the numeric box reports changed text, so tabbing through a box
			// does not trigger a recomputation.
			if(SegmentLabelObject != null && temperature.IsTextCanged)
			{
				SegmentLabelObject.MaxAvailableTemperature = MaxAmbientTemperature;
				UpdateLabel(true, false);
			}
		}

		private void fdLoad_Validated(object sender, System.EventArgs e)
		{
			if(SegmentLabelObject != null && fdLoad.IsTextCanged)
			{
				SegmentLabelObject.DefaultFieldDeviceLoad = DefaultFieldDeviceLoad;
				// Device load is a field-device default and is passed on with that flag set.
				UpdateLabel(true, true);
			}
		}

		private void spurLength_Validated(object sender, System.EventArgs e)
		{
			if(SegmentLabelObject != null && spurLength.IsTextCanged)
			{
				SegmentLabelObject.DefaultSpurLength = DefaultSpurLength;
				// The DefaultSpurLength getter converts feet back to metres first when the project
				// is imperial.
				UpdateLabel(true, true);
			}
		}

		private void fdMinVoltage_Validated(object sender, System.EventArgs e)
		{
			if(SegmentLabelObject != null && fdMinVoltage.IsTextCanged)
			{
				SegmentLabelObject.DefaultFieldDeviceMinVoltage = DefaultFieldDeviceMinVoltage;
				// The minimum voltage is stored but, unlike load and spur length, is not offered
				// to field devices.
				UpdateLabel(true, false);
			}
		}

		/// <summary>
		/// Restores the catalogue's standard defaults and copies them, without asking, to the
		/// spurs and trunk cables.
		/// </summary>
		private void standardValues_Click(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && SegmentLabelObject != null)
			{
				// The Doc resets the label's standard data for the current measure system first;
				// the two lines below then take the ohm values from the default indices that this
				// reset left in the model.
				ParentDoc.UpdateSegmentLabelStandardData(SegmentLabelObject.MeasureSystem);
				SegmentLabelObject.TrunkCableType = CableValue(SegmentLabelObject.DefaultTrunkCableIndex);
				SegmentLabelObject.SpurCableType = CableValue(SegmentLabelObject.DefaultSpurCableIndex);
				// The third flag is false here, unlike UpdateLabel, where it always equals the
				// second.
				ParentDoc.UpdateSegmentLabelData(true, true, false);
				ParentDoc.UpdateTrunkCableType(false);
			}
		}

		#endregion

		#region MaindFrame Status Bar Helper Methodes

		private void input_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				Control input = (Control)sender;
				// The Controls string indexer returns null for a missing key, so inputs without a
				// caption fall back to their own name and those without a unit pass an empty unit.
				// For example, hovering spurLength passes its caption text, the box's text and
				// spurLengthUnit's text.
				Control label = this.Controls["label" + input.Name.Substring(0, 1).ToUpper() + input.Name.Substring(1)];
				Control unit = this.Controls[input.Name + "Unit"];
				ParentDoc.MainForm.LeftStatusBarPanelText(
					(label != null) ? label.Text : input.Name, input.Text, (unit != null) ? unit.Text : "");
			}
		}

		private void input_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				// Leaving any input clears the left status panel, undoing the text set on hover.
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		#endregion
	}
}
