/*
 * Builds a segment's object lists directly from the catalogue defaults, without any form, so tests
 * can run the TechnicalModule calculation on known inputs. The constructor sets the culture, reads
 * the catalogue from the startup path, sets the topology and fills every list. SetTP then swaps in
 * a catalogue coupler and sets its spur flags. Calculate hands the lists to the module and runs
 * it. The Copy methods build new objects so edits do not touch catalogue entries. The assembly
 * attribute runs tests one at a time, since they set the thread culture.
 */
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using _9499.TM;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace _9499.Tests
{
	/// <summary>
	/// A segment built from the shipped catalogue's defaults the way Doc.NewDocument builds it:
	/// 1 label, 5 cables, 48 field devices, host, power supply and 4 trunk participants.
	/// </summary>
	public class Segment
	{
		public TechnicalModule TM = new TechnicalModule();
		public ArrayList Labels = new ArrayList(), Cables = new ArrayList(), FieldDevices = new ArrayList(),
			Hosts = new ArrayList(), PowerSupplies = new ArrayList(), TrunkParticipants = new ArrayList();

		public Segment(string topology, string culture = "")
		{
			// The default empty name gives the invariant culture; a culture name lets tests check
			// number formatting under that culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
			TM.ProjectPath = Application.StartupPath;
			TM.ReadCatalogFile();
			TM.Topology = topology;
			SegmentLabelObject db = TM.DefaultSegmentLabel;
			SegmentLabelObject label = new SegmentLabelObject();
			label.DefaultFieldDeviceLoad = db.DefaultFieldDeviceLoad;
			label.DefaultFieldDeviceMinVoltage = db.DefaultFieldDeviceMinVoltage;
			label.DefaultSpurLength = db.DefaultSpurLength;
			label.MaxAvailableTemperature = db.MaxAvailableTemperature;
			// Short-circuit checking is always "No" here, whatever the catalogue default says.
			label.SpurShortCircuitChecking = "No";
			label.SpurCableType = db.SpurCableType;
			label.TrunkCableType = db.TrunkCableType;
			label.MeasureSystem = db.MeasureSystem;
			Labels.Add(label);
			for (int i = 0; i < 5; i++)
			{
				CableFragmentObject cable = new CableFragmentObject();
				cable.Length = TM.DefaultCableFragment.Length;
				cable.Type = db.TrunkCableType;
				Cables.Add(cable);
			}
			// Field devices are addressed as tp * 12 + spur, e.g. TP 2, spur 5 is index 29.
			for (int i = 0; i < TechnicalModule.MaxCountOfSpurs; i++)
			{
				FieldDeviceObject fd = new FieldDeviceObject();
				fd.SpurCableType = db.SpurCableType;
				fd.OperatingCurrent = TM.DefaultFieldDevice.OperatingCurrent;
				fd.SpurCableLength = db.DefaultSpurLength;
				FieldDevices.Add(fd);
			}
			HostObject dh = TM.DefaultHost, host = new HostObject();
			host.OperatingCurrent = dh.OperatingCurrent;
			host.UtpMin = dh.UtpMin;
			host.Terminator = dh.Terminator;
			Hosts.Add(host);
			// The supply is a copy of the first catalogue supply type.
			PowerSupplies.Add(Copy((PowerSupplyObject)TM.PowerSupplyTypes[0]));
			for (int i = 0; i < 4; i++)
			{
				TrunkParticipants.Add(Copy(TM.DefaultTrunkParticipant));
			}
		}

		public SegmentLabelObject Label { get { return (SegmentLabelObject)Labels[0]; } }
		public HostObject Host { get { return (HostObject)Hosts[0]; } }
		public PowerSupplyObject PowerSupply { get { return (PowerSupplyObject)PowerSupplies[0]; } }
		public TrunkParticipantsObject TP(int i) { return (TrunkParticipantsObject)TrunkParticipants[i]; }
		public FieldDeviceObject FD(int tp, int spur) { return (FieldDeviceObject)FieldDevices[tp * 12 + spur]; }
		public CableFragmentObject Cable(int i) { return (CableFragmentObject)Cables[i]; }

		public static PowerSupplyObject Copy(PowerSupplyObject t)
		{
			PowerSupplyObject ps = new PowerSupplyObject();
			ps.Type = t.Type; ps.IdleVoltage = t.IdleVoltage; ps.NominalCurrent = t.NominalCurrent;
			ps.SourceResistance = t.SourceResistance; ps.Terminator = t.Terminator;
			ps.HostMasterIntegrated = t.HostMasterIntegrated; ps.Redundant = t.Redundant;
			return ps;
		}

		public static TrunkParticipantsObject Copy(TrunkParticipantsObject t)
		{
			TrunkParticipantsObject tp = new TrunkParticipantsObject();
			tp.Type = t.Type; tp.Description = t.Description; tp.IsDiDoBox = t.IsDiDoBox;
			tp.NrSpur = t.NrSpur; tp.UtpMin = t.UtpMin; tp.Terminator = t.Terminator;
			return tp;
		}

		/// <summary>
		/// Sets trunk participant i to a catalogue type, active with its first `spurs` spurs on,
		/// as the trunk participant control does.
		/// </summary>
		public void SetTP(int i, string type, int spurs, bool terminator)
		{
			// If no catalogue type matches, the entry stays unchanged; if several match, the last
			// one wins.
			foreach (TrunkParticipantsObject t in TM.TrunkParticipantsTypes)
			{
				if (t.Type == type)
				{
					TrunkParticipantsObject tp = Copy(t);
					tp.IsActive = true;
					tp.Terminator = terminator;
					TrunkParticipants[i] = tp;
				}
			}
			// With spurs 2 on a 4-spur coupler, spurs 0 and 1 become active and 0 to 3 visible;
			// the rest of the 12 slots are inactive and hidden.
			for (int s = 0; s < 12; s++)
			{
				FD(i, s).Activate = s < spurs;
				FD(i, s).Visible = s < TP(i).NrSpur;
			}
		}

		public void Calculate()
		{
			// The current lists are handed over on every call, so edits made after construction or
			// by SetTP are included.
			TM.CableFragmentList = Cables;
			TM.FieldDeviceList = FieldDevices;
			TM.HostList = Hosts;
			TM.PowerSupplyList = PowerSupplies;
			TM.SegmentLabelList = Labels;
			TM.TrunkParticipantsList = TrunkParticipants;
			TM.Calculate();
		}
	}
}
