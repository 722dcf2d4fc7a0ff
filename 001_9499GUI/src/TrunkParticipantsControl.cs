/*
 * A user control that edits one trunk participant (TP) slot: a type combo, a tag number, two
 * terminator check boxes, twelve field device controls and one cable fragment control. Load fills
 * the combo from TrunkParticipantsTypes, wires each child to ParentDoc with component indices
 * derived from InternalIndex, then SetProperties pulls the slot's data back from the Doc and
 * selects the matching type. Choosing a type copies its data into the slot's
 * TrunkParticipantsObject, shows or hides controls by spur count, writes field device activation
 * into the Doc and asks it to recompute. Terminator and tag edits write into the same object and
 * recompute only while the Doc's EnableComputing is set. InternalIndex, ParentDoc and
 * TrunkParticipantsTypes must be set before Load, because Load reads all three.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Text;

using _9499.TM;

namespace _9499.GUI
{
	/// <summary>
	/// Summary description for TrunkParticipantsControl.
	/// </summary>
	public class TrunkParticipantsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label  label7;
        private System.Windows.Forms.Label  label8;
        private System.Windows.Forms.Label  label9;
        private System.Windows.Forms.Label  label10;
        private System.Windows.Forms.Label  label11;
        private System.Windows.Forms.Label  label12;
		private System.Windows.Forms.Panel panel1;
		private ComboBoxWithoutMouseWheel TPType;
		private System.Windows.Forms.Label  label1;
		private System.Windows.Forms.Label  label2;
		private System.Windows.Forms.TextBox TP_Tag_Name;
        private NumericLabel  Actual_Voltage;
        private NumericLabel  Actual_Current;
		private _9499.GUI.CableFragmentControl cableFragmentControl1;
		private _9499.GUI.FieldDeviceControl fieldDeviceControl1;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl2;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl3;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl4;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl5;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl6;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl7;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl8;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl9;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl10;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl11;
        private _9499.GUI.FieldDeviceControl fieldDeviceControl12;
        private System.Windows.Forms.Label  label3;
        private System.Windows.Forms.Label  label4;
		private System.Windows.Forms.Label  label5;
		private System.Windows.Forms.CheckBox terminator;
		private System.Windows.Forms.CheckBox terminator1;
		/// <summary>
		/// Position of this TP among the TPs. It is copied into the object's InternalIndex on
		/// assignment, multiplied by MaxCountOfSpursInTP to give the field device component
		/// indices, and plus one it gives the cable fragment index.
		/// </summary>
		private int index = 0;
		private Point tpLocation;
		/// <summary>
		/// Type string of the current selection, kept apart from the combo, which shows Description
		/// instead.
		/// </summary>
		private string selectedType;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label  label6;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

		private Hashtable langHash = null;
		private ResourceManager rm = null;
      
		/// <summary>
		/// Candidate TP types. Load adds these same objects to the combo, so
		/// TPType_SelectedIndexChanged can cast SelectedItem back to TrunkParticipantsObject.
		/// </summary>
		private ArrayList aTrunkParticipantsTypes = new ArrayList();
        /// <summary>
        /// The slot's data. SetErorrs and SetProperties replace it with
        /// ParentDoc.GetTrunkParticipantsData(InternalIndex) each time they run, so edits made here
        /// have to go through that object to reach the Doc.
        /// </summary>
        private TrunkParticipantsObject trunkParticipantsObject = null;
		private Doc myDoc = null;
		/// <summary>
		/// Set by SetErorrs when the object carries one of the listed error codes. It draws the red
		/// frame in panel1_Paint and keeps the current and voltage readouts hidden.
		/// </summary>
		private bool TPError = false;
		private _9499.TM.AROSCStateEnum tpAROSCState = AROSCStateEnum.aroscOK;
		/// <summary>
		/// Tag text at the last commit. TP_Tag_Name_Validated compares against it so that it
		/// recomputes only when the tag really changed.
		/// </summary>
		private string committedTagName = "";
        private Label labelAROSCValue;
        private NumericLabel  nlabelAROSCValue;
        private Label labelAROSCValue_Units;

		public TrunkParticipantsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//hleda zdroj
			rm = new ResourceManager(typeof(TrunkParticipantsControl));
			// The UI culture of the current thread is set to "en" for every instance, so every
			// later rm.GetString call on this thread resolves against that culture.
			langHash = new Hashtable();
			langHash.Add("English", new CultureInfo("en"));
			Thread.CurrentThread.CurrentUICulture = (CultureInfo)langHash["English"];
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the child controls are disposed
			// by base.Dispose through the Controls collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.TPType = new _9499.GUI.ComboBoxWithoutMouseWheel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelAROSCValue_Units = new System.Windows.Forms.Label();
            this.labelAROSCValue = new System.Windows.Forms.Label();
            this.nlabelAROSCValue = new _9499.GUI.NumericLabel();
            this.fieldDeviceControl1 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl2 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl3 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl4 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl5 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl6 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl7 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl8 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl9 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl10 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl11 = new _9499.GUI.FieldDeviceControl();
            this.fieldDeviceControl12 = new _9499.GUI.FieldDeviceControl();
            this.label4 = new System.Windows.Forms.Label();
            this.terminator = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TP_Tag_Name = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Actual_Current = new _9499.GUI.NumericLabel();
            this.Actual_Voltage = new _9499.GUI.NumericLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cableFragmentControl1 = new _9499.GUI.CableFragmentControl();
            this.terminator1 = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label6.Location = new System.Drawing.Point(187, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(168, 17);
            this.label6.TabIndex = 117;
            this.label6.Text = "label6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(3, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 25);
            this.label7.TabIndex = 82;
            this.label7.Text = "Spur";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(3, 144);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 25);
            this.label8.TabIndex = 83;
            this.label8.Text = "Load [mA]";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(3, 192);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 25);
            this.label9.TabIndex = 84;
            this.label9.Text = "Length [m]";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(3, 168);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 25);
            this.label10.TabIndex = 85;
            this.label10.Text = "Cable";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(37, 168);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 25);
            this.label11.TabIndex = 118;
            this.label11.Text = "[Ohm/km (loop)]";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(3, 248);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 25);
            this.label12.TabIndex = 87;
            this.label12.Text = "Field Device";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TPType
            // 
            this.TPType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TPType.Location = new System.Drawing.Point(179, 28);
            this.TPType.MaxDropDownItems = 9;
            this.TPType.Name = "TPType";
            this.TPType.Size = new System.Drawing.Size(357, 23);
            this.TPType.TabIndex = 1;
            this.TPType.MouseHover += new System.EventHandler(this.TPType_MouseHover);
            this.TPType.SelectedIndexChanged += new System.EventHandler(this.TPType_SelectedIndexChanged);
            this.TPType.MouseLeave += new System.EventHandler(this.TPType_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.labelAROSCValue_Units);
            this.panel1.Controls.Add(this.labelAROSCValue);
            this.panel1.Controls.Add(this.nlabelAROSCValue);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.fieldDeviceControl1);
            this.panel1.Controls.Add(this.fieldDeviceControl2);
            this.panel1.Controls.Add(this.fieldDeviceControl3);
            this.panel1.Controls.Add(this.fieldDeviceControl4);
            this.panel1.Controls.Add(this.fieldDeviceControl5);
            this.panel1.Controls.Add(this.fieldDeviceControl6);
            this.panel1.Controls.Add(this.fieldDeviceControl7);
            this.panel1.Controls.Add(this.fieldDeviceControl8);
            this.panel1.Controls.Add(this.fieldDeviceControl9);
            this.panel1.Controls.Add(this.fieldDeviceControl10);
            this.panel1.Controls.Add(this.fieldDeviceControl11);
            this.panel1.Controls.Add(this.fieldDeviceControl12);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.terminator);
            this.panel1.Controls.Add(this.TPType);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.TP_Tag_Name);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.Actual_Current);
            this.panel1.Controls.Add(this.Actual_Voltage);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(0, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 280);
            this.panel1.TabIndex = 99;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // labelAROSCValue_Units
            // 
            this.labelAROSCValue_Units.BackColor = System.Drawing.Color.Transparent;
            this.labelAROSCValue_Units.Location = new System.Drawing.Point(536, 81);
            this.labelAROSCValue_Units.Name = "labelAROSCValue_Units";
            this.labelAROSCValue_Units.Size = new System.Drawing.Size(45, 25);
            this.labelAROSCValue_Units.TabIndex = 121;
            this.labelAROSCValue_Units.Text = "[mA]";
            this.labelAROSCValue_Units.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAROSCValue
            // 
            this.labelAROSCValue.Location = new System.Drawing.Point(184, 81);
            this.labelAROSCValue.Name = "labelAROSCValue";
            this.labelAROSCValue.Size = new System.Drawing.Size(288, 25);
            this.labelAROSCValue.TabIndex = 120;
            this.labelAROSCValue.Text = "Available reserve of Spur current:";
            this.labelAROSCValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nlabelAROSCValue
            // 
            this.nlabelAROSCValue.BackColor = System.Drawing.Color.Transparent;
            this.nlabelAROSCValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nlabelAROSCValue.Location = new System.Drawing.Point(478, 81);
            this.nlabelAROSCValue.Name = "nlabelAROSCValue";
            this.nlabelAROSCValue.Precision = 1;
            this.nlabelAROSCValue.Size = new System.Drawing.Size(52, 25);
            this.nlabelAROSCValue.TabIndex = 119;
            this.nlabelAROSCValue.Text = "0,0";
            this.nlabelAROSCValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nlabelAROSCValue.MouseHover += new System.EventHandler(this.nlabelAROSCValue_MouseHover);
            this.nlabelAROSCValue.MouseLeave += new System.EventHandler(this.nlabelAROSCValue_MouseLeave);
            // 
            // fieldDeviceControl1
            // 
            this.fieldDeviceControl1.Activate = false;
            this.fieldDeviceControl1.ActivateParentTP = false;
            this.fieldDeviceControl1.ActualVoltage = 0;
            this.fieldDeviceControl1.CableType = 0;
            this.fieldDeviceControl1.ChangeParentTPType = false;
            this.fieldDeviceControl1.ComponentsIndex = 0;
            this.fieldDeviceControl1.Current = 0;
            this.fieldDeviceControl1.DeviceName = "";
            this.fieldDeviceControl1.EnableCompute = false;
            this.fieldDeviceControl1.FieldDeviceObject = null;
            this.fieldDeviceControl1.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl1.IsShowing = false;
            this.fieldDeviceControl1.Length = 0;
            this.fieldDeviceControl1.Location = new System.Drawing.Point(90, 112);
            this.fieldDeviceControl1.Name = "fieldDeviceControl1";
            this.fieldDeviceControl1.ParentDoc = null;
            this.fieldDeviceControl1.ParentTP = null;
            this.fieldDeviceControl1.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl1.Status = true;
            this.fieldDeviceControl1.TabIndex = 6;
            this.fieldDeviceControl1.Title = "1";
            // 
            // fieldDeviceControl2
            // 
            this.fieldDeviceControl2.Activate = false;
            this.fieldDeviceControl2.ActivateParentTP = false;
            this.fieldDeviceControl2.ActualVoltage = 0;
            this.fieldDeviceControl2.CableType = 0;
            this.fieldDeviceControl2.ChangeParentTPType = false;
            this.fieldDeviceControl2.ComponentsIndex = 0;
            this.fieldDeviceControl2.Current = 0;
            this.fieldDeviceControl2.DeviceName = "";
            this.fieldDeviceControl2.EnableCompute = false;
            this.fieldDeviceControl2.FieldDeviceObject = null;
            this.fieldDeviceControl2.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl2.IsShowing = false;
            this.fieldDeviceControl2.Length = 0;
            this.fieldDeviceControl2.Location = new System.Drawing.Point(132, 112);
            this.fieldDeviceControl2.Name = "fieldDeviceControl2";
            this.fieldDeviceControl2.ParentDoc = null;
            this.fieldDeviceControl2.ParentTP = null;
            this.fieldDeviceControl2.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl2.Status = true;
            this.fieldDeviceControl2.TabIndex = 7;
            this.fieldDeviceControl2.Title = "2";
            // 
            // fieldDeviceControl3
            // 
            this.fieldDeviceControl3.Activate = false;
            this.fieldDeviceControl3.ActivateParentTP = false;
            this.fieldDeviceControl3.ActualVoltage = 0;
            this.fieldDeviceControl3.CableType = 0;
            this.fieldDeviceControl3.ChangeParentTPType = false;
            this.fieldDeviceControl3.ComponentsIndex = 0;
            this.fieldDeviceControl3.Current = 0;
            this.fieldDeviceControl3.DeviceName = "";
            this.fieldDeviceControl3.EnableCompute = false;
            this.fieldDeviceControl3.FieldDeviceObject = null;
            this.fieldDeviceControl3.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl3.IsShowing = false;
            this.fieldDeviceControl3.Length = 0;
            this.fieldDeviceControl3.Location = new System.Drawing.Point(174, 112);
            this.fieldDeviceControl3.Name = "fieldDeviceControl3";
            this.fieldDeviceControl3.ParentDoc = null;
            this.fieldDeviceControl3.ParentTP = null;
            this.fieldDeviceControl3.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl3.Status = true;
            this.fieldDeviceControl3.TabIndex = 8;
            this.fieldDeviceControl3.Title = "3";
            // 
            // fieldDeviceControl4
            // 
            this.fieldDeviceControl4.Activate = false;
            this.fieldDeviceControl4.ActivateParentTP = false;
            this.fieldDeviceControl4.ActualVoltage = 0;
            this.fieldDeviceControl4.CableType = 0;
            this.fieldDeviceControl4.ChangeParentTPType = false;
            this.fieldDeviceControl4.ComponentsIndex = 0;
            this.fieldDeviceControl4.Current = 0;
            this.fieldDeviceControl4.DeviceName = "";
            this.fieldDeviceControl4.EnableCompute = false;
            this.fieldDeviceControl4.FieldDeviceObject = null;
            this.fieldDeviceControl4.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl4.IsShowing = false;
            this.fieldDeviceControl4.Length = 0;
            this.fieldDeviceControl4.Location = new System.Drawing.Point(216, 112);
            this.fieldDeviceControl4.Name = "fieldDeviceControl4";
            this.fieldDeviceControl4.ParentDoc = null;
            this.fieldDeviceControl4.ParentTP = null;
            this.fieldDeviceControl4.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl4.Status = true;
            this.fieldDeviceControl4.TabIndex = 9;
            this.fieldDeviceControl4.Title = "4";
            // 
            // fieldDeviceControl5
            // 
            this.fieldDeviceControl5.Activate = false;
            this.fieldDeviceControl5.ActivateParentTP = false;
            this.fieldDeviceControl5.ActualVoltage = 0;
            this.fieldDeviceControl5.CableType = 0;
            this.fieldDeviceControl5.ChangeParentTPType = false;
            this.fieldDeviceControl5.ComponentsIndex = 0;
            this.fieldDeviceControl5.Current = 0;
            this.fieldDeviceControl5.DeviceName = "";
            this.fieldDeviceControl5.EnableCompute = false;
            this.fieldDeviceControl5.FieldDeviceObject = null;
            this.fieldDeviceControl5.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl5.IsShowing = false;
            this.fieldDeviceControl5.Length = 0;
            this.fieldDeviceControl5.Location = new System.Drawing.Point(258, 112);
            this.fieldDeviceControl5.Name = "fieldDeviceControl5";
            this.fieldDeviceControl5.ParentDoc = null;
            this.fieldDeviceControl5.ParentTP = null;
            this.fieldDeviceControl5.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl5.Status = true;
            this.fieldDeviceControl5.TabIndex = 10;
            this.fieldDeviceControl5.Title = "5";
            // 
            // fieldDeviceControl6
            // 
            this.fieldDeviceControl6.Activate = false;
            this.fieldDeviceControl6.ActivateParentTP = false;
            this.fieldDeviceControl6.ActualVoltage = 0;
            this.fieldDeviceControl6.CableType = 0;
            this.fieldDeviceControl6.ChangeParentTPType = false;
            this.fieldDeviceControl6.ComponentsIndex = 0;
            this.fieldDeviceControl6.Current = 0;
            this.fieldDeviceControl6.DeviceName = "";
            this.fieldDeviceControl6.EnableCompute = false;
            this.fieldDeviceControl6.FieldDeviceObject = null;
            this.fieldDeviceControl6.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl6.IsShowing = false;
            this.fieldDeviceControl6.Length = 0;
            this.fieldDeviceControl6.Location = new System.Drawing.Point(300, 112);
            this.fieldDeviceControl6.Name = "fieldDeviceControl6";
            this.fieldDeviceControl6.ParentDoc = null;
            this.fieldDeviceControl6.ParentTP = null;
            this.fieldDeviceControl6.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl6.Status = true;
            this.fieldDeviceControl6.TabIndex = 11;
            this.fieldDeviceControl6.Title = "6";
            // 
            // fieldDeviceControl7
            // 
            this.fieldDeviceControl7.Activate = false;
            this.fieldDeviceControl7.ActivateParentTP = false;
            this.fieldDeviceControl7.ActualVoltage = 0;
            this.fieldDeviceControl7.CableType = 0;
            this.fieldDeviceControl7.ChangeParentTPType = false;
            this.fieldDeviceControl7.ComponentsIndex = 0;
            this.fieldDeviceControl7.Current = 0;
            this.fieldDeviceControl7.DeviceName = "";
            this.fieldDeviceControl7.EnableCompute = false;
            this.fieldDeviceControl7.FieldDeviceObject = null;
            this.fieldDeviceControl7.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl7.IsShowing = false;
            this.fieldDeviceControl7.Length = 0;
            this.fieldDeviceControl7.Location = new System.Drawing.Point(342, 112);
            this.fieldDeviceControl7.Name = "fieldDeviceControl7";
            this.fieldDeviceControl7.ParentDoc = null;
            this.fieldDeviceControl7.ParentTP = null;
            this.fieldDeviceControl7.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl7.Status = true;
            this.fieldDeviceControl7.TabIndex = 12;
            this.fieldDeviceControl7.Title = "7";
            // 
            // fieldDeviceControl8
            // 
            this.fieldDeviceControl8.Activate = false;
            this.fieldDeviceControl8.ActivateParentTP = false;
            this.fieldDeviceControl8.ActualVoltage = 0;
            this.fieldDeviceControl8.CableType = 0;
            this.fieldDeviceControl8.ChangeParentTPType = false;
            this.fieldDeviceControl8.ComponentsIndex = 0;
            this.fieldDeviceControl8.Current = 0;
            this.fieldDeviceControl8.DeviceName = "";
            this.fieldDeviceControl8.EnableCompute = false;
            this.fieldDeviceControl8.FieldDeviceObject = null;
            this.fieldDeviceControl8.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl8.IsShowing = false;
            this.fieldDeviceControl8.Length = 0;
            this.fieldDeviceControl8.Location = new System.Drawing.Point(384, 112);
            this.fieldDeviceControl8.Name = "fieldDeviceControl8";
            this.fieldDeviceControl8.ParentDoc = null;
            this.fieldDeviceControl8.ParentTP = null;
            this.fieldDeviceControl8.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl8.Status = true;
            this.fieldDeviceControl8.TabIndex = 13;
            this.fieldDeviceControl8.Title = "8";
            // 
            // fieldDeviceControl9
            // 
            this.fieldDeviceControl9.Activate = false;
            this.fieldDeviceControl9.ActivateParentTP = false;
            this.fieldDeviceControl9.ActualVoltage = 0;
            this.fieldDeviceControl9.CableType = 0;
            this.fieldDeviceControl9.ChangeParentTPType = false;
            this.fieldDeviceControl9.ComponentsIndex = 0;
            this.fieldDeviceControl9.Current = 0;
            this.fieldDeviceControl9.DeviceName = "";
            this.fieldDeviceControl9.EnableCompute = false;
            this.fieldDeviceControl9.FieldDeviceObject = null;
            this.fieldDeviceControl9.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl9.IsShowing = false;
            this.fieldDeviceControl9.Length = 0;
            this.fieldDeviceControl9.Location = new System.Drawing.Point(426, 112);
            this.fieldDeviceControl9.Name = "fieldDeviceControl9";
            this.fieldDeviceControl9.ParentDoc = null;
            this.fieldDeviceControl9.ParentTP = null;
            this.fieldDeviceControl9.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl9.Status = true;
            this.fieldDeviceControl9.TabIndex = 122;
            this.fieldDeviceControl9.Title = "9";
            // 
            // fieldDeviceControl10
            // 
            this.fieldDeviceControl10.Activate = false;
            this.fieldDeviceControl10.ActivateParentTP = false;
            this.fieldDeviceControl10.ActualVoltage = 0;
            this.fieldDeviceControl10.CableType = 0;
            this.fieldDeviceControl10.ChangeParentTPType = false;
            this.fieldDeviceControl10.ComponentsIndex = 0;
            this.fieldDeviceControl10.Current = 0;
            this.fieldDeviceControl10.DeviceName = "";
            this.fieldDeviceControl10.EnableCompute = false;
            this.fieldDeviceControl10.FieldDeviceObject = null;
            this.fieldDeviceControl10.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl10.IsShowing = false;
            this.fieldDeviceControl10.Length = 0;
            this.fieldDeviceControl10.Location = new System.Drawing.Point(468, 112);
            this.fieldDeviceControl10.Name = "fieldDeviceControl10";
            this.fieldDeviceControl10.ParentDoc = null;
            this.fieldDeviceControl10.ParentTP = null;
            this.fieldDeviceControl10.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl10.Status = true;
            this.fieldDeviceControl10.TabIndex = 123;
            this.fieldDeviceControl10.Title = "10";
            // 
            // fieldDeviceControl11
            // 
            this.fieldDeviceControl11.Activate = false;
            this.fieldDeviceControl11.ActivateParentTP = false;
            this.fieldDeviceControl11.ActualVoltage = 0;
            this.fieldDeviceControl11.CableType = 0;
            this.fieldDeviceControl11.ChangeParentTPType = false;
            this.fieldDeviceControl11.ComponentsIndex = 0;
            this.fieldDeviceControl11.Current = 0;
            this.fieldDeviceControl11.DeviceName = "";
            this.fieldDeviceControl11.EnableCompute = false;
            this.fieldDeviceControl11.FieldDeviceObject = null;
            this.fieldDeviceControl11.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl11.IsShowing = false;
            this.fieldDeviceControl11.Length = 0;
            this.fieldDeviceControl11.Location = new System.Drawing.Point(510, 112);
            this.fieldDeviceControl11.Name = "fieldDeviceControl11";
            this.fieldDeviceControl11.ParentDoc = null;
            this.fieldDeviceControl11.ParentTP = null;
            this.fieldDeviceControl11.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl11.Status = true;
            this.fieldDeviceControl11.TabIndex = 124;
            this.fieldDeviceControl11.Title = "11";
            // 
            // fieldDeviceControl12
            // 
            this.fieldDeviceControl12.Activate = false;
            this.fieldDeviceControl12.ActivateParentTP = false;
            this.fieldDeviceControl12.ActualVoltage = 0;
            this.fieldDeviceControl12.CableType = 0;
            this.fieldDeviceControl12.ChangeParentTPType = false;
            this.fieldDeviceControl12.ComponentsIndex = 0;
            this.fieldDeviceControl12.Current = 0;
            this.fieldDeviceControl12.DeviceName = "";
            this.fieldDeviceControl12.EnableCompute = false;
            this.fieldDeviceControl12.FieldDeviceObject = null;
            this.fieldDeviceControl12.Font = new System.Drawing.Font("Arial", 9F);
            this.fieldDeviceControl12.IsShowing = false;
            this.fieldDeviceControl12.Length = 0;
            this.fieldDeviceControl12.Location = new System.Drawing.Point(553, 112);
            this.fieldDeviceControl12.Name = "fieldDeviceControl12";
            this.fieldDeviceControl12.ParentDoc = null;
            this.fieldDeviceControl12.ParentTP = null;
            this.fieldDeviceControl12.Size = new System.Drawing.Size(41, 160);
            this.fieldDeviceControl12.Status = true;
            this.fieldDeviceControl12.TabIndex = 125;
            this.fieldDeviceControl12.Title = "12";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(3, 216);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 25);
            this.label4.TabIndex = 115;
            this.label4.Text = "Voltage [V]";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // terminator
            // 
            this.terminator.BackColor = System.Drawing.Color.Transparent;
            this.terminator.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.terminator.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.terminator.Location = new System.Drawing.Point(544, 8);
            this.terminator.Name = "terminator";
            this.terminator.Size = new System.Drawing.Size(40, 24);
            this.terminator.TabIndex = 3;
            this.terminator.Text = "T";
            this.terminator.MouseHover += new System.EventHandler(this.terminator_MouseHover);
            this.terminator.Validated += new System.EventHandler(this.terminator_Validated);
            this.terminator.MouseLeave += new System.EventHandler(this.terminator_MouseLeave);
            this.terminator.CheckedChanged += new System.EventHandler(this.terminator_CheckedChanged);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(109, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 25);
            this.label5.TabIndex = 116;
            this.label5.Text = "Type:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TP_Tag_Name
            // 
            this.TP_Tag_Name.Location = new System.Drawing.Point(179, 54);
            this.TP_Tag_Name.MaxLength = 40;
            this.TP_Tag_Name.Name = "TP_Tag_Name";
            this.TP_Tag_Name.Size = new System.Drawing.Size(357, 21);
            this.TP_Tag_Name.TabIndex = 2;
            this.TP_Tag_Name.Text = "";
            this.TP_Tag_Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TP_Tag_Name_KeyPress);
            this.TP_Tag_Name.Validated += new System.EventHandler(this.TP_Tag_Name_Validated);
            this.TP_Tag_Name.MouseHover += new System.EventHandler(this.TP_Tag_Name_MouseHover);
            this.TP_Tag_Name.DoubleClick += new System.EventHandler(this.TP_Tag_Name_DoubleClick);
            this.TP_Tag_Name.MouseLeave += new System.EventHandler(this.TP_Tag_Name_MouseLeave);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(109, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 25);
            this.label3.TabIndex = 106;
            this.label3.Text = "Tag-No:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Actual_Current
            // 
            this.Actual_Current.BackColor = System.Drawing.Color.Transparent;
            this.Actual_Current.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Actual_Current.Location = new System.Drawing.Point(6, 28);
            this.Actual_Current.Name = "Actual_Current";
            this.Actual_Current.Precision = 1;
            this.Actual_Current.Size = new System.Drawing.Size(56, 25);
            this.Actual_Current.TabIndex = 100;
            this.Actual_Current.Text = "0,0";
            this.Actual_Current.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Actual_Current.Visible = false;
            this.Actual_Current.MouseHover += new System.EventHandler(this.Actual_Current_MouseHover);
            this.Actual_Current.MouseLeave += new System.EventHandler(this.Actual_Current_MouseLeave);
            // 
            // Actual_Voltage
            // 
            this.Actual_Voltage.BackColor = System.Drawing.Color.Transparent;
            this.Actual_Voltage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Actual_Voltage.Location = new System.Drawing.Point(6, 54);
            this.Actual_Voltage.Name = "Actual_Voltage";
            this.Actual_Voltage.Precision = 1;
            this.Actual_Voltage.Size = new System.Drawing.Size(56, 25);
            this.Actual_Voltage.TabIndex = 101;
            this.Actual_Voltage.Text = "0,0";
            this.Actual_Voltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Actual_Voltage.Visible = false;
            this.Actual_Voltage.MouseHover += new System.EventHandler(this.Actual_Voltage_MouseHover);
            this.Actual_Voltage.MouseLeave += new System.EventHandler(this.Actual_Voltage_MouseLeave);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(63, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 25);
            this.label1.TabIndex = 102;
            this.label1.Text = "[mA]";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(63, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 25);
            this.label2.TabIndex = 103;
            this.label2.Text = "[V]";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // cableFragmentControl1
            // 
            this.cableFragmentControl1.CableFragmentObject = null;
            this.cableFragmentControl1.CableName = " 0";
            this.cableFragmentControl1.ComponentsIndex = 0;
            this.cableFragmentControl1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.cableFragmentControl1.Length = 0;
            this.cableFragmentControl1.Location = new System.Drawing.Point(128, 2);
            this.cableFragmentControl1.Name = "cableFragmentControl1";
            this.cableFragmentControl1.ParentDoc = null;
            this.cableFragmentControl1.Size = new System.Drawing.Size(192, 78);
            this.cableFragmentControl1.TabIndex = 14;
            this.cableFragmentControl1.Type = 0;
            // 
            // terminator1
            // 
            this.terminator1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.terminator1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.terminator1.Location = new System.Drawing.Point(88, 1);
            this.terminator1.Name = "terminator1";
            this.terminator1.Size = new System.Drawing.Size(40, 24);
            this.terminator1.TabIndex = 108;
            this.terminator1.Text = "T";
            this.terminator1.MouseHover += new System.EventHandler(this.terminator1_MouseHover);
            this.terminator1.Validated += new System.EventHandler(this.terminator1_Validated);
            this.terminator1.MouseLeave += new System.EventHandler(this.terminator1_MouseLeave);
            this.terminator1.CheckedChanged += new System.EventHandler(this.terminator1_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.terminator1);
            this.panel2.Location = new System.Drawing.Point(330, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(136, 64);
            this.panel2.TabIndex = 4;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // TrunkParticipantsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.cableFragmentControl1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Name = "TrunkParticipantsControl";
            this.Size = new System.Drawing.Size(600, 360);
            this.Move += new System.EventHandler(this.TrunkParticipantsControl_Move);
            this.Load += new System.EventHandler(this.TrunkParticipantsControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TrunkParticipantsControl_Paint);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		//================================================

		public _9499.TM.TrunkParticipantsObject TrunkParticipantsObject
		{
			get
			{
				return trunkParticipantsObject;
			}
			set
			{
				// A null value throws here on the next line, because the index is written into the
				// object straight away.
				trunkParticipantsObject = value;
				// Stamps this slot's position into the object, so InternalIndex must be set before
				// the object is assigned for the two to agree.
				trunkParticipantsObject.InternalIndex = index;
			}
		}
        
		public Doc ParentDoc
		{
			get 
			{ 
				return myDoc; 
			}
			set 
			{ 
				myDoc = value; 
			}
		}
		
		public int InternalIndex
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}
        
		public string TPName
		{
			get
			{
				// Load overwrites this caption with the resource text plus the one-based slot
				// number.
				return label6.Text;
			}
			set
			{
				label6.Text = value;
			}
		}

		public string Type
		{
			get
			{
				return selectedType;
			}
			set
			{
				selectedType = value;
			}
		}
        
		public string Description
		{
			get
			{
				// The combo shows each item's Description (DisplayMember is set in Load), so this
				// reads the description of the selected type.
				return TPType.Text;
			}
			set
			{
				TPType.Text = value;
			}
		}

		public string TagName
		{
			get
			{
				return TP_Tag_Name.Text;
			}
			set
			{
				TP_Tag_Name.Text = value;
			}
		}

		public double ActualVoltage
		{
			get
			{
				// Parses with the current culture, which matches the culture value.ToString() uses
				// in the setter; text that does not parse throws FormatException.
				return Convert.ToDouble(Actual_Voltage.Text);
			}
			set
			{
				Actual_Voltage.Text = value.ToString();
			}
		}
        
		public double ActualCurrent
		{
			get
			{
				return Convert.ToDouble(Actual_Current.Text);
			}
			set
			{
				Actual_Current.Text = value.ToString();
			}

		}
        
		public double AROSCValue
		{
			get
			{
				// Same round trip as ActualVoltage: the current culture is used both to format and
				// to parse.
				return Convert.ToDouble(nlabelAROSCValue.Text);
			}
			set
			{
				nlabelAROSCValue.Text = value.ToString();
			}
		}
		public _9499.TM.AROSCStateEnum AROSCState
		{
			get
			{
				return tpAROSCState;
			}
			set
			{
				tpAROSCState = value;
				// Colours the reserve readout by state: OK is lime, warning is light blue, error
				// is red. Any other enum value leaves the previous colour.
				if (AROSCState == AROSCStateEnum.aroscOK)
					nlabelAROSCValue.BackColor = System.Drawing.Color.Lime;
				else if (AROSCState == AROSCStateEnum.aroscWarning)
					nlabelAROSCValue.BackColor = System.Drawing.Color.LightBlue;
				else if (AROSCState == AROSCStateEnum.aroscError)
					nlabelAROSCValue.BackColor = System.Drawing.Color.Red;
			}
		}

		public bool TerminatorStatus
		{
			get
			{
				// Reads whichever check box the type shows: terminator for types with spurs,
				// terminator1 inside panel2 for DiDo box types.
				if (terminator.Visible) 
					return terminator.Checked;
				else
					return terminator1.Checked;
			}
			set
			{
				// Both boxes get the value so they stay in step. A change raises their
				// CheckedChanged handlers, which write into TrunkParticipantsObject and can
				// trigger a recomputation.
				terminator.Checked = value;
				terminator1.Checked = value;
			}
		}
        
		public ArrayList TrunkParticipantsTypes
		{
			get
			{
				// Load reads this list only once, so replacing it after Load does not refill the
				// combo.
				return aTrunkParticipantsTypes;
			}
			set
			{
				aTrunkParticipantsTypes = value;
			}
		}
        
		public Point TPLocation
		{
			set
			{
				tpLocation = value;
			}
		}
        
        private void TrunkParticipantsControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws the connection lines above panel1, from the control's top edge down to
            // panel1's top.
            Graphics graphics = e.Graphics;

			Pen myPen = new Pen(System.Drawing.Color.Black, 3);
			// The line at x = 116 is drawn for every slot.
			graphics.DrawLine(myPen, 116f, panel1.Location.Y, 116f, 0f);
            
			// A second line at the terminator's X is drawn only for slots 0, 1 and 2.
			if (InternalIndex < 3)
				graphics.DrawLine(myPen, terminator.Location.X, panel1.Location.Y, terminator.Location.X, 0f);
			myPen.Dispose();
			// Repainting panel1 after each parent paint keeps its error frame or cleared
			// background on top of what was drawn here.
			panel1.Invalidate();
        }
        private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

			// Draws a fixed figure along y = 40 from x = 0 to 126: a lead, a 50 by 25 box, another
			// lead, two vertical bars 10 apart, and a final lead.
			Pen myPen2 = new Pen(System.Drawing.Color.Black, 3);
			graphics.DrawLine(myPen2, 0, 40, 30, 40);
            graphics.DrawRectangle(myPen2, 30, 25, 50, 25);
			graphics.DrawLine(myPen2, 80, 40, 96, 40);
			graphics.DrawLine(myPen2, 96, 30, 96, 50);
			graphics.DrawLine(myPen2, 106, 30, 106, 50);
			graphics.DrawLine(myPen2, 106, 40, 126, 40);
			myPen2.Dispose();
        }

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The frame is 5 pixels wide and is sized Width-3 by Height-3, so it fits inside the
			// panel's bounds.
			if (TPError) 
			{
				Pen myPen = new Pen(System.Drawing.Color.Red,5);
				e.Graphics.DrawRectangle(myPen,0,0,panel1.Size.Width-3,panel1.Size.Height-3);
				myPen.Dispose();
			}
			else
				e.Graphics.Clear(panel1.BackColor);
		}

		private void TrunkParticipantsControl_Move(object sender, System.EventArgs e)
		{
			// Forces any pending paint of panel1 to run at once when the control moves.
			panel1.Update();
		}

		private void TPType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Everything is hidden first; the branches below show only what the chosen type needs.
			label3.Visible = false;
			TP_Tag_Name.Visible = false;
			Actual_Current.Visible = false;
			Actual_Voltage.Visible = false;
			label1.Visible = false;
			label2.Visible = false;
			label4.Visible = false;
			label7.Visible = false;
			label8.Visible = false;
			label9.Visible = false;
			label10.Visible = false;
			label11.Visible = false;
			label12.Visible = false;
			terminator.Visible = false;
			terminator1.Visible = false;
			panel2.Visible = false;
            labelAROSCValue.Visible = false;
            nlabelAROSCValue.Visible = false;
            labelAROSCValue_Units.Visible = false;

			// With no type list loaded, or no type selected, SelectedItem is not read, so every
			// control hidden above stays hidden.
			if (aTrunkParticipantsTypes.Count > 0 && TPType.SelectedItem != null)
			{
				// This is the shared type template taken from the list; its values are copied into
				// this slot's own object below, and the template itself is left as it was.
				TrunkParticipantsObject newTPObject = (TrunkParticipantsObject) TPType.SelectedItem;
				Type = newTPObject.Type;
				Description = newTPObject.Description;
				// TrunkParticipantsObject must be non-null here. SetProperties sets SelectedIndex
				// only after it has loaded the object.
				this.TrunkParticipantsObject.Type = this.Type;
				this.TrunkParticipantsObject.Description = this.Description;
				this.TrunkParticipantsObject.UtpMin = newTPObject.UtpMin;
				this.TrunkParticipantsObject.NrSpur = newTPObject.NrSpur;
				this.TrunkParticipantsObject.IsDiDoBox = newTPObject.IsDiDoBox;

				// A type without spurs that is not a DiDo box marks the slot inactive; the switch
				// below then passes IsActive false to every field device.
				if (newTPObject.NrSpur == 0 && !newTPObject.IsDiDoBox)
                {
                    this.TrunkParticipantsObject.IsActive = false;
                }

				// Types with spurs get the full layout. The current and voltage readouts appear
				// only when SetErorrs found no error.
				if (newTPObject.NrSpur > 0)
				{
					if (!TPError) 
					{
						Actual_Current.Visible = true;
						Actual_Voltage.Visible = true;
						label1.Visible = true;
						label2.Visible = true;
					}

					label3.Visible = true;
					TP_Tag_Name.Visible = true;
					label4.Visible = true;
					label7.Visible = true;
					label8.Visible = true;
					label9.Visible = true;
					label10.Visible = true;
					label11.Visible = true;
					label12.Visible = true;

					terminator.Visible = true;
					terminator1.Visible = false;
					panel2.Visible = false;

					this.TrunkParticipantsObject.IsActive = true;

				}
				else if (newTPObject.IsDiDoBox)
				{
					label3.Visible = true;
					TP_Tag_Name.Visible = true;
					terminator.Visible = false;
					terminator1.Visible = true;
					panel2.Visible = true;
					this.TrunkParticipantsObject.IsActive = true;
				}

				// Spur counts 0, 4, 8 and 12 are handled. For 4, 8 or 12, that many field device
				// controls are shown and active, and only the last shown one gets enable = true
				// (EnableCompute). Any other count leaves the field device controls unchanged.
				switch (newTPObject.NrSpur)
				{
					case 0:
						// Only the first control's object is checked for null. The other eleven
						// objects are assumed present together with it.
						if (fieldDeviceControl1.FieldDeviceObject != null)
						{
							fieldDeviceControl1.FieldDeviceObject.Activate = false;
							fieldDeviceControl2.FieldDeviceObject.Activate = false;
							fieldDeviceControl3.FieldDeviceObject.Activate = false;
							fieldDeviceControl4.FieldDeviceObject.Activate = false;
							fieldDeviceControl5.FieldDeviceObject.Activate = false;
							fieldDeviceControl6.FieldDeviceObject.Activate = false;
							fieldDeviceControl7.FieldDeviceObject.Activate = false;
							fieldDeviceControl8.FieldDeviceObject.Activate = false;
							fieldDeviceControl9.FieldDeviceObject.Activate = false;
							fieldDeviceControl10.FieldDeviceObject.Activate = false;
							fieldDeviceControl11.FieldDeviceObject.Activate = false;
							fieldDeviceControl12.FieldDeviceObject.Activate = false;
						}

						SetFieldDeviceProperties(fieldDeviceControl1, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl2, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl3, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl4, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl5, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl6, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl7, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl8, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl9, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl10, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl11, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl12, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						break;

					case 4:
						SetFieldDeviceProperties(fieldDeviceControl1, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl2, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl3, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl4, true, true, this.TrunkParticipantsObject.IsActive, true, true);
						SetFieldDeviceProperties(fieldDeviceControl5, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl6, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl7, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl8, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl9, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl10, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl11, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl12, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						break;

					case 8:
						SetFieldDeviceProperties(fieldDeviceControl1, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl2, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl3, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl4, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl5, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl6, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl7, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl8, true, true, this.TrunkParticipantsObject.IsActive, true, true);
						SetFieldDeviceProperties(fieldDeviceControl9, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						SetFieldDeviceProperties(fieldDeviceControl10, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl11, false, false, this.TrunkParticipantsObject.IsActive, false, false);
                        SetFieldDeviceProperties(fieldDeviceControl12, false, false, this.TrunkParticipantsObject.IsActive, false, false);
						break;

					case 12:
						SetFieldDeviceProperties(fieldDeviceControl1, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl2, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl3, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl4, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl5, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl6, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl7, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl8, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl9, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl10, true, true, this.TrunkParticipantsObject.IsActive, true, false);
                        SetFieldDeviceProperties(fieldDeviceControl11, true, true, this.TrunkParticipantsObject.IsActive, true, false);
						SetFieldDeviceProperties(fieldDeviceControl12, true, true, this.TrunkParticipantsObject.IsActive, true, true);
						break;
				}

				// Without a ParentDoc nothing is written and no recomputation starts.
				if (ParentDoc != null)
				{
					if (!ParentDoc.LockedData)
					{
						// Unless the Doc is locked, this writes the activation of every spur slot
						// of this TP in the Doc. For example, with a maximum of 12 spurs per TP,
						// InternalIndex 2 and NrSpur 8 activate 24 to 31 and deactivate 32 to 35.
						for (int i = 0; i < TM.TechnicalModule.MaxCountOfSpursInTP; i++)
						{
							if (i < newTPObject.NrSpur)
								ParentDoc.SetFieldDeviceActivate(InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + i,true);
							else
								ParentDoc.SetFieldDeviceActivate(InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + i,false);
						}
					}
					
					// Recomputes every TP with the new type, then refreshes the cable fragment so
					// it shows the updated values.
					ParentDoc.UpdateTrunkParticipantsData(true);
					cableFragmentControl1.UpdateControl();

				}
			}
		}

		/// <summary>
		/// Applies visibility and activation to one field device control, and does nothing when
		/// ParentDoc is null. When the Doc is not locked the given values win and the control
		/// refreshes. When it is locked, Activate is taken from the Doc's stored field device data
		/// and no refresh is made.
		/// </summary>
		private void SetFieldDeviceProperties(FieldDeviceControl fd, bool visible, bool active, bool activeTP, bool status, bool enable)
		{
			if (ParentDoc != null)
			{
				if (!ParentDoc.LockedData)
				{
					fd.EnableCompute = enable;
					fd.Visible = visible;
					fd.Activate = active;
					fd.ActivateParentTP = activeTP;
					fd.ChangeParentTPType = true;
					fd.UpdateControl();
				}
				else
				{
					// Looks up by fd.ComponentsIndex, so the value that Load assigned decides
					// which stored device is read.
					FieldDeviceObject fdTemp = ParentDoc.GetFieldDeviceData(fd.ComponentsIndex);
					fd.EnableCompute = enable;
					fd.Visible = visible;
					fd.Activate = fdTemp.Activate;
					fd.ActivateParentTP = activeTP;
				}

				// Every call links the field device to this slot's current object, including calls
				// under locked data.
				fd.ParentTP = this.TrunkParticipantsObject;
			}
		}

		/// <summary>
		/// Also raised when TerminatorStatus is set from SetProperties. Until the Doc's
		/// EnableComputing is turned on, only the object is updated and nothing is recomputed.
		/// </summary>
		private void terminator_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TrunkParticipantsObject.Terminator = terminator.Checked;
			
			if (ParentDoc != null)
			{
				if  (ParentDoc.EnableComputing)
					ParentDoc.UpdateTrunkParticipantsData(true);
			}
		}

		/// <summary>
		/// Same as terminator_CheckedChanged, for the check box that DiDo box types show.
		/// </summary>
		private void terminator1_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TrunkParticipantsObject.Terminator = terminator1.Checked;
			
			if (ParentDoc != null)
			{
				if  (ParentDoc.EnableComputing)
					ParentDoc.UpdateTrunkParticipantsData(true);
			}
		}
		public bool SetMetricMeasureSystem()
		{
			// Only the two unit labels change; both methods always return true.
			label11.Text = "["+Doc.UnitOhmOverKmAsString+"]";
			label9.Text = "Length ["+Doc.UnitMetreAsString+"]";
			return true;
		}
		public bool SetImperialMeasureSystem()
		{
            label11.Text = "[" + Doc.UnitOhmOver1000FootAsString + "]";
			label9.Text = "Length ["+Doc.UnitFootAsString+"]";
			return true;
		}
		/// <summary>
		/// The order matters here: captions and tooltips come first, then the combo is filled,
		/// computing is enabled for slot 3, the Doc's data is loaded, and finally the children are
		/// wired to the Doc.
		/// </summary>
		private void TrunkParticipantsControl_Load(object sender, System.EventArgs e)
		{
			label1.Text = rm.GetString("label1.Text");
			label2.Text = rm.GetString("label2.Text");
			label3.Text = rm.GetString("label3.Text");
			label5.Text = rm.GetString("label5.Text");
			label7.Text = rm.GetString("label7.Text");
			label8.Text = rm.GetString("label8.Text");
			label10.Text = rm.GetString("label10.Text");
			label11.Text = rm.GetString("label11.Text");
			label9.Text = rm.GetString("label9.Text");
			label4.Text = rm.GetString("label4.Text");
			label12.Text = rm.GetString("label12.Text");
			labelAROSCValue.Text = rm.GetString("labelAROSCValue.Text");
			labelAROSCValue_Units.Text = rm.GetString("labelAROSCValue_Units.Text");
			// For example, InternalIndex 0 gives the resource caption followed by " 1".
			label6.Text = rm.GetString("label6.Text") + " " + (InternalIndex + 1).ToString();

			toolTip1.SetToolTip(this.TPType, rm.GetString("TPType.ToolTip"));
			toolTip1.SetToolTip(this.TP_Tag_Name, rm.GetString("TP_Tag_Name.ToolTip"));
			toolTip1.SetToolTip(this.Actual_Current, rm.GetString("Actual_Current.ToolTip"));
			toolTip1.SetToolTip(this.Actual_Voltage, rm.GetString("Actual_Voltage.ToolTip"));
			toolTip1.SetToolTip(this.terminator, rm.GetString("terminator.ToolTip"));
			toolTip1.SetToolTip(this.terminator1, rm.GetString("terminator.ToolTip"));
			toolTip1.SetToolTip(this.nlabelAROSCValue, rm.GetString("nlabelAROSCValue.ToolTip"));
			// Must be set before items are added so the combo shows descriptions and
			// FindStringExact in SetProperties can match them.
			TPType.DisplayMember = "Description";
			
			for (int i = 0; i < aTrunkParticipantsTypes.Count; i++)
			{
				TrunkParticipantsObject newTPObject = (TrunkParticipantsObject) aTrunkParticipantsTypes[i];
				// myDoc is read here without a null check, so ParentDoc has to be assigned before
				// the control loads. Under PA topology, DiDo box types are left out of the combo.
				if ((myDoc.Topology.ToLower() == Doc.TopologyPA.ToLower()) && (newTPObject.IsDiDoBox))
					//Jestlize je typ TP DiDo a topologie PA, tak preskoc
					continue;	
				else
					TPType.Items.Add(newTPObject);
			}

			// Only slot 3 turns computing on in the Doc. Before that, the terminator and tag
			// handlers update their objects without recomputing.
			if (InternalIndex == 3)
			{
				ParentDoc.EnableComputing = true;
			}

			// Runs before the children get ParentDoc and ComponentsIndex below. Any
			// SetFieldDeviceProperties calls that the type selection triggers therefore see the
			// designer values, not the final ones.
			SetProperties();

			if (ParentDoc != null)
			{
				fieldDeviceControl1.ParentDoc = ParentDoc;
				// Field device i of this slot gets InternalIndex * MaxCountOfSpursInTP + i. The
				// same formula is used when the type change writes activation into the Doc.
				fieldDeviceControl1.ComponentsIndex = this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP;
				fieldDeviceControl1.UpdateControl();
				fieldDeviceControl2.ParentDoc = ParentDoc;
				fieldDeviceControl2.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 1;
				fieldDeviceControl2.UpdateControl();
				fieldDeviceControl3.ParentDoc = ParentDoc;
				fieldDeviceControl3.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 2;
				fieldDeviceControl3.UpdateControl();
				fieldDeviceControl4.ParentDoc = ParentDoc;
				fieldDeviceControl4.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 3;
				fieldDeviceControl4.UpdateControl();
				fieldDeviceControl5.ParentDoc = ParentDoc;
				fieldDeviceControl5.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 4;
				fieldDeviceControl5.UpdateControl();
				fieldDeviceControl6.ParentDoc = ParentDoc;
				fieldDeviceControl6.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 5;
				fieldDeviceControl6.UpdateControl();
				fieldDeviceControl7.ParentDoc = ParentDoc;
				fieldDeviceControl7.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 6;
				fieldDeviceControl7.UpdateControl();
				fieldDeviceControl8.ParentDoc = ParentDoc;
				fieldDeviceControl8.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 7;
				fieldDeviceControl8.UpdateControl();
				fieldDeviceControl9.ParentDoc = ParentDoc;
				fieldDeviceControl9.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 8;
				fieldDeviceControl9.UpdateControl();
				fieldDeviceControl10.ParentDoc = ParentDoc;
				fieldDeviceControl10.ComponentsIndex =  this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 9;
				fieldDeviceControl10.UpdateControl();
                fieldDeviceControl11.ParentDoc = ParentDoc;
                fieldDeviceControl11.ComponentsIndex = this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 10;
                fieldDeviceControl11.UpdateControl();
                fieldDeviceControl12.ParentDoc = ParentDoc;
                fieldDeviceControl12.ComponentsIndex = this.InternalIndex * TM.TechnicalModule.MaxCountOfSpursInTP + 11;
                fieldDeviceControl12.UpdateControl();

				// Slot 0 uses cable fragment 1, so cable fragment 0 does not belong to any TP
				// control.
				cableFragmentControl1.ComponentsIndex = InternalIndex + 1;
				cableFragmentControl1.ParentDoc = ParentDoc;
				cableFragmentControl1.SetComponentCaption(InternalIndex + 1);
				cableFragmentControl1.UpdateControl();

			}
			// committedTagName keeps the last committed tag, so that Validated recomputes only when
			// the tag has actually changed.
			committedTagName = this.TagName;
		}

		/// <summary>
		/// SetErorrs reloads the object and the error flag first. This method then sets the readout
		/// visibility and the measure system, pushes the Doc's values into the controls, selects
		/// the matching type, and enables the terminator only on the last active TP.
		/// </summary>
		private void SetProperties()
		{
			SetErorrs();

			if (ParentDoc != null)
			{
				if (this.TrunkParticipantsObject != null)
				{
                    // A Doc-wide error or an inactive slot hides all readouts. In the no-error
                    // case, the reserve readout is shown only for the two sum-current types below.
                    if (ParentDoc.FoundError || !TrunkParticipantsObject.IsActive)
                    {
                        Actual_Current.Visible = false;
                        Actual_Voltage.Visible = false;
                        label1.Visible = false;
                        label2.Visible = false;
                        labelAROSCValue.Visible = false;
                        nlabelAROSCValue.Visible = false;
                        labelAROSCValue_Units.Visible = false;
                    }
                    else if (!TPError)
                    {
                        Actual_Current.Visible = true;
                        Actual_Voltage.Visible = true;
                        label1.Visible = true;
                        label2.Visible = true;
                        // The module computes the spur-current reserve for the two sum-current
                        // types only.
                        bool reserve = TrunkParticipantsObject.Type.ToLower() == TrunkParticipantsObject.Type_9411_21_2_41.ToLower() ||
                            TrunkParticipantsObject.Type.ToLower() == TrunkParticipantsObject.Type_9411_24_2_41.ToLower();
                        labelAROSCValue.Visible = reserve;
                        nlabelAROSCValue.Visible = reserve;
                        labelAROSCValue_Units.Visible = reserve;
                    }
                 // The measure system is read from segment label 0. A string that is neither
                 // metric nor imperial leaves the unit labels unchanged.
                 string newMS = ParentDoc.GetSegmentLabelData(0).MeasureSystem;
                 if (newMS == Doc.MetricAsString)
                    SetMetricMeasureSystem();
                 if (newMS == Doc.ImperialAsString)
                    SetImperialMeasureSystem();
                
                }


				if (TrunkParticipantsObject != null)
				{
					// The object is fetched again so the values below come from the Doc's current
					// state.
					this.TrunkParticipantsObject = ParentDoc.GetTrunkParticipantsData(InternalIndex);
					this.ActualCurrent = TrunkParticipantsObject.ActualCurrent;
					this.ActualVoltage = TrunkParticipantsObject.ActualVoltage;
					this.AROSCValue = TrunkParticipantsObject.AROSCValue;
					this.AROSCState = TrunkParticipantsObject.AROSCState;
                    this.TagName = TrunkParticipantsObject.TagName;
					// Setting the check boxes can raise CheckedChanged, which writes back and may
					// recompute while the control is loading.
					this.TerminatorStatus = TrunkParticipantsObject.Terminator;
					this.Type = TrunkParticipantsObject.Type;
					// Setting SelectedIndex raises TPType_SelectedIndexChanged, which writes the
					// type back and can start a recomputation. A description that the list does
					// not hold selects the entry of the same type; with neither, -1 clears the
					// selection.
					if (TPType.Items.Count > 0)
					{
						// This local index is a combo position and hides the field of the same
						// name. For example, if the stored description is absent but item 2 has
						// the same type, item 2 is selected.
						int index = TPType.FindStringExact(this.TrunkParticipantsObject.Description);
						for (int i = 0; index == -1 && i < TPType.Items.Count; i++)
						{
							if (((TrunkParticipantsObject) TPType.Items[i]).Type.ToLower() == this.TrunkParticipantsObject.Type.ToLower())
								index = i;
						}
						TPType.SelectedIndex = index;
					}
				}
				if (TrunkParticipantsObject != null && TrunkParticipantsObject.IsActive)
                {
                    // Only the TP that the Doc reports as the last active one can have its
                    // terminator edited; every other active TP gets a disabled box.
                    if (ParentDoc.LastActiveTPComponent == InternalIndex)
                        terminator.Enabled = true;
                    else
                        terminator.Enabled = false;
                }


			}
			


			
		}

		private void SetErorrs()
		{
			// The flag is reset on every call, so a cleared error list removes the red frame.
			TPError = false;
            if (ParentDoc != null)
            {
                this.TrunkParticipantsObject = ParentDoc.GetTrunkParticipantsData(InternalIndex);
            }

			if (this.TrunkParticipantsObject != null)
			{
                
				for (int i = 0; i < TrunkParticipantsObject.TrunkParticipantsError.Count; i++)
				{
					// Each listed code breaks out of the switch and sets TPError. A code not in
					// the list reaches default and continues with the next entry.
					ErrorsEnum errCode = (ErrorsEnum)TrunkParticipantsObject.TrunkParticipantsError[i];

					switch (errCode)
					{
						case ErrorsEnum.eTPSpurError:
							break;
						case ErrorsEnum.eTPSpurUminError:
							break;
						case ErrorsEnum.eTPSpurIminError:
							break;
						case ErrorsEnum.eTPSpurIvoltageError:
							break;
						case ErrorsEnum.eTPSpurIOverError:
							break;
						case ErrorsEnum.eTPSpurDIOverError:
							break;
						case ErrorsEnum.eTPPowerSupplyOverError:
							break;
						case ErrorsEnum.eTPPowerSupplyDIOverError:
							break;
						case ErrorsEnum.eTPTrunkIminError:
							break;
						case ErrorsEnum.eSpurOrFieldDeviceTPError:
							break;
						case ErrorsEnum.eTerminatorError:
							break;
						case ErrorsEnum.eSpurAndDuplicatedTagNo:
							break;
						case ErrorsEnum.eTPIvoltageError:
							break;
						case ErrorsEnum.eSpurLoadAcessError:
							break;
						case ErrorsEnum.eSpurLengthIdencialTpError:
							break;
						default:
							continue;
					}
					TPError = true;
				}
			}
			// Invalidating the control repaints it, and its Paint handler in turn invalidates
			// panel1, so the frame follows the new flag.
			this.Invalidate();
		}

		/// <summary>
		/// Public refresh: reloads this slot from the Doc, then refreshes the cable fragment and
		/// all twelve field devices.
		/// </summary>
		public void UpdateControl()
		{
			SetProperties();

			// The cable index is set again here, so a change to InternalIndex after Load still
			// points the cable at the right fragment.
			cableFragmentControl1.ComponentsIndex = this.InternalIndex + 1;
			cableFragmentControl1.UpdateControl();

			fieldDeviceControl1.UpdateControl();
			fieldDeviceControl2.UpdateControl();
			fieldDeviceControl3.UpdateControl();
			fieldDeviceControl4.UpdateControl();
			fieldDeviceControl5.UpdateControl();
			fieldDeviceControl6.UpdateControl();
			fieldDeviceControl7.UpdateControl();
			fieldDeviceControl8.UpdateControl();
			fieldDeviceControl9.UpdateControl();
			fieldDeviceControl10.UpdateControl();
            fieldDeviceControl11.UpdateControl();
            fieldDeviceControl12.UpdateControl();
		}

		private void TP_Tag_Name_Validated(object sender, System.EventArgs e)
		{
            // The tag is written into the object even when computing is off, so the Doc holds it
            // for the next recomputation.
            TrunkParticipantsObject.TagName = TagName;
            if (ParentDoc != null)
            {
                if (ParentDoc.EnableComputing)
                {
                    // Recomputes with false only when the text differs from the last commit. The
                    // commit below is updated in every case.
                    if (string.Compare(TagName, committedTagName) != 0)
                        ParentDoc.UpdateTrunkParticipantsData(false);
                }
            }
            committedTagName = TagName;
		}

		/// <summary>
		/// Runs each time focus leaves the box and recomputes even if the state did not change.
		/// </summary>
		private void terminator1_Validated(object sender, System.EventArgs e)
		{
			this.TrunkParticipantsObject.Terminator = terminator1.Checked;
			if (ParentDoc != null)
			{
				if  (ParentDoc.EnableComputing)
					ParentDoc.UpdateTrunkParticipantsData(true);
			}
		}

		private void terminator_Validated(object sender, System.EventArgs e)
		{
			this.TrunkParticipantsObject.Terminator = terminator.Checked;	
			if (ParentDoc != null)
			{
				if  (ParentDoc.EnableComputing)
					ParentDoc.UpdateTrunkParticipantsData(true);
			}
		}

		private void TP_Tag_Name_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter (char 13) commits the tag at once, then moves focus onward.
			if (e.KeyChar == (char)13)
			{
				TrunkParticipantsObject.TagName = TagName;
				if (ParentDoc != null)
				{
					if  (ParentDoc.EnableComputing)
						ParentDoc.UpdateTrunkParticipantsData(false);
				}
				// Focus moves through the control three levels up, so this control must sit at
				// least three containers deep.
				this.Parent.Parent.Parent.SelectNextControl((Control)sender,true,true,true,true);
			}
		}

		/// <summary>
		/// Shows the resource title and the combo's current text in the main form's status bar; the
		/// matching MouseLeave handlers clear it.
		/// </summary>
		private void TPType_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("TPType.ToolTip"), ((Control)sender).Text, "");
			}
		}

		private void TPType_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		private void TP_Tag_Name_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("TP_Tag_Name.ToolTip"), ((Control)sender).Text, "");
			}
		}

		private void TP_Tag_Name_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		/// <summary>
		/// The status text says whether the terminator is checked, using the active and deactive
		/// resource strings.
		/// </summary>
		private void terminator_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					if (terminator.Checked)
						ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("terminator.ToolTip"), rm.GetString("terminatorActive"), "");
					else
						ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("terminator.ToolTip"), rm.GetString("terminatorDeactive"), "");
			}
		}

		private void terminator_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		/// <summary>
		/// The value is shown with a fixed "mA" unit; the voltage handler below uses "V".
		/// </summary>
		private void Actual_Current_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("Actual_Current.ToolTip"), ((Control)sender).Text, "mA");
			}
		}

		private void Actual_Current_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		private void Actual_Voltage_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("Actual_Voltage.ToolTip"), ((Control)sender).Text, "V");
			}
		}

		private void Actual_Voltage_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		/// <summary>
		/// Same as terminator_MouseHover, for the check box shown with DiDo box types.
		/// </summary>
		private void terminator1_MouseHover(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					if (terminator1.Checked)
						ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("terminator.ToolTip"), rm.GetString("terminatorActive"), "");
					else
						ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("terminator.ToolTip"), rm.GetString("terminatorDeactive"), "");
			}
		}

		private void terminator1_MouseLeave(object sender, System.EventArgs e)
		{
			if (ParentDoc != null)
			{
				if (ParentDoc.MainForm != null)
					ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

        /// <summary>
        /// Shows the reserve value in the status bar with a fixed "mA" unit.
        /// </summary>
        private void nlabelAROSCValue_MouseHover(object sender, EventArgs e)
        {
            if (ParentDoc != null)
            {
                if (ParentDoc.MainForm != null)
                    ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("nlabelAROSCValue.ToolTip"), ((Control)sender).Text, "mA");
            }
        }

        private void nlabelAROSCValue_MouseLeave(object sender, EventArgs e)
        {
            if (ParentDoc != null)
            {
                if (ParentDoc.MainForm != null)
                    ParentDoc.MainForm.LeftStatusBarPanel = "";
            }
        }

		/// <summary>
		/// Opens a dialog with the full tag text and copies it back only on OK. The object is not
		/// changed here; the tag reaches it through Validated or Enter.
		/// </summary>
		private void TP_Tag_Name_DoubleClick(object sender, System.EventArgs e)
		{
			FullTextTextBox frm = new FullTextTextBox();
			frm.Text = this.rm.GetString("tagName.Text");
			frm.FullText = this.TP_Tag_Name.Text;
			if(frm.ShowDialog(this) == DialogResult.OK)
			{
				this.TP_Tag_Name.Text = frm.FullText;
			}
			frm.Dispose();
		}

	}
}
