/*
 * Reads single values from an XML project file, one element per call. Each method moves the reader
 * to the current element, takes one attribute (Count or Value) as a string, consumes the start
 * tag, and then converts the string. Because each call consumes the element it reads, successive
 * calls walk the file's elements in order. The element argument only labels the error message.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace _9499.GUI
{
    public class ProjectFileReader
    {
        public ProjectFileReader()
        {
        }

        /// <summary>
        /// Takes the Count attribute. An element with no attributes leaves the string empty, and
        /// Convert.ToInt32("") raises FormatException, so the user sees a message box prefixed with
        /// element and 0 is returned.
        /// </summary>
        public int ReadCount(XmlTextReader reader, string element)
        {
            string tempElement = "";
            int value = 0;

            reader.MoveToContent();
            if (reader.HasAttributes)
            {
                tempElement = reader.GetAttribute("Count");
            }
            // The attribute must be read before this call, because ReadStartElement moves the
            // reader past the start tag and its attributes.
            reader.ReadStartElement(reader.LocalName);
            try
            {
                value = Convert.ToInt32(tempElement);
            }
            catch (System.FormatException fe)
            {
                MessageBox.Show(element + ": " + fe.Message.ToString());
            }
            return value;
        }

        public int ReadIntAtribute(XmlTextReader reader, string element)
        {
            string attribute = "";
            int value = 0;

            reader.MoveToContent();
            if (reader.HasAttributes)
            {
                attribute = reader.GetAttribute("Value");
            }
            reader.ReadStartElement(reader.LocalName);
            try
            {
                // Only FormatException is caught. A missing Value attribute gives null, which
                // Convert silently turns into 0, while a number outside the Int32 range, such as
                // 3000000000, raises OverflowException to the caller.
                value = Convert.ToInt32(attribute);
            }
            catch (System.FormatException fe)
            {
                MessageBox.Show(element + ": " + fe.Message.ToString());
            }
            return value;
        }

        public double ReadDoubleAtribute(XmlTextReader reader, string element)
        {
            string attribute = "";
            double value = 0.0;

            reader.MoveToContent();
            if (reader.HasAttributes)
            {
                attribute = reader.GetAttribute("Value");
            }
            reader.ReadStartElement(reader.LocalName);
            try
            {
                // Parsed with the current culture's number format, so the same text can read
                // differently on machines with different decimal separators.
                value = Convert.ToDouble(attribute);
            }
            catch (System.FormatException fe)
            {
                MessageBox.Show(element + ": " + fe.Message.ToString());
            }
            return value;
        }

        public string ReadStringAtribute(XmlTextReader reader, string element)
        {
            string attribute = "";

            reader.MoveToContent();
            if (reader.HasAttributes)
            {
                attribute = reader.GetAttribute("Value");
            }
            reader.ReadStartElement(reader.LocalName);
            // Returns "" when the element has no attributes and null when it has attributes but
            // none named Value.
            return attribute;
        }

        public bool ReadBoolAtribute(XmlTextReader reader, string element)
        {
            string attribute = "";

            reader.MoveToContent();
            if (reader.HasAttributes)
            {
                attribute = reader.GetAttribute("Value");
            }
            reader.ReadStartElement(reader.LocalName);
            // No catch here: null (attributes present but no Value) gives false, while "" (no
            // attributes) or any text other than true or false, case ignored, throws
            // FormatException to the caller.
            return Convert.ToBoolean(attribute);
        }
    }
}
