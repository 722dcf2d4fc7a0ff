using System;

namespace _9499.TM
{
	public class ConvertUnits
	{
		public ConvertUnits()
		{
		}
		/// <summary>
		/// Convert meters to feets
		/// </summary>
		public static double MetersToFeet(double meters)
		{
			// Rounded to one decimal, so a round trip loses precision: 10 m gives 32.8 ft, and
			// 32.8 ft gives 10.0 m only after FeetToMeters rounds 9.99744 to 10.0.
			return Math.Round(3.280839895013123 * meters,1);
		}
		/// <summary>
		/// Convert feets to meters
		/// </summary>
		public static double FeetToMeters(double feet)
		{
			return Math.Round(0.3048 * feet,2);
		}
		/// <summary>
		/// Convert celsias to fahrenheits
		/// </summary>
		public static double CelsiaToFahrenheit(double celsia)
		{
			// For example, 20 °C gives 68.0 °F.
			return Math.Round(32.0 + 1.8 * celsia, 1);
		}
		/// <summary>
		/// Convert fahrenheits to celsias
		/// </summary>
		public static double FahrenheitToCelsia(double fahrenheit)
		{
			// The subtraction and division are done in double because fahrenheit is double; 100 °F
			// gives 37.78 °C.
			return Math.Round(((fahrenheit - 32)*5/9),2);
		}
		/// <summary>
		/// Convert ohm/km to ohm/feet
		/// </summary>
		public static double OhmKmToOhmFeet(double ohmKm)
		{
			// Divides by a rounded factor of 3.28, not by 3.2808, so 20 Ω/km gives 6.1. The result
			// is per 1000 ft.
			return Math.Round((ohmKm/3.28),1);
		}
		/// <summary>
		/// Convert ohm/feet to ohm/km
		/// </summary>
		public static double OhmFeetToOhmKm(double ohmFeet)
		{
			// Uses the same 3.28 factor, so 6.1 gives back 20.01, not 20.
			return Math.Round(3.28 * ohmFeet, 2);
		}
	}
}
