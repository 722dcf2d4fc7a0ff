using System;
using System.Xml;
using System.Collections;
using System.Globalization;


namespace _9499.TM
{
	/// <summary>
	/// Every helper expects the reader before or on the element, reads attributes from the current
	/// element, then consumes its start tag. The element argument is never used, so a misplaced
	/// element is read without error.
	/// </summary>
	public class CatalogListFileReader
	{
		public CatalogListFileReader()
		{
		}

		/// <summary>
		/// Read Count atribute
		/// </summary>
		public int ReadCount(XmlTextReader reader, string element)
		{
			// If the element has no attributes, the empty string reaches Convert.ToInt32, which
			// throws FormatException.
			string valueStr = "";

			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				valueStr = reader.GetAttribute("Count");
			}
			// Consumes whatever element the reader is on, whatever name was passed in.
			reader.ReadStartElement(reader.LocalName);

			return Convert.ToInt32(valueStr);
		}

		/// <summary>
		/// Read Min, Max and Default atribute(for input type)
		/// </summary>
		public ArrayList ReadDefaultAtribute(XmlTextReader reader, string element)
		{
			// Returns Min, Max, Default in that order. It has three entries only if the element
			// has attributes; otherwise the list is empty and the callers' indexing throws.
			ArrayList aDefault = new ArrayList();
			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				aDefault.Add(reader.GetAttribute("Min"));
				aDefault.Add(reader.GetAttribute("Max"));
				aDefault.Add(reader.GetAttribute("Default"));
			}
			reader.ReadStartElement(reader.LocalName);

			return aDefault;
		}

		/// <summary>
		/// Read Min, Max, Default and Std atribute(for input type)
		/// </summary>
		public ArrayList ReadStandardDefaultAtributeFour(XmlTextReader reader, string element)
		{
			// Order is Min, Max, Default, StandardDefault; callers index by position.
			ArrayList aDefaultStd = new ArrayList();
			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				aDefaultStd.Add(reader.GetAttribute("Min"));
				aDefaultStd.Add(reader.GetAttribute("Max"));
				aDefaultStd.Add(reader.GetAttribute("Default"));
				aDefaultStd.Add(reader.GetAttribute("StandardDefault"));
			}
			reader.ReadStartElement(reader.LocalName);

			return aDefaultStd;
		}

		/// <summary>
		/// Read Default and Std atribute(for input type)
		/// </summary>
		public ArrayList ReadStandardDefaultAtributeTwo(XmlTextReader reader, string element)
		{
			// Order is Default, StandardDefault.
			ArrayList aDefault = new ArrayList();
			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				aDefault.Add(reader.GetAttribute("Default"));
				aDefault.Add(reader.GetAttribute("StandardDefault"));
			}
			reader.ReadStartElement(reader.LocalName);

			return aDefault;
		}

		/// <summary>
		/// Read Default atribute(for input type)
		/// </summary>
		public string ReadDefaultStringAtribute(XmlTextReader reader, string element)
		{
			string valueStr = "";

			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				valueStr = reader.GetAttribute("Default");
			}
			reader.ReadStartElement(reader.LocalName);

			return valueStr;
		}

		/// <summary>
		/// Read Default and Std Atribute(for input type)
		/// </summary>
		public string ReadStandardDefaultStringAtribute(XmlTextReader reader, string element)
		{
			string valueStr = "";

			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				// This value is overwritten on the next line, so the method returns only
				// StandardDefault, or null if that attribute is missing.
				valueStr = reader.GetAttribute("Default");
				valueStr = reader.GetAttribute("StandardDefault");
			}
			reader.ReadStartElement(reader.LocalName);

			return valueStr;
		}

		/// <summary>
		/// Read Default Boolean atribute(for input type)
		/// </summary>
		public bool ReadDefaultBoolAtribute(XmlTextReader reader, string element)
		{
			string valueStr = "";

			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				valueStr = reader.GetAttribute("Default");
			}
			reader.ReadStartElement(reader.LocalName);

			// Accepts only "True" or "False", in any case; an empty or missing attribute throws,
			// though Convert.ToBoolean of null returns false.
			return Convert.ToBoolean(valueStr);
		}

		/// <summary>
		/// Read Default one atribute
		/// </summary>
		public double ReadDefaultOneAtribute(XmlTextReader reader, string element)
		{
			string valueStr = "";

			reader.MoveToContent();

			if (reader.HasAttributes)
			{
				valueStr = reader.GetAttribute("Default");
			}
			reader.ReadStartElement(reader.LocalName);

			// The catalogue writes decimals with a point, whatever the current culture.
			return Convert.ToDouble(valueStr, CultureInfo.InvariantCulture);
		}
	}
}
