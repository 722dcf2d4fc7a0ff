/*
 * Edits default values in an XML settings document. Load reads the file and remembers its path.
 * Each setter finds one fixed node under CatalogObjects/SegmentLabel/Input and replaces the text
 * of that node's Default attribute. Save writes the whole document back to the remembered path.
 * Load must run first: setters and Save work on that loaded document and path. A setter throws
 * NullReferenceException if its node or the node's Default attribute is missing.
 */
using System.Xml;
using System.Windows.Forms;

namespace _9499.GUI
{
    public class XmlDefaultSettings
    {
        private string filePath;
        private XmlDocument doc = new XmlDocument();

        public XmlDefaultSettings()
        {

        }

        public void Load(string path)
        {
            filePath = path;
            // With no resolver, external resources that the file references, such as DTDs, are not
            // fetched while it loads.
            doc.XmlResolver = null;
            doc.Load(filePath);
        }
        public void Save()
        {
            // Overwrites the same file passed to Load, so edits are kept only if Save is called
            // after the setters.
            doc.Save(filePath);
        }

        public void Editor(string editor)
        {
            XmlNode nodeEditor = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/Editor");
            nodeEditor.Attributes.GetNamedItem("Default").Value = editor;
        }
        /// <summary>
        /// double.ToString uses the current culture, so 2.5 may be stored as "2,5" on some systems.
        /// </summary>
        public void TCableType(double tCableType)
        {
            XmlNode nodeTCableType = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/CableTypes/DefaultTrunkCableIndex/Value");
            nodeTCableType.Attributes.GetNamedItem("Default").Value = tCableType.ToString();
        }
        /// <summary>
        /// Works the same way as TCableType but sets the spur cable index.
        /// </summary>
        public void SCableType(double sCableType)
        {
            XmlNode nodeSCableType = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/CableTypes/DefaultSpurCableIndex/Value");
            nodeSCableType.Attributes.GetNamedItem("Default").Value = sCableType.ToString();
        }
        public void Temperature(string temperature)
        {
            XmlNode nodeTemperature  = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/EnviromentTemperature");
            nodeTemperature.Attributes.GetNamedItem("Default").Value = temperature.ToString();
        }
        public void FDLoad(string fdLoad)
        {
            XmlNode nodeFDLoad = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/DefaultFDLoad");
            nodeFDLoad.Attributes.GetNamedItem("Default").Value = fdLoad.ToString();
        }
        public void SLength(string sLength)
        {
            XmlNode nodeSLength = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/DefaultSpurLengths");
            nodeSLength.Attributes.GetNamedItem("Default").Value = sLength.ToString();
        }
        public void FDMinVoltage(string fdMinVoltage) 
        {
            XmlNode nodeFDMinVoltage = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/FDMinVoltage");
            nodeFDMinVoltage.Attributes.GetNamedItem("Default").Value = fdMinVoltage.ToString();
        }
        public void SpurChecking(string spurChecking)
        {
            XmlNode nodeSpur = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/SpurShortCircuitChecking");
            nodeSpur.Attributes.GetNamedItem("Default").Value = spurChecking;
        }
        public void MeasureSystem(string measureSystem)
        {
            XmlNode nodeMeasureSystem = doc.SelectSingleNode("CatalogObjects/SegmentLabel/Input/MeasureSystem");
            nodeMeasureSystem.Attributes.GetNamedItem("Default").Value = measureSystem;
        }
    }
}
