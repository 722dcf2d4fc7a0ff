/*
 * A WinForms user control that shows and edits one field device on a spur: an activation checkbox,
 * operating current, spur cable resistance, spur length, the computed terminal voltage and a tag
 * name. SetProperties pulls the device's TM.FieldDeviceObject from ParentDoc by ComponentsIndex
 * and fills the editors from it. Edits go back the other way on Validated or Enter: the value is
 * written into that model object, and ParentDoc.UpdateFieldDeviceData is called when the document
 * has computing enabled. The model keeps cable values in ohm/km and lengths in meters; the editors
 * show feet-based units when segment 0 uses the imperial system. ParentDoc and ParentTP must be
 * assigned before Load, because SetProperties reads both.
 */
namespace _9499.GUI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;


	/// <summary>
	/// One instance per field device slot; ComponentsIndex is the key used for every document
	/// lookup, so it must be set before the first refresh.
	/// </summary>
	public class FieldDeviceControl : System.Windows.Forms.UserControl
	{
		#region Declaration

		private System.Windows.Forms.CheckBox              spurName;
		private NumericTextBox                             spurCurrent;
		private NumericTextBox                             spurLength;
		private NumericTextBox                             spurCable;
		private NumericLabel                               voltage;
		private System.Windows.Forms.TextBox               tagName;
		/// <summary>
		/// Reassigned from ParentDoc on every SetProperties and SetErorrs call, so it always
		/// reflects the document's current entry for ComponentsIndex.
		/// </summary>
		private TM.FieldDeviceObject                       fieldDeviceObject = null; // Modell
		private TM.TrunkParticipantsObject                 TPParent = null;   // Model
		private Doc                                        myDoc;
		/// <summary>
		/// Set when a refresh finds the checkbox unchecked. On the next refresh with the box
		/// checked, the model is reset to the segment 0 defaults before display, and the flag is
		/// cleared.
		/// </summary>
		private bool                                       activateChanged = false;
		private System.Windows.Forms.ErrorProvider         errorProvider1;
		private System.Windows.Forms.ToolTip               toolTip1;
		private System.ComponentModel.IContainer         components;
		/// <summary>
		/// Written only by SetErorrs and read by the Paint handler to decide whether to draw the
		/// red border.
		/// </summary>
		private bool                                       FDError = false;
		/// <summary>
		/// Gates the CheckedChanged handler; while false, toggling the checkbox changes neither the
		/// model nor the document.
		/// </summary>
		private bool                                       TPActivate = false;
		private bool                                       enableCompute = false;
		private bool                                       activate = false;
		private bool                                       show = false;
		private int                                        index = 0;
		/// <summary>
		/// One-shot request, consumed and cleared by the next SetProperties call.
		/// </summary>
		private bool                                       changeTPType = false;
		private Hashtable                                langHash = null;
		private ResourceManager rm  = null;

		#endregion

		#region Constructor & Dispose

		public FieldDeviceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Tooltip and error texts below come from this manager, resolved against the UI
			// culture set next.
			rm                                         = new ResourceManager(typeof(FieldDeviceControl));
			langHash                                   = new Hashtable();
			langHash.Add("English",                      new System.Globalization.CultureInfo("en"));
			// This sets the UI culture of the whole current thread, not just this control, so
			// every later resource lookup on the UI thread resolves to English.
			System.Threading.Thread.CurrentThread.CurrentUICulture  = (System.Globalization.CultureInfo) langHash["English"];
			// The checkbox starts unchecked, so this raises CheckedChanged; TPActivate is still
			// false here, so the handler does nothing.
			spurName.Checked                           = true;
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.spurCurrent = new NumericTextBox();
			this.spurLength = new NumericTextBox();
			this.tagName = new System.Windows.Forms.TextBox();
			this.spurCable = new NumericTextBox();
			this.spurName = new System.Windows.Forms.CheckBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.voltage = new NumericLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// spurCurrent
			// 
			this.spurCurrent.AllowNegative = true;
			this.spurCurrent.BackColor = System.Drawing.SystemColors.Window;
			this.spurCurrent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.spurCurrent.Location = new System.Drawing.Point(3, 31);
			this.spurCurrent.Name = "spurCurrent";
			this.spurCurrent.NumericPrecision = 4;
			this.spurCurrent.NumericScaleOnFocus = 1;
			this.spurCurrent.NumericScaleOnLostFocus = 1;
			this.spurCurrent.NumericValue = 0;
			this.spurCurrent.Size = new System.Drawing.Size(34, 20);
			this.spurCurrent.TabIndex = 2;
			this.spurCurrent.Text = "0,0";
			this.spurCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.spurCurrent.ZeroIsValid = true;
			this.spurCurrent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spurCurrent_KeyPress);
			this.spurCurrent.Validated += new System.EventHandler(this.spurCurrent_Validated);
			this.spurCurrent.MouseHover += new System.EventHandler(this.spurCurrent_MouseHover);
			this.spurCurrent.MouseLeave += new System.EventHandler(this.spurCurrent_MouseLeave);
			// 
			// spurLength
			// 
			this.spurLength.AllowNegative = true;
			this.spurLength.BackColor = System.Drawing.SystemColors.Window;
			this.spurLength.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.spurLength.Location = new System.Drawing.Point(3, 83);
			this.spurLength.Name = "spurLength";
			this.spurLength.NumericPrecision = 4;
			this.spurLength.NumericScaleOnFocus = 1;
			this.spurLength.NumericScaleOnLostFocus = 1;
			this.spurLength.NumericValue = 0;
			this.spurLength.Size = new System.Drawing.Size(34, 20);
			this.spurLength.TabIndex = 4;
			this.spurLength.Text = "0,0";
			this.spurLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.spurLength.ZeroIsValid = true;
			this.spurLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spurLength_KeyPress);
			this.spurLength.Validated += new System.EventHandler(this.spurLength_Validated);
			this.spurLength.MouseHover += new System.EventHandler(this.spurLength_MouseHover);
			this.spurLength.MouseLeave += new System.EventHandler(this.spurLength_MouseLeave);
			// 
			// tagName
			// 
			this.tagName.BackColor = System.Drawing.SystemColors.Window;
			this.tagName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.errorProvider1.SetIconAlignment(this.tagName, System.Windows.Forms.ErrorIconAlignment.BottomLeft);
			this.tagName.Location = new System.Drawing.Point(3, 135);
			this.tagName.MaxLength = 40;
			this.tagName.Name = "tagName";
			this.tagName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tagName.Size = new System.Drawing.Size(34, 20);
			this.tagName.TabIndex = 5;
			this.tagName.Text = "";
			this.tagName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tagName_KeyPress);
			this.tagName.Validated += new System.EventHandler(this.tagName_Validated);
			this.tagName.MouseHover += new System.EventHandler(this.tagName_MouseHover);
			this.tagName.DoubleClick += new System.EventHandler(this.tagName_DoubleClick);
			this.tagName.MouseLeave += new System.EventHandler(this.tagName_MouseLeave);
			// 
			// spurCable
			// 
			this.spurCable.AllowNegative = true;
			this.spurCable.BackColor = System.Drawing.SystemColors.Window;
			this.spurCable.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.spurCable.Location = new System.Drawing.Point(3, 57);
			this.spurCable.Name = "spurCable";
			this.spurCable.NumericPrecision = 4;
			this.spurCable.NumericScaleOnFocus = 1;
			this.spurCable.NumericScaleOnLostFocus = 1;
			this.spurCable.NumericValue = 0;
			this.spurCable.Size = new System.Drawing.Size(34, 20);
			this.spurCable.TabIndex = 3;
			this.spurCable.Text = "0,0";
			this.spurCable.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.spurCable.ZeroIsValid = true;
			this.spurCable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spurCable_KeyPress);
			this.spurCable.Validated += new System.EventHandler(this.spurCable_Validated);
			this.spurCable.MouseHover += new System.EventHandler(this.spurCable_MouseHover);
			this.spurCable.MouseLeave += new System.EventHandler(this.spurCable_MouseLeave);
			// 
			// spurName
			// 
			this.spurName.BackColor = System.Drawing.Color.Transparent;
			this.spurName.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.spurName.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.spurName.Location = new System.Drawing.Point(1, 6);
			this.spurName.Name = "spurName";
			this.spurName.Size = new System.Drawing.Size(35, 24);
			this.spurName.TabIndex = 1;
			this.spurName.Text = "1";
			this.spurName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.spurName.MouseHover += new System.EventHandler(this.spurName_MouseHover);
			this.spurName.MouseLeave += new System.EventHandler(this.spurName_MouseLeave);
			this.spurName.CheckedChanged += new System.EventHandler(this.Spurt_Name_CheckedChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// voltage
			// 
			this.voltage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.voltage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.voltage.Location = new System.Drawing.Point(3, 109);
			this.voltage.Name = "voltage";
			this.voltage.Precision = 1;
			this.voltage.Size = new System.Drawing.Size(34, 25);
			this.voltage.TabIndex = 80;
			this.voltage.Text = "0,0";
			this.voltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.voltage.MouseHover += new System.EventHandler(this.voltage_MouseHover);
			this.voltage.MouseLeave += new System.EventHandler(this.voltage_MouseLeave);
			// 
			// FieldDeviceControl
			// 
			this.Controls.Add(this.voltage);
			this.Controls.Add(this.spurName);
			this.Controls.Add(this.spurCable);
			this.Controls.Add(this.tagName);
			this.Controls.Add(this.spurLength);
			this.Controls.Add(this.spurCurrent);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "FieldDeviceControl";
			this.Size = new System.Drawing.Size(39, 160);
			this.Move += new System.EventHandler(this.FieldDeviceControl_Move);
			this.Load += new System.EventHandler(this.FieldDeviceControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FieldDeviceControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Properties

		public TM.FieldDeviceObject FieldDeviceObject
		{
			get { return fieldDeviceObject; }
			set { fieldDeviceObject = value; }
		}

		public int  ComponentsIndex
		{
			get { return index; }
			set { index = value; }
		}

		/// <summary>
		/// Setting a different value raises CheckedChanged. With ActivateParentTP true, that writes
		/// the model and may trigger a recompute.
		/// </summary>
		public bool Status
		{
			get { return spurName.Checked; }
			set { spurName.Checked = value; }
		}

		/// <summary>
		/// A flag separate from the checkbox state. In this control it only selects the
		/// "Active"/"Deactive" hover text.
		/// </summary>
		public bool Activate
		{
			get { return activate; }
			set 
			{
				activate = value;
			}

		}

		public bool IsShowing
		{
			get { return show;}
			set { show = value;}
		}

		public Doc ParentDoc
		{
			get { return myDoc; }
			set { myDoc = value; }
		}


		public string Title
		{
			get { return spurName.Text; }
			set { spurName.Text = value; }
		}

		public double Current
		{
			get { return Convert.ToDouble(spurCurrent.Text); }
			set { spurCurrent.Text = value.ToString(); }
		}

		/// <summary>
		/// The getter returns ohm/km. When segment 0 is imperial, the editor text is taken as ohm
		/// per feet and converted. When myDoc is null, the setter leaves the text untouched.
		/// </summary>
		public double CableType
		{
			get 
			{
				double cableType = Convert.ToDouble(spurCable.Text);
				if(myDoc != null)
				{
					if(myDoc.GetSegmentLabelData(0).MeasureSystem == Doc.ImperialAsString)
					{
						cableType = TM.ConvertUnits.OhmFeetToOhmKm(cableType);
					}
				}
				return cableType;
			}
			set 
			{
				if(myDoc != null)
				{

					if(myDoc.GetSegmentLabelData(0).MeasureSystem == Doc.ImperialAsString)
					{
						value = TM.ConvertUnits.OhmKmToOhmFeet(value);
					}
					spurCable.Text = value.ToString(); 
				}
			}
		}

		/// <summary>
		/// Same scheme as CableType: the getter returns meters, and the editor shows feet when
		/// segment 0 is imperial. The setter does nothing without myDoc.
		/// </summary>
		public double Length
		{
			get 
			{
				double length = Convert.ToDouble(spurLength.Text);
				if(myDoc != null)
				{
					if(myDoc.GetSegmentLabelData(0).MeasureSystem == Doc.ImperialAsString)
					{
						length = TM.ConvertUnits.FeetToMeters(length);
					}
				}
				return length;
			}
			set 
			{
				if(myDoc != null)
				{
					if(myDoc.GetSegmentLabelData(0).MeasureSystem == Doc.ImperialAsString)
					{
						value = TM.ConvertUnits.MetersToFeet(value);
					}
					spurLength.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// Display only; filled from the model's VoltageUf during a refresh and never written back
		/// to the model.
		/// </summary>
		public double ActualVoltage
		{
			get { return Convert.ToDouble(voltage.Text); }
			set { voltage.Text = value.ToString(); }
		}

		public string DeviceName
		{
			get { return tagName.Text; }
			set { tagName.Text = value; }
		}

		public bool ActivateParentTP
		{
			get { return TPActivate; }
			set { TPActivate = value; }
		}

		/// <summary>
		/// When true, the next SetProperties asks the document to rebuild this entry before
		/// fetching it.
		/// </summary>
		public bool ChangeParentTPType
		{
			get { return changeTPType; }
			set { changeTPType = value; }
		}
		public TM.TrunkParticipantsObject ParentTP
		{
			get { return TPParent; }
			set { TPParent = value; }
		}

		public bool EnableCompute
		{
			get { return enableCompute;}
			set { enableCompute = value;}
		}
		#endregion

		#region Event Handling 

		/// <summary>
		/// Does nothing unless ActivateParentTP is set. It enables the editors to match the
		/// checkbox and copies the state into the model. On checking, it resets the model's tag,
		/// cable type, current and length to the segment 0 defaults. The editors themselves are
		/// refilled only by a later SetProperties call.
		/// </summary>
		private void Spurt_Name_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ActivateParentTP)
			{
				if(spurName.Checked)
				{
					voltage.Enabled     = true;
					spurCurrent.Enabled = true;
					spurLength.Enabled  = true;
					spurCable.Enabled   = true;
					tagName.Enabled     = true;
				}
				else
				{
					voltage.Enabled     = false;
					spurCurrent.Enabled = false;
					spurLength.Enabled  = false;
					spurCable.Enabled   = false;
					tagName.Enabled     = false;
				}
				FieldDeviceObject.Activate = this.Status;

				// Update Segment of Default Data if activate is changed
				if(spurName.Checked)
				{
					TM.SegmentLabelObject       defaultData = ParentDoc.GetSegmentLabelData(0);
					FieldDeviceObject.TagName               = "";
					FieldDeviceObject.SpurCableType         = defaultData.SpurCableType;
					FieldDeviceObject.OperatingCurrent      = defaultData.DefaultFieldDeviceLoad;
					FieldDeviceObject.SpurCableLength       = defaultData.DefaultSpurLength;
				}
				// The argument true is the one used for numeric edits; tag name edits pass false.
				if(ParentDoc != null  && ParentDoc.EnableComputing )
				{
					ParentDoc.UpdateFieldDeviceData(true);
				}
			}
		}

		/// <summary>
		/// Tooltips are set here rather than in the designer so they come from the resource
		/// manager.
		/// </summary>
		private void FieldDeviceControl_Load(object sender, System.EventArgs e)
		{

			toolTip1.SetToolTip(this.spurCurrent, rm.GetString("spurCurrent.ToolTip"));
			toolTip1.SetToolTip(this.spurLength, rm.GetString("spurLength.ToolTip"));
			toolTip1.SetToolTip(this.tagName, rm.GetString("tagName.ToolTip"));
			toolTip1.SetToolTip(this.spurCable, rm.GetString("spurCable.ToolTip"));
			toolTip1.SetToolTip(this.voltage, rm.GetString("voltage.ToolTip"));
			toolTip1.SetToolTip(this.spurName, rm.GetString("spurName.ToolTip"));
			SetProperties();
			// If SetProperties left the box unchecked, this raises CheckedChanged. With
			// ActivateParentTP set, the model is then marked active and reset to defaults.
			spurName.Checked = true;
		}

		#endregion

		#region Set-Methods

		/// <summary>
		/// Public entry point the owner calls to refresh the control from the document.
		/// </summary>
		public void UpdateControl()
		{
			SetProperties();
		}
		/// <summary>
		/// The order matters. Visibility is reported first, then the model is fetched (rebuilt
		/// first if a type change is pending), then the checkbox state is set, then the fields are
		/// filled, and errors come last. SetErorrs reads the list from the freshly fetched model.
		/// </summary>
		private void SetProperties()
		{
			
			if(ParentDoc !=null)
			{
				//Check for show for a new Template
				ParentDoc.UpdateFieldDeviceVisible(ComponentsIndex, Visible);


				//GetData for Display
				if(!ChangeParentTPType)
				{
					// After a trunk-participant type change, the document first rebuilds this
					// entry and the rebuilt one is fetched. The flag is one-shot and is reset right
					// after.
					FieldDeviceObject = ParentDoc.GetFieldDeviceData(ComponentsIndex); 
				}
				else
				{
					ParentDoc.UpdateChangeFieldDeviceData(ComponentsIndex);
					FieldDeviceObject = ParentDoc.GetFieldDeviceData(ComponentsIndex);
					ChangeParentTPType = false;
					
				}


				// While the document reports an error, the voltage label is hidden rather than
				// showing a stale value.
				if(ParentDoc.FoundError)
				{
					voltage.Visible = false;
				}
				else
				{
					voltage.Visible = true;
				}



				// With no model entry, the editors keep their old contents and no error icons are
				// updated.
				if(FieldDeviceObject != null)
				{
					//Active Checkbox FieldDevice in TrunkParticipants
					if(ParentTP.IsDiDoBox)
					{
						Activate = false;
						Status   = false;
					}
					else
					{
						Activate = FieldDeviceObject.Activate;
						Status   = FieldDeviceObject.Activate;
					}
					// Reads the checkbox just assigned above, so this reflects the model's
					// Activate flag or the DiDo override.
					if(spurName.Checked)
					{
						if(activateChanged)
						{
							TM.SegmentLabelObject       defaultData = ParentDoc.GetSegmentLabelData(0);
							FieldDeviceObject.TagName               = "";
							FieldDeviceObject.SpurCableType         = defaultData.SpurCableType;
							FieldDeviceObject.OperatingCurrent      = defaultData.DefaultFieldDeviceLoad;
							FieldDeviceObject.SpurCableLength       = defaultData.DefaultSpurLength;
						}
						// The model values are in metric units; the CableType and Length setters
						// convert them for display when segment 0 is imperial.
						ActualVoltage = FieldDeviceObject.VoltageUf;
						DeviceName    = FieldDeviceObject.TagName;
						CableType     = FieldDeviceObject.SpurCableType;
						Current       = FieldDeviceObject.OperatingCurrent;
						Length        = FieldDeviceObject.SpurCableLength;
						activateChanged = false;
					}
					else
					{
						// An inactive device shows zeros and an empty name. activateChanged then
						// makes its next activation start from the defaults.
						Activate        = false;
						ActualVoltage   = 0;
						DeviceName      = "";
						CableType       = 0;
						Current         = 0;
						Length          = 0;
						activateChanged = true;
					}
					SetErorrs();
				}
			}
		}

		#endregion

		#region Error-Handling

		/// <summary>
		/// Refetches the model, clears the three numeric error icons and walks the model's error
		/// list. Supply and trunk-level codes reach FDError = true. Range codes only set an icon on
		/// their editor, and unknown codes are ignored. For example, the list
		/// [tmFieldDeviceCableLengthRange, TM_TP_MinV_NOT_OK] gives a length icon and a red border;
		/// the first code alone gives only the icon.
		/// </summary>
		private void SetErorrs()
		{
			if(ParentDoc != null)
			{
				FieldDeviceObject = ParentDoc.GetFieldDeviceData(ComponentsIndex); 
			}

			if(FieldDeviceObject != null)
			{
				// Icons are cleared first so that a range error fixed since the last refresh
				// disappears. The tag name editor never receives an error here.
				errorProvider1.SetError(spurLength, "");
				errorProvider1.SetError(spurCable, "");
				errorProvider1.SetError(spurCurrent, "");
				
				FDError = false;

				for(int i = 0; i < FieldDeviceObject.FieldDeviceError.Count; i++)
				{
					switch((TM.ErrorsEnum)FieldDeviceObject.FieldDeviceError[i])
					{
						case (TM.ErrorsEnum.TM_SP_TRUNKLACK_Supply_Lack):
						case (TM.ErrorsEnum.TM_FD_FIELD_DEVICE_TERMINAL_VOLTAGE):
						case (TM.ErrorsEnum.TM_SP_TRUNKOVERFILL_Supply_Overfill):
						case (TM.ErrorsEnum.TM_TP_MinV_NOT_OK):
						case (TM.ErrorsEnum.TM_TP_NONEXISTENT_Supply):
						case (TM.ErrorsEnum.TM_TP_MinV_VARIES):
						case (TM.ErrorsEnum.TM_TP_MinV_Occurs):
						case (TM.ErrorsEnum.TM_TP_MaxI_OVERFILL):
						case (TM.ErrorsEnum.TM_FD_FIELDDEVICE_LOAD_SOURCE):
						case (TM.ErrorsEnum.TM_FD_FIELD_DEVICE_DIDO_LOAD_SOURCE):
							break;
						case TM.ErrorsEnum.tmFieldDeviceCableLengthRange:
							// A negative padding pulls the icon inside the 34-pixel-wide editor so
							// it stays within the narrow control.
							errorProvider1.SetIconPadding(this.spurLength, -15);
							errorProvider1.SetError(spurLength, rm.GetString("tmFieldDeviceCableLengthRange"));
							// continue skips the FDError assignment, so range errors alone never
							// draw the red border.
							continue;
						case TM.ErrorsEnum.tmFieldDeviceCableLengthRangeI:
							errorProvider1.SetIconPadding(this.spurLength, -15);
							errorProvider1.SetError(spurLength, rm.GetString("tmFieldDeviceCableLengthRangeI"));
							continue;
						case TM.ErrorsEnum.tmFieldDeviceCableTypeRange:
							errorProvider1.SetIconPadding(this.spurCable, -15);
							errorProvider1.SetError(spurCable, rm.GetString("tmFieldDeviceCableTypeRange"));
							continue;
						case TM.ErrorsEnum.tmFieldDeviceCableTypeRangeI:
							errorProvider1.SetIconPadding(this.spurCable, -15);
							errorProvider1.SetError(spurCable, rm.GetString("tmFieldDeviceCableTypeRangeI"));
							continue;
						case TM.ErrorsEnum.tmFieldDeviceOperatingCurrentRange:
							errorProvider1.SetIconPadding(this.spurCurrent, -15);
							errorProvider1.SetError(spurCurrent, rm.GetString("tmFieldDeviceOperatingCurrentRange"));
							continue;
                        default:
                            continue;
					}
					FDError = true;
				}
			}
			// Forces a repaint so the border follows FDError.
			Invalidate();
		}

		#endregion

		#region Paint & Sizing
		/// <summary>
		/// The model is always updated, but a recompute runs only when the editor reports that its
		/// text changed, which avoids recalculating on plain focus changes.
		/// </summary>
		private void spurCurrent_Validated(object sender, System.EventArgs e)
		{
			FieldDeviceObject.OperatingCurrent = this.Current;
			if(ParentDoc != null && ParentDoc.EnableComputing && spurCurrent.IsTextCanged)
			{
				ParentDoc.UpdateFieldDeviceData(true);
			}
		}

		private void spurCable_Validated(object sender, System.EventArgs e)
		{
			FieldDeviceObject.SpurCableType = this.CableType;
			if(ParentDoc != null && ParentDoc.EnableComputing && spurCable.IsTextCanged)
			{
				ParentDoc.UpdateFieldDeviceData(true);
			}
		}

		private void spurLength_Validated(object sender, System.EventArgs e)
		{
			FieldDeviceObject.SpurCableLength = this.Length;
			if(ParentDoc != null && ParentDoc.EnableComputing && spurLength.IsTextCanged)
			{
				ParentDoc.UpdateFieldDeviceData(true);
			}
		}

		/// <summary>
		/// Unlike the numeric fields, there is no changed-text check here, so leaving the editor
		/// always triggers an update with false.
		/// </summary>
		private void tagName_Validated(object sender, System.EventArgs e)
		{
			FieldDeviceObject.TagName = DeviceName;
			if(ParentDoc != null && ParentDoc.EnableComputing)
			{
				ParentDoc.UpdateFieldDeviceData(false);
			}
			// Moves the caret back to the start, so a long name shows its beginning after editing.
			tagName.SelectionStart = 0;
		}

		/// <summary>
		/// The pen is 5 pixels wide and the rectangle uses Width-2 and Height-2, so the right and
		/// bottom strokes stay visible inside the client area.
		/// </summary>
		private void FieldDeviceControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(FDError)
			{
				Pen myPen = new Pen(Color.Red, 5);
				e.Graphics.DrawRectangle(myPen, 0, 0, this.Size.Width-2, this.Size.Height -2);
				myPen.Dispose();
			}
			else
			{
				e.Graphics.Clear(this.BackColor);
			}
		
		}

		private void FieldDeviceControl_Move(object sender, System.EventArgs e)
		{
			// Paints any invalidated area immediately so the border does not lag behind while the
			// control moves.
			Update();
		}

		/// <summary>
		/// Enter commits at once and recomputes without checking for a change, then moves focus
		/// using the tab order of the control three levels up (forward, tab stops only, nested,
		/// wrapping).
		/// </summary>
		private void spurCurrent_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				FieldDeviceObject.OperatingCurrent = this.Current;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateFieldDeviceData(true);
				}
				// Relies on the control sitting exactly three containers deep; Parent being null
				// at any level would throw here.
				this.Parent.Parent.Parent.SelectNextControl((Control)sender, true, true, true, true);
			}
		}
		private void spurLength_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				FieldDeviceObject.SpurCableLength = this.Length;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateFieldDeviceData(true);
				}
				this.Parent.Parent.Parent.SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		private void spurCable_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				FieldDeviceObject.SpurCableType = this.CableType;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateFieldDeviceData(true);
				}
				this.Parent.Parent.Parent.SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		private void tagName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				FieldDeviceObject.TagName = DeviceName;
				if(ParentDoc != null && ParentDoc.EnableComputing)
				{
					ParentDoc.UpdateFieldDeviceData(false);
				}
				this.Parent.Parent.Parent.SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		#endregion


		#region MaindFrame Status Bar Helper Methodes 
		private void spurCurrent_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				// Shows the tooltip caption, the editor's current text and a unit in the main
				// form's left status panel; the MouseLeave handlers clear it again.
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("spurCurrent.ToolTip"), (sender as Control).Text, "mA");
			}
		}
		private void spurCurrent_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}
		private void spurLength_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("spurLength.ToolTip"), (sender as Control).Text, "m");
			}
		}
		private void spurLength_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		private void spurCable_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("spurCable.ToolTip"), (sender as Control).Text, "Ohm/km (loop)");
			}
		}
		
		private void spurCable_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		private void tagName_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("tagName.ToolTip"), (sender as Control).Text, "");
			}
		}

		private void tagName_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}

		}

		private void voltage_MouseHover(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("voltage.ToolTip"), (sender as Control).Text, "V");
			}
		}

		private void voltage_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}

		}

		/// <summary>
		/// The text reflects the Activate flag, not the checkbox directly; the two can differ after
		/// the handler or Load changes the checkbox.
		/// </summary>
		private void spurName_MouseHover(object sender, System.EventArgs e)
		{
			string activateText = "";
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				if(Activate)
				{
					activateText = "Active";
				}
				else
				{
					activateText = "Deactive";
				}
				ParentDoc.MainForm.LeftStatusBarPanelText(rm.GetString("spurName.ToolTip"), activateText, "");
			}
		}
		private void spurName_MouseLeave(object sender, System.EventArgs e)
		{
			if(ParentDoc != null && ParentDoc.MainForm != null)
			{
				ParentDoc.MainForm.LeftStatusBarPanel = "";
			}
		}

		/// <summary>
		/// Opens a dialog to edit the full name. Only OK copies the result back, and the model is
		/// updated later, on Validated or Enter.
		/// </summary>
		private void tagName_DoubleClick(object sender, System.EventArgs e)
		{
			FullTextTextBox full = new FullTextTextBox();
			full.Text = rm.GetString("tagName.Text");
			full.FullText = tagName.Text;
			if(full.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				tagName.Text = full.FullText;

			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly here.
			full.Dispose();
		}

		#endregion 
	}
}
