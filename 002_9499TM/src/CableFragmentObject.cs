using System;
using System.Collections;

namespace _9499.TM
{
	/// <summary>
	/// Plain data holder for one piece of cable; it does no checks of its own, so lengths, types
	/// and resistances keep whatever the caller sets.
	/// </summary>
	public class CableFragmentObject
	{
		private double cFragmentType;

		private double cFragmentLength;

		private	double cFragemntResistance;

		private	string cParent;

		/// <summary>
		/// Starts as an empty list so callers can add errors without a null check, but the setter
		/// can replace it with null.
		/// </summary>
		private	ArrayList error	= new ArrayList();

		public CableFragmentObject()
		{
		}

		/// <summary>
		/// Gets or sets the cable type of the cable fragment.
		/// </summary>
		public double Type
		{
			get
			{
				return cFragmentType;
			}
			set
			{
				this.cFragmentType = value;
			}
		}

		/// <summary>
		/// Gets or sets the cable length of the cable fragment.
		/// </summary>
		public double Length
		{
			get
			{
				return cFragmentLength;
			}
			set
			{
				this.cFragmentLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the resistance of the cable fragment.
		/// </summary>
		public double Resistance
		{
			get
			{
				return cFragemntResistance;
			}
			set
			{
				this.cFragemntResistance = value;
			}
		}

		/// <summary>
		/// Gets or sets the parent tag of the cable fragment.
		/// </summary>
		public string Parent
		{
			get
			{
				return cParent;
			}
			set
			{
				this.cParent = value;
			}
		}

		/// <summary>
		/// Gets or sets the array that contain the error of the cable fragment.
		/// </summary>
		public System.Collections.ArrayList CableFragmentError
		{
			get
			{
				return error;
			}
			// Replaces the list itself, so anyone still holding the old list no longer sees errors
			// added here.
			set
			{
				this.error = value;
			}
		}
	}
}
