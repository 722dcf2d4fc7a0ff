/*
 * Holds one power supply's data, with each property reading or writing one private field without
 * checks. CheckDataRanges reads IdleVoltage, NominalCurrent and Terminator, and clears and fills
 * PowerSupplyError with ErrorsEnum codes.
 */
using System.Collections;

namespace _9499.TM 
{
	/// <summary>
	///  power supply class
	/// </summary>
	public class PowerSupplyObject
	{
		private string psType;
		private string psTagName;
		private double psResistance;
		private double psCurrent;
		private double psVoltage;
		private bool psTerminator;
		private bool psHMIntegrated;
		private double psACurrent;
		private double psAVoltage;
		private bool psRedundant;

		#region constructor
		/// <summary>
		/// construct a power supply object
		/// </summary>
		public PowerSupplyObject()
		{}
		#endregion

		private bool isCouplingDevice = false;
		/// <summary>
		/// Starts as an empty list for each object. The setter swaps in another list, so code
		/// holding the old reference no longer sees new errors.
		/// </summary>
		private ArrayList  error = new ArrayList ();
		public bool IsCouplingDevice
		{
			get{return isCouplingDevice;}
			set{isCouplingDevice = value;}
		}
		public string Type
		{
			get{return psType;}
			set{psType = value;}
		}
		public string TagName
		{
			get{return psTagName;}
			set{psTagName = value;}
		}
		public double SourceResistance
		{
			get{return psResistance;}
			set{psResistance = value;}
		}
		/// <summary>
		/// IdleVoltage is backed by psVoltage and NominalCurrent by psCurrent, while ActualVoltage
		/// and ActualCurrent use the psA fields.
		/// </summary>
		public double IdleVoltage
		{
			get{return psVoltage;}
			set{psVoltage = value;}
		}
		public double NominalCurrent
		{
			get{return psCurrent;}
			set{psCurrent = value;}
		}
		public bool Terminator
		{
			get{return psTerminator;}
			set{psTerminator = value;}
		}
		public bool HostMasterIntegrated
		{
			get{return psHMIntegrated;}
			set{psHMIntegrated = value;}
		}
		public double ActualCurrent
		{
			get{return psACurrent;}
			set{psACurrent = value;}
		}
		public double ActualVoltage
		{
			get{return psAVoltage;}
			set{psAVoltage = value;}
		}
		public ArrayList PowerSupplyError
		{
			get{return error;}
			set{error = value;}
		}
		public bool Redundant
		{
			get{return psRedundant;}
			set{psRedundant = value;}
		}
	}
}
