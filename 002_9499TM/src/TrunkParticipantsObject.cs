using System;

namespace _9499.TM
{
	/// <summary>
	/// . Trunk participants class
	/// </summary>
	public class TrunkParticipantsObject
	{
		/// <summary>
		/// Type of the trunk participant, FieldDevice or HOST
		/// </summary>
		private string tpType;
		/// <summary>
		/// Description of the tp
		/// </summary>
		private string tpDescription;
		/// <summary>
		/// Tag name, only for FD
		/// </summary>
		private string tpTagName;
		/// <summary>
		/// Terminator for the tp
		/// </summary>
		private bool tpTerminator;
		/// <summary>
		/// Actual current coused by the TP
		/// </summary>
		private double tpACurrent ;
		/// <summary>
		/// Actual voltage at the node of the TP
		/// </summary>
		private double tpAVoltage ;
		/// <summary>
		/// Internal TP index. This is to be used for doing the calculation
		/// </summary>
		private int    tpIndex;
		/// <summary>
		/// Sum of the excluded currents 
		/// </summary>
		private double tpSumIs ;
		/// <summary>
		/// Delegation of the Aroc output noise floor result
		/// </summary>
		private double tpAROSCValue = 0.0f; 
		/// <summary>
		/// Delegation of the Aroc output noise floor result status
		/// </summary>
		private AROSCStateEnum tpAROSCState = AROSCStateEnum.aroscOK;
        /// <summary>
        /// Array list of the errors found
        /// on the tp
        /// </summary>
		private System.Collections.ArrayList error = 
			new System.Collections.ArrayList();
		/// <summary>
		/// Minimum tp voltage
		/// </summary>
		private double tpUtpMin;
		/// <summary>
		/// Is this TP a Diso or Digital out channel?
		/// </summary>
		private bool tpIsDiDoBox;
		/// <summary>
		/// If we have more than 24 fields device we add 2 more spurs
		/// </summary>
		private int  tpNrSpur;
		/// <summary>
		/// This starts as false, so a new participant is inactive until IsActive is set.
		/// </summary>
		private bool active;
		/// <summary>
		/// TP object constructor initializes the defaults
		/// </summary>
		public TrunkParticipantsObject()
		{
		}
		/// <summary>
		/// Get/Set the index of the TP
		/// </summary>
		public int InternalIndex
		{
			// This index is the position used in the calculation. Nothing here checks that it is
			// unique or in range.
			get
			{
				return tpIndex;
			}

			set
			{
				tpIndex = value;
			}
		}

		/// <summary>
		/// Get/Set the TP activation (FD only).
		/// </summary>
		public bool IsActive
		{
			get
			{
				return active;
			}

			set
			{
				active = value;
			}
		}
		/// <summary>
		/// Get/Set the type of the TP
		/// </summary>
		public string Type
		{
			get
			{
				return tpType;
			}

			set
			{
				tpType = value;
			}
		}
		/// <summary>
		/// Get/Set the TP description
		/// </summary>
		public string Description
		{
			get
			{
				return tpDescription;
			}

			set
			{
				tpDescription = value;
			}
		}
		/// <summary>
		/// Get/Set the TP tag name, ultra dummy for this study
		/// </summary>
		public string TagName
		{
			get
			{
				return tpTagName;
			}

			set
			{
				tpTagName = value;
			}
		}
		/// <summary>
		/// Get/Set the TP terminator
		/// </summary>
		public bool Terminator
		{
			get
			{
				return tpTerminator;
			}

			set
			{
				tpTerminator = value;
			}
		}

		/// <summary>
		/// Get/Set the actual current of the TP
		/// </summary>
		public double ActualCurrent
		{
			get
			{
				return tpACurrent;
			}

			set
			{
				tpACurrent = value;
			}
		}
		/// <summary>
		/// Get/Set the actual voltage at the TP node
		/// </summary>
		public double ActualVoltage
		{
			get
			{
				return tpAVoltage;
			}

			set
			{
				tpAVoltage = value;
			}
		}
		/// <summary>
		/// Get/Set the sum current
		/// </summary>
		public double SumCurrentIs
		{
			// This value is only stored here. It is not derived from ActualCurrent or any other
			// field.
			get
			{
				return tpSumIs;
			}

			set
			{
				tpSumIs = value;
			}
		}
		/// <summary>
		/// Get/Set the AROSCValue of current TP
		/// </summary>
		public double AROSCValue
		{
			get
			{
				return tpAROSCValue;
			}
			set
			{
				tpAROSCValue = value;
			}

		}
		public AROSCStateEnum AROSCState
		{
			get
			{
				// The getter sets the stored state to aroscOK before returning it, so this
				// property always reads aroscOK whatever was stored.
				tpAROSCState = AROSCStateEnum.aroscOK;
				return tpAROSCState;
			}
		}
		/// <summary>
		/// Get/Set the utp min
		/// </summary>
		public double UtpMin
		{
			get
			{
				return tpUtpMin;
			}

			set
			{
				tpUtpMin = value;
			}
		}
		/// <summary>
		/// Get/Set the error array for this TP
		/// </summary>
		public System.Collections.ArrayList TrunkParticipantsError
		{
			// The getter returns the list itself, not a copy, so errors added by callers land on
			// this participant directly.
			get
			{
				return error;
			}

			// The setter swaps in the caller's list. A null here makes later reads of this
			// property return null.
			set
			{
				error = value;
			}
		}

		/// <summary>
		/// DiDo boxes
		/// </summary>
		public bool IsDiDoBox
		{
			get
			{
				return tpIsDiDoBox;
			}
			set
			{
				tpIsDiDoBox = value;
			}

		}
		/// <summary>
		/// The stored spur count is taken as given; nothing here adds spurs or checks a limit.
		/// </summary>
		public int NrSpur
		{
			get
			{
				return tpNrSpur;
			}
			set
			{
				tpNrSpur = value;
			}
		}

		/// <summary>
		/// These type strings are fixed, so comparisons against Type must match them character for
		/// character.
		/// </summary>
		private const string tpType_9411_21_2_41 = "9411/21-2..-41";
		private const string tpType_9411_24_2_41 = "9411/24-2..-41";
		/// <summary>
		/// A static accessor, so the type string is available without an instance.
		/// </summary>
		public static string Type_9411_21_2_41
		{
			get
			{
				return tpType_9411_21_2_41;
			}
		}
		public static string Type_9411_24_2_41
		{
			get
			{
				return tpType_9411_24_2_41;
			}
		}
	}
}
