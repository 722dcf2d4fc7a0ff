/*
 * Acts as the MDI shell that turns menu commands into calls on Doc objects and their View windows,
 * and shows failed result codes in message boxes. New and Open each build a fresh Doc bound to
 * this form. Save, Save As and the save prompt on closing all go through SaveDocument, which asks
 * for a file name when needed and retitles the window after a successful save. Menu states are
 * recomputed from the active View's tab index whenever a project window calls
 * EnableMenuItemsByActiveView and whenever the File or View menu opens. Project windows write the
 * left status panel; the right panel shows the active document's topology.
 */
namespace _9499.GUI
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The program's MDI main window: one View per open project, a menu with the project
	/// commands and a status bar whose left panel describes the field under the mouse.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Declaration

		/// <summary>
		/// Shared by the Open and Save dialogs; the .seg pair comes first, so it is the filter
		/// selected by default.
		/// </summary>
		private const string fileFilter = "Segment projects (*.seg)|*.seg|All files (*.*)|*.*";

		private System.Windows.Forms.MainMenu              mainMenu1;
		private System.Windows.Forms.MenuItem              menuFile;
		private System.Windows.Forms.MenuItem              menuNewFF;
		private System.Windows.Forms.MenuItem              menuNewPA;
		private System.Windows.Forms.MenuItem              menuOpen;
		private System.Windows.Forms.MenuItem              menuClose;
		private System.Windows.Forms.MenuItem              menuSeparator1;
		private System.Windows.Forms.MenuItem              menuSave;
		private System.Windows.Forms.MenuItem              menuSaveAs;
		private System.Windows.Forms.MenuItem              menuSeparator2;
		private System.Windows.Forms.MenuItem              menuPrint;
		private System.Windows.Forms.MenuItem              menuSeparator3;
		private System.Windows.Forms.MenuItem              menuExit;
		private System.Windows.Forms.MenuItem              menuView;
		private System.Windows.Forms.MenuItem              menuSegmentScreen;
		private System.Windows.Forms.MenuItem              menuReportScreen;
		private System.Windows.Forms.MenuItem              menuWindow;
		private System.Windows.Forms.StatusBar             statusBar1;
		private System.Windows.Forms.StatusBarPanel        statusBarPanelLeft;
		private System.Windows.Forms.StatusBarPanel        statusBarPanelRight;
		private System.ComponentModel.IContainer           components = null;

		#endregion

		#region Constructor & Dispose

		public MainForm()
		{
			InitializeComponent();
			// No child window exists yet, so ActiveView is null and every project command starts
			// disabled; the 0 is ignored in that case.
			EnableMenuItemsByActiveView(0);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// File and View both route Popup to menu_Popup, so their items are refreshed each time
		/// they open. Window has MdiList set, so it lists the open project windows.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuNewFF = new System.Windows.Forms.MenuItem();
			this.menuNewPA = new System.Windows.Forms.MenuItem();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.menuClose = new System.Windows.Forms.MenuItem();
			this.menuSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuSaveAs = new System.Windows.Forms.MenuItem();
			this.menuSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuPrint = new System.Windows.Forms.MenuItem();
			this.menuSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuView = new System.Windows.Forms.MenuItem();
			this.menuSegmentScreen = new System.Windows.Forms.MenuItem();
			this.menuReportScreen = new System.Windows.Forms.MenuItem();
			this.menuWindow = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanelLeft = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelRight = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelRight)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuFile, this.menuView, this.menuWindow});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuNewFF, this.menuNewPA, this.menuOpen, this.menuClose, this.menuSeparator1,
				this.menuSave, this.menuSaveAs, this.menuSeparator2, this.menuPrint, this.menuSeparator3,
				this.menuExit});
			this.menuFile.Text = "&File";
			this.menuFile.Popup += new System.EventHandler(this.menu_Popup);
			this.menuNewFF.Index = 0;
			this.menuNewFF.Text = "New &FF project";
			this.menuNewFF.Click += new System.EventHandler(this.menuNewFF_Click);
			this.menuNewPA.Index = 1;
			this.menuNewPA.Text = "New &PA project";
			this.menuNewPA.Click += new System.EventHandler(this.menuNewPA_Click);
			this.menuOpen.Index = 2;
			this.menuOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuOpen.Text = "&Open...";
			this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			this.menuClose.Index = 3;
			this.menuClose.Text = "&Close";
			this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
			this.menuSeparator1.Index = 4;
			this.menuSeparator1.Text = "-";
			this.menuSave.Index = 5;
			this.menuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuSave.Text = "&Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			this.menuSaveAs.Index = 6;
			this.menuSaveAs.Text = "Save &as...";
			this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			this.menuSeparator2.Index = 7;
			this.menuSeparator2.Text = "-";
			this.menuPrint.Index = 8;
			this.menuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuPrint.Text = "&Print...";
			this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
			this.menuSeparator3.Index = 9;
			this.menuSeparator3.Text = "-";
			this.menuExit.Index = 10;
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuView
			// 
			this.menuView.Index = 1;
			this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuSegmentScreen, this.menuReportScreen});
			this.menuView.Text = "&View";
			this.menuView.Popup += new System.EventHandler(this.menu_Popup);
			this.menuSegmentScreen.Index = 0;
			this.menuSegmentScreen.RadioCheck = true;
			this.menuSegmentScreen.Text = "&Segment screen";
			this.menuSegmentScreen.Click += new System.EventHandler(this.menuSegmentScreen_Click);
			this.menuReportScreen.Index = 1;
			this.menuReportScreen.RadioCheck = true;
			this.menuReportScreen.Text = "&Report screen";
			this.menuReportScreen.Click += new System.EventHandler(this.menuReportScreen_Click);
			// 
			// menuWindow
			// 
			this.menuWindow.Index = 2;
			this.menuWindow.MdiList = true;
			this.menuWindow.Text = "&Window";
			// 
			// statusBar1
			// 
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.statusBarPanelLeft, this.statusBarPanelRight});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(1024, 22);
			this.statusBarPanelLeft.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanelRight.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.Controls.Add(this.statusBar1);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = ApplicationName;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelRight)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Program start

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its common dialogs, which Open, Save
		/// and Print use.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}

		#endregion

		#region Properties

		public static string ApplicationName
		{
			get { return "Fieldbus Segment Planner"; }
		}

		public static string ApplicationPrintProductVersion
		{
			get { return "V" + Application.ProductVersion; }
		}

		/// <summary>
		/// The catalogue beside the program; saving a project writes its defaults into it.
		/// </summary>
		public static string ApplicationCatalogFileName
		{
			// Built from StartupPath, so the catalogue is found in the program's folder whatever
			// the current directory is.
			get { return Path.Combine(Application.StartupPath, "9499.xml"); }
		}

		/// <summary>
		/// Title of an FF report; it is printed in parts of 1, 9 and 13 characters.
		/// </summary>
		public static string FF
		{
			get { return "FOUNDATION Fieldbus H1 "; }
		}

		/// <summary>
		/// Write-only; the project windows use it to clear the panel with an empty string.
		/// </summary>
		public string LeftStatusBarPanel
		{
			set { statusBarPanelLeft.Text = value; }
		}

		private View ActiveView
		{
			// The "as" cast yields null when no child is active, so every command below checks for
			// null before acting.
			get { return this.ActiveMdiChild as View; }
		}

		#endregion

		#region Methods called by the project windows

		public void LeftStatusBarPanelText(string caption, string value, string unit)
		{
			// With caption "Idle voltage", value "24.0" and unit "V" this shows "Idle voltage:
			// 24.0 V". A null unit formats as empty, and Trim removes the trailing space that
			// would otherwise remain.
			statusBarPanelLeft.Text = String.Format("{0}: {1} {2}", caption, value, unit).Trim();
		}

		/// <summary>
		/// Sets the menu items that depend on the shown screen: 0 is the segment screen and 1 the
		/// report screen, where alone the report can be printed.
		/// </summary>
		public void EnableMenuItemsByActiveView(int tabIndex)
		{
			bool hasView = (ActiveView != null);
			menuClose.Enabled = hasView;
			menuSave.Enabled = hasView;
			menuSaveAs.Enabled = hasView;
			menuSegmentScreen.Enabled = hasView;
			menuReportScreen.Enabled = hasView;
			// The radio marks follow the tab index, and both are cleared when no project is open.
			menuSegmentScreen.Checked = hasView && tabIndex == 0;
			menuReportScreen.Checked = hasView && tabIndex == 1;
			menuPrint.Enabled = hasView && tabIndex == 1;
			// Kept in step with the active window because this method runs on every menu popup.
			statusBarPanelRight.Text = hasView ? ActiveView.Document.Topology : "";
		}

		/// <summary>
		/// Asks to save a changed document. Returns true when its window may close.
		/// </summary>
		public bool CloseDocument(Doc doc)
		{
			// Runs first so that a value still pending in the focused box is written to the model
			// and can mark the document dirty before IsDirty is read.
			doc.View.ValidateChildren();
			if(!doc.IsDirty)
			{
				return true;
			}
			DialogResult answer = MessageBox.Show(
				String.Format("Save the changes to {0}?", Path.GetFileName(doc.FileName)),
				ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if(answer == DialogResult.Yes)
			{
				// A new document needs a name first; cancelling that dialog or a failed save
				// returns false, which keeps the window open.
				return SaveDocument(doc, doc.IsNewDocument);
			}
			// No closes without saving; Cancel, or closing the box, keeps the window open.
			return answer == DialogResult.No;
		}

		#endregion

		/// <summary>
		/// Validates nothing here: Mono closes the project windows before it calls this, and
		/// CloseDocument has each of them validate its focused box first.
		/// </summary>
		public override bool ValidateChildren()
		{
			return true;
		}

		#region Commands

		private void ShowResult(RetCodeEnum retCode)
		{
			string text = null;
			// Any code not listed here, success included, shows nothing.
			switch(retCode)
			{
				case RetCodeEnum.enumErrorUsedUnknownPowerSupply:
					text = "The project uses a power supply type that is not in the catalogue.";
					break;
				case RetCodeEnum.enumErrorUsedUnknownTrunkDevice:
					text = "The project uses a trunk participant type that is not in the catalogue.";
					break;
				case RetCodeEnum.enumErrorTooManyProjectsOpen:
					text = "Too many projects are open. Close a project and try again.";
					break;
				case RetCodeEnum.enumErrorUnspecifiedError:
					text = "The project could not be opened.";
					break;
			}
			if(text != null)
			{
				MessageBox.Show(text, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void menuNewFF_Click(object sender, System.EventArgs e)
		{
			ShowResult(new Doc(this, Doc.TopologyFF).NewDocument());
		}

		private void menuNewPA_Click(object sender, System.EventArgs e)
		{
			ShowResult(new Doc(this, Doc.TopologyPA).NewDocument());
		}

		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = fileFilter;
			if(dialog.ShowDialog(this) == DialogResult.OK)
			{
				// The Doc starts with an empty topology string, and OpenDocument receives the
				// chosen path.
				ShowResult(new Doc(this, "").OpenDocument(dialog.FileName));
			}
			// Disposed whether or not the user confirmed the dialog.
			dialog.Dispose();
		}

		private void menuClose_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				ActiveView.Close();
			}
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				// Asks for a name only when the document has never been saved.
				SaveDocument(ActiveView.Document, ActiveView.Document.IsNewDocument);
			}
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				SaveDocument(ActiveView.Document, true);
			}
		}

		/// <summary>
		/// Saves the document, under a name the user chooses when askName is set.
		/// </summary>
		private bool SaveDocument(Doc doc, bool askName)
		{
			string fileName = doc.FileName;
			if(askName)
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = fileFilter;
				// Only the file name is prefilled, not its folder.
				dialog.FileName = Path.GetFileName(doc.FileName);
				bool chosen = (dialog.ShowDialog(this) == DialogResult.OK);
				// Read before Dispose; the chosen flag is tested afterwards so that the dialog is
				// disposed on both paths.
				fileName = dialog.FileName;
				dialog.Dispose();
				if(!chosen)
				{
					return false;
				}
			}
			bool saved = doc.SaveDocument(fileName);
			if(saved && doc.View != null)
			{
				// The title is taken from the name the Doc now holds, not from the local fileName.
				doc.View.Text = Path.GetFileName(doc.FileName);
			}
			return saved;
		}

		private void menuPrint_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				PrintDialog dialog = new PrintDialog();
				// The printer settings chosen in the dialog land on the same PrintDocument that is
				// printed next.
				dialog.Document = ActiveView.PrintDocument;
				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					ActiveView.PrintDocument.Print();
				}
				dialog.Dispose();
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuSegmentScreen_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				ActiveView.SelectedTabPageIndex = 0;
				// The tab is switched first, then focus moves into the segment editor on that tab.
				ActiveView.SetSegmentEditorFocus();
			}
		}

		private void menuReportScreen_Click(object sender, System.EventArgs e)
		{
			if(ActiveView != null)
			{
				ActiveView.SelectedTabPageIndex = 1;
			}
		}

		/// <summary>
		/// Brings the menu up to date when it opens. While a project window is maximized, Mono
		/// shows a copy of the menu, which then takes the states of the menu's own items.
		/// </summary>
		private void menu_Popup(object sender, System.EventArgs e)
		{
			// Without a view the index is irrelevant, because every dependent item is disabled
			// anyway.
			EnableMenuItemsByActiveView(ActiveView != null ? ActiveView.SelectedTabPageIndex : 0);
			MenuItem shown = (MenuItem)sender;
			// The menu that opened may be a copy and not one of mainMenu1's own items. It is
			// matched by its Text, and the states are copied item by item by position, up to the
			// shorter of the two lists. When the menu that opened is the original, own == shown
			// and nothing is copied.
			foreach(MenuItem own in mainMenu1.MenuItems)
			{
				if(own != shown && own.Text == shown.Text)
				{
					for(int i = 0; i < shown.MenuItems.Count && i < own.MenuItems.Count; i++)
					{
						shown.MenuItems[i].Enabled = own.MenuItems[i].Enabled;
						shown.MenuItems[i].Checked = own.MenuItems[i].Checked;
					}
				}
			}
		}


		#endregion
	}
}
