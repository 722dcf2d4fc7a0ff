/*
 * Holds one project in memory as lists of segment label, host, power supply, trunk participant,
 * field device and cable fragment objects, and creates, loads and saves it as XML. NewDocument
 * fills the lists from the catalog defaults of one TechnicalModule that every Doc shares.
 * OpenDocument rebuilds the lists from a project file, reading elements in the same order
 * SaveDocument writes them; both then open a View on the document. The Update methods form the
 * edit path: they stamp the time, mark the document dirty unless data is locked, point the shared
 * module's lists at this document's arrays, optionally run Calculate, and refresh the View. List
 * positions carry meaning: field devices sit in fixed blocks per trunk participant, and cable
 * fragment i+1 follows trunk participant i.
 */
namespace _9499.GUI
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	using _9499.TM;

	/// <summary>
	/// Owns the data lists of one open project and its View. All calculation goes through the
	/// static techModule, which works on whichever document last called UpdateAllData.
	/// </summary>
	public class Doc
	{
		#region - constants
		/// <summary>
		/// Used both as the prefix of generated names for unsaved projects ("Project0", "Project1",
		/// ...) and as the root element name of the project XML, which SaveDocument writes and
		/// OpenDocument expects.
		/// </summary>
		private const string newDocumentNamePrefix = "Project";
		private const string topologyFF = "FF";
		private const string topologyPA = "PA";
		#endregion

		#region - private variables
		/// <summary>
		/// Shared by every Doc instance and created once, by the first constructor call. All
		/// documents therefore share one catalog and one set of defaults, and the module's working
		/// lists are repointed by UpdateAllData on each edit.
		/// </summary>
		private static _9499.TM.TechnicalModule techModule = null;

		/// <summary>
		/// Static counter, so generated names stay distinct across all documents opened in this
		/// process. It is incremented on every NewDocument call, even when the View then fails to
		/// open.
		/// </summary>
		private static int newDocumentID = 0;
		/// <summary>
		/// Path of the saved file, or a generated name such as "Project3" while the project is
		/// unsaved.
		/// </summary>
		private string fileName;
		/// <summary>
		/// Topology string read from the project file root or passed to the constructor, and pushed
		/// into the module by NewDocument and UpdateAllData.
		/// </summary>
		private string topology;

		// Arrays with data
		private ArrayList aSegmentLabel = new ArrayList();
		/// <summary>
		/// Trunk cable pieces. NewDocument creates five of them; SumOfCableLengths treats index 0
		/// as the leading piece and index i+1 as the piece after trunk participant i.
		/// </summary>
		private ArrayList aCableFragment = new ArrayList();
		private ArrayList aHost = new ArrayList();
		private ArrayList aPowerSupply = new ArrayList();
		private ArrayList aTrunkParticipant = new ArrayList();
		/// <summary>
		/// Fixed number of field device slots (TechnicalModule.MaxCountOfSpurs), grouped so that
		/// trunk participant i owns slots i*MaxCountOfSpursInTP up to the next block.
		/// </summary>
		private ArrayList aFieldDevice = new ArrayList();
		/// <summary>
		/// Catalog list of power supply types, taken from the module after a document is created or
		/// opened and returned by GetDefaultPowerSupplyTypes.
		/// </summary>
		private ArrayList aPowerSypplyTypes = new ArrayList();
		private ArrayList aTrunkParticipantTypes = new ArrayList();

		// Multiple culture languages
		private Hashtable langHash = null;
		/// <summary>
		/// Resource manager over the View type's resources; it supplies the localized message box
		/// texts used by UpdateSegmentLabelData and UpdateTrunkCableType.
		/// </summary>
		private ResourceManager rm = null;

		private MainForm mainForm = null;
		private View view = null;
		private bool isNewDocument = true;
		/// <summary>
		/// Starts true, so a freshly constructed document counts as unsaved until SaveDocument or
		/// OpenDocument clears it.
		/// </summary>
		private bool isDirty = true;
		/// <summary>
		/// True only while OpenDocument is loading; while it is set, the Update methods leave
		/// IsDirty unchanged. It has no public setter.
		/// </summary>
		private bool lockedData = false;
		/// <summary>
		/// While true, UpdateDate leaves the segment label's Time unchanged. OpenDocument sets it
		/// for the duration of the load so that the time read from the file survives.
		/// </summary>
		private bool lockedTime = false;
		/// <summary>
		/// Index of the last active trunk participant as of the last terminator pass, or -1.
		/// UpdateTPTerminators compares the current state against it to decide whether terminator
		/// flags need rewriting.
		/// </summary>
		private int LastActiveTP = -1;
		/// <summary>
		/// Gate for calculation: the Update methods call Calculate only when this flag and their
		/// compute argument are both true. OpenDocument clears it.
		/// </summary>
		private bool enableComputing = false;
		/// <summary>
		/// Version attribute of the last opened file, passed to IsVersionOlderThan_2_3 to decide
		/// which elements the file contains.
		/// </summary>
		private string version = "";

		#endregion

		#region - Methods to handle document
		/// <summary>
		/// Builds the shared module on first use, pointing it at the application startup folder
		/// before reading the catalog. The catalog must be read before any NewDocument call,
		/// because NewDocument copies its defaults from the module.
		/// </summary>
		public Doc(MainForm mainForm, string topology)
		{
			if (techModule == null)
			{
				techModule = new TechnicalModule();
				techModule.ProjectPath = Application.StartupPath;
				techModule.ReadCatalogFile();
			}

			MainForm = mainForm;
			Topology = topology;

			// Only the English culture is registered in langHash.
			rm = new ResourceManager(typeof(View));
			// Multiple languages
			langHash = new Hashtable();
			langHash.Add("English", new CultureInfo("en"));
		}
		#endregion

		#region - Properties
		public MainForm MainForm
		{
			get { return mainForm; }
			set { mainForm = value; }
		}
		public View View
		{
			get { return view; }
			set { view = value; }
		}
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		public string Topology
		{
			get { return topology; }
			set { topology = value; }
		}
		public static string TopologyFF
		{
			get { return topologyFF; }
		}
		public static string TopologyPA
		{
			get { return topologyPA; }
		}
		public static string MetricAsString
		{
			get { return "Metric"; }
		}
		public static string ImperialAsString
		{
			get { return "Imperial"; }
		}
		public static string UnitMetreAsString
		{
			get { return "m"; }
		}
		public static string UnitFootAsString
		{
			get { return "ft"; }
		}
		public static string UnitCelsiusAsString
		{
			get { return "°C"; }
		}
		public static string UnitFahrenhaitAsString
		{
			get { return "°F"; }
		}
		public static string UnitOhmOverKmAsString
		{
			get { return "Ohm/km (loop)"; }
		}
		public static string UnitOhmOver1000FootAsString
		{
			get { return "Ohm/1000 ft (loop)"; }
		}
		public static string YesAsString
		{
			get { return "Yes"; }
		}
		public static string NOAsString
		{
			get { return "No"; }
		}
		public static string NAAsString
		{
			get { return "NA"; }
		}
		public static string TypeAAsString
		{
			get { return "Type A"; }
		}

		
		public bool IsNewDocument
		{
			get { return isNewDocument; }
			set { isNewDocument = value; }
		}
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		public bool EnableComputing
		{
			get { return enableComputing; }
			set { enableComputing = value; }
		}
		public bool FoundError
		{
			get { return techModule.FoundError; }
		}
		public _9499.TM.FieldDeviceObject DefaultFieldDeviceObject
		{
			// Returns the module's template field device, not one of this document's slots.
			get { return ((TechnicalModule) techModule).DefaultFieldDevice; }
		}
		public bool LockedData
		{
			// Read-only from outside; true only during OpenDocument.
			get { return lockedData; }
		}
		public bool LockedTime
		{
			get { return lockedTime; }
			set { lockedTime = value; }
		}
		public int LastActiveTPComponent
		{
			// Last active trunk participant index as recorded by UpdateTPTerminators, or -1 when
			// none was active at that pass.
			get { return LastActiveTP; }
		}
		/// <summary>
		/// Counts active field devices and adds the active trunk participants flagged IsDiDoBox, so
		/// those participants are counted as devices and not as couplers. For example, 5 active
		/// devices plus 1 active IsDiDoBox participant gives 6.
		/// </summary>
		public int CountOfFieldDevices
		{
			get
			{
				int fdCount = 0;
				for (int i = 0; i < aFieldDevice.Count; i++)
				{
					FieldDeviceObject fd = (FieldDeviceObject) aFieldDevice[i];
					if (fd.Activate == true)
					{
						fdCount++;
					}
				}
				int fdcCount = 0;
				for (int j = 0; j < aTrunkParticipant.Count; j++)
				{
					TrunkParticipantsObject fdc = (TrunkParticipantsObject) aTrunkParticipant[j];
					if (fdc.IsActive == true && fdc.IsDiDoBox == true)
					{
						fdcCount++;
					}
				}
				return fdCount + fdcCount;
			}
		}
		/// <summary>
		/// The complement of the participant part of CountOfFieldDevices: only active participants
		/// with IsDiDoBox false are counted here.
		/// </summary>
		public int CountOfFieldDeviceCouplers
		{
			get
			{
				int fdccount = 0;
				for (int j = 0; j < aTrunkParticipant.Count; j++)
				{
					TrunkParticipantsObject fdc = (TrunkParticipantsObject) aTrunkParticipant[j];
					if (fdc.IsActive == true && fdc.IsDiDoBox == false)
					{
						fdccount++;
					}
				}
				return fdccount;
			}
		}
		/// <summary>
		/// Total cable length in the segment's measure system. Stored lengths are in metres and are
		/// converted to feet at the end only when the segment label is Imperial.
		/// </summary>
		public double SumOfCableLengths
		{
			get
			{
				double length = 0.0;
				// Requires at least one cable fragment and a segment label at index 0. The leading
				// fragment counts whether or not any participant is active.
				CableFragmentObject cableFragment1 = (CableFragmentObject) aCableFragment[0];

				length = length + cableFragment1.Length;
				// Fragment i+1 counts only when trunk participant i is active, so there must be at
				// least Count-1 participants. For example, fragments 100, 50 and 30 with
				// participant 0 active and participant 1 inactive add 100 + 50 = 150.
				for (int i = 0; i < aCableFragment.Count-1; i++)
				{
					CableFragmentObject cableFragment = (CableFragmentObject) aCableFragment[i+1];
					TrunkParticipantsObject fdc = (TrunkParticipantsObject) aTrunkParticipant[i];
					if (fdc.IsActive == true)
					{
						length = length + cableFragment.Length;
					}
				}
				// Spurs
				for (int j = 0; j < aFieldDevice.Count; j++)
				{
					FieldDeviceObject fd = (FieldDeviceObject) aFieldDevice[j];
					if (fd.Activate == true)
					{
						length = length + fd.SpurCableLength;
					}
				}
				if (this.GetSegmentLabelData(0).MeasureSystem == ImperialAsString)
				{
					length = ConvertUnits.MetersToFeet(length);
				}

				return length;
			}
		}
		#endregion

		#region - Method to clear the arrays
		/// <summary>
		/// Empties the six project lists. The two catalog type lists are left alone because they
		/// are reassigned from the module after each load or creation.
		/// </summary>
		private void ClearArrays()
		{
			aCableFragment.Clear();
			aFieldDevice.Clear();
			aHost.Clear();
			aPowerSupply.Clear();
			aSegmentLabel.Clear();
			aTrunkParticipant.Clear();
		}
		#endregion

		#region - Method to create a new document
		/// <summary>
		/// Resets this document to a fresh project built from the module's defaults and opens a
		/// View on it. Returns enumOK, enumErrorTooManyProjectsOpen if showing the View throws, or
		/// enumErrorUnspecifiedError if constructing it throws.
		/// </summary>
		public RetCodeEnum NewDocument()
		{
			RetCodeEnum retCode = RetCodeEnum.enumOK;

			((TechnicalModule) techModule).Topology = Topology;
			ClearArrays();
			

			#region ---Default SegmentLabelObject
			SegmentLabelObject db = ((TechnicalModule) techModule).DefaultSegmentLabel;
			// When the module has no default segment label, no label is added. The cable and field
			// device blocks below also depend on it, so those lists stay empty too.
			if (db != null)
			{
				// Builds exactly one label, copying every default and Standard value so that
				// UpdateSegmentLabelStandardData can later restore the Standard values.
				for (int i = 0; i < 1; i++)
				{
					SegmentLabelObject fld = new SegmentLabelObject();
					fld.Comments = db.Comments;
					fld.DefaultFieldDeviceLoad = db.DefaultFieldDeviceLoad;
					fld.DefaultFieldDeviceMinVoltage = db.DefaultFieldDeviceMinVoltage;
					fld.DefaultSpurLength = db.DefaultSpurLength;
					fld.FieldbusSegment = db.FieldbusSegment;
					fld.MaxAvailableTemperature = db.MaxAvailableTemperature;
					fld.Editor = db.Editor;
					fld.ProjectName = db.ProjectName;
					fld.SegmentName = db.SegmentName;
					fld.SpurShortCircuitChecking = db.SpurShortCircuitChecking;
					fld.Time = db.Time;
					fld.SpurCableType = db.SpurCableType;
					fld.TrunkCableType = db.TrunkCableType;
					fld.MeasureSystem = db.MeasureSystem;
					// The cable type lists are taken from the module, not copied from the default
					// label. The default cable indexes refer to positions in ValueCableTypes.
					fld.CableTypes = ((TechnicalModule) techModule).CableTypes;
					fld.ValueCableTypes = ((TechnicalModule) techModule).ValueCableTypes;
					fld.DefaultSpurCableIndex = db.DefaultSpurCableIndex;
					fld.DefaultTrunkCableIndex = db.DefaultTrunkCableIndex;

					fld.StandardDefaultFieldDeviceLoad = db.StandardDefaultFieldDeviceLoad;
					fld.StandardDefaultFieldDeviceMinVoltage = db.StandardDefaultFieldDeviceMinVoltage;
					fld.StandardDefaultSpurCableIndex = db.StandardDefaultSpurCableIndex;
					fld.StandardDefaultSpurLength = db.StandardDefaultSpurLength;
					fld.StandardDefaultTrunkCableIndex = db.StandardDefaultTrunkCableIndex;
					fld.StandardMaxAvailableTemperature = db.StandardMaxAvailableTemperature;

					fld.SegmentLabelError.Clear();
					aSegmentLabel.Add(fld);
				}
			}
			#endregion

			#region ---Default CableFragmentObject
			CableFragmentObject dc = ((TechnicalModule) techModule).DefaultCableFragment;
			if (dc != null && db != null)
			{
				// Five trunk fragments, one more than the four trunk participants created below,
				// matching the i+1 pairing that SumOfCableLengths uses. Each fragment takes its
				// type from the label's trunk cable type.
				for (int i = 0; i < 5; i++)
				{
					CableFragmentObject fld = new CableFragmentObject();
					fld.Length = dc.Length;
					fld.Parent = dc.Parent;
					fld.Type = db.TrunkCableType;
					fld.CableFragmentError.Clear();
					aCableFragment.Add(fld);
				}
			}
			#endregion

			#region ---Default FieldDeviceObject
			FieldDeviceObject dfd = ((TechnicalModule) techModule).DefaultFieldDevice;
			if (dfd != null && db != null)
			{
				// One slot per possible spur. Spur cable type and length come from the segment
				// label; activation, tag and current come from the template device.
				for (int i = 0; i < TechnicalModule.MaxCountOfSpurs; i++)
				{
					FieldDeviceObject fld = new FieldDeviceObject();
					fld.Activate = dfd.Activate;
					fld.TagName = dfd.TagName;
					fld.SpurCableType = db.SpurCableType;
					fld.OperatingCurrent = dfd.OperatingCurrent;
					fld.SpurCableLength = db.DefaultSpurLength;
					fld.FieldDeviceError.Clear();
					aFieldDevice.Add(fld);
				}
			}
			#endregion
			
			#region ---Default HostObject
			HostObject dh = ((TechnicalModule) techModule).DefaultHost;
			if (dh != null)
			{
				// Exactly one host is created; the loop runs once.
				for (int i = 0; i < 1; i++)
				{
					HostObject fld = new HostObject();
					fld.Activate = dh.Activate;
					fld.ActualCurrent = dh.ActualCurrent;
					fld.ActualVoltage = dh.ActualVoltage;
					fld.OperatingCurrent = dh.OperatingCurrent;
					fld.TagName = dh.TagName;
					fld.Type = dh.Type;
					fld.UtpMin = dh.UtpMin;
					fld.Terminator = dh.Terminator;
					fld.Redundant = dh.Redundant;
					fld.HostError.Clear();
					aHost.Add(fld);
				}
			}
			#endregion

			#region ---Default PowerSupplyObject
			PowerSupplyObject dps = ((TechnicalModule) techModule).DefaultPowerSupply;
			if (dps != null)
			{
				// Exactly one power supply is created; the loop runs once.
				for (int i = 0; i < 1; i++)
				{
					PowerSupplyObject fld = new PowerSupplyObject();
					fld.ActualCurrent = dps.ActualCurrent;
					fld.ActualVoltage = dps.ActualVoltage;
					fld.HostMasterIntegrated = dps.HostMasterIntegrated;
					fld.IdleVoltage = dps.IdleVoltage;
					fld.NominalCurrent = dps.NominalCurrent;
					fld.SourceResistance = dps.SourceResistance;
					fld.TagName = dps.TagName;
					fld.Terminator = dps.Terminator;
					fld.Type = dps.Type;
					fld.Redundant = dps.Redundant;
					fld.PowerSupplyError.Clear();
					aPowerSupply.Add(fld);
				}
			}
			#endregion

			#region ---Default TrunkParticipantsObject
			TrunkParticipantsObject dtp = ((TechnicalModule) techModule).DefaultTrunkParticipant;
			if (dtp != null)
			{
				// Four trunk participants, each a copy of the template. The field device slots
				// created above are grouped by these participants.
				for (int i = 0; i < 4; i++)
				{
					TrunkParticipantsObject fld = new TrunkParticipantsObject();
					fld.Description = dtp.Description;
					fld.InternalIndex = dtp.InternalIndex;
					fld.IsDiDoBox = dtp.IsDiDoBox;
					fld.NrSpur = dtp.NrSpur;
					fld.TagName = dtp.TagName;
					fld.Terminator = dtp.Terminator;
					fld.Type = dtp.Type;
					fld.UtpMin = dtp.UtpMin;
					fld.TrunkParticipantsError.Clear();
					aTrunkParticipant.Add(fld);
				}
			}
			#endregion

			aPowerSypplyTypes = ((TechnicalModule) techModule).PowerSupplyTypes;
			aTrunkParticipantTypes = ((TechnicalModule) techModule).TrunkParticipantsTypes;

			this.IsNewDocument = true;
			this.IsDirty = true;
			// Reads the counter before incrementing it, so the first new project in the process is
			// named "Project0".
			this.FileName = newDocumentNamePrefix + newDocumentID;
			newDocumentID++;

			this.lockedData = false;
			this.lockedTime = false;

			try
			{
				// View construction and View.Show are wrapped separately so the caller can tell a
				// failure to show (reported as too many projects open) apart from any other
				// failure. In both cases a partly created View is disposed and View is reset to
				// null.
				this.View = new View(this, this.MainForm);
				try
				{
					this.View.Show();
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc.Message.ToString());
					if (this.View != null)
					{
						this.View.Dispose();
						this.View = null;
					}
					retCode = RetCodeEnum.enumErrorTooManyProjectsOpen;
				}
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message.ToString());
				if (this.View != null)
				{
					this.View.Dispose();
					this.View = null;
				}
				retCode = RetCodeEnum.enumErrorUnspecifiedError;
			}

			return retCode;
		}
		#endregion

		#region - Method to Check the VBCALC Version
		/// <summary>
		/// Compares the major and minor numbers of a dotted version string against 2.3. For
		/// example, "2.2.0" gives left 2 and right 2, so true; "2.10.1" gives right 10, so false;
		/// "3.0.0" is false. The string needs at least two dots with integers before them;
		/// otherwise Substring or Convert throws, which inside OpenDocument ends in
		/// enumErrorUnspecifiedError.
		/// </summary>
		public bool IsVersionOlderThan_2_3 (string version)
		{
			int firstDot = version.IndexOf(".");
			int secondDot = version.IndexOf(".", firstDot + 1);
			int versionLeft = Convert.ToInt32(version.Substring(0, firstDot));
			// The length argument secondDot - 1 - firstDot is the number of characters between the
			// two dots. In "2.10.1" that is 4 - 1 - 1 = 2, giving "10".
			int versionRight = Convert.ToInt32(version.Substring(firstDot + 1, secondDot - 1 - firstDot));
			if (versionLeft < 2 || (versionLeft == 2 && versionRight < 3))
			{
				return true;
			}
			return false;
		}
		#endregion

		#region - Method to open a previous saved document
		/// <summary>
		/// Loads a saved project into the lists and opens a View on it. Elements are read strictly
		/// in the order SaveDocument writes them, so any change to either method's element order
		/// must be made in both. Besides the codes returned by NewDocument, it can return
		/// enumErrorUsedUnknownPowerSupply or enumErrorUsedUnknownTrunkDevice when the file names a
		/// type the catalog does not contain.
		/// </summary>
		public RetCodeEnum OpenDocument(string fileName)
		{
			RetCodeEnum retCode = RetCodeEnum.enumOK;

			this.FileName = fileName;
			this.EnableComputing = false;
			this.IsNewDocument = false;
			this.IsDirty = false;
			// Locks data and time so that edits made while loading neither mark the document dirty
			// nor replace the stored time. Both locks are released after the try block.
			this.lockedData = true;
			this.LockedTime = true;
			this.ClearArrays();

			XmlTextReader reader = new XmlTextReader(fileName);
			// With no resolver, any external DTD or entity referenced by the file is not fetched.
			reader.XmlResolver = null;

			ProjectFileReader pfReader = new ProjectFileReader();

			try
			{
				reader.Read();
				reader.MoveToContent();
				if (reader.HasAttributes)
				{
					// Topology and Version come from the root element's attributes. When the root
					// has no attributes, version keeps its previous value.
					this.Topology = reader.GetAttribute("Topology");
					this.version = reader.GetAttribute("Version");
				}
				reader.ReadStartElement(newDocumentNamePrefix);

				#region ---Reading the SegmentLabel Data
				SegmentLabelObject fld = new SegmentLabelObject();
				reader.ReadStartElement("SegmentLabel");
				reader.ReadStartElement("Input");
				
				// Files older than 2.3 have no Editor or MeasureSystem element. They get an empty
				// editor and Metric, so the reader must not try to consume those elements.
				if (IsVersionOlderThan_2_3(version))
				{
					fld.Editor = string.Empty;
				}
				else
				{
					fld.Editor = pfReader.ReadStringAtribute(reader, "Editor");
				}
				fld.ProjectName = pfReader.ReadStringAtribute(reader, "ProjectName");
				fld.SegmentName = pfReader.ReadStringAtribute(reader, "SegmentName");

				if (IsVersionOlderThan_2_3(version))
				{
					fld.MeasureSystem = MetricAsString;
				}
				else
				{
					fld.MeasureSystem = pfReader.ReadStringAtribute(reader, "MeasureSystem");
				}
				
				fld.TrunkCableType = pfReader.ReadDoubleAtribute(reader, "TrunkCableType");
				fld.SpurCableType = pfReader.ReadDoubleAtribute(reader, "SpurCableType");
				fld.MaxAvailableTemperature = pfReader.ReadDoubleAtribute(reader, "EnviromentTemperature");
				fld.DefaultFieldDeviceLoad = pfReader.ReadDoubleAtribute(reader, "DefaultFDLoad");
				fld.DefaultSpurLength = pfReader.ReadDoubleAtribute(reader, "DefaultSpurLength");
				fld.DefaultFieldDeviceMinVoltage = pfReader.ReadDoubleAtribute(reader, "FDMinVoltage");
				fld.SpurShortCircuitChecking = pfReader.ReadStringAtribute(reader, "SpurShortCircuitChecking");
				fld.Comments = pfReader.ReadStringAtribute(reader, "Comments");
				reader.ReadEndElement();

				reader.ReadStartElement("Output");
				try
				{
					// The time is parsed with the current culture. If parsing fails, the user sees
					// a message and the label keeps its default Time, and the load continues.
					fld.Time = Convert.ToDateTime(pfReader.ReadStringAtribute(reader, "Time"));
				}
				catch(FormatException ex)
				{
					MessageBox.Show("Date: " + ex.Message.ToString());
				}
				// The Voltage, Current and FieldbusSegment output elements carry only attributes.
				// ReadStartElement therefore consumes each whole, and the following ReadEndElement
				// calls close the enclosing Output and parent element. Output values in the file
				// are not loaded; they are produced again by calculation.
				reader.ReadStartElement("FieldbusSegment");
				reader.ReadEndElement();
				reader.ReadEndElement();

				// The Standard values are not stored in the file. They are copied from the
				// module's default label so that resetting to standard values works on opened
				// projects as well.
				SegmentLabelObject standard = ((TechnicalModule) techModule).DefaultSegmentLabel;
				fld.StandardDefaultFieldDeviceLoad = standard.StandardDefaultFieldDeviceLoad;
				fld.StandardDefaultFieldDeviceMinVoltage = standard.StandardDefaultFieldDeviceMinVoltage;
				fld.StandardDefaultSpurCableIndex = standard.StandardDefaultSpurCableIndex;
				fld.StandardDefaultSpurLength = standard.StandardDefaultSpurLength;
				fld.StandardDefaultTrunkCableIndex = standard.StandardDefaultTrunkCableIndex;
				fld.StandardMaxAvailableTemperature = standard.StandardMaxAvailableTemperature;
				aSegmentLabel.Add(fld);
				#endregion

				#region ---Reading the Hosts Data
				// Hosts, power supplies, trunk participants and cables honour the Count attribute
				// written by SaveDocument.
				int nrHosts = pfReader.ReadCount(reader, "Hosts");
				for (int i = 0; i < nrHosts; i++)
				{
					HostObject host = new HostObject();

					reader.ReadStartElement("Host");
					reader.ReadStartElement("Input");
					host.Type = pfReader.ReadStringAtribute(reader, "Type");
					host.TagName = pfReader.ReadStringAtribute(reader, "TagName");
					host.Activate = pfReader.ReadBoolAtribute(reader, "Activate");
					host.OperatingCurrent = pfReader.ReadDoubleAtribute(reader, "OperatingCurrent");
					// Files older than 2.3 have no Terminator or Redundant element for hosts, and
					// both flags default to false.
					if (IsVersionOlderThan_2_3(version))
					{
						host.Terminator = false;
						host.Redundant = false;
					}
					else
					{
						host.Terminator = pfReader.ReadBoolAtribute(reader, "Terminator");
						host.Redundant = pfReader.ReadBoolAtribute(reader, "Redundant");
					}
					reader.ReadEndElement();
					reader.ReadStartElement("Output");
					reader.ReadStartElement("Voltage");
					reader.ReadStartElement("Current");
					reader.ReadEndElement();
					reader.ReadEndElement();
					// UtpMin is not stored per host and always comes from the module.
					host.UtpMin = ((TechnicalModule) techModule).DefaultHostUtpMin;
					aHost.Add(host);
				}
				reader.ReadEndElement(); // Read end of Hosts
				#endregion

				#region ---Reading the PowerSupplies Data
				int nrPowerSupplies = pfReader.ReadCount(reader, "PowerSupplies");
				for (int i = 0; i < nrPowerSupplies; i++)
				{
					PowerSupplyObject ps = new PowerSupplyObject();

					reader.ReadStartElement("PowerSupply");
					reader.ReadStartElement("Input");
					ps.Type = pfReader.ReadStringAtribute(reader, "Type");
					ps.TagName = pfReader.ReadStringAtribute(reader, "TagName");
					ps.IdleVoltage = pfReader.ReadDoubleAtribute(reader, "IdleVoltage");
					ps.NominalCurrent = pfReader.ReadDoubleAtribute(reader, "NominalCurrent");
					ps.SourceResistance = pfReader.ReadDoubleAtribute(reader, "SourceResistance");
					ps.Terminator = pfReader.ReadBoolAtribute(reader, "Terminator");
					ps.HostMasterIntegrated = pfReader.ReadBoolAtribute(reader, "HostMasterIntegrated");
					if (IsVersionOlderThan_2_3(version))
					{
						ps.Redundant = false;
					}
					else
					{
						ps.Redundant = pfReader.ReadBoolAtribute(reader, "Redundant");
					}
					reader.ReadEndElement();
					// Stops at the first power supply whose type is missing from the catalog. The
					// reader is closed, and the finally block closes it again.
					if (!((TechnicalModule) techModule).IsAvailablePowerSupply(ps.Type))
					{
						reader.Close();
						return RetCodeEnum.enumErrorUsedUnknownPowerSupply;
					}
					reader.ReadStartElement("Output");
					reader.ReadStartElement("Voltage");
					reader.ReadStartElement("Current");
					reader.ReadEndElement();
					reader.ReadEndElement();
					aPowerSupply.Add(ps);
				}
				reader.ReadEndElement();
				#endregion

				#region ---Reading the TrunkParticipants Data
				int nrTrunkParticipant = pfReader.ReadCount(reader, "TrunkParticipants");
				for (int i = 0; i < nrTrunkParticipant; i++)
				{
					TrunkParticipantsObject tp = new TrunkParticipantsObject();

					reader.ReadStartElement("TrunkParticipant");
					reader.ReadStartElement("Input");
					tp.Type = pfReader.ReadStringAtribute(reader, "Type");
					tp.Description = pfReader.ReadStringAtribute(reader, "TypeDescription");
					tp.TagName = pfReader.ReadStringAtribute(reader, "TagName");
					tp.Terminator = pfReader.ReadBoolAtribute(reader, "Terminator");
					reader.ReadEndElement();
					// Four older trunk participant type strings are rewritten to their replacement
					// types and descriptions before the catalog check, so files that use the old
					// names still load.
					if (tp.Type == "9411/10-2..-30")
					{
						tp.Type = "9411/11-2..-30";
						tp.Description = "9411/11-2..-30 FDC Ex e-Ex e, 4 Spurs";
					}
					if (tp.Type == "9411/10-2..-40")
					{
						tp.Type = "9411/11-2..-40";
						tp.Description = "9411/11-2..-40 FDC Ex e-Ex e, 8 Spurs";
					}
					if (tp.Type == "9411/10-2..-30, Rev. C")
					{
						tp.Type = "9411/11-2..-30, Rev. C";
						tp.Description = "9411/11-2..-30 FDC Ex e-Ex e, 4 Spurs, Rev. C";
					}
					if (tp.Type == "9411/10-2..-40, Rev. C")
					{
						tp.Type = "9411/11-2..-40, Rev. C";
						tp.Description = "9411/11-2..-40 FDC Ex e-Ex e, 8 Spurs, Rev. C";
					}
					// The catalog check runs after the renaming, so only the replacement names
					// need to be in the catalog.
					if (!((TechnicalModule) techModule).IsAvailableTrunkParticipant(tp.Type))
					{
						reader.Close();
						return RetCodeEnum.enumErrorUsedUnknownTrunkDevice;
					}
					reader.ReadStartElement("Output");
					reader.ReadStartElement("Voltage");
					reader.ReadStartElement("Current");
					reader.ReadEndElement();
					reader.ReadEndElement();
					aTrunkParticipant.Add(tp);
				}
				reader.ReadEndElement();
				#endregion

				#region ---Reading the FieldDevices Data
				// The FieldDevices count is read to step into the element but is not used. Exactly
				// MaxCountOfSpurs slots are always built so that the per-participant block layout
				// holds.
				pfReader.ReadCount(reader, "FieldDevices");
				for (int i = 0; i < TechnicalModule.MaxCountOfSpurs; i++)
				{
					FieldDeviceObject fd = new FieldDeviceObject();

					if (IsVersionOlderThan_2_3(version))
					{
						// Files older than 2.3 do not contain slots 8–11, 20–23, 32–35 and 44–47,
						// the last four of each run of twelve. Those slots are filled from the
						// template device and the loaded label without reading from the file.
						if (i == 8 || i == 9 || i == 10 || i == 11 ||
							i == 20 || i == 21 || i == 22 || i == 23 ||
							i == 32 || i == 33 || i == 34 || i == 35 ||
							i == 44 || i == 45 || i == 46 || i == 47)
						{
							FieldDeviceObject dfd = ((TechnicalModule) techModule).DefaultFieldDevice;
							if (dfd != null)
							{
								fd.Activate = dfd.Activate;
								fd.TagName = dfd.TagName;
								fd.SpurCableType = fld.SpurCableType;
								fd.OperatingCurrent = dfd.OperatingCurrent;
								fd.SpurCableLength = fld.DefaultSpurLength;
							}
							aFieldDevice.Add(fd);
							continue;
						}
					}

					// MoveToContent positions the reader on the FieldDevice start tag so that its
					// Parent and InputPosition attributes can be read before the element is
					// consumed.
					reader.MoveToContent();
					if (reader.HasAttributes)
					{
						fd.Parent = reader.GetAttribute("Parent");
						fd.InputPosition = Convert.ToInt32(reader.GetAttribute("InputPosition"));
					}

					reader.ReadStartElement("FieldDevice");
					reader.ReadStartElement("Input");
					fd.Activate = pfReader.ReadBoolAtribute(reader, "Activate");
					fd.OperatingCurrent = pfReader.ReadDoubleAtribute(reader, "OperatingCurrent");
					fd.SpurCableType = pfReader.ReadDoubleAtribute(reader, "CableType");
					fd.SpurCableLength = pfReader.ReadDoubleAtribute(reader, "CableLength");
					fd.TagName = pfReader.ReadStringAtribute(reader, "Tag");
					reader.ReadEndElement();
					reader.ReadStartElement("Output");
					reader.ReadStartElement("Voltage");
					reader.ReadEndElement();
					reader.ReadEndElement();

					aFieldDevice.Add(fd);
				}
				reader.ReadEndElement(); // Read end of FieldDevices
				#endregion

				#region ---Reading the Cable Data
				int nrCableFragments = pfReader.ReadCount(reader, "Cables");
				for (int i = 0; i < nrCableFragments; i++)
				{
					CableFragmentObject cableF = new CableFragmentObject();

					reader.MoveToContent();
					if (reader.HasAttributes)
					{
						cableF.Parent = reader.GetAttribute("Parent");
					}

					reader.ReadStartElement("Cable");
					reader.ReadStartElement("Input");
					cableF.Type = pfReader.ReadDoubleAtribute(reader, "Type");
					cableF.Length = pfReader.ReadDoubleAtribute(reader, "Length");
					reader.ReadEndElement();
					reader.ReadStartElement("Output");
					reader.ReadStartElement("Resistance");
					reader.ReadEndElement();
					reader.ReadEndElement();
					aCableFragment.Add(cableF);
				}
				reader.ReadEndElement();
				#endregion

				aPowerSypplyTypes = ((TechnicalModule) techModule).PowerSupplyTypes;
				aTrunkParticipantTypes = ((TechnicalModule) techModule).TrunkParticipantsTypes;
				
				// After loading, the label's trunk and spur cable types are turned back into
				// indexes into the catalog's ValueCableTypes. When a value occurs more than once
				// the last match wins; when it does not occur, the index keeps the new object's
				// default.
				if (aSegmentLabel.Count > 0)
				{
					SegmentLabelObject label = (SegmentLabelObject) aSegmentLabel[0];
					label.CableTypes = ((TechnicalModule) techModule).CableTypes;
					label.ValueCableTypes = ((TechnicalModule) techModule).ValueCableTypes;

					for (int i = 0; i < label.ValueCableTypes.Count; i++)
					{
						if (Convert.ToDouble(label.ValueCableTypes[i]) == label.TrunkCableType)
						{
							label.DefaultTrunkCableIndex = i;
						}
						if (Convert.ToDouble(label.ValueCableTypes[i]) == label.SpurCableType)
						{
							label.DefaultSpurCableIndex = i;
						}
					}
					aSegmentLabel.RemoveAt(0);
					aSegmentLabel.Insert(0, label);
				}

				// The View is created before the module is pointed at the loaded lists and
				// checked. Show runs last, and a failure there is reported as too many projects
				// open.
				this.View = new View(this, this.MainForm);

				if (techModule != null)
				{
					UpdateAllData();
					((TechnicalModule) techModule).Topology = this.Topology;
					((TechnicalModule) techModule).CheckInputDataRanges();
				} 
				try
				{
					this.View.Show();
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc.Message.ToString());
					if (this.View != null)
					{
						this.View.Dispose();
						this.View = null;
					}
					retCode = RetCodeEnum.enumErrorTooManyProjectsOpen;
				}

			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message.ToString());
				if (this.View != null)
				{
					this.View.Dispose();
					this.View = null;
				}
				retCode = RetCodeEnum.enumErrorUnspecifiedError;
			}
			finally
			{
				reader.Close();
			}

			// Reached on normal completion and after caught exceptions, not after the two early
			// returns. It leaves the document clean and unlocked, so later edits are tracked
			// again.
			this.IsDirty = false;
			this.lockedData = false;
			this.LockedTime = false;

			return retCode;
		}
		#endregion

		#region - Method to save the document
		/// <summary>
		/// Writes the whole project as an indented XML tree in the order OpenDocument reads it,
		/// then marks the document saved and stores the segment label's defaults as the application
		/// defaults. Returns false and shows the exception text if building or saving fails.
		/// </summary>
		public bool SaveDocument(string fileName)
		{
			bool bSaveDocument = true;
			// The file is opened before the try block, so failing to create it throws to the
			// caller instead of being reported by the catch. The writer is closed in finally in
			// every other case.
			XmlTextWriter docWriter = new XmlTextWriter(fileName, null);
			docWriter.Formatting = Formatting.Indented;

			try
			{
				XmlDocument doc = new XmlDocument();
				// Base node for the documents
				XmlElement topNode = doc.CreateElement(newDocumentNamePrefix);
				topNode.SetAttribute("Name", fileName);
				topNode.SetAttribute("Topology", this.Topology);
				// The running application's ProductVersion is stored, and OpenDocument later
				// compares it against 2.3. Files written now therefore always include the Editor,
				// MeasureSystem, Terminator and Redundant elements.
				topNode.SetAttribute("Version", Application.ProductVersion);

				// Writing the SegmentLabel Data
				for (int i = 1; i < this.aSegmentLabel.Count + 1; i++)
				{
					SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[i - 1];
					XmlElement maxNode = doc.CreateElement("SegmentLabel");
					// IDs are 1-based: the loop index runs from 1 to Count and addresses element i
					// - 1.
					maxNode.SetAttribute("ID", "SegLabel" + i);
					XmlElement minNode = doc.CreateElement("Input");
					
					XmlElement editor = doc.CreateElement("Editor");
					editor.SetAttribute("Value", fld.Editor);
					minNode.AppendChild(editor);
					
					XmlElement prjN = doc.CreateElement("ProjectName");
					prjN.SetAttribute("Value", fld.ProjectName);
					minNode.AppendChild(prjN);
					XmlElement segN = doc.CreateElement("SegmentName");
					segN.SetAttribute("Value", fld.SegmentName);
					minNode.AppendChild(segN);
					XmlElement mS = doc.CreateElement("MeasureSystem");
					mS.SetAttribute("Value", fld.MeasureSystem);
					minNode.AppendChild(mS);
					XmlElement truCaT = doc.CreateElement("TrunkCableType");
					// Numbers are written with the current culture's ToString, unlike
					// SaveDefaultSettings, which uses the invariant culture.
					truCaT.SetAttribute("Value", fld.TrunkCableType.ToString());
					minNode.AppendChild(truCaT);
					XmlElement spuCaT = doc.CreateElement("SpurCableType");
					spuCaT.SetAttribute("Value", fld.SpurCableType.ToString());
					minNode.AppendChild(spuCaT);
					XmlElement enT = doc.CreateElement("EnviromentTemperature");
					enT.SetAttribute("Value", fld.MaxAvailableTemperature.ToString());
					minNode.AppendChild(enT);
					XmlElement defFDLo = doc.CreateElement("DefaultFDLoad");
					defFDLo.SetAttribute("Value", fld.DefaultFieldDeviceLoad.ToString());
					minNode.AppendChild(defFDLo);
					XmlElement defSpuLe = doc.CreateElement("DefaultSpurLength");
					defSpuLe.SetAttribute("Value", fld.DefaultSpurLength.ToString());
					minNode.AppendChild(defSpuLe);
					XmlElement fDMinV = doc.CreateElement("FDMinVoltage");
					fDMinV.SetAttribute("Value", fld.DefaultFieldDeviceMinVoltage.ToString());
					minNode.AppendChild(fDMinV);
					XmlElement spufuSh = doc.CreateElement("SpurShortCircuitChecking");
					spufuSh.SetAttribute("Value", fld.SpurShortCircuitChecking.ToString());
					minNode.AppendChild(spufuSh);
					XmlElement comm = doc.CreateElement("Comments");
					comm.SetAttribute("Value", fld.Comments);
					minNode.AppendChild(comm);
					maxNode.AppendChild(minNode);

					XmlElement maxNode1 = doc.CreateElement("Output");
					XmlElement minNode1 = doc.CreateElement("Time");
					// Only the date part of Time is stored, as a culture-dependent short date
					// string; OpenDocument parses it back with Convert.ToDateTime.
					minNode1.SetAttribute("Value", fld.Time.ToShortDateString());
					maxNode1.AppendChild(minNode1);
					XmlElement minNode2 = doc.CreateElement("FieldbusSegment");
					minNode2.SetAttribute("Value", fld.FieldbusSegment);
					maxNode1.AppendChild(minNode2);
					maxNode.AppendChild(maxNode1);

					topNode.AppendChild(maxNode);
				}

				//<Hosts Count="1">
				XmlElement maxNodeH = doc.CreateElement("Hosts");
				// The Count attribute is what OpenDocument uses to decide how many Host elements
				// to read.
				maxNodeH.SetAttribute("Count", this.aHost.Count.ToString());

				// Writing the Host Data
				for (int i = 1; i < this.aHost.Count + 1; i++)
				{
					HostObject fld = (HostObject) aHost[i - 1];
					XmlElement maxNode = doc.CreateElement("Host");
					maxNode.SetAttribute("ID", "H" + i);

					XmlElement minNode1 = doc.CreateElement("Input");
					XmlElement typeN = doc.CreateElement("Type");
					typeN.SetAttribute("Value", fld.Type);
					minNode1.AppendChild(typeN);
					XmlElement tagN = doc.CreateElement("TagName");
					tagN.SetAttribute("Value", fld.TagName);
					minNode1.AppendChild(tagN);
					XmlElement acT = doc.CreateElement("Activate");
					acT.SetAttribute("Value", fld.Activate.ToString());
					minNode1.AppendChild(acT);
					XmlElement opC = doc.CreateElement("OperatingCurrent");
					opC.SetAttribute("Value", fld.OperatingCurrent.ToString());
					minNode1.AppendChild(opC);
					XmlElement term = doc.CreateElement("Terminator");
					term.SetAttribute("Value", fld.Terminator.ToString());
					minNode1.AppendChild(term);
					XmlElement redu = doc.CreateElement("Redundant");
					redu.SetAttribute("Value", fld.Redundant.ToString());
					minNode1.AppendChild(redu);
					maxNode.AppendChild(minNode1);

					XmlElement maxNode2 = doc.CreateElement("Output");
					XmlElement voltage = doc.CreateElement("Voltage");
					// Output values are written for reference only; OpenDocument skips them on
					// load.
					voltage.SetAttribute("Value", fld.ActualVoltage.ToString());
					maxNode2.AppendChild(voltage);
					XmlElement current = doc.CreateElement("Current");
					current.SetAttribute("Value", fld.ActualCurrent.ToString());
					maxNode2.AppendChild(current);
					maxNode.AppendChild(maxNode2);

					maxNodeH.AppendChild(maxNode);
				}
				//</Hosts>
				topNode.AppendChild(maxNodeH);

				//<PowerSupplies Count="1">
				XmlElement maxNodePS = doc.CreateElement("PowerSupplies");
				maxNodePS.SetAttribute("Count", this.aPowerSupply.Count.ToString());

				// Writing the PowerSupply Data
				for (int i = 1; i < this.aPowerSupply.Count + 1; i++)
				{
					PowerSupplyObject fld = (PowerSupplyObject) aPowerSupply[i - 1];
					XmlElement maxNode = doc.CreateElement("PowerSupply");
					maxNode.SetAttribute("ID", "PS" + i);
					maxNode.SetAttribute("Type", fld.Type);

					XmlElement minNode1 = doc.CreateElement("Input");
					XmlElement typeN = doc.CreateElement("Type");
					typeN.SetAttribute("Value", fld.Type);
					minNode1.AppendChild(typeN);
					XmlElement tagN = doc.CreateElement("TagName");
					tagN.SetAttribute("Value", fld.TagName);
					minNode1.AppendChild(tagN);
					XmlElement idVoltage = doc.CreateElement("IdleVoltage");
					idVoltage.SetAttribute("Value", fld.IdleVoltage.ToString());
					minNode1.AppendChild(idVoltage);
					XmlElement nomCurrent = doc.CreateElement("NominalCurrent");
					nomCurrent.SetAttribute("Value", fld.NominalCurrent.ToString());
					minNode1.AppendChild(nomCurrent);
					XmlElement sourceResistance = doc.CreateElement("SourceResistance");
					sourceResistance.SetAttribute("Value", fld.SourceResistance.ToString());
					minNode1.AppendChild(sourceResistance);
					XmlElement terminator = doc.CreateElement("Terminator");
					terminator.SetAttribute("Value", fld.Terminator.ToString());
					minNode1.AppendChild(terminator);
					XmlElement hMI = doc.CreateElement("HostMasterIntegrated");
					hMI.SetAttribute("Value", fld.HostMasterIntegrated.ToString());
					minNode1.AppendChild(hMI);
					XmlElement redu = doc.CreateElement("Redundant");
					redu.SetAttribute("Value", fld.Redundant.ToString());
					minNode1.AppendChild(redu);
					maxNode.AppendChild(minNode1);

					XmlElement maxNode2 = doc.CreateElement("Output");
					XmlElement voltage = doc.CreateElement("Voltage");
					voltage.SetAttribute("Value", fld.ActualVoltage.ToString());
					maxNode2.AppendChild(voltage);
					XmlElement current = doc.CreateElement("Current");
					current.SetAttribute("Value", fld.ActualCurrent.ToString());
					maxNode2.AppendChild(current);
					maxNode.AppendChild(maxNode2);

					maxNodePS.AppendChild(maxNode);
				}
				//</PowerSupplies>
				topNode.AppendChild(maxNodePS);

				//<TrunkParticipants Count="1">
				XmlElement maxNodeTP = doc.CreateElement("TrunkParticipants");
				maxNodeTP.SetAttribute("Count", this.aTrunkParticipant.Count.ToString());

				// Writing the TrunkParticipants Data
				for (int i = 1; i < this.aTrunkParticipant.Count + 1; i++)
				{
					TrunkParticipantsObject fld = (TrunkParticipantsObject) aTrunkParticipant[i - 1];
					XmlElement maxNode = doc.CreateElement("TrunkParticipant");
					maxNode.SetAttribute("ID", "TP" + i);
					maxNode.SetAttribute("Type", fld.Type);

					XmlElement minNode1 = doc.CreateElement("Input");
					XmlElement typeN = doc.CreateElement("Type");
					typeN.SetAttribute("Value", fld.Type);
					minNode1.AppendChild(typeN);
					XmlElement typeDescription = doc.CreateElement("TypeDescription");
					typeDescription.SetAttribute("Value", fld.Description);
					minNode1.AppendChild(typeDescription);
					XmlElement tagN = doc.CreateElement("TagName");
					tagN.SetAttribute("Value", fld.TagName);
					minNode1.AppendChild(tagN);
					XmlElement term = doc.CreateElement("Terminator");
					term.SetAttribute("Value", fld.Terminator.ToString());
					minNode1.AppendChild(term);
					maxNode.AppendChild(minNode1);

					XmlElement maxNode2 = doc.CreateElement("Output");
					XmlElement voltage = doc.CreateElement("Voltage");
					voltage.SetAttribute("Value", fld.ActualVoltage.ToString());
					maxNode2.AppendChild(voltage);
					XmlElement current = doc.CreateElement("Current");
					current.SetAttribute("Value", fld.ActualCurrent.ToString());
					maxNode2.AppendChild(current);
					maxNode.AppendChild(maxNode2);

					maxNodeTP.AppendChild(maxNode);
				}
				//</TrunkParticipants>
				topNode.AppendChild(maxNodeTP);

				// Writing the FieldDevice Data
				XmlElement maxNodeFD = doc.CreateElement("FieldDevices");
				// All slots are written, active or not, so the per-participant block layout
				// survives a save and reload.
				maxNodeFD.SetAttribute("Count", this.aFieldDevice.Count.ToString());
				for (int i = 1; i < this.aFieldDevice.Count + 1; i++)
				{
					FieldDeviceObject fld = (FieldDeviceObject) aFieldDevice[i - 1];
					XmlElement maxNode = doc.CreateElement("FieldDevice");
					maxNode.SetAttribute("ID", "FD" + i);
					// Parent and InputPosition are written as attributes of the FieldDevice
					// element itself; OpenDocument reads them before entering it.
					maxNode.SetAttribute("Parent", fld.Parent);
					maxNode.SetAttribute("InputPosition", fld.InputPosition.ToString());

					XmlElement minNode1 = doc.CreateElement("Input");
					XmlElement activate = doc.CreateElement("Activate");
					activate.SetAttribute("Value", fld.Activate.ToString());
					minNode1.AppendChild(activate);
					XmlElement opCur = doc.CreateElement("OperatingCurrent");
					opCur.SetAttribute("Value", fld.OperatingCurrent.ToString());
					minNode1.AppendChild(opCur);
					XmlElement cableType = doc.CreateElement("CableType");
					cableType.SetAttribute("Value", fld.SpurCableType.ToString());
					minNode1.AppendChild(cableType);
					XmlElement length = doc.CreateElement("Length");
					length.SetAttribute("Value", fld.SpurCableLength.ToString());
					minNode1.AppendChild(length);
					XmlElement tag = doc.CreateElement("Tag");
					tag.SetAttribute("Value", fld.TagName);
					minNode1.AppendChild(tag);
					maxNode.AppendChild(minNode1);

					XmlElement maxNode2 = doc.CreateElement("Output");
					XmlElement voltage = doc.CreateElement("Voltage");
					voltage.SetAttribute("Value", fld.VoltageUs.ToString());
					maxNode2.AppendChild(voltage);
					maxNode.AppendChild(maxNode2);

					maxNodeFD.AppendChild(maxNode);
				}

				//</FieldDevices>
				topNode.AppendChild(maxNodeFD);

				// Writing the Cable Data
				XmlElement maxNodeC = doc.CreateElement("Cables");
				maxNodeC.SetAttribute("Count", this.aCableFragment.Count.ToString());
				for (int i = 1; i < this.aCableFragment.Count + 1; i++)
				{
					CableFragmentObject fld = (CableFragmentObject) aCableFragment[i - 1];
					XmlElement maxNode = doc.CreateElement("Cable");
					maxNode.SetAttribute("ID", "Cable" + i);
					maxNode.SetAttribute("Parent", fld.Parent);

					XmlElement minNode1 = doc.CreateElement("Input");
					XmlElement type = doc.CreateElement("Type");
					type.SetAttribute("Value", fld.Type.ToString());
					minNode1.AppendChild(type);
					XmlElement length = doc.CreateElement("Length");
					length.SetAttribute("Value", fld.Length.ToString());
					minNode1.AppendChild(length);
					maxNode.AppendChild(minNode1);

					XmlElement maxNode2 = doc.CreateElement("Output");
					XmlElement resistance = doc.CreateElement("Resistance");
					resistance.SetAttribute("Value", fld.Resistance.ToString());
					maxNode2.AppendChild(resistance);
					maxNode.AppendChild(maxNode2);

					maxNodeC.AppendChild(maxNode);
				}
				//</Cables>
				topNode.AppendChild(maxNodeC);

				//</Project>
				doc.AppendChild(topNode);

				doc.Save(docWriter);

				// The document state is updated only after doc.Save succeeds, so a failed save
				// leaves IsDirty and FileName as they were.
				this.IsNewDocument = false;
				this.IsDirty = false;
				this.FileName = fileName;

				// Save default settings
				SaveDefaultSettings();
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.ToString());
				bSaveDocument = false;
			}
			finally
			{
				docWriter.Close();
			}

			return bSaveDocument;
		}
		#endregion

		#region - Method to save the default settings for a new project
		/// <summary>
		/// Persists segment label 0's defaults to the application catalog file and mirrors them
		/// into the module's default label, so the next NewDocument in this process starts from
		/// them. Spur short-circuit checking is always stored as "Yes", whatever the label holds.
		/// </summary>
		public void SaveDefaultSettings()
		{
			SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[0];
			XmlDefaultSettings writer = new XmlDefaultSettings();
			writer.Load(MainForm.ApplicationCatalogFileName);
			writer.Editor(fld.Editor);
			writer.TCableType(fld.DefaultTrunkCableIndex);
			writer.SCableType(fld.DefaultSpurCableIndex);
			// The invariant culture keeps the stored numbers readable regardless of the user's
			// decimal separator.
			writer.Temperature(fld.MaxAvailableTemperature.ToString(CultureInfo.InvariantCulture));
			writer.FDLoad(fld.DefaultFieldDeviceLoad.ToString(CultureInfo.InvariantCulture));
			writer.SLength(fld.DefaultSpurLength.ToString(CultureInfo.InvariantCulture));
			writer.FDMinVoltage(fld.DefaultFieldDeviceMinVoltage.ToString(CultureInfo.InvariantCulture));
			writer.SpurChecking(Doc.YesAsString);
			writer.MeasureSystem(fld.MeasureSystem);
			writer.Save();

			((TechnicalModule) techModule).DefaultSegmentLabel.Editor = fld.Editor;
			((TechnicalModule) techModule).DefaultSegmentLabel.DefaultTrunkCableIndex = fld.DefaultTrunkCableIndex;
			((TechnicalModule) techModule).DefaultSegmentLabel.DefaultSpurCableIndex = fld.DefaultSpurCableIndex;
			((TechnicalModule) techModule).DefaultSegmentLabel.MaxAvailableTemperature = fld.MaxAvailableTemperature;
			((TechnicalModule) techModule).DefaultSegmentLabel.DefaultFieldDeviceLoad = fld.DefaultFieldDeviceLoad;
			((TechnicalModule) techModule).DefaultSegmentLabel.TrunkCableType = Convert.ToDouble(((TechnicalModule) techModule).ValueCableTypes[fld.DefaultTrunkCableIndex]);
			((TechnicalModule) techModule).DefaultSegmentLabel.SpurCableType = Convert.ToDouble(((TechnicalModule) techModule).ValueCableTypes[fld.DefaultSpurCableIndex]);
			((TechnicalModule) techModule).DefaultSegmentLabel.DefaultSpurLength = fld.DefaultSpurLength;
			((TechnicalModule) techModule).DefaultSegmentLabel.DefaultFieldDeviceMinVoltage = fld.DefaultFieldDeviceMinVoltage;
			((TechnicalModule) techModule).DefaultSegmentLabel.SpurShortCircuitChecking = Doc.YesAsString;
			((TechnicalModule) techModule).DefaultSegmentLabel.MeasureSystem = fld.MeasureSystem;
		}
		#endregion

		#region - Get data from arrays
		/// <summary>
		/// These getters return null when the index is at or beyond Count. A negative index passes
		/// the check and makes ArrayList throw.
		/// </summary>
		public SegmentLabelObject GetSegmentLabelData(int index)
		{
			if (aSegmentLabel.Count > 0 && index < aSegmentLabel.Count)
			{
				return (SegmentLabelObject) aSegmentLabel[index];
			}
			return null;
		}

		public HostObject GetHostData(int index)
		{
			if (aHost.Count > 0 && index < aHost.Count)
			{
				return (HostObject) aHost[index];
			}
			return null;
		}
		
		public PowerSupplyObject GetPowerSupplyData(int index)
		{
			if (aPowerSupply.Count > 0 && index < aPowerSupply.Count)
			{
				return (PowerSupplyObject) aPowerSupply[index];
			}
			return null;
		}
		
		public CableFragmentObject GetCableFragmentData(int index)
		{
			if (aCableFragment.Count > 0 && index < aCableFragment.Count)
			{
				return (CableFragmentObject) aCableFragment[index];
			}
			return null;
		}
		
		public TrunkParticipantsObject GetTrunkParticipantsData(int index)
		{
			if (aTrunkParticipant.Count > 0 && index < aTrunkParticipant.Count)
			{
				return (TrunkParticipantsObject) aTrunkParticipant[index];
			}
			return null;
		}
		
		/// <summary>
		/// Returns null instead of an empty list, so callers must check for null.
		/// </summary>
		public ArrayList GetDefaultTrunkParticipantsTypes()
		{
			if (aTrunkParticipantTypes.Count > 0)
			{
				return aTrunkParticipantTypes;
			}
			return null;
		}

		public FieldDeviceObject GetFieldDeviceData(int index)
		{
			if (aFieldDevice.Count > 0 && index < aFieldDevice.Count)
			{
				return (FieldDeviceObject) aFieldDevice[index];
			}
			return null;
		}

		/// <summary>
		/// Replaces the slot with a new object carrying the new activation flag. Only the
		/// properties listed here are copied; others, such as Parent, InputPosition and
		/// FieldDeviceError, take the values of a freshly constructed FieldDeviceObject.
		/// </summary>
		public void SetFieldDeviceActivate(int index, bool activate)
		{
			if (aFieldDevice.Count > 0 && index < aFieldDevice.Count)
			{
				FieldDeviceObject old = (FieldDeviceObject) aFieldDevice[index];
				FieldDeviceObject fld = new FieldDeviceObject();
				fld.Activate = activate;
				fld.TagName = old.TagName;
				fld.SpurCableType = old.SpurCableType;
				fld.OperatingCurrent = old.OperatingCurrent;
				fld.SpurCableLength = old.SpurCableLength;
				fld.VoltageUf = old.VoltageUf; // Would be overwritten by computing, anyway
				fld.VoltageUs = old.VoltageUs; // Would be overwritten by computing, anyway
				fld.Visible = old.Visible; // Would be overwritten by computing, anyway
				aFieldDevice.RemoveAt(index);
				aFieldDevice.Insert(index, fld);
			}
		}
		
		public ArrayList GetDefaultPowerSupplyTypes()
		{
			if (aPowerSypplyTypes.Count > 0)
			{
				return aPowerSypplyTypes;
			}
			return null;
		}
		#endregion

		#region - Update array
		/// <summary>
		/// Applies the segment label's spur defaults to field device slots, then recalculates if
		/// allowed and refreshes the View. Slots of inactive trunk participants are always reset.
		/// Slots of active participants are reset only when update is true and, if showMessageBox
		/// is true, the user answers Yes.
		/// </summary>
		public void UpdateSegmentLabelData(bool compute, bool update, bool showMessageBox)
		{
			bool messageShow = false;
			UpdateDate();
			if (!LockedData)
				IsDirty = true;

			// Requires a segment label and at least MaxCountOfSpursInTP field device slots per
			// trunk participant. For example, with 12 slots per participant, participant 2 owns
			// slots 24 to 35.
			SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[0];
			for (int i = 0; i < aTrunkParticipant.Count; i++)
			{
				TrunkParticipantsObject tp = (TrunkParticipantsObject) aTrunkParticipant[i];
				if (tp.IsActive == false)
				{
					for (int j = 0; j < TechnicalModule.MaxCountOfSpursInTP; j++)
					{
						FieldDeviceObject oldFD = (FieldDeviceObject) aFieldDevice[(i * TechnicalModule.MaxCountOfSpursInTP) + j];
						FieldDeviceObject newFD = new FieldDeviceObject();
						newFD.Activate = oldFD.Activate;
						newFD.TagName = oldFD.TagName;
						newFD.SpurCableType = fld.SpurCableType;
						// The device's operating current is set from the label's default load, and
						// its spur cable type and length from the label. Activation, tag, voltages
						// and visibility are carried over.
						newFD.OperatingCurrent = fld.DefaultFieldDeviceLoad;
						newFD.SpurCableLength = fld.DefaultSpurLength;
						newFD.VoltageUf = oldFD.VoltageUf; // Would be overwritten by computing, anyway
						newFD.VoltageUs = oldFD.VoltageUs; // Would be overwritten by computing, anyway
						newFD.Visible = oldFD.Visible; // Would be overwritten by computing, anyway
						aFieldDevice.RemoveAt((i * TechnicalModule.MaxCountOfSpursInTP) + j);
						aFieldDevice.Insert(((i * TechnicalModule.MaxCountOfSpursInTP) + j), newFD);
					}
				}
				else
				{
					// Any active participant means the user may have edited its devices, so
					// overwriting them is left to the question below.
					messageShow = true;
				}
			}

			if (messageShow)
			{
				if (update == true)
				{
					string copyMessage = rm.GetString("MessageBox.CopyValue2TPs.Text");

					// When showMessageBox is false no dialog is shown and the copy goes ahead.
					// When it is true, the copy happens only on a Yes answer.
					if (!showMessageBox || (showMessageBox &&
						MessageBox.Show(copyMessage,
						MainForm.ApplicationName,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes))
					{
						for (int i = 0; i < aTrunkParticipant.Count; i++)
						{
							TrunkParticipantsObject tp = (TrunkParticipantsObject) aTrunkParticipant[i];
							if (tp.IsActive == true)
							{
								for (int j = 0; j < TechnicalModule.MaxCountOfSpursInTP; j++)
								{
									FieldDeviceObject oldFD = (FieldDeviceObject) aFieldDevice[(i * TechnicalModule.MaxCountOfSpursInTP) + j];
									FieldDeviceObject newFD = new FieldDeviceObject();
									newFD.Activate = oldFD.Activate;
									newFD.TagName = oldFD.TagName;
									newFD.SpurCableType = fld.SpurCableType;
									newFD.OperatingCurrent = fld.DefaultFieldDeviceLoad;
									newFD.SpurCableLength = fld.DefaultSpurLength;
									newFD.VoltageUf = oldFD.VoltageUf; // Would be overwritten by computing, anyway
									newFD.VoltageUs = oldFD.VoltageUs; // Would be overwritten by computing, anyway
									newFD.Visible = oldFD.Visible; // Would be overwritten by computing, anyway
									aFieldDevice.RemoveAt((i * TechnicalModule.MaxCountOfSpursInTP) + j);
									aFieldDevice.Insert(((i * TechnicalModule.MaxCountOfSpursInTP) + j), newFD);
								}
							}
						}
					}
				}
			}
			
			// The module must be pointed at this document's lists before Calculate, because the
			// module is shared with other documents.
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}

			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		/// <summary>
		/// Marks the document edited, repoints the shared module, recalculates when both
		/// EnableComputing and compute are true, and refreshes the View. The other Update methods
		/// for cables, power supplies and field devices follow the same sequence.
		/// </summary>
		public void UpdateHostData(bool compute)
		{
			UpdateDate();
			if (!LockedData)
				IsDirty = true;
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}
			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		public void UpdateCableFragmentData(bool compute)
		{
			UpdateDate();
			if (!LockedData)
				IsDirty = true;
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}
			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		public void UpdatePowerSupplyData(bool compute)
		{
			UpdateDate();
			if (!LockedData)
				IsDirty = true;
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}
			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		/// <summary>
		/// Runs the terminator pass before repointing the module, so the calculation sees
		/// terminator flags that already follow the active participants.
		/// </summary>
		public void UpdateTrunkParticipantsData(bool compute)
		{
			UpdateDate();
			if (!LockedData)
				IsDirty = true;
			UpdateTPTerminators();
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}
			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		public void UpdateFieldDeviceData(bool compute)
		{
			UpdateDate();
			if (!LockedData)
				IsDirty = true;
			UpdateAllData();
			if (EnableComputing == true)
			{
				if (compute == true)
				{
					((TechnicalModule) techModule).Calculate();
				}
			}
			if (this.View != null)
			{
				this.View.UpdateAllControls();
			}
		}
		
		/// <summary>
		/// Internal Method to update the data arrays
		/// </summary>
		private void UpdateAllData()
		{
			if (techModule != null)
			{
				((TechnicalModule) techModule).CableFragmentList = this.aCableFragment;
				((TechnicalModule) techModule).FieldDeviceList = this.aFieldDevice;
				((TechnicalModule) techModule).HostList = this.aHost;
				((TechnicalModule) techModule).PowerSupplyList = this.aPowerSupply;
				((TechnicalModule) techModule).SegmentLabelList = this.aSegmentLabel;
				((TechnicalModule) techModule).TrunkParticipantsList = this.aTrunkParticipant;
				((TechnicalModule) techModule).Topology = this.Topology;
			}

		}

		/// <summary>
		/// Makes the last active trunk participant the terminated one and clears the terminator on
		/// all participants before it; participants after it keep their flag. For example, with
		/// participants 0 and 1 active and LastActiveTP at 3, participant 0 gets false, participant
		/// 1 gets true, and participants 2 and 3 are unchanged.
		/// </summary>
		private void UpdateTPTerminators()
		{
			int lastIsActiveTP = -1;
			for (int i = 0; i < aTrunkParticipant.Count; i++)
			{
				if (GetTrunkParticipantsData(i).IsActive)
				{
					lastIsActiveTP = i;
				}
			}

			// With no active participant, LastActiveTP is forced to -1 as well. The comparison
			// below then finds no change, so terminator flags are left as they are.
			if (lastIsActiveTP == -1)
			{
				LastActiveTP = -1;
			}

			// Rewrites flags only when the last active index has changed since the previous pass.
			// Because LastActiveTP starts at -1, the first pass that finds an active participant
			// always rewrites.
			if (LastActiveTP != lastIsActiveTP)
			{
				for (int i = 0; i < aTrunkParticipant.Count; i++)
				{
					TrunkParticipantsObject old = (TrunkParticipantsObject) aTrunkParticipant[i];
					TrunkParticipantsObject fld = new TrunkParticipantsObject();

					fld.ActualCurrent = old.ActualCurrent;
					fld.ActualVoltage = old.ActualVoltage;
					fld.Description = old.Description;
					fld.InternalIndex = old.InternalIndex;
					fld.IsActive = old.IsActive;
					fld.IsDiDoBox = old.IsDiDoBox;
					fld.NrSpur = old.NrSpur;
					fld.SumCurrentIs = old.SumCurrentIs;
					fld.TagName = old.TagName;
					fld.UtpMin = old.UtpMin;
					fld.Terminator = old.Terminator;
					if (i < lastIsActiveTP)
					{
						fld.Terminator = false;
					}
					if (i == lastIsActiveTP)
					{
						fld.Terminator = true;
					}
					fld.Type = old.Type;
					fld.UtpMin = old.UtpMin;
				
					aTrunkParticipant.RemoveAt(i);
					aTrunkParticipant.Insert(i, fld);
				}
				LastActiveTP = lastIsActiveTP;
			}
		}

		/// <summary>
		/// Gives every cable fragment the label's trunk cable type and then recalculates through
		/// UpdateCableFragmentData. Without the dialog, fragment lengths are also reset to the
		/// module's default fragment length; after a Yes answer, existing lengths are kept.
		/// </summary>
		public void UpdateTrunkCableType(bool showMessageBox)
		{
			if (!showMessageBox || (showMessageBox &&
				MessageBox.Show(rm.GetString("MessageBox.CopyValue2CFs.Text"),
				MainForm.ApplicationName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == DialogResult.Yes))
			{
				SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[0];
				for (int i = 0; i < aCableFragment.Count; i++)
				{
					CableFragmentObject cF = (CableFragmentObject) aCableFragment[i];
					CableFragmentObject newC = new CableFragmentObject();
					newC.Length = (showMessageBox == false) ? ((TechnicalModule) techModule).DefaultCableFragment.Length : cF.Length;
					newC.Parent = cF.Parent;
					newC.Resistance = cF.Resistance;
					newC.Type = fld.TrunkCableType;
					aCableFragment.RemoveAt(i);
					aCableFragment.Insert(i, newC);
				}
				UpdateCableFragmentData(true);
			}
		}

		/// <summary>
		/// Copies each Standard value of segment label 0 into the matching working default,
		/// including both cable indexes. Nothing is recalculated or marked dirty here.
		/// </summary>
		public void UpdateSegmentLabelStandardData(string measureSystem)
		{
			SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[0];

			#region Default and Standard Parameter

			fld.DefaultFieldDeviceLoad = fld.StandardDefaultFieldDeviceLoad;
			fld.DefaultFieldDeviceMinVoltage = fld.StandardDefaultFieldDeviceMinVoltage;
			fld.DefaultSpurLength = fld.StandardDefaultSpurLength;
			fld.MaxAvailableTemperature = fld.StandardMaxAvailableTemperature;

			fld.DefaultTrunkCableIndex = fld.StandardDefaultTrunkCableIndex;
			fld.DefaultSpurCableIndex = fld.StandardDefaultSpurCableIndex;
			#endregion
		}

		/// <summary>
		/// Replaces the slot with a copy whose Visible flag is changed. Parent and InputPosition
		/// are not copied and take the defaults of a new object. An out-of-range index throws from
		/// ArrayList.
		/// </summary>
		public void UpdateFieldDeviceVisible(int index, bool visible)
		{
			FieldDeviceObject old = (FieldDeviceObject) aFieldDevice[index];
			FieldDeviceObject fld = new FieldDeviceObject();
			fld.Activate = old.Activate;
			fld.FieldDeviceError = old.FieldDeviceError;
			fld.TagName = old.TagName;
			fld.SpurCableType = old.SpurCableType;
			fld.OperatingCurrent = old.OperatingCurrent;
			fld.SpurCableLength = old.SpurCableLength;
			fld.VoltageUf = old.VoltageUf;
			fld.VoltageUs = old.VoltageUs;
			fld.Visible = visible;
			aFieldDevice.RemoveAt(index);
			aFieldDevice.Insert(index, fld);
		}
		
		/// <summary>
		/// Resets the slot at index to a blank device: activation, tag, voltages and visibility
		/// come from the module's template device, while spur type, load and length come from
		/// segment label 0. Nothing changes when either the template or the label is missing.
		/// </summary>
		public void UpdateChangeFieldDeviceData(int index)
		{
			FieldDeviceObject old = ((TechnicalModule) techModule).DefaultFieldDevice;
			SegmentLabelObject label = null;
			if (aSegmentLabel.Count > 0)
			{
				label = (SegmentLabelObject) aSegmentLabel[0];
			}
			if (old != null && label != null)
			{
				FieldDeviceObject fld = new FieldDeviceObject();
				fld.Activate = old.Activate;
				fld.FieldDeviceError.Clear();
				fld.TagName = old.TagName;
				fld.SpurCableType = label.SpurCableType;
				fld.OperatingCurrent = label.DefaultFieldDeviceLoad;
				fld.SpurCableLength = label.DefaultSpurLength;
				fld.VoltageUf = old.VoltageUf;
				fld.VoltageUs = old.VoltageUs;
				fld.Visible = old.Visible;
				aFieldDevice.RemoveAt(index);
				aFieldDevice.Insert(index, fld);
			}
		}
		#endregion

		/// <summary>
		/// Stamps segment label 0 with the current time unless LockedTime is set. This needs at
		/// least one segment label.
		/// </summary>
		private void UpdateDate()
		{
			if (!LockedTime)
			{
				SegmentLabelObject fld = (SegmentLabelObject) aSegmentLabel[0];
				fld.Time = DateTime.Now;
				aSegmentLabel.RemoveAt(0);
				aSegmentLabel.Insert(0, fld);
			}
		}
	}
}
