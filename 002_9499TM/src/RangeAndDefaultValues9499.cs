/*
 * Holds the minimum and maximum limits that CheckDataRanges compares input against, as plain
 * get/set properties grouped by segment label, host, power supply, cable fragment and field
 * device. It also keeps two lists of equation constant sets. Every limit starts at zero, so until
 * the setters run each range accepts only 0. The constant lists are handed out directly, so
 * callers share and can change them.
 */
using System.Collections;
using System.Xml.XPath;


namespace _9499.TM
{
	/// <summary>
	/// Class for all default values and ranges
	/// </summary>
	public class RangeAndDefaultValues9499
	{
		#region Members

		double sTrunkCableTypeMin		=0;
		double sTrunkCableTypeMax		=0;
		
		double sSpurCableTypeMin		=0;
		double sSpurCableTypeMax		=0;
		
		/// <summary>
		/// Temperature and spur length limits are ints, so fractional bounds cannot be set;
		/// CheckMinMaxRange widens them to double.
		/// </summary>
		int sMaxTemperatureMin			=0;
		int sMaxTemperatureMax			=0;
		
		double sDefaultFDLoadMin		=0;
		double sDefaultFDLoadMax		=0;
		
		int sDefaultSpurLengthMin		=0;
		int sDefaultSpurLengthMax		=0;
		
		double sDefaultFDVoltageMin		=0;
		double sDefaultFDVoltageMax		=0;
		
		double hCurrentMin				=0;
		double hCurrentMax				=0;
		double psCurrentMin				=0;
		double psCurrentMax				=0;
		double psVoltageMin				=0;
		double psVoltageMax				=0;

		/// <summary>
		/// Used for fragments after index 0, and for fragment 0 only when the host terminator is
		/// set.
		/// </summary>
		int  cFragmentLengthMin			=0;
		int  cFragmentLengthMax			=0;
		double cFragmentCableTypeMin	=0;
		double cFragmentCableTypeMax	=0;

		
		double fdCurrentMin				=0;
		double fdCurrentMax				=0;
		double fdCableTypeMin			=0;
		double fdCableTypeMax			=0;
		/// <summary>
		/// Also used for fragment 0 when the host terminator is not set.
		/// </summary>
		int fdCableLengthMin			=0;
		int fdCableLengthMax			=0;

		/// <summary>
		/// aConstants holds ItpEqautionConstants and aConstantsUs holds UsEquationConstants; both
		/// start empty, and nothing here removes entries.
		/// </summary>
		ArrayList aConstants            = new ArrayList();
		ArrayList aConstantsUs			= new ArrayList();		
		#endregion
		#region SegmentLabel
		public double SegmentLabelTrunkCableTypeMin
		{
			get{return sTrunkCableTypeMin;}
			set{sTrunkCableTypeMin = value;}
		}
		public double SegmentLabelTrunkCableTypeMax
		{
			get{return sTrunkCableTypeMax;}
			set{sTrunkCableTypeMax = value;}
		}
		public double SegmentLabelSpurCableTypeMin
		{
			get{return sSpurCableTypeMin;}
			set{sSpurCableTypeMin = value;}
		}
		public double SegmentLabelSpurCableTypeMax
		{
			get{return sSpurCableTypeMax;}
			set{sSpurCableTypeMax = value;}
		}
		public int SegmentLabelMaxAvailableTemperatureMin
		{
			get{return sMaxTemperatureMin;}
			set{sMaxTemperatureMin = value;}
		}
		public int SegmentLabelMaxAvailableTemperatureMax			
		{
			get{return sMaxTemperatureMax;}
			set{sMaxTemperatureMax = value;}
		}
		public double SegmentLabelDefaultFieldDeviceLoadMin		
		{
			get{return sDefaultFDLoadMin;}
			set{sDefaultFDLoadMin = value;}
		}
		public double SegmentLabelDefaultFieldDeviceLoadMax
		{
			get{return sDefaultFDLoadMax;}
			set{sDefaultFDLoadMax = value;}
		}
		public int SegmentLabelDefaultSpurLengthMin
		{
			get{return sDefaultSpurLengthMin;}
			set{sDefaultSpurLengthMin = value;}
		}
		public int SegmentLabelDefaultSpurLengthMax
		{
			get{return sDefaultSpurLengthMax;}
			set{sDefaultSpurLengthMax = value;}
		}
		public double SegmentLabelDefaultFieldDeviceMinVoltageMin		
		{
			get{return sDefaultFDVoltageMin;}
			set{sDefaultFDVoltageMin = value;}
		}
		public double SegmentLabelDefaultFieldDeviceMinVoltageMax
		{
			get{return sDefaultFDVoltageMax;}
			set{sDefaultFDVoltageMax = value;}
		}
		#endregion
		
		#region Host
		public double HostOperatingCurrentMin
		{
			get{return hCurrentMin;}
			set{hCurrentMin = value;}
		}
		public double HostOperatingCurrentMax
		{
			get{return hCurrentMax;}
			set{hCurrentMax = value;}
		}
		#endregion
		
		#region PowerSupply
		public double PowerSupplyIdleVoltageMin
		{
			get{return psVoltageMin;}
			set{psVoltageMin = value;}
		}
		public double PowerSupplyIdleVoltageMax
		{
			get{return psVoltageMax;}
			set{psVoltageMax = value;}
		}
		public double PowerSupplyNominalCurrentMin
		{
			get{return psCurrentMin;}
			set{psCurrentMin = value;}
		}
		public double PowerSupplyNominalCurrentMax
		{
			get{return psCurrentMax;}
			set{psCurrentMax = value;}
		}
		#endregion

		#region Cable Fragment
		public int CableFragmentLengthMin
		{
			get{return cFragmentLengthMin;}
			set{cFragmentLengthMin = value;}
		}
		public int CableFragmentLengthMax
		{
			get{return cFragmentLengthMax;}
			set{cFragmentLengthMax = value;}
		}
		public double CableFragmentCableTypeMin
		{
			get{return cFragmentCableTypeMin;}
			set{cFragmentCableTypeMin = value;}
		}
		public double CableFragmentCableTypeMax
		{
			get{return cFragmentCableTypeMax;}
			set{cFragmentCableTypeMax = value;}
		}
		#endregion

		#region Field Device
		public double FieldDeviceOperatingCurrentMin
		{
			get{return fdCurrentMin;}
			set{fdCurrentMin = value;}
		}
		public double FieldDeviceOperatingCurrentMax
		{
			get{return fdCurrentMax;}
			set{fdCurrentMax = value;}
		}
		public double FieldDeviceCableTypeMin
		{
			get{return fdCableTypeMin;}
			set{fdCableTypeMin = value;}
		}
		public double FieldDeviceCableTypeMax
		{
			get{return fdCableTypeMax;}
			set{fdCableTypeMax = value;}
		}
		public int FieldDeviceCableLengthMin
		{
			get{return fdCableLengthMin;}
			set{fdCableLengthMin = value;}
		}
		public int FieldDeviceCableLengthMax
		{
			get{return fdCableLengthMax;}
			set{fdCableLengthMax = value;}
		}
		#endregion

		#region ITProject
		/// <summary>
		/// Appends with no null or duplicate check, so adding the same set twice stores it twice.
		/// </summary>
		public void AddConstantsItp(ItpEqautionConstants constants)
		{
			aConstants.Add(constants);
		}
		/// <summary>
		/// Returns the internal list itself, not a copy, so a caller's changes alter the stored
		/// sets.
		/// </summary>
		public ArrayList GetConstantsItp()
		{
			return aConstants;
		}
		#endregion
		#region USProject
		/// <summary>
		/// Works like AddConstantsItp, but for the US list.
		/// </summary>
		public void AddConstantsUs(UsEquationConstants constants)
		{
			aConstantsUs.Add(constants);
		}
		/// <summary>
		/// Also returns the live internal list.
		/// </summary>
		public ArrayList GetConstantsUs()
		{
			return aConstantsUs;
		}
		#endregion
	}
}
