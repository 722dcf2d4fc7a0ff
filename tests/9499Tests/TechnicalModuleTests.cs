using System;
using System.Linq;
using _9499.TM;
using Xunit;

namespace _9499.Tests
{
	public class TechnicalModuleTests
	{
		const string FourSpurs = "9411/11-2..-30";
		const string TwelveSpurs = "9411/21-2..-41";

		static Segment Calculated(string topology, Action<Segment> change)
		{
			Segment s = new Segment(topology);
			if (topology == "PA")
			{
				s.PowerSupplies[0] = Segment.Copy((PowerSupplyObject)s.TM.PowerSupplyTypes[1]);
			}
			s.SetTP(0, FourSpurs, 4, true);
			if (change != null)
			{
				change(s);
			}
			s.Calculate();
			return s;
		}

		[Fact]
		public void ReadsTheShippedCatalogue()
		{
			Segment s = new Segment("FF");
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
				Assert.InRange(s.FD(0, spur).VoltageUf, s.Label.DefaultFieldDeviceMinVoltage, s.PowerSupply.IdleVoltage);
			}
			double expected = s.TP(0).ActualCurrent + (topology == "FF" ? s.Host.ActualCurrent : 0);
			Assert.Equal(expected, s.PowerSupply.ActualCurrent, 6);
			Assert.True(s.PowerSupply.ActualCurrent > 0);
		}

		[Fact]
		public void NoActiveTrunkParticipantIsAWarning()
		{
			Segment s = new Segment("FF");
			s.Calculate();
			Assert.Equal("WARNING", s.Label.FieldbusSegment);
			Assert.Contains(ErrorsEnum.tmSegmentNoTPActive, s.Label.SegmentLabelError.Cast<ErrorsEnum>());
		}

		[Fact]
		public void ShortCircuitCheckingReportsCheckCodes()
		{
			// 12 spurs of 12 mA: 144 mA pass the 160 mA rule, but with one spur shorted at
			// 50 mA the sum is 182 mA, so 13 mA per spur exceeds 190 mA only in that pass.
			Action<Segment> twelve = s =>
			{
				s.SetTP(0, TwelveSpurs, 12, true);
				for (int i = 0; i < 12; i++) s.FD(0, i).OperatingCurrent = 13.5;
				for (int i = 0; i < 12; i++) s.FD(0, i).SpurCableLength = 10;
			};
			Segment normal = Calculated("FF", twelve);
			Assert.Equal("ERROR", normal.Label.FieldbusSegment);
			Assert.Contains(ErrorsEnum.tmCheckTrunkExceedSumError, normal.TP(0).TrunkParticipantsError.Cast<ErrorsEnum>());

			Segment shorted = Calculated("FF", s => { twelve(s); s.Label.SpurShortCircuitChecking = "Yes"; });
			Assert.Contains(ErrorsEnum.tmCheckTrunkExceedSumError190, shorted.TP(0).TrunkParticipantsError.Cast<ErrorsEnum>());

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
			Segment s = Calculated("FF", x => { x.Label.MeasureSystem = measureSystem; x.FD(0, 1).SpurCableLength = 500; });
			Assert.Equal("ERROR", s.Label.FieldbusSegment);
			Assert.True(s.TM.FoundError);
			Assert.Contains(code, s.FD(0, 1).FieldDeviceError.Cast<ErrorsEnum>());

			Segment load = Calculated("FF", x => x.FD(0, 1).OperatingCurrent = 150);
			Assert.Contains(ErrorsEnum.tmFieldDeviceOperatingCurrentRange, load.FD(0, 1).FieldDeviceError.Cast<ErrorsEnum>());
		}
	}
}
