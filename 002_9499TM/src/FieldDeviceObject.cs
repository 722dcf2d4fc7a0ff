using System;
using System.Collections;

namespace _9499.TM
{
	/// <summary>
	/// Data holder for one field device. Voltages, resistance, parent and position are left to the
	/// caller; the catalog only fills tag, current and spur type and length.
	/// </summary>
	public class FieldDeviceObject
	{
		private string tName;

		private double current;

		private double spurType;

		private	double spurLength;

		private string parentTP;

		/// <summary>
		/// Position of the device among its parent's inputs; no range is enforced here.
		/// </summary>
		private int inputPos;

		private double Us;

		private double Uf;

		private double spurResistance;

		/// <summary>
		/// Both flags start false, and the catalog reader never sets them.
		/// </summary>
		private	bool activate = false;

		private	bool visible = false;

		/// <summary>
		/// Starts empty; the setter may swap in another list or null.
		/// </summary>
		private	ArrayList error	= new ArrayList();

		public FieldDeviceObject()
		{
		}

		/// <summary>
		/// Read write Boolean activation variable
		/// </summary>
		public bool Activate
		{
			get
			{
				return activate;
			}
			set
			{
				this.activate = value;
			}
		}

		/// <summary>
		/// Read write Boolean view variable
		/// </summary>
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				this.visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the parent tag
		/// </summary>
		public string Parent
		{
			get
			{
				return parentTP;
			}
			set
			{
				this.parentTP = value;
			}
		}

		/// <summary>
		/// Gets or sets the input position
		/// </summary>
		public int InputPosition
		{
			get
			{
				return inputPos;
			}
			set
			{
				this.inputPos = value;
			}
		}

		/// <summary>
		/// Gets or sets the tag name
		/// </summary>
		public string TagName
		{
			get
			{
				return tName;
			}
			set
			{
				this.tName = value;
			}
		}

		/// <summary>
		/// Gets or sets the operating current
		/// </summary>
		public double OperatingCurrent
		{
			get
			{
				return current;
			}
			set
			{
				this.current = value;
			}
		}

		/// <summary>
		/// Gets or sets the spur cable type
		/// </summary>
		public double SpurCableType
		{
			get
			{
				return spurType;
			}
			set
			{
				this.spurType = value;
			}
		}

		/// <summary>
		/// Gets or sets the spur cable length
		/// </summary>
		public double SpurCableLength
		{
			// Stored as a double, although the catalog fills it from an integer parse.
			get
			{
				return spurLength;
			}
			set
			{
				this.spurLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the spur cable resistance
		/// </summary>
		public double SpurCableResistance
		{
			get
			{
				return spurResistance;
			}
			set
			{
				this.spurResistance = value;
			}
		}

		/// <summary>
		/// Gets or sets the us voltage 
		/// </summary>
		public double VoltageUs
		{
			get
			{
				return Us;
			}
			set
			{
				Us = value;
			}

		}

		/// <summary>
		/// Gets or sets the uf voltage
		/// </summary>
		public double VoltageUf
		{
			get
			{
				return Uf;
			}
			set
			{
				Uf = value;
			}
		}

		/// <summary>
		/// Gets or sets the array that contain the error
		/// </summary>
		public System.Collections.ArrayList FieldDeviceError
		{
			get
			{
				return error;
			}
			set
			{
				this.error = value;
			}
		}
	}
}
