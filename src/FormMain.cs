/*
 * Main window of a multi-window Petri net editor. Designer-built menus and toolbars are bound to
 * PDNCommand objects kept in the commands dictionary under the Commands enum. Most command
 * handlers forward to the active FormChild, and the enabled and checked states are refreshed
 * whenever a child window becomes active. Main sets up the console, thread-pool limits and
 * silent-mode error handlers before building the form. The constructor can run a console command
 * loop before Application.Run and can open a file named on the command line. Add-ins are found by
 * reflection when the form loads and are hooked into the Add-in menu.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PetriNetBase;
using PetriTool.InfoMessage;
using PetriTool.Properties;

#endregion

namespace PetriTool
{
    /// <summary>
    /// This is mainform class.
    /// </summary>
    public class FormMain : Form
    {
        #region Properties

        /// <summary>
        /// Set once in Main, true when any argument is exactly "silent". In that case Main also
        /// installs handlers that write fatal errors to the console and end the application instead
        /// of letting them surface in the UI.
        /// </summary>
        public static bool SilentMode { get; private set; }

        // Flag signs that we are disposing MainForm and is said NOT to use some
        // things, like MenuItemEdit, because in this scenario, the MDI children
        // are also notified, but they might be closed.
        private bool MainFormDisposing = false;

        /// <summary>
        /// Main form constructor and initiator.
        /// </summary>
        public FormMain(bool consoleCommands)
        {
            // Here we are initializing all the GUI elements.
            try
            {
                // InitializeComponent must come before InitCommands, because InitCommands binds
                // the menu items and toolstrip buttons that the designer code creates. If it
                // throws, those fields stay null.
                InitializeComponent();
                InitCommands();
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. The message goes to Feedback.FeedbackQuestion and
                // construction carries on, so the later steps may run on a partly built form.
                Feedback.FeedbackQuestion(ex.Message);
            }

            // Windows Forms help on mousemove:
            if (Settings.Default.MouseMoveHelpEnabled)
            {
                // Fills the control-name to help-text map that HelpOnMouseMove reads.
                // SetHelpOnControls then hooks only the controls that exist at this moment, so
                // child windows created later need their own hookup, as NewCommand does with
                // RegisterHelp.
                FillItemHelpDefinitions();
                SetHelpOnControls(Controls);
            }

            // fileHistoryList is a field initializer, so it already exists here even though the
            // constructor body has only just started.
            FillFileHistoryMenu();

            // If we have Commands via console...
            if (consoleCommands)
            {
                // The command loop below runs inside the constructor, before Application.Run
                // starts. The Load handler is called by hand so settings, add-ins and the tray
                // icon exist before the first console command runs.
                // Unhooked first, so showing the window later does not load the add-ins again.
                this.Load -= FormMain_Load;
                // The handler ignores both its arguments, so throwaway values are enough. Load is
                // unhooked just above, which makes this the only run in console mode.
                FormMain_Load(new Object(), new EventArgs());

                while (true)
                {
                    string cmd = System.Console.ReadLine();
                    // The end of the input ends the loop as cmd_exit does.
                    if (cmd == null)
                        break;

                    try
                    {
                        // Parsing ignores case, so "CMD_NEW" and "cmd_new" both work. A name that
                        // matches no member throws, and the catch below reports it. A numeric
                        // string such as "3" also parses, to whatever enum value has that number.
                        Commands command = (Commands)Enum.Parse(
                                typeof(Commands),
                                cmd,
                                true);

                        PDNCommand pdnc = GetCommand(command);

                        // GetCommand returns null when the parsed value has no registered
                        // PDNCommand, for example a number that no InitCommands entry uses.
                        if (pdnc == null)
                        {
                            System.Console.WriteLine("Error! Unknown command.");

                            continue;
                        }

                        // This compares the raw input line, so the loop breaks only when the
                        // command is typed exactly as "cmd_exit". It breaks before running the
                        // command: under Mono, Application.Exit here would end Application.Run
                        // before the window shows.
                        if (cmd == "cmd_exit")
                        {
                            break;
                        }

                        // Called without a parameter, so each handler gets null. OpenCommand
                        // therefore shows its file dialog, and the save-as commands fall back to
                        // their dialogs.
                        pdnc.InvokeCommand();
                    }
                    catch
                    {
                        // This bare catch covers parse failures and also any exception thrown
                        // while a command runs, so both print the same "unknown command" text.
                        System.Console.WriteLine("Error! Unknown command.");
                    }
                }
            }

            // Uses only the first argument that starts with "in:". CmdLineArguments is filled in
            // Main before the form is built, and this line relies on that. In console mode it runs
            // only after the input loop has ended.
            string inFile = CmdLineArguments.FirstOrDefault(str => str.StartsWith("in:"));

            if (inFile != null)
            {
                // Drops the three-character prefix. For example "in:net.pn" becomes "net.pn", a
                // path relative to the working directory.
                inFile = inFile.Substring(3);
                // Goes through the same open command as the menu, so the file is loaded, added to
                // the history and shown as a child window. With an "in:" argument and nothing
                // after it, the empty string is passed on as the path.
                GetCommand(Commands.cmd_open).InvokeCommand(inFile);
            }
        }

        /// <summary>
        /// Reads the embedded XML resource. Each "item" element gives a control name in its
        /// controlid attribute and has one child element per language; the child whose element name
        /// equals the current Language setting supplies the text. A missing attribute, a missing
        /// language element or a duplicate controlid (Dictionary.Add throws) stops the whole loop
        /// with one message box. Entries added before the failure are kept.
        /// </summary>
        private void FillItemHelpDefinitions()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Resources.itemhelpdefinition);
                XmlElement root = doc.DocumentElement;
                string langID = Settings.Default.Language.ToString();
                foreach (XmlNode node in root.SelectNodes("item"))
                {
                    string id = node.Attributes["controlid"].InnerText;
                    string message = node[langID].InnerText;
                    itemHelpDefinitions.Add(id, message);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ERROR @ loading help definitions");
            }
        }

        /// <summary>
        /// Treats everything after mnuFileSepFileHistory as history. It removes those items and
        /// then adds one item per stored filename for slots 1 to Size. For example, with Size 4 and
        /// names only in slots 1 and 3, the menu gets "&amp;1 a.pn" and "&amp;3 c.pn", where the
        /// ampersand makes the slot digit the access key.
        /// </summary>
        private void FillFileHistoryMenu()
        {
            int idx = mnuFile.MenuItems.IndexOf(mnuFileSepFileHistory);

            // Removing at idx+1 until the separator is last empties the old history. If the
            // separator were not in the File menu, IndexOf would give -1 and this loop would clear
            // the whole File menu, so the separator must stay.
            while (mnuFile.MenuItems.Count > idx + 1)
            {
                mnuFile.MenuItems.RemoveAt(idx + 1);
            }

            // History slots are numbered from 1, and GetItems returns null for empty slots. Empty
            // slots are skipped, not shown.
            for (int i = 1; i <= fileHistoryList.Size; i++)
            {
                string filename = fileHistoryList.GetItems(i);
                if (filename != null)
                {
                    MenuItem mi = new MenuItem("&" + i + " " + filename,
                                                   new EventHandler(mnuFileHistory_Click));
                    // The click handler reads the path back from Tag, so the label text can carry
                    // the slot prefix freely.
                    mi.Tag = filename;
                    mnuFile.MenuItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// Records the name and rebuilds the menu at once, so the menu never shows a stale list.
        /// </summary>
        public void AddFileNameToHistory(string filename)
        {
            fileHistoryList.Add(filename);
            FillFileHistoryMenu();
        }

        /// <summary>
        /// Reopens a history entry by the same steps as OpenCommand, with the path taken from the
        /// clicked item's Tag. The history and the window count change only after OpenPetriNet
        /// succeeds; a failed open leaves both untouched.
        /// </summary>
        private void mnuFileHistory_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            String filename = (String)mi.Tag;

            FormChild child = new FormChild();
            child.FromOpen = true;

            if (!child.OpenPetriNet(filename))
            {
                return;
            }

            NumberOfWindows++;
            fileHistoryList.Add(filename);
            FillFileHistoryMenu();

            try
            {
                child.MdiParent = this;
                child.DocumentPath = filename;
                child.DocumentName = Path.GetFileNameWithoutExtension(filename);

                // Paste is only ever switched on here, never off, so a paste state that is already
                // on stays on when the clipboard holds no net data.
                if (child.PetriNetFormatOnClipboard())
                {
                    EnableMenuItemEditPaste(true);
                    child.EnableContextMenuItemEditPaste(true);
                }

                // Any exception from parenting or showing is swallowed, but the file has already
                // been added to history and counted by then.
                child.Show();
            }
            catch
            {
            }
        }
        #endregion

        #region WinForms

        #region WIN32 consol

        /// <summary>
        /// The Win32 AttachConsole value meaning "the console of the parent process".
        /// </summary>
        private const int ATTACH_PARENT_PROCESS = -1;

        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);
        [DllImport("kernel32.dll")]
        static extern bool AllocConsole();

        /// <summary>
        /// Connects a program started from a command prompt to that prompt's console while keeping
        /// any output redirection. It checks whether stdout and stderr go to a file or pipe, then
        /// attaches to the parent's console. Stderr is sent to wherever stdout goes unless stderr
        /// was redirected separately.
        /// </summary>
        static class GuiRedirect
        {
            /// <summary>
            /// These values match the Win32 GetFileType results. Only Disk and Pipe count as
            /// redirected.
            /// </summary>
            private enum FileType : uint
            {
                Unknown = 0x0000,
                Disk = 0x0001,
                Char = 0x0002,
                Pipe = 0x0003
            }

            /// <summary>
            /// Win32 STD_INPUT_HANDLE, STD_OUTPUT_HANDLE and STD_ERROR_HANDLE are -10, -11 and -12
            /// taken as unsigned values. The unchecked casts let those negative constants be stored
            /// in a uint enum.
            /// </summary>
            private enum StandardHandle : uint
            {
                Input = unchecked((uint)-10),
                Output = unchecked((uint)-11),
                Error = unchecked((uint)-12)
            }

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool AttachConsole(int dwProcessId);

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern IntPtr GetStdHandle(StandardHandle nStdHandle);

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool SetStdHandle(StandardHandle nStdHandle, IntPtr handle);

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern FileType GetFileType(IntPtr handle);

            /// <summary>
            /// For example, "app &gt; out.txt" gives Disk and "app | more" gives Pipe, so both are
            /// true. A handle that is a real console (Char) or invalid (Unknown) is false.
            /// </summary>
            static bool IsRedirected(IntPtr handle)
            {
                FileType fileType = GetFileType(handle);
                return (fileType == FileType.Disk) || (fileType == FileType.Pipe);
            }

            public static void Redirect()
            {
                bool outRedirected = IsRedirected(GetStdHandle(StandardHandle.Output));
                if (outRedirected)
                {
                    // Reading Console.Out makes .NET create its writer from the current,
                    // redirected handle. Output therefore keeps going to the file or pipe after
                    // AttachConsole changes the standard handles below.
                    var stream = Console.Out;
                }

                bool errRedirected = IsRedirected(GetStdHandle(StandardHandle.Error));
                if (errRedirected)
                {
                    // Reading Console.Error here fixes the error writer to the redirected handle
                    // in the same way.
                    var stream = Console.Error;
                }

                // The result is ignored. When there is no parent console, for example when
                // launched from the desktop, the call fails and the process runs with no console.
                AttachConsole(ATTACH_PARENT_PROCESS);

                if (!errRedirected)
                {
                    // Makes stderr share the handle now in use for stdout, so error output appears
                    // in the same console or file as normal output.
                    SetStdHandle(StandardHandle.Error, GetStdHandle(StandardHandle.Output));
                }
            }
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeConsole();
        #endregion

        /// <summary>
        /// Disposition.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Set before base.Dispose, since teardown can still raise events on this form while
            // the child windows are closing. FormMain_Activated checks this flag and skips them.
            MainFormDisposing = true;

            if (disposing && components != null)
            {
                // components is the container passed to the MainMenu constructor, so disposing it
                // also disposes the main menu.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Contents of this method was initialized by the form designer.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuFileNew = new System.Windows.Forms.MenuItem();
            this.mnuFileOpen = new System.Windows.Forms.MenuItem();
            this.mnuFileClose = new System.Windows.Forms.MenuItem();
            this.mnuFileSave = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveToBitmap = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveToSVG = new System.Windows.Forms.MenuItem();
            this.mnuFileSep1 = new System.Windows.Forms.MenuItem();
            this.mnuFileExit = new System.Windows.Forms.MenuItem();
            this.mnuFileSepFileHistory = new System.Windows.Forms.MenuItem();
            this.mnuEdit = new System.Windows.Forms.MenuItem();
            this.mnuEditUndo = new System.Windows.Forms.MenuItem();
            this.mnuEditRedo = new System.Windows.Forms.MenuItem();
            this.mnuEditSep1 = new System.Windows.Forms.MenuItem();
            this.mnuEditCut = new System.Windows.Forms.MenuItem();
            this.mnuEditCopy = new System.Windows.Forms.MenuItem();
            this.mnuEditPaste = new System.Windows.Forms.MenuItem();
            this.mnuEditDelete = new System.Windows.Forms.MenuItem();
            this.mnuEditSep2 = new System.Windows.Forms.MenuItem();
            this.mnuEditSelectAll = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.mnuViewToolbar = new System.Windows.Forms.MenuItem();
            this.mnuViewSelectionToolbar = new System.Windows.Forms.MenuItem();
            this.mnuViewStatusBar = new System.Windows.Forms.MenuItem();
            this.mnuViewToolbox = new System.Windows.Forms.MenuItem();
            this.mnuViewPropertyPane = new System.Windows.Forms.MenuItem();
            this.mnuViewTokenGamePane = new System.Windows.Forms.MenuItem();
            this.mnuViewOverview = new System.Windows.Forms.MenuItem();
            this.mnuShowColouredTokenForm = new System.Windows.Forms.MenuItem();
            this.mnuViewSep = new System.Windows.Forms.MenuItem();
            this.mnuViewDesignAreaSize = new System.Windows.Forms.MenuItem();
            this.mnuViewGrowWidth = new System.Windows.Forms.MenuItem();
            this.mnuViewGrowHeight = new System.Windows.Forms.MenuItem();
            this.mnuViewFitToNet = new System.Windows.Forms.MenuItem();
            this.mnuInsert = new System.Windows.Forms.MenuItem();
            this.mnuInsertPlace = new System.Windows.Forms.MenuItem();
            this.mnuInsertTransition = new System.Windows.Forms.MenuItem();
            this.mnuInsertEdge = new System.Windows.Forms.MenuItem();
            this.mnuInsertToken = new System.Windows.Forms.MenuItem();
            this.mnuInsertSep = new System.Windows.Forms.MenuItem();
            this.mnuInsertDefaultCursor = new System.Windows.Forms.MenuItem();
            this.mnuCPN = new System.Windows.Forms.MenuItem();
            this.mnuCPNTokenTypes = new System.Windows.Forms.MenuItem();
            this.mnuCPNVariables = new System.Windows.Forms.MenuItem();
            this.mnuMode = new System.Windows.Forms.MenuItem();
            this.mnuModeDesign = new System.Windows.Forms.MenuItem();
            this.mnuModeTokenGame = new System.Windows.Forms.MenuItem();
            this.mnuTools = new System.Windows.Forms.MenuItem();
            this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
            this.mnuAddin = new System.Windows.Forms.MenuItem();
            this.mnuWindow = new System.Windows.Forms.MenuItem();
            this.mnuWindowTileHorizontally = new System.Windows.Forms.MenuItem();
            this.mnuWindowTileVertically = new System.Windows.Forms.MenuItem();
            this.mnuWindowCascade = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuSendFeedback = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.sbStatusBar = new System.Windows.Forms.StatusBar();
            this.sbpHelp = new System.Windows.Forms.StatusBarPanel();
            this.sbpObject = new System.Windows.Forms.StatusBarPanel();
            this.sbpCoord = new System.Windows.Forms.StatusBarPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonModeDesign = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModeTokenGame = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonGrowWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGrowHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitToNet = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.toolStripSelection = new System.Windows.Forms.ToolStrip();
            this.tsbSelectTransitions = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectPlaces = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectEdges = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectNone = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.sbpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpCoord)).BeginInit();
            this.toolStripMain.SuspendLayout();
            this.toolStripPanel.SuspendLayout();
            this.toolStripSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.mnuInsert,
            this.mnuCPN,
            this.mnuMode,
            this.mnuTools,
            this.mnuAddin,
            this.mnuWindow,
            this.mnuHelp});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileClose,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileSaveToBitmap,
            this.mnuFileSaveToSVG,
            this.mnuFileSep1,
            this.mnuFileExit,
            this.mnuFileSepFileHistory});
            this.mnuFile.Text = "&File";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Index = 0;
            this.mnuFileNew.Text = "<<&New>>";
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Index = 1;
            this.mnuFileOpen.Text = "<<&Open...>>";
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Enabled = false;
            this.mnuFileClose.Index = 2;
            this.mnuFileClose.Text = "<<&Close>>";
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Enabled = false;
            this.mnuFileSave.Index = 3;
            this.mnuFileSave.Text = "<<&Save>>";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Enabled = false;
            this.mnuFileSaveAs.Index = 4;
            this.mnuFileSaveAs.Text = "<<Save &As...>>";
            // 
            // mnuFileSaveToBitmap
            // 
            this.mnuFileSaveToBitmap.Enabled = false;
            this.mnuFileSaveToBitmap.Index = 5;
            this.mnuFileSaveToBitmap.Text = "<<Save to &bitmap...>>";
            // 
            // mnuFileSaveToSVG
            // 
            this.mnuFileSaveToSVG.Enabled = false;
            this.mnuFileSaveToSVG.Index = 6;
            this.mnuFileSaveToSVG.Text = "<<Save to SVG...>>";
            // 
            // mnuFileSep1
            // 
            this.mnuFileSep1.Index = 7;
            this.mnuFileSep1.Text = "-";
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Index = 8;
            this.mnuFileExit.Text = "<<E&xit>>";
            // 
            // mnuFileSepFileHistory
            // 
            this.mnuFileSepFileHistory.Index = 9;
            this.mnuFileSepFileHistory.Text = "-";
            // 
            // mnuEdit
            // 
            this.mnuEdit.Index = 1;
            this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuEditSep1,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditDelete,
            this.mnuEditSep2,
            this.mnuEditSelectAll});
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Enabled = false;
            this.mnuEditUndo.Index = 0;
            this.mnuEditUndo.Text = "<<&Undo>>";
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Enabled = false;
            this.mnuEditRedo.Index = 1;
            this.mnuEditRedo.Text = "<<&Redo>>";
            // 
            // mnuEditSep1
            // 
            this.mnuEditSep1.Enabled = false;
            this.mnuEditSep1.Index = 2;
            this.mnuEditSep1.Text = "-";
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Enabled = false;
            this.mnuEditCut.Index = 3;
            this.mnuEditCut.Text = "<<Cu&t>>";
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Enabled = false;
            this.mnuEditCopy.Index = 4;
            this.mnuEditCopy.Text = "<<&Copy>>";
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Enabled = false;
            this.mnuEditPaste.Index = 5;
            this.mnuEditPaste.Text = "<<&Paste>>";
            // 
            // mnuEditDelete
            // 
            this.mnuEditDelete.Enabled = false;
            this.mnuEditDelete.Index = 6;
            this.mnuEditDelete.Text = "<<&Delete>>";
            // 
            // mnuEditSep2
            // 
            this.mnuEditSep2.Index = 7;
            this.mnuEditSep2.Text = "-";
            // 
            // mnuEditSelectAll
            // 
            this.mnuEditSelectAll.Enabled = false;
            this.mnuEditSelectAll.Index = 8;
            this.mnuEditSelectAll.Text = "<<Select &All>>";
            // 
            // mnuView
            // 
            this.mnuView.Index = 2;
            this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewToolbar,
            this.mnuViewSelectionToolbar,
            this.mnuViewStatusBar,
            this.mnuViewToolbox,
            this.mnuViewPropertyPane,
            this.mnuViewTokenGamePane,
            this.mnuViewOverview,
            this.mnuShowColouredTokenForm,
            this.mnuViewSep,
            this.mnuViewDesignAreaSize,
            this.mnuViewGrowWidth,
            this.mnuViewGrowHeight,
            this.mnuViewFitToNet});
            this.mnuView.Text = "&View";
            // 
            // mnuViewToolbar
            // 
            this.mnuViewToolbar.Checked = true;
            this.mnuViewToolbar.Index = 0;
            this.mnuViewToolbar.Text = "<<Tool&bar>>";
            // 
            // mnuViewSelectionToolbar
            // 
            this.mnuViewSelectionToolbar.Checked = true;
            this.mnuViewSelectionToolbar.Index = 1;
            this.mnuViewSelectionToolbar.Text = "<<Selection toolbar>>";
            // 
            // mnuViewStatusBar
            // 
            this.mnuViewStatusBar.Checked = true;
            this.mnuViewStatusBar.Index = 2;
            this.mnuViewStatusBar.Text = "<<&Status bar>>";
            // 
            // mnuViewToolbox
            // 
            this.mnuViewToolbox.Checked = true;
            this.mnuViewToolbox.Enabled = false;
            this.mnuViewToolbox.Index = 3;
            this.mnuViewToolbox.Text = "<<&Toolbox>>";
            // 
            // mnuViewPropertyPane
            // 
            this.mnuViewPropertyPane.Checked = true;
            this.mnuViewPropertyPane.Enabled = false;
            this.mnuViewPropertyPane.Index = 4;
            this.mnuViewPropertyPane.Text = "<<&Property pane>>";
            // 
            // mnuViewTokenGamePane
            // 
            this.mnuViewTokenGamePane.Checked = true;
            this.mnuViewTokenGamePane.Enabled = false;
            this.mnuViewTokenGamePane.Index = 5;
            this.mnuViewTokenGamePane.Text = "<<Token &game pane>>";
            // 
            // mnuViewOverview
            // 
            this.mnuViewOverview.Checked = true;
            this.mnuViewOverview.Enabled = false;
            this.mnuViewOverview.Index = 6;
            this.mnuViewOverview.Shortcut = System.Windows.Forms.Shortcut.AltF9;
            this.mnuViewOverview.Text = "<<Overview>>";
            // 
            // mnuShowColouredTokenForm
            // 
            this.mnuShowColouredTokenForm.Enabled = false;
            this.mnuShowColouredTokenForm.Index = 7;
            this.mnuShowColouredTokenForm.Text = "<<Show coloured token form>>";
            // 
            // mnuViewSep
            // 
            this.mnuViewSep.Index = 8;
            this.mnuViewSep.Text = "-";
            // 
            // mnuViewDesignAreaSize
            // 
            this.mnuViewDesignAreaSize.Enabled = false;
            this.mnuViewDesignAreaSize.Index = 9;
            this.mnuViewDesignAreaSize.Text = "<<&Design area size...>>";
            // 
            // mnuViewGrowWidth
            // 
            this.mnuViewGrowWidth.Enabled = false;
            this.mnuViewGrowWidth.Index = 10;
            this.mnuViewGrowWidth.Text = "<<Grow &width>>";
            // 
            // mnuViewGrowHeight
            // 
            this.mnuViewGrowHeight.Enabled = false;
            this.mnuViewGrowHeight.Index = 11;
            this.mnuViewGrowHeight.Text = "<<Grow &height>>";
            // 
            // mnuViewFitToNet
            // 
            this.mnuViewFitToNet.Enabled = false;
            this.mnuViewFitToNet.Index = 12;
            this.mnuViewFitToNet.Text = "<<Fit to &net>>";
            // 
            // mnuInsert
            // 
            this.mnuInsert.Index = 3;
            this.mnuInsert.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuInsertPlace,
            this.mnuInsertTransition,
            this.mnuInsertEdge,
            this.mnuInsertToken,
            this.mnuInsertSep,
            this.mnuInsertDefaultCursor});
            this.mnuInsert.Text = "&Insert";
            // 
            // mnuInsertPlace
            // 
            this.mnuInsertPlace.Enabled = false;
            this.mnuInsertPlace.Index = 0;
            this.mnuInsertPlace.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnuInsertPlace.Text = "&Place";
            // 
            // mnuInsertTransition
            // 
            this.mnuInsertTransition.Enabled = false;
            this.mnuInsertTransition.Index = 1;
            this.mnuInsertTransition.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            this.mnuInsertTransition.Text = "&Transition";
            // 
            // mnuInsertEdge
            // 
            this.mnuInsertEdge.Enabled = false;
            this.mnuInsertEdge.Index = 2;
            this.mnuInsertEdge.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.mnuInsertEdge.Text = "&Edge";
            // 
            // mnuInsertToken
            // 
            this.mnuInsertToken.Enabled = false;
            this.mnuInsertToken.Index = 3;
            this.mnuInsertToken.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
            this.mnuInsertToken.Text = "&Token";
            // 
            // mnuInsertSep
            // 
            this.mnuInsertSep.Index = 4;
            this.mnuInsertSep.Text = "-";
            // 
            // mnuInsertDefaultCursor
            // 
            this.mnuInsertDefaultCursor.Enabled = false;
            this.mnuInsertDefaultCursor.Index = 5;
            this.mnuInsertDefaultCursor.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.mnuInsertDefaultCursor.Text = "&Default cursor";
            // 
            // mnuCPN
            // 
            this.mnuCPN.Index = 4;
            this.mnuCPN.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCPNTokenTypes,
            this.mnuCPNVariables});
            this.mnuCPN.Text = "&CPN";
            // 
            // mnuCPNTokenTypes
            // 
            this.mnuCPNTokenTypes.Index = 0;
            this.mnuCPNTokenTypes.Text = "Token types";
            // 
            // mnuCPNVariables
            // 
            this.mnuCPNVariables.Index = 1;
            this.mnuCPNVariables.Text = "Variables";
            // 
            // mnuMode
            // 
            this.mnuMode.Index = 5;
            this.mnuMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuModeDesign,
            this.mnuModeTokenGame});
            this.mnuMode.Text = "&Mode";
            // 
            // mnuModeDesign
            // 
            this.mnuModeDesign.Checked = true;
            this.mnuModeDesign.Enabled = false;
            this.mnuModeDesign.Index = 0;
            this.mnuModeDesign.Text = "<<&Design mode>>";
            // 
            // mnuModeTokenGame
            // 
            this.mnuModeTokenGame.Enabled = false;
            this.mnuModeTokenGame.Index = 1;
            this.mnuModeTokenGame.Text = "<<Token &game simulation>>";
            // 
            // mnuTools
            // 
            this.mnuTools.Index = 6;
            this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuToolsOptions});
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Index = 0;
            this.mnuToolsOptions.Text = "<<&Options...>>";
            // 
            // mnuAddin
            // 
            this.mnuAddin.Index = 7;
            this.mnuAddin.Text = "&Add-in";
            // 
            // mnuWindow
            // 
            this.mnuWindow.Index = 8;
            this.mnuWindow.MdiList = true;
            this.mnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuWindowTileHorizontally,
            this.mnuWindowTileVertically,
            this.mnuWindowCascade});
            this.mnuWindow.Text = "&Window";
            // 
            // mnuWindowTileHorizontally
            // 
            this.mnuWindowTileHorizontally.Index = 0;
            this.mnuWindowTileHorizontally.Text = "<<&Tile horizontally>>";
            // 
            // mnuWindowTileVertically
            // 
            this.mnuWindowTileVertically.Index = 1;
            this.mnuWindowTileVertically.Text = "<<Tile &vertically>>";
            // 
            // mnuWindowCascade
            // 
            this.mnuWindowCascade.Index = 2;
            this.mnuWindowCascade.Text = "<<&Cascade>>";
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 9;
            this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSendFeedback,
            this.mnuAbout});
            this.mnuHelp.Text = "&Help";
            // 
            // mnuSendFeedback
            // 
            this.mnuSendFeedback.Index = 0;
            this.mnuSendFeedback.Text = "<<Send error feedback...>>";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Index = 1;
            this.mnuAbout.Text = "<<&About>>";
            // 
            // sbStatusBar
            // 
            this.sbStatusBar.Location = new System.Drawing.Point(0, -22);
            this.sbStatusBar.Name = "sbStatusBar";
            this.sbStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpHelp,
            this.sbpObject,
            this.sbpCoord});
            this.sbStatusBar.ShowPanels = true;
            this.sbStatusBar.Size = new System.Drawing.Size(647, 22);
            this.sbStatusBar.TabIndex = 1;
            // 
            // sbpHelp
            // 
            this.sbpHelp.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbpHelp.Name = "sbpHelp";
            this.sbpHelp.Text = "Help";
            this.sbpHelp.Width = 280;
            // 
            // sbpObject
            // 
            this.sbpObject.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.sbpObject.Name = "sbpObject";
            this.sbpObject.Width = 250;
            // 
            // sbpCoord
            // 
            this.sbpCoord.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.sbpCoord.Name = "sbpCoord";
            // 
            // toolStripMain
            // 
            this.toolStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator1,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonDelete,
            this.toolStripSeparator2,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator3,
            this.toolStripButtonModeDesign,
            this.toolStripButtonModeTokenGame,
            this.toolStripSeparator4,
            this.toolStripButtonGrowWidth,
            this.toolStripButtonGrowHeight,
            this.toolStripButtonFitToNet,
            this.toolStripSeparator5,
            this.toolStripButtonSettings});
            this.toolStripMain.Location = new System.Drawing.Point(3, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(387, 25);
            this.toolStripMain.TabIndex = 3;
            this.toolStripMain.Text = "toolStrip1";
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNew.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNew.Image")));
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNew.Text = "toolStripButton1";
            this.toolStripButtonNew.ToolTipText = "xxxxxx";
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpen.Image")));
            this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpen.Text = "toolStripButton2";
            this.toolStripButtonOpen.ToolTipText = "Open Petri net";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Enabled = false;
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSave.Text = "toolStripButton3";
            this.toolStripButtonSave.ToolTipText = "Save Petri net";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Enabled = false;
            this.toolStripButtonCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCut.Image")));
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCut.Text = "toolStripButton4";
            this.toolStripButtonCut.ToolTipText = "Cut";
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "toolStripButton5";
            this.toolStripButtonCopy.ToolTipText = "Copy";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPaste.Image")));
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "toolStripButton6";
            this.toolStripButtonPaste.ToolTipText = "Paste";
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.Enabled = false;
            this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDelete.Text = "toolStripButton7";
            this.toolStripButtonDelete.ToolTipText = "Delete";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Enabled = false;
            this.toolStripButtonUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUndo.Image")));
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.Text = "toolStripButton8";
            this.toolStripButtonUndo.ToolTipText = "Undo";
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Enabled = false;
            this.toolStripButtonRedo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRedo.Image")));
            this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRedo.Text = "toolStripButton9";
            this.toolStripButtonRedo.ToolTipText = "Redo";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonModeDesign
            // 
            this.toolStripButtonModeDesign.Checked = true;
            this.toolStripButtonModeDesign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonModeDesign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonModeDesign.Enabled = false;
            this.toolStripButtonModeDesign.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonModeDesign.Image")));
            this.toolStripButtonModeDesign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonModeDesign.Name = "toolStripButtonModeDesign";
            this.toolStripButtonModeDesign.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonModeDesign.Text = "toolStripButton1";
            this.toolStripButtonModeDesign.ToolTipText = "Design mode";
            // 
            // toolStripButtonModeTokenGame
            // 
            this.toolStripButtonModeTokenGame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonModeTokenGame.Enabled = false;
            this.toolStripButtonModeTokenGame.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonModeTokenGame.Image")));
            this.toolStripButtonModeTokenGame.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonModeTokenGame.Name = "toolStripButtonModeTokenGame";
            this.toolStripButtonModeTokenGame.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonModeTokenGame.Text = "toolStripButton2";
            this.toolStripButtonModeTokenGame.ToolTipText = "Token game simulation";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonGrowWidth
            // 
            this.toolStripButtonGrowWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGrowWidth.Enabled = false;
            this.toolStripButtonGrowWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonGrowWidth.Image")));
            this.toolStripButtonGrowWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGrowWidth.Name = "toolStripButtonGrowWidth";
            this.toolStripButtonGrowWidth.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonGrowWidth.Text = "toolStripButton1";
            this.toolStripButtonGrowWidth.ToolTipText = "Grow width";
            // 
            // toolStripButtonGrowHeight
            // 
            this.toolStripButtonGrowHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGrowHeight.Enabled = false;
            this.toolStripButtonGrowHeight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonGrowHeight.Image")));
            this.toolStripButtonGrowHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGrowHeight.Name = "toolStripButtonGrowHeight";
            this.toolStripButtonGrowHeight.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonGrowHeight.Text = "toolStripButton2";
            this.toolStripButtonGrowHeight.ToolTipText = "Grow height";
            // 
            // toolStripButtonFitToNet
            // 
            this.toolStripButtonFitToNet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitToNet.Enabled = false;
            this.toolStripButtonFitToNet.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFitToNet.Image")));
            this.toolStripButtonFitToNet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFitToNet.Name = "toolStripButtonFitToNet";
            this.toolStripButtonFitToNet.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFitToNet.Text = "toolStripButton1";
            this.toolStripButtonFitToNet.ToolTipText = "Fit to net";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSettings
            // 
            this.toolStripButtonSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSettings.Image")));
            this.toolStripButtonSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSettings.Text = "toolStripButton1";
            this.toolStripButtonSettings.ToolTipText = "Settings";
            // 
            // toolStripPanel
            // 
            this.toolStripPanel.Controls.Add(this.toolStripMain);
            this.toolStripPanel.Controls.Add(this.toolStripSelection);
            this.toolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.toolStripPanel.Name = "toolStripPanel";
            this.toolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolStripPanel.Size = new System.Drawing.Size(647, 25);
            // 
            // toolStripSelection
            // 
            this.toolStripSelection.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSelectTransitions,
            this.tsbSelectPlaces,
            this.tsbSelectEdges,
            this.tsbSelectAll,
            this.tsbSelectNone});
            this.toolStripSelection.Location = new System.Drawing.Point(393, 0);
            this.toolStripSelection.Name = "toolStripSelection";
            this.toolStripSelection.Size = new System.Drawing.Size(127, 25);
            this.toolStripSelection.TabIndex = 4;
            // 
            // tsbSelectTransitions
            // 
            this.tsbSelectTransitions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectTransitions.Image = global::PetriTool.Properties.Resources.select_transition;
            this.tsbSelectTransitions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectTransitions.Name = "tsbSelectTransitions";
            this.tsbSelectTransitions.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectTransitions.Text = "toolStripButton1";
            this.tsbSelectTransitions.ToolTipText = "Select transitions";
            this.tsbSelectTransitions.Click += new System.EventHandler(this.tsbSelectTransitions_Click);
            // 
            // tsbSelectPlaces
            // 
            this.tsbSelectPlaces.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectPlaces.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectPlaces.Image")));
            this.tsbSelectPlaces.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectPlaces.Name = "tsbSelectPlaces";
            this.tsbSelectPlaces.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectPlaces.Text = "toolStripButton2";
            this.tsbSelectPlaces.ToolTipText = "Select places";
            this.tsbSelectPlaces.Click += new System.EventHandler(this.tsbSelectPlaces_Click);
            // 
            // tsbSelectEdges
            // 
            this.tsbSelectEdges.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectEdges.Image = global::PetriTool.Properties.Resources.select_edges;
            this.tsbSelectEdges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectEdges.Name = "tsbSelectEdges";
            this.tsbSelectEdges.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectEdges.Text = "toolStripButton4";
            this.tsbSelectEdges.ToolTipText = "Select edges";
            this.tsbSelectEdges.Click += new System.EventHandler(this.tsbSelectEdges_Click);
            // 
            // tsbSelectAll
            // 
            this.tsbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectAll.Image")));
            this.tsbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectAll.Name = "tsbSelectAll";
            this.tsbSelectAll.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectAll.Text = "toolStripButton3";
            this.tsbSelectAll.ToolTipText = "Select all";
            this.tsbSelectAll.Click += new System.EventHandler(this.tsbSelectAll_Click);
            // 
            // tsbSelectNone
            // 
            this.tsbSelectNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectNone.Image = global::PetriTool.Properties.Resources.select_none;
            this.tsbSelectNone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectNone.Name = "tsbSelectNone";
            this.tsbSelectNone.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectNone.Text = "Select none";
            this.tsbSelectNone.Click += new System.EventHandler(this.tsbSelectNone_Click);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.Add(this.toolStripPanel);
            this.Controls.Add(this.sbStatusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "FormMain";
            this.Text = "PetriDotNet";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.MdiChildActivate += new System.EventHandler(this.FormMain_MdiChildActivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.sbpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpCoord)).EndInit();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.toolStripPanel.ResumeLayout(false);
            this.toolStripPanel.PerformLayout();
            this.toolStripSelection.ResumeLayout(false);
            this.toolStripSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Constants

        /// <summary>
        /// Raised by one for every window created by New, Open or a history entry. CloseCommand
        /// disables the child-only commands when it reads zero. It is a public writable field.
        /// </summary>
        public int NumberOfWindows = 0;

        #region Menu controls

        private MainMenu mainMenu1;
        private MenuItem mnuFile;
        private MenuItem mnuFileNew;
        private MenuItem mnuFileClose;
        private MenuItem mnuFileSep1;
        private MenuItem mnuFileExit;
        private StatusBar sbStatusBar;
        private StatusBarPanel sbpHelp;
        private StatusBarPanel sbpCoord;
        private StatusBarPanel sbpObject;
        private MenuItem mnuEditSep1;
        private MenuItem mnuFileOpen;
        private MenuItem mnuFileSave;
        private MenuItem mnuFileSaveAs;
        private MenuItem mnuEdit;
        private MenuItem mnuEditUndo;
        private MenuItem mnuEditRedo;
        private MenuItem mnuEditCut;
        private MenuItem mnuEditCopy;
        private MenuItem mnuEditPaste;
        private MenuItem mnuEditDelete;
        private MenuItem mnuEditSelectAll;
        private MenuItem mnuEditSep2;
        private MenuItem mnuView;
        private MenuItem mnuViewToolbox;
        private MenuItem mnuViewToolbar;
        private MenuItem mnuViewStatusBar;
        private MenuItem mnuViewPropertyPane;
        private MenuItem mnuWindow;
        private MenuItem mnuWindowTileHorizontally;
        private MenuItem mnuWindowCascade;
        private MenuItem mnuWindowTileVertically;
        private ToolStrip toolStripMain;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripButton toolStripButtonSave;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonCut;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonUndo;
        private ToolStripButton toolStripButtonRedo;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonSettings;
        private MenuItem mnuMode;
        private MenuItem mnuModeDesign;
        private ToolStripButton toolStripButtonModeDesign;
        private ToolStripButton toolStripButtonModeTokenGame;
        private ToolStripSeparator toolStripSeparator4;
        private MenuItem mnuModeTokenGame;
        private MenuItem mnuInsert;
        private MenuItem mnuInsertPlace;
        private MenuItem mnuInsertTransition;
        private MenuItem mnuInsertEdge;
        private MenuItem mnuInsertToken;
        private MenuItem mnuInsertSep;
        private MenuItem mnuInsertDefaultCursor;
        private ToolStripButton toolStripButtonGrowWidth;
        private ToolStripButton toolStripButtonGrowHeight;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonFitToNet;
        private MenuItem mnuViewSep;
        private MenuItem mnuViewGrowWidth;
        private MenuItem mnuViewGrowHeight;
        private MenuItem mnuViewFitToNet;
        private MenuItem mnuViewDesignAreaSize;
        private MenuItem mnuViewTokenGamePane;
        private MenuItem mnuFileSaveToBitmap;
        private MenuItem mnuTools;
        private MenuItem mnuToolsOptions;
        /// <summary>
        /// Root of the add-in menu. AddObsoletePlugin and AddPluginMenuItem add under it, and
        /// SortPluginMenuItems reorders its top level.
        /// </summary>
        private MenuItem mnuAddin;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
        #region Void that fires when Help is requested

        private MenuItem mnuHelp;
        private MenuItem mnuAbout;

        #endregion

        #region Toolstrip controls

        private ToolStripPanel toolStripPanel;
        private ToolStrip toolStripSelection;
        private ToolStripButton tsbSelectTransitions;
        private ToolStripButton tsbSelectPlaces;
        private ToolStripButton tsbSelectAll;
        private ToolStripButton tsbSelectEdges;
        private ToolStripButton tsbSelectNone;
        private MenuItem mnuViewSelectionToolbar;

        #endregion

        private MenuItem mnuViewOverview;

        private MenuItem mnuSendFeedback;
        /// <summary>
        /// Boundary for FillFileHistoryMenu: every item after it is treated as history and rebuilt,
        /// so it must stay the last fixed item in the File menu.
        /// </summary>
        private MenuItem mnuFileSepFileHistory;
        private MenuItem mnuFileSaveToSVG;
        private MenuItem mnuShowColouredTokenForm;
        private MenuItem mnuCPN;
        private MenuItem mnuCPNTokenTypes;
        private MenuItem mnuCPNVariables;

        /// <summary>
        /// Static so that code without a reference to the form can reach the tray icon. It is null
        /// until FormMain_Load creates it.
        /// </summary>
        public static NotifyIcon NotifyIcon
        {
            get
            {
                return notifyIcon;
            }
        }

        private static NotifyIcon notifyIcon;

        #region Methods to add/enable Menu ITEM

        /// <summary>
        /// Switches every command that needs an open net window. Setting Enabled goes through the
        /// PDNCommand, not the controls directly. The indexer throws for any key InitCommands did
        /// not register. On activation FormMain_MdiChildActivate calls this first and then narrows
        /// it by mode; reversing that order would re-enable insert and pane commands that the
        /// current mode forbids.
        /// </summary>
        private void EnableChildMenuItems(bool Enable)
        {
            //filehistoryMenuItems is managed by FileHistoryList but not enabled/disabled here (always enabled)
            commands[Commands.cmd_close].Enabled = Enable;
            commands[Commands.cmd_save].Enabled = Enable;
            commands[Commands.cmd_saveas].Enabled = Enable;
            commands[Commands.cmd_selectall].Enabled = Enable;
            commands[Commands.cmd_savesvg].Enabled = Enable;
            commands[Commands.cmd_savebitmap].Enabled = Enable;
            commands[Commands.cmd_toggledesignmode].Enabled = Enable;
            commands[Commands.cmd_toggletokengamemode].Enabled = Enable;
            commands[Commands.cmd_insertplacemode].Enabled = Enable;
            commands[Commands.cmd_inserttransitionmode].Enabled = Enable;
            commands[Commands.cmd_insertedgemode].Enabled = Enable;
            commands[Commands.cmd_inserttokenmode].Enabled = Enable;
            commands[Commands.cmd_insertdefaultcursor].Enabled = Enable;
            commands[Commands.cmd_toggleviewtoolbar].Enabled = Enable;
            commands[Commands.cmd_toggleviewselectiontoolbar].Enabled = Enable;
            commands[Commands.cmd_toggleviewstatusbar].Enabled = Enable;
            commands[Commands.cmd_toggleviewtoolbox].Enabled = Enable;
            commands[Commands.cmd_toggleviewpropertypane].Enabled = Enable;
            commands[Commands.cmd_toggleviewtokengamepane].Enabled = Enable;
            commands[Commands.cmd_toggleviewoverview].Enabled = Enable;
            commands[Commands.cmd_showcolouredtokensform].Enabled = Enable;
            commands[Commands.cmd_growheight].Enabled = Enable;
            commands[Commands.cmd_growwidth].Enabled = Enable;
            commands[Commands.cmd_fittonet].Enabled = Enable;
            commands[Commands.cmd_designareasize].Enabled = Enable;
        }

        public void EnableMenuItemEditUndo(bool Enable)
        {
            commands[Commands.cmd_undo].Enabled = Enable;
        }

        public void EnableMenuItemEditRedo(bool Enable)
        {
            commands[Commands.cmd_redo].Enabled = Enable;
        }

        public void EnableMenuItemEditPaste(bool Enable)
        {
            commands[Commands.cmd_paste].Enabled = Enable;
        }

        public void EnableMenuItemEditDelete(bool Enable)
        {
            commands[Commands.cmd_delete].Enabled = Enable;
        }

        public void EnableMenuItemEditSelectAll(bool Enable)
        {
            commands[Commands.cmd_selectall].Enabled = Enable;
        }

        /// <summary>
        /// The three are set together. EnableMenuItemEditDelete can still change delete alone
        /// afterwards.
        /// </summary>
        public void EnableMenuItemEditCopyCutDelete(bool Enable)
        {
            commands[Commands.cmd_copy].Enabled = Enable;
            commands[Commands.cmd_cut].Enabled = Enable;
            commands[Commands.cmd_delete].Enabled = Enable;
        }
        /// <summary>
        /// Returns "Untitled" plus the smallest positive number no open window uses, with no space.
        /// For example, with Untitled1 and Untitled3 open it returns "Untitled2", so closed numbers
        /// are reused.
        /// </summary>
        private string GetNextNewName()
        {
            // This method determines next available name "Untitled(#)".

            int i = 1;

            while (NewNameExist(i))
            {
                i += 1;
            }

            return "Untitled" + i;
        }

        /// <summary>
        /// Casts every MDI child to FormChild, so any other kind of MDI child would throw here.
        /// </summary>
        private bool NewNameExist(int Index)
        {
            foreach (Form f in MdiChildren)
            {
                FormChild fc = (FormChild)f;
                if (fc.DocumentName == "Untitled" + Index)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Statusbar updating methods

        /// <summary>
        /// This methodis for statusbar coordinate update.
        /// </summary>
        public void SetStatusBarCoord(Point point)
        {
            // For example, Point(120, 45) is shown as "120 ; 45".
            sbpCoord.Text = (point.X + " ; " + point.Y);
        }

        public void ClearStatusBarCoordAndDescription()
        {
            sbpCoord.Text = String.Empty;
            sbpObject.Text = String.Empty;
        }

        /// <summary>
        /// This method is for statusbar object update.
        /// </summary>
        public void SetStatusBarObject(Element element)
        {
            // A null element clears the panel instead of describing anything.
            sbpObject.Text = (element == null) ? String.Empty : element.GetDescription();
        }

        /// <summary>
        /// Updating help message.
        /// </summary>
        /// <param name="message">Message to display.</param>
        public void SetStatusBarHelp(string message)
        {
            sbpHelp.Text = message;
        }

        #endregion

        #region Updating Panel states methods

        /// <summary>
        /// The clipboard may change while another application has focus, so paste availability is
        /// checked again each time this window is activated. Unlike the open and new paths, this
        /// also turns paste off when no net data is present. During disposal the children may
        /// already be closed, so the check is skipped.
        /// </summary>
        private void FormMain_Activated(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null && MainFormDisposing == false)
            {
                FormChild fc = (FormChild)ActiveMdiChild;
                bool petriNetOnClipboard = fc.PetriNetFormatOnClipboard();
                EnableMenuItemEditPaste(petriNetOnClipboard);
                fc.EnableContextMenuItemEditPaste(petriNetOnClipboard);
            }
        }

        /// <summary>
        /// Keeps the two mode commands exclusive, one checked and one not. Any other AppMode value
        /// leaves both check marks unchanged.
        /// </summary>
        public void SetSelectedMode(AppMode mode)
        {
            if (mode == AppMode.DesignMode)
            {
                commands[Commands.cmd_toggletokengamemode].Checked = false;
                commands[Commands.cmd_toggledesignmode].Checked = true;
            }
            else if (mode == AppMode.TokenGameSimulationMode)
            {
                commands[Commands.cmd_toggletokengamemode].Checked = true;
                commands[Commands.cmd_toggledesignmode].Checked = false;
            }
        }

        public void EnableMenuItemsInTokenGameMode(bool isTokenGameMode)
        {
            // In token-game mode the token-game pane toggle is enabled and the toolbox and
            // property pane toggles are disabled. In design mode it is the other way round.
            commands[Commands.cmd_toggleviewtokengamepane].Enabled = isTokenGameMode;
            commands[Commands.cmd_toggleviewtoolbox].Enabled = !isTokenGameMode;
            commands[Commands.cmd_toggleviewpropertypane].Enabled = !isTokenGameMode;
            // The CPN commands are checked with ContainsKey before use, whereas the other keys
            // here are indexed directly.
            if (commands.ContainsKey(Commands.cmd_showcpnvariables))
            {
                commands[Commands.cmd_showcpnvariables].Enabled = !isTokenGameMode;
            }
            if (commands.ContainsKey(Commands.cmd_showcpntokentypes))
            {
                commands[Commands.cmd_showcpntokentypes].Enabled = !isTokenGameMode;
            }
            commands[Commands.cmd_insertplacemode].Enabled = !isTokenGameMode;
            commands[Commands.cmd_inserttransitionmode].Enabled = !isTokenGameMode;
            commands[Commands.cmd_insertedgemode].Enabled = !isTokenGameMode;
            commands[Commands.cmd_inserttokenmode].Enabled = !isTokenGameMode;
            commands[Commands.cmd_insertdefaultcursor].Enabled = !isTokenGameMode;
        }

        /// <summary>
        /// Reads the menu check marks, not the actual pane visibility. It is true if either design
        /// pane toggle is checked.
        /// </summary>
        public bool GetDesignPanelsEnabled()
        {
            return mnuViewToolbox.Checked || mnuViewPropertyPane.Checked;
        }

        public bool GetTokenGamePanelsEnabled()
        {
            return mnuViewTokenGamePane.Checked;
        }

        /// <summary>
        /// Only acts when a child is active. When the last child goes away nothing is disabled
        /// here; CloseCommand handles that. The child first refreshes its selection and undo/redo
        /// state, then the mode decides which insert and pane commands stay enabled. Select All is
        /// allowed only in design mode.
        /// </summary>
        private void FormMain_MdiChildActivate(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                EnableChildMenuItems(true);
                FormChild fc = (FormChild)ActiveMdiChild;
                fc.HandleSelectionChange();
                fc.SetUndoRedoEnabledState();

                if (fc.AppMode == AppMode.DesignMode)
                {
                    EnableMenuItemsInTokenGameMode(false);
                    commands[Commands.cmd_toggledesignmode].Checked = true;
                    commands[Commands.cmd_toggletokengamemode].Checked = false;
                    EnableMenuItemEditSelectAll(true);
                }
                else
                {
                    EnableMenuItemsInTokenGameMode(true);
                    commands[Commands.cmd_toggledesignmode].Checked = false;
                    commands[Commands.cmd_toggletokengamemode].Checked = true;
                    EnableMenuItemEditSelectAll(false);
                }
            }
        }

        #endregion

        #region Addin-related methods

        /// <summary>
        /// Scans the "add-in" folder under the startup path for DLLs. Each type is sorted by
        /// interface simple name: "IPDNPlugin" for current add-ins and "IPetriNetAnalyzer" for the
        /// older kind. Matching by Name alone means an interface with that name in any namespace
        /// qualifies. A failure in one file is reported and the scan goes on with the next file.
        /// SortPluginMenuItems runs at the end unless the folder is missing.
        /// </summary>
        private void GetAddins()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Path.Combine(Application.StartupPath, "add-in"));
                if (!di.Exists) { return; } // We have no Add-In's.

                foreach (FileInfo fi in di.GetFiles("*.dll"))
                {
                    StringBuilder loadReport = new StringBuilder();
                    try
                    {
                        AssemblyName an;

                        try
                        {
                            // Throws for files that are not .NET assemblies, such as native DLLs.
                            // Those are reported on the console and skipped.
                            an = AssemblyName.GetAssemblyName(fi.FullName);
                        }
                        catch (Exception)
                        {
                            System.Console.WriteLine("    {0} does not look like a PDN plug-in. Skipped.", fi.Name);
                            continue;
                        }

                        Assembly myAssembly = Assembly.Load(an);
                        loadReport.AppendLine(myAssembly.FullName + " loaded.");

                        // Walk through each type in the assembly.
                        Type[] types = myAssembly.GetTypes();
                        // loadReport collects these steps so that an error message can show how
                        // far loading got. For example, a report with the "loaded" and type-count
                        // lines but no interface line shows that the type scan was reached.
                        loadReport.AppendLine(types.Length + " types has been found.");

                        foreach (Type myType in types)
                        {
                            Type[] interfaces = myType.GetInterfaces();

                            // A type that implements both interfaces is registered only as a
                            // current add-in, because isValidAddin is tested first below.
                            bool isValidAddin = false;
                            bool isObsolete = false;

                            // Iterating through interfacces
                            foreach (Type intfc in interfaces)
                            {
                                if (intfc.Name == "IPDNPlugin")
                                {
                                    isValidAddin = true;
                                    loadReport.AppendLine(intfc.Name + " interface has been found.");
                                }
                                else if (intfc.Name == "IPetriNetAnalyzer") //Backward compatibility with PetriDotNet 1.7b and older
                                {
                                    isObsolete = true;
                                    loadReport.AppendLine(intfc.Name + " interface has been found.");
                                }
                            }

                            if (isValidAddin)
                            {
                                // Gets FileInfo and runs process.
                                AddNewPlugin(fi.FullName, myType);
                                loadReport.AppendLine("New IPDNPlugin has been added.");
                            }
                            else if (isObsolete)
                            {
                                AddObsoletePlugin(fi.FullName, myType);
                                loadReport.AppendLine("New IPetriNetAnalyzer has been added.");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // GetTypes throws ReflectionTypeLoadException when some types cannot load,
                        // typically because of missing dependencies. Its LoaderExceptions name
                        // each failure and are shown joined by blank lines before the general
                        // error.
                        ReflectionTypeLoadException reflectionException = e as ReflectionTypeLoadException;
                        if (reflectionException != null)
                        {
                            MessageBox.Show(string.Join("\n\n", reflectionException.LoaderExceptions.Select(i => i.ToString())));
                        }
                        InfoMessageHelper.ShowErrorMessage(-1, string.Format("Error occured while loading {0} add-in. Error message: {1}. Stack trace: {2}. Load history: {3}", fi.FullName, e.Message, e.StackTrace, loadReport.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-file try, such as listing the folder
                // itself.
                InfoMessageHelper.ShowErrorExceptionMessage(new ExceptionWrapper(ex));
            }

            SortPluginMenuItems();
        }

        /// <summary>
        /// Builds a descriptor from the type's attributes; if an attribute appears more than once,
        /// the last one read wins. It then creates an instance with the parameterless constructor
        /// and calls its public Initialize(PDNAppDescriptor), passing a descriptor built around
        /// this form. The add-in is recorded for the About box only if both steps succeed. A
        /// missing Initialize method makes Invoke throw inside the try, so it is reported, not
        /// fatal.
        /// </summary>
        private void AddNewPlugin(string filename, Type t)
        {
            AddinDescriptor addin = new AddinDescriptor();
            addin.AssemblyFileName = filename;
            addin.ClassType = t;
            addin.MenuItemName = t.Name;

            foreach (ToolVersionAttribute tva in t.GetCustomAttributes(typeof(ToolVersionAttribute), false))
            {
                // A version string that Version cannot parse throws here, outside this method's
                // try, so it ends in GetAddins' per-file error report.
                addin.Version = new Version(tva.Version);
            }

            foreach (AddinAuthorAttribute aaa in t.GetCustomAttributes(typeof(AddinAuthorAttribute), false))
            {
                addin.Author = aaa.AuthorName;
            }

            Type[] tType = { typeof(PDNAppDescriptor) };
            MethodInfo mi = t.GetMethod("Initialize", tType);

            object[] initPars = new object[1];
            initPars[0] = new PDNAppDescriptor(this);

            try
            {
                object o = Activator.CreateInstance(t);
                mi.Invoke(o, initPars);
                addinDescriptors.Add(addin);
            }
            catch (Exception x)
            {
                // Exceptions thrown inside Initialize arrive wrapped in TargetInvocationException,
                // so the inner message is appended in parentheses to show the add-in's own error.
                string innerMessage = (x.InnerException==null) ? "" : "(" + x.InnerException.Message + ")";
                Feedback.FeedbackQuestion("[Plugin error @ " + t.Name + "] " + x.Message + innerMessage);
            }
        }

        /// <summary>
        /// Older add-ins get a menu entry but no instance and no initialization at load time; an
        /// instance is created only when the entry is clicked. The entry goes under a submenu named
        /// by MenuGroupName, or directly under Add-in when no group attribute is present. Groups
        /// are matched against the text of the existing top-level items, so add-ins with the same
        /// group share one submenu.
        /// </summary>
        private void AddObsoletePlugin(string filename, Type t)
        {
            AddinDescriptor addin = new AddinDescriptor();
            addin.AssemblyFileName = filename;
            addin.ClassType = t;
            addin.MenuItemName = t.Name;

            foreach (MenuItemNameAttribute mia in t.GetCustomAttributes(typeof(MenuItemNameAttribute), false))
            {
                addin.MenuItemName = mia.MenuItemName;
            }

            foreach (MenuGroupNameAttribute mga in t.GetCustomAttributes(typeof(MenuGroupNameAttribute), false))
            {
                addin.MenuGroupName = mga.MenuGroupName;
            }

            foreach (ToolVersionAttribute tva in t.GetCustomAttributes(typeof(ToolVersionAttribute), false))
            {
                addin.Version = new Version(tva.Version);
            }

            foreach (AddinAuthorAttribute aaa in t.GetCustomAttributes(typeof(AddinAuthorAttribute), false))
            {
                addin.Author = aaa.AuthorName;
            }

            MenuItem mi = null;
            foreach (MenuItem mi1 in mnuAddin.MenuItems)
            {
                if (mi1.Text == addin.MenuGroupName)
                {
                    mi = mi1;
                    break;
                }
            }

            // A new group item is created when none matches. It is attached only in the grouped
            // branch below, so it is not used when MenuGroupName is null.
            if (mi == null)
                mi = new MenuItem(addin.MenuGroupName);

            MenuItem newmi = new MenuItem(addin.MenuItemName);
            // Mono clones menus merged with a maximized MDI child without their Tag, so the click
            // always names this item.
            newmi.Click += (s, e) => mnuAddinChild_Click(newmi, e);
            // Tag still carries the descriptor. mnuAddinChild_Click reads it from the original
            // item, which the lambda above captures.
            newmi.Tag = addin;
            // Older add-ins are listed for the About box as soon as their menu item exists, with
            // no success check.
            addinDescriptors.Add(addin);

            if (addin.MenuGroupName != null)
            {
                mi.MenuItems.Add(newmi);
                mnuAddin.MenuItems.Add(mi);
            }
            else
            {
                mnuAddin.MenuItems.Add(newmi);
            }
        }

        /// <summary>
        /// Adds a menu path under Add-in, one level per backslash-separated part. Existing items
        /// with the same text are reused and missing ones are created. Only a newly created last
        /// part gets the click handler, wrapped by SafeEventHandlerWrapper. For example,
        /// "Tools\Export\CSV" finds or creates "Tools", then "Export" inside it, then "CSV" with
        /// the handler. If "CSV" already exists, no handler is attached. It returns true in every
        /// case.
        /// </summary>
        internal bool AddPluginMenuItem(string menutext, EventHandler method)
        {
            //@"Settings\Address\Something\blablabla"
            //"Settings", "Address", "Something", "blablabla"
            string[] menutitles = menutext.Split('\\');
            MenuItem level = this.mnuAddin;
            MenuItem somemenu = null;

            for (int i = 0; i < menutitles.Length; i++)
            {
                string oneMenuPart = menutitles[i];

                somemenu = null;
                foreach (MenuItem temp in level.MenuItems)
                {
                    if (temp.Text == oneMenuPart)
                    {
                        somemenu = temp;
                        break;
                    }
                }

                if (somemenu == null)
                {                 //Level kept last reached level
                    //this part is not reached yet
                    if (i == menutitles.Length - 1)
                    {
                        //Last Item with text title
                        somemenu = new MenuItem(oneMenuPart, new EventHandler(new SafeEventHandlerWrapper(method).Invoke));
                    }
                    else
                    {
                        //Submenu Item with text title
                        somemenu = new MenuItem(oneMenuPart);
                    }
                }

                level.MenuItems.Add(somemenu);    //somemenu could be new or already added item!
                level = somemenu;    //goto next level as listed in menuparts-arraylist
            }

            return true;
        }

        /// <summary>
        /// Reorders only the top level of the Add-in menu by item text, using the default string
        /// comparer, which is culture-aware. Submenus keep their insertion order.
        /// </summary>
        private void SortPluginMenuItems()
        {
            List<MenuItem> items = new List<MenuItem>();
            foreach (MenuItem mi in this.mnuAddin.MenuItems)
            {
                items.Add(mi);
            }

            mnuAddin.MenuItems.Clear();
            items.Sort((mi1, mi2) => Comparer<string>.Default.Compare(mi1.Text, mi2.Text));
            foreach (MenuItem mi in items)
            {
                mnuAddin.MenuItems.Add(mi);
            }
        }

        /// <summary>
        /// Wraps an add-in's click handler so that an exception from it is shown through Feedback
        /// instead of reaching the Windows Forms message loop.
        /// </summary>
        private class SafeEventHandlerWrapper
        {
            private EventHandler method;
            public SafeEventHandlerWrapper(EventHandler method)
            {
                this.method = method;
            }

            public void Invoke(object sender, EventArgs e)
            {
                try
                {
                    method(sender, e);
                }
                catch (Exception ex)
                {
                    Feedback.FeedbackQuestion("[Plugin error] " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs an older add-in against the active window. It makes a fresh instance of the stored
        /// type on each click, looks up Analyze(PetriNet, IWin32Window) and passes the window's
        /// current root net with the window itself as owner. A missing Analyze method makes Invoke
        /// throw inside the try, so it is reported. The window is redrawn whether or not the call
        /// succeeded. Nothing happens when no window is active.
        /// </summary>
        protected void mnuAddinChild_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                AddinDescriptor ad = (AddinDescriptor)((MenuItem)sender).Tag;
                AssemblyName an = AssemblyName.GetAssemblyName(ad.AssemblyFileName);
                Assembly myAssembly = Assembly.Load(an);
                Type t = ad.ClassType;
                object o = Activator.CreateInstance(t);

                Type[] metType = { typeof(PetriNet), typeof(IWin32Window) };
                MethodInfo met = t.GetMethod("Analyze", metType);

                FormChild f = (FormChild)ActiveMdiChild;

                object[] par = new object[2];
                par[0] = f.CurrentRootPetriNet;
                par[1] = f;

                try
                {
                    met.Invoke(o, par);
                }
                catch (Exception x)
                {
                    Feedback.FeedbackQuestion("[Add-in error @ " + an.ToString() + "] " + x.Message);
                }

                f.ForceRedraw();
            }
        }

        #endregion

        /// <summary>
        /// The order is: optional update check, which can end the application; view settings;
        /// add-ins; the platform warning; the startup self-test; and the tray icon. Add-ins load
        /// after the settings, so the toggle commands already hold their saved states when plugin
        /// code first runs.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            if (Settings.Default.AutoUpdateEnabled)
            {
                CheckUpdate();
            }

            LoadVisibilityOptionsFromSettings();
            GetAddins();

            // Type.GetType("Mono.Runtime") returns non-null only when running on the Mono runtime.
            if (Type.GetType("Mono.Runtime") != null)
                MessageBox.Show("Welcome, Mono User!\nBecause Mono API is not complete, you may experience errors.", "Mono warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            TestOnStartup.Test();

            // Stored in the static field behind NotifyIcon. It stays visible until
            // FormMain_FormClosing hides it.
            notifyIcon = new NotifyIcon();
            // placed resource in AddResource so they get stored to exe even if there are errors. Can't change image settings if otherwise.
            notifyIcon.Icon = global::PetriTool.Properties.Resources.PDNIcon_small;
            notifyIcon.Text = string.Format("PetriDotNet v{0}, started at {1}",
                                            Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                            DateTime.Now.ToLongTimeString());
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// Each view toggle is called with the saved bool. The toggle handlers return early when
        /// that value equals the current check state, so only differing states flip. For example,
        /// if ShowToolbar is false and the command is checked, the toolbar is hidden; if
        /// ShowToolbar is true, nothing changes. This runs at load and again after the options
        /// dialog.
        /// </summary>
        private void LoadVisibilityOptionsFromSettings()
        {
            commands[Commands.cmd_toggleviewtoolbar].InvokeCommand(Settings.Default.ShowToolbar);
            commands[Commands.cmd_toggleviewselectiontoolbar].InvokeCommand(Settings.Default.ShowSelectionToolbar);
            commands[Commands.cmd_toggleviewstatusbar].InvokeCommand(Settings.Default.ShowStatusBar);
            commands[Commands.cmd_toggleviewtoolbox].InvokeCommand(Settings.Default.ShowToolbox);
            commands[Commands.cmd_toggleviewpropertypane].InvokeCommand(Settings.Default.ShowPropertyPane);
            commands[Commands.cmd_toggleviewtokengamepane].InvokeCommand(Settings.Default.ShowTokenGamePane);
            commands[Commands.cmd_toggleviewoverview].InvokeCommand(Settings.Default.ShowOverview);
            if (Settings.Default.EnableVisualStyles)
            {
                Application.EnableVisualStyles();
            }
            // VisualizeSettings is static, so these values take effect for every open window at
            // once.
            VisualizeSettings.ShowNames = Settings.Default.ShowElementNames;
            VisualizeSettings.DrawEdgeSectionsArrowCap = Settings.Default.EdgeSectionsArrowCap;
            VisualizeSettings.MoreVisibleSelection = Settings.Default.MoreVisibleSelection;
            VisualizeSettings.EdgeArrowSize = Settings.Default.EdgeArrowSize;
            // The child-dependent commands follow the active net window: disabled when none is
            // open, enabled as its mode allows when one is.
            EnableChildMenuItems(false);
            FormMain_MdiChildActivate(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the updater executable as an assembly, using a path relative to the working
        /// directory, not the startup folder used for add-ins. It calls the static
        /// AvailableUpdate(false) through reflection. If the user accepts, it starts the updater
        /// process and asks the application to exit. Any failure, such as a missing file or a type
        /// lookup that returns null, is shown as its message in a box and startup continues.
        /// </summary>
        private void CheckUpdate()
        {
            try
            {
                AssemblyName an = AssemblyName.GetAssemblyName("PetriUpdater.exe");
                Assembly a = Assembly.Load(an);
                Type t = a.GetType("PetriUpdater.PetriUpdate", false, false);

                if ((bool)t.GetMethod("AvailableUpdate").Invoke(null, new object[] { false }))
                {
                    if (MessageBox.Show("A new version is available. Do you want to download?", "New version", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start("PetriUpdater.exe");
                        Application.Exit();
                    }
                }
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.Message);
            }
        }

        /// <summary>
        /// With no active window the cast gives null and the call throws. The empty catch swallows
        /// that, so these selection buttons do nothing instead of failing. The four handlers below
        /// use the same pattern.
        /// </summary>
        private void tsbSelectTransitions_Click(object sender, EventArgs e)
        {
            try
            {
                ((FormChild)ActiveMdiChild).SetSelection(SelectionType.Transitions);
            }
            catch
            {
            }
        }
        private void tsbSelectPlaces_Click(object sender, EventArgs e)
        {
            try
            {
                ((FormChild)ActiveMdiChild).SetSelection(SelectionType.Places);
            }
            catch
            {
            }
        }
        private void tsbSelectEdges_Click(object sender, EventArgs e)
        {
            try
            {
                ((FormChild)ActiveMdiChild).SetSelection(SelectionType.Edges);
            }
            catch
            {
            }
        }
        private void tsbSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                ((FormChild)ActiveMdiChild).SetSelection(SelectionType.All);
            }
            catch
            {
            }
        }
        private void tsbSelectNone_Click(object sender, EventArgs e)
        {
            try
            {
                ((FormChild)ActiveMdiChild).SetSelection(SelectionType.None);
            }
            catch
            {
            }
        }

        #region Closing Form
        /// <summary>
        /// FileHandlingHelper.Abort is called before the history is written. Application.Exit then
        /// ends the message loop and closes any forms still open.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            FileHandlingHelper.Abort();
            fileHistoryList.Save();
            Application.Exit();
        }
        #endregion

        // Help part ------------

        Dictionary<string, string> itemHelpDefinitions = new Dictionary<string, string>();
        /// <summary>
        /// Created by a field initializer, so it exists before the constructor body builds the
        /// history menu.
        /// </summary>
        FileHistoryList fileHistoryList = new FileHistoryList();
        /// <summary>
        /// Holds every current add-in whose Initialize succeeded and every older add-in that got a
        /// menu item. AboutCommand hands this list itself to the About box.
        /// </summary>
        List<AddinDescriptor> addinDescriptors = new List<AddinDescriptor>();
        /// <summary>
        /// The command registry, filled by InitCommands. Reading it with the indexer throws for an
        /// unregistered key, while GetCommand and the InvokeCommand overloads return null or false
        /// instead.
        /// </summary>
        Dictionary<Commands, PDNCommand> commands = new Dictionary<Commands, PDNCommand>();

        /// <summary>
        /// Looks up help text by the sender's Name. ToolStripItem is tested first because toolstrip
        /// items are not Controls. Names with no entry clear the help panel, so moving onto an
        /// undocumented control removes old text. For example, hovering toolStripButtonOpen shows
        /// the entry whose controlid is "toolStripButtonOpen".
        /// </summary>
        public void HelpOnMouseMove(object sender, MouseEventArgs e)
        {
            string controlID = "";

            if (sender is ToolStripItem)
            {
                controlID = (sender as ToolStripItem).Name;
            }
            else if (sender is Control)
            {
                controlID = (sender as Control).Name;
            }

            if (itemHelpDefinitions.ContainsKey(controlID))
            {
                this.SetStatusBarHelp(itemHelpDefinitions[controlID]);
            }
            else
            {
                this.SetStatusBarHelp("");
            }
        }

        /// <summary>
        /// Recurses through nested controls. For a ToolStrip it hooks the top-level items and does
        /// not descend further, so items inside drop-downs are not hooked. The designer's
        /// toolstrips sit inside toolStripPanel, and they are reached by recursing into that panel.
        /// </summary>
        public void SetHelpOnControls(Control.ControlCollection cc)
        {
            foreach (Control c in cc)
            {
                if (c is ToolStrip)
                {
                    foreach (ToolStripItem tsi in ((ToolStrip)c).Items)
                    {
                        tsi.MouseMove += HelpOnMouseMove;
                    }
                    continue;
                }

                c.MouseMove += HelpOnMouseMove;

                if (c.Controls.Count > 0)
                {
                    SetHelpOnControls(c.Controls);
                }
            }
        }

        /// <summary>
        /// FileDrop data is an array of paths. Each path is opened through the open command in
        /// order, one window per file. The try wraps the whole loop, so an exception while opening
        /// one file silently skips the rest.
        /// </summary>
        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Array a = (Array)e.Data.GetData(DataFormats.FileDrop);

                if (a != null)
                {
                    foreach (Object o in a)
                    {
                        string s = o.ToString();
                        InvokeCommand(Commands.cmd_open, s);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only file drops get the Copy effect. Anything else shows the no-drop cursor, and
        /// DragDrop is not raised for it.
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }




        /// <summary>
        /// Hides the tray icon while the window is closing, so the notification area is not left
        /// with a stale icon after the process ends.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (notifyIcon != null)
            {
                notifyIcon.Visible = false;
            }
        }

        internal PDNCommand GetCommand(Commands commandID)
        {
            PDNCommand command = null;
            commands.TryGetValue(commandID, out command);
            return command;
        }

        /// <summary>
        /// Accepts a command name in any letter case. It returns false for unknown names, for
        /// values with no registered command, and for any exception the command itself throws.
        /// </summary>
        private bool InvokeCommand(string commandID)
        {
            try
            {
                Commands c = (Commands)Enum.Parse(typeof(Commands), commandID, true);
                PDNCommand command = GetCommand(c);
                if (command == null)
                    return false;

                command.InvokeCommand();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True means the command was found and run, not that it succeeded. Exceptions from the
        /// handler propagate to the caller.
        /// </summary>
        public bool InvokeCommand(Commands commandID)
        {
            PDNCommand cmd = null;

            bool result = commands.TryGetValue(commandID, out cmd);

            if (result)
            {
                cmd.InvokeCommand();
            }

            return result;
        }

        /// <summary>
        /// The parameter is passed straight to the handler. For example, a path string opens or
        /// saves without a dialog, and a bool sets a view toggle to that state.
        /// </summary>
        public bool InvokeCommand(Commands commandID, object param)
        {
            PDNCommand cmd = null;

            bool result = commands.TryGetValue(commandID, out cmd);

            if (result)
            {
                cmd.InvokeCommand(param);
            }

            return result;
        }

        /// <summary>
        /// Every PDNCommand pairs a Commands value with a handler that takes one object parameter.
        /// It binds the menu item and, where one exists, the toolbar button, sets the shortcut and
        /// initial check state, and registers itself in commands. This must run after
        /// InitializeComponent, since it uses the controls built there. Initial Checked values
        /// match the designer's check marks: all view toggles and design mode checked, token game
        /// unchecked.
        /// </summary>
        private void InitCommands()
        {
            PDNCommand cmdFileNew = new PDNCommand(Commands.cmd_new, NewCommand) { Name = "&New" };
            cmdFileNew.AddControl(mnuFileNew);
            cmdFileNew.AddControl(toolStripButtonNew);
            cmdFileNew.Shortcut = Shortcut.CtrlN;
            cmdFileNew.AddToDictionary(commands);

            PDNCommand cmdClose = new PDNCommand(Commands.cmd_close, CloseCommand) { Name = "&Close" };
            cmdClose.AddControl(mnuFileClose);
            cmdClose.AddToDictionary(commands);

            PDNCommand cmdExit = new PDNCommand(Commands.cmd_exit, ExitCommand) { Name = "E&xit" };
            cmdExit.AddControl(mnuFileExit);
            cmdExit.AddToDictionary(commands);

            PDNCommand cmdSave = new PDNCommand(Commands.cmd_save, SaveCommand) { Name = "&Save" };
            cmdSave.AddControl(mnuFileSave);
            cmdSave.AddControl(toolStripButtonSave);
            cmdSave.Shortcut = Shortcut.CtrlS;
            cmdSave.AddToDictionary(commands);

            PDNCommand cmdSaveAs = new PDNCommand(Commands.cmd_saveas, SaveAsCommand) { Name = "Save &As..." };
            cmdSaveAs.AddControl(mnuFileSaveAs);
            cmdSaveAs.AddToDictionary(commands);

            PDNCommand cmdSaveToSVG = new PDNCommand(Commands.cmd_savesvg, SaveToSVGCommand) { Name = "Save to SVG..." };
            cmdSaveToSVG.AddControl(mnuFileSaveToSVG);
            cmdSaveToSVG.AddToDictionary(commands);

            PDNCommand cmdSaveToBitmap = new PDNCommand(Commands.cmd_savebitmap, SaveToBitmapCommand) { Name = "Save to &bitmap..." };
            cmdSaveToBitmap.AddControl(mnuFileSaveToBitmap);
            cmdSaveToBitmap.Shortcut = Shortcut.CtrlShiftS;
            cmdSaveToBitmap.AddToDictionary(commands);

            PDNCommand cmdOpen = new PDNCommand(Commands.cmd_open, OpenCommand) { Name = "&Open..." };
            cmdOpen.AddControl(mnuFileOpen);
            cmdOpen.AddControl(toolStripButtonOpen);
            cmdOpen.Shortcut = Shortcut.CtrlO;
            cmdOpen.AddToDictionary(commands);

            PDNCommand cmdCut = new PDNCommand(Commands.cmd_cut, CutCommand) { Name = "Cu&t" };
            cmdCut.AddControl(mnuEditCut);
            cmdCut.AddControl(toolStripButtonCut);
            cmdCut.Shortcut = Shortcut.CtrlX;
            cmdCut.AddToDictionary(commands);

            PDNCommand cmdCopy = new PDNCommand(Commands.cmd_copy, CopyCommand) { Name = "&Copy" };
            cmdCopy.AddControl(mnuEditCopy);
            cmdCopy.AddControl(toolStripButtonCopy);
            cmdCopy.Shortcut = Shortcut.CtrlC;
            cmdCopy.AddToDictionary(commands);

            PDNCommand cmdPaste = new PDNCommand(Commands.cmd_paste, PasteCommand) { Name = "&Paste" };
            cmdPaste.AddControl(mnuEditPaste);
            cmdPaste.AddControl(toolStripButtonPaste);
            cmdPaste.Shortcut = Shortcut.CtrlV;
            cmdPaste.AddToDictionary(commands);

            PDNCommand cmdDelete = new PDNCommand(Commands.cmd_delete, DeleteCommand) { Name = "&Delete" };
            cmdDelete.AddControl(mnuEditDelete);
            cmdDelete.AddControl(toolStripButtonDelete);
            cmdDelete.Shortcut = Shortcut.Del;
            cmdDelete.AddToDictionary(commands);

            PDNCommand cmdUndo = new PDNCommand(Commands.cmd_undo, UndoCommand) { Name = "&Undo" };
            cmdUndo.AddControl(mnuEditUndo);
            cmdUndo.AddControl(toolStripButtonUndo);
            cmdUndo.Shortcut = Shortcut.CtrlZ;
            cmdUndo.AddToDictionary(commands);

            PDNCommand cmdRedo = new PDNCommand(Commands.cmd_redo, RedoCommand) { Name = "&Redo" };
            cmdRedo.AddControl(mnuEditRedo);
            cmdRedo.AddControl(toolStripButtonRedo);
            cmdRedo.Shortcut = Shortcut.CtrlY;
            cmdRedo.AddToDictionary(commands);

            PDNCommand cmdSelectAll = new PDNCommand(Commands.cmd_selectall, SelectAllCommand) { Name = "Select &All" };
            cmdSelectAll.AddControl(mnuEditSelectAll);
            cmdSelectAll.AddControl(tsbSelectAll);
            cmdSelectAll.Shortcut = Shortcut.CtrlA;
            cmdSelectAll.AddToDictionary(commands);

            PDNCommand cmdAbout = new PDNCommand(Commands.cmd_about, AboutCommand) { Name = "&About" };
            cmdAbout.AddControl(mnuAbout);
            cmdAbout.AddToDictionary(commands);

            PDNCommand cmdSendFeedback = new PDNCommand(Commands.cmd_sendfeedback, SendFeedbackCommand) { Name = "Send error feedback..." };
            cmdSendFeedback.AddControl(mnuSendFeedback);
            cmdSendFeedback.AddToDictionary(commands);

            PDNCommand cmdToggleViewToolbar = new PDNCommand(Commands.cmd_toggleviewtoolbar, ToggleViewToolbarCommand) { Name = "Main tool&bar" };
            cmdToggleViewToolbar.AddControl(mnuViewToolbar);
            // HasStates marks a command as a check toggle. Its Checked value is what the toggle
            // handlers compare against and flip.
            cmdToggleViewToolbar.HasStates = true;
            cmdToggleViewToolbar.Checked = true;
            cmdToggleViewToolbar.Shortcut = Shortcut.AltF1;
            cmdToggleViewToolbar.AddToDictionary(commands);

            PDNCommand cmdToggleViewSelectionToolbar = new PDNCommand(Commands.cmd_toggleviewselectiontoolbar, ToggleViewSelectionToolbarCommand) { Name = "Selection toolbar" };
            cmdToggleViewSelectionToolbar.AddControl(mnuViewSelectionToolbar);
            cmdToggleViewSelectionToolbar.HasStates = true;
            cmdToggleViewSelectionToolbar.Checked = true;
            cmdToggleViewSelectionToolbar.Shortcut = Shortcut.AltF8;
            cmdToggleViewSelectionToolbar.AddToDictionary(commands);

            PDNCommand cmdToggleViewStatusbar = new PDNCommand(Commands.cmd_toggleviewstatusbar, ToggleViewStatusbarCommand) { Name = "&Status bar" };
            cmdToggleViewStatusbar.AddControl(mnuViewStatusBar);
            cmdToggleViewStatusbar.HasStates = true;
            cmdToggleViewStatusbar.Checked = true;
            cmdToggleViewStatusbar.Shortcut = Shortcut.AltF2;
            cmdToggleViewStatusbar.AddToDictionary(commands);

            PDNCommand cmdToggleViewToolbox = new PDNCommand(Commands.cmd_toggleviewtoolbox, ToggleViewToolboxCommand) { Name = "&Toolbox" };
            cmdToggleViewToolbox.AddControl(mnuViewToolbox);
            cmdToggleViewToolbox.HasStates = true;
            cmdToggleViewToolbox.Checked = true;
            cmdToggleViewToolbox.Shortcut = Shortcut.AltF3;
            cmdToggleViewToolbox.AddToDictionary(commands);

            PDNCommand cmdToggleViewPropertyPane = new PDNCommand(Commands.cmd_toggleviewpropertypane, ToggleViewPropertyPaneCommand) { Name = "&Property pane" };
            cmdToggleViewPropertyPane.AddControl(mnuViewPropertyPane);
            cmdToggleViewPropertyPane.HasStates = true;
            cmdToggleViewPropertyPane.Checked = true;
            cmdToggleViewPropertyPane.Shortcut = Shortcut.AltF10;
            cmdToggleViewPropertyPane.AddToDictionary(commands);

            PDNCommand cmdToggleViewTokenGamePane = new PDNCommand(Commands.cmd_toggleviewtokengamepane, ToggleViewTokenGamePaneCommand) { Name = "Token &game pane" };
            cmdToggleViewTokenGamePane.AddControl(mnuViewTokenGamePane);
            cmdToggleViewTokenGamePane.HasStates = true;
            cmdToggleViewTokenGamePane.Checked = true;
            cmdToggleViewTokenGamePane.Shortcut = Shortcut.AltF5;
            cmdToggleViewTokenGamePane.AddToDictionary(commands);

            PDNCommand cmdToggleViewOverview = new PDNCommand(Commands.cmd_toggleviewoverview, ToggleViewOverviewCommand) { Name = "Overview" };
            cmdToggleViewOverview.AddControl(mnuViewOverview);
            cmdToggleViewOverview.HasStates = true;
            cmdToggleViewOverview.Checked = true;
            cmdToggleViewOverview.Shortcut = Shortcut.AltF9;
            cmdToggleViewOverview.AddToDictionary(commands);

            PDNCommand cmdDesignAreaSize = new PDNCommand(Commands.cmd_designareasize, DesignAreaSizeCommand) { Name = "&Design area size..." };
            cmdDesignAreaSize.AddControl(mnuViewDesignAreaSize);
            cmdDesignAreaSize.Shortcut = Shortcut.AltF6;
            cmdDesignAreaSize.AddToDictionary(commands);

            PDNCommand cmdGrowWidth = new PDNCommand(Commands.cmd_growwidth, GrowWidthCommand) { Name = "Grow &width" };
            cmdGrowWidth.AddControl(mnuViewGrowWidth);
            cmdGrowWidth.AddControl(toolStripButtonGrowWidth);
            cmdGrowWidth.Shortcut = Shortcut.AltRightArrow;
            cmdGrowWidth.AddToDictionary(commands);

            PDNCommand cmdGrowHeight = new PDNCommand(Commands.cmd_growheight, GrowHeightCommand) { Name = "Grow &height" };
            cmdGrowHeight.AddControl(mnuViewGrowHeight);
            cmdGrowHeight.AddControl(toolStripButtonGrowHeight);
            cmdGrowHeight.Shortcut = Shortcut.AltDownArrow;
            cmdGrowHeight.AddToDictionary(commands);

            PDNCommand cmdFitToNet = new PDNCommand(Commands.cmd_fittonet, FitToNetCommand) { Name = "Fit to &net" };
            cmdFitToNet.AddControl(mnuViewFitToNet);
            cmdFitToNet.AddControl(toolStripButtonFitToNet);
            cmdFitToNet.Shortcut = Shortcut.AltF7;
            cmdFitToNet.AddToDictionary(commands);

            PDNCommand cmdTileHorizontally = new PDNCommand(Commands.cmd_tilehorizontally, TileHorizontallyCommand) { Name = "Tile &horizontally" };
            cmdTileHorizontally.AddControl(mnuWindowTileHorizontally);
            cmdTileHorizontally.AddToDictionary(commands);

            PDNCommand cmdTileVertically = new PDNCommand(Commands.cmd_tilevertically, TileVerticallyCommand) { Name = "Tile &vertically" };
            cmdTileVertically.AddControl(mnuWindowTileVertically);
            cmdTileVertically.AddToDictionary(commands);

            PDNCommand cmdTileCascade = new PDNCommand(Commands.cmd_tilecascade, TileCascadeCommand) { Name = "&Cascade" };
            cmdTileCascade.AddControl(mnuWindowCascade);
            cmdTileCascade.AddToDictionary(commands);

            PDNCommand cmdOptions = new PDNCommand(Commands.cmd_showoptions, ShowOptionsCommand) { Name = "&Options..." };
            cmdOptions.AddControl(mnuToolsOptions);
            cmdOptions.AddControl(toolStripButtonSettings);
            cmdOptions.Shortcut = Shortcut.F7;
            cmdOptions.AddToDictionary(commands);

            PDNCommand cmdToggleDesignMode = new PDNCommand(Commands.cmd_toggledesignmode, ToggleDesignModeCommand) { Name = "&Design mode" };
            cmdToggleDesignMode.AddControl(mnuModeDesign);
            cmdToggleDesignMode.AddControl(toolStripButtonModeDesign);
            cmdToggleDesignMode.HasStates = true;
            // Design mode starts checked and token game unchecked. ToggleDesignModeCommand and
            // ToggleTokenGameModeCommand act only when their own command is unchecked.
            cmdToggleDesignMode.Checked = true;
            cmdToggleDesignMode.Shortcut = Shortcut.F2;
            cmdToggleDesignMode.AddToDictionary(commands);

            PDNCommand cmdToggleTokenGameMode = new PDNCommand(Commands.cmd_toggletokengamemode, ToggleTokenGameModeCommand) { Name = "Token &game simulation" };
            cmdToggleTokenGameMode.AddControl(mnuModeTokenGame);
            cmdToggleTokenGameMode.AddControl(toolStripButtonModeTokenGame);
            cmdToggleTokenGameMode.HasStates = true;
            cmdToggleTokenGameMode.Checked = false;
            cmdToggleTokenGameMode.Shortcut = Shortcut.F3;
            cmdToggleTokenGameMode.AddToDictionary(commands);

            PDNCommand cmdShowColouredTokensForm = new PDNCommand(Commands.cmd_showcolouredtokensform, ShowColouredTokensFormCommand) { Name = "&Show coloured tokens form" };
            cmdShowColouredTokensForm.AddControl(mnuShowColouredTokenForm);
            cmdShowColouredTokensForm.AddToDictionary(commands);

            PDNCommand cmdShowCPNTokenTypes = new PDNCommand(Commands.cmd_showcpntokentypes, ShowCPNTokenTypesCommand) { Name = "&Token types" };
            cmdShowCPNTokenTypes.AddControl(mnuCPNTokenTypes);
            cmdShowCPNTokenTypes.AddToDictionary(commands);

            PDNCommand cmdShowCPNVariables = new PDNCommand(Commands.cmd_showcpnvariables, ShowCPNVariablesCommand) { Name = "&Variables" };
            cmdShowCPNVariables.AddControl(mnuCPNVariables);
            cmdShowCPNVariables.AddToDictionary(commands);

            PDNCommand cmdInsertPlaceMode = new PDNCommand(Commands.cmd_insertplacemode, InsertPlaceModeCommand) { Name = "&Place" };
            cmdInsertPlaceMode.AddControl(mnuInsertPlace);
            cmdInsertPlaceMode.Shortcut = Shortcut.CtrlP;
            cmdInsertPlaceMode.AddToDictionary(commands);

            PDNCommand cmdInsertTransitionMode = new PDNCommand(Commands.cmd_inserttransitionmode, InsertTransitionModeCommand) { Name = "&Transition" };
            cmdInsertTransitionMode.AddControl(mnuInsertTransition);
            cmdInsertTransitionMode.Shortcut = Shortcut.CtrlT;
            cmdInsertTransitionMode.AddToDictionary(commands);

            PDNCommand cmdInsertEdgeMode = new PDNCommand(Commands.cmd_insertedgemode, InsertEdgeModeCommand) { Name = "&Edge" };
            cmdInsertEdgeMode.AddControl(mnuInsertEdge);
            cmdInsertEdgeMode.Shortcut = Shortcut.CtrlE;
            cmdInsertEdgeMode.AddToDictionary(commands);

            PDNCommand cmdInsertTokenMode = new PDNCommand(Commands.cmd_inserttokenmode, InsertTokenModeCommand) { Name = "To&ken" };
            cmdInsertTokenMode.AddControl(mnuInsertToken);
            cmdInsertTokenMode.Shortcut = Shortcut.CtrlK;
            cmdInsertTokenMode.AddToDictionary(commands);

            PDNCommand cmdDefaultCursor = new PDNCommand(Commands.cmd_insertdefaultcursor, InsertDefaultCursorCommand) { Name = "&Default cursor" };
            cmdDefaultCursor.AddControl(mnuInsertDefaultCursor);
            cmdDefaultCursor.Shortcut = Shortcut.CtrlD;
            cmdDefaultCursor.AddToDictionary(commands);
        }


        /// <summary>
        /// Creates a new unsaved window: it is counted, parented and named, and its DocumentPath is
        /// set to an empty string. It is parented before the name is chosen, so GetNextNewName
        /// already sees this window among MdiChildren; its DocumentName has not been set to an
        /// Untitled name yet. RegisterHelp hooks the child into this form's help text. Errors from
        /// Show are swallowed.
        /// </summary>
        private void NewCommand(object param)
        {
            NumberOfWindows++;
            FormChild child = new FormChild();
            child.MdiParent = this;
            child.DocumentPath = "";
            child.DocumentName = GetNextNewName();

            if (child.PetriNetFormatOnClipboard())
            {
                EnableMenuItemEditPaste(true);
                child.EnableContextMenuItemEditPaste(true);
            }

            child.RegisterHelp(this);

            try
            {
                child.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Close may be cancelled by the child. Afterwards the child-only commands are disabled
        /// only when NumberOfWindows reads zero. With no active window the call on null throws, and
        /// the empty catch turns the command into a no-op.
        /// </summary>
        private void CloseCommand(object param)
        {
            try
            {
                ((FormChild)ActiveMdiChild).Close();
                if (NumberOfWindows == 0)
                {
                    EnableChildMenuItems(false);
                }
            }
            catch
            {
            }
        }

        private void ExitCommand(object param)
        {
            // Closing the main window asks each unsaved net first, and a cancel keeps the
            // program running; FormMain_FormClosed then exits.
            Close();
        }

        private void SaveCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SavePetriNet();
            }
        }

        /// <summary>
        /// Only a string parameter counts as a target path. Null or any other type gives null
        /// through "as string", and the child's save dialog is shown instead. For example,
        /// "cmd_saveas" typed on the console always shows the dialog. The SVG and bitmap commands
        /// below follow the same rule.
        /// </summary>
        private void SaveAsCommand(object param)
        {
            string fileToSave = param as string;
            if (ActiveMdiChild != null)
            {
                FormChild fc = (FormChild)ActiveMdiChild;

                if (fileToSave == null)
                {
                    fc.SavePetriNetAs();
                }
                else
                {
                    fc.SavePetriNetAs(fileToSave);
                }
            }
        }

        private void SaveToSVGCommand(object param)
        {
            string fileToSave = param as string;
            if (ActiveMdiChild != null)
            {
                FormChild fc = (FormChild)ActiveMdiChild;
                if (fileToSave == null)
                {
                    fc.SavePetriNetToSVG();
                }
                else
                {
                    fc.SavePetriNetToSVG(fileToSave);
                }
            }
        }

        private void SaveToBitmapCommand(object param)
        {
            string fileToSave = param as string;
            if (ActiveMdiChild != null)
            {
                FormChild fc = (FormChild)ActiveMdiChild;

                if (fileToSave == null)
                {
                    fc.SavePetriNetToBitmap();
                }
                else
                {
                    fc.SavePetriNetToBitmap(fileToSave);
                }
            }
        }

        /// <summary>
        /// A string parameter skips the dialog; null shows it, and cancelling ends the command. The
        /// file must load before anything else happens. Only then is it counted, added to history,
        /// parented and shown. Exceptions from parenting or showing are swallowed after the history
        /// has already been updated.
        /// </summary>
        private void OpenCommand(object param)
        {
            string filename = param as string;
            FormChild child = new FormChild();
            child.FromOpen = true;

            if (filename == null)
            {
                //user was asked for file to open
                OpenFileDialog dlg = new OpenFileDialog();
                // The first filter entry, which is selected by default, combines the three net
                // extensions; the others narrow to one format or show all files.
                dlg.Filter =
                    "All Petri Net files (*.pn, *.pnml, *.epnml)|*.pn; *.pnml; *.epnml|PetriDotNet files (*.pn)|*.pn|PNML files (*.pnml)|*.pnml|EPNML 1.1 files beta (*.epnml)|*.epnml|All files (*.*)|*.*";
                // Restores the process working directory after the dialog, so later relative paths
                // resolve as before.
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    filename = dlg.FileName;
                }
                else
                {
                    return;
                }
            }
            if (!child.OpenPetriNet(filename))
            {
                return;
            }

            NumberOfWindows++;
            fileHistoryList.Add(filename);
            FillFileHistoryMenu();

            try
            {
                child.MdiParent = this;
                child.DocumentPath = filename;
                child.DocumentName = Path.GetFileNameWithoutExtension(filename);

                if (child.PetriNetFormatOnClipboard())
                {
                    EnableMenuItemEditPaste(true);
                    child.EnableContextMenuItemEditPaste(true);
                }

                child.Show();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The edit commands below do nothing when no window is active. Whether they are enabled is
        /// managed separately through the EnableMenuItem methods.
        /// </summary>
        private void CutCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).CutSelectedElements();
            }
        }

        private void CopyCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).CopyToClipboard(true);
            }
        }

        private void PasteCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).PasteFromClipboard();
            }
        }

        private void DeleteCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).DeleteSelectedElements();
            }
        }

        private void UndoCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).Undo();
            }
        }

        private void RedoCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).Redo();
            }
        }

        private void SelectAllCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SelectAll();
            }
        }

        /// <summary>
        /// Shown modally, with the add-in list so the dialog can show the loaded add-ins.
        /// </summary>
        private void AboutCommand(object param)
        {
            FormAboutBox abox = new FormAboutBox();
            abox.AddinDescriptors = addinDescriptors; //plugins
            abox.ShowDialog();
        }

        private void SendFeedbackCommand(object param)
        {
            Feedback.SendFeedback();
        }

        /// <summary>
        /// A view toggle with two modes. A bool parameter sets that state and returns early if it
        /// already holds; any other parameter, including null, flips the state. For example, if the
        /// command is checked and false is passed, the main toolbar is hidden and ShowToolbar=false
        /// is saved; passing true changes nothing. Settings are saved on every change.
        /// </summary>
        private void ToggleViewToolbarCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewtoolbar];
            // "as Nullable<bool>" gives null for anything that is not a boxed bool, which selects
            // plain flipping.
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                toolStripMain.Visible = false;
                Settings.Default.ShowToolbar = false;
                Settings.Default.Save();
            }
            else
            {
                cmd.Checked = true;
                toolStripMain.Visible = true;
                Settings.Default.ShowToolbar = true;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Same pattern as the main toolbar toggle, applied to the selection toolbar and
        /// ShowSelectionToolbar.
        /// </summary>
        private void ToggleViewSelectionToolbarCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewselectiontoolbar];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                toolStripSelection.Visible = false;
                Settings.Default.ShowSelectionToolbar = false;
                Settings.Default.Save();
            }
            else
            {
                cmd.Checked = true;
                toolStripSelection.Visible = true;
                Settings.Default.ShowSelectionToolbar = true;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Same pattern, applied to the status bar and ShowStatusBar.
        /// </summary>
        private void ToggleViewStatusbarCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewstatusbar];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                sbStatusBar.Visible = false;
                Settings.Default.ShowStatusBar = false;
                Settings.Default.Save();
            }
            else
            {
                cmd.Checked = true;
                sbStatusBar.Visible = true;
                Settings.Default.ShowStatusBar = true;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Unlike the toolbar toggles, this does not save settings and acts only on the active
        /// window; other open windows keep their toolbox state. With no window open, only the check
        /// mark changes.
        /// </summary>
        private void ToggleViewToolboxCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewtoolbox];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowToolbox(false);
                }
            }
            else
            {
                cmd.Checked = true;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowToolbox(true);
                }
            }
        }

        /// <summary>
        /// Same as the toolbox toggle, applied to the active window's property pane.
        /// </summary>
        private void ToggleViewPropertyPaneCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewpropertypane];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowPropertyPane(false);
                }
            }
            else
            {
                cmd.Checked = true;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowPropertyPane(true);
                }
            }
        }

        /// <summary>
        /// Same as the toolbox toggle, applied to the active window's token game pane.
        /// </summary>
        private void ToggleViewTokenGamePaneCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewtokengamepane];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowTokenGamePane(false);
                }
            }
            else
            {
                cmd.Checked = true;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowTokenGamePane(true);
                }
            }
        }

        /// <summary>
        /// Same as the toolbox toggle, applied to the active window's overview.
        /// </summary>
        private void ToggleViewOverviewCommand(object param)
        {
            PDNCommand cmd = commands[Commands.cmd_toggleviewoverview];
            Nullable<bool> show = param as Nullable<bool>;
            if (show != null && show == cmd.Checked)
            {
                return;
            }

            if (cmd.Checked == true)
            {
                cmd.Checked = false;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowOverview(false);
                }
            }
            else
            {
                cmd.Checked = true;
                if (ActiveMdiChild != null)
                {
                    ((FormChild)ActiveMdiChild).ShowOverview(true);
                }
            }
        }

        /// <summary>
        /// Reads the current and minimum design-area sizes from the active window and shows them in
        /// a modal dialog. The size is changed only when the dialog reports ShouldChange, so
        /// closing it any other way leaves the window untouched.
        /// </summary>
        private void DesignAreaSizeCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                FormChild fc = (FormChild)ActiveMdiChild;

                int width, height, minWidth, minHeight;
                fc.GetDesignAreaAttributes(out width, out height, out minWidth, out minHeight);

                FormDesignAreaSize dlg = new FormDesignAreaSize();

                dlg.DesignAreaWidth = width;
                dlg.DesignAreaHeight = height;
                dlg.DesignAreaMinWidth = minWidth;
                dlg.DesignAreaMinHeight = minHeight;

                dlg.ShowDialog();

                if (dlg.ShouldChange)
                {
                    fc.SetDesignAreaSize(dlg.DesignAreaWidth, dlg.DesignAreaHeight);
                }
            }
        }

        private void GrowWidthCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).GrowWidth();
            }
        }

        private void GrowHeightCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).GrowHeight();
            }
        }

        private void FitToNetCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).FitToNet();
            }
        }

        /// <summary>
        /// Window layout commands work even with no children open, since LayoutMdi on an empty MDI
        /// client has nothing to arrange.
        /// </summary>
        private void TileHorizontallyCommand(object param)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void TileVerticallyCommand(object param)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void TileCascadeCommand(object param)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// After the options dialog reports a change, the saved view states are applied again and
        /// every open window gets the new grid, toolbox, tick and iteration settings. Windows in
        /// design mode also get the toolbox and property pane visibility; other windows get the
        /// token game pane visibility. The foreach casts each child, so all MDI children must be
        /// FormChild.
        /// </summary>
        private void ShowOptionsCommand(object param)
        {
            FormSettings dlg = new FormSettings();
            dlg.ShowDialog();

            if (dlg.ShouldChange)
            {
                LoadVisibilityOptionsFromSettings();
                foreach (FormChild fc in MdiChildren)
                {
                    fc.RefreshGrid();
                    // The setting is stored as an integer and cast back to the enum, so it must
                    // hold a value the enum defines.
                    fc.ToolboxResizeStyle = (ToolboxButtonsResizeStyle)Settings.Default.ToolboxButtonsResizeStyle;
                    fc.ResizeToolbox();
                    fc.DefaultTickInterval = Settings.Default.DefaultTickInterval;
                    fc.DefaultLargeScaleIterationCount = Settings.Default.DefaultLargeScaleIterationCount;
                    fc.ReloadSettings();
                    if (fc.AppMode == AppMode.DesignMode)
                    {
                        fc.ShowToolbox(Settings.Default.ShowToolbox);
                        fc.ShowPropertyPane(Settings.Default.ShowPropertyPane);
                    }
                    else
                    {
                        fc.ShowTokenGamePane(Settings.Default.ShowTokenGamePane);
                    }

                }
            }
        }

        /// <summary>
        /// Acts only when design mode is not already checked, so choosing the checked mode again
        /// does nothing and the two mode commands behave like radio buttons. The check marks are
        /// set on the assumption that the switch succeeded.
        /// </summary>
        private void ToggleDesignModeCommand(object param)
        {
            if (commands[Commands.cmd_toggledesignmode].Checked == false && ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SwitchModeTo(AppMode.DesignMode);
                SetSelectedMode(AppMode.DesignMode);
            }
        }

        /// <summary>
        /// Unlike the design toggle, the check marks follow the mode the window actually reports
        /// afterwards. If the window stays in design mode, design stays checked.
        /// </summary>
        private void ToggleTokenGameModeCommand(object param)
        {
            if (commands[Commands.cmd_toggletokengamemode].Checked == false && ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SwitchModeTo(AppMode.TokenGameSimulationMode);
                SetSelectedMode(((FormChild)ActiveMdiChild).AppMode);
            }
        }

        private void ShowColouredTokensFormCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).ShowColouredTokenForm();
            }
        }

        private void ShowCPNTokenTypesCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).ShowCPNTokenTypes();
            }
        }

        private void ShowCPNVariablesCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).ShowCPNVariables();
            }
        }

        /// <summary>
        /// Insert mode commands only tell the active window which element the next click creates.
        /// FormMain_MdiChildActivate disables them in token game mode.
        /// </summary>
        private void InsertPlaceModeCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SetDrawStatePlace();
            }
        }

        private void InsertTransitionModeCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SetDrawStateTransition();
            }
        }

        private void InsertTokenModeCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SetDrawStateToken();
            }
        }

        private void InsertEdgeModeCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SetDrawStateEdge();
            }
        }

        private void InsertDefaultCursorCommand(object param)
        {
            if (ActiveMdiChild != null)
            {
                ((FormChild)ActiveMdiChild).SetDefaultDrawingState();
            }
        }




        /// <summary>
        /// All raw arguments in order, including the console keyword in first place. Set in Main
        /// before the form is built, because the constructor reads it.
        /// </summary>
        public static IList<string> CmdLineArguments { get; private set; }

        /// <summary>
        /// Windows Forms, the clipboard and drag-and-drop require a single-threaded apartment on
        /// the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A first argument that starts with "console" covers both "console" and
            // "consolecommands" and gets a new console with a greeting. Otherwise GuiRedirect
            // attaches to the launching console, if there is one. For example, "consoleX" gets a
            // console but no command loop.
            if (args.Length>0 && args[0].StartsWith("console"))
            {
                AllocConsole();
                Console.WriteLine("PetriDotNet v{0}, welcome!", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Console.WriteLine();
            }
            else
            {
                GuiRedirect.Redirect();
            }

            // The command loop needs an exact first argument, so "console" alone only opens the
            // window with console output.
            bool consoleCommands = (args.Length > 0 && args[0] == "consolecommands");

            CmdLineArguments = new List<string>(args);

            // Flags may appear anywhere in the argument list but must match exactly, case
            // included. For example, "Silent" does not turn silent mode on.
            bool showMainWindow = !CmdLineArguments.Contains("hidemainwindow");
            SilentMode = CmdLineArguments.Contains("silent");

            // In silent mode an exception on the UI thread prints one line with its message and
            // ends the application. An exception on any other thread prints the whole exception
            // object, stack trace included. The unhandled-exception event cannot stop the process
            // from terminating. Both handlers are attached before the form exists.
            if (SilentMode) 
            {
                Application.ThreadException +=
                    (o, e) =>
                        {
                            Console.WriteLine("AUTOMEAS;FATAL ERROR: {0}", e.Exception.Message);
                            Application.Exit();
                        };
                AppDomain.CurrentDomain.UnhandledException +=
                    (o, e) =>
                        {
                            Console.WriteLine("AUTOMEAS;FATAL ERROR: {0}", e.ExceptionObject);
                            Application.Exit();
                        };
            }

            int minWorkerThreads, minCompletionPortThreads;
            int maxWorkerThreads, maxCompletionPortThreads;

            // Sets the minimum and the maximum worker thread count to the processor count and
            // keeps the completion-port values. On 8 cores, for example, the pool always has 8
            // workers ready and never grows past 8. The minimum is set first, so the new maximum
            // is never below it; both return values are ignored.
            System.Threading.ThreadPool.GetMinThreads(out minWorkerThreads, out minCompletionPortThreads);
            System.Threading.ThreadPool.SetMinThreads(Environment.ProcessorCount, minCompletionPortThreads);
            System.Threading.ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxCompletionPortThreads);
            System.Threading.ThreadPool.SetMaxThreads(Environment.ProcessorCount, maxCompletionPortThreads);

            // Visual styles must be enabled before any control is created, so this comes before
            // the form is constructed.
            Application.EnableVisualStyles();
            FormMain mainForm = new FormMain(consoleCommands);
            // Application.Run shows its form regardless of Visible, so the window is also
            // minimized and hidden from the taskbar to keep it out of sight.
            if (!showMainWindow)
            {
                mainForm.Visible = showMainWindow;
                mainForm.WindowState = FormWindowState.Minimized;
                mainForm.ShowInTaskbar = false;
            }
            // Blocks until the application exits. FormMain_Load fires on first show, unless
            // console mode has already run it and unhooked it in the constructor.
            Application.Run(mainForm);
        }
    }
}
