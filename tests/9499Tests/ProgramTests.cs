/*
 * Drives the application's main window through its controls in xUnit tests. Each test gets a fresh
 * MainForm, opens projects through Doc, and edits child controls that the Ui helpers find by name.
 * It then reads results back from the document getters, the error list or the report text. The
 * constructor shows the form under the invariant culture, so number texts such as "16.0" compare
 * the same on any machine. Dispose clears each child's dirty flag before closing, so no save
 * prompt blocks, and then writes back the catalogue text read when the instance was built, because
 * saving a project rewrites that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _9499.GUI;
using _9499.TM;
using View = _9499.GUI.View;
using Xunit;

namespace _9499.Tests
{
	public class ProgramTests : IDisposable
	{
		/// <summary>
		/// Catalogue description of a four-spur coupler used by several tests; SaveOpenAndClose
		/// also replaces this exact text in a saved file to check how an unlisted description is
		/// opened.
		/// </summary>
		const string FourSpurs = "9411/11-2..-30 FDC Ex e-Ex e, 4 Spurs";
		readonly MainForm main = new MainForm();
		/// <summary>
		/// Snapshot of the catalogue file taken per test instance and written back in Dispose,
		/// since SaveDocument changes the file (the save test finds Default="Yes" in it).
		/// </summary>
		readonly string catalogue = File.ReadAllText(MainForm.ApplicationCatalogFileName);

		static ProgramTests()
		{
			// An exception in an event handler fails the test instead of opening a dialog.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
		}

		public ProgramTests()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			main.Show();
		}

		public void Dispose()
		{
			// Every child's IsDirty must be false first; otherwise Close asks whether to save, as
			// SaveOpenAndClose shows when the answer Cancel keeps the window open.
			foreach (Form child in main.MdiChildren)
			{
				((View)child).Document.IsDirty = false;
			}
			main.Close();
			File.WriteAllText(MainForm.ApplicationCatalogFileName, catalogue);
		}

		/// <summary>
		/// Opens a new document of the given topology on the shared main form, fails the test
		/// unless NewDocument returns enumOK, and returns the view that document owns.
		/// </summary>
		View NewProject(string topology)
		{
			Doc doc = new Doc(main, topology);
			Assert.Equal(RetCodeEnum.enumOK, doc.NewDocument());
			return doc.View;
		}

		/// <summary>
		/// Flattens each row of listView1 into "source | severity | message"; an empty middle
		/// column yields "|  |", which the assertions spell out.
		/// </summary>
		static string[] ErrorList(View view)
		{
			return Ui.Find<ListView>(view, "listView1").Items.Cast<ListViewItem>()
				.Select(i => i.Text + " | " + i.SubItems[1].Text + " | " + i.SubItems[2].Text).ToArray();
		}

		/// <summary>
		/// tp is 1-based like the control names trunkParticipiants1 to trunkParticipiants4; the
		/// coupler type is chosen by its exact catalogue description rather than by position.
		/// </summary>
		static void ChooseTP(View view, int tp, string description)
		{
			ComboBox type = Ui.Find<ComboBox>(Ui.Find<Control>(view, "trunkParticipiants" + tp), "TPType");
			type.SelectedIndex = type.FindStringExact(description);
		}

		/// <summary>
		/// Both numbers are 1-based control suffixes while the document getters are 0-based, so
		/// Spur(view, 1, 3) edits the device read back by GetFieldDeviceData(2).
		/// </summary>
		static Control Spur(View view, int tp, int spur)
		{
			return Ui.Find<Control>(Ui.Find<Control>(view, "trunkParticipiants" + tp), "fieldDeviceControl" + spur);
		}

		/// <summary>
		/// Selecting tab 0 and then tab 1 makes the selection change to tab 1 even when it was
		/// already selected, before the report text is read.
		/// </summary>
		static string Report(View view)
		{
			view.SelectedTabPageIndex = 0;
			view.SelectedTabPageIndex = 1;
			return Ui.Find<RichTextBox>(view, "richListScreen").Text;
		}

		[Fact]
		public void StartShowsMenuAndStatusBar()
		{
			// Menu texts keep their '&' mnemonic markers.
			Assert.Equal(new[] { "&File", "&View", "&Window" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray());
			Assert.True(main.IsMdiContainer);
			Assert.NotNull(Ui.Find<StatusBar>(main, "statusBar1"));
		}

		[Fact]
		public void NewProjectsShowTheirSegmentScreenAndAreComputed()
		{
			View ff = NewProject(Doc.TopologyFF);
			foreach (string name in new[] { "segment2", "host1", "powerSupply1", "trunkParticipiants1", "trunkParticipiants4" })
			{
				Assert.NotNull(Ui.Find<Control>(ff, name));
			}
			// A new FF project has no active trunk participant, so that warning is its only row.
			Assert.Equal(new[] { "Segment | Warning | No trunk participant is active." }, ErrorList(ff));

			View pa = NewProject(Doc.TopologyPA);
			// A PA project has no host control, its supply box is captioned as a coupling device,
			// and its segment result starts as WARNING.
			Assert.Null(Ui.Find<Control>(pa, "host1"));
			Assert.Equal("Coupling Device", Ui.Find<Control>(Ui.Find<Control>(pa, "powerSupply1"), "caption").Text);
			Assert.Equal("WARNING", pa.Document.GetSegmentLabelData(0).FieldbusSegment);
		}

		[Fact]
		public void CouplerAndFieldDeviceEditsRecalculate()
		{
			View view = NewProject(Doc.TopologyFF);
			ChooseTP(view, 1, FourSpurs);
			Control tp = Ui.Find<Control>(view, "trunkParticipiants1");
			Assert.True(Ui.Find<Control>(tp, "Actual_Voltage").Visible);
			// Voltages are checked against ranges, not exact values, so catalogue figures can vary
			// without breaking the test.
			Assert.InRange(Convert.ToDouble(Ui.Find<Control>(tp, "Actual_Voltage").Text), 20, 28);
			Assert.InRange(Convert.ToDouble(Ui.Find<Control>(Spur(view, 1, 4), "voltage").Text), 9, 28);
			string[] ok = ErrorList(view);
			Assert.Single(ok);
			Assert.StartsWith("Segment | OK | ", ok[0]);

			// The last coupler without its terminator is an error, so no OK row stands beside it.
			CheckBox terminator = Ui.Find<CheckBox>(tp, "terminator");
			terminator.Checked = false;
			Assert.Equal(new[] { "TP1 | Error | No terminator is set: the last active trunk participant needs one." }, ErrorList(view));
			terminator.Checked = true;

			NumericTextBox emptied = Ui.Find<NumericTextBox>(Spur(view, 1, 3), "spurCurrent");
			// An emptied current box is shown as "0" and stored as 0 for spur 3 of TP 1, which
			// adds a row for that spur.
			Ui.Type(emptied, "");
			Assert.Equal("0", emptied.Text);
			Assert.Equal(0, view.Document.GetFieldDeviceData(2).OperatingCurrent);
			Assert.Contains(ErrorList(view), e => e.StartsWith("TP 1 - Spur 3 |  | "));

			NumericTextBox load = Ui.Find<NumericTextBox>(Spur(view, 1, 2), "spurCurrent");
			// KeyRefused reports whether the box rejects a typed character: letters are refused,
			// digits accepted.
			Assert.True(Ui.KeyRefused(load, 'a'));
			Assert.False(Ui.KeyRefused(load, '5'));
			Ui.Type(load, "150");
			Assert.Equal(150, view.Document.GetFieldDeviceData(1).OperatingCurrent);
			Assert.Contains("TP 1 - Spur 2 |  | The field device load is out of range.", ErrorList(view));
			// The error provider is a private field of FieldDeviceControl, read by reflection to
			// check that the load box carries an error text.
			Assert.NotEqual("", ((ErrorProvider)typeof(FieldDeviceControl).GetField("errorProvider1",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Spur(view, 1, 2))).GetError(load));
			Assert.Equal("ERROR", view.Document.GetSegmentLabelData(0).FieldbusSegment);

			CheckBox spur4 = Ui.Find<CheckBox>(Spur(view, 1, 4), "spurName");
			spur4.Checked = false;
			// Unchecking spur 4 deactivates field device index 3.
			Assert.False(view.Document.GetFieldDeviceData(3).Activate);

			// A 12-spur coupler shows its spur-current reserve: 160 mA less 12 spurs of 12 mA.
			View twelve = NewProject(Doc.TopologyFF);
			// Index 1 of spurShortCircuit is set before the coupler is chosen; the reserve label
			// is checked below for visibility and value.
			Ui.Find<ComboBox>(Ui.Find<Control>(twelve, "segment2"), "spurShortCircuit").SelectedIndex = 1;
			ChooseTP(twelve, 1, "9411/21-2..-41 FDC, 12 Spurs");
			Ui.Type(Ui.Find<Control>(Ui.Find<Control>(twelve, "host1"), "cableLength"), "10");
			Control reserve = Ui.Find<Control>(Ui.Find<Control>(twelve, "trunkParticipiants1"), "nlabelAROSCValue");
			Assert.True(reserve.Visible);
			Assert.Equal("16.0", reserve.Text);
		}

		[Fact]
		public void CableHostAndSupplyEditsRecalculate()
		{
			View view = NewProject(Doc.TopologyFF);
			ChooseTP(view, 1, FourSpurs);
			// TP 1 sits behind cable fragment 1 (the host uses fragment 0, as checked further
			// down), so a 1000 m cable lowers its actual voltage.
			double before = view.Document.GetTrunkParticipantsData(0).ActualVoltage;
			Ui.Type(Ui.Find<Control>(Ui.Find<Control>(view, "trunkParticipiants1"), "cableLength"), "1000");
			Assert.Equal(1000, view.Document.GetCableFragmentData(1).Length);
			Assert.True(view.Document.GetTrunkParticipantsData(0).ActualVoltage < before);

			Control host = Ui.Find<Control>(view, "host1");
			Ui.Type(Ui.Find<Control>(host, "cableLength"), "90");
			Assert.Equal(90, view.Document.GetCableFragmentData(0).Length);
			// A terminator on both host and power supply is an error; it is cleared again so the
			// later checks are not affected.
			Ui.Find<CheckBox>(host, "terminator").Checked = true;
			Assert.Contains("Host |  | Host and power supply both have a terminator.", ErrorList(view));
			Ui.Find<CheckBox>(host, "terminator").Checked = false;

			Control supply = Ui.Find<Control>(view, "powerSupply1");
			// Supply type index 1 fills in its catalogue values, 30 V idle and 5 source
			// resistance.
			Ui.Find<ComboBox>(supply, "psType").SelectedIndex = 1;
			Assert.Equal(30, view.Document.GetPowerSupplyData(0).IdleVoltage);
			Assert.Equal(5, view.Document.GetPowerSupplyData(0).SourceResistance);
			// A 20 mA nominal current is below what the segment draws, which yields the supply
			// error row.
			Ui.Type(Ui.Find<Control>(supply, "nominalCurrent"), "20");
			Assert.Contains(ErrorList(view), e => e.StartsWith("Power supply |  | ") && e.EndsWith("more than the nominal current of the power supply."));
		}

		[Fact]
		public void SegmentLabelEditsUnitsDefaultsAndResult()
		{
			View view = NewProject(Doc.TopologyFF);
			Doc doc = view.Document;
			Control label = Ui.Find<Control>(view, "segment2");
			Ui.Type(Ui.Find<Control>(label, "projectName"), "Plant 7");
			Assert.Equal("Plant 7", doc.GetSegmentLabelData(0).ProjectName);

			// Imperial changes only the displayed units: 30 m shows as 98.4 ft, 40 °C as 104 °F,
			// 100 m as 328.1 ft, while the stored DefaultSpurLength stays 30.
			Ui.Find<ComboBox>(label, "measureSystem").SelectedIndex = 1;
			Assert.Equal("98.4", Ui.Find<Control>(label, "spurLength").Text);
			Assert.Equal("104", Ui.Find<Control>(label, "temperature").Text);
			Assert.Equal("328.1", Ui.Find<Control>(Ui.Find<Control>(view, "trunkParticipiants1"), "cableLength").Text);
			Assert.Equal(30, doc.GetSegmentLabelData(0).DefaultSpurLength);
			Ui.Find<ComboBox>(label, "measureSystem").SelectedIndex = 0;

			// The load is typed before the coupler is chosen, so its new spurs take 20 mA;
			// standardValues then resets the default to 12 and updates the existing device too.
			Ui.Type(Ui.Find<Control>(label, "fdLoad"), "20");
			ChooseTP(view, 1, FourSpurs);
			Assert.Equal(20, doc.GetFieldDeviceData(0).OperatingCurrent);
			Ui.Find<Button>(label, "standardValues").PerformClick();
			Assert.Equal(12, doc.GetSegmentLabelData(0).DefaultFieldDeviceLoad);
			Assert.Equal(12, doc.GetFieldDeviceData(0).OperatingCurrent);

			Ui.Find<ComboBox>(label, "spurShortCircuit").SelectedIndex = 0;
			Assert.Equal("Yes", doc.GetSegmentLabelData(0).SpurShortCircuitChecking);
			Assert.StartsWith("Segment | OK | The segment check, with every spur short-circuited", ErrorList(view)[0]);

			// A 30 V field device minimum turns the segment to ERROR, and the report then shows NA
			// for the actual voltage.
			Ui.Type(Ui.Find<Control>(label, "fdMinVoltage"), "30");
			Assert.Equal("ERROR", Ui.Find<Control>(label, "fieldbusSegment").Text);
			Assert.True(((SegmentLabelControl)label).IsError);
			Assert.Contains("Actual voltage\tNA", Report(view));
		}

		[Fact]
		public void ReportShowsTheEnteredValues()
		{
			View view = NewProject(Doc.TopologyFF);
			ChooseTP(view, 1, FourSpurs);
			string report = Report(view);
			foreach (string text in new[] { "Segment properties", "Max. ambient temperature\t40 °C", "Check results", "Segment overview",
				"Trunk section 0", "Cable type\tType A 44 Ohm/km (loop)", "Length\t100 m", "Segment details", FourSpurs, "Spur 4" })
			{
				Assert.Contains(text, report);
			}
			// The unit system is changed on the data alone, without the combo box, and the
			// regenerated report follows it.
			view.Document.GetSegmentLabelData(0).MeasureSystem = Doc.ImperialAsString;
			Assert.Contains("Max. ambient temperature\t104 °F", Report(view));
		}

		[Fact]
		public void SaveOpenAndClose()
		{
			View view = NewProject(Doc.TopologyFF);
			ChooseTP(view, 1, FourSpurs);
			Ui.Type(Ui.Find<Control>(Spur(view, 1, 3), "spurCurrent"), "17");
			Doc doc = view.Document;
			string file = Path.Combine(Path.GetTempPath(), "segment-test.seg");
			Assert.True(doc.SaveDocument(file));
			Assert.False(doc.IsDirty);
			// Saving also rewrites the catalogue file, which is why Dispose restores it.
			Assert.Contains("Default=\"Yes\"", File.ReadAllText(MainForm.ApplicationCatalogFileName));

			Doc opened = new Doc(main, "");
			Assert.Equal(RetCodeEnum.enumOK, opened.OpenDocument(file));
			Assert.Equal(17, opened.GetFieldDeviceData(2).OperatingCurrent);
			Assert.Equal("OK", opened.GetSegmentLabelData(0).FieldbusSegment);
			// The reopened file is recalculated to the same actual voltage as the saved document.
			Assert.Equal(doc.GetTrunkParticipantsData(0).ActualVoltage, opened.GetTrunkParticipantsData(0).ActualVoltage);

			// A coupler description that the catalogue does not list opens as the entry of its type.
			File.WriteAllText(file, File.ReadAllText(file).Replace(FourSpurs, "9411/11-2..-30 FDC"));
			Doc renamed = new Doc(main, "");
			Assert.Equal(RetCodeEnum.enumOK, renamed.OpenDocument(file));
			Assert.Equal(FourSpurs, Ui.Find<ComboBox>(Ui.Find<Control>(renamed.View, "trunkParticipiants1"), "TPType").Text);
			Assert.Equal(17, renamed.GetFieldDeviceData(2).OperatingCurrent);

			// An unknown supply type makes OpenDocument return its own error code instead of
			// enumOK.
			File.WriteAllText(file, File.ReadAllText(file).Replace("Power Supply 28 V", "Unknown Supply"));
			Assert.Equal(RetCodeEnum.enumErrorUsedUnknownPowerSupply, new Doc(main, "").OpenDocument(file));

			// A value typed into the focused box, not yet validated, reaches the document when the
			// program is closed; the save prompt, answered Cancel, keeps the window open.
			Control current = Ui.Find<Control>(Ui.Find<Control>(view, "host1"), "operatingCurrent");
			view.ActiveControl = current;
			current.Text = "15";
			// The answer is set before Close so that the save prompt raised by the dirty document
			// is answered Cancel.
			Ui.AnswerMessageBox("Cancel");
			main.Close();
			Assert.False(view.IsDisposed);
			Assert.True(doc.IsDirty);
			Assert.Equal(15, doc.GetHostData(0).OperatingCurrent);

			// With the flag cleared the view closes without a prompt, and a second Close then
			// leaves the main form with no children.
			doc.IsDirty = false;
			view.Close();
			Assert.True(view.IsDisposed);
			main.Close();
			Assert.Empty(main.MdiChildren);
		}

		[Fact]
		public void OpensAFileOfAnOlderVersion()
		{
			// The old file names coupler type 9411/10-2..-30 and no unit system; it opens as
			// 9411/11-2..-30, Metric, with devices 0 to 3 active and device 8 inactive.
			string file = Path.Combine(Path.GetTempPath(), "segment-old.seg");
			File.WriteAllText(file, OldProject());
			Doc doc = new Doc(main, "");
			Assert.Equal(RetCodeEnum.enumOK, doc.OpenDocument(file));
			Assert.Equal("9411/11-2..-30", doc.GetTrunkParticipantsData(0).Type);
			Assert.Equal("Metric", doc.GetSegmentLabelData(0).MeasureSystem);
			Assert.True(doc.GetFieldDeviceData(3).Activate);
			Assert.False(doc.GetFieldDeviceData(8).Activate);
			Assert.Equal("OK", doc.GetSegmentLabelData(0).FieldbusSegment);
		}

		[Fact]
		public void StatusBarShowsTheFieldUnderTheMouse()
		{
			View view = NewProject(Doc.TopologyFF);
			// Raise calls the protected OnMouseHover by name; panel 0 then shows the field's hint
			// with the host's default 10 mA.
			Ui.Raise(Ui.Find<Control>(Ui.Find<Control>(view, "host1"), "operatingCurrent"), "OnMouseHover", EventArgs.Empty);
			Assert.Equal("Operating current of the host: 10 mA", Ui.Find<StatusBar>(main, "statusBar1").Panels[0].Text);
		}

		/// <summary>
		/// A project file as version 2.2 wrote it: no Editor, MeasureSystem, Terminator or
		/// Redundant, 8 spurs per coupler, and an old coupler type.
		/// </summary>
		static string OldProject()
		{
			System.Text.StringBuilder x = new System.Text.StringBuilder();
			x.Append("<Project Name=\"old\" Topology=\"FF\" Version=\"2.2.0\"><SegmentLabel><Input>");
			foreach (string e in new[] { "ProjectName=Old", "SegmentName=S1", "TrunkCableType=44", "SpurCableType=44", "EnviromentTemperature=40",
				"DefaultFDLoad=12", "DefaultSpurLength=30", "FDMinVoltage=9", "SpurShortCircuitChecking=No", "Comments=" })
			{
				// Each "Name=Value" pair becomes an element with a Value attribute; "Comments="
				// gives an empty value.
				x.AppendFormat("<{0} Value=\"{1}\"/>", e.Split('=')[0], e.Split('=')[1]);
			}
			x.Append("</Input><Output><Time Value=\"01/02/2006\"/><FieldbusSegment Value=\"OK\"/></Output></SegmentLabel>");
			x.Append("<Hosts Count=\"1\"><Host><Input><Type Value=\"Host\"/><TagName Value=\"H\"/><Activate Value=\"True\"/><OperatingCurrent Value=\"10\"/></Input><Output><Voltage Value=\"0\"/><Current Value=\"0\"/></Output></Host></Hosts>");
			x.Append("<PowerSupplies Count=\"1\"><PowerSupply><Input><Type Value=\"Power Supply 28 V\"/><TagName Value=\"PS\"/><IdleVoltage Value=\"28\"/><NominalCurrent Value=\"500\"/><SourceResistance Value=\"0\"/><Terminator Value=\"True\"/><HostMasterIntegrated Value=\"False\"/></Input><Output><Voltage Value=\"0\"/><Current Value=\"0\"/></Output></PowerSupply></PowerSupplies>");
			x.Append("<TrunkParticipants Count=\"4\">");
			for (int i = 0; i < 4; i++)
			{
				string type = (i == 0) ? "9411/10-2..-30" : "not active";
				// The bool argument formats as True or False, so only the first coupler has a
				// terminator.
				x.AppendFormat("<TrunkParticipant><Input><Type Value=\"{0}\"/><TypeDescription Value=\"{0}\"/><TagName Value=\"\"/><Terminator Value=\"{1}\"/></Input><Output><Voltage Value=\"0\"/><Current Value=\"0\"/></Output></TrunkParticipant>", type, i == 0);
			}
			x.Append("</TrunkParticipants><FieldDevices Count=\"32\">");
			for (int i = 0; i < 32; i++)
			{
				// 32 devices are 4 couplers of 8 spurs; Activate is True for InputPosition 0 to 3
				// only.
				x.AppendFormat("<FieldDevice Parent=\"TP\" InputPosition=\"{0}\"><Input><Activate Value=\"{1}\"/><OperatingCurrent Value=\"12\"/><CableType Value=\"44\"/><CableLength Value=\"30\"/><Tag Value=\"FD{0}\"/></Input><Output><Voltage Value=\"0\"/></Output></FieldDevice>", i, i < 4);
			}
			x.Append("</FieldDevices><Cables Count=\"5\">");
			for (int i = 0; i < 5; i++)
			{
				// Five identical trunk cables of type 44, 100 long, with an empty Parent.
				x.Append("<Cable Parent=\"\"><Input><Type Value=\"44\"/><Length Value=\"100\"/></Input><Output><Resistance Value=\"0\"/></Output></Cable>");
			}
			x.Append("</Cables></Project>");
			return x.ToString();
		}
	}
}
