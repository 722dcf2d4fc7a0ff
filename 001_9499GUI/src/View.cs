/*
 * Shows one fieldbus network document as an MDI child window with two tabs: a segment editor page
 * and a report page rendered as rich text. The constructor builds the editor page for either the
 * FF or the PA topology and binds each editor control to the document's data objects. The steps
 * must run in this order: resources and English UI culture, designer controls, Document, MDI
 * parent, then the topology builder, because every AddNew* method reads Document.
 * UpdateAllControls refreshes the editor controls and rebuilds the error list at the bottom from
 * the error lists of the segment label, cable fragments, host, power supply, field devices and
 * trunk participants, each classified by ErrorType. Selecting the report tab rebuilds the whole
 * rich-text report in a fixed section order, and the print handlers page through that same text
 * with FormatRange.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using _9499.TM;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.IO;

namespace _9499.GUI
{
	/// <summary>
	/// Bedeutung Klasse View
    /// Öffnet ein neues(Netzwerk)Dokument oder(Netzwerk)Editor-Fenster in einem Eltern MDI-Fenster, bei der jedes
	/// Dokument von View visualisiert. Von der View-Klasse kann mit Hilfe der Methode SelectedTabPageIndex der 
	/// gezeigte Bildschirmdruck gewechselt werden. Beim Start von View wird der Segmentbeschriftungsbildschirmdruck angezeigt.
    /// In der Klasse werden alle Eingabefelder des Editors definiert.
    /// Die Position der Eingabefelder auf dem Bildschirmformular wird mit System.Drawing.Point angegeben.
	/// </summary>
	public class View : System.Windows.Forms.Form
	{
        #region Variablen einer Klasse
		private const float displayDPI96 = 96f;             //Standardauflösung einer Zeichnung bzw. eines Textes

        // Konstanten, welche die auf dem Report-Formular angezeigten Typsprache definieren
		private const string erenOKType = "OK";
		/// <summary>
		/// Returned by ErrorType for blocking entries; callers compare against it to choose red
		/// over blue, and the report prefixes each message with it, giving lines such as "Error:
		/// ...".
		/// </summary>
		private const string erenErrorType = "Error";
		/// <summary>
		/// Returned by ErrorType for only two members, tmSegmentNoTPActive and
		/// tmPowerSupplyIdleVoltageRange; such rows are coloured blue.
		/// </summary>
		private const string erenWarningType = "Warning";
		/// <summary>
		/// Printed in place of actual voltages and currents whenever segmentControl.IsError is set.
		/// </summary>
		private const string notAcessible = "NA";

		// Konstanten, die auf dem Report-Formular das Tabulatorposition einstellen
		private const int tabFirst = 10;  
		/// <summary>
		/// Tab stops are pixel offsets, as RichTextBox.SelectionTabs expects; tabFirst, tabSecond
		/// and tabValue form the three stops used by the error-log lines of the report.
		/// </summary>
		private const int tabSecond = 50;
		private const int tabValue = 0xfa;
		/// <summary>
		/// tabLevel1, tabValue and tabLevel3 are the three stops of each trunk section block in the
		/// segment overview.
		/// </summary>
		private const int tabLevel1 = 220;
		private const int tabLevel2 = 0xfa;
		private const int tabLevel3 = 350;
		private const int tabLevelD1 = 10;
		/// <summary>
		/// tabLevelD2, together with tabFirst, forms the value column for the device counts and the
		/// cable length sum in the segment overview.
		/// </summary>
		private const int tabLevelD2 = 175;

        #region Deklaration allen Control-Variablen
		/// <summary>
		/// Container released in Dispose; imageList2 is created with it, so the tab icons are
		/// released together with it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1 = null;
		private System.Windows.Forms.Label label2 = null;
		
        private System.Windows.Forms.TabControl tabControl1 = null;
		private System.Windows.Forms.TabPage tabPage1 = null;
        private System.Windows.Forms.TabPage tabPage2 = null;
		/// <summary>
		/// Error log docked under the tabs and filled by UpdateErrorLog; because Sorting is
		/// Ascending, rows appear ordered by their first column, not in the order they were added.
		/// </summary>
		private System.Windows.Forms.ListView listView1 = null;
		private System.Windows.Forms.Splitter splitter1 = null;
		private System.Windows.Forms.ColumnHeader columnTag = null;
		private System.Windows.Forms.ColumnHeader columnType = null;
		private System.Windows.Forms.ColumnHeader columnDescription = null;
		/// <summary>
		/// Supplies the tab icons; tabPage1 uses image 0 and tabPage2 uses image 1.
		/// </summary>
		private System.Windows.Forms.ImageList imageList2 = null;
        private ArrayList fieldDevices = new ArrayList();
        /// <summary>
        /// Maps a language name to its CultureInfo; the constructor adds only "English" and applies
        /// it at once.
        /// </summary>
        private Hashtable langHash = null;
        /// <summary>
        /// Looks up every visible text of the report and the error log by key; each GetString call
        /// resolves against the thread's CurrentUICulture at the time of that call.
        /// </summary>
        private ResourceManager rm = null;
        #endregion

        /// <summary>
        /// Control-Liste auf dem Report-Formular
        /// </summary>
		private RichTextBoxEx richListScreen = null;    //Control RTF-Feld
		/// <summary>
		/// Created only for the FF topology and left null for PA, which is why UpdateAllControls
		/// checks it before use.
		/// </summary>
		private HostControl hostControl = null;         //Control M1-Feld 
		private PowerSupplyControl powerSupplyControl = null;   //Control Powersupply-Feld
		/// <summary>
		/// Its IsError flag decides whether the report prints actual values or notAcessible; the
		/// report methods read it without a null check, so it must have been built by one of the
		/// topology builders.
		/// </summary>
		private SegmentLabelControl segmentControl = null;  // Control Segmentbeschriftungsfenster
		/// <summary>
		/// Kept in fields because tabPage1_Paint reads their positions and sizes to draw the
		/// connecting bus lines.
		/// </summary>
		private TrunkParticipantsControl trunkParticipiantsControl1 = null; // Control Trunk Participiants-Feld(1-4)
		private TrunkParticipantsControl trunkParticipiantsControl2 = null;
		private TrunkParticipantsControl trunkParticipiantsControl3 = null;
		private TrunkParticipantsControl trunkParticipiantsControl4 = null;
        
        private MainForm mainForm = null;               // Eltern MDI-Fenster(MainForm) von mehreren Dokumenten(Netzwerks) aktiv ist
		private Doc document = null;               // Zeiger auf ein aktives Dokument(Netzwerk) zeigt
        #region Druck Control
        /// <summary>
        /// Prints the text of richListScreen through the BeginPrint, PrintPage and EndPrint
        /// handlers wired in InitializeComponent; the constructor sets its margins.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1 = null;
		/// <summary>
		/// Holds the character offset at which the next page starts; FormatRange returns it after
		/// each page, and BeginPrint resets it to 0.
		/// </summary>
		private int firstCharOnPage=0;      // Position des letzten gedruckten Zeichens	
		/// <summary>
		/// Reset to 0 by BeginPrint and incremented before each page is rendered, so the first page
		/// is passed as 1.
		/// </summary>
		private int pageNumber=0;           // Anzahl der Seiten
        #endregion
        #endregion
        #region Konstruktoren
		/// <summary>
		/// Konstruktoren der Klasse View
        /// Pro Dokument muss "View"-Konstruktor einmal aufgerufen werden. 
        /// In dem "View"-Konstruktor wird durch die if-Anweisungen die Topologie Fieldbuf Foundation(FF) oder Process Automation(PA) 
		/// bestimmt und danach werden die jeweiliger Bildschirmdruck erstellt. Anschließend wird das View-Fenster in einem Eltern 
		/// MDI-Fenster(MainForm) geöffnet.
		/// </summary>
		/// <param name="document">
		/// Zeiger auf ein neues Dokument
		/// </param>
        /// <param name="parent">
        /// Zeiger auf das Hauptfenster des Netzwerk-Editors
        /// </param>
		public View(Doc document, MainForm parent)
		{
            // The manager is created before the culture is switched; this still works because the
            // culture is read at each lookup, not here.
            rm = new ResourceManager(typeof(View));
            langHash = new Hashtable();
            langHash.Add("English", new CultureInfo("en"));
            // Sets the UI culture of the whole calling thread, so resource lookups of every form
            // on that thread use English afterwards, not only this view.
            Thread.CurrentThread.CurrentUICulture = (CultureInfo)langHash["English"];
            // Must run before anything that touches controls, such as SelectedTabPageIndex and
            // printDocument1 further down.
            InitializeComponent();
            // Document has to be assigned before CreateFFTopology or CreatePATopology, because
            // each AddNew* method reads its data objects from it.
            Document = document;
            this.MainForm = parent;
			MdiParent = parent;
			SelectedTabPageIndex = 0;
			// Topology is compared case-insensitively; when it matches neither constant, no editor
			// controls are built at all.
			if(Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
			{
				CreateFFTopology();
			}
			else if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
			{
				CreatePATopology();
			}
			// Title is the file name with its directory part removed.
			Text = Path.GetFileName(Document.FileName);

            // PageSettings margins are in hundredths of an inch, so 70 gives 0.7 inch at top,
            // bottom and left, and the right margin is 0.05 inch.
            printDocument1.DefaultPageSettings.Margins.Bottom = 70;
            printDocument1.DefaultPageSettings.Margins.Top = 70;
            printDocument1.DefaultPageSettings.Margins.Left = 70;
            printDocument1.DefaultPageSettings.Margins.Right = 5;
		}
        #endregion

		/// <summary>
		/// Der Bildschirmdruck wird gesetzt
		/// </summary>
		public int SelectedTabPageIndex
		{
			// Index 0 is the segment editor page and 1 the report page; setting 1 raises
			// SelectedIndexChanged, which rebuilds the report.
			get{return tabControl1.SelectedIndex;}
			set{tabControl1.SelectedIndex = value;}
		}

		/// <summary>
		/// Das Eltern MDI-Fenster wird gesetzt.
		/// </summary>
		public MainForm MainForm
		{
			get{return this.mainForm;}
			set{mainForm = value;}
		}

		/// <summary>
		/// Das Dokument wird gesetzt.
		/// </summary>
		public Doc Document
		{
			get{return document;}
			set{document = value;}
		}

		/// <summary>
		/// Die derzeitige Auflösung des Monitors wird ermittelt.
		/// </summary>
		public float DisplayDPISetting
		{
			get
			{
				// Graphics.FromHwnd needs the window handle, and reading Handle creates it if it
				// does not exist yet; the Graphics is disposed right after reading so no GDI
				// object is kept.
				Graphics graph = Graphics.FromHwnd(this.Handle);
				float dpiY = graph.DpiY;
				graph.Dispose();
				// Vertical resolution in dots per inch, for example 96 on a standard display, the
				// value held in displayDPI96.
				return dpiY;
			}
		}

		/// <summary>
		/// Eine PrintDocument-Objekt ist zurückgeliefert.
		/// </summary>
		public System.Drawing.Printing.PrintDocument PrintDocument
		{
			// Exposed so that callers can print or preview the report text with the handlers and
			// margins configured here.
			get{return printDocument1;}
		}

        #region Destruktor
        /// <summary>
        /// Destruktor der Klasse View
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when called with disposing true are managed components released; on the
			// finalizer path only the base cleanup runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Überladen der geerbten Methoden OnActivated() und OnClosing()
        /// <summary>
        /// Beim Aktivieren werden die Menüpunkte des Hauptfensters nach dem gewählten
        /// Bildschirmdruck (SelectedTabPageIndex) aktualisiert.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			if(this.MainForm != null)
			{
				// Passes the current tab index so the main window can enable the menu items that
				// fit the editor or the report page.
				mainForm.EnableMenuItemsByActiveView(SelectedTabPageIndex);
			}
		}

        /// <summary>
        /// Geerbte Methode OnClosing() wird überschrieben.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// When Document is already null, as on the second pass triggered by Close() below,
			// closing goes ahead without asking again.
			if(Document != null)
			{
				// CloseDocument decides whether the document may be closed; without a MainForm,
				// closing is cancelled for as long as a document is attached.
				if(this.MainForm != null && this.MainForm.CloseDocument(Document))
				{
					// Cleared before Close() so that the re-entrant OnClosing skips this block
					// instead of asking the main window a second time.
					Document = null;
					Close();
				}
				else
				{
					// Keeps the window open when the main window refuses to close the document.
					e.Cancel = true;
				}
			}
			base.OnClosing (e);
		}
		#endregion

		/// <summary>
		/// Mono validates every child when a window closes, which writes unchanged and hidden
		/// fields back and marks the document changed. As on Windows, only the focused box is
		/// validated: moving the focus off it to the tab control validates it, and its Validated
		/// handler writes the value into the document.
		/// </summary>
		public override bool ValidateChildren()
		{
			ActiveControl = tabControl1;
			// Reports success whatever the Validated handler of the focused box did.
			return true;
		}

		#region Component Designer generated code
        /// <summary>
        /// Standard-Konstruktur des TM-Formulars
        /// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(View));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnTag = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.richListScreen = new _9499.GUI.RichTextBoxEx();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTag,
            this.columnType,
            this.columnDescription});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 676);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1098, 97);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 1;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnTag
            // 
            this.columnTag.Text = "Tag";
            this.columnTag.Width = 150;
            // 
            // columnType
            // 
            this.columnType.Text = "Type";
            this.columnType.Width = 150;
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Description";
            this.columnDescription.Width = 800;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList2;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1098, 676);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.DockPadding.Top = 19;
            this.tabPage1.ImageIndex = 0;
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1090, 648);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Segment screen";
            this.tabPage1.Move += new System.EventHandler(this.tabPage1_Move);
            this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage1_Paint);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 24F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.Location = new System.Drawing.Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1208, 36);
            this.label1.TabIndex = 14;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPage2.Controls.Add(this.richListScreen);
            this.tabPage2.ImageIndex = 1;
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(1090, 648);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Report screen";
            // 
            // richListScreen
            // 
            this.richListScreen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richListScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richListScreen.Font = new System.Drawing.Font("Courier New", 9F);
            this.richListScreen.Location = new System.Drawing.Point(0, 0);
            this.richListScreen.Name = "richListScreen";
            this.richListScreen.ReadOnly = true;
            this.richListScreen.Size = new System.Drawing.Size(1086, 644);
            this.richListScreen.TabIndex = 0;
            this.richListScreen.Text = "";
            this.richListScreen.WordWrap = false;
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 673);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1098, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_EndPrint);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 24F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(7, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1208, 36);
            this.label2.TabIndex = 15;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.Visible = false;
            // 
            // View
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(1098, 773);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "View";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Paint-Handler wurde von der Paint-Method aufgerufen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void PaintHandler(object sender, PaintEventArgs e)
		{
			Rectangle rectangle = e.ClipRectangle;
		}

        /// <summary>
        /// PrintPage-Handler wurde von PrintPageEventHandler-Delegatenobjekt aufgerufen
        /// </summary>
        /// <param name="sender">Object-Delegatenobjekt</param>
        /// <param name="ev">PrintPageEventArgs-Ereignis</param>
        public void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            try
            {
                View activeView = (View)this.ActiveMdiChild;            //holt das aktive Child-Formular
                Doc document = activeView.Document;                     //holt Zeiger des Dokumenteninhalts
                ev.HasMorePages = false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
		#region Methode initialisiert alle Control des Editors
        /// <summary>
        /// Beginnt iniitalisieren des Segmentbeschriftungsbildschirmdruck
        /// </summary>
        /// <returns></returns>
		private SegmentLabelControl AddNewSegmentLabelControl()
		{
			// Stored in the field, because UpdateAllControls and the report methods use this
			// instance later.
			segmentControl = new SegmentLabelControl();
			// The editor is bound to segment label object 0 of the document, the same object that
			// UpdateErrorLog and the report read.
			SegmentLabelObject sLabelObject = Document.GetSegmentLabelData(0);
			segmentControl.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
			segmentControl.BusFragmentChecking = "";
			segmentControl.Comments = "";
			segmentControl.DefaultFieldDeviceLoad = 0;
			segmentControl.DefaultFieldDeviceMinVoltage = 0;
			segmentControl.DefaultProjectName = "";
			segmentControl.DefaultSegmentName = "";
			segmentControl.DefaultSpurLength = 0;
			segmentControl.Font = new System.Drawing.Font("Arial", 9F);
			segmentControl.Location = new System.Drawing.Point(750, 68);
            segmentControl.MaxAmbientTemperature = 0;
			segmentControl.Name = "segment2";
			segmentControl.ParentDoc = Document;
			segmentControl.SegmentLabelObject = sLabelObject;
			segmentControl.SpurCableType = 0;
			segmentControl.SpurShortCircuitChecking = "";
			// TabIndex 1 puts the segment label first in tab order, ahead of the host (2), power
			// supply (3) and trunk participants (4 to 7).
			segmentControl.TabIndex = 1;
			segmentControl.TrunkCableType = 0;

			return segmentControl;
		}

		/// <summary>
		/// M1 Host wird angelegt und mit Hilfe von Zeiger hostControl in TabPage1 eingebaut.
		/// </summary>
		/// <returns></returns>
		private HostControl AddNewHostControl()
		{
			// Stored in the field so that UpdateAllControls and tabPage1_Paint can reach it; this
			// method is called only by CreateFFTopology.
			hostControl = new HostControl();
			// Bound to host object 0, the same object that UpdateErrorLog and UpdateHostSummaries
			// read.
			HostObject hObject = Document.GetHostData(0);

            hostControl.ActualVoltage = 0;
            hostControl.ActualCurrent = 0;
            hostControl.BackColor = System.Drawing.Color.WhiteSmoke;
			hostControl.HostTage = "Default Tag 1";
			hostControl.HostObject = hObject;
			hostControl.Location = new System.Drawing.Point(7, 68);
			hostControl.Name = "host1";
            hostControl.OperatingCurrent = 0;
            hostControl.ParentDoc = Document;
			hostControl.TabIndex = 2;
			hostControl.Type = "";

			return hostControl;
		}	

		/// <summary>
		///  Power Supply wird angelegt. Es wird angewendet bei Profibus.
		/// </summary>
		/// <param name="caption">Powersupply wird für Profibus umbenannt</param>
		/// <param name="location">Position des Control wird neu gesetzt. (Profibus)</param>
		/// <returns></returns>
		private PowerSupplyControl AddNewPowerSupplyControl(string caption, 
			Point location, bool hMIntegrated)
		{
			// Shared by both topologies: CreateFFTopology passes "Power Supply" with hMIntegrated
			// false, and CreatePATopology passes "Coupling Device" with true.
			powerSupplyControl = new PowerSupplyControl();
			PowerSupplyObject pSObject = Document.GetPowerSupplyData(0);

            powerSupplyControl.ActualCurrent = 0;
            powerSupplyControl.ActualVoltage = 0;
            powerSupplyControl.ComponentName = caption;
			powerSupplyControl.HostMasterIntegrated = hMIntegrated;
            powerSupplyControl.IdleVoltage = 0;
			powerSupplyControl.Location = location;
			powerSupplyControl.Name = "powerSupply1";
            powerSupplyControl.NominalCurrent = 0;
			powerSupplyControl.ParentDoc = Document;
			powerSupplyControl.PowerSupplyObject = pSObject;
			// The selectable device types come from the document rather than from the control.
			powerSupplyControl.PowerSupplyTypes = Document.GetDefaultPowerSupplyTypes();
            powerSupplyControl.SourceResistance = 0;
            powerSupplyControl.TabIndex = 3;
			powerSupplyControl.TagName = "Default Tag 1";
			// The power supply starts with its terminator on, while every trunk participant
			// control starts with TerminatorStatus false.
			powerSupplyControl.TerminatorStatus = true;
			powerSupplyControl.RedundantStatus = false;
			powerSupplyControl.Type = "";

			return powerSupplyControl;
		}

        /// <summary>
        /// Builds one trunk participant box bound to trunk participant data at internalIndex; the
        /// builders call it with 0 to 3 and keep each result in its own field.
        /// </summary>
        private TrunkParticipantsControl AddNewTrunkParticipantsControl(
              string name, Point location, int internalIndex)
        {
            TrunkParticipantsControl tPControl = new TrunkParticipantsControl();
            // The same internalIndex selects the data object here and sets InternalIndex, TabIndex
            // and TPName below, so one value keeps the four in step.
            TrunkParticipantsObject tPObject = Document.GetTrunkParticipantsData(internalIndex);

            tPControl.ActualCurrent = 0;
            tPControl.ActualVoltage = 0;
            tPControl.BackColor = System.Drawing.Color.WhiteSmoke;
            tPControl.Font = new System.Drawing.Font("Arial", 9F,
              System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            tPControl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            tPControl.InternalIndex = internalIndex;
            tPControl.Location = location;
            tPControl.Name = name;
            tPControl.ParentDoc = Document;
            // Gives tab order 4 to 7 for indices 0 to 3.
            tPControl.TabIndex = 4 + internalIndex;
            // The tag is taken from the bound data object, whereas the host and power supply
            // controls start with the fixed text "Default Tag 1".
            tPControl.TagName = tPObject.TagName;
            tPControl.TerminatorStatus = false;
            // Index 0 gives "TP1" and index 3 gives "TP4".
            tPControl.TPName = "TP" + (internalIndex + 1).ToString();
            tPControl.TrunkParticipantsObject = tPObject;
            tPControl.TrunkParticipantsTypes = Document.GetDefaultTrunkParticipantsTypes();
            tPControl.Type = "";
            // The position is also stored in TPLocation, alongside the normal Location.
            tPControl.TPLocation = location;

            return tPControl;
        }
		#endregion

		/// <summary>
        /// erstellt Foundation Fieldbus-Topologie
        /// </summary>
		private void CreateFFTopology()
        {
			// label1 is shown for FF and label2 for PA; both sit at the same place with the same
			// size, so exactly one banner shows.
			label1.Visible = true;
			// FF layout: host at (7,68), power supply below it at (7,245), segment label at the
			// right at (750,68), and the trunk participants in a 2x2 grid with columns at x 7 and
			// 615 and rows at y 560 and 940.
			this.tabPage1.Controls.Add(AddNewSegmentLabelControl());
			this.tabPage1.Controls.Add(AddNewHostControl());
			this.tabPage1.Controls.Add(AddNewPowerSupplyControl("Power Supply", 
				new Point(7, 245), false));
			// Each control is stored in its field before being added, because tabPage1_Paint draws
			// from these fields.
			trunkParticipiantsControl1 = AddNewTrunkParticipantsControl("trunkParticipiants1", 
				new Point(7, 560), 0);
			this.tabPage1.Controls.Add(trunkParticipiantsControl1);
			trunkParticipiantsControl2 = AddNewTrunkParticipantsControl("trunkParticipiants2", 
				new Point(615, 560), 1);
			this.tabPage1.Controls.Add(trunkParticipiantsControl2);
			trunkParticipiantsControl3 = AddNewTrunkParticipantsControl("trunkParticipiants3", 
				new Point(7, 940), 2);
			this.tabPage1.Controls.Add(trunkParticipiantsControl3);
			trunkParticipiantsControl4 = AddNewTrunkParticipantsControl("trunkParticipiants4", 
				new Point(615, 940), 3);
			this.tabPage1.Controls.Add(trunkParticipiantsControl4);
		}

		/// <summary>
		/// erstellt Profibus-Topologie(PA)
		/// </summary>
		private void CreatePATopology()
		{
			// PA has no host: the coupling device takes the top left at (6,68) and the trunk
			// participant grid moves up to rows 500 and 880.
			label2.Visible = true;
			this.tabPage1.Controls.Add(AddNewSegmentLabelControl());
			this.tabPage1.Controls.Add(AddNewPowerSupplyControl("Coupling Device", 
				new Point(6, 68), true));
			trunkParticipiantsControl1 = AddNewTrunkParticipantsControl("trunkParticipiants1", 
				new Point(6, 500), 0);
			this.tabPage1.Controls.Add(trunkParticipiantsControl1);
			trunkParticipiantsControl2 = AddNewTrunkParticipantsControl("trunkParticipiants2", 
				new Point(615, 500), 1);
			this.tabPage1.Controls.Add(trunkParticipiantsControl2);
			trunkParticipiantsControl3 = AddNewTrunkParticipantsControl("trunkParticipiants3", 
				new Point(6, 880), 2);
			this.tabPage1.Controls.Add(trunkParticipiantsControl3);
			trunkParticipiantsControl4 = AddNewTrunkParticipantsControl("trunkParticipiants4", 
				new Point(615, 880), 3);
			this.tabPage1.Controls.Add(trunkParticipiantsControl4);
		}

		/// <summary>
		/// Methode aktualisiert alle Control im Segmentbeschriftungsbildschirmdruck.
		/// </summary>
		public void UpdateAllControls()
		{
			// Does nothing when no document is attached; each control is checked separately
			// because the host exists only for FF.
			if(Document != null)
			{
				if(segmentControl != null)
				{
					segmentControl.UpdateControl();
				}
				if(hostControl != null)
				{
					hostControl.UpdateControl();
				}
				if(powerSupplyControl != null)
				{
					powerSupplyControl.UpdateControl();
				}
				if(trunkParticipiantsControl1 != null)
				{
					trunkParticipiantsControl1.UpdateControl();
				}
				if(trunkParticipiantsControl2 != null)
				{
					trunkParticipiantsControl2.UpdateControl();
				}
				if(trunkParticipiantsControl3 != null)
				{
					trunkParticipiantsControl3.UpdateControl();
				}
				if(trunkParticipiantsControl4 != null)
				{
					trunkParticipiantsControl4.UpdateControl();
				}
				// The error list is rebuilt after the controls, from the error lists held in the
				// document's data objects.
				UpdateErrorLog();
			}
		}

		/// <summary>
		/// Methode aktualisiert Fehlerprotokoll, sollte der Formbereich von Zeit zu Zeit geändert werden.
		/// </summary>
		private void UpdateErrorLog()
		{
			// Cleared first so that repeated calls replace the rows instead of adding to them.
			listView1.Items.Clear();

			// Set by every row except trunk participant warnings; when it stays false, one green
			// OK row is added at the end.
			bool hasErrors = false;
			if(Document != null)
			{
				SegmentLabelObject sLoj = Document.GetSegmentLabelData(0);
				// Segment label rows are red for the Error type and blue for anything else, which
				// includes warnings and the empty type ErrorType returns for unlisted members.
				for(int i=0; i < sLoj.SegmentLabelError.Count; i++)
				{
					hasErrors = true;
					ListViewItem lVI = new ListViewItem();
					lVI.Text = this.rm.GetString("errorLogSegment.Text");
                    string type = ErrorType((ErrorsEnum)sLoj.SegmentLabelError[i]);
					if(type == erenErrorType)
					{
						lVI.ForeColor = System.Drawing.Color.Red;
					}
					else
					{
						lVI.ForeColor = System.Drawing.Color.Blue;
					}
					lVI.SubItems.Add(type);
                    // The "no trunk participant active" warning is looked up under its own key.
                    if ((ErrorsEnum)sLoj.SegmentLabelError[i] != ErrorsEnum.tmSegmentNoTPActive)
                    {
                        lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)sLoj.SegmentLabelError[i]).ToString()));
                    }
                    else
                    {
                        lVI.SubItems.Add(this.rm.GetString("tmSegmentNoTPActive"));
                    }
					listView1.Items.Add(lVI);
				}

				// Five cable fragments, 0 to 4, are checked; the row label ends in the raw index,
				// so the first fragment shows as "... 0", and all of its rows are red whatever the
				// type.
				for(int al=0; al < 5; al++)
				{
					CableFragmentObject cFObject = Document.GetCableFragmentData(al);
					for(int i=0; i < cFObject.CableFragmentError.Count; i++)
					{
						hasErrors = true;
                        ListViewItem lVI = new ListViewItem();
                        lVI.Text = this.rm.GetString("errorLogCableFragment.Text") + " " + al.ToString();
						lVI.ForeColor = System.Drawing.Color.Red;
						lVI.SubItems.Add(ErrorType((ErrorsEnum)cFObject.CableFragmentError[i]));
						lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)cFObject.CableFragmentError[i]).ToString()));
						listView1.Items.Add(lVI);
					}
				}

				// Host object 0 is read for both topologies; every host row is red.
				HostObject hObject = Document.GetHostData(0);
				for(int i=0; i < hObject.HostError.Count; i++)
				{
					hasErrors = true;
					ListViewItem lVI = new ListViewItem();
					lVI.Text = this.rm.GetString("errorLogHost.Text");
					lVI.ForeColor = System.Drawing.Color.Red;
					lVI.SubItems.Add(ErrorType((ErrorsEnum)hObject.HostError[i]));
					lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)hObject.HostError[i]).ToString()));
					listView1.Items.Add(lVI);
				}

				PowerSupplyObject pSObject = Document.GetPowerSupplyData(0);
				for(int i=0; i < pSObject.PowerSupplyError.Count; i++)
				{
					hasErrors = true;
					ListViewItem lVI = new ListViewItem();
					// The row label follows the topology: FF uses the power supply key, and
					// anything else uses the coupling-device key.
					if(Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
					{
						lVI.Text = this.rm.GetString("errorLogPowerSupply.Text");
					}
					else
					{
						lVI.Text = this.rm.GetString("errorLogCouplingDevice.Text");
					}
					lVI.ForeColor = System.Drawing.Color.Red;
					lVI.SubItems.Add(ErrorType((ErrorsEnum)pSObject.PowerSupplyError[i]));
                    // The idle-voltage range warning is looked up under its own key.
                    if ((ErrorsEnum)pSObject.PowerSupplyError[i] != ErrorsEnum.tmPowerSupplyIdleVoltageRange)
                    {
                        lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)pSObject.PowerSupplyError[i]).ToString()));
                    }
                    else
                    {
                        lVI.SubItems.Add(this.rm.GetString("tmPowerSupplyIdleVoltageRange"));
                    }
					listView1.Items.Add(lVI);
				}
				// Only activated field devices are listed; errors of inactive ones are ignored.
				for(int spurIntIndex=0; spurIntIndex < TechnicalModule.MaxCountOfSpurs; spurIntIndex++)
				{
					FieldDeviceObject fieldDevice = Document.GetFieldDeviceData(spurIntIndex);
					if(fieldDevice.Activate)
					{
						// Maps the flat spur index to a 1-based TP number and spur number. For
						// example, if MaxCountOfSpursInTP is 8, index 15 gives TP 15/8+1 = 2 and
						// spur (15+1)%8 = 0, which is corrected to 8, so the row reads TP 2 - FD
						// 8.
						int tPIndex = (spurIntIndex / TechnicalModule.MaxCountOfSpursInTP) + 1;
						int spurIndex = (spurIntIndex + 1) % TechnicalModule.MaxCountOfSpursInTP;
						if(spurIndex == 0)
						{
							spurIndex = TechnicalModule.MaxCountOfSpursInTP;
						}
						for(int i=0; i < fieldDevice.FieldDeviceError.Count; i++)
						{
							hasErrors = true;
							ListViewItem lVI = new ListViewItem();
							string tp = this.rm.GetString("errorLogTP.Text");
							lVI.Text = String.Format("{0} {1} - {2} {3}", 
								tp, tPIndex.ToString(), 
								this.rm.GetString("errorLogFD.Text"),
								spurIndex.ToString());
							lVI.ForeColor = System.Drawing.Color.Red;
							lVI.SubItems.Add(ErrorType((ErrorsEnum)fieldDevice.FieldDeviceError[i]));
							lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)fieldDevice.FieldDeviceError[i]).ToString()));
							listView1.Items.Add(lVI);
						}
					}
				}

				// Only Error-type entries set hasErrors here, so trunk participant warnings alone
				// still let the green OK row appear; the label is joined to the number without a
				// space.
				for(int tPIndex=0; tPIndex < 4; tPIndex++)
				{
					TrunkParticipantsObject tPObject = Document.GetTrunkParticipantsData(tPIndex);

						for(int i=0; i < tPObject.TrunkParticipantsError.Count; i++)
						{
							ListViewItem lVI = new ListViewItem();
							lVI.Text = this.rm.GetString("errorLogTP.Text") + (tPIndex+1).ToString();
							string type = ErrorType((ErrorsEnum)tPObject.TrunkParticipantsError[i]);
							if(type == erenErrorType)
							{
								hasErrors = true;
								lVI.ForeColor = System.Drawing.Color.Red;
							}
							else
							{
								lVI.ForeColor = System.Drawing.Color.Blue;
							}
							lVI.SubItems.Add(type);
                            // The inactive-TP error is looked up under its own key.
                            if ((ErrorsEnum)tPObject.TrunkParticipantsError[i] != ErrorsEnum.tmTPNotActive)
                            {
                                lVI.SubItems.Add(this.rm.GetString(((ErrorsEnum)tPObject.TrunkParticipantsError[i]).ToString()));
                            }
                            else
                            {
                                lVI.SubItems.Add(this.rm.GetString("tmTPNotActive"));
                            }
							listView1.Items.Add(lVI);
						}
				}

				// The OK message depends on spur short-circuit checking: a value equal to
				// NOAsString, ignoring case, gives tmOK, and any other value gives
				// tmOKShortCircuit.
				if(!hasErrors)
				{
					ListViewItem lVI = new ListViewItem();
					lVI.Text = this.rm.GetString("errorLogSegment.Text");
					lVI.ForeColor = System.Drawing.Color.Green;
					lVI.SubItems.Add(erenOKType);
					if(sLoj.SpurShortCircuitChecking.ToLower() == Doc.NOAsString.ToLower())
					{
						lVI.SubItems.Add(this.rm.GetString("tmOK"));
					}
					else
					{
						lVI.SubItems.Add(this.rm.GetString("tmOKShortCircuit"));
					}
					listView1.Items.Add(lVI);
				}
			}
		}
		#region Update des RTF-Formular
        /// <summary>
        /// Ursprüngliche RTF-Felder werden gelöscht. 
        /// </summary>
        protected void UpdateListScreen()
		{
			// Clear empties the box and SelectAll selects the empty content, so the tab stops set
			// next apply to the text appended after them.
			richListScreen.Clear();
			richListScreen.SelectAll();
			int[] tabStops = {0, 0};
			tabStops[0] = tabFirst;
			tabStops[1] = tabValue;
			richListScreen.SelectionTabs = tabStops;
            // The sections are appended in this fixed order; UpdateSegmentOverview ends with a
            // page break, so everything from UpdateSegmentDetails on starts on a new printed page.
            this.UpdateSegmentSummaries();
            this.UpdateCheckSummaries();
            this.UpdateSegmentOverview();
            this.UpdateSegmentDetails();
			this.UpdateHostSummaries();
			this.UpdatePowerSupplySummaries();
			this.UpdateTrunkParticipantSummaries();
		}

		/// <summary>
		/// Kompletter Report-Ausdruck wird gestaltet in folgender Reihenfolge:
        /// Titel, Membername, Protokoll.
        /// Dies ist beim Ausdrucken und Speichern sehr nützlich.
		/// </summary>
		private void UpdateSegmentSummaries()
		{
			if(Document != null)
			{
                // The report starts with two blank lines in normal style before the title.
                this.richListScreen.SetNormalStyle();
                richListScreen.AppendNewLine();
				richListScreen.AppendNewLine();
				this.richListScreen.SetTitleStyle();
				if(Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
				{
					// The FF title is cut from MainForm.FF into characters 0, 1 to 9 and 10 to 22,
					// styled title, heading and title in turn; FF must be at least 23 characters
					// long, or Substring throws ArgumentOutOfRangeException.
					this.richListScreen.AppendText(MainForm.FF.Substring(0,1));
					this.richListScreen.SetHeadingStyle();
					this.richListScreen.AppendText(MainForm.FF.Substring(1,9));
					this.richListScreen.SetTitleStyle();
					this.richListScreen.AppendText(MainForm.FF.Substring(10,13));
				}
				else if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
				{
					// The PA title is a single resource string in title style.
					this.richListScreen.AppendText(this.rm.GetString("View.labelProfibusFieldbus"));
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetHeadingStyle();
				this.richListScreen.AppendText(this.rm.GetString("listScreenSegment.SegmentProperties"));
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();

				// Each following row is a resource label followed by a value from segment label
				// object 0.
				SegmentLabelObject sLoj = Document.GetSegmentLabelData(0);
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.Editor"), 
					sLoj.Editor);
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.ProjectName"), 
					sLoj.ProjectName);
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.SegmentName"), 
					sLoj.SegmentName);
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.EnviromentTemperature"), 
					GetTemperatureAndUnitAsText(sLoj.MaxAvailableTemperature));
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.FDMinVoltage"),
					RoundDouble(sLoj.DefaultFieldDeviceMinVoltage, 1) + " V");
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.SpurShortCircuitChecking"), 
					sLoj.SpurShortCircuitChecking);
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.Comments"), 
					sLoj.Comments);
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
			}
		}

		/// <summary>
		/// Methode aktualisiert Fehlerübersicht
		/// </summary>
		private void UpdateCheckSummaries()
		{
			if(Document != null)
			{
				// Works like the flag in UpdateErrorLog: it decides whether the OK line is written
				// at the end.
				bool hasErrors = false;
				SegmentLabelObject sLabel = Document.GetSegmentLabelData(0);
				this.richListScreen.SetHeadingStyle();
				this.richListScreen.AppendText(this.rm.GetString("listScreenSegment.CheckResults"));
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.DateTime"), 
					sLabel.Time.ToLongDateString());
				this.richListScreen.AppendNewLine();

				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendText(
					this.rm.GetString("listScreenSegment.FieldbusSegment"));
				this.richListScreen.AppendTab();
				// The overall segment state picks the colour case-insensitively: "error" is red,
				// "warning" is blue, and any other text is normal.
				switch(sLabel.FieldbusSegment.ToLower())
				{
					case "error":
						this.richListScreen.SetNormalRedStyle();
						break;
					case "warning":
						this.richListScreen.SetNormalBlueStyle();
						break;
					default:
						this.richListScreen.SetNormalStyle();
						break;
				}
				this.richListScreen.AppendText(sLabel.FieldbusSegment);
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();

				this.richListScreen.SetHeading2Style();
				this.richListScreen.AppendNewLine(); 
				this.richListScreen.AppendText(
					this.rm.GetString("listScreenSegment.ErrorLog"));
				this.richListScreen.SetNormalStyle();
				// The caret is moved to the end before the three tab stops are set, so they apply
				// to the error lines that follow.
				richListScreen.SelectionStart = richListScreen.TextLength;
				int[] tabStops2 = {0, 0, 0};
				tabStops2[0] = tabFirst;    
				tabStops2[1] = tabSecond;
				tabStops2[2] = tabValue;
				richListScreen.SelectionTabs = tabStops2;

				// The report lists errors in this order: trunk participants, field devices, power
				// supply, host, cable fragments, segment; this differs from the order
				// UpdateErrorLog adds them.
				for(int tPIndex=0; tPIndex < 4; tPIndex++)
				{
                    TrunkParticipantsObject tPObject = Document.GetTrunkParticipantsData(tPIndex);
						for(int i=0; i < tPObject.TrunkParticipantsError.Count; i++)
						{
							richListScreen.AppendNewLine();
							string type = ErrorType((ErrorsEnum)tPObject.TrunkParticipantsError[i]);
							if(type == erenErrorType)
							{
								// As in the error list, a trunk participant warning is printed in
								// blue but does not suppress the OK line.
								hasErrors = true;
								richListScreen.SetNormalRedStyle();
							}
							else
							{
								richListScreen.SetNormalBlueStyle();
							}
							// Each line carries the component label at the first stop, then "Type:
							// message".
							richListScreen.AppendTabFormatingText(
								this.rm.GetString("errorLogTP.Text") + (tPIndex+1).ToString(),
								type + ": " + 
                                this.rm.GetString(((ErrorsEnum)tPObject.TrunkParticipantsError[i]).ToString()));
						}
				}

				for(int spurIntIndex=0; spurIntIndex < TechnicalModule.MaxCountOfSpurs; spurIntIndex++)
				{
					FieldDeviceObject fieldDevice = Document.GetFieldDeviceData(spurIntIndex);
					if(fieldDevice.Activate)
					{
						// Same flat-index to TP/spur mapping as in UpdateErrorLog, so list view
						// and report name each device alike.
						int tPIndex = (spurIntIndex / TechnicalModule.MaxCountOfSpursInTP) + 1;
						int spurIndex = (spurIntIndex + 1) % TechnicalModule.MaxCountOfSpursInTP;
						if(spurIndex == 0)
						{
							spurIndex = TechnicalModule.MaxCountOfSpursInTP;
						}
						for(int i=0; i < fieldDevice.FieldDeviceError.Count; i++)
						{
							hasErrors = true;
							string type = ErrorType((ErrorsEnum)fieldDevice.FieldDeviceError[i]);
							richListScreen.AppendNewLine();
							richListScreen.SetNormalRedStyle();
							string tp = this.rm.GetString("errorLogTP.Text");
							richListScreen.AppendTabFormatingText(
								String.Format("{0} {1} - {2} {3}", 
								tp, tPIndex.ToString(), 
								this.rm.GetString("errorLogFD.Text"),
								spurIndex.ToString()),
								type + ": " + 
                                this.rm.GetString(((ErrorsEnum)fieldDevice.FieldDeviceError[i]).ToString()));
						}
					}
				}

				PowerSupplyObject pSObject = Document.GetPowerSupplyData(0);
				for(int i=0; i < pSObject.PowerSupplyError.Count; i++)
				{
					hasErrors = true;
					string type = ErrorType((ErrorsEnum)pSObject.PowerSupplyError[i]);
					richListScreen.AppendNewLine();
					richListScreen.SetNormalRedStyle();
					// The power supply key is used here for both topologies, unlike the list view,
					// which switches to the coupling-device key for PA.
					richListScreen.AppendTabFormatingText(
						this.rm.GetString("errorLogPowerSupply.Text"),
						type + ": " + 
                        this.rm.GetString(((ErrorsEnum)pSObject.PowerSupplyError[i]).ToString()));
				}

				HostObject hObject = Document.GetHostData(0);
				for(int i=0; i < hObject.HostError.Count; i++)
				{
					hasErrors = true;
					string type = ErrorType((ErrorsEnum)hObject.HostError[i]);
					richListScreen.AppendNewLine();
					richListScreen.SetNormalRedStyle();
					richListScreen.AppendTabFormatingText(
						this.rm.GetString("errorLogHost.Text"),
						type + ": " + 
                        this.rm.GetString(((ErrorsEnum)hObject.HostError[i]).ToString()));
				}

				for(int al=0; al < 5; al++)
				{
					CableFragmentObject cFObject = Document.GetCableFragmentData(al);
					for(int i=0; i < cFObject.CableFragmentError.Count; i++)
					{
						hasErrors = true;
						string type = ErrorType((ErrorsEnum)cFObject.CableFragmentError[i]);
						richListScreen.AppendNewLine();
						richListScreen.SetNormalRedStyle();
						richListScreen.AppendTabFormatingText(
							this.rm.GetString("errorLogCableFragment.Text") + " " + al.ToString(),
							type + ": " + 
                            this.rm.GetString(((ErrorsEnum)cFObject.CableFragmentError[i]).ToString()));
					}
				}

				for(int i=0; i < sLabel.SegmentLabelError.Count; i++)
				{
					hasErrors = true;
					string type = ErrorType((ErrorsEnum)sLabel.SegmentLabelError[i]);
					richListScreen.AppendNewLine();
					if(type == erenErrorType)
					{
						richListScreen.SetNormalRedStyle();
					}
					else
					{
						richListScreen.SetNormalBlueStyle();
					}
					richListScreen.AppendTabFormatingText(
						this.rm.GetString("errorLogSegment.Text"),
						type + ": " + 
                        this.rm.GetString(((ErrorsEnum)sLabel.SegmentLabelError[i]).ToString()));
				}

				if(!hasErrors)
				{
					richListScreen.AppendNewLine();
					richListScreen.SetNormalGreenStyle();
					// A value equal to YesAsString, ignoring case, gives the short-circuit OK
					// text; any other value gives the plain OK text.
					if(sLabel.SpurShortCircuitChecking.ToLower() == Doc.YesAsString.ToLower())
					{
						richListScreen.AppendTabFormatingText(
							this.rm.GetString("errorLogSegment.Text"),
							erenOKType + ": " + this.rm.GetString("tmOKShortCircuit"));
					}
					else
					{
						richListScreen.AppendTabFormatingText(
							this.rm.GetString("errorLogSegment.Text"),
							erenOKType + ": " + this.rm.GetString("tmOK"));
					}
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();

				this.richListScreen.SetNormalStyle();
				// Prints an empty underscore line next to the approval label for a handwritten
				// signature.
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegment.Approved"), 
					"____________________________");
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
			}
		}

        /// <summary>
        /// Methode aktualisiert Segmentinformation, was im Netzwerk zu finden ist.
        /// </summary>
		private void UpdateSegmentOverview()
		{
			if(Document != null)
			{
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetHeadingStyle();
				this.richListScreen.AppendText(this.rm.GetString("listScreenSegmentOverview.SegmentOverview"));
				this.richListScreen.SetNormalStyle();
				richListScreen.AppendNewLine();
				richListScreen.AppendNewLine();

                // Saves the current tab stops so they can be restored after the three count rows
                // that need the value column at tabLevelD2.
                int[] ownTabsPos = richListScreen.SelectionTabs;
				int[] tabStops1 = {0, 0};
				tabStops1[0] = tabFirst;
				tabStops1[1] = tabLevelD2;
				richListScreen.SelectionTabs = tabStops1;
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegmentOverview.FieldDevices"), 
					Document.CountOfFieldDevices.ToString());
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegmentOverview.FieldDeviceCouplers"),
					Document.CountOfFieldDeviceCouplers.ToString());
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendFormatingText(
					this.rm.GetString("listScreenSegmentOverview.SumOfCableLengths"),
					GetLengthAndUnitAsText(RoundDouble(Document.SumOfCableLengths, 1)));
				this.richListScreen.AppendNewLine();
                richListScreen.SelectionTabs = ownTabsPos;
                this.richListScreen.SetNormalStyle();

				this.richListScreen.AppendNewLine();
				// FF prints the host with its redundancy, trunk section 0 and the power supply
				// type; PA prints only the coupling device's redundancy and no section 0.
				if(Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
				{
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					this.richListScreen.AppendText(this.rm.GetString("listScreenSegmentOverview.Host"));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendText(" " + Document.GetHostData(0).Type);
					this.richListScreen.AppendText(" ");
					if(Document.GetHostData(0).Redundant)
					{
						this.richListScreen.AppendText(this.rm.GetString("listScreenSegmentOverview.Redundant"));
					}
					else
					{
						this.richListScreen.AppendText(this.rm.GetString("listScreenSegmentOverview.Simplex"));
					}
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();

					this.UpdateSegmentOverviewTrunkSection(0);

					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					this.richListScreen.AppendText(
						this.rm.GetString("listScreenSegmentOverview.FieldbusPowerSupply"));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendText(" " + Document.GetPowerSupplyData(0).Type);
					this.richListScreen.AppendNewLine();
					this.richListScreen.AppendNewLine();
				}
				else if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
				{
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					this.richListScreen.AppendText(
						this.rm.GetString("listScreenSegmentOverview.CouplingDevice"));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendText(" ");
					if(Document.GetPowerSupplyData(0).Redundant)
					{
						this.richListScreen.AppendText(
							this.rm.GetString("listScreenSegmentOverview.Redundant"));
					}
					else
					{
						this.richListScreen.AppendText(
							this.rm.GetString("listScreenSegmentOverview.Simplex"));
					}
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
				}
				
				// Sections 1 to 4 alternate with trunk devices 1 to 4, so section n is written
				// right before trunk device n.
				this.UpdateSegmentOverviewTrunkSection(1);
				this.UpdateSegmentOverviewTrunkDevice(0);
				this.UpdateSegmentOverviewTrunkSection(2);
				this.UpdateSegmentOverviewTrunkDevice(1);
				this.UpdateSegmentOverviewTrunkSection(3);
				this.UpdateSegmentOverviewTrunkDevice(2);
				this.UpdateSegmentOverviewTrunkSection(4);
				this.UpdateSegmentOverviewTrunkDevice(3);

				// Ends the overview on its own page, so the detail sections start a new printed
				// page.
				this.richListScreen.AppendPageBreak();
			}
		}




        /// <summary>
        /// Methode schreibt die Überschrift der Segmentdetails.
        /// </summary>
		private void UpdateSegmentDetails()
		{
			// Writes only the heading; the host, power supply and trunk participant details follow
			// from UpdateListScreen.
			richListScreen.AppendNewLine();
			this.richListScreen.SetHeadingStyle();
			this.richListScreen.AppendText(this.rm.GetString("listScreenSegmentOverview.SegmentDetails"));
			this.richListScreen.SetNormalStyle();
		}

		/// <summary>
		/// hängt danach hängt die Information im Segmentbeschriftungs-Formular hinterher
		/// </summary>
		/// <param name="index"></param>
		private void UpdateSegmentOverviewTrunkSection(int index)
		{
            // The tab stops are saved before the check and restored at the end, so the caller's
            // layout survives even when Document is null.
            int[] ownTabsPos = richListScreen.SelectionTabs;
			int[] tabStops1 = {0, 0, 0};
			tabStops1[0] = tabLevel1;
			tabStops1[1] = tabValue;
			tabStops1[2] = tabLevel3;
			if(Document != null)
			{
				richListScreen.SelectionTabs = tabStops1;
				this.richListScreen.SetHeading2Style();
				this.richListScreen.AppendText(
					this.rm.GetString("listScreenSegmentOverview.TrunkSection") + " " + index.ToString());
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(this.rm.GetString("listScreenCable.CableType"), 
					GetCableTypeAndUnitAsText(Document.GetCableFragmentData(index).Type));
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(this.rm.GetString("listScreenCable.Length"), 
					GetLengthAndUnitAsText(Document.GetCableFragmentData(index).Length));
				this.richListScreen.AppendNewLine();
			}
            richListScreen.SelectionTabs = ownTabsPos;

		}

		/// <summary>
		/// Information zum jeweiligen TP wird gesetzt.
		/// </summary>
		/// <param name="index"></param>
		private void UpdateSegmentOverviewTrunkDevice(int index)
		{
			this.richListScreen.SetNormalStyle();
			this.richListScreen.AppendNewLine();
			this.richListScreen.SetHeading2Style();
			this.richListScreen.AppendText(
				this.rm.GetString("listScreenSegmentOverview.TrunkDevice") + " " + 
				(index + 1).ToString()+ ":");
			this.richListScreen.SetNormalStyle();
			this.richListScreen.AppendText(" " + Document.GetTrunkParticipantsData(index).Description);
			// Indices 0 to 2 are followed by two blank lines; the last device, index 3, is not,
			// because UpdateSegmentOverview adds a page break next.
			if(index < 3)
			{
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
			}
		}


		/// <summary>
		/// Methode aktualisiert der Host-Optimierungs und Parameter-Bildschirmdruck des Report-Formular
		/// </summary>
		private void UpdateHostSummaries()
		{
			// Written only for FF, the only topology that builds a host control.
			if(Document != null && Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
			{
				HostObject hostObject = Document.GetHostData(0);
				this.richListScreen.AppendNewLine();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetHeading2Style();
				this.richListScreen.AppendText(this.rm.GetString("listScreenHost.Host"));
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenHost.TagName"), hostObject.TagName);
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
                this.richListScreen.AppendTabFormatingText(
                    this.rm.GetString("listScreenHost.OperatingCurrent"),
                    RoundDouble(hostObject.OperatingCurrent, 1) + " mA");
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenHost.Redundant"),
					hostObject.Redundant ? this.rm.GetString("listScreen.Yes") : 
					this.rm.GetString("listScreen.No"));
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenHost.UtpMin"), 
					RoundDouble(hostObject.UtpMin, 1) + " V");
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				// When the segment check is in error, actual values are replaced by notAcessible.
				if(!segmentControl.IsError)
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenHost.ActualVoltage"), 
						RoundDouble(hostObject.ActualVoltage, 1) + " V");
				}
				else
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenHost.ActualVoltage"), 
						notAcessible);
				}
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenHost.Terminator"),
					hostObject.Terminator ? this.rm.GetString("listScreen.Yes") : 
					this.rm.GetString("listScreen.No"));
			}
		}

		/// <summary>
		/// Powersupply wird auf dem Formular gesetzt
		/// </summary>
		private void UpdatePowerSupplySummaries()
		{
			if(Document != null)
			{
				// Power supply object 0 serves as the power supply for FF and as the coupling
				// device for PA.
				PowerSupplyObject powerObject = Document.GetPowerSupplyData(0);
				if(Document.Topology.ToLower() == Doc.TopologyFF.ToLower())
				{
					this.richListScreen.AppendNewLine();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					this.richListScreen.AppendText(this.rm.GetString("listScreenPowerSupply.PowerSupply"));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.TagName"), powerObject.TagName);
					this.richListScreen.AppendNewLine();
				}
				else if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
				{
					this.richListScreen.AppendNewLine();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					this.richListScreen.AppendText(
						this.rm.GetString("listScreenCouplingDevice.CouplingDevice"));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenCouplingDevice.TagName"), 
						powerObject.TagName);
					this.richListScreen.AppendNewLine();
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenPowerSupply.Type"), powerObject.Type);
				this.richListScreen.AppendNewLine();
				if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
				{
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenCouplingDevice.Redundant"),
						powerObject.Redundant ? this.rm.GetString("listScreen.Yes") : 
						this.rm.GetString("listScreen.No"));
					this.richListScreen.AppendNewLine();
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenPowerSupply.NominalVoltage"),
					RoundDouble(powerObject.IdleVoltage, 1) + " V");
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenPowerSupply.NominalCurrent"),
					RoundDouble(powerObject.NominalCurrent, 1) + " mA");
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				if(!segmentControl.IsError)
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.ActualVoltage"),
						RoundDouble(powerObject.ActualVoltage, 1) + " V");
				}
				else
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.ActualVoltage"),
						notAcessible);
				}
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				if(!segmentControl.IsError)
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.ActualCurrent"),
						RoundDouble(powerObject.ActualCurrent, 1) + " mA");
				}
				else
				{
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.ActualCurrent"),
						notAcessible);
				}
				this.richListScreen.AppendNewLine();
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendTabFormatingText(
					this.rm.GetString("listScreenPowerSupply.Terminator"),
					powerObject.Terminator ? this.rm.GetString("listScreen.Yes") : 
					this.rm.GetString("listScreen.No"));
				this.richListScreen.AppendNewLine();
				if(Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
				{
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenPowerSupply.HostIntegrated"),
						powerObject.HostMasterIntegrated ? this.rm.GetString("listScreen.Yes") : 
						this.rm.GetString("listScreen.No"));
					this.richListScreen.AppendNewLine();
				}
			}
		}

        /// <summary>
        /// Aktualisieren der Erklärung von Trunk Participants angelehnt von Anzahl der Spurs
        /// </summary>
		private void UpdateTrunkParticipantSummaries()
		{
			if(Document != null)
			{
				// Read once for the segment's default field device minimum voltage, which is
				// printed for every active device.
				SegmentLabelObject sLoj = Document.GetSegmentLabelData(0); 
				for(int tPIndex=0; tPIndex < 4; tPIndex++)
				{
					TrunkParticipantsObject tPObject = Document.GetTrunkParticipantsData(tPIndex);
					this.richListScreen.SetNormalStyle();
					richListScreen.AppendNewLine();
					this.richListScreen.SetHeading2Style();
					// The heading key is built from the 1-based TP number, giving
					// listScreenTP.TPName1 to TPName4.
					this.richListScreen.AppendText(this.rm.GetString("listScreenTP.TPName" + (tPIndex+1).ToString()));
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenTP.TagName"), tPObject.TagName);
					this.richListScreen.AppendNewLine();
					this.richListScreen.SetNormalStyle();
					this.richListScreen.AppendTabFormatingText(
						this.rm.GetString("listScreenTP.Type"), tPObject.Description);
					this.richListScreen.AppendNewLine();

					// Inactive trunk participants show only their heading, tag and type.
					if(tPObject.IsActive)
					{
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendTabFormatingText(
							this.rm.GetString("listScreenTP.Terminator"), 
							tPObject.Terminator ? this.rm.GetString("listScreen.Yes") : 
							this.rm.GetString("listScreen.No"));
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendTabFormatingText(
							this.rm.GetString("listScreenTP.MinSupplyVoltage"), 
							RoundDouble(tPObject.UtpMin, 1) + " V");
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetNormalStyle();
						if(!segmentControl.IsError)
						{
							this.richListScreen.AppendTabFormatingText(
								this.rm.GetString("listScreenTP.ActualVoltage"), 
								RoundDouble(tPObject.ActualVoltage, 1) + " V");
						}
						else
						{
							this.richListScreen.AppendTabFormatingText(
								this.rm.GetString("listScreenTP.ActualVoltage"), 
								notAcessible);
						}
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetNormalStyle();
						if(!segmentControl.IsError)
						{
							this.richListScreen.AppendTabFormatingText(
								this.rm.GetString("listScreenTP.ActualCurrent"), 
								RoundDouble(tPObject.ActualCurrent, 1) + " mA");
						}
						else
						{
							this.richListScreen.AppendTabFormatingText(
								this.rm.GetString("listScreenTP.ActualCurrent"), 
								notAcessible);
						}
						this.richListScreen.AppendNewLine();

						// Lists NrSpur devices of this TP; the flat index is
						// tPIndex*MaxCountOfSpursInTP + i, so, if MaxCountOfSpursInTP is 8, TP
						// index 2 with i = 3 reads device 19, shown under FDName4.
						for(int i=0; i < tPObject.NrSpur; i++)
						{
							FieldDeviceObject fdObject = 
								Document.GetFieldDeviceData(
								(tPIndex * TechnicalModule.MaxCountOfSpursInTP) + i);
							this.richListScreen.SetNormalStyle();
							richListScreen.AppendNewLine();
							richListScreen.AppendTab();
							this.richListScreen.SetHeading3Style();
							this.richListScreen.AppendText(
								this.rm.GetString("listScreenFD.FDName" + (i+1).ToString()));
							this.richListScreen.SetNormalStyle();
							// An inactive spur gets the "not active" text on the same line after a
							// tab, and no value rows.
							if(!fdObject.Activate)
							{
								richListScreen.AppendTab();
								this.richListScreen.AppendText(
									this.rm.GetString("listScreen.NotActive"));
								this.richListScreen.AppendNewLine();
							}
							else
							{
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								this.richListScreen.AppendTabFormatingText(
									this.rm.GetString("listScreenFD.TagName"), fdObject.TagName);
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								this.richListScreen.AppendTabFormatingText(
									this.rm.GetString("listScreenFD.OperatingCurrent"), 
									RoundDouble(fdObject.OperatingCurrent, 1) + " mA");
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								this.richListScreen.AppendTabFormatingText(
									this.rm.GetString("listScreenFD.MinOperatingVoltage"), 
									RoundDouble(sLoj.DefaultFieldDeviceMinVoltage, 1) + " V");
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								this.richListScreen.AppendTabFormatingText(
									this.rm.GetString("listScreenFD.SpurCableType"), 
									GetCableTypeAndUnitAsText(fdObject.SpurCableType));
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								this.richListScreen.AppendTabFormatingText(
									this.rm.GetString("listScreenFD.SpurCableLength"), 
									GetLengthAndUnitAsText(fdObject.SpurCableLength));
								this.richListScreen.AppendNewLine();
								this.richListScreen.SetNormalStyle();
								if(!segmentControl.IsError)
								{
									this.richListScreen.AppendTabFormatingText(
										this.rm.GetString("listScreenTP.ActualVoltage"), 
										RoundDouble(fdObject.VoltageUf, 1) + " V");
								}
								else
								{
									this.richListScreen.AppendTabFormatingText(
										this.rm.GetString("listScreenTP.ActualVoltage"), 
										notAcessible);
								}
								this.richListScreen.AppendNewLine();
							}
						}
						
					}
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
			}
		}

		/// <summary>
		/// Cable-Fragment wird nachgeschaut.
		/// </summary>
		public void UpdateCableParticipantSummaries()
		{
			// Appends a cable summary section; UpdateListScreen does not call it, so it is not
			// part of the report built there.
			if(Document != null)
			{
				richListScreen.AppendNewLine();
				this.richListScreen.SetHeadingStyle();
				this.richListScreen.AppendText(this.rm.GetString("listScreenCable.CableSummaries"));
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
				for(int i=0; i < 5; i++)
				{
					// Fragment i for i from 1 to 4 is skipped when trunk participant i-1 is
					// inactive; fragment 0 is never skipped here.
					if(i > 0)
					{
						TrunkParticipantsObject tPObject = Document.GetTrunkParticipantsData(i-1);
						if(!tPObject.IsActive)
						{
							continue;
						}
					}
					CableFragmentObject cFObject = Document.GetCableFragmentData(i);
					// For PA, fragment 0 is left out of the summary.
					if(!(i == 0 && Document.Topology.ToLower() == Doc.TopologyPA.ToLower()))
					{
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetHeading2Style();
						// For PA, fragment 1 gets a heading of its own; every other fragment uses
						// CableName1 to CableName5.
						if(i == 1 && Document.Topology.ToLower() == Doc.TopologyPA.ToLower())
						{
							this.richListScreen.AppendText(
								this.rm.GetString("listScreenCable.CableName2PA"));
						}
						else
						{
							this.richListScreen.AppendText(
								this.rm.GetString("listScreenCable.CableName" + (i+1).ToString()));
						}
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendTabFormatingText(
							this.rm.GetString("listScreenCable.CableType"), 
							GetCableTypeAndUnitAsText(cFObject.Type));
						this.richListScreen.AppendNewLine();
						this.richListScreen.SetNormalStyle();
						this.richListScreen.AppendTabFormatingText(
							this.rm.GetString("listScreenCable.Length"), 
							GetLengthAndUnitAsText(cFObject.Length));
						this.richListScreen.AppendNewLine();
					}
				}
				this.richListScreen.SetNormalStyle();
				this.richListScreen.AppendNewLine();
			}
		}

        /// <summary>
        /// Sieht beim imperial-System nach, beim metric-System wird "Doc.MetricAsString" aufgerufen.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
		private string GetCableTypeAndUnitAsText(double val)
		{
			// The measurement system is compared exactly and with case; any value other than the
			// metric or imperial string gives NAAsString.
			string measureSystem = Document.GetSegmentLabelData(0).MeasureSystem;
			if(measureSystem == Doc.MetricAsString)
			{
				// Metric prints the stored value unchanged with the ohm per km unit, all prefixed
				// with the type A text.
				return Doc.TypeAAsString + " " + 
					val.ToString() + " " + Doc.UnitOhmOverKmAsString;
			}
			else if(measureSystem == Doc.ImperialAsString)
			{
				// Imperial converts the value with ConvertUnits.OhmKmToOhmFeet and labels it per
				// 1000 feet.
				return Doc.TypeAAsString + " " + 
					ConvertUnits.OhmKmToOhmFeet(val).ToString() + " " + 
					Doc.UnitOhmOver1000FootAsString;
			}
			else
			{
				return Doc.NAAsString;
			}
		}

		/// <summary>
		/// Sieht bei imperial-System nach, bei metric-System neue "val + " " + Doc.UnitMetreAsString"
		/// neue Zeichenkettzeuge erstellt werden.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string GetLengthAndUnitAsText(double val)
		{
			string measureSystem = Document.GetSegmentLabelData(0).MeasureSystem;
			if(measureSystem == Doc.MetricAsString)
			{
				// Metric prints the length as stored, in metres; imperial converts it to feet.
				return val.ToString() + " " + Doc.UnitMetreAsString;
			}
			else if(measureSystem == Doc.ImperialAsString)
			{
				return ConvertUnits.MetersToFeet(val).ToString() + " " + 
					Doc.UnitFootAsString;;
			}
			else
			{
				return Doc.NAAsString;
			}
		}

		/// <summary>
		/// Hängt an den Text die Längeneinheit des gewählten Maßsystems an, ohne umzurechnen.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string GetLengthAndUnitAsText(string val)
		{
			// Adds only the unit label and never converts; it is meant for text that RoundDouble
			// has already produced.
			string measureSystem = Document.GetSegmentLabelData(0).MeasureSystem;
			if(measureSystem == Doc.MetricAsString)
			{
				return val + " " + Doc.UnitMetreAsString;
			}
			else if(measureSystem == Doc.ImperialAsString)
			{
				return val + " " + Doc.UnitFootAsString;
			}
			else
			{
				return Doc.NAAsString;
			}
		}


		/// <summary>
		/// Nach imperiales System vergleichen. Falls dies ist, umgerechnet als Fahrenheit ist, 
        /// sonst wird val + „ „ + Doc.UnitCelsiusAsString hinzugefügt.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string GetTemperatureAndUnitAsText(double val)
		{
			// Metric prints Celsius as stored; imperial converts it with
			// ConvertUnits.CelsiaToFahrenheit.
			string measureSystem = Document.GetSegmentLabelData(0).MeasureSystem;
			if(measureSystem == Doc.MetricAsString)
			{
				return val.ToString() + " " + Doc.UnitCelsiusAsString;
			}
			else if(measureSystem == Doc.ImperialAsString)
			{
				return ConvertUnits.CelsiaToFahrenheit(val).ToString() + " " + 
					Doc.UnitFahrenhaitAsString;
			}
			else
			{
				return Doc.NAAsString;
			}
		}
		#endregion

		#region TabPage1 draws the lines of the Topology
        /// <summary>
        /// Zeichnet die Linie des Feldbussegments. Je nach verwendenden Topologie
        /// ist Bild anders gezeichnet.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void tabPage1_Paint(object sender, PaintEventArgs e)
		{
            Doc doc = this.Document;
			// Nothing is drawn without a document; otherwise the method relies on the power supply
			// and the four trunk participant controls, and for FF also the host, having been built
			// by the constructor.
			if (doc == null)
			{
				return;
			}
			float startX = 0;
			float startY = 0;
			float endX = 0;
			float endY = 0;
			Graphics g = e.Graphics;
            // Shifts drawing by the view's scroll offset so the lines stay aligned with the
            // scrolled controls.
            g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
			// A 3-pixel black pen, disposed once all segments are drawn.
			Pen pen = new Pen(Color.Black, 3);
			// Exact comparison with TopologyFF; every other value takes the PA branch.
			if(doc.Topology == Doc.TopologyFF)
			{
				// The bus runs vertically at the power supply's horizontal centre minus 20 pixels.
				startX = powerSupplyControl.Location.X + (powerSupplyControl.ActualSize.Width / 2) - 20;
				// FF: the first segment starts at the bottom edge of the host, and the second
				// continues down to the top of TP1.
				startY = hostControl.Location.Y + hostControl.Size.Height;
				endX = startX;
				endY = powerSupplyControl.Location.Y + (powerSupplyControl.ActualSize.Width / 2) - 40;
				g.DrawLine(pen, startX, startY, endX, endY);
		
				startX = powerSupplyControl.Location.X + (powerSupplyControl.ActualSize.Width / 2) - 20;
				startY = endY;
				endX = startX;
				endY = trunkParticipiantsControl1.Location.Y;
				g.DrawLine(pen, startX, startY, endX, endY);
			}
			else
			{
				// PA: a single vertical segment runs from the bottom of the coupling device to the
				// top of TP1.
				startX = powerSupplyControl.Location.X + (powerSupplyControl.ActualSize.Width / 2) - 20;
				startY = powerSupplyControl.Location.Y + powerSupplyControl.ActualSize.Height;
				endX = startX;
				endY = trunkParticipiantsControl1.Location.Y;
				g.DrawLine(pen, startX, startY, endX, endY);
			}

            // draw line horizontal to vertical line between TP1 and TP2
			startX = trunkParticipiantsControl1.Location.X + 
				trunkParticipiantsControl1.Size.Width - 56;
			startY = trunkParticipiantsControl1.Location.Y;
			endX = startX;
			endY = startY - 2;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY;
			// With the FF layout, TP1 and TP2 both sit at y 560, so this horizontal runs at y 558
			// from 56 pixels inside TP1's right edge to x 615 + 116 = 731, and the next segment
			// drops back to TP2's top.
			endX = trunkParticipiantsControl2.Location.X + 116;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY - 1;
			endY = trunkParticipiantsControl2.Location.Y;
			g.DrawLine(pen, startX, startY, endX, endY);

			// TP2 to TP3 goes up 2 pixels, right to 10 pixels past TP2's right edge, down to 6
			// pixels below TP2's bottom, left to TP3.X + 116, then down to TP3's top.
			startX = trunkParticipiantsControl2.Location.X +
				trunkParticipiantsControl2.Size.Width - 56;
			startY = trunkParticipiantsControl2.Location.Y;
			endX = startX;
			endY = startY - 2;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY;
			endX = trunkParticipiantsControl2.Location.X + 
				trunkParticipiantsControl2.Size.Width + 10;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY;
			endY = trunkParticipiantsControl2.Location.Y +
				trunkParticipiantsControl2.Size.Height + 6;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX + 2;
			startY = endY;
			endX = trunkParticipiantsControl3.Location.X + 116;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY;
			endY = trunkParticipiantsControl3.Location.Y;
			g.DrawLine(pen, startX, startY, endX, endY);

			// TP3 to TP4 is drawn like TP1 to TP2, since the two share a row.
			startX = trunkParticipiantsControl3.Location.X +
				trunkParticipiantsControl3.Size.Width - 56;
			startY = trunkParticipiantsControl3.Location.Y;
			endX = startX;
			endY = startY - 2;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY;
			endX = trunkParticipiantsControl4.Location.X + 116;
			g.DrawLine(pen, startX, startY, endX, endY);
			startX = endX;
			startY = endY - 1;
			endY = trunkParticipiantsControl4.Location.Y;
			g.DrawLine(pen, startX, startY, endX, endY);
			pen.Dispose();
		}
		#endregion  

        /// <summary>
        /// Methode rundet anhand der vorgegebenen Anzahl von Dezimalstellen eine Zahl (Double).
        /// </summary>
        /// <param name="number">
        /// Zahl, die gerundet werden soll
        /// </param>
        /// <param name="digits">
        /// Anzahl der gewünschten Dezimalstellen
        /// </param>
        /// <returns>
        /// Zahl als Text-Darstellung, gerundet mit der vorgegebenen Anzahl von Dezimalstellen
        /// </returns>
		private string RoundDouble(double number, int digits)
		{
			// Roundig an Zahl ...
			string tmpStr = System.Convert.ToString(number); 
			string subStrLastDigit;  
			// Both the text form of the number and this separator come from the current culture,
			// for example "," under a German culture.
			int posComma = tmpStr.LastIndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator); 
			int lastDigitAsInt;
			double result;
			// Compares the count of fractional digits with digits; numbers that already fit, or
			// whose text has no separator, are returned unchanged.
			if((tmpStr.Length - (posComma + 1)) <= digits || posComma == -1) 
			{ 
				result = number; 
			} 
			else 
			{ 
				// Picks the digit right after the last kept one; for 2.35 and digits 1 this is
				// "5", and tmpDouble becomes 2.3.
				subStrLastDigit = tmpStr.Substring((posComma + digits + 1), 1);  
				lastDigitAsInt = System.Convert.ToInt32(subStrLastDigit); 
				double tmpDouble = System.Convert.ToDouble(
					tmpStr.Substring(0, (posComma + digits + 1))); 
				// A 5 rounds up by adding one step of 10^-digits to the truncated value, so 2.3 +
				// 0.1 gives about 2.4; for any other digit, such as in 2.36, Math.Round does the
				// rounding.
				if(lastDigitAsInt == 5)  
				{ 
					result = tmpDouble + (1/System.Math.Pow(10d, digits)); 
				} 
				else  
				{ 
					result = System.Math.Round(number, digits); 
				} 
			} 
            
			// Returned as text in the current culture, ready to have a unit appended.
			return result.ToString(); 
		}

        /// <summary>
        /// Methode aktualisiert Report-Formular, falls Report aktiviert wird.
        /// MainForm.EnableMenuItemsByActiveView() wird nach der gewählten Bildschirmdruck-Index
        /// aufgerufen, um alle Menüpunkte der MDI Form zu actualisieren.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{	
			// Index 1: Report-Bildschirmdruck
			if(SelectedTabPageIndex == 1)
			{
				// The report is rebuilt from the document every time tab 1 is selected, so it
				// always reflects the current data.
				UpdateListScreen();
			}	
			if(this.MainForm != null)
			{
                this.MainForm.EnableMenuItemsByActiveView(SelectedTabPageIndex);
			}
		}

        /// <summary>
        /// Methode zeichnet das Fenster neu, wenn der Segmentbildschirmdruck verschoben wird.
        /// </summary>
		private void tabPage1_Move(object sender, EventArgs e)
		{
			// Update paints the invalidated areas at once, so the bus lines are redrawn right
			// after the page moves.
			this.Update();
		}

        /// <summary>
        /// Methode gibt das Fehlertyp der Segmentbeschriftung zurück.
        /// </summary>
        /// <param name="errorItem">
        /// Übergabewert ist ein Enumerator, definiert dem Fehlertyp der einzelne Eingabefelder
        /// und das Blatt "Segment" und die Feldgeräte.
        /// </param>
        /// <returns name="type">
        /// erenOKType erkennt, dass es richtig eingegeben ist, 
        /// erenErrorType ist bei falscher Eingabe mit rotem Bereich
        /// und erenWarningType ist ein Warning, aber nicht kritisch ausgibt.
        /// </returns>
		private string ErrorType(ErrorsEnum errorItem)
		{
			// Members not listed below keep the empty string; callers then treat them like
			// warnings, blue in the list view and the report.
			string type = "";
			switch(errorItem)
			{
				case ErrorsEnum.tmHCDataError:
				case ErrorsEnum.tmHWUhLessMinimum:
				case ErrorsEnum.tmRiGreaterMax:
				case ErrorsEnum.tmUiGreaterMax:
				case ErrorsEnum.tmIiGreaterMax:
				case ErrorsEnum.tmPICGreaterMax:
				case ErrorsEnum.tmDefaultEquipmentLoadMaxGreaterMax:
				case ErrorsEnum.tmCableTypeNotDefinedInMaxWire:
				case ErrorsEnum.tmCableTypeNotDefinedInMinWire:
				case ErrorsEnum.tmLi:
				case ErrorsEnum.tmLf:
				case ErrorsEnum.tmLsp:
				case ErrorsEnum.tmRlMin:
				case ErrorsEnum.tmRlMax:
				case ErrorsEnum.tmPICOutOfRange:
				case ErrorsEnum.tmDefaultEquipmentLoadMaxOutOfRange:
				case ErrorsEnum.tmHWUhOutOfRange:
				case ErrorsEnum.tmPowerSupplyUnError:
				case ErrorsEnum.tmPowerSupplyRi:
				case ErrorsEnum.tmPowerSupplyImin:
				case ErrorsEnum.tmPowerSupplyImax:
				case ErrorsEnum.tmPowerSupplyUiLessZero:
				case ErrorsEnum.tmPowerSupplyAndHostUn:
				case ErrorsEnum.tmFDUimax:
				case ErrorsEnum.tmFDContradictionValues:
				case ErrorsEnum.tmFDIfMin:
				case ErrorsEnum.tmFDActualVoltage:
				case ErrorsEnum.tmSUnMin:
				case ErrorsEnum.tmSCurrent:
				case ErrorsEnum.tmSUn:
				case ErrorsEnum.tmSTempUiMin:
				case ErrorsEnum.tmTp1UtpMin:
				case ErrorsEnum.tmTp1SUnMin:
				case ErrorsEnum.tmTp2UtpMin:
				case ErrorsEnum.tmTp2SUnMin:
				case ErrorsEnum.tmTp3UtpMin:
				case ErrorsEnum.tmTp3SUnMin:
				case ErrorsEnum.tmTp4UtpMin:
				case ErrorsEnum.tmTp4SUnMin:
				case ErrorsEnum.tmKWErrorSu:
				case ErrorsEnum.tmKWWarningSu:
				case ErrorsEnum.tmKWUn:
				case ErrorsEnum.tmKWUnError:
				case ErrorsEnum.tmKWUnWarning:
				case ErrorsEnum.tmKWErrorUiMax:
				case ErrorsEnum.tmKWWarningUiMax:
				case ErrorsEnum.tmKWErrorIiMax:
				case ErrorsEnum.tmKWWarningIiMax:
				case ErrorsEnum.tmKWErrorIeMim:
				case ErrorsEnum.tmKWWarningIeMim:
				case ErrorsEnum.tmKWErrorSuFg:
				case ErrorsEnum.tmKWWarningSuFg:
				case ErrorsEnum.tmTIErrorIiMax:
				case ErrorsEnum.tmTPNotActive:
				case ErrorsEnum.tmTPTerminatorMissing:
				case ErrorsEnum.tmTPTooManyTerminators:
				case ErrorsEnum.tmTPWrongTerminatorPosition:
				case ErrorsEnum.tmTPActivateSpursInAscendingOrder:
				case ErrorsEnum.tmTrunkUndervoltageError:
				case ErrorsEnum.tmCheckTrunkUndervoltageError:
				case ErrorsEnum.tmCheckTrunkExceedSumError:
				case ErrorsEnum.tmCheckTrunkExceedSumError190:
					// Every listed member counts as a blocking error, including the KW...Warning
					// members.
					type = erenErrorType;
					break;
                // Only these two members are warnings.
                case ErrorsEnum.tmSegmentNoTPActive:
				case ErrorsEnum.tmPowerSupplyIdleVoltageRange:
					type = erenWarningType;
					break;
				// tmOK maps to the same "OK" text as the green summary rows.
				case ErrorsEnum.tmOK:
					type = erenOKType;
					break;
			}
			return type;
		}
		#region Control

        /// <summary>
        /// Wenn die Segmentbeschriftung ausgewählt ist.
        /// </summary>
		public void SetLabelFocus()
		{
			if(label1 != null)
			{
				// Moves the focus to the banner label, away from the input boxes.
				label1.Focus();
			}
		}

		/// <summary>
		/// Wenn das Segmentbeschriftung-Editorfenster ausgwählt ist.
		/// </summary>
		public void SetSegmentEditorFocus()
		{
			if(segmentControl != null)
			{
				// Passes the request on to the segment label control when it exists.
				segmentControl.SetSegmentEditorFocus();
			}
		}
		#endregion

		#region Print
		/// <summary>
		/// Eventhandler  the BeginPrint event. It initializes the values of the  private printing 
		/// variables used by PrintPage to print the  correct pages.     
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Resetting both values lets the same view be printed again from its first character
			// and page 1.
			firstCharOnPage = 0;
			pageNumber = 0;
		}

        /// <summary>
        /// Eventhandler that renders the pages to be printed.
        /// </summary>
        /// <param name="sender">Object-Delegatenobjekt</param>
        /// <param name="e">PrintPageEventArgs-Ereignis</param>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{    
			//make the RichTextBoxEx calculate and render as much text as will
			//fit on the page and remember the last character printed for the begining of the next page
			pageNumber++;
            // Renders as much of the report text as fits, from firstCharOnPage to the end, with
            // the page number, the application name and version, and the file name, and returns
            // the offset where the next page must start.
            firstCharOnPage = this.richListScreen.FormatRange(false,
				e, firstCharOnPage, this.richListScreen.TextLength, this.pageNumber,
				MainForm.ApplicationName + " V" + this.MainForm.ProductVersion, 
				Path.GetFileName(this.Document.FileName));

                
			//check if there are more pages to print
			if (firstCharOnPage < this.richListScreen.TextLength)
			{
				// More pages follow while the returned offset is still inside the text; for
				// example, 3200 of 10000 characters printed gives true, and the next call starts
				// at 3200 as page 2.
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
			}
		}
    
		/// <summary>
		/// Eventhandler that frees the cached information when printing completes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void printDocument1_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Clean up cached information.
			richListScreen.FormatRangeDone();
		}
		#endregion
	}
}
