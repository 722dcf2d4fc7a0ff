/*
 * Tests the segment calculation end to end. Each test builds a Segment for a topology, adjusts it,
 * runs Calculate, and checks the status text on the label and the error codes gathered on the
 * host, supply, couplers, field devices and cables. Calculated fixes the setup order: construct,
 * swap the supply for PA, place a terminated four-device coupler at position 0, apply the test's
 * change, then calculate. Because the change runs after that default coupler is placed, it can
 * replace it or add couplers. Some tests edit and recalculate one segment to check that errors
 * from an earlier run are not carried over.
 */
using System;
using System.Linq;
using _9499.TM;
using Xunit;

namespace _9499.Tests
{
	public class TechnicalModuleTests
	{
		/// <summary>
		/// Coupler type strings handed to SetTP; the tests fill the first with up to 4 devices and
		/// the second with up to 12.
		/// </summary>
		const string FourSpurs = "9411/11-2..-30";
		const string TwelveSpurs = "9411/21-2..-41";

		/// <summary>
		/// The change may be null. The culture goes straight to the Segment constructor; only the
		/// locale test passes a value, de-DE.
		/// </summary>
		static Segment Calculated(string topology, Action<Segment> change, string culture = "")
		{
			Segment s = new Segment(topology, culture);
			if (topology == "PA")
			{
				// For PA the supply at index 0 becomes a copy of catalogue entry 1, which
				// ReadsTheShippedCatalogue shows has HostMasterIntegrated set.
				s.PowerSupplies[0] = Segment.Copy((PowerSupplyObject)s.TM.PowerSupplyTypes[1]);
			}
			// Arguments are position, coupler type, device count and terminator, as the later
			// tests vary them.
			s.SetTP(0, FourSpurs, 4, true);
			if (change != null)
			{
				change(s);
			}
			// Calculate runs after the change, so each result reflects the test's edits on top of
			// the defaults.
			s.Calculate();
			return s;
		}

		[Fact]
		public void ReadsTheShippedCatalogue()
		{
			Segment s = new Segment("FF");
			// These values pin the shipped catalogue; editing its data fails this test before any
			// calculation test.
			Assert.Equal("Metric", s.TM.DefaultSegmentLabel.MeasureSystem);
			Assert.Equal(44, s.TM.DefaultSegmentLabel.TrunkCableType);
			Assert.Equal(100, s.TM.DefaultCableFragment.Length);
			Assert.Equal(12, s.TM.DefaultFieldDevice.OperatingCurrent);
			Assert.Equal(10, s.TM.DefaultHost.OperatingCurrent);
			Assert.Equal("not active", s.TM.DefaultTrunkParticipant.Type);
			Assert.Equal(28, s.TM.DefaultPowerSupply.IdleVoltage);
			Assert.True(((PowerSupplyObject)s.TM.PowerSupplyTypes[1]).HostMasterIntegrated);
			Assert.Equal(8, s.TM.TrunkParticipantsTypes.Count);
			Assert.Equal(4, s.TM.CableTypes.Count);
			Assert.True(((TrunkParticipantsObject)s.TM.TrunkParticipantsTypes[7]).IsDiDoBox);
		}

		[Theory]
		[InlineData("FF")]
		[InlineData("PA")]
		public void CalculatesASegmentWithOneCoupler(string topology)
		{
			Segment s = Calculated(topology, null);
			Assert.False(s.TM.FoundError);
			Assert.Equal("OK", s.Label.FieldbusSegment);
			for (int spur = 0; spur < 4; spur++)
			{
				// Each of the four device voltages must lie between the label's minimum and the
				// supply's idle voltage.
				Assert.InRange(s.FD(0, spur).VoltageUf, s.Label.DefaultFieldDeviceMinVoltage, s.PowerSupply.IdleVoltage);
			}
			// In FF the supply carries the coupler plus the host; in PA the host current is left
			// out of the sum. The comparison uses 6 decimals.
			double expected = s.TP(0).ActualCurrent + (topology == "FF" ? s.Host.ActualCurrent : 0);
			Assert.Equal(expected, s.PowerSupply.ActualCurrent, 6);
			Assert.True(s.PowerSupply.ActualCurrent > 0);
		}

		[Fact]
		public void ADecimalCommaCultureReadsTheCatalogueAndRoundsAlike()
		{
			// The catalogue writes 0.85 and 0.005 with a point; the solver rounds its steps to 3
			// decimals. A coupler with no spur on squares 0.005 A, which prints as 2.5E-05.
			foreach (Action<Segment> change in new Action<Segment>[] { null, s => s.SetTP(0, FourSpurs, 0, true) })
			{
				Segment point = Calculated("FF", change);
				Segment comma = Calculated("FF", change, "de-DE");
				Assert.Equal("OK", comma.Label.FieldbusSegment);
				Assert.Equal(point.TP(0).ActualCurrent, comma.TP(0).ActualCurrent);
				Assert.Equal(point.TP(0).ActualVoltage, comma.TP(0).ActualVoltage);
				// Holds only if the solver's result is already rounded to 3 decimals.
				Assert.Equal(Math.Round(point.TP(0).ActualCurrent, 3), point.TP(0).ActualCurrent);
			}
		}

		[Fact]
		public void ShortCircuitCheckingReportsCheckCodes()
		{
			// 12 spurs of 13.5 mA: the sum, 162 mA, exceeds the 160 mA of the normal pass; with
			// one spur shorted at 50 mA it is 198.5 mA, over the 190 mA of the short-circuit pass.
			Action<Segment> twelve = s =>
			{
				s.SetTP(0, TwelveSpurs, 12, true);
				for (int i = 0; i < 12; i++) s.FD(0, i).OperatingCurrent = 13.5;
				for (int i = 0; i < 12; i++) s.FD(0, i).SpurCableLength = 10;
			};
			Segment normal = Calculated("FF", twelve);
			Assert.Equal("ERROR", normal.Label.FieldbusSegment);
			Assert.Contains(ErrorsEnum.tmCheckTrunkExceedSumError, normal.TP(0).TrunkParticipantsError.Cast<ErrorsEnum>());

			// The same twelve-device load with checking set to "Yes" reports the 190 mA code
			// instead.
			Segment shorted = Calculated("FF", s => { twelve(s); s.Label.SpurShortCircuitChecking = "Yes"; });
			Assert.Contains(ErrorsEnum.tmCheckTrunkExceedSumError190, shorted.TP(0).TrunkParticipantsError.Cast<ErrorsEnum>());

			// A 5 mA device gives a different undercurrent code depending on whether short-circuit
			// checking is on.
			Segment low = Calculated("FF", s => { s.Label.SpurShortCircuitChecking = "Yes"; s.FD(0, 0).OperatingCurrent = 5; });
			Assert.Contains(ErrorsEnum.tmCheckSpurUndercurrentError, low.FD(0, 0).FieldDeviceError.Cast<ErrorsEnum>());
			Segment lowNormal = Calculated("FF", s => s.FD(0, 0).OperatingCurrent = 5);
			Assert.Contains(ErrorsEnum.tmSpurUndercurrentError, lowNormal.FD(0, 0).FieldDeviceError.Cast<ErrorsEnum>());
		}

		[Theory]
		[InlineData("Metric", ErrorsEnum.tmFieldDeviceCableLengthRange)]
		[InlineData("Imperial", ErrorsEnum.tmFieldDeviceCableLengthRangeI)]
		public void InputOutOfRangeIsAnError(string measureSystem, ErrorsEnum code)
		{
			// A 500 spur length is out of range in both measure systems; only the reported code
			// differs.
			Segment s = Calculated("FF", x => { x.Label.MeasureSystem = measureSystem; x.FD(0, 1).SpurCableLength = 500; });
			Assert.Equal("ERROR", s.Label.FieldbusSegment);
			Assert.True(s.TM.FoundError);
			Assert.Contains(code, s.FD(0, 1).FieldDeviceError.Cast<ErrorsEnum>());
		}

		/// <summary>
		/// Turns the untyped error list into an array, so Assert.Equal checks the exact codes and
		/// their order, not mere presence.
		/// </summary>
		static ErrorsEnum[] Codes(System.Collections.IEnumerable list)
		{
			return list.Cast<ErrorsEnum>().ToArray();
		}

		[Fact]
		public void TerminatorRulesOfHostAndSupply()
		{
			// With the supply's terminator off and the host left as created, the only error is the
			// host's missing terminator.
			Segment neither = Calculated("FF", s => s.PowerSupply.Terminator = false);
			Assert.Equal(new[] { ErrorsEnum.tmHostTerminatorMissing }, Codes(neither.Host.HostError));

			// In PA with the host terminated and the supply not, the error is reported on the
			// supply.
			Segment pa = Calculated("PA", s => { s.PowerSupply.Terminator = false; s.Host.Terminator = true; });
			Assert.Equal(new[] { ErrorsEnum.tmPowerSupplyTerminatorMissing }, Codes(pa.PowerSupply.PowerSupplyError));

			// Mended while a segment label value is out of range: the next run stops at the label
			// check and reports none of the earlier run's host, supply or cable errors.
			Segment again = Calculated("FF", s => { s.Host.Terminator = true; s.Cable(1).Length = 5000; });
			Assert.NotEmpty(again.Host.HostError);
			again.Label.DefaultFieldDeviceLoad = 100;
			again.Host.Terminator = false;
			again.Cable(1).Length = 100;
			// The expected outcome is that this run reports only the label's range error and
			// leaves the host, supply and cable lists empty.
			again.Calculate();
			Assert.Equal(new[] { ErrorsEnum.tmSegmentLabelDefaultFieldDeviceLoadRange }, Codes(again.Label.SegmentLabelError));
			Assert.Empty(again.Host.HostError);
			Assert.Empty(again.PowerSupply.PowerSupplyError);
			Assert.Empty(again.Cable(1).CableFragmentError);
		}

		[Fact]
		public void TrunkParticipantsActivationOrderAndTerminator()
		{
			// An inactive coupler at position 0 ahead of an active one at position 1 is flagged on
			// position 0.
			Segment gap = Calculated("FF", s => { s.SetTP(0, "not active", 0, false); s.TP(0).IsActive = false; s.SetTP(1, FourSpurs, 4, true); });
			Assert.Equal(new[] { ErrorsEnum.tmTPNotActive }, Codes(gap.TP(0).TrunkParticipantsError));

			// The terminator stays on position 0 while an unterminated coupler follows at position
			// 1, and the error lands on position 0.
			Segment wrong = Calculated("FF", s => s.SetTP(1, FourSpurs, 4, false));
			Assert.Equal(new[] { ErrorsEnum.tmTPWrongTerminatorPosition }, Codes(wrong.TP(0).TrunkParticipantsError));

			Segment missing = Calculated("FF", s => s.SetTP(1, FourSpurs, 4, false));
			// Once position 0 also loses its terminator, the missing-terminator error goes to the
			// last coupler, position 1.
			missing.TP(0).Terminator = false;
			missing.Calculate();
			Assert.Equal(new[] { ErrorsEnum.tmTPTerminatorMissing }, Codes(missing.TP(1).TrunkParticipantsError));

			Segment two = Calculated("FF", s => s.SetTP(1, FourSpurs, 4, true));
			Assert.Equal(new[] { ErrorsEnum.tmTPTooManyTerminators }, Codes(two.TP(0).TrunkParticipantsError));
			Assert.Equal(new[] { ErrorsEnum.tmTPTooManyTerminators }, Codes(two.TP(1).TrunkParticipantsError));
		}

		[Fact]
		public void SpursOfTwelveSpurCouplersAreActivatedInAscendingOrder()
		{
			// Switching off spur 1 while spur 2 stays active breaks ascending order.
			Segment s = Calculated("FF", x => { x.SetTP(0, TwelveSpurs, 3, true); x.FD(0, 1).Activate = false; });
			Assert.Equal(new[] { ErrorsEnum.tmTPActivateSpursInAscendingOrder }, Codes(s.TP(0).TrunkParticipantsError));
			Assert.Equal("ERROR", s.Label.FieldbusSegment);
		}

		[Theory]
		[InlineData(11, 120, false)]
		[InlineData(12, 91, true)]
		public void SpurLengthLimitFollowsTheDeviceCount(int devices, double length, bool exceeded)
		{
			Segment s = Calculated("FF", x =>
			{
				x.SetTP(0, TwelveSpurs, devices, true);
				for (int i = 0; i < devices; i++) x.FD(0, i).SpurCableLength = length;
			});
			Assert.Equal(exceeded, Codes(s.FD(0, 0).FieldDeviceError).Contains(ErrorsEnum.tmSpurLengthExceededError));
			Assert.Equal(exceeded ? "ERROR" : "OK", s.Label.FieldbusSegment);
		}

		[Fact]
		public void SegmentLongerThan1900IsAnError()
		{
			Segment s = Calculated("FF", x => x.Cable(1).Length = 1681);
			Assert.Equal(new[] { ErrorsEnum.tmSegmentLengthExceededError }, Codes(s.Label.SegmentLabelError));
			// The boundary sits between 1681, which fails, and 1680, which passes, for cable
			// fragment 1.
			Assert.Equal("OK", Calculated("FF", x => x.Cable(1).Length = 1680).Label.FieldbusSegment);
		}

		[Fact]
		public void SpurAndTrunkUndervoltage()
		{
			// Raising the minimum to 20 makes the default device voltage fall short.
			Segment spur = Calculated("FF", s => s.Label.DefaultFieldDeviceMinVoltage = 20);
			Assert.Contains(ErrorsEnum.tmSpurUndervoltageError, Codes(spur.FD(0, 0).FieldDeviceError));

			// A 12 V idle supply is reported as trunk undervoltage on the coupler and turns the
			// segment to ERROR.
			Segment trunk = Calculated("FF", s => s.PowerSupply.IdleVoltage = 12);
			Assert.Contains(ErrorsEnum.tmTrunkUndervoltageError, Codes(trunk.TP(0).TrunkParticipantsError));
			Assert.Equal("ERROR", trunk.Label.FieldbusSegment);
		}
	}
}
