/*
 * Loads an XML catalog with a fixed file name from a given folder. It turns the catalog into
 * default objects, input ranges and type lists that other code reads through the getters.
 * ReadCatalogList walks the file strictly in document order with one XmlTextReader: segment label
 * settings and cable types first, then hosts, power supplies, trunk participants with their
 * equation constants, field devices and cables. Each CatalogListFileReader helper reads the
 * attributes of whatever element the reader is on and then steps past its start tag, so the helper
 * calls must follow the file's element order exactly. The getters hold catalog values only after
 * ReadCatalogList has run.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Globalization;

namespace _9499.TM
{
	public class CatalogList
	{
		/// <summary>
		/// Receives the Min and Max limits from every section and the equation constants of each
		/// trunk participant; when a section repeats, each later entry overwrites the limits of the
		/// one before.
		/// </summary>
		private RangeAndDefaultValues9499 range 		= new RangeAndDefaultValues9499();

		private SegmentLabelObject segment				= new SegmentLabelObject();

		/// <summary>
		/// The cable, field device and host defaults are single objects reused on every loop pass,
		/// so after reading they hold the values of the last Cable, FieldDevice and Host element.
		/// </summary>
		private CableFragmentObject cable				= new CableFragmentObject();

		private FieldDeviceObject fieldDevice			= new FieldDeviceObject();

		private HostObject host							= new HostObject();

		private PowerSupplyObject powerSupply			= new PowerSupplyObject();

		private TrunkParticipantsObject trunkParticipants = new TrunkParticipantsObject();

		/// <summary>
		/// Power supplies in file order, one new object per PowerSupply element; the first entry
		/// serves as DefaultPowerSupply.
		/// </summary>
		private ArrayList aPowerSypplyTypes				= new ArrayList();

		private ArrayList aTrunkParticipantsTypes		= new ArrayList();

		private ArrayList aCableTypes					= new ArrayList();

		/// <summary>
		/// Runs parallel to aCableTypes: index i in both lists comes from the same CableType
		/// element, and the default trunk and spur indices point into this list.
		/// </summary>
		private ArrayList aValueCableTypes				= new ArrayList();

		/// <summary>
		/// Scratch list reused for each multi-attribute read; its item order depends on the helper
		/// used, either Min, Max, Default, StandardDefault or Default, StandardDefault.
		/// </summary>
		private ArrayList aAtributes					= new ArrayList();

		private string fileName = "9499.xml";

		public CatalogList()
		{
		}

		/// <summary>
		/// Gets the object that contain the default segment label values
		/// </summary>
		public SegmentLabelObject DefaultSegmentLabel
		{
			get
			{
				return segment;
			}
		}

		/// <summary>
		/// Gets the object that contain the default cable fragment values
		/// </summary>
		public CableFragmentObject DefaultCableFragment
		{
			get
			{
				return cable;
			}
		}

		/// <summary>
		/// Gets the object that contain the default field device values
		/// </summary>
		public FieldDeviceObject DefaultFieldDevice
		{
			get
			{
				return fieldDevice;
			}
		}

		/// <summary>
		/// Gets the object that contain the default host values
		/// </summary>
		public HostObject DefaultHost
		{
			get
			{
				return host;
			}
		}

		/// <summary>
		/// Gets the object that contain the default power supply values
		/// </summary>
		public PowerSupplyObject DefaultPowerSupply
		{
			get
			{
				// Null when the catalog has not been read yet or lists no power supplies, so
				// callers must check before using the result.
				if(aPowerSypplyTypes.Count > 0)
				{
					return (PowerSupplyObject)aPowerSypplyTypes[0];
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the object that contain the default trunk participants values
		/// </summary>
		public TrunkParticipantsObject DefaultTrunkParticipants
		{
			get
			{
				if(aTrunkParticipantsTypes.Count > 0)
				{
					return (TrunkParticipantsObject)aTrunkParticipantsTypes[0];
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the object that contain the input range values
		/// </summary>
		public RangeAndDefaultValues9499 DefaultRangeObject
		{
			get
			{
				return range;
			}
		}
		/// <summary>
		/// Gets the array list that contain the 9499 power supplies catalog from xml file
		/// </summary>
		public System.Collections.ArrayList PowerSupplyTypes
		{
			get
			{
				return aPowerSypplyTypes;
			}
		}

		/// <summary>
		/// Gets the array list that contain a trunk participants catalog type from xml file
		/// </summary>
		public System.Collections.ArrayList TrunkParticipantsTypes
		{
			get
			{
				return aTrunkParticipantsTypes;
			}
		}

		/// <summary>
		/// Gets the array list that contain the 9499 cable natures catalog list
		/// </summary>
		public System.Collections.ArrayList CableTypes
		{
			get
			{
				return aCableTypes;
			}
		}

		/// <summary>
		/// Gets the array list that contain the 9499 cable types values
		/// </summary>
		public System.Collections.ArrayList ValueCableTypes
		{
			get
			{
				return aValueCableTypes;
			}
		}

		/// <summary>
		/// Read the catalog list
		/// </summary>
		/// <param name="path">The path of the configuration file</param>
		public bool ReadCatalogList(string path)
		{
			// Only set to false just before the rethrow, so a finished call returns true and a
			// failing call throws instead of returning a value.
			bool error = true;

			// The fixed name is joined to the folder, so a folder "cfg" gives "cfg\9499.xml" on
			// Windows.
			string filePath = Path.Combine(path, fileName);          

			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader (filePath);
			// A null resolver keeps the reader from fetching external DTDs or entities that the
			// file references.
			reader.XmlResolver = null;

			// Aux class up for reading the attributes
			CatalogListFileReader auxiliarClass = new CatalogListFileReader();

			try
			{
				// Read moves to the first node, such as the XML declaration; ReadStartElement then
				// skips to the root and throws XmlException if the root is not CatalogObjects.
				reader.Read();
				reader.ReadStartElement("CatalogObjects");

					reader.ReadStartElement("SegmentLabel");

						reader.ReadStartElement("Input");

							// Type and TypeDescription are read only to move the reader forward;
							// their values are dropped.
							auxiliarClass.ReadDefaultStringAtribute(reader,"Type");							

							auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");

							segment.Editor = auxiliarClass.ReadDefaultStringAtribute(reader,"Editor");

							segment.ProjectName = auxiliarClass.ReadDefaultStringAtribute(reader,"ProjectName");

							segment.SegmentName = auxiliarClass.ReadDefaultStringAtribute(reader,"SegmentName");

							segment.MeasureSystem = auxiliarClass.ReadDefaultStringAtribute(reader,"MeasureSystem");

							// ReadCount steps into the CableTypes element, which the
							// ReadEndElement after the CableType loop closes; its Count sets how
							// many CableType children the loop expects.
							int cableTypesCount = auxiliarClass.ReadCount(reader,"CableTypes");

							// Trunk and spur cable types share the one CableTypesRange pair, with
							// index 0 as Min and index 1 as Max for both.
							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "CableTypesRange");
							range.SegmentLabelTrunkCableTypeMin = Convert.ToInt32((string)(aAtributes[0]));
							range.SegmentLabelSpurCableTypeMin = Convert.ToInt32((string)(aAtributes[0]));
							range.SegmentLabelTrunkCableTypeMax = Convert.ToInt32((string)(aAtributes[1]));
							range.SegmentLabelSpurCableTypeMax = Convert.ToInt32((string)(aAtributes[1]));

							// This element wraps a Value child, so it needs its own start and end
							// reads around the helper call.
							reader.ReadStartElement("DefaultTrunkCableIndex");
							aAtributes = auxiliarClass.ReadStandardDefaultAtributeTwo(reader,"Value");
							segment.DefaultTrunkCableIndex = Convert.ToInt32((string)(aAtributes[0]));
							segment.StandardDefaultTrunkCableIndex = Convert.ToInt32((string)(aAtributes[1]));
							reader.ReadEndElement();

							reader.ReadStartElement("DefaultSpurCableIndex");
							aAtributes = auxiliarClass.ReadStandardDefaultAtributeTwo(reader,"Value");
							segment.DefaultSpurCableIndex = Convert.ToInt32((string)(aAtributes[0]));
							segment.StandardDefaultSpurCableIndex = Convert.ToInt32((string)(aAtributes[1]));
							reader.ReadEndElement();						

							// The loop runs exactly cableTypesCount times; if Count differs from
							// the real number of CableType children, the next start or end read
							// throws XmlException.
							for(int i=0;i<cableTypesCount;i++)
							{
								reader.ReadStartElement("CableType");
								// These lists are only appended to, never cleared, so a second
								// call adds a second copy of every entry after the first.
								aCableTypes.Add(auxiliarClass.ReadDefaultStringAtribute(reader, "Text"));
								aValueCableTypes.Add(auxiliarClass.ReadDefaultStringAtribute(reader, "Value"));
								reader.ReadEndElement();
							}

						reader.ReadEndElement();

						// This must follow the loop, because the default indices select from the
						// Value list it fills. For example, with three CableType entries and
						// DefaultSpurCableIndex 2, the third Value becomes SpurCableType. An index
						// outside 0 to count-1 throws ArgumentOutOfRangeException.
						segment.SpurCableType = Convert.ToDouble(aValueCableTypes[segment.DefaultSpurCableIndex]);
						segment.TrunkCableType = Convert.ToDouble(aValueCableTypes[segment.DefaultTrunkCableIndex]);
						
						// The limits go through Convert.ToInt32 while the values are parsed as
						// invariant doubles. A Default of "45.5" is therefore accepted, but a Min
						// of "45.5" throws FormatException.
						aAtributes = auxiliarClass.ReadStandardDefaultAtributeFour(reader, "EnviromentTemperature");
						range.SegmentLabelMaxAvailableTemperatureMin = Convert.ToInt32((string)(aAtributes[0]));
						range.SegmentLabelMaxAvailableTemperatureMax = Convert.ToInt32((string)(aAtributes[1]));
						segment.MaxAvailableTemperature = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);
						segment.StandardMaxAvailableTemperature = Convert.ToDouble((string)(aAtributes[3]), CultureInfo.InvariantCulture);

						aAtributes = auxiliarClass.ReadStandardDefaultAtributeFour(reader,"DefaultFDLoad");
						range.SegmentLabelDefaultFieldDeviceLoadMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
						range.SegmentLabelDefaultFieldDeviceLoadMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
						segment.DefaultFieldDeviceLoad = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);
						segment.StandardDefaultFieldDeviceLoad = Convert.ToDouble((string)(aAtributes[3]), CultureInfo.InvariantCulture);

						aAtributes = auxiliarClass.ReadStandardDefaultAtributeFour(reader,"DefaultSpurLengths");
						range.SegmentLabelDefaultSpurLengthMin = Convert.ToInt32((string)(aAtributes[0]));
						range.SegmentLabelDefaultSpurLengthMax = Convert.ToInt32((string)(aAtributes[1]));
						segment.DefaultSpurLength = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);
						segment.StandardDefaultSpurLength = Convert.ToDouble((string)(aAtributes[3]), CultureInfo.InvariantCulture);

						aAtributes = auxiliarClass.ReadStandardDefaultAtributeFour(reader,"FDMinVoltage");
						range.SegmentLabelDefaultFieldDeviceMinVoltageMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
						range.SegmentLabelDefaultFieldDeviceMinVoltageMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
						segment.DefaultFieldDeviceMinVoltage = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);
						segment.StandardDefaultFieldDeviceMinVoltage = Convert.ToDouble((string)(aAtributes[3]), CultureInfo.InvariantCulture);

						segment.SpurShortCircuitChecking = auxiliarClass.ReadDefaultStringAtribute(reader, "SpurShortCircuitChecking");

						segment.Comments = auxiliarClass.ReadDefaultStringAtribute(reader, "Comments");

					reader.ReadEndElement();

					// The segment is stamped with the local time of loading, not with a time from
					// the file.
					segment.Time = System.DateTime.Now;
					
					// Skip Output section for segment label
					reader.ReadStartElement("Output");
					// ReadStartElement on a self-closing Output tag consumes the whole element, so
					// this ReadEndElement would then fail; Output needs a separate end tag.
					reader.ReadEndElement();

				// Skip end for SegmentLabel section
				reader.ReadEndElement();

				// ReadCount steps into the Hosts container; a Count of 0 skips the loop, and the
				// container's end tag is read after it.
				int hostCount = auxiliarClass.ReadCount(reader,"Hosts");

				for(int i=0;i<hostCount;i++)
				{

					reader.ReadStartElement("Host");

						reader.ReadStartElement("Input");

							// Every Host element writes into the same host object and the same
							// host ranges, so the last Host in the file wins.
							host.Type = auxiliarClass.ReadDefaultStringAtribute(reader,"Type");								

							auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");
						
							host.TagName = auxiliarClass.ReadDefaultStringAtribute(reader,"TagName");

							host.Activate = auxiliarClass.ReadDefaultBoolAtribute(reader,"Activate");

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "OperatingCurrent");
							range.HostOperatingCurrentMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.HostOperatingCurrentMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							host.OperatingCurrent = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							// Only the Default value at index 2 is kept; Min and Max are read and
							// dropped.
							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "UtpMin");
							host.UtpMin = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							host.Terminator = auxiliarClass.ReadDefaultBoolAtribute(reader,"Terminator");

							host.Redundant = auxiliarClass.ReadDefaultBoolAtribute(reader,"Redundant");

						reader.ReadEndElement();
						
						// Skip Output section for host
						reader.ReadStartElement("Output");
						reader.ReadEndElement();

					//Skip end for Host section
					reader.ReadEndElement();
				}

				//Skip end for Hosts section
				reader.ReadEndElement();

				int powerSupliesCount = auxiliarClass.ReadCount(reader,"PowerSupplies");

				for(int i=0;i<powerSupliesCount;i++)
				{
					// A new object on each pass keeps the list entries separate, but the power
					// supply ranges below are still overwritten by each entry.
					powerSupply = new PowerSupplyObject();

					reader.ReadStartElement("PowerSupply");

						reader.ReadStartElement("Input");

							powerSupply.Type = auxiliarClass.ReadDefaultStringAtribute(reader,"Type");								

							auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");

							powerSupply.TagName = auxiliarClass.ReadDefaultStringAtribute(reader,"TagName");

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "IdleVoltage");
							range.PowerSupplyIdleVoltageMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.PowerSupplyIdleVoltageMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							powerSupply.IdleVoltage = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "NominalCurrent");
							range.PowerSupplyNominalCurrentMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.PowerSupplyNominalCurrentMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							powerSupply.NominalCurrent = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "SourceResistance");
							powerSupply.SourceResistance = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							powerSupply.Terminator = auxiliarClass.ReadDefaultBoolAtribute(reader,"Terminator");

							powerSupply.HostMasterIntegrated = auxiliarClass.ReadDefaultBoolAtribute(reader,"HostMasterIntegrated");

							powerSupply.Redundant = auxiliarClass.ReadDefaultBoolAtribute(reader,"Redundant");

						reader.ReadEndElement();
						
						// Skip Output section for power supply
						reader.ReadStartElement("Output");
						reader.ReadEndElement();

					//Skip end for PowerSupply section
					reader.ReadEndElement();

					aPowerSypplyTypes.Add(powerSupply); 
					// The field is released once the list holds the object, so after a read with
					// at least one supply the powerSupply field is null.
					powerSupply = null;
				}

				//Skip end for PowerSupplies section
				reader.ReadEndElement();

				int trunkParticipantsCount = auxiliarClass.ReadCount(reader,"TrunkParticipants");

				for(int i=0;i<trunkParticipantsCount;i++)
				{
					trunkParticipants = new TrunkParticipantsObject();

					reader.ReadStartElement("TrunkParticipant");

						reader.ReadStartElement("Input");

							trunkParticipants.Type = auxiliarClass.ReadDefaultStringAtribute(reader,"Type");								

							trunkParticipants.Description = auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");

							// This is an exact, case-sensitive match; any other TypeGroup leaves
							// IsDiDoBox at its default.
							if(auxiliarClass.ReadDefaultStringAtribute(reader,"TypeGroup")=="DI-DO Box")
							{
								trunkParticipants.IsDiDoBox = true;
							}

							trunkParticipants.TagName = auxiliarClass.ReadDefaultStringAtribute(reader,"TagName");

							trunkParticipants.Terminator = auxiliarClass.ReadDefaultBoolAtribute(reader,"Terminator");

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "UtpMin");
							trunkParticipants.UtpMin = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							// The cast truncates toward zero, so "3.9" becomes 3.
							trunkParticipants.NrSpur = (int)auxiliarClass.ReadDefaultOneAtribute(reader,"NrSpurs");

						reader.ReadEndElement();
						
						// Skip Output section for trunk participant
						reader.ReadStartElement("Output");
						reader.ReadEndElement();

						// Start Equition ...

						reader.ReadStartElement("Equations");

							reader.ReadStartElement("Current");
								
								// One constants object per participant, tagged with the
								// participant Type so the range object can tie the constants to
								// that participant; A and B are truncated to int.
								ItpEqautionConstants itpConstants = new ItpEqautionConstants();

								itpConstants.ParentName = trunkParticipants.Type;

								itpConstants.ConstantA = (int)auxiliarClass.ReadDefaultOneAtribute(reader, "A");
								itpConstants.ConstantB = (int)auxiliarClass.ReadDefaultOneAtribute(reader, "B");
								itpConstants.ConstantIBiasPrim = auxiliarClass.ReadDefaultOneAtribute(reader, "IbiasPrim");
								itpConstants.ConstantUDropPrim = auxiliarClass.ReadDefaultOneAtribute(reader, "UdropPrim");
								itpConstants.ConstantK = auxiliarClass.ReadDefaultOneAtribute(reader, "K");
								itpConstants.ConstantRPr = auxiliarClass.ReadDefaultOneAtribute(reader, "Rpr");
								itpConstants.ConstantIBiasSek = auxiliarClass.ReadDefaultOneAtribute(reader, "IbiasSek");
								itpConstants.ConstantRSec = auxiliarClass.ReadDefaultOneAtribute(reader, "Rsek");
								itpConstants.ConstantUSek = auxiliarClass.ReadDefaultOneAtribute(reader, "Usek");
								itpConstants.ConstantUDropSek = auxiliarClass.ReadDefaultOneAtribute(reader, "UdropSek");
								itpConstants.SumOfCurrent = auxiliarClass.ReadDefaultOneAtribute(reader ,"SumCurrentIs");

								range.AddConstantsItp(itpConstants);
								
							reader.ReadEndElement();

							reader.ReadStartElement("Voltage");

								UsEquationConstants usConstants = new UsEquationConstants();

								usConstants.ParentName = trunkParticipants.Type;
							
								// A, K and B are truncated to int, while Uk and Rk keep their
								// fractional part.
								usConstants.ConstantA = (int)auxiliarClass.ReadDefaultOneAtribute(reader ,"A");
								usConstants.ConstantK = (int)auxiliarClass.ReadDefaultOneAtribute(reader ,"K");
								usConstants.ConstantUk = auxiliarClass.ReadDefaultOneAtribute(reader ,"Uk");
								usConstants.ConstantB = (int)auxiliarClass.ReadDefaultOneAtribute(reader ,"B");
								usConstants.ConstantRk = auxiliarClass.ReadDefaultOneAtribute(reader ,"Rk");

								range.AddConstantsUs(usConstants);

							reader.ReadEndElement();

						reader.ReadEndElement();

						//Stop Equition ...
					//Skip end for trunk participant section
					reader.ReadEndElement();
					// The entry is added only after its equations are read, so the list never
					// holds a participant whose constants failed to load.
					aTrunkParticipantsTypes.Add(trunkParticipants);
				}

				//Skip end for TrunkParticipants section
				reader.ReadEndElement();

				int fieldDevicesCount = auxiliarClass.ReadCount(reader,"FieldDevices");

				for(int i=0;i<fieldDevicesCount;i++)
				{
					// Like hosts, every FieldDevice element overwrites the single fieldDevice
					// default and the field device ranges.
					reader.ReadStartElement("FieldDevice");

						reader.ReadStartElement("Input");

							auxiliarClass.ReadDefaultStringAtribute(reader,"Type");								

							auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");

							fieldDevice.TagName = auxiliarClass.ReadDefaultStringAtribute(reader,"TagName");

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "Load");
							range.FieldDeviceOperatingCurrentMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.FieldDeviceOperatingCurrentMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							fieldDevice.OperatingCurrent = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "SpurCableType");
							range.FieldDeviceCableTypeMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.FieldDeviceCableTypeMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							fieldDevice.SpurCableType = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "SpurLength");
							// Length limits and the default must be whole numbers: "100.5" throws
							// FormatException here, while Load and SpurCableType accept decimals
							// written with a point.
							range.FieldDeviceCableLengthMin = Convert.ToInt32((string)(aAtributes[0]));
							range.FieldDeviceCableLengthMax = Convert.ToInt32((string)(aAtributes[1]));
							fieldDevice.SpurCableLength = Convert.ToInt32((string)(aAtributes[2]));

						reader.ReadEndElement();

						// Skip Output section for field device
						reader.ReadStartElement("Output");
						reader.ReadEndElement();

					//Skip end for FieldDevice section
					reader.ReadEndElement();
				}

				//Skip end for FieldDevices section
				reader.ReadEndElement();

				int cablesCount = auxiliarClass.ReadCount(reader,"Cables");

				for(int i=0;i<cablesCount;i++)
				{
					reader.ReadStartElement("Cable");

						reader.ReadStartElement("Input");

							// Here Type is numeric with Min and Max, unlike the string Type of the
							// other sections; the last Cable element sets the cable defaults and
							// ranges.
							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "Type");
							range.CableFragmentCableTypeMin = Convert.ToDouble((string)(aAtributes[0]), CultureInfo.InvariantCulture);
							range.CableFragmentCableTypeMax = Convert.ToDouble((string)(aAtributes[1]), CultureInfo.InvariantCulture);
							cable.Type = Convert.ToDouble((string)(aAtributes[2]), CultureInfo.InvariantCulture);

							auxiliarClass.ReadDefaultStringAtribute(reader,"TypeDescription");

							aAtributes = auxiliarClass.ReadDefaultAtribute(reader, "Length");
							range.CableFragmentLengthMin = Convert.ToInt32((string)(aAtributes[0]));
							range.CableFragmentLengthMax = Convert.ToInt32((string)(aAtributes[1]));
							cable.Length = Convert.ToInt32((string)(aAtributes[2]));

						reader.ReadEndElement();

						// Skip Output section for cable
						reader.ReadStartElement("Output");
						reader.ReadEndElement();

					//Skip end for Cable section
					reader.ReadEndElement();
				}

				//Skip end for Cables section
				reader.ReadEndElement();
			
			}
			catch(System.Exception e)
			{
				// The exception goes on to the caller after finally closes the reader; whatever
				// was filled in before the failure stays in the lists and defaults.
				error = false;
				throw e;
			}
			finally
			{
				// Runs on both the success and the failure path, so the file is released either
				// way.
				reader.Close();
			}
				
			return error;
		}
	}
}
