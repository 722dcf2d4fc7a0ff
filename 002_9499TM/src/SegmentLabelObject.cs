/*
 * Holds a fieldbus segment's label settings as plain get/set properties, with no validation and no
 * logic between them except that the date getter drops the time of day. Current default values sit
 * beside a parallel set of standard values, and the class never copies one set into the other. Two
 * cable lists and an error list start empty and are handed out by reference, so callers add to
 * them directly.
 */
using System;
using System.Collections;

namespace _9499.TM
{
	/// <summary>
	/// Holds the label data of a fieldbus segment.
	/// </summary>
	public class SegmentLabelObject
	{
		/// <summary>
		/// Leaves every field at its initializer or type default: strings are null, doubles are 0,
		/// the date is DateTime.MinValue, all four cable indices are 0 and the three lists are
		/// empty.
		/// </summary>
		public SegmentLabelObject()
		{
		}

		#region private member variables
		// Table 1 Segment Label Data parameters
		private string sProjectName;
		private string sSegmentName;
		private double sTrunkCableType;
		private double sSpurCableType;
		private int defaultSpurCableIndex = 0;
		private int defaultTrunkCableIndex = 0;
		private string sFullTrunkCableType;
		private string sFullSpurCableType;
		/// <summary>
		/// Both cable lists start empty rather than null, so callers can add to them at once;
		/// nothing here keeps the two lists the same length or in step.
		/// </summary>
		private ArrayList aCableTypes = new ArrayList();
		private ArrayList aValueCableTypes = new ArrayList();
		private double sMaxTemperature;
		private double sDefaultFDLoad;
		private double sDefaultSpurLength;
		private double sDefaultFDVoltage;
		private string sSpurShort;
		private string sComments;
		private DateTime sDate;
		private string sSegment;
		private string sEditor;
		private string sMeasureSystem;
		// Standard values for segment label data
		private double sStandardDefaultMaxTemperature;
		private double sStandardDefaultFDLoad;
		private double sStandardDefaultSpurLength;
		private double sStandardDefaultFDVoltage;
		private int sStandardDefaultSpurCableIndex = 0;
		private int sStandardDefaultTrunkCableIndex = 0;

		/// <summary>
		/// Starts empty; entries come only from whoever holds the list returned by
		/// SegmentLabelError.
		/// </summary>
		private ArrayList error = new ArrayList();

		#endregion

		#region Accessors

		// Table 1 SegmentLabelData parameters
		public string ProjectName
		{
			get { return sProjectName; }
			set { sProjectName = value; }
		}
		public string SegmentName
		{
			get { return sSegmentName; }
			set { sSegmentName = value; }
		}		
		public double TrunkCableType
		{
			get { return sTrunkCableType; }
			set { sTrunkCableType = value; }
		}
		public double SpurCableType
		{
			get { return sSpurCableType; }
			set { sSpurCableType = value; }
		}
		public int DefaultTrunkCableIndex
		{
			get { return defaultTrunkCableIndex; }
			set { defaultTrunkCableIndex = value; }
		}
		public int DefaultSpurCableIndex
		{
			get { return defaultSpurCableIndex; }
			set { defaultSpurCableIndex = value; }
		}
		public string FullTrunkCableType
		{
			get { return sFullTrunkCableType; }
			set { sFullTrunkCableType = value; }
		}
		public string FullSpurCableType
		{
			get { return sFullSpurCableType; }
			set { sFullSpurCableType = value; }
		}
		/// <summary>
		/// The getter returns the stored list itself, not a copy, so Add or Remove on the result
		/// changes this object; the setter swaps in the caller's list, and passing null makes the
		/// getter return null.
		/// </summary>
		public ArrayList CableTypes
		{
			get { return aCableTypes; }
			set { aCableTypes = value; }
		}
		public ArrayList ValueCableTypes
		{
			get { return aValueCableTypes; }
			set { aValueCableTypes = value; }
		}
		public double MaxAvailableTemperature
		{
			get { return sMaxTemperature; }
			set { sMaxTemperature = value; }
		}
		public double DefaultFieldDeviceLoad 
		{
			get { return sDefaultFDLoad; }
			set { sDefaultFDLoad = value; }
		}
		public double DefaultSpurLength 
		{
			get { return sDefaultSpurLength; }
			set { sDefaultSpurLength = value; }
		}
		public double DefaultFieldDeviceMinVoltage  
		{
			get { return sDefaultFDVoltage; }
			set { sDefaultFDVoltage = value; }
		}
		public string SpurShortCircuitChecking  
		{
			get { return sSpurShort; }
			set { sSpurShort = value; }
		}

		// Measure System
		public string MeasureSystem 
		{
			get { return sMeasureSystem; }
			set { sMeasureSystem = value; }
		}

		// Standard values for Table 1 segment label data
		public double StandardMaxAvailableTemperature
		{
			get { return sStandardDefaultMaxTemperature; }
			set { sStandardDefaultMaxTemperature = value; }
		}
		public double StandardDefaultFieldDeviceLoad 
		{
			get { return sStandardDefaultFDLoad; }
			set { sStandardDefaultFDLoad = value; }
		}
		public double StandardDefaultSpurLength 
		{
			get { return sStandardDefaultSpurLength; }
			set { sStandardDefaultSpurLength = value; }
		}
		public double StandardDefaultFieldDeviceMinVoltage  
		{
			get { return sStandardDefaultFDVoltage; }
			set { sStandardDefaultFDVoltage = value; }
		}
		/// <summary>
		/// Like the other standard values, this is only stored: setting DefaultTrunkCableIndex
		/// never changes it, and setting it never changes DefaultTrunkCableIndex.
		/// </summary>
		public int StandardDefaultTrunkCableIndex
		{
			get { return sStandardDefaultTrunkCableIndex; }
			set { sStandardDefaultTrunkCableIndex = value; }
		}
		public int StandardDefaultSpurCableIndex
		{
			get { return sStandardDefaultSpurCableIndex; }
			set { sStandardDefaultSpurCableIndex = value; }
		}

		// Table 2 SegmentLabelData parameters
		public string Comments
		{
			get { return sComments; }
			set { sComments = value; }
		}
		/// <summary>
		/// The setter keeps the full value but the getter returns only its date part, so storing
		/// 14:30 on a given day reads back as 00:00 of that same day.
		/// </summary>
		public DateTime Time
		{
			get { return sDate.Date; }
			set { sDate = value; }
		}
		public string FieldbusSegment
		{
			get { return sSegment; }
			set { sSegment = value; }
		}
        /// <summary>
        /// Shares its list by reference just as CableTypes does, so errors added through the
        /// returned list stay on this object.
        /// </summary>
        public ArrayList SegmentLabelError
		{
			get { return error; }
			set { error = value; }
		}
		public string Editor
		{
			get{ return sEditor;}
			set {sEditor = value;}
		}
		#endregion
	}
}
