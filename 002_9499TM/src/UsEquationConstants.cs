/*
 * Holds one named set of equation constants as a plain mutable record, two doubles and three
 * integers, each read and written through its own property with no checks, so any value is
 * accepted.
 */
namespace _9499.TM
{
	/// <summary>
	/// Summary description for UsEquationConstants.
	/// </summary>
	public class UsEquationConstants
	{
		/// <summary>
		/// Has no initializer, so ParentName returns null until set, while the numeric constants
		/// start at zero.
		/// </summary>
		private string Name; 
		private int    A = 0; 
		private int    B = 0; 
		private int    K = 0; 
		private double Uk = 0.0;
		private double Rk = 0.0; 
		public UsEquationConstants()
		{
		}
		public string ParentName
		{
			get
			{ 
				return Name; 
			}
			set
			{
				Name = value;
			}		
		}
		public int ConstantA
		{
			get
			{
				return A;
			}
			set
			{
				A = value; 
			}
		}
		public int ConstantB
		{ 
			get
			{
				return B; 
			}
			set
			{
				B = value;
			}
		}
 	
		public int ConstantK
		{ 
			get
			{
				return K;
			}
			set
			{
				K = value;
			}
		}


		public double ConstantUk
		{ 
			get
			{
				return Uk; 
			}
			set
			{
				Uk = value; 
			}
		}
		public double ConstantRk
		{ 
			get
			{
				return Rk; 
			}
			set
			{
				Rk = value; 
			}
		}
		
	}
}
