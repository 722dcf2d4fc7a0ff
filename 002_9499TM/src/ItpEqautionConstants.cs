/*
 * Holds a named set of equation constants and a current sum, each read and written through a
 * property with no checks or computation; RangeAndDefaultValues9499.AddConstantsItp collects
 * instances.
 */
using System;

namespace _9499.TM  
{
	/// <summary>
	///  IT-Project Class
	/// </summary>
	public class ItpEqautionConstants
	{
		private string	Name;
		/// <summary>
		/// A and B are ints, while every other numeric value is a double, so ConstantA and
		/// ConstantB cannot hold fractions.
		/// </summary>
		private int	A;
		private int	B;
		private double	UdropPrim;
		private double	K;
		private double	Rpr;
		private double	IbiasSek;
		private double	IbiasPrim;
		private double	Rsek;
		private double	Usek;
		private double	UdropSek;
		private double	sumOfCurrent;
				
		/// <summary>
		/// constructs a Project Object
		/// </summary>
		public ItpEqautionConstants()	
		{
									
		}

		/// <summary>
		/// Only stores the Name string; no parent object is referenced.
		/// </summary>
		public string ParentName
		{
			get{return Name;}
			set{Name = value;}
		}
		public int ConstantA
		{
			get{return A;}
			set{A = value;}
		}
		public int	ConstantB
		{
			get{return B;}
			set{B = value;}
		}
		public double	ConstantUDropPrim
		{
			get{return UdropPrim;}
			set{UdropPrim = value;}
		}
		public double	ConstantK
		{
			get{return K;}
			set{K = value;}
		}
		public double	ConstantRPr
		{
			get{return Rpr;}
			set{Rpr = value;}
		}
		public double	ConstantIBiasSek
		{
			get{return IbiasSek;}
			set{IbiasSek = value;}
		}
		public double	ConstantIBiasPrim
		{
			get{return IbiasPrim;}
			set{IbiasPrim = value;}
		}
		public double ConstantRSec
		{
			get{return Rsek;}
			set{Rsek = value;}
		}
		public double   ConstantUSek
		{
			get{return Usek;}
			set{Usek = value;}
		}
		public double	ConstantUDropSek
		{
			get{return UdropSek;}
			set{UdropSek = value;}
		}
		public double	SumOfCurrent
		{
			get{return sumOfCurrent;}
			set{sumOfCurrent = value;}
		}
	}
}
