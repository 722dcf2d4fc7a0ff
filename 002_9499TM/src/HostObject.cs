using System;
using System.Collections;

namespace _9499.TM
{
	/// <summary>
	/// Data holder for a host. OperatingCurrent is the catalog default, while ActualCurrent and
	/// ActualVoltage are left for the caller to fill.
	/// </summary>
	public class HostObject
	{
		private string hType;

		private string hTagName;

		private bool hActive;

		private double hCurrent;

		/// <summary>
		/// Never set from the catalog, so it stays 0 until the caller sets it.
		/// </summary>
		private double hACurrent;

		private double hAVoltage;

		private double hUtpMin;

		private	bool hRedundant;

		private	bool hTerminator;

		private	ArrayList error	= new ArrayList();

		public HostObject()
		{
		}

		/// <summary>
		/// Gets or sets the host type
		/// </summary>
		public string Type
		{
			get
			{
				return hType;
			}
			set
			{
				this.hType = value;
			}
		}

		/// <summary>
		/// Gets or sets the host tag name
		/// </summary>
		public string TagName
		{
			get
			{
				return hTagName;
			}
			set
			{
				this.hTagName = value;
			}
		}

		/// <summary>
		/// Gets or sets the activation flag
		/// </summary>
		public bool Activate
		{
			get
			{
				return hActive;
			}
			set
			{
				this.hActive = value;
			}
		}

		/// <summary>
		/// Gets or sets the operating current
		/// </summary>
		public double OperatingCurrent
		{
			get
			{
				return hCurrent;
			}
			set
			{
				
				this.hCurrent = value;
			}
		}
		/// <summary>
		/// Gets or set the actual current
		/// </summary>
		public double ActualCurrent
		{
			get
			{
				return hACurrent;
			}
			set
			{
				this.hACurrent = value;
			}
		}
		/// <summary>
		/// Gets or set the actual voltage
		/// </summary>
		public double ActualVoltage
		{
			get
			{
				return hAVoltage;
			}
			set
			{
				this.hAVoltage = value;
			}
		}

		/// <summary>
		/// Gets or sets the utpMin 
		/// </summary>
		public double UtpMin
		{
			get
			{
				return hUtpMin;
			}
			set
			{
				this.hUtpMin = value;
			}
		}

		/// <summary>
		/// Gets or sets the host error
		/// </summary>
		public System.Collections.ArrayList HostError
		{
			get
			{
				return error;
			}
			
			// Replacing the list breaks the link with anyone holding the old one, and null is
			// accepted.
			set
			{
				
				this.error = value;
			}
		}

		/// <summary>
		/// Read write Boolean redundant variable
		/// </summary>
		public bool Redundant
		{
			get
			{
				return hRedundant;
			}
			set
			{
				this.hRedundant = value;
			}
		}

		/// <summary>
		/// Read write Boolean terminator variable
		/// </summary>
		public bool Terminator
		{
			get
			{
				return hTerminator;
			}
			set
			{
				this.hTerminator = value;
			}
		}
	}
}
