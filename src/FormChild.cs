using PetriNetBase;
using PetriNetBase.CPN;
using PetriNetBase.PNException;
using PetriTool.InfoMessage;
using PetriTool.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace PetriTool
{
    /// <summary>
    /// Represents the child forms used in Petri.NET tool.
    /// </summary>
    public class FormChild : Form
    {
        #region Properties

        /// <summary>
        /// Gets a cloned object of current Petri net.
        /// </summary>
        /// <returns>Current clone of the actual Petri net.</returns>
        public PetriNet PetriNetClone
        {
            // Every read produces a new clone of the net on screen, not of the root; the "as" cast
            // yields null if Clone returns anything other than a PetriNet.
            get
            {
                return pnPetriNet.Clone() as PetriNet;
            }
        }

        /// <summary>
        /// Gets the root net of the actual Petri net structure.
        /// </summary>
        public PetriNet CurrentRootPetriNet
        {
            // Walks up from the shown net, which may be a subnet, to the top of the hierarchy, so
            // coloured-net data and whole-document operations always see the root.
            get
            {
                return pnPetriNet.GetRootNet();
            }
        }

        /// <summary>
        /// Sets the document's path
        /// </summary>
        public string DocumentPath
        {
            // An empty path marks a document that was never saved: SavePetriNet then asks for a
            // location, and the close prompt shows the name instead of the path.
            set
            {
                documentPath = value;
            }
            get
            {
                return documentPath;
            }
        }

        /// <summary>
        /// Sets the document's name.
        /// </summary>
        public string DocumentName
        {
            // The name is also the window caption; the code appends "*" to it while DocumentSaved
            // is false.
            set
            {
                documentName = value;
            }
            get
            {
                return documentName;
            }
        }

        /// <summary>
        /// If true suppress first loading down to default size
        /// </summary>
        public bool FromOpen
        {
            // Must be set before the form loads; when true, FormChild_Load keeps the design-area
            // size fitted by OpenPetriNet instead of resetting it to the default size from the
            // settings.
            set
            {
                fromOpen = value;
            }
        }

        /// <summary>
        /// Gets the actual application mode.
        /// </summary>
        public AppMode AppMode { get { return appMode; } }

        /// <summary>
        /// Sets the resize style of the toolbox buttons.
        /// </summary>
        public ToolboxButtonsResizeStyle ToolboxResizeStyle
        {
            // Only ResizeToolbox reads this value, so a new style takes effect at the next resize
            // of the toolbox group.
            set
            {
                toolboxResizeStyle = value;
            }
        }

        /// <summary>
        /// Sets the default tick interval.
        /// </summary>
        public float DefaultTickInterval
        {
            set
            {
                defaultTickInterval = value;
            }
        }

        /// <summary>
        /// Sets the default iteration count of the large scale run.
        /// </summary>
        public int DefaultLargeScaleIterationCount
        {
            // Handed to FormRunLargeScale when a large-scale run starts; FormChild_Load also
            // reloads it from the settings.
            set
            {
                defaultLargeScaleIterationCount = value;
            }
        }

        /// <summary>
        /// Delegate type declaration for TokenGame mode change event.
        /// </summary>
        /// <param name="newAppMode">New app mode.</param>
        public delegate void ApplicationModeSwitchHandler(AppMode newAppMode);

        /// <summary>
        /// Represents the event fired when application mode is switched.
        /// </summary>
        public event ApplicationModeSwitchHandler ApplicationModeSwitched;

        /// <summary>
        /// Points of the rubber-band line being drawn: an edge, or the selection rectangle.
        /// </summary>
        List<Point> GumLinePoints = new List<Point>();

        /// <summary>
        /// Represents the SelectedElements list attribute.
        /// </summary>
        List<Element> SelectedElements = new List<Element>();

        /// <summary>
        /// Property windows opened from the context menu. RefreshPropertyGrids refreshes them after
        /// each edit and SetPropFormsVisible hides them in simulation mode; both first drop null
        /// entries.
        /// </summary>
        List<FormElementProperties> propForms = new List<FormElementProperties>();
        /// <summary>
        /// Holds net states taken before each change, up to the capacity in the settings. Undo pops
        /// from here, and a push made while the stack is full sets UndoStackExceeded.
        /// </summary>
        LimitedStack UndoStack = new LimitedStack(Settings.Default.UndoStackSize);
        /// <summary>
        /// Filled only by Undo and emptied by every new edit, so Redo can only replay the undone
        /// chain.
        /// </summary>
        LimitedStack RedoStack = new LimitedStack(Settings.Default.RedoStackSize);
        /// <summary>
        /// Index of the bend point being dragged on EdgeWithMovingEdgePoint; -1 while no bend point
        /// is being dragged.
        /// </summary>
        int MovingEdgePointIndex = -1;
        /// <summary>
        /// When true, the current tool stays active after an element is added, instead of the
        /// editor returning to the Select tool.
        /// </summary>
        bool MultipleElementAdding = Settings.Default.AddMultipleElements;

        /// <summary>
        /// Snaps click positions and drag vectors to the nearest grid point, and draws the grid
        /// under the net.
        /// </summary>
        DesignerGrid DesignGrid = new DesignerGrid();

        /// <summary>
        /// Drives the "*" in the caption and the save prompt in FormChild_FormClosing.
        /// </summary>
        bool DocumentSaved = true;

        /// <summary>
        /// Amount added to the net's LogicTime on each timer tick when the logic time is stepped
        /// manually (TimeStepByTimer).
        /// </summary>
        double TimeStep = 1.0;

        /// <summary>
        /// Refilled by GetAndShowEnabledTransitions from the root net; FireRandomTransition picks a
        /// random index into it.
        /// </summary>
        List<TransitionNode> EnabledTransitions = new List<TransitionNode>();
        System.Random random = new System.Random();
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so timer_Tick can touch the net and
        /// the controls directly.
        /// </summary>
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        ToolboxButtonsResizeStyle toolboxResizeStyle = (ToolboxButtonsResizeStyle)Settings.Default.ToolboxButtonsResizeStyle;
        #endregion

        #region Attributes

        /// <summary>
        /// The net being shown and edited, which may be any subnet of the hierarchy;
        /// ChangeVisibleNet, Undo, Redo and OpenPetriNet replace it.
        /// </summary>
        PetriNet pnPetriNet;
        /// <summary>
        /// Root of the hierarchy, cached before paste, timed runs and large-scale runs.
        /// </summary>
        PetriNet pnRootNet;
        /// <summary>
        /// Current step of the editor's state machine; MouseDown, MouseMove and MouseUp switch on
        /// it to decide what a click or drag does.
        /// </summary>
        pnDrawState DrawState;
        /// <summary>
        /// Kind of the element exactly under the mouse, and kind of the element whose surrounding
        /// area contains the mouse; RefreshCurrElementVariables recomputes both on each mouse move
        /// and press.
        /// </summary>
        pnElementType ElementTypeOnMousePos;
        pnElementType ElementAreaTypeOnMousePos;
        pnElementType EdgeStartElementType;
        /// <summary>
        /// ElementOnMousePos comes from GetElement and is used for edges, tokens and selection;
        /// ElementAreaOnMousePos comes from GetElementArea and guards against placing a node too
        /// close to another one.
        /// </summary>
        Element ElementOnMousePos;
        Element ElementAreaOnMousePos;
        /// <summary>
        /// Element hovered at the previous check; the tooltip and highlight code compare against it
        /// to act only when the hovered element changes.
        /// </summary>
        Element PrevElementOnMousePos;
        /// <summary>
        /// Node where the edge being drawn began; AddEdgeSection checks its kind in
        /// EdgeStartElementType to decide which target kinds are legal.
        /// </summary>
        Node EdgeStartElement;
        /// <summary>
        /// Clone of the net taken when the property grid's selection changes. A property edit
        /// pushes it onto the undo stack and then takes a new one; null when the net exceeds
        /// DisableUndoAfterElementNumber.
        /// </summary>
        PetriNet pnPropertyGridLastNet;
        /// <summary>
        /// Mouse position in design-area coordinates from the last mouse move or press.
        /// </summary>
        Point CurrMousePos;
        /// <summary>
        /// Anchor of the current drag or selection rectangle, snapped to the grid when AlignToGrid
        /// is on.
        /// </summary>
        Point OrigMousePos;
        /// <summary>
        /// Offset already applied during the current drag; MouseMove subtracts it so each step
        /// moves only by the new difference.
        /// </summary>
        Point ActualMovingVector;
        /// <summary>
        /// Set by MouseDown so the next MouseMove is ignored, since MouseDown has already recorded
        /// the position.
        /// </summary>
        bool FromMouseDown;
        /// <summary>
        /// Set when a double click opens a subnet, so the MouseUp that follows does not also act in
        /// the newly shown net.
        /// </summary>
        bool wasDoubleClick;

        /// <summary>
        /// Edge whose single bend point is being dragged or targeted by the "Delete edge point"
        /// menu item; while set, MoveElements moves only that point.
        /// </summary>
        Edge EdgeWithMovingEdgePoint;

        /// <summary>
        /// Snapshot and mouse position taken at MouseDown; MouseUp pushes the snapshot onto the
        /// undo stack only if the mouse position has changed.
        /// </summary>
        PetriNet PetriNetOnMouseDown;
        Point MousePosOnMouseDown;
        /// <summary>
        /// Clipboard format name used both when copying and when checking the clipboard before
        /// paste.
        /// </summary>
        private const string PetriNetElementsFormatName = "PetriNetElementsFormat";

        /// <summary>
        /// Created and destroyed by ReloadSettings according to EditHelperFormEnabled; null while
        /// the feature is off.
        /// </summary>
        private FormEditHelper editHelperForm = null;
        /// <summary>
        /// Created by ShowColouredTokenForm; MouseMove feeds it the tokens of the hovered coloured
        /// place.
        /// </summary>
        private FormShowColouredTokens showColouredTokensForm = null;
        /// <summary>
        /// Once true, Undo no longer treats an empty undo stack as the saved state; set when the
        /// stack reaches capacity or when a save happens with undo entries present.
        /// </summary>
        private bool UndoStackExceeded = false;

        /// <summary>
        /// True when the automatic logic time step box is cleared. Its negation is passed to every
        /// enabled-transition query, and timer_Tick advances LogicTime only while it is true.
        /// </summary>
        bool TimeStepByTimer = false;
        float defaultTickInterval = Settings.Default.DefaultTickInterval;
        int defaultLargeScaleIterationCount = Settings.Default.DefaultLargeScaleIterationCount;

        private string documentPath = string.Empty;
		private string documentName = string.Empty;
        private bool fromOpen = false;

        /// <summary>
        /// Starts in design mode; only SwitchModeTo changes it.
        /// </summary>
        AppMode appMode = AppMode.DesignMode;

        /// <summary>
        /// Filled by the out parameters of the root net's enabled-transition query; NoDeadlock and
        /// FireRandomTransition read them before firing.
        /// </summary>
        bool isWaiting;
        bool isDeadlock;

        /// <summary>
        /// Set by the SetDrawState* methods so that the toolbox handlers ignore the Ctrl key when a
        /// tool is chosen from the menu rather than the toolbox.
        /// </summary>
        private bool InsertFromMenu = false;

        /// <summary>
        /// Set at the start of closing so that pgPropertyGrid_Leave stops re-enabling main-menu
        /// items during and after the close prompt.
        /// </summary>
        private bool ChildFormClosed = false;

        /// <summary>
        /// Custom cursors, loaded from embedded resources in the constructor and disposed in
        /// Dispose.
        /// </summary>
        private Cursor DesignCursorPlace;
        private Cursor DesignCursorTransition;
        private Cursor DesignCursorEdge;
        private Cursor DesignCursorToken;
        private Cursor DesignCursorNoPlace;
        private Cursor DesignCursorNoTransition;
        private Cursor DesignCursorNoEdge;
        private Cursor DesignCursorNoToken;
        private Cursor DesignCursorRotate;

        #endregion

        #region Controls

        private System.Windows.Forms.Panel pnlProperties;
        private System.Windows.Forms.Splitter spltMainSplitter;
        private System.Windows.Forms.Panel pnlDesign;
        private System.Windows.Forms.GroupBox gbToolbox;
        private System.Windows.Forms.GroupBox gbProperties;
        /// <summary>
        /// The drawing surface. Its size is the design area plus 5 pixels for the Fixed3D border,
        /// which the sizing methods add and subtract.
        /// </summary>
        private System.Windows.Forms.PictureBox pcDesign;
        private System.Windows.Forms.RadioButton rbPlace;
        /// <summary>
        /// Each tool image list holds two images: index 0 is shown while unchecked and index 1
        /// while checked, as the CheckedChanged handlers set.
        /// </summary>
        private System.Windows.Forms.ImageList ilRadioPlace;
        private System.Windows.Forms.RadioButton rbTransition;
        private System.Windows.Forms.ImageList ilRadioTransition;
        private System.Windows.Forms.RadioButton rbEdge;
        private System.Windows.Forms.ImageList ilRadioEdge;
        private System.Windows.Forms.ImageList ilRadioToken;
        private System.Windows.Forms.RadioButton rbPointer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu cmDesign;
        private System.Windows.Forms.MenuItem mnuContextCut;
        private System.Windows.Forms.MenuItem mnuContextCopy;
        private System.Windows.Forms.MenuItem mnuContextPaste;
        private System.Windows.Forms.MenuItem mnuContextDelete;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem mnuContextSelectAll;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuContextProperties;
        private System.Windows.Forms.PropertyGrid pgPropertyGrid;
        private System.Windows.Forms.RadioButton rbToken;
        private System.Windows.Forms.GroupBox gbTokenGame;
        private System.Windows.Forms.TabControl tcTokenGame;
        private System.Windows.Forms.TabPage tpStepByStep;
        private System.Windows.Forms.TabPage tpRun;
        private System.Windows.Forms.Button btnStepOne;
        private System.Windows.Forms.Label lbChooseRandom;
        private System.Windows.Forms.ListBox lbEnabledTransitions;
        private System.Windows.Forms.Label lbChooseFromList;
        private System.Windows.Forms.Button btnFireSelected;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.NumericUpDown nudTickInterval;
        private System.Windows.Forms.Label lbTickInterval;
        private System.Windows.Forms.Button btnResetNetStepByStep;
        private System.Windows.Forms.Button btnResetNetRun;
        private System.Windows.Forms.Label lbLastTransitionNameCaption;
        private System.Windows.Forms.Button btnRunLargeScale;
        private System.Windows.Forms.ListBox lbLastFiredTransitions;
        private System.Windows.Forms.GroupBox gbHierarchy;
        private System.Windows.Forms.TreeView tvHierarchy;
        private System.Windows.Forms.RadioButton rbOtherElements;
        /// <summary>
        /// Filled in FormChild_Load with one item per extra element kind; all items share
        /// cmOtherElements_Select.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmOtherElements;
        private System.Windows.Forms.CheckBox cbAutoLogicTimeStep;
        private System.Windows.Forms.TabControl tcTools;
        private System.Windows.Forms.TabPage tpDesign;
        private System.Windows.Forms.TabPage tpSimulation;
        private System.Windows.Forms.FlowLayoutPanel flpDesign;
        private System.Windows.Forms.GroupBox gbOverview;
        private System.Windows.Forms.PictureBox pbOverview;
        private System.Windows.Forms.FlowLayoutPanel flpSimulation;
        private System.Windows.Forms.ToolTip ttElementToolTip;
        private System.Windows.Forms.MenuItem mnuContextDeleteEdgePoint;

        #endregion

        #region Constructors and other from code

        /// <summary>
        /// Initializes a new instance of the FormChild class.
        /// </summary>
        public FormChild()
        {
            // Must run first, because the code below uses controls such as tvHierarchy that it
            // creates.
            InitializeComponent();
            // Mono shows a maximized MDI child with a copy of the main menu taken when the child
            // is maximized, so the menu would not follow the commands' state; children open
            // restored there.
            if (Type.GetType("Mono.Runtime") != null)
                WindowState = FormWindowState.Normal;

            // These are static settings on XmlHelper, so every window sets the same tool name and
            // version for saved files.
            PetriNetBase.XmlHelper.ToolName = "Petri.NET";
            PetriNetBase.XmlHelper.ToolVersion = FileHandlingHelper.ToolVersion;
            DrawState = pnDrawState.dsSelect;

            // Each new window starts with an empty root net with this id and name; OpenPetriNet
            // replaces it when a file is loaded.
            pnPetriNet = new PetriNet("n1", "Net1");

            // Cursor(Type, string) loads a cursor from a manifest resource in the type's assembly,
            // named relative to the type's namespace.
            DesignCursorPlace = new Cursor(this.GetType(), "Place.cur");
            DesignCursorTransition = new Cursor(this.GetType(), "Transition.cur");
            DesignCursorEdge = new Cursor(this.GetType(), "Edge.cur");
            DesignCursorToken = new Cursor(this.GetType(), "Token.cur");
            DesignCursorNoPlace = new Cursor(this.GetType(), "NoPlace.cur");
            DesignCursorNoTransition = new Cursor(this.GetType(), "NoTransition.cur");
            DesignCursorNoEdge = new Cursor(this.GetType(), "NoEdge.cur");
            DesignCursorNoToken = new Cursor(this.GetType(), "NoToken.cur");
            DesignCursorRotate = new Cursor(this.GetType(), "Rotate.cur");
            PrevElementOnMousePos = null;
            // Fills the hierarchy tree with the single new root net.
            RefreshNetHierarchyTree();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The cursors and the timer are created in code rather than added to components,
                // so they are disposed here by hand.
                DesignCursorPlace.Dispose();
                DesignCursorTransition.Dispose();
                DesignCursorEdge.Dispose();
                DesignCursorToken.Dispose();
                DesignCursorNoPlace.Dispose();
                DesignCursorNoTransition.Dispose();
                DesignCursorNoEdge.Dispose();
                DesignCursorNoToken.Dispose();
                DesignCursorRotate.Dispose();
                timer.Dispose();
            }
            base.Dispose(disposing);
            // Forces a full garbage collection after the window's resources are released.
            GC.Collect();
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Initializes all the Toolbox buttons, design area and its context menu, property grid components, and radio buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChild));
            this.pnlProperties = new System.Windows.Forms.Panel();
            this.tcTools = new System.Windows.Forms.TabControl();
            this.tpDesign = new System.Windows.Forms.TabPage();
            this.flpDesign = new System.Windows.Forms.FlowLayoutPanel();
            this.gbToolbox = new System.Windows.Forms.GroupBox();
            this.rbOtherElements = new System.Windows.Forms.RadioButton();
            this.rbToken = new System.Windows.Forms.RadioButton();
            this.ilRadioToken = new System.Windows.Forms.ImageList(this.components);
            this.rbEdge = new System.Windows.Forms.RadioButton();
            this.ilRadioEdge = new System.Windows.Forms.ImageList(this.components);
            this.rbTransition = new System.Windows.Forms.RadioButton();
            this.ilRadioTransition = new System.Windows.Forms.ImageList(this.components);
            this.rbPlace = new System.Windows.Forms.RadioButton();
            this.ilRadioPlace = new System.Windows.Forms.ImageList(this.components);
            this.rbPointer = new System.Windows.Forms.RadioButton();
            this.gbProperties = new System.Windows.Forms.GroupBox();
            this.pgPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.gbHierarchy = new System.Windows.Forms.GroupBox();
            this.tvHierarchy = new System.Windows.Forms.TreeView();
            this.gbOverview = new System.Windows.Forms.GroupBox();
            this.pbOverview = new System.Windows.Forms.PictureBox();
            this.tpSimulation = new System.Windows.Forms.TabPage();
            this.flpSimulation = new System.Windows.Forms.FlowLayoutPanel();
            this.gbTokenGame = new System.Windows.Forms.GroupBox();
            this.tcTokenGame = new System.Windows.Forms.TabControl();
            this.tpStepByStep = new System.Windows.Forms.TabPage();
            this.btnResetNetStepByStep = new System.Windows.Forms.Button();
            this.btnFireSelected = new System.Windows.Forms.Button();
            this.lbChooseFromList = new System.Windows.Forms.Label();
            this.lbEnabledTransitions = new System.Windows.Forms.ListBox();
            this.btnStepOne = new System.Windows.Forms.Button();
            this.lbChooseRandom = new System.Windows.Forms.Label();
            this.tpRun = new System.Windows.Forms.TabPage();
            this.cbAutoLogicTimeStep = new System.Windows.Forms.CheckBox();
            this.lbLastFiredTransitions = new System.Windows.Forms.ListBox();
            this.btnRunLargeScale = new System.Windows.Forms.Button();
            this.lbLastTransitionNameCaption = new System.Windows.Forms.Label();
            this.btnResetNetRun = new System.Windows.Forms.Button();
            this.lbSec = new System.Windows.Forms.Label();
            this.nudTickInterval = new System.Windows.Forms.NumericUpDown();
            this.lbTickInterval = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.spltMainSplitter = new System.Windows.Forms.Splitter();
            this.pnlDesign = new System.Windows.Forms.Panel();
            this.pcDesign = new System.Windows.Forms.PictureBox();
            this.cmDesign = new System.Windows.Forms.ContextMenu();
            this.mnuContextCut = new System.Windows.Forms.MenuItem();
            this.mnuContextCopy = new System.Windows.Forms.MenuItem();
            this.mnuContextPaste = new System.Windows.Forms.MenuItem();
            this.mnuContextDelete = new System.Windows.Forms.MenuItem();
            this.mnuContextDeleteEdgePoint = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuContextSelectAll = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuContextProperties = new System.Windows.Forms.MenuItem();
            this.cmOtherElements = new System.Windows.Forms.ContextMenu();
            this.ttElementToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlProperties.SuspendLayout();
            this.tcTools.SuspendLayout();
            this.tpDesign.SuspendLayout();
            this.flpDesign.SuspendLayout();
            this.gbToolbox.SuspendLayout();
            this.gbProperties.SuspendLayout();
            this.gbHierarchy.SuspendLayout();
            this.gbOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOverview)).BeginInit();
            this.tpSimulation.SuspendLayout();
            this.flpSimulation.SuspendLayout();
            this.gbTokenGame.SuspendLayout();
            this.tcTokenGame.SuspendLayout();
            this.tpStepByStep.SuspendLayout();
            this.tpRun.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTickInterval)).BeginInit();
            this.pnlDesign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcDesign)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlProperties
            // 
            this.pnlProperties.AutoScroll = true;
            this.pnlProperties.Controls.Add(this.tcTools);
            this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlProperties.Location = new System.Drawing.Point(0, 0);
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.Size = new System.Drawing.Size(208, 582);
            this.pnlProperties.TabIndex = 1;
            // 
            // tcTools
            // 
            this.tcTools.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcTools.Controls.Add(this.tpDesign);
            this.tcTools.Controls.Add(this.tpSimulation);
            this.tcTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcTools.Location = new System.Drawing.Point(0, 0);
            this.tcTools.Name = "tcTools";
            this.tcTools.SelectedIndex = 0;
            this.tcTools.Size = new System.Drawing.Size(208, 582);
            this.tcTools.TabIndex = 4;
            this.tcTools.SelectedIndexChanged += new System.EventHandler(this.tcTools_SelectedIndexChanged);
            // 
            // tpDesign
            // 
            this.tpDesign.Controls.Add(this.flpDesign);
            this.tpDesign.Location = new System.Drawing.Point(4, 25);
            this.tpDesign.Name = "tpDesign";
            this.tpDesign.Padding = new System.Windows.Forms.Padding(3);
            this.tpDesign.Size = new System.Drawing.Size(200, 553);
            this.tpDesign.TabIndex = 0;
            this.tpDesign.Text = "Design";
            this.tpDesign.UseVisualStyleBackColor = true;
            // 
            // flpDesign
            // 
            this.flpDesign.Controls.Add(this.gbToolbox);
            this.flpDesign.Controls.Add(this.gbProperties);
            this.flpDesign.Controls.Add(this.gbHierarchy);
            this.flpDesign.Controls.Add(this.gbOverview);
            this.flpDesign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpDesign.Location = new System.Drawing.Point(3, 3);
            this.flpDesign.Name = "flpDesign";
            this.flpDesign.Size = new System.Drawing.Size(194, 547);
            this.flpDesign.TabIndex = 0;
            // 
            // gbToolbox
            // 
            this.gbToolbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbToolbox.Controls.Add(this.rbOtherElements);
            this.gbToolbox.Controls.Add(this.rbToken);
            this.gbToolbox.Controls.Add(this.rbEdge);
            this.gbToolbox.Controls.Add(this.rbTransition);
            this.gbToolbox.Controls.Add(this.rbPlace);
            this.gbToolbox.Controls.Add(this.rbPointer);
            this.gbToolbox.Location = new System.Drawing.Point(3, 3);
            this.gbToolbox.Name = "gbToolbox";
            this.gbToolbox.Size = new System.Drawing.Size(192, 215);
            this.gbToolbox.TabIndex = 0;
            this.gbToolbox.TabStop = false;
            this.gbToolbox.Text = "Toolbox";
            this.gbToolbox.Enter += new System.EventHandler(this.gbToolbox_Enter);
            this.gbToolbox.Resize += new System.EventHandler(this.gbToolbox_Resize);
            // 
            // rbOtherElements
            // 
            this.rbOtherElements.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbOtherElements.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbOtherElements.Location = new System.Drawing.Point(16, 169);
            this.rbOtherElements.Name = "rbOtherElements";
            this.rbOtherElements.Size = new System.Drawing.Size(160, 24);
            this.rbOtherElements.TabIndex = 5;
            this.rbOtherElements.TabStop = true;
            this.rbOtherElements.Tag = "Other: ";
            this.rbOtherElements.Text = "Other elements";
            this.rbOtherElements.UseVisualStyleBackColor = true;
            this.rbOtherElements.CheckedChanged += new System.EventHandler(this.rbOtherElements_CheckedChanged);
            this.rbOtherElements.Click += new System.EventHandler(this.rbOtherElements_Click);
            // 
            // rbToken
            // 
            this.rbToken.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbToken.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbToken.ImageIndex = 0;
            this.rbToken.ImageList = this.ilRadioToken;
            this.rbToken.Location = new System.Drawing.Point(96, 120);
            this.rbToken.Name = "rbToken";
            this.rbToken.Size = new System.Drawing.Size(80, 48);
            this.rbToken.TabIndex = 4;
            this.rbToken.Text = "Token";
            this.rbToken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbToken.CheckedChanged += new System.EventHandler(this.rbToken_CheckedChanged);
            this.rbToken.Resize += new System.EventHandler(this.rbToolbox_Resize);
            // 
            // ilRadioToken
            // 
            this.ilRadioToken.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioToken.ImageStream")));
            this.ilRadioToken.TransparentColor = System.Drawing.Color.White;
            this.ilRadioToken.Images.SetKeyName(0, "");
            this.ilRadioToken.Images.SetKeyName(1, "");
            // 
            // rbEdge
            // 
            this.rbEdge.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbEdge.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbEdge.ImageIndex = 0;
            this.rbEdge.ImageList = this.ilRadioEdge;
            this.rbEdge.Location = new System.Drawing.Point(16, 120);
            this.rbEdge.Name = "rbEdge";
            this.rbEdge.Size = new System.Drawing.Size(80, 48);
            this.rbEdge.TabIndex = 3;
            this.rbEdge.Text = "Edge";
            this.rbEdge.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbEdge.CheckedChanged += new System.EventHandler(this.rbEdge_CheckedChanged);
            this.rbEdge.Resize += new System.EventHandler(this.rbToolbox_Resize);
            // 
            // ilRadioEdge
            // 
            this.ilRadioEdge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioEdge.ImageStream")));
            this.ilRadioEdge.TransparentColor = System.Drawing.Color.White;
            this.ilRadioEdge.Images.SetKeyName(0, "");
            this.ilRadioEdge.Images.SetKeyName(1, "");
            // 
            // rbTransition
            // 
            this.rbTransition.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbTransition.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbTransition.ImageIndex = 0;
            this.rbTransition.ImageList = this.ilRadioTransition;
            this.rbTransition.Location = new System.Drawing.Point(96, 72);
            this.rbTransition.Name = "rbTransition";
            this.rbTransition.Size = new System.Drawing.Size(80, 48);
            this.rbTransition.TabIndex = 2;
            this.rbTransition.Text = "Transition";
            this.rbTransition.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbTransition.CheckedChanged += new System.EventHandler(this.rbTransition_CheckedChanged);
            this.rbTransition.Resize += new System.EventHandler(this.rbToolbox_Resize);
            // 
            // ilRadioTransition
            // 
            this.ilRadioTransition.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioTransition.ImageStream")));
            this.ilRadioTransition.TransparentColor = System.Drawing.Color.White;
            this.ilRadioTransition.Images.SetKeyName(0, "");
            this.ilRadioTransition.Images.SetKeyName(1, "");
            // 
            // rbPlace
            // 
            this.rbPlace.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbPlace.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbPlace.ImageIndex = 0;
            this.rbPlace.ImageList = this.ilRadioPlace;
            this.rbPlace.Location = new System.Drawing.Point(16, 72);
            this.rbPlace.Name = "rbPlace";
            this.rbPlace.Size = new System.Drawing.Size(80, 48);
            this.rbPlace.TabIndex = 1;
            this.rbPlace.Text = "Place";
            this.rbPlace.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbPlace.CheckedChanged += new System.EventHandler(this.rbPlace_CheckedChanged);
            this.rbPlace.Resize += new System.EventHandler(this.rbToolbox_Resize);
            // 
            // ilRadioPlace
            // 
            this.ilRadioPlace.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioPlace.ImageStream")));
            this.ilRadioPlace.TransparentColor = System.Drawing.Color.White;
            this.ilRadioPlace.Images.SetKeyName(0, "");
            this.ilRadioPlace.Images.SetKeyName(1, "");
            // 
            // rbPointer
            // 
            this.rbPointer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbPointer.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbPointer.Checked = true;
            this.rbPointer.Location = new System.Drawing.Point(16, 24);
            this.rbPointer.Name = "rbPointer";
            this.rbPointer.Size = new System.Drawing.Size(160, 48);
            this.rbPointer.TabIndex = 0;
            this.rbPointer.TabStop = true;
            this.rbPointer.Text = "Select";
            this.rbPointer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbPointer.CheckedChanged += new System.EventHandler(this.rbPointer_CheckedChanged);
            // 
            // gbProperties
            // 
            this.gbProperties.Controls.Add(this.pgPropertyGrid);
            this.gbProperties.Location = new System.Drawing.Point(3, 224);
            this.gbProperties.Name = "gbProperties";
            this.gbProperties.Size = new System.Drawing.Size(192, 315);
            this.gbProperties.TabIndex = 1;
            this.gbProperties.TabStop = false;
            this.gbProperties.Text = "Properties";
            // 
            // pgPropertyGrid
            // 
            this.pgPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgPropertyGrid.Location = new System.Drawing.Point(16, 24);
            this.pgPropertyGrid.Name = "pgPropertyGrid";
            this.pgPropertyGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pgPropertyGrid.Size = new System.Drawing.Size(161, 286);
            this.pgPropertyGrid.TabIndex = 0;
            this.pgPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgPropertyGrid_PropertyValueChanged);
            this.pgPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.pgPropertyGrid_SelectedObjectsChanged);
            this.pgPropertyGrid.Enter += new System.EventHandler(this.pgPropertyGrid_Enter);
            this.pgPropertyGrid.Leave += new System.EventHandler(this.pgPropertyGrid_Leave);
            this.pgPropertyGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pgPropertyGrid_PreviewKeyDown);
            // 
            // gbHierarchy
            // 
            this.gbHierarchy.Controls.Add(this.tvHierarchy);
            this.gbHierarchy.Location = new System.Drawing.Point(3, 545);
            this.gbHierarchy.Name = "gbHierarchy";
            this.gbHierarchy.Size = new System.Drawing.Size(192, 106);
            this.gbHierarchy.TabIndex = 3;
            this.gbHierarchy.TabStop = false;
            this.gbHierarchy.Text = "Hierarchy";
            // 
            // tvHierarchy
            // 
            this.tvHierarchy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvHierarchy.Location = new System.Drawing.Point(16, 19);
            this.tvHierarchy.Name = "tvHierarchy";
            this.tvHierarchy.Size = new System.Drawing.Size(160, 75);
            this.tvHierarchy.TabIndex = 0;
            this.tvHierarchy.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvHierarchy_AfterSelect);
            // 
            // gbOverview
            // 
            this.gbOverview.Controls.Add(this.pbOverview);
            this.gbOverview.Location = new System.Drawing.Point(3, 657);
            this.gbOverview.Name = "gbOverview";
            this.gbOverview.Size = new System.Drawing.Size(191, 200);
            this.gbOverview.TabIndex = 1;
            this.gbOverview.TabStop = false;
            this.gbOverview.Text = "Overview";
            // 
            // pbOverview
            // 
            this.pbOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbOverview.Location = new System.Drawing.Point(3, 16);
            this.pbOverview.Name = "pbOverview";
            this.pbOverview.Size = new System.Drawing.Size(185, 181);
            this.pbOverview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbOverview.TabIndex = 0;
            this.pbOverview.TabStop = false;
            // 
            // tpSimulation
            // 
            this.tpSimulation.Controls.Add(this.flpSimulation);
            this.tpSimulation.Location = new System.Drawing.Point(4, 25);
            this.tpSimulation.Name = "tpSimulation";
            this.tpSimulation.Padding = new System.Windows.Forms.Padding(3);
            this.tpSimulation.Size = new System.Drawing.Size(200, 553);
            this.tpSimulation.TabIndex = 1;
            this.tpSimulation.Text = "Simulation";
            this.tpSimulation.UseVisualStyleBackColor = true;
            // 
            // flpSimulation
            // 
            this.flpSimulation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpSimulation.Controls.Add(this.gbTokenGame);
            this.flpSimulation.Location = new System.Drawing.Point(3, 3);
            this.flpSimulation.Name = "flpSimulation";
            this.flpSimulation.Size = new System.Drawing.Size(194, 640);
            this.flpSimulation.TabIndex = 3;
            // 
            // gbTokenGame
            // 
            this.gbTokenGame.Controls.Add(this.tcTokenGame);
            this.gbTokenGame.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTokenGame.Location = new System.Drawing.Point(3, 3);
            this.gbTokenGame.Name = "gbTokenGame";
            this.gbTokenGame.Size = new System.Drawing.Size(192, 281);
            this.gbTokenGame.TabIndex = 2;
            this.gbTokenGame.TabStop = false;
            this.gbTokenGame.Text = "Token game simulation";
            this.gbTokenGame.Resize += new System.EventHandler(this.gbTokenGame_Resize);
            // 
            // tcTokenGame
            // 
            this.tcTokenGame.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tcTokenGame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTokenGame.Controls.Add(this.tpStepByStep);
            this.tcTokenGame.Controls.Add(this.tpRun);
            this.tcTokenGame.Location = new System.Drawing.Point(4, 19);
            this.tcTokenGame.Name = "tcTokenGame";
            this.tcTokenGame.SelectedIndex = 0;
            this.tcTokenGame.Size = new System.Drawing.Size(182, 256);
            this.tcTokenGame.TabIndex = 0;
            this.tcTokenGame.SelectedIndexChanged += new System.EventHandler(this.tcTokenGame_SelectedIndexChanged);
            // 
            // tpStepByStep
            // 
            this.tpStepByStep.Controls.Add(this.btnResetNetStepByStep);
            this.tpStepByStep.Controls.Add(this.btnFireSelected);
            this.tpStepByStep.Controls.Add(this.lbChooseFromList);
            this.tpStepByStep.Controls.Add(this.lbEnabledTransitions);
            this.tpStepByStep.Controls.Add(this.btnStepOne);
            this.tpStepByStep.Controls.Add(this.lbChooseRandom);
            this.tpStepByStep.Location = new System.Drawing.Point(4, 4);
            this.tpStepByStep.Name = "tpStepByStep";
            this.tpStepByStep.Padding = new System.Windows.Forms.Padding(3);
            this.tpStepByStep.Size = new System.Drawing.Size(174, 230);
            this.tpStepByStep.TabIndex = 0;
            this.tpStepByStep.Text = "Step by step";
            this.tpStepByStep.UseVisualStyleBackColor = true;
            // 
            // btnResetNetStepByStep
            // 
            this.btnResetNetStepByStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetNetStepByStep.Location = new System.Drawing.Point(3, 188);
            this.btnResetNetStepByStep.Name = "btnResetNetStepByStep";
            this.btnResetNetStepByStep.Size = new System.Drawing.Size(168, 23);
            this.btnResetNetStepByStep.TabIndex = 6;
            this.btnResetNetStepByStep.Text = "Reset net";
            this.btnResetNetStepByStep.UseVisualStyleBackColor = true;
            this.btnResetNetStepByStep.Click += new System.EventHandler(this.btnResetNetStepByStep_Click);
            // 
            // btnFireSelected
            // 
            this.btnFireSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFireSelected.Location = new System.Drawing.Point(3, 159);
            this.btnFireSelected.Name = "btnFireSelected";
            this.btnFireSelected.Size = new System.Drawing.Size(168, 23);
            this.btnFireSelected.TabIndex = 4;
            this.btnFireSelected.Text = "Fire selected";
            this.btnFireSelected.UseVisualStyleBackColor = true;
            this.btnFireSelected.Click += new System.EventHandler(this.btnFireSelected_Click);
            // 
            // lbChooseFromList
            // 
            this.lbChooseFromList.AutoSize = true;
            this.lbChooseFromList.Location = new System.Drawing.Point(3, 66);
            this.lbChooseFromList.Name = "lbChooseFromList";
            this.lbChooseFromList.Size = new System.Drawing.Size(84, 13);
            this.lbChooseFromList.TabIndex = 3;
            this.lbChooseFromList.Text = "Choose from list:";
            // 
            // lbEnabledTransitions
            // 
            this.lbEnabledTransitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbEnabledTransitions.FormattingEnabled = true;
            this.lbEnabledTransitions.Location = new System.Drawing.Point(3, 84);
            this.lbEnabledTransitions.Name = "lbEnabledTransitions";
            this.lbEnabledTransitions.Size = new System.Drawing.Size(168, 69);
            this.lbEnabledTransitions.TabIndex = 2;
            this.lbEnabledTransitions.DoubleClick += new System.EventHandler(this.lbEnabledTransitions_DoubleClick);
            // 
            // btnStepOne
            // 
            this.btnStepOne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStepOne.Location = new System.Drawing.Point(3, 30);
            this.btnStepOne.Name = "btnStepOne";
            this.btnStepOne.Size = new System.Drawing.Size(168, 23);
            this.btnStepOne.TabIndex = 1;
            this.btnStepOne.Text = "Step one";
            this.btnStepOne.UseVisualStyleBackColor = true;
            this.btnStepOne.Click += new System.EventHandler(this.btnStepOne_Click);
            // 
            // lbChooseRandom
            // 
            this.lbChooseRandom.AutoSize = true;
            this.lbChooseRandom.Location = new System.Drawing.Point(3, 9);
            this.lbChooseRandom.Name = "lbChooseRandom";
            this.lbChooseRandom.Size = new System.Drawing.Size(84, 13);
            this.lbChooseRandom.TabIndex = 0;
            this.lbChooseRandom.Text = "Choose random:";
            // 
            // tpRun
            // 
            this.tpRun.Controls.Add(this.cbAutoLogicTimeStep);
            this.tpRun.Controls.Add(this.lbLastFiredTransitions);
            this.tpRun.Controls.Add(this.btnRunLargeScale);
            this.tpRun.Controls.Add(this.lbLastTransitionNameCaption);
            this.tpRun.Controls.Add(this.btnResetNetRun);
            this.tpRun.Controls.Add(this.lbSec);
            this.tpRun.Controls.Add(this.nudTickInterval);
            this.tpRun.Controls.Add(this.lbTickInterval);
            this.tpRun.Controls.Add(this.btnRun);
            this.tpRun.Location = new System.Drawing.Point(4, 4);
            this.tpRun.Name = "tpRun";
            this.tpRun.Padding = new System.Windows.Forms.Padding(3);
            this.tpRun.Size = new System.Drawing.Size(174, 230);
            this.tpRun.TabIndex = 1;
            this.tpRun.Text = "Run";
            this.tpRun.UseVisualStyleBackColor = true;
            // 
            // cbAutoLogicTimeStep
            // 
            this.cbAutoLogicTimeStep.AutoSize = true;
            this.cbAutoLogicTimeStep.Checked = true;
            this.cbAutoLogicTimeStep.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoLogicTimeStep.Location = new System.Drawing.Point(8, 26);
            this.cbAutoLogicTimeStep.Name = "cbAutoLogicTimeStep";
            this.cbAutoLogicTimeStep.Size = new System.Drawing.Size(143, 17);
            this.cbAutoLogicTimeStep.TabIndex = 10;
            this.cbAutoLogicTimeStep.Text = "Automatic logic time step";
            this.cbAutoLogicTimeStep.UseVisualStyleBackColor = true;
            this.cbAutoLogicTimeStep.CheckedChanged += new System.EventHandler(this.cbAutoLogicTimeStep_CheckedChanged);
            // 
            // lbLastFiredTransitions
            // 
            this.lbLastFiredTransitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbLastFiredTransitions.FormattingEnabled = true;
            this.lbLastFiredTransitions.Location = new System.Drawing.Point(3, 93);
            this.lbLastFiredTransitions.Name = "lbLastFiredTransitions";
            this.lbLastFiredTransitions.Size = new System.Drawing.Size(168, 69);
            this.lbLastFiredTransitions.TabIndex = 9;
            this.lbLastFiredTransitions.SelectedIndexChanged += new System.EventHandler(this.lbLastFiredTransitions_SelectedIndexChanged);
            // 
            // btnRunLargeScale
            // 
            this.btnRunLargeScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRunLargeScale.Location = new System.Drawing.Point(3, 168);
            this.btnRunLargeScale.Name = "btnRunLargeScale";
            this.btnRunLargeScale.Size = new System.Drawing.Size(168, 23);
            this.btnRunLargeScale.TabIndex = 8;
            this.btnRunLargeScale.Text = "Run on large scale...";
            this.btnRunLargeScale.UseVisualStyleBackColor = true;
            this.btnRunLargeScale.Click += new System.EventHandler(this.btnRunLargeScale_Click);
            // 
            // lbLastTransitionNameCaption
            // 
            this.lbLastTransitionNameCaption.AutoSize = true;
            this.lbLastTransitionNameCaption.Location = new System.Drawing.Point(3, 75);
            this.lbLastTransitionNameCaption.Name = "lbLastTransitionNameCaption";
            this.lbLastTransitionNameCaption.Size = new System.Drawing.Size(103, 13);
            this.lbLastTransitionNameCaption.TabIndex = 6;
            this.lbLastTransitionNameCaption.Text = "Transitions fired last:";
            this.lbLastTransitionNameCaption.Click += new System.EventHandler(this.lbLastTransitionNameCaption_Click);
            // 
            // btnResetNetRun
            // 
            this.btnResetNetRun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetNetRun.Location = new System.Drawing.Point(3, 197);
            this.btnResetNetRun.Name = "btnResetNetRun";
            this.btnResetNetRun.Size = new System.Drawing.Size(168, 23);
            this.btnResetNetRun.TabIndex = 5;
            this.btnResetNetRun.Text = "Reset net";
            this.btnResetNetRun.UseVisualStyleBackColor = true;
            this.btnResetNetRun.Click += new System.EventHandler(this.btnResetNetRun_Click);
            // 
            // lbSec
            // 
            this.lbSec.AutoSize = true;
            this.lbSec.Location = new System.Drawing.Point(143, 6);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(24, 13);
            this.lbSec.TabIndex = 3;
            this.lbSec.Text = "sec";
            // 
            // nudTickInterval
            // 
            this.nudTickInterval.DecimalPlaces = 2;
            this.nudTickInterval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.nudTickInterval.Location = new System.Drawing.Point(77, 4);
            this.nudTickInterval.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudTickInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.nudTickInterval.Name = "nudTickInterval";
            this.nudTickInterval.Size = new System.Drawing.Size(60, 20);
            this.nudTickInterval.TabIndex = 2;
            this.nudTickInterval.Value = new decimal(new int[] {
            4,
            0,
            0,
            65536});
            // 
            // lbTickInterval
            // 
            this.lbTickInterval.AutoSize = true;
            this.lbTickInterval.Location = new System.Drawing.Point(3, 6);
            this.lbTickInterval.Name = "lbTickInterval";
            this.lbTickInterval.Size = new System.Drawing.Size(68, 13);
            this.lbTickInterval.TabIndex = 1;
            this.lbTickInterval.Text = "Tick interval:";
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.Location = new System.Drawing.Point(3, 49);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(168, 23);
            this.btnRun.TabIndex = 0;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // spltMainSplitter
            // 
            this.spltMainSplitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spltMainSplitter.Location = new System.Drawing.Point(208, 0);
            this.spltMainSplitter.Name = "spltMainSplitter";
            this.spltMainSplitter.Size = new System.Drawing.Size(4, 582);
            this.spltMainSplitter.TabIndex = 1;
            this.spltMainSplitter.TabStop = false;
            this.spltMainSplitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.spltMainSplitter_SplitterMoving);
            this.spltMainSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spltMainSplitter_SplitterMoved);
            // 
            // pnlDesign
            // 
            this.pnlDesign.AutoScroll = true;
            this.pnlDesign.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDesign.Controls.Add(this.pcDesign);
            this.pnlDesign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesign.Location = new System.Drawing.Point(212, 0);
            this.pnlDesign.Name = "pnlDesign";
            this.pnlDesign.Size = new System.Drawing.Size(492, 582);
            this.pnlDesign.TabIndex = 0;
            this.pnlDesign.Scroll += new System.Windows.Forms.ScrollEventHandler(this.pnlDesign_Scroll);
            // 
            // pcDesign
            // 
            this.pcDesign.BackColor = System.Drawing.Color.White;
            this.pcDesign.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pcDesign.ContextMenu = this.cmDesign;
            this.pcDesign.Location = new System.Drawing.Point(0, 0);
            this.pcDesign.Name = "pcDesign";
            this.pcDesign.Size = new System.Drawing.Size(805, 605);
            this.pcDesign.TabIndex = 0;
            this.pcDesign.TabStop = false;
            this.pcDesign.Paint += new System.Windows.Forms.PaintEventHandler(this.pcDesign_Paint);
            this.pcDesign.DoubleClick += new System.EventHandler(this.pcDesign_DoubleClick);
            this.pcDesign.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pcDesign_MouseDown);
            this.pcDesign.MouseLeave += new System.EventHandler(this.pcDesign_MouseLeave);
            this.pcDesign.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pcDesign_MouseMove);
            this.pcDesign.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pcDesign_MouseUp);
            // 
            // cmDesign
            // 
            this.cmDesign.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContextCut,
            this.mnuContextCopy,
            this.mnuContextPaste,
            this.mnuContextDelete,
            this.mnuContextDeleteEdgePoint,
            this.menuItem5,
            this.mnuContextSelectAll,
            this.menuItem1,
            this.mnuContextProperties});
            // 
            // mnuContextCut
            // 
            this.mnuContextCut.Enabled = false;
            this.mnuContextCut.Index = 0;
            this.mnuContextCut.Text = "Cu&t";
            this.mnuContextCut.Click += new System.EventHandler(this.mnuContextCut_Click);
            // 
            // mnuContextCopy
            // 
            this.mnuContextCopy.Enabled = false;
            this.mnuContextCopy.Index = 1;
            this.mnuContextCopy.Text = "&Copy";
            this.mnuContextCopy.Click += new System.EventHandler(this.mnuContextCopy_Click);
            // 
            // mnuContextPaste
            // 
            this.mnuContextPaste.Enabled = false;
            this.mnuContextPaste.Index = 2;
            this.mnuContextPaste.Text = "&Paste";
            this.mnuContextPaste.Click += new System.EventHandler(this.mnuContextPaste_Click);
            // 
            // mnuContextDelete
            // 
            this.mnuContextDelete.Enabled = false;
            this.mnuContextDelete.Index = 3;
            this.mnuContextDelete.Text = "&Delete";
            this.mnuContextDelete.Click += new System.EventHandler(this.mnuContextDelete_Click);
            // 
            // mnuContextDeleteEdgePoint
            // 
            this.mnuContextDeleteEdgePoint.Index = 4;
            this.mnuContextDeleteEdgePoint.Text = "Delete &edge point";
            this.mnuContextDeleteEdgePoint.Visible = false;
            this.mnuContextDeleteEdgePoint.Click += new System.EventHandler(this.mnuContextDeleteEdgePoint_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 5;
            this.menuItem5.Text = "-";
            // 
            // mnuContextSelectAll
            // 
            this.mnuContextSelectAll.Index = 6;
            this.mnuContextSelectAll.Text = "Select &All";
            this.mnuContextSelectAll.Click += new System.EventHandler(this.mnuContextSelectAll_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 7;
            this.menuItem1.Text = "-";
            // 
            // mnuContextProperties
            // 
            this.mnuContextProperties.Enabled = false;
            this.mnuContextProperties.Index = 8;
            this.mnuContextProperties.Text = "P&roperties";
            this.mnuContextProperties.Click += new System.EventHandler(this.mnuContextProperties_Click);
            // 
            // ttElementToolTip
            // 
            this.ttElementToolTip.AutoPopDelay = 10000;
            this.ttElementToolTip.InitialDelay = 1000;
            this.ttElementToolTip.ReshowDelay = 100;
            this.ttElementToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ttElementToolTip.ToolTipTitle = "Element properties";
            // 
            // FormChild
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(704, 582);
            this.Controls.Add(this.pnlDesign);
            this.Controls.Add(this.spltMainSplitter);
            this.Controls.Add(this.pnlProperties);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormChild";
            this.Text = "ChildForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.FormChild_Activated);
            this.Deactivate += new System.EventHandler(this.FormChild_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChild_FormClosing);
            this.Load += new System.EventHandler(this.FormChild_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormChild_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormChild_KeyUp);
            this.pnlProperties.ResumeLayout(false);
            this.tcTools.ResumeLayout(false);
            this.tpDesign.ResumeLayout(false);
            this.flpDesign.ResumeLayout(false);
            this.gbToolbox.ResumeLayout(false);
            this.gbProperties.ResumeLayout(false);
            this.gbHierarchy.ResumeLayout(false);
            this.gbOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbOverview)).EndInit();
            this.tpSimulation.ResumeLayout(false);
            this.flpSimulation.ResumeLayout(false);
            this.gbTokenGame.ResumeLayout(false);
            this.tcTokenGame.ResumeLayout(false);
            this.tpStepByStep.ResumeLayout(false);
            this.tpStepByStep.PerformLayout();
            this.tpRun.ResumeLayout(false);
            this.tpRun.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTickInterval)).EndInit();
            this.pnlDesign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcDesign)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Manage Toolbox
        /// <summary>
        /// Check if there is a Petri net type object in clipboard.
        /// </summary>
        /// <returns>True if there is a Petri net type object in clipboard, else false.</returns>
        public bool PetriNetFormatOnClipboard()
        {
            try
            {
                // GetFormat registers the custom format name with the system if it is not yet
                // known.
                DataFormats.GetFormat(PetriNetElementsFormatName);
                IDataObject RetrievedObject = Clipboard.GetDataObject();

                // True only if the clipboard offers the custom Petri net format.
                return InCorrectFormat(RetrievedObject);
            }
            catch
            {
                // Any clipboard failure, such as the clipboard being held by another process,
                // counts as no Petri net data.
                return false;
            }
        }

        /// <summary>
        /// Event handler for Place type Toolbox button.
        /// </summary>
        private void rbPlace_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when the button becomes checked and when it is unchecked;
            // the else branch restores the unpressed image.
            if (rbPlace.Checked)
            {
				// Multi-adding is on when the settings force it, or when Ctrl is held while the
				// toolbox button is pressed; a tool chosen from the menu ignores Ctrl.
				if (Settings.Default.AddMultipleElements || (!InsertFromMenu && (ModifierKeys & Keys.Control) == Keys.Control))
				{
					MultipleElementAdding = true;
				}
				else
				{
					// The menu flag is consumed here, so the next toolbox click reads Ctrl again.
					InsertFromMenu = false;
					MultipleElementAdding = false;
				}

                // Index 1 is the pressed image in ilRadioPlace.
                rbPlace.ImageIndex = 1;
                DrawState = pnDrawState.dsPlace;
                // Sets the cursor from the new state at once, before the mouse moves.
                SetAppropriateDesignCursor();
                // Drops any rubber line left from an edge or selection in progress.
                GumLinePoints.Clear();

                // Switching to an adding tool clears the selection, so the next click only adds.
                ClearAllSelection();
                pcDesign.Invalidate();
            }
            else rbPlace.ImageIndex = 0;
        }

        /// <summary>
        /// Entry point for the main menu: the flag must be set before Checked changes, because
        /// changing Checked runs rbPlace_CheckedChanged synchronously and that handler reads the
        /// flag.
        /// </summary>
        public void SetDrawStatePlace()
        {
            InsertFromMenu = true;
            rbPlace.Checked = true;
        }

        /// <summary>
        /// Event handler for Transition type Toolbox button.
        /// </summary>
        private void rbTransition_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTransition.Checked)
            {
				// Same rule as for places: forced by the settings, or Ctrl held unless the tool
				// came from the menu.
				if (Settings.Default.AddMultipleElements || (!InsertFromMenu && (ModifierKeys & Keys.Control) == Keys.Control))
				{
					MultipleElementAdding = true;
				}
				else
				{
					InsertFromMenu = false;
					MultipleElementAdding = false;
				}


                // Shows the pressed image and enters transition-placing state; the next left click
                // calls AddTransition.
                rbTransition.ImageIndex = 1;
                DrawState = pnDrawState.dsTransition;
                SetAppropriateDesignCursor();
                GumLinePoints.Clear();

                ClearAllSelection();
                pcDesign.Invalidate();
            }
            else rbTransition.ImageIndex = 0;
        }

        /// <summary>
        /// Menu entry for the transition tool; the flag is read by rbTransition_CheckedChanged.
        /// </summary>
        public void SetDrawStateTransition()
        {
            InsertFromMenu = true;
            rbTransition.Checked = true;
        }

        /// <summary>
        /// Event handler for Edge type Toolbox button.
        /// </summary>
        private void rbEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEdge.Checked)
            {
				// Same multi-adding rule as the other tools; with it on, several edges can be
				// drawn one after another.
				if (Settings.Default.AddMultipleElements || (!InsertFromMenu && (ModifierKeys & Keys.Control) == Keys.Control))
				{
					MultipleElementAdding = true;
				}
				else
				{
					InsertFromMenu = false;
					MultipleElementAdding = false;
				}

                rbEdge.ImageIndex = 1;
                // dsEdge waits for a click on a node; AddEdgeStart then moves to dsEdgeDrawing.
                DrawState = pnDrawState.dsEdge;
                SetAppropriateDesignCursor();
                GumLinePoints.Clear();

                ClearAllSelection();
                pcDesign.Invalidate();
            }
            else rbEdge.ImageIndex = 0;
        }

        /// <summary>
        /// Menu entry for the edge tool; the flag is read by rbEdge_CheckedChanged.
        /// </summary>
        public void SetDrawStateEdge()
        {
            InsertFromMenu = true;
            rbEdge.Checked = true;
        }

        /// <summary>
        /// Event handler for Token type Toolbox button.
        /// </summary>
        private void rbToken_CheckedChanged(object sender, EventArgs e)
        {
            if (rbToken.Checked)
            {
				// Same multi-adding rule; with it on, token clicks can be repeated without
				// re-picking the tool.
				if (Settings.Default.AddMultipleElements || (!InsertFromMenu && (ModifierKeys & Keys.Control) == Keys.Control))
				{
					MultipleElementAdding = true;
				}
				else
				{
					InsertFromMenu = false;
					MultipleElementAdding = false;
				}

                rbToken.ImageIndex = 1;
                // In dsToken state a left click on a place calls AddToken, or AddColouredToken for
                // a coloured place.
                DrawState = pnDrawState.dsToken;
                SetAppropriateDesignCursor();
                GumLinePoints.Clear();

                ClearAllSelection();
                pcDesign.Invalidate();
            }
            else rbToken.ImageIndex = 0;
        }

        /// <summary>
        /// Menu entry for the token tool; the flag is read by rbToken_CheckedChanged.
        /// </summary>
        public void SetDrawStateToken()
        {
            InsertFromMenu = true;
            rbToken.Checked = true;
        }

        /// <summary>
        /// Event handler for Pointer type Toolbox button.
        /// </summary>
        private void rbPointer_CheckedChanged(object sender, EventArgs e)
        {
            // The Select button has no image list, so there is no unchecked branch to reset an
            // image.
            if (rbPointer.Checked)
            {
                // Choosing Select always ends multi-adding, whatever the settings say.
                MultipleElementAdding = false;
                DrawState = pnDrawState.dsSelect;

                SetAppropriateDesignCursor();

                GumLinePoints.Clear();
                pcDesign.Invalidate();
            }

        }
		#endregion

        #region pcDesign events
        /// <summary>
        /// Selects element(s) within the rectangle defined by the last 5 GumLinePoints. 
        /// Events are handled in destroing the drawn rectangle after this call.
        /// </summary>
        private void SelectElementsInRectangle()
        {
            // RefreshGumLine builds five corner points (anchor, anchor row at mouse X, mouse,
            // mouse row at anchor X, anchor); fewer than four means the mouse never moved after
            // the press, so there is no rectangle.
            if (GumLinePoints.Count < 4)
                return;

            // Points 0 and 1 differ only in X and points 1 and 2 only in Y. Example: a drag from
            // (100,50) to (40,120) gives X from 40 to 100 and Y from 50 to 120, so the rectangle
            // is (40,50) with size 60 by 70.
            int minX = Math.Min(GumLinePoints[0].X, GumLinePoints[1].X);
            int maxX = Math.Max(GumLinePoints[0].X, GumLinePoints[1].X);
            int minY = Math.Min(GumLinePoints[1].Y, GumLinePoints[2].Y);
            int maxY = Math.Max(GumLinePoints[1].Y, GumLinePoints[2].Y);

            Point startRectangle = new Point(minX, minY);

            Size rectangleSize = new Size(maxX - minX, maxY - minY);

            Rectangle tmpRect = new Rectangle(startRectangle, rectangleSize);
            // Adds to the current selection; ChangeElementSelection on MouseDown has already
            // cleared it unless Shift was held.
            foreach (Element inspectedElement in pnPetriNet.Elements)
            {
                if (inspectedElement.InRectangle(tmpRect))
                {
                    // Skips elements that are already selected so SelectedElements holds no
                    // duplicates.
                    if (!SelectedElements.Contains(inspectedElement))
                    {
                        inspectedElement.Selected = true;
                        SelectedElements.Add(inspectedElement);
                    }
                }
            }
            // Updates the property grid and menus once, after all matches are added.
            HandleSelectionChange();
        }

        /// <summary>
        /// Deals with what action should perform after mouse button released at the element design area.
        /// </summary>
        private void pcDesign_MouseUp(object sender, MouseEventArgs e)
        {
            // In simulation mode a click fires the transition under the mouse if it is enabled,
            // but only while the timer is not running. A null or disabled element simply fails the
            // Contains test. The design tools act only in design mode.
            if (appMode == AppMode.TokenGameSimulationMode && !timer.Enabled)
            {
                // Queries the shown net only, with the same time-step flag as the list query, so a
                // click can fire only transitions of the visible net.
                List<TransitionNode> enabled = 
                    pnPetriNet.GetEnabledTransitions(!TimeStepByTimer);

                TransitionNode tn = ElementOnMousePos as TransitionNode;
                if (enabled.Contains(tn))
                {
                    pnPetriNet.FireTransition(tn, false);
                    // Firing changes the marking, so the enabled list is rebuilt before the
                    // redraw.
                    GetAndShowEnabledTransitions();
                    pcDesign.Invalidate();
                }
            }
            else if (appMode == AppMode.DesignMode)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The MouseUp that belongs to a double click on a coarse transition is
                    // swallowed here and the flag is reset.
                    if (wasDoubleClick)
                    {
                        wasDoubleClick = false;
                        return;
                    }
                    Point clickCoordinate = new Point(e.X, e.Y);
                    switch (DrawState)
                    {
                        case pnDrawState.dsPlace:
                            // The position is snapped to the grid; AddPlace adds nothing if the
                            // mouse is inside another element's area.
                            AddPlace(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsTransition:
                            AddTransition(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsColouredPlace:
                            AddColouredPlace(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsColouredTransition:
                            AddColouredTransition(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsEdge:
                            // The start node is taken from the element under the mouse, not from
                            // the snapped point.
                            AddEdgeStart(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsEdgeDrawing:
                            // Each click while an edge is being drawn either adds a bend point or
                            // ends the edge on a node.
                            AddEdgeSection();
                            ForceRedraw();
                            break;
                        case pnDrawState.dsToken:
                            // A coloured place opens the coloured-token editor; for any other
                            // element, Ctrl removes one token and a plain click adds one, and
                            // AddToken ignores anything that is not a plain place.
                            if (ElementTypeOnMousePos == pnElementType.etColouredPlace)
                            {
                                AddColouredToken(ElementOnMousePos as ColouredPlace);
                            }
                            else
                            {

                                if ((ModifierKeys & Keys.Control) == Keys.Control)
                                {
                                    AddToken(-1);
                                }
                                else AddToken(1);
                            }
                            ForceRedraw();
                            break;
                        case pnDrawState.dsCoarseTransition:
                            // Creates a new subnet and its coarse transition at the snapped point,
                            // if the spot is free and away from the border.
                            AddCoarseTransition(DesignGrid.GetNearestGridPoint(clickCoordinate));
                            ForceRedraw();
                            break;
                        case pnDrawState.dsMove:
                            // Equal positions mean a click without a drag, so no undo entry is
                            // made; otherwise the snapshot taken at MouseDown becomes the undo
                            // state.
                            if (MousePosOnMouseDown != CurrMousePos)
                            {
                                //Save to undo stack
                                if (UndoStack.Count >= UndoStack.Capacity)
                                    UndoStackExceeded = true;
                                UndoStack.Push(PetriNetOnMouseDown);
                                // A new edit makes the undone states unreachable.
                                RedoStack.Clear();

                                DocumentSaved = false;
                                this.Text = documentName + "*";

                                FormMain fm = this.MdiParent as FormMain;
                                fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());
                                fm.EnableMenuItemEditRedo(false);
                            }
                            // Ends the drag: the next drag moves the whole selection unless
                            // MouseDown picks a bend point again.
                            EdgeWithMovingEdgePoint = null;
                            MovingEdgePointIndex = -1;
                            DrawState = pnDrawState.dsSelect;
                            ForceRedraw();
                            break;
                        case pnDrawState.dsSelectionRectangle:
                            // Selection, state reset and cursor change happen in this order, so
                            // the rectangle is read before GumLinePoints is cleared.
                            SelectElementsInRectangle();
                            DrawState = pnDrawState.dsSelect;
                            SetAppropriateDesignCursor();
                            GumLinePoints.Clear();
                            ForceRedraw();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the coloured-token editor for a coloured place; does nothing when the mouse is not
        /// over one.
        /// </summary>
        private void AddColouredToken(ColouredPlace cplace)
        {
            if (cplace == null) 
                return;

            // The undo snapshot is taken before the editor can change the place's tokens.
            MaintainUndoRedoStack();
            // The editor receives the place and the complex token types defined on the root net's
            // coloured data.
            new ColouredTokensEditorForm().Initialize(cplace, CurrentRootPetriNet.ColouredNetData.ComplexTokenTypes);
        }

        /// <summary>
        /// Draws the GumLine for Edge our gum rectangle for selection.
        /// </summary>
        private void DrawGumLine(PaintEventArgs e)
        {
            // An edge in progress is drawn as a solid gray polyline, a selection rectangle as a
            // dashed one; both draw the segments between consecutive GumLinePoints.
            switch (DrawState)
            {
                case pnDrawState.dsEdgeDrawing:
                    try
                    {
                        using (SolidBrush br = new SolidBrush(Color.Gray))
                        using (Pen p = new Pen(br, 1))
                        {
                            // For the selection rectangle the fifth point repeats the first, so
                            // the four segments close the box.
                            for (int i = 0; i < GumLinePoints.Count - 1; i++)
                                e.Graphics.DrawLine(p, GumLinePoints[i], GumLinePoints[i + 1]);
                        }
                    }
                    catch (OutOfMemoryException)
                    {
                    }
                    break;
                case pnDrawState.dsSelectionRectangle:
                    try
                    {
                        using (SolidBrush br = new SolidBrush(Color.Gray))
                        using (Pen p = new Pen(br, 1))
                        {
                            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                            for (int i = 0; i < GumLinePoints.Count - 1; i++)
                                e.Graphics.DrawLine(p, GumLinePoints[i], GumLinePoints[i + 1]);
                        }
                    }
                    catch (OutOfMemoryException)
                    {
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deals with drawing the actual PetriNet structure within the pcDesign PictureBos.
        /// </summary>
        private void pcDesign_Paint(object sender, PaintEventArgs e)
        {
            // Above the configured element count only a notice is drawn, and the grid, net and
            // overview are skipped.
            if (pnPetriNet.Elements.Count > Settings.Default.MaximalNumberOfElementsToDraw)
            {
                e.Graphics.DrawString(
                    "Too much elements." +
                    "\nDue to current settings the program won't draw the net if it contains more than " +
                    Settings.Default.MaximalNumberOfElementsToDraw + " elements. " +
                    "You can change this setting in the PetriDotNet.exe.config file, at MaximalNumberOfElementsToDraw setting.",
                    this.Font,
                    Brushes.Blue,
                    new Rectangle(25, 25, 350, 200));
                return;
            }

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The grid is drawn first so the net lies on top of it.
            DesignGrid.Draw(new ScreenGraphicsAdapter(e.Graphics), pcDesign.Width, pcDesign.Height);

            // The edge rubber line is drawn under the net and the selection rectangle over it.
            if (DrawState == pnDrawState.dsEdgeDrawing)
                DrawGumLine(e);

            pnPetriNet.Draw(new ScreenGraphicsAdapter(e.Graphics), this.appMode);

            if (DrawState == pnDrawState.dsSelectionRectangle)
                DrawGumLine(e);

            // The overview is redrawn into a new bitmap of the full design size on each paint, but
            // only while it is visible.
            if (pbOverview.Visible)
            {
                Image oldOverview = pbOverview.Image;
                pbOverview.Image = new Bitmap(pcDesign.Width, pcDesign.Height);
                // The old bitmap is disposed only after the new one is assigned, so the PictureBox
                // never holds a disposed image.
                if (oldOverview != null) oldOverview.Dispose();
                // DisplayRectangle's X and Y are the negative scroll offsets, so negating them
                // gives the visible part in design coordinates. Example: scrolled 200 right and
                // 100 down, the light-blue box starts at (200,100) with the panel's size.
                Rectangle recView = new Rectangle(
                    -pnlDesign.DisplayRectangle.X,
                    -pnlDesign.DisplayRectangle.Y, 
                    pnlDesign.Width, 
                    pnlDesign.Height);
                using (Graphics overview = Graphics.FromImage(pbOverview.Image))
                using (SolidBrush viewBrush = new SolidBrush(Color.FromArgb(255, Color.LightBlue)))
                {
                    overview.FillRectangle(viewBrush, recView);
                    // The net is drawn over the view box, and the Zoom size mode then scales the
                    // whole bitmap into the overview pane.
                    pnPetriNet.Draw(new ScreenGraphicsAdapter(overview), this.appMode);
                }
            }
        }
        #endregion

        #region Element manipulation
        /// <summary>
        /// Determines the type of the given Element.
        /// </summary>
        /// <param name="element">The given element.</param>
        /// <returns>Type of the element.</returns>
        private pnElementType GetElementType(Element element)
        {
            // The first matching "is" test wins, so the order of these checks decides the kind
            // reported for a type that derives from an earlier one; null matches none and gives
            // etNothing.
            if (element is Place)
                return pnElementType.etPlace;
            if (element is Transition)
                return pnElementType.etTransition;
            if (element is Edge)
                return pnElementType.etEdge;
            if (element is ColouredPlace)
                return pnElementType.etColouredPlace;
            if (element is ColouredTransition)
                return pnElementType.etColouredTransition;
            if (element is CoarseTransition)
                return pnElementType.etCoarseTransition;
            return pnElementType.etNothing;
        }

        /// <summary>
        /// Determines whether a selected element which contains a specified edge point.
        /// </summary>
        /// <param name="coord">The coordinate of the edge point.</param>
        /// <param name="EdgePointIndex">if found, the parameter value will be the found index of edge point his contained by an Egde, the contatining Edge reference will be returned.</param>
        /// <returns>If in selected Edges, the given point is an edge point returns the containing egde.</returns>
        private Edge EdgeContainingEdgePoint(Point coord, out int EdgePointIndex)
        {
            // Set before the loop so the out value is defined when the selection holds no edge.
            EdgePointIndex = -1;

            foreach (Element selectedElement in SelectedElements)
            {
                // Only selected edges are searched, and the first edge with a bend point at the
                // coordinate is returned.
                if (selectedElement is Edge)
                {
                    Edge tmpEdge = selectedElement as Edge;
                    if (tmpEdge.IsEdgePoint(coord, out EdgePointIndex))
                        return tmpEdge;
                }
            }

            return null;
        }

        /// <summary>
        /// Moves the elements of a structure given in parameter to a direction showed by the second parameter.
        /// </summary>
        /// <param name="Elements">A list of petri net elements that's coordinates need to be changed (can be a cluster of elements).</param>
        /// <param name="diff">The moving vector showing the direction and the measure of change.</param>
        private void MoveElements(List<Element> Elements, Point diff)
        {
            // While a bend point is being dragged only that point moves and the element list is
            // ignored; MoveClipboardElementsToValidLocation clears the field before moving pasted
            // elements for this reason.
            if (EdgeWithMovingEdgePoint != null)
                EdgeWithMovingEdgePoint.MoveEdgePoint(MovingEdgePointIndex, diff);
            else
            {
                // diff is relative, so each element is shifted by the same vector and the group
                // keeps its shape.
                foreach (Element elem in Elements)
                    elem.Move(diff);
            }
        }

        /// <summary>
        /// Chooses the correct cursor for current mouse position at the design area.
        /// </summary>
        private void SetDesignCursor()
        {
            // States without a case here (move, rectangle, coloured and coarse tools) keep the
            // cursor set by SetAppropriateDesignCursor.
            switch (DrawState)
            {
                case pnDrawState.dsPlace:
                    SetDesignCursorDrawStatePlace(CurrMousePos);
                    break;
                case pnDrawState.dsTransition:
                    SetDesignCursorDrawStateTransition(CurrMousePos);
                    break;
                case pnDrawState.dsEdge:
                    SetDesignCursorDrawStateEdge(CurrMousePos);
                    break;
                case pnDrawState.dsToken:
                    SetDesignCursorDrawStateToken(CurrMousePos);
                    break;
                case pnDrawState.dsEdgeDrawing:
                    SetDesignCursorDrawStateEdgeDrawing(CurrMousePos);
                    break;
                case pnDrawState.dsSelect:
                    SetDesignCursorDrawStateSelect(CurrMousePos);
                    break;
            }

        }

        /// <summary>
        /// Determines whether the given coordinate is in the drawing area of a non-selected element (potention conflict).
        /// </summary>
        private bool InNonSelectedDrawingArea(Point coord, Node node)
        {
            // Selected elements are skipped because they move together and cannot block each
            // other; edges are asked together with the moving node.
            foreach (Element elem in pnPetriNet.Elements)
            {
                if (!SelectedElements.Contains(elem))
                {
                    if (elem is Edge)
                    {
                        if ((elem as Edge).InDrawingArea(coord, node))
                        {
                            return true;
                        }
                    }
                    else if (elem.InDrawingArea(coord))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the given coordinate is in the selectable area of a non-selected element.
        /// </summary>
        private bool InNonSelectedArea(Point coord)
        {
            // Uses the selection area rather than the drawing area; the edge-point checks use this
            // test.
            foreach (Element elem in pnPetriNet.Elements)
            {
                if (!SelectedElements.Contains(elem))
                    if (elem.InSelectionArea(coord))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the given coordinate is in the drawing area of an element.
        /// </summary>
        private bool InElementDrawingArea(Point coord)
        {
            // Checks every element of the net; ValidLocation uses it for pasted nodes, which are
            // not yet in the net.
            foreach (Element elem in pnPetriNet.Elements)
                if (elem.InDrawingArea(coord))
                    return true;
            return false;
        }

        /// <summary>
        /// Determines whether the given coordinate is in the selectable area of an element.
        /// </summary>
        private bool InElementArea(Point coord)
        {
            // Edge-point counterpart of InElementDrawingArea, used by ValidLocation for pasted
            // edges.
            foreach (Element elem in pnPetriNet.Elements)
                if (elem.InSelectionArea(coord))
                    return true;
            return false;
        }

        /// <summary>
        /// Checks whether it is legal to move selected elements in direction showed by the 'diff' parameter.
        /// </summary>
        /// <param name="diff">The directional moving vector for the potentional movement.</param>
        /// <returns>True if no overlapping occures after the move, else false.</returns>
        private bool CheckMoveValidity(Point diff)
        {
            // A single bend point being dragged only needs its own new position checked: not
            // within 5 pixels of the border, not on a non-selected element, and not on its own
            // edge's area. Example: point (100,40) moved by (10,-38) lands at (110,2), inside the
            // 5-pixel margin, so the move is refused.
            if (EdgeWithMovingEdgePoint != null)
            {
                // Mozgó él, csak az éldarabok helyét kell ellenőrizni.
                Point NewLoc = EdgeWithMovingEdgePoint.Points[MovingEdgePointIndex];
                NewLoc.X += diff.X;
                NewLoc.Y += diff.Y;
                if ((SideOfDrawingArea(NewLoc, 5)) ||
                    (InNonSelectedArea(NewLoc)) ||
                    (EdgeWithMovingEdgePoint.InOwnArea(MovingEdgePointIndex, NewLoc)))
                    return false;
            }
            else
            {
                // For a group move, node centres keep a 15-pixel border margin and must avoid
                // non-selected elements; every bend point of each selected edge keeps 5 pixels.
                // The first conflict refuses the whole move, so the group never splits.
                foreach (Element elem in SelectedElements)
                {
                    if (elem is Node)
                    {
                        Node actNode = elem as Node;
                        Point NewLoc = actNode.Coordinate;
                        NewLoc.X += diff.X;
                        NewLoc.Y += diff.Y;
                        if (
                            (SideOfDrawingArea(NewLoc, 15)) ||
                            (InNonSelectedDrawingArea(NewLoc, actNode))
                            )
                            return false;
                    }
                    if (elem is Edge)
                    {
                        // Már nem mozgó él.
                        Edge actEdge = elem as Edge;

                        for (int i = 0; i < actEdge.Points.Count; i++)
                        {
                            Point NewLoc = actEdge.Points[i];
                            NewLoc.X += diff.X;
                            NewLoc.Y += diff.Y;
                            if ((SideOfDrawingArea(NewLoc, 5)) || (InNonSelectedArea(NewLoc)))
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Deals with the actions that are always executed when mouse moves and over the design area.
        /// </summary>
        private void pcDesign_MouseMove(object sender, MouseEventArgs e)
        {
            // The first move after a press is skipped, because MouseDown has already recorded the
            // position and element under the mouse.
            if (FromMouseDown)
            {
                FromMouseDown = false;
                return;
            }

            CurrMousePos.X = e.X;
            CurrMousePos.Y = e.Y;

            // Reaching within 5 pixels of the right edge grows the width; only otherwise is the
            // bottom edge checked, so one event grows at most one direction.
            if (pcDesign.Width - CurrMousePos.X < 5)
            {
                GrowWidth();
            }
            else if (pcDesign.Height - CurrMousePos.Y < 5)
            {
                GrowHeight();
            }
            // The step vector is the snapped target minus the anchor minus what has already been
            // applied. Example with a 20-pixel grid: anchor (100,100), nothing applied yet, mouse
            // at (127,100) snaps to (120,100), giving (20,0); after the move ActualMovingVector is
            // (20,0), so the next step counts from there.
            if (DrawState == pnDrawState.dsMove)
            {
                Point nearestGridPoint = DesignGrid.GetNearestGridPoint(CurrMousePos);
                Point vector = new Point(nearestGridPoint.X - OrigMousePos.X - ActualMovingVector.X, nearestGridPoint.Y - OrigMousePos.Y - ActualMovingVector.Y);
                // A lone selected edge skips the overlap check. ActualMovingVector is updated only
                // when the move happens, so a refused step is tried again from the same point at
                // the next mouse move.
                if (((SelectedElements.Count == 1) && (SelectedElements[0] is Edge)) || CheckMoveValidity(vector))
                {
                    MoveElements(SelectedElements, vector);
                    ActualMovingVector.X = nearestGridPoint.X - OrigMousePos.X;
                    ActualMovingVector.Y = nearestGridPoint.Y - OrigMousePos.Y;
                }
            }

            // Hover state must be refreshed before the status bar, tooltip and coloured-token
            // window read it.
            RefreshCurrElementVariables(CurrMousePos);
            RefreshStatusBarAndTooltips(CurrMousePos);
            
            if (showColouredTokensForm != null)
            {
                if (ElementOnMousePos is ColouredPlace)
                {
                    // The second argument is true outside simulation mode.
                    showColouredTokensForm.SetTokens(ElementOnMousePos as ColouredPlace, this.appMode != AppMode.TokenGameSimulationMode);
                }
                else
                {
                    showColouredTokensForm.ClearTokens();
                }
            }
            
            // Simulation mode shows hover information only; cursors and rubber lines belong to the
            // design tools.
            if (appMode == AppMode.TokenGameSimulationMode)
                return;

            if (SelectedElements.Count == 1 && editHelperForm != null)
            {
                editHelperForm.SetSelectedElement(SelectedElements[0]);
            }

            // Cursor and rubber line are updated after the hover refresh, because both depend on
            // the element under the mouse.
            SetDesignCursor();
            RefreshGumLine(CurrMousePos);

            // Only states with a rubber line or moving elements need a repaint on every move.
            if ((DrawState == pnDrawState.dsMove) || (DrawState == pnDrawState.dsSelectionRectangle) || (DrawState == pnDrawState.dsEdgeDrawing))
                pcDesign.Invalidate();

        }

        /// <summary>
        /// Maintains the Undo/Redo stack.
        /// </summary>
        private void MaintainUndoRedoStack()
        {
            // Snapshots the shown net; callers must call this before they change it.
            MaintainUndoRedoStack(pnPetriNet);
        }

        /// <summary>
        /// Records pn, the state before a change, as one undo step; callers pass a clone taken
        /// earlier when the change has already happened.
        /// </summary>
        public void MaintainUndoRedoStack(PetriNet pn)
        {
            // The document is marked as changed even when the net is too large for undo.
            DocumentSaved = false;
            this.Text = documentName + "*";

            FormMain fm = this.MdiParent as FormMain;

            // Above the element limit no snapshot is stored and both undo and redo are disabled.
            if (Settings.Default.DisableUndoAfterElementNumber < pn.Elements.Count)
            {
                fm.EnableMenuItemEditUndo(false);
                fm.EnableMenuItemEditRedo(false);
                return;
            }
            if (UndoStack.Count >= UndoStack.Capacity)
                UndoStackExceeded = true;
            UndoStack.Push(pn);
            RedoStack.Clear();

            fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());
            fm.EnableMenuItemEditRedo(false);
        }

        /// <summary>
        /// Handles the selection changes, updates the UI fitting the actual selection.
        /// </summary>
        public void HandleSelectionChange()
        {
            EnableMenuItemEditCopyCutDelete(SelectedElements.Count > 0);
            // Reference candidates are rebuilt on every selection change and are only kept for a
            // single selected node.
            ReferenceNodeHelper.ReferenceNodes.Clear();
            // One element shows in the grid with its own properties, none shows the net itself,
            // and several show the grid's multi-object view.
            if (SelectedElements.Count == 1)
            {
                FillReferenceNodes();
                pgPropertyGrid.SelectedObject = SelectedElements[0];
                if (editHelperForm != null)
                {
                    editHelperForm.SetSelectedElement(SelectedElements[0]);
                }
            }
            else
            {
                if (editHelperForm != null)
                {
                    editHelperForm.SetVisibility(false);
                }
                if (SelectedElements.Count == 0)
                {
                    pgPropertyGrid.SelectedObject = this.pnPetriNet;
                }
                else
                {
                    pgPropertyGrid.SelectedObjects = SelectedElements.ToArray();
                }
            }
            pcDesign.Invalidate();
        }

        private void FillReferenceNodes()
        {
            // For a selected node, lists the nodes of the parent net and of each subnet that are
            // not yet referenced, keyed by net in the static ReferenceNodes table; the Place check
            // picks places or transitions.
            if (SelectedElements[0] is Node)
            {
                if (pnPetriNet.Parent != null)
                {
                    List<Node> nodes = pnPetriNet.Parent.GetNonReferencedNodes(SelectedElements[0] is Place);
                    ReferenceNodeHelper.ReferenceNodes.Add(pnPetriNet.Parent, nodes);
                }
                foreach (PetriNet n in pnPetriNet.Subnets)
                {
                    List<Node> nodes = n.GetNonReferencedNodes(SelectedElements[0] is Place);
                    ReferenceNodeHelper.ReferenceNodes.Add(n, nodes);
                }
            }
        }

        /// <summary>
        /// Enables or disables the Copy/Cut/Paste menu items.
        /// </summary>
        private void EnableMenuItemEditCopyCutDelete(bool bEnable)
        {
            mnuContextCopy.Enabled = bEnable;
            mnuContextCut.Enabled = bEnable;
            mnuContextDelete.Enabled = bEnable;

            // Properties is only enabled together with the other items; disabling leaves it as it
            // was.
            if (bEnable)
                mnuContextProperties.Enabled = SelectedElements.Count >= 1;

            if (bEnable)
            {
                // Looks for a bend point of a selected edge under the current mouse position, so
                // "Delete edge point" appears only after a right click on such a point; the found
                // edge also becomes the drag target.
                this.EdgeWithMovingEdgePoint = this.EdgeContainingEdgePoint(this.CurrMousePos, out this.MovingEdgePointIndex);
                this.mnuContextDeleteEdgePoint.Visible = (this.EdgeWithMovingEdgePoint != null);
            }
            else
            {
                this.mnuContextDeleteEdgePoint.Visible = false;
            }

            ((FormMain)this.MdiParent).EnableMenuItemEditCopyCutDelete(bEnable);
        }

        /// <summary>
        /// Deals with what action should perform when mouse button clicked on design area.
        /// </summary>
        private void pcDesign_MouseDown(object sender, MouseEventArgs e)
        {
            // Marks the press so the MouseMove that follows is ignored.
            FromMouseDown = true;

            // Focusing the panel moves the keyboard focus off the property grid, so key events
            // reach the form through KeyPreview.
            this.pnlDesign.Focus();
            CurrMousePos.X = e.X;
            CurrMousePos.Y = e.Y;

            // Refreshes the hover state at the exact press position before any decision below.
            RefreshCurrElementVariables(CurrMousePos);
            // In simulation mode clicks are handled only on MouseUp.
            if (appMode == AppMode.TokenGameSimulationMode)
                return;

            // Set when the Ctrl+edge branch has already taken the before-change snapshot, so the
            // move setup below does not replace it.
            bool undoSnapshotTaken = false;
            if (e.Button == MouseButtons.Left && DrawState == pnDrawState.dsSelect)
            {
                // The selection is updated first, because the drag decision below depends on
                // SelectedElements.
                ChangeElementSelection();
                // With grid alignment the anchor is the snapped press point, and
                // ActualMovingVector starts as the element's offset from its own nearest grid
                // point, so the first drag step also snaps the element. Example, 20-pixel grid:
                // node at (103,98), offset (3,-2); press at (105,99) gives anchor (100,100); mouse
                // at (121,99) gives step (17,2), putting the node at (120,100).
                if (Settings.Default.AlignToGrid && ElementTypeOnMousePos != pnElementType.etNothing)
                {
                    OrigMousePos = DesignGrid.GetNearestGridPoint(CurrMousePos);

                    if (ElementOnMousePos is Node)
                    {
                        Node node = ElementOnMousePos as Node;
                        Point nearestGridPoint = DesignGrid.GetNearestGridPoint(node.Coordinate);
                        ActualMovingVector.X = node.Coordinate.X - nearestGridPoint.X;
                        ActualMovingVector.Y = node.Coordinate.Y - nearestGridPoint.Y;
                    }
                    else if (ElementOnMousePos is Edge)
                    {
                        Edge edge = ElementOnMousePos as Edge;
                        int EdgeIndex = -1;

                        if (edge.IsEdgePoint(CurrMousePos, out EdgeIndex))
                        {
                            Point nearestGridPoint = DesignGrid.GetNearestGridPoint(edge.Points[EdgeIndex]);
                            ActualMovingVector.X = edge.Points[EdgeIndex].X - nearestGridPoint.X;
                            ActualMovingVector.Y = edge.Points[EdgeIndex].Y - nearestGridPoint.Y;
                        }
                        else
                        {
                            // A press on an edge away from its bend points starts with no offset.
                            ActualMovingVector.X = 0;
                            ActualMovingVector.Y = 0;
                        }
                    }
                }
                else
                {
                    // Without alignment the raw press point is the anchor and nothing is
                    // pre-applied.
                    OrigMousePos = CurrMousePos;
                    ActualMovingVector.X = 0;
                    ActualMovingVector.Y = 0;
                }
                // Ctrl on a transition rotates it at once with an undo entry; Ctrl on an edge away
                // from its points inserts a bend point at the press and makes it the point being
                // dragged.
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    switch (ElementTypeOnMousePos)
                    {
                        case pnElementType.etTransition:
                            if (ElementOnMousePos is Transition)
                            {
                                // Undohoz került.
                                MaintainUndoRedoStack();

                                (ElementOnMousePos as Transition).ChangeOrientation();
                            }
                            break;
                        case pnElementType.etEdge:
                            if (ElementOnMousePos is Edge)
                            {
                                // Undohoz csak akkor kerüljön, ha ténylegesen megtörtént a változtatás.
                                PetriNetOnMouseDown = this.pnPetriNet.Clone() as PetriNet;
                                // The snapshot is taken before the bend point is inserted, and
                                // MouseUp pushes it only if the mouse moved.
                                MousePosOnMouseDown = CurrMousePos;
                                undoSnapshotTaken = true;

                                Edge edge = ElementOnMousePos as Edge;
                                int EdgeIndex = -1;

                                if (! edge.IsEdgePoint(CurrMousePos, out EdgeIndex))
                                {
                                    // The new point is inserted at the hit segment's index, so its
                                    // index equals SegmentIndex. It is placed at the anchor, which
                                    // is snapped when alignment is on.
                                    int SegmentIndex = edge.GetSegmentIndex(CurrMousePos);
                                    edge.InsertEdgePoint(SegmentIndex, OrigMousePos);

                                    this.EdgeWithMovingEdgePoint = edge;
                                    this.MovingEdgePointIndex = SegmentIndex;
                                }
                            }
                            break;
                    }
                }
                else if ((ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    // Alt+click on a node toggles whether its name label is drawn.
                    if (ElementOnMousePos is Node)
                    {
                        (ElementOnMousePos as Node).NameVisible = !(ElementOnMousePos as Node).NameVisible;
                    }

                } else this.EdgeWithMovingEdgePoint = this.EdgeContainingEdgePoint(this.CurrMousePos, out this.MovingEdgePointIndex);

                // A press on an element with a non-empty selection starts a move; a press on empty
                // space starts a selection rectangle.
                if (SelectedElements.Count != 0 && ElementOnMousePos != null)
                {
                    // Undohoz kerüljön, ha ténylegesen megtörtént a mozgatás.
                    if (undoSnapshotTaken == false)
                    {
                        // Keeps the state before the drag; MouseUp pushes it only if the mouse
                        // moved.
                        PetriNetOnMouseDown = this.pnPetriNet.Clone() as PetriNet;
                        MousePosOnMouseDown = CurrMousePos;
                    }

                    DrawState = pnDrawState.dsMove;
                    SetAppropriateDesignCursor();
                }
                else
                {
                    // The rectangle is built by RefreshGumLine from OrigMousePos, which was set
                    // above.
                    DrawState = pnDrawState.dsSelectionRectangle;
                    pcDesign.Cursor = Cursors.Default;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click during edge drawing cancels the edge back to the waiting state and
                // removes the panel menu for this click.
                pnlDesign.ContextMenu = cmDesign;
                if (DrawState == pnDrawState.dsEdgeDrawing)
                {
                    DrawState = pnDrawState.dsEdge;
                    GumLinePoints.Clear();
                    pnlDesign.ContextMenu = null;
                }
                // A right click on empty space resets the tool and clears the selection.
                if (ElementTypeOnMousePos == pnElementType.etNothing)
                {
                    SetDefaultDrawingState();
                    HandleSelectionChange();
                }
                else
                {
                    // Ha az éppen kiválasztott elem nincs kiválasztva, akkor töröljük a kiválasztást, amúgy meghagyjuk.
                    if (ElementOnMousePos.Selected == false)
                    {
                        this.ClearAllSelection();
                        ElementOnMousePos.Selected = true;
                        SelectedElements.Add(ElementOnMousePos);
                        HandleSelectionChange();
                    }
                    // Re-run so the edge-point menu item reflects the point under the mouse at
                    // this click.
                    HandleSelectionChange();
                }
            }
            pcDesign.Invalidate();
            // Refresh paints at once, so the new selection is visible before the context menu
            // opens.
            pcDesign.Refresh();
        }

        /// <summary>
        /// Clears all selection of the actual Petri net's designer area.
        /// </summary>
        public void ClearAllSelection()
        {
            // Flags and list are cleared together so both keep holding the same elements.
            foreach (Element elem in SelectedElements)
                elem.Selected = false;
            SelectedElements.Clear();
            pcDesign.Invalidate();
        }

        /// <summary>
        /// Determines whether a given coordinate close enough to the border of the actual design area.
        /// </summary>
        /// <param name="Coord">The coordonate that should checked. (Can be the mouse position or a Point of an Element.)</param>
        /// <param name="SideSectorSize">The number of remained free pixels above or below the given coordinate during the check.</param>
        /// <returns>True if the given coord is close enough in between of the actual Petri net, else false.</returns>
        public bool SideOfDrawingArea(Point Coord, int SideSectorSize)
        {
            // True when the point is within SideSectorSize of an edge, counting the 5-pixel border
            // on the right and bottom. Example: width 805 and margin 15 give a usable X range from
            // 15 to 785.
            bool bResult = false;
            if (Coord.X < SideSectorSize || Coord.Y < SideSectorSize ||
                Coord.X > pcDesign.Width - 5 - SideSectorSize || Coord.Y > pcDesign.Height - 5 - SideSectorSize)
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Determines whether a given coordinate has positive coordinates.
        /// </summary>
        /// <param name="coord">The coordonate that should be checked.</param>
        /// <returns>True if both coordinates are positive, else false.</returns>
        public bool PositiveCoordinates(Point coord)
        {
            // Zero counts as not positive, so nothing can be added on the top row or left column.
            return coord.X > 0 && coord.Y > 0;
        }

        /// <summary>
        /// Returns by how much does the constant overflows the designer area dimentions divided by 2.
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="SideSectorSize"></param>
        /// <returns></returns>
        public int CoordinateOverflowY(Point coord, int SideSectorSize)
        {
            // Positive when the point lies past the bottom edge and border. Example: height 605, Y
            // 700 and margin 0 give 90, and the adding methods grow the area by 90 + 50.
            return coord.Y - pcDesign.Height - 5 - SideSectorSize;
        }

        public int CoordinateOverflowX(Point coord, int SideSectorSize)
        {
            // Horizontal counterpart: X minus width minus 5 minus margin.
            return coord.X - pcDesign.Width - 5 - SideSectorSize;
        }

        /// <summary>
        /// Checks if it's legal to add a place to the coordinates, and if so, it creates and adds it.
        /// Always executed: maintaining undo/redo stack, change of the default drawing state.
        /// This function also allows to create a new place on positive margins, grows design area.
        /// </summary>
        /// <param name="coord">The center coordinates of the place to be added.</param>
        /// <returns>The newly added Place object; null, if it was not added.</returns>
        public Place AddPlaceWithoutAreaCheck(Point coord)
        {
            // Skips the element-overlap and border checks that AddPlace applies; only zero or
            // negative coordinates are refused.
            if (PositiveCoordinates(coord))
            {
                // Snapshot before the add, so undo removes the place.
                MaintainUndoRedoStack();

                Place place = this.pnPetriNet.AddPlace(coord);

                // New places start with their name label hidden.
                place.NameVisible = false;

                // Without multi-adding the editor goes back to Select after one add.
                if (!MultipleElementAdding)
                {
                    SetDefaultDrawingState();
                }

                // A place beyond the current area grows it to include the place plus 50 pixels.
                if (CoordinateOverflowX(coord, 0) > 0)
                    GrowWidth(CoordinateOverflowX(coord, 0) + 50);

                if (CoordinateOverflowY(coord, 0) > 0)
                    GrowHeight(CoordinateOverflowY(coord, 0) + 50);

                return place;
            }
            else return null;
        }

        /// <summary>
        /// Checks if it's legal to add a coloured place to the coordinates, and if so, it creates and adds it.
        /// Always executed: maintaining undo/redo stack, change of the default drawing state.
        /// This function also allows to create a new place on positive margins, grows design area.
        /// </summary>
        /// <param name="coord">The center coordinates of the place to be added.</param>
        /// <returns>The newly added Place object; null, if it was not added.</returns>
        public ColouredPlace AddColouredPlaceWithoutAreaCheck(Point coord)
        {
            // Same checks and growth as for a plain place, using the coloured-place factory of the
            // net.
            if (PositiveCoordinates(coord))
            {
                MaintainUndoRedoStack();

                ColouredPlace place = this.pnPetriNet.AddColouredPlace(coord);

                place.NameVisible = false;

                if (!MultipleElementAdding)
                {
                    SetDefaultDrawingState();
                }

                if (CoordinateOverflowX(coord, 0) > 0)
                    GrowWidth(CoordinateOverflowX(coord, 0) + 50);

                if (CoordinateOverflowY(coord, 0) > 0)
                    GrowHeight(CoordinateOverflowY(coord, 0) + 50);

                return place;
            }
            else return null;
        }

        /// <summary>
        /// Checks if the mouse is above not a drawing area, and if so, it calls the AddPlaceWithoutAreaCheck method.
        /// </summary>
        /// <param name="coord">The center coordinates of the place to be added.</param>
        public void AddPlace(Point coord)
        {
            // Uses the area kind from the last mouse refresh, not the given point, so it is meant
            // for clicks on the design area.
            if (ElementAreaTypeOnMousePos == pnElementType.etNothing)
                AddPlaceWithoutAreaCheck(coord);
        }

        /// <summary>
        /// Checks if the mouse is above not a drawing area, and if so, it calls the AddColouredPlaceWithoutAreaCheck method.
        /// </summary>
        /// <param name="coord">The center coordinates of the place to be added.</param>
        public void AddColouredPlace(Point coord)
        {
            // Same mouse-area guard as AddPlace, for coloured places.
            if (ElementAreaTypeOnMousePos == pnElementType.etNothing)
                AddColouredPlaceWithoutAreaCheck(coord);
        }

        /// <summary>
        /// Checks if it's legal to add a transition to the coordinates, and if so, it creates and adds it.
        /// Always executed: maintaining undo/redo stack, change of the default drawing state.
        /// This function also allows to create a new transition on positive margins, grows design area.
        /// </summary>
        /// <param name="coord">The center coordinates of the transition to be added.</param>
        /// <returns>The newly added Transition object; null, if it was not added.</returns>
        public Transition AddTransitionWithoutAreaCheck(Point coord)
        {
            // Same rules as AddPlaceWithoutAreaCheck; the orientation comes from the settings'
            // default.
            if (PositiveCoordinates(coord))
            {
                MaintainUndoRedoStack();

                Transition transition = pnPetriNet.AddTransition(coord, (TransitionOrientation)(Settings.Default.DefaultTransitionOrientation));

                transition.NameVisible = false;

                if (!MultipleElementAdding)
                {
                    SetDefaultDrawingState();
                }

                if (CoordinateOverflowX(coord, 0) > 0)
                    GrowWidth(CoordinateOverflowX(coord, 0) + 50);

                if (CoordinateOverflowY(coord, 0) > 0)
                    GrowHeight(CoordinateOverflowY(coord, 0) + 50);

                return transition;
            }
            else return null;
        }

        /// <summary>
        /// Checks if it's legal to add a coloured transition to the coordinates, and if so, it creates and adds it.
        /// Always executed: maintaining undo/redo stack, change of the default drawing state.
        /// This function also allows to create a new transition on positive margins, grows design area.
        /// </summary>
        /// <param name="coord">The center coordinates of the transition to be added.</param>
        /// <returns>The newly added Transition object; null, if it was not added.</returns>
        public ColouredTransition AddColouredTransitionWithoutAreaCheck(Point coord)
        {
            // Coloured counterpart of AddTransitionWithoutAreaCheck, with the same orientation
            // default and area growth.
            if (PositiveCoordinates(coord))
            {
                MaintainUndoRedoStack();

                ColouredTransition transition = pnPetriNet.AddColouredTransition(coord, (TransitionOrientation)(Settings.Default.DefaultTransitionOrientation));

                transition.NameVisible = false;

                if (!MultipleElementAdding)
                {
                    SetDefaultDrawingState();
                }

                if (CoordinateOverflowX(coord, 0) > 0)
                    GrowWidth(CoordinateOverflowX(coord, 0) + 50);

                if (CoordinateOverflowY(coord, 0) > 0)
                    GrowHeight(CoordinateOverflowY(coord, 0) + 50);

                return transition;
            }
            else return null;
        }

        /// <summary>
        /// Checks if the mouse is above not a drawing area, and if so, it calls the AddTransitionWithoutAreaCheck method.
        /// </summary>
        /// <param name="coord">The center coordinates of the transition to be added.</param>
        public void AddTransition(Point coord)
        {
            // Adds only when the mouse is not inside another element's area.
            if (ElementAreaTypeOnMousePos == pnElementType.etNothing)
                AddTransitionWithoutAreaCheck(coord);
        }

        /// <summary>
        /// Checks if the mouse is above not a drawing area, and if so, it calls the AddColouredTransitionWithoutAreaCheck method.
        /// </summary>
        /// <param name="coord">The center coordinates of the transition to be added.</param>
        public void AddColouredTransition(Point coord)
        {
            // Adds only when the mouse is not inside another element's area.
            if (ElementAreaTypeOnMousePos == pnElementType.etNothing)
                AddColouredTransitionWithoutAreaCheck(coord);
        }

        /// <summary>
        /// Checks if it's legal to add a Coarse transition to the coordinates, and if so, it creates and adds it.
        /// Always executed: maintaining undo/redo stack, change of the default drawing state
        /// This function also allows to create a new place on positive margins, grows design area.
        /// </summary>
        /// <param name="coord">The center coordinates of the CoarseTransition to be added.</param>
        public void AddCoarseTransition(Point coord)
        {
            // Unlike the other adders, a coarse transition also needs a 15-pixel border margin,
            // and the area is not grown.
            if (ElementAreaTypeOnMousePos == pnElementType.etNothing && !SideOfDrawingArea(coord, 15))
            {
                MaintainUndoRedoStack();

                // The subnet is created first so the coarse transition can be attached to it.
                PetriNet net = pnPetriNet.AddSubnet();
                CoarseTransition coarseTransition = pnPetriNet.AddCoarseTransition(coord, net);

                coarseTransition.NameVisible = false;

                // The hierarchy gained a subnet, so the tree is rebuilt.
                RefreshNetHierarchyTree();

                if (!MultipleElementAdding)
                {
                    SetDefaultDrawingState();
                }
            }
        }

        #region Add edge
        /// <summary>
        /// Determines whether it's legal to put an edge start at the given coordinate, if so, adds it.
        /// </summary>
        /// <param name="coord">The location for the potential edge start.</param>
        public void AddEdgeStart(Point coord)
        {
            // Only node kinds can start an edge; a press on an edge or on empty space does
            // nothing.
            switch (ElementTypeOnMousePos)
            {
                case pnElementType.etPlace:
                case pnElementType.etTransition:
                case pnElementType.etCoarseTransition:
                case pnElementType.etColouredPlace:
                case pnElementType.etColouredTransition:
                    {
                        AddEdgeStart(ElementOnMousePos as Node);
                        break;
                    }
            }
        }

        public void AddEdgeStart(Node node)
        {
            if (node == null)
                return;

            // Remembers the start node and its kind; AddEdgeSection and the edge cursor check
            // legal targets against them.
            EdgeStartElementType = GetElementType(node);
            EdgeStartElement = node;
            DrawState = pnDrawState.dsEdgeDrawing;
            // The context menu is removed while drawing, so a right click cancels the edge instead
            // of opening the menu.
            pcDesign.ContextMenu = null;

            // Two points are added: the first stays on the start node's boundary and the last
            // follows the mouse; RefreshGumLine updates both.
            GumLinePoints.Add(node.GetIntersection(node.Coordinate));
            GumLinePoints.Add(node.GetIntersection(node.Coordinate));
        }

        /// <summary>
        /// Determines whether it's legal to put an edge end at the given coordinate, if so, adds it and adds a new GumLinePoint.
        /// </summary>
        public void AddEdgeSection()
        {
            // A click within 5 pixels of the border is ignored, and the edge stays in progress.
            if (!SideOfDrawingArea(GumLinePoints[GumLinePoints.Count - 1], 5))
            {
                // Legal pairs: a transition or coarse transition into a place, a coloured
                // transition or coarse transition into a coloured place, a place into a transition
                // or coarse transition, and a coloured place into a coloured transition.
                switch (ElementTypeOnMousePos)
                {
                    case pnElementType.etPlace:
                        if (EdgeStartElementType == pnElementType.etTransition || EdgeStartElementType == pnElementType.etCoarseTransition)
                        {
                            MaintainUndoRedoStack();
                            // Drops the boundary start point and the mouse-following end point,
                            // leaving only the bend points. Example: [start, b1, b2, mouse]
                            // becomes [b1, b2].
                            GumLinePoints.RemoveAt(0);
                            GumLinePoints.RemoveAt(GumLinePoints.Count - 1);

                            if (EdgeStartElementType == pnElementType.etTransition)
                            {
                                pnPetriNet.AddEdge(EdgeStartElement, (Node)ElementOnMousePos, GumLinePoints);
                            }
                            else if (EdgeStartElementType == pnElementType.etCoarseTransition)
                            {
                                // From a coarse transition no edge is drawn here; a reference to
                                // the target place is created inside the subnet with an outgoing
                                // visual edge.
                                pnPetriNet.CreateReferencePlaceInSubnet((Place)ElementOnMousePos,
                                    (CoarseTransition)EdgeStartElement, VisualEdge.VisualEdgeDirection.OnlyOut, GumLinePoints);
                            }
                            // A reference place that gains an input edge has its visual-edge
                            // direction recomputed.
                            if (ElementOnMousePos is ReferencePlace)
                            {
                                (ElementOnMousePos as ReferencePlace).RefreshVisualEdgeDirection();
                            }
                        }
                        break;
                    case pnElementType.etColouredPlace:
                        if (EdgeStartElementType == pnElementType.etColouredTransition || EdgeStartElementType == pnElementType.etCoarseTransition)
                        {
                            MaintainUndoRedoStack();
                            GumLinePoints.RemoveAt(0);
                            GumLinePoints.RemoveAt(GumLinePoints.Count - 1);

                            if (EdgeStartElementType == pnElementType.etColouredTransition)
                            {
                                // Coloured edges are created by their own net method.
                                pnPetriNet.AddColouredEdge(EdgeStartElement, (Node)ElementOnMousePos, GumLinePoints);
                            }
                        }
                        break;
                    case pnElementType.etTransition:
                        if (EdgeStartElementType == pnElementType.etPlace)
                        {
                            MaintainUndoRedoStack();

                            GumLinePoints.RemoveAt(0);
                            GumLinePoints.RemoveAt(GumLinePoints.Count - 1);
                            pnPetriNet.AddEdge(EdgeStartElement, (Node)ElementOnMousePos, GumLinePoints);
                        }
                        break;
                    case pnElementType.etColouredTransition:
                        if (EdgeStartElementType == pnElementType.etColouredPlace)
                        {
                            MaintainUndoRedoStack();

                            GumLinePoints.RemoveAt(0);
                            GumLinePoints.RemoveAt(GumLinePoints.Count - 1);
                            pnPetriNet.AddColouredEdge(EdgeStartElement, (Node)ElementOnMousePos, GumLinePoints);
                        }
                        break;
                    case pnElementType.etCoarseTransition:
                        if (EdgeStartElementType == pnElementType.etPlace)
                        {
                            MaintainUndoRedoStack();

                            GumLinePoints.RemoveAt(0);
                            GumLinePoints.RemoveAt(GumLinePoints.Count - 1);

                            ReferencePlace rp; VisualEdge ve;
                            // Into a coarse transition the place is referenced in the subnet with
                            // an incoming visual edge; rp and ve are the created reference and its
                            // visual edge.
                            pnPetriNet.CreateReferencePlaceInSubnet((Place)EdgeStartElement,
                                (CoarseTransition)ElementOnMousePos, VisualEdge.VisualEdgeDirection.OnlyIn, GumLinePoints, out rp, out ve);

                            // With Ctrl held the new reference can replace an existing place of
                            // the subnet; only places with no child or parent references are
                            // offered.
                            if ((ModifierKeys & Keys.Control) == Keys.Control)
                            {
                                FormSelectNodes selector = new FormSelectNodes("Select", "Select a place to connect in subnet.");

                                foreach (Element elem in (ElementOnMousePos as CoarseTransition).AttachedNet.Elements)
                                {
                                    Place place = elem as Place;
                                    if (place != null && !place.HasChildReferences() && !place.HasParentReference())
                                    {
                                        selector.AddNode(place, place.HierarchicalName);
                                    }
                                }
                                if (selector.ShowDialog(this) == DialogResult.OK)
                                {
                                    Place selected = selector.Result as Place;
                                    if (selected != null)
                                    {
                                        // The reference takes the chosen place's position, and the
                                        // chosen place's edges are moved onto it.
                                        rp.Coordinate = selected.Coordinate;

                                        // The edge lists are copied first, so the loops do not
                                        // enumerate collections that changing Source or Target may
                                        // alter.
                                        List<Edge> toDelete = new List<Edge>();
                                        toDelete.AddRange(selected.InputEdges);
                                        foreach (Edge e in toDelete)
                                        {
                                            e.Target = rp;
                                        }
                                        toDelete.Clear();
                                        toDelete.AddRange(selected.OutputEdges);
                                        foreach (Edge e in toDelete)
                                        {
                                            e.Source = rp;
                                        }
                                        // The edges of the selected place now belong to the reference, so the place is removed.
                                        selected.Kill();
                                        this.ForceRedraw();
                                    }
                                }

                            }
                            
                        }
                        break;
                    case pnElementType.etEdge:
                        // A click on empty space or on an edge fixes a bend point: the last point
                        // is duplicated, so the earlier copy stays put and the new last point
                        // keeps following the mouse.
                        GumLinePoints.Add(GumLinePoints[GumLinePoints.Count - 1]);
                        break;
                    case pnElementType.etNothing:
                        GumLinePoints.Add(GumLinePoints[GumLinePoints.Count - 1]);
                        break;
                }
                
                // A click on any node ends this edge attempt, legal or not. With multi-adding the
                // state is first set back to dsEdge, so SetDefaultDrawingState keeps the edge tool
                // ready for the next edge.
                if(ElementTypeOnMousePos != pnElementType.etEdge)
                {
                    if (this.ElementTypeOnMousePos != pnElementType.etNothing)
                    {
                        if (!MultipleElementAdding)
                        {
                            SetDefaultDrawingState();
                        }
                        else
                        {
                            DrawState = pnDrawState.dsEdge;
                            SetDefaultDrawingState();
                        }
                    }
                }

                if (ElementTypeOnMousePos != pnElementType.etNothing)
                {
                    // When either end is a reference place, its visual-edge direction is rebuilt
                    // by scanning every edge of the net: an edge leaving it sets "out" and an edge
                    // entering it sets "in".
                    if (ElementOnMousePos is ReferencePlace || EdgeStartElement is ReferencePlace)
                    {
                        ReferencePlace rp = null;
                        if (ElementOnMousePos is ReferencePlace)
                        {
                            rp = ElementOnMousePos as ReferencePlace;
                        }
                        else
                        {
                            rp = EdgeStartElement as ReferencePlace;
                        }
                        bool bIn = false, bOut = false;
                        foreach (Element elem in pnPetriNet.Elements)
                        {
                            if (elem is Edge)
                            {
                                if ((elem as Edge).Source == rp)
                                {
                                    bOut = true;
                                }
                                else if ((elem as Edge).Target == rp)
                                {
                                    bIn = true;
                                }
                            }
                        }
                        rp.VisualEdge.SetDirection(bIn, bOut);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an Edge between two Node object.
        /// </summary>
        public void AddEdgeBetweenElements(Node source, Node target)
        {
            // Adds an edge with no bend points and takes no undo snapshot.
            pnPetriNet.AddEdge(source, target, new List<Point>());
        }

        /// <summary>
        /// Adds the given amount of token(s) to a place at the mouse position.
        /// </summary>
        /// <param name="number">The amount of the tokens that should be added, can be negative.</param>
        public void AddToken(int number)
        {
            // Only plain places take tokens here; any other element under the mouse does nothing.
            switch (ElementTypeOnMousePos)
            {
                case pnElementType.etPlace:
                    MaintainUndoRedoStack();

                    (ElementOnMousePos as Place).InitialTokenCount += number;

                    if (!MultipleElementAdding)
                    {
                        SetDefaultDrawingState();
                    }

                    // The place becomes the only selection so the property grid shows the new
                    // token count.
                    ClearAllSelection();
                    ElementOnMousePos.Selected = true;
                    SelectedElements.Add(ElementOnMousePos);
                    pgPropertyGrid.SelectedObject = this.ElementOnMousePos;
                    pgPropertyGrid.Refresh();
                    pcDesign.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Sets the designer state to default state (dsSelect).
        /// </summary>
        public void SetDefaultDrawingState()
        {
            // In multiple-adding mode the current tool and draw state are kept; only the rubber
            // line and the selection are reset, so an edge being drawn goes back to its start.
            if (!MultipleElementAdding)
            {
                // Checking the Select button runs rbPointer_CheckedChanged, which also sets
                // DrawState and ends multi-adding.
                rbPointer.Checked = true;
                DrawState = pnDrawState.dsSelect;
            }
            else if (DrawState == pnDrawState.dsEdgeDrawing)
                DrawState = pnDrawState.dsEdge;

            SetAppropriateDesignCursor();
            GumLinePoints.Clear();

            // Selection is cleared and the grid, menus and edge-point item are refreshed in every
            // case.
            ClearAllSelection();
            HandleSelectionChange();
            pcDesign.Invalidate();
        }
		#endregion
        #endregion

        #region Status bar logics        
        /// <summary>
        /// Handles the tooltips and the surrounding panel's helper text refresh.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void RefreshStatusBarAndTooltips(Point coord)
        {
            // Coordinates and the hovered element always go to the main window's status bar.
            FormMain fmMain = (FormMain)this.MdiParent;
          
            fmMain.SetStatusBarCoord(coord);
            fmMain.SetStatusBarObject(ElementOnMousePos);

            // TOOLTIP
            if (ElementOnMousePos != null && ElementOnMousePos != PrevElementOnMousePos && Settings.Default.ToolTipsEnabled)
            {
                // Blank tooltip text turns the tooltip off rather than showing an empty box.
                string tooltip = ElementOnMousePos.ToolTipText;
                if(string.IsNullOrWhiteSpace(tooltip))
                {
                    ttElementToolTip.Active = false;
                    return;
                }

                ttElementToolTip.Active = true;

                // The text is set only when it differs from what is already registered for the
                // picture box.
                if (ttElementToolTip.GetToolTip(this.pcDesign) != tooltip)
                {
                    ttElementToolTip.SetToolTip(this.pcDesign, tooltip);
                }
            }
            else
            {
                // Leaving every element, an unchanged hover, or tooltips being disabled in the
                // settings all turn the tooltip off.
                ttElementToolTip.Active = false;
            }
        }

        /// <summary>
        /// Highlights the current element, and de-highlights the previous one.
        /// </summary>
        public void HighlightCurrentElement()
        {
            // Only the first check after the hovered element changes toggles the flags: the old
            // element loses its highlight and the new one gains it.
            if (ElementOnMousePos != PrevElementOnMousePos)
            {
                if (PrevElementOnMousePos != null)
                    PrevElementOnMousePos.Highlighted = false;
                if (ElementOnMousePos != null)
                    ElementOnMousePos.Highlighted = true;
                PrevElementOnMousePos = ElementOnMousePos;
            }
        }

        /// <summary>
        /// Sets the information about the element if merely any is on the given position.
        /// </summary>
        public void RefreshCurrElementVariables(Point coord)
        {
            // Two lookups are needed: the exact element under the point, used for edges, tokens
            // and selection, and the element whose area holds it, used to block node placement too
            // close to another node.
            this.ElementOnMousePos = pnPetriNet.GetElement(coord);
            this.ElementTypeOnMousePos = GetElementType(this.ElementOnMousePos);
            this.ElementAreaOnMousePos = pnPetriNet.GetElementArea(coord);
            this.ElementAreaTypeOnMousePos = GetElementType(this.ElementAreaOnMousePos);
        }
        #endregion

        #region Design area cursors
        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to Place.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStatePlace(Point coord)
        {
            // Uses the same 15-pixel margin as node placement; element kinds without a case leave
            // the cursor unchanged.
            if (SideOfDrawingArea(coord, 15))
            {
                pcDesign.Cursor = DesignCursorNoPlace;
            }
            else switch (ElementAreaTypeOnMousePos)
                {
                    case pnElementType.etPlace:
                    case pnElementType.etTransition:
                    case pnElementType.etEdge:
                        pcDesign.Cursor = DesignCursorNoPlace;
                        break;
                    case pnElementType.etNothing:
                        pcDesign.Cursor = DesignCursorPlace;
                        break;
                }
        }

        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to Transition.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStateTransition(Point coord)
        {
            // Near the border the no-place cursor is shown in transition mode too.
            if (SideOfDrawingArea(coord, 15))
            {
                pcDesign.Cursor = DesignCursorNoPlace;
            }
            else switch (ElementAreaTypeOnMousePos)
                {
                    case pnElementType.etPlace:
                    case pnElementType.etTransition:
                    case pnElementType.etEdge:
                        pcDesign.Cursor = DesignCursorNoTransition;
                        break;
                    case pnElementType.etNothing:
                        pcDesign.Cursor = DesignCursorTransition;
                        break;
                }
        }

        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to Edge.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStateEdge(Point coord)
        {
            // Any node kind can start an edge; empty space, edges and edge points cannot.
            switch (ElementTypeOnMousePos)
            {
                case pnElementType.etPlace:
                case pnElementType.etTransition:
                case pnElementType.etCoarseTransition:
                case pnElementType.etColouredPlace:
                case pnElementType.etColouredTransition:
                    pcDesign.Cursor = DesignCursorEdge;
                    break;
                case pnElementType.etNothing:
                case pnElementType.etEdge:
                case pnElementType.etEdgePoint:
                    pcDesign.Cursor = DesignCursorNoEdge;
                    break;
            }
        }

        /// <summary>
        /// Determines whether a given coordinate is above a rectangle defined with Points of the GumLinePoints attribute.
        /// </summary>
        /// <param name="p">The point to be checked.</param>
        /// <returns>True if contained, else false.</returns>
        private bool InGumLineArea(Point p)
        {
            // Widens the fixed segments with a 10-pixel pen. The loop stops before the segment
            // that follows the mouse, so with [start, b1, mouse] only start-b1 is tested.
            if (GumLinePoints.Count < 2)
                return false;

            try
            {
                SolidBrush s = new SolidBrush(Color.Black);

                Pen p1 = new Pen(s, 10);

                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                for (int i = 0; i < GumLinePoints.Count - 2; i++)
                    gp.AddLine(GumLinePoints[i], GumLinePoints[i + 1]);
                gp.Widen(p1);
                p1.Dispose();

                s.Dispose();

                bool result = gp.IsVisible(p);
                gp.Dispose();
                return result;
            }
            catch (Exception er)
            {
                // A failure is reported through the feedback dialog and counts as outside the
                // line.
                Feedback.FeedbackQuestion(er.Message + "@InGumLineArea");
                return false;
            }
        }

        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to EdgeDrawing.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStateEdgeDrawing(Point coord)
        {
            // Mirrors the legal plain place and transition pairs of AddEdgeSection; coloured and
            // coarse targets keep the previous cursor.
            if (SideOfDrawingArea(coord, 5))
            {
                pcDesign.Cursor = DesignCursorNoEdge;
            }
            else switch (ElementTypeOnMousePos)
                {
                    case pnElementType.etPlace:
                        if (EdgeStartElementType == pnElementType.etPlace)
                            pcDesign.Cursor = DesignCursorNoEdge;
                        else pcDesign.Cursor = DesignCursorEdge;
                        break;
                    case pnElementType.etTransition:
                        if (EdgeStartElementType == pnElementType.etPlace)
                            pcDesign.Cursor = DesignCursorEdge;
                        else pcDesign.Cursor = DesignCursorNoEdge;
                        break;
                    case pnElementType.etEdge:
                        pcDesign.Cursor = DesignCursorNoEdge;
                        break;
                    case pnElementType.etNothing:
                        // Over empty space, a point on the edge's own fixed segments shows the
                        // no-edge cursor.
                        if (InGumLineArea(coord))
                            pcDesign.Cursor = DesignCursorNoEdge;
                        else pcDesign.Cursor = DesignCursorEdge;
                        break;
                }

        }

        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to Token.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStateToken(Point coord)
        {
            // Only plain places accept tokens in the cursor logic; other kinds keep the previous
            // cursor.
            switch (ElementTypeOnMousePos)
            {
                case pnElementType.etPlace:
                    pcDesign.Cursor = DesignCursorToken;
                    break;
                case pnElementType.etNothing:
                case pnElementType.etTransition:
                case pnElementType.etEdge:
                    pcDesign.Cursor = DesignCursorNoToken;
                    break;
            }
        }

        /// <summary>
        /// Sets the appropriate design cursor if the drawing state is set to Select.
        /// </summary>
        /// <param name="coord">The coordination used for the grid orientation detection.</param>
        public void SetDesignCursorDrawStateSelect(Point coord)
        {
            // The cursor previews what a press will do: a move cursor over selected elements, and
            // a rotate cursor over a transition when Ctrl is held.
            switch (ElementTypeOnMousePos)
            {
                case pnElementType.etPlace:
                    if (ElementOnMousePos.Selected)
                        pcDesign.Cursor = Cursors.SizeAll;
                    else pcDesign.Cursor = Cursors.Default;
                    break;
                case pnElementType.etTransition:
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                        pcDesign.Cursor = DesignCursorRotate;
                    else if (ElementOnMousePos.Selected)
                        pcDesign.Cursor = Cursors.SizeAll;
                    else pcDesign.Cursor = Cursors.Default;
                    break;
                case pnElementType.etEdge:
                    if (ElementOnMousePos.Selected)
                    {
                        Edge selectedEdge = ElementOnMousePos as Edge;
                        int indexEdgePoint = -1;

                        // On a selected edge, a bend point or no Ctrl means a drag; Ctrl away from
                        // the points shows the up-arrow, since Ctrl+press inserts a bend point
                        // there.
                        if (selectedEdge.IsEdgePoint(coord, out indexEdgePoint))
                            pcDesign.Cursor = Cursors.SizeAll;
                        else if ((ModifierKeys & Keys.Control) != Keys.Control)
                            pcDesign.Cursor = Cursors.SizeAll;
                        else pcDesign.Cursor = Cursors.UpArrow;
                        break;
                    }
                    else
                    {
                        pcDesign.Cursor = Cursors.Default;
                        break;
                    }
                case pnElementType.etNothing:
                    pcDesign.Cursor = Cursors.Default;
                    break;
            }
        }
        #endregion

        #region Element drawing surface logics

        /// <summary>
        /// Refreshes the gum line's position, acording to the actual mouse position and the actual drawing state.
        /// </summary>
        public void RefreshGumLine(Point coord)
        {
            switch (DrawState)
            {
                case pnDrawState.dsEdgeDrawing:
                    // The last point follows the snapped mouse, and the first point is recomputed
                    // where the start node's boundary meets the line towards point 1, which is the
                    // first bend point or the mouse.
                    GumLinePoints[GumLinePoints.Count - 1] = DesignGrid.GetNearestGridPoint(coord);
                    GumLinePoints[0] = EdgeStartElement.GetIntersection(GumLinePoints[1]);
                    break;
                case pnDrawState.dsSelectionRectangle:
                    // The far corner is kept within the picture box's size and position.
                    if (coord.X > pcDesign.Width - 1) coord.X = pcDesign.Width - 1;
                    if (coord.X < pcDesign.Left) coord.X = pcDesign.Left;

                    if (coord.Y > pcDesign.Height - 1) coord.Y = pcDesign.Height - 1;
                    if (coord.Y < pcDesign.Top) coord.Y = pcDesign.Top;

                    // Rebuilds the five corners each move. Example: anchor (100,50), mouse
                    // (40,120) gives (100,50), (40,50), (40,120), (100,120), (100,50).
                    GumLinePoints.Clear();
                    Point p = new Point();
                    p = OrigMousePos; GumLinePoints.Add(OrigMousePos);
                    p.X = coord.X; GumLinePoints.Add(p);
                    p.Y = coord.Y; GumLinePoints.Add(p);
                    p.X = OrigMousePos.X; GumLinePoints.Add(p);
                    GumLinePoints.Add(OrigMousePos);
                    break;
            }
        }

        /// <summary>
        /// Forms the selection to follow the element selected by mouse click.
        /// </summary>
        public void ChangeElementSelection()
        {

            // Rules: empty space clears unless Shift is held; an unselected element is added,
            // replacing the selection unless Shift is held; a selected element is removed with
            // Shift and otherwise kept with the whole selection, so it can be dragged.
            if (ElementOnMousePos == null)
            {
                if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                    ClearAllSelection();
            }
            else if (!ElementOnMousePos.Selected)
            {
                if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                    ClearAllSelection();

                ElementOnMousePos.Selected = true;
                SelectedElements.Add(ElementOnMousePos);
            }
            else
            {
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    ElementOnMousePos.Selected = false;
                    SelectedElements.Remove(ElementOnMousePos);
                }
            }
            HandleSelectionChange();
        }

        /// <summary>
        /// Deals with the design cursor settings when a key is pressed.
        /// </summary>
        private void FormChild_KeyDown(object sender, KeyEventArgs e)
        {
            // The cursor depends on Ctrl (rotate or insert point), so it is refreshed on key
            // presses as well as on mouse moves.
            SetDesignCursor();
        }

       /// <summary>
        /// Deals with the design cursor settings when a key is not pressed.
        /// </summary>
       private void FormChild_KeyUp(object sender, KeyEventArgs e)
        {
            SetDesignCursor();

            // Shortcuts act only with a selection and Ctrl held; each takes one undo snapshot.
            if (SelectedElements.Count > 0 && e.Control)
            {
                // Ctrl + Direction: Text alignment change
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ||
                    e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    MaintainUndoRedoStack();
                    // South is the starting value; each arrow key sets its own direction in the
                    // switch.
                    Directions AlignTo = Directions.South;
                    switch (e.KeyCode)
                    {
                        case Keys.Up:       AlignTo = Directions.North; break;
                        case Keys.Down:     AlignTo = Directions.South; break;
                        case Keys.Left:     AlignTo = Directions.West; break;
                        case Keys.Right:    AlignTo = Directions.East; break;
                    }
                    foreach (Element elem in SelectedElements)
                        if (elem is Node) (elem as Node).TextAlign = AlignTo;
                    e.Handled = true;
                    ForceRedraw();
                }
                // Ctrl + +/- : Token/Weight change
                if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract)
                {
                    // Keys.Add and Keys.Subtract are the numeric-keypad plus and minus keys.
                    MaintainUndoRedoStack();
                    int change = 0;
                    if (e.KeyCode == Keys.Add) change = 1;
                    else if (e.KeyCode == Keys.Subtract) change = -1;
                    foreach (Element elem in SelectedElements)
                    {
                        // Visual edges are skipped, and weights stay at least 1. Example: weight 1
                        // minus 1 would give 0, so it stays 1.
                        if (elem is Edge && !(elem is VisualEdge))
                        {
                            if ((elem as Edge).Weight + change > 0)
                                (elem as Edge).Weight += change;
                        }
                        else if (elem is Place)
                        {
                            (elem as Place).InitialTokenCount += change;
                        }
                    }
                    e.Handled = true;
                    ForceRedraw();
                }
            }
        }


        /// <summary>
        /// Maintains the selection state in the case of undo/redo.
        /// </summary>
        private void MaintainSelectedElements()
        {
            // After undo or redo the list would still hold objects of the replaced net, so it is
            // rebuilt from the Selected flags stored in the restored net.
            SelectedElements.Clear();
            foreach (Element elem in pnPetriNet.Elements)
                if (elem.Selected) SelectedElements.Add(elem);
            HandleSelectionChange();
        }

        /// <summary>
        /// Removes the highlighting in the case of undo/redo.
        /// </summary>
        private void ClearHighlighting()
        {
            // Snapshots may hold highlight flags from when they were taken, so all are cleared
            // after a restore.
            foreach (Element elem in pnPetriNet.Elements)
                if (elem.Highlighted)
                    elem.Highlighted = false;
        }

        /// <summary>
        /// Restores the latest actual version of the Petri net.
        /// </summary>
        public void Undo()
        {
            // The net with the snapshot's Id is looked up in the current hierarchy and pushed to
            // redo, and the snapshot then becomes the shown net.
            PetriNet LastState = UndoStack.Pop();
            PetriNet Root = pnPetriNet;
            while (Root.Parent != null) Root = Root.Parent;
            pnPetriNet = GetPetriNetById(Root, LastState.Id);

            RedoStack.Push(pnPetriNet);
            FormMain fm = this.MdiParent as FormMain;
            fm.EnableMenuItemEditRedo(RedoStack.ElementAvailable());

            pnPetriNet = LastState;
            fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());
            // An edge being drawn is abandoned, since its start node belongs to the replaced net.
            if (DrawState == pnDrawState.dsEdgeDrawing)
                SetDefaultDrawingState();

            // The document counts as saved only when every change has been undone, the undo
            // stack never reached capacity and no save came after a change. Otherwise older states
            // may no longer be reachable, or differ from the file, so an empty stack no longer
            // means "as on disk".
            DocumentSaved = !UndoStackExceeded && !UndoStack.ElementAvailable();
            this.Text = documentName + (DocumentSaved ? "" : "*") ;

            // Highlights are cleared before the selection is rebuilt, and the tree is refreshed
            // because the restored state may have other subnets.
            ClearHighlighting();
            MaintainSelectedElements();
            RefreshNetHierarchyTree();
            pcDesign.Invalidate();
        }

        /// <summary>
        /// Restores the earliest actual version of the Petri net in case of an undo call before.
        /// </summary>
        public void Redo()
        {
            // Mirror of Undo: the current version of the net with that Id goes onto the undo stack
            // and the redo state is shown.
            PetriNet LastState = RedoStack.Pop();
            PetriNet Root = pnPetriNet;
            while (Root.Parent != null) Root = Root.Parent;
            pnPetriNet = GetPetriNetById(Root, LastState.Id);

            UndoStack.Push(pnPetriNet);
            FormMain fm = this.MdiParent as FormMain;
            fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());

            pnPetriNet = LastState;
            fm.EnableMenuItemEditRedo(RedoStack.ElementAvailable());
            if (DrawState == pnDrawState.dsEdgeDrawing)
                SetDefaultDrawingState();

            // A redone change always counts as unsaved.
            DocumentSaved = false;
            this.Text = documentName + "*";

            // Same clean-up as Undo: highlights, selection, tree and repaint.
            ClearHighlighting();
            MaintainSelectedElements();
            RefreshNetHierarchyTree();
            pcDesign.Invalidate();
        }

        /// <summary>
        /// Creates a deep copy of the selected elements.
        /// </summary>
        private List<Element> CloneSelectedElements()
        {
            // The binary round trip deep-copies the list and every object its serializable fields
            // reach. References inside the graph are kept, so a copied edge points at the copy of
            // a node copied with it.
            List<Element> copies;
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binFormatter = new BinaryFormatter();

            binFormatter.Serialize(memStream, SelectedElements);

            // Do the seek operation since we reuse the memStream
            memStream.Position = 0;

            copies = (List<Element>)binFormatter.Deserialize(memStream);

            // The deserialized copies are independent of the stream, so it can be closed here.
            memStream.Close();

            return copies;
        }

        /// <summary>
        /// Added function, for the case if copy operation allowed, but cut not.
        /// </summary>
        /// <param name="bCopy">True if copy, false if cut.</param>
        public void CopyToClipboard(bool bCopy)
        {
            // Does nothing without a selection. The orphan-edge check may add end nodes, drop
            // edges or cancel the copy.
            if (SelectedElements.Count == 0) return;

            if (!CheckOrphanEdgesCopy(bCopy)) return;
            

            // Highlight flags are cleared before cloning so the copies do not carry them.
            foreach (Element elem in SelectedElements)
                elem.Highlighted = false;
            pcDesign.Invalidate();

            List<Element> clonedElements = CloneSelectedElements();
            // The second argument of SetDataObject keeps the data on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(new DataObject(DataFormats.GetFormat(PetriNetElementsFormatName).Name, clonedElements), true);

           
            ((FormMain)this.MdiParent).EnableMenuItemEditPaste(true);
            // The context menu's Paste item follows the main menu's.
            EnableContextMenuItemEditPaste(true);
        }

        /// <summary>
        /// Enables or disables the context menu Paste menu item.
        /// </summary>
        /// <param name="bEnable">True for enable, false for disable.</param>
        public void EnableContextMenuItemEditPaste(bool bEnable)
        {
            this.mnuContextPaste.Enabled = bEnable;
        }

        /// <summary>
        /// Checks if there is any Custom clipboard format on the clipboard.
        /// </summary>
        /// <param name="RetrievedObject">The IDataObject object that represents the data placed on the clipboard.</param>
        /// <returns>True if a Custom clipboard format found, else false.</returns>
        private bool InCorrectFormat(IDataObject RetrievedObject)
        {
            // Scans every offered format name for the custom one.
            bool bResult = false;

            foreach (string format in RetrievedObject.GetFormats())
            {
                if (format == PetriNetElementsFormatName)
                    bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Determines whether the elements of the list intersects eachother.
        /// </summary>
        /// <param name="Elements">The list of elements that 3 reserved pixel around its perimeter should checked.</param>
        /// <returns>True if the given list of elements don't intersects eachother, else returns with false.</returns>
        private bool ValidLocation(List<Element> Elements)
        {
            // Pasted nodes need a 15-pixel border margin and no overlap with any node's drawing
            // area; pasted edge points need 5 pixels and no overlap with any element's area.
            foreach (Element elem in Elements)
            {
                if (elem is Node)
                {
                    Node cur = elem as Node;
                    if (SideOfDrawingArea(cur.Coordinate, 15) || InElementDrawingArea(cur.Coordinate))
                        return false;
                }
                if (elem is Edge)
                {
                    Edge cur = elem as Edge;
                    for (int i = 0; i < cur.Points.Count; i++)
                    {
                        Point p = cur.Points[i];
                        if (SideOfDrawingArea(p, 5) || InElementArea(p))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a rectangle that fits exactly to the border of an element group.
        /// </summary>
        /// <param name="Elements">The elements of which group's outer perimeter we are looking for.</param>
        /// <returns>The polygon that exactly covers the elements' group.</returns>
        private Rectangle GetElementsRectangle(List<Element> Elements)
        {
            // The bounding box covers node centres and edge points; the flags record whether each
            // extreme came from a node.
            int Left = Int32.MaxValue, Top = Int32.MaxValue, Right = Int32.MinValue, Bottom = Int32.MinValue;
            bool LeftNode = true, RightNode = true, TopNode = true, BottomNode = true;

            foreach (Element elem in Elements)
            {
                if (elem is Node)
                {
                    Node cur = elem as Node;
                    if (cur.Coordinate.X < Left) { Left = cur.Coordinate.X; LeftNode = true; }
                    if (cur.Coordinate.X > Right) { Right = cur.Coordinate.X; RightNode = true; }
                    if (cur.Coordinate.Y < Top) { Top = cur.Coordinate.Y; TopNode = true; }
                    if (cur.Coordinate.Y > Bottom) { Bottom = cur.Coordinate.Y; BottomNode = true; }
                }
                if (elem is Edge)
                {
                    Edge cur = elem as Edge;
                    for (int i = 0; i < cur.Points.Count; i++)
                    {
                        Point p = cur.Points[i];
                        if (p.X < Left) { Left = p.X; LeftNode = false; }
                        if (p.X > Right) { Right = p.X; RightNode = false; }
                        if (p.Y < Top) { Top = p.Y; TopNode = false; }
                        if (p.Y > Bottom) { Bottom = p.Y; BottomNode = false; }
                    }
                }
            }
            // Extremes set by a node get 15 pixels of padding and those set by an edge point get
            // 5. Example: nodes at (50,40) and (200,90) and an edge point at (220,60) give (35,25)
            // to (225,105), so size 190 by 80.
            Left -= (LeftNode ? 15 : 5);
            Top -= (TopNode ? 15 : 5);
            Right += (RightNode ? 15 : 5);
            Bottom += (BottomNode ? 15 : 5);

            Point Loc = new Point(Left, Top);
            Size Sz = new Size(Right - Left, Bottom - Top);

            return new Rectangle(Loc, Sz);
        }

        /// <summary>
        /// Expands the design surface areas X and Y for height and width measured from its start.
        /// </summary>
        /// <param name="ClipboardElements">The elements, of which rectangle we are calculation the needed design area.</param>
        private void ExpandDesignSurface(List<Element> ClipboardElements)
        {
            // Widens the area to the clipboard group's width and adds height so the space below
            // the net's lowest extent fits the group. Example: height 605, net box ending at 525,
            // group height 200 gives 605 + (200 - 80) = 725.
            Rectangle ClipboardRect = GetElementsRectangle(ClipboardElements);
            Rectangle PetriNetRect = GetElementsRectangle(pnPetriNet.Elements);

            if (ClipboardRect.Width > pcDesign.Width)
                pcDesign.Width += ClipboardRect.Width - pcDesign.Width;

            int OccupiedHeight = PetriNetRect.Top + PetriNetRect.Height;
            int FreeHeight = pcDesign.Height - OccupiedHeight;
            pcDesign.Height += ClipboardRect.Height - FreeHeight;
        }

        /// <summary>
        /// Finds valid (non-overlapping) location for the given elements as a whole group.
        /// </summary>
        /// <param name="ClipboardElements">The list of elements that we are looking for a valid location.</param>
        /// <returns>True if a place found for the group on the design area, else false.</returns>
        private bool FindValidLocation(List<Element> ClipboardElements)
        {
            // Tries grid positions row by row from the first node's snapped position, moving the
            // whole group so that node lands on each candidate point, until ValidLocation accepts
            // it.
            bool Valid = false;
            Point p = new Point();
            Node ClipboardNode = ClipboardElements[FirstNodeElementIndex(ClipboardElements)] as Node;

            int MaxY = pcDesign.Height - 15;
            int MaxX = pcDesign.Width - 15;
            Point Loc = new Point(ClipboardNode.Coordinate.X, ClipboardNode.Coordinate.Y);
            Loc = DesignGrid.GetNearestGridPoint(Loc);

            for (int y = Loc.Y; y < MaxY; y += DesignGrid.GridHeight)
            {
                for (int x = Loc.X; x < MaxX; x += DesignGrid.GridWidth)
                {
                    // The vector is computed from the node's current position, which changes on
                    // each try, so each move lands the node exactly at (x,y).
                    p.X = x - ClipboardNode.Coordinate.X;
                    p.Y = y - ClipboardNode.Coordinate.Y;
                    MoveElements(ClipboardElements, p);
                    if (ValidLocation(ClipboardElements))
                    {
                        Valid = true;
                        break;
                    }
                }
                if (Valid) break;
            }
            // When nothing fits, the elements stay at the last position tried.
            return Valid;
        }

        /// <summary>
        /// Determines the index of the first Node type element in the list.
        /// </summary>
        /// <param name="Elements">A list of elements, of which we are looking for the first Node type element.</param>
        /// <returns>The index of the first Node type element in the list.</returns>
        private int FirstNodeElementIndex(List<Element> Elements)
        {
            // Returns Elements.Count when the list has no node.
            int i = 0;
            while ((i < Elements.Count) && (!(Elements[i] is Node)))
                i++;
            return i;
        }

        /// <summary>
        /// Tries to move the given element(s) (used normally when pasting something) to a location 
        /// that will always be checked to make sure there is no overlapping happens after the move.
        /// </summary>
        /// <param name="ClipboardElements"></param>
        /// <returns>True if no overlapping occures during the pasting, else false.</returns>
        private bool MoveClipboardElementsToValidLocation(List<Element> ClipboardElements)
        {
            // The first try puts the first node at (15,15) from the top-left of the visible part,
            // snapped. Example: scrolled 300 to the right, the target is (315,15) before snapping.
            Node n = ClipboardElements[FirstNodeElementIndex(ClipboardElements)] as Node;
            Point loc = new Point(15, 15);
            // MoveElements would move an edge point cached by the context menu instead.
            EdgeWithMovingEdgePoint = null;

            loc.Y += pnlDesign.VerticalScroll.Value;
            loc.X += pnlDesign.HorizontalScroll.Value;

            loc = DesignGrid.GetNearestGridPoint(loc);

            Point vector = new Point(loc.X - n.Coordinate.X, loc.Y - n.Coordinate.Y);
            MoveElements(ClipboardElements, vector);

            if (!(ValidLocation(ClipboardElements)))
            {
                // If no grid position fits, the user may let the area grow and the search runs
                // again; No or Cancel ends the paste.
                if (!FindValidLocation(ClipboardElements))
                {
                    string msg = "Not enough room to paste clipboard content. Would you like to expand design surface?";
                    string capt = "No room to paste";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;

                    if (MessageBox.Show(this, msg, capt, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        ExpandDesignSurface(ClipboardElements);
                        FindValidLocation(ClipboardElements);
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null and no coarse transition for a root net, since only a net with a parent can
        /// be duplicated as a subnet, of the given parent or else as a sibling. Nodes are copied in
        /// a first pass so that the second pass can map each edge's ends through the old-to-new
        /// dictionary.
        /// </summary>
        public PetriNet MakeCopyOfNet(PetriNet pn, Dictionary<string, Element> customReferences, out CoarseTransition ct, PetriNet parent = null)
        {
            if (pn.Parent == null)
            {
                ct = null;
                return null;
            }

            // The dictionary maps original Ids to elements that replace them as reference parents
            // in the copy.
            if (customReferences == null) customReferences = new Dictionary<string, Element>();

            // The copy is a new subnet under the given parent, or else beside the original; its
            // coarse transition starts at (10,10) and callers move it.
            PetriNet newNet = (parent ?? pn.Parent).AddSubnet();
            ct = newNet.Parent.AddCoarseTransition(new Point(10,10), newNet);
             
            // The tree is rebuilt as soon as the new subnet exists.
            RefreshNetHierarchyTree();

            // Maps each copied original node to its copy; the edge pass uses it to connect the
            // copies.
            Dictionary<Element, Element> copies = new Dictionary<Element, Element>();

            // OrderBy is stable and sorts false before true, so coarse transitions come last,
            // after the places and transitions of this level have copies.
            foreach (Element elem in pn.Elements.OrderBy(e => e is CoarseTransition))
            {
                if (elem is Edge) continue;
                // A reference place is recreated in the new subnet through the new coarse
                // transition, with the old visual edge's direction and points. Its parent is the
                // replacement registered under the old parent's Id, or else the original parent.
                if (elem is ReferencePlace)
                {
                    VisualEdge ve;
                    ReferencePlace rp;
                    VisualEdge oldVe = (elem as ReferencePlace).VisualEdge;
                    Element Reference;
                    if (!(customReferences.TryGetValue((elem as ReferencePlace).ReferenceParent.Id, out Reference)))
                    {
                        Reference = (elem as ReferencePlace).ReferenceParent;
                    }
                    newNet.Parent.CreateReferencePlaceInSubnet(Reference as Place, ct, oldVe.Direction, oldVe.Points, out rp, out ve);
                    rp.Coordinate = (elem as Node).Coordinate;
                    rp.CopyAttributesFromOtherPlace(elem as Place);
                    copies.Add(elem, rp);

                    continue;
                }
                if (elem is CoarseTransition)
                {
                    CoarseTransition nestedCopy;
                    // Nested coarse transitions are copied recursively into the new net, after
                    // its nodes, so references to this level's places point to their copies.
                    // Their inner nodes are not added to this level's dictionary.
                    Dictionary<string, Element> nestedReferences = new Dictionary<string, Element>(customReferences);
                    // The indexer overwrites, so this level's copies take precedence over entries
                    // from outer levels with the same Id.
                    foreach (KeyValuePair<Element, Element> copied in copies) nestedReferences[copied.Key.Id] = copied.Value;
                    MakeCopyOfNet((elem as CoarseTransition).AttachedNet, nestedReferences, out nestedCopy, newNet);
                    nestedCopy.Coordinate = (elem as CoarseTransition).Coordinate;
                    continue;
                }
                if (elem is Transition)
                {
                    // Clones into the new net, copies attributes and position, then adds the
                    // clone.
                    Transition newTransition = elem.Clone(newNet) as Transition;
                    newTransition.CopyAttributesFromOtherTransition(elem as Transition);
                    newTransition.Coordinate = (elem as Transition).Coordinate;
                    newNet.AddTransition(newTransition);
                    copies.Add(elem, newTransition);
                    continue;
                }
                if (elem is Place)
                {
                    // Places get the same clone, copy and add steps as transitions.
                    Place newPlace = elem.Clone(newNet) as Place;
                    newPlace.CopyAttributesFromOtherPlace(elem as Place);
                    newPlace.Coordinate = (elem as Place).Coordinate;
                    newNet.AddPlace(newPlace);
                    copies.Add(elem, newPlace);
                    continue;
                }
            }
            // Visual edges of nested coarse transitions were made with their copies.
            foreach (Element elem in pn.Elements)
            {
                // Visual edges are skipped here, because creating reference places already made
                // them.
                if (elem is Edge && !(elem is VisualEdge))
                {
                    Edge cloned = elem.Clone(newNet) as Edge;
                    Element source, target;
                    copies.TryGetValue((elem as Edge).Source, out source);
                    copies.TryGetValue((elem as Edge).Target, out target);
                    cloned.Source = source as Node;
                    cloned.Target = target as Node;
                    cloned.CopyAttributesFromOtherEdge(elem as Edge);
                    newNet.AddEdge(cloned);
                    // Edges attached to a reference place change its visual direction, so both
                    // ends are refreshed.
                    if (cloned.Source is ReferencePlace) (cloned.Source as ReferencePlace).RefreshVisualEdgeDirection();
                    if (cloned.Target is ReferencePlace) (cloned.Target as ReferencePlace).RefreshVisualEdgeDirection();
                    continue;
                }
            }

            return newNet;
        }

        /// <summary>
        /// Inserts the elements from clipboard into the Petri net as new ones.
        /// </summary>
        public void PasteFromClipboard()
        {
            Cursor = Cursors.WaitCursor;

            DataFormats.Format PetriNetFormat = DataFormats.GetFormat(PetriNetElementsFormatName);

            IDataObject RetrievedObject = Clipboard.GetDataObject();

            // Without the custom format there is nothing to paste.
            if (!InCorrectFormat(RetrievedObject))
            {
                Cursor = Cursors.Default;
                return;
            }

            List<Element> Elements = (List<Element>)RetrievedObject.GetData(PetriNetFormat.Name);

            // The pasted elements are first placed in free space; a refusal ends the paste before
            // the net changes.
            if (!MoveClipboardElementsToValidLocation(Elements))
            {
                Cursor = Cursors.Default;
                return;
            }
            // Coarse transitions can only be pasted into the net they came from in the same
            // document, which is compared by the root net's GuID.
            foreach (Element elem in Elements)
            {
                if (elem is CoarseTransition)
                {
                    if (elem.ContainingNet.Id != this.pnPetriNet.Id)
                    {
                        MessageBox.Show("You mustn't paste Coarse Transitions to different subnets.");
                        Cursor = Cursors.Default;
                        return;
                    }
                    if (elem.ContainingNet.GetRootNet().GuID != this.pnPetriNet.GetRootNet().GuID)
                    {
                        MessageBox.Show("You mustn't paste Coarse Transitions to an other window.");
                        Cursor = Cursors.Default;
                        return;
                    }

                }
            }
            // One undo entry covers the whole paste, taken before any change.
            MaintainUndoRedoStack();
            // Existing elements are deselected, so afterwards only the pasted elements are
            // selected.
            foreach (Element el in pnPetriNet.Elements)
                if (el.Selected) el.Selected = false;
            SelectedElements.Clear();

            // Undohoz került.
            pnRootNet = pnPetriNet.GetRootNet();

            // Maps a pasted element to the element that replaces it in this net; the edge pass
            // rewires edge ends through it.
            Dictionary<Element, Element> substitutes = new Dictionary<Element, Element>();

            // Registers pasted nodes by Id so references inside copied subnets point at the pasted
            // copies instead of the originals.
            Dictionary<string, Element> customReferences = new Dictionary<string, Element>();
            foreach (Element e in Elements)
            {
                if (e.Id != null && e is Node) customReferences.Add(e.Id, e);
            }

            // Pass one handles reference places. If the original parent lives in this net or
            // cannot be found in this net's parent, the reference becomes an ordinary place.
            // Otherwise a fresh reference to the same parent is created here. The dictionary
            // records the substitution for edge rewiring.
            foreach (Element elem in Elements)
            {
                if (elem is Node)
                {
                    if ((elem as Node).HasParentReference())
                    {
                        Node foundNode;
                        // Looks up the original node by the pasted element's Id anywhere in this
                        // document.
                        pnRootNet.GetNodeById(elem.Id, out foundNode);
                        if (elem is Place)
                        {
                            ReferencePlace rp; VisualEdge ve;
                            if ((elem as ReferencePlace).ReferenceParent.ContainingNet.Id == this.pnPetriNet.Id || foundNode == null
                                || foundNode.ReferenceParent == null || foundNode.ReferenceParent.ContainingNet != this.pnPetriNet.Parent)
                            {
                                // The reference is turned into an ordinary place with the same
                                // attributes and position.
                                Place p = new Place(this.pnPetriNet);
                                p.CopyAttributesFromOtherPlace(elem as Place);
                                p.Coordinate = (elem as Place).Coordinate;
                                this.pnPetriNet.AddPlace(p);

                                p.Selected = true;
                                SelectedElements.Add(p);
                                substitutes.Add(elem, p);
                            }
                            else
                            {
                                // A new reference to the same parent place is made through the
                                // coarse transition that owns this net, with no visual-edge points
                                // or direction yet.
                                pnPetriNet.Parent.CreateReferencePlaceInSubnet(foundNode.ReferenceParent as Place,
                                    this.pnPetriNet.Parent.FindCoarseTransition(this.pnPetriNet),
                                    VisualEdge.VisualEdgeDirection.None, new List<Point>(), out rp, out ve);
                                // The pasted object only serves as the dictionary key; it gets
                                // this net and a new Id but is not added.
                                elem.ContainingNet = this.pnPetriNet;
                                elem.GetNewID();
                                substitutes.Add(elem, rp);
                               
                                rp.Selected = true;
                                SelectedElements.Add(rp);
                            }
                        }
                    }
                    else if ((elem as Node).HasChildReferences())
                    {
                        (elem as Node).DeleteChildReferences();
                    }
                }
            }

            // Remaining nodes that were not replaced and are not visual join this net with new
            // Ids; edges are left for the last pass.
            foreach (Element elem in Elements)
            {
                if ((!(substitutes.ContainsKey(elem))) && (!(elem is VisualNode)) && (!(elem is Edge)))
                {
                    elem.ContainingNet = this.pnPetriNet;
                    elem.GetNewID();
                    this.pnPetriNet.SafeAdd(elem);

                    elem.Selected = true;
                    SelectedElements.Add(elem);
                }
            }

            // For each pasted coarse transition the original is found by Id, its subnet is copied
            // with the pasted references, and the new coarse transition takes the pasted position.
            foreach (Element elem in Elements)
            {
                if (elem is  CoarseTransition)
                {
                    CoarseTransition copiedCT;
                    Node foundNode;
                    pnRootNet.GetNodeById(elem.Id, out foundNode);
                    if (foundNode == null)
                    {
                        MessageBox.Show("Cannot make copy of a CT in other file/window.");
                        Cursor = Cursors.Default;
                        return;
                    }
                    MakeCopyOfNet((foundNode as CoarseTransition).AttachedNet, customReferences, out copiedCT);
                    copiedCT.Coordinate = (elem as CoarseTransition).Coordinate;
                    copiedCT.Selected = true;
                    copiedCT.NameVisible = false;
                    SelectedElements.Add(copiedCT);
                    continue;
                }
            }

            // Edges are added last. Ends that were replaced are rewired through the dictionary;
            // the other ends already point at the pasted node objects, because serialization kept
            // the references.
            foreach (Element elem in Elements)
            {
                if (!(elem is CoarseTransition) && elem is Edge &&(! (elem is VisualEdge)))
                {
                    if (substitutes.ContainsKey((elem as Edge).Source))
                    {
                        Element temp;
                        substitutes.TryGetValue((elem as Edge).Source, out temp);
                        (elem as Edge).Source = temp as Node;
                    }
                    if (substitutes.ContainsKey((elem as Edge).Target))
                    {
                        Element temp;
                        substitutes.TryGetValue((elem as Edge).Target, out temp);
                        (elem as Edge).Target = temp as Node;
                    }
                    elem.ContainingNet = this.pnPetriNet;
                    elem.GetNewID();
                    this.pnPetriNet.SafeAdd(elem);

                    elem.Selected = true;
                    SelectedElements.Add(elem);
                }
            }

            // Runs once all edges exist, so each pasted transition's input and output edges can be
            // gathered.
            foreach (Element elem in Elements)
            {
                if (elem is Transition)  (elem as Transition).MaintainIOEdges();
            }
            pcDesign.Invalidate();

            RefreshNetHierarchyTree();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Selects all elements in the design area.
        /// </summary>
        public void SelectAll()
        {
            // The list is rebuilt from scratch while every element's flag is set, so list and
            // flags agree.
            SelectedElements.Clear();
            foreach (Element elem in pnPetriNet.Elements)
            {
                elem.Selected = true;
                SelectedElements.Add(elem);
            }
            HandleSelectionChange();
            pcDesign.Invalidate();
        }
        #endregion
        #region _OtherEvents_
        private void FormChild_Activated(object sender, EventArgs e)
        {
        }

        private void mnuContextCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard(true);
        }

        private void mnuContextPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void mnuContextSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// An orphan edge is a selected edge whose source or target is not selected. The settings
        /// decide whether to ask, add the ends (Yes) or drop those edges (No); bCopy only changes
        /// the wording.
        /// </summary>
        private bool CheckOrphanEdgesCopy(bool bCopy)
        {
            List<Node> OrphanNodes = new List<Node>();
            List<Edge> OrphanEdges = new List<Edge>();
            foreach (Element elem in SelectedElements)
            {
                if (elem is Edge)
                { 
                    Edge tmp = elem as Edge;

                    // Edges with a missing end are reported through the feedback dialog and not
                    // counted as orphans.
                    if (tmp.Source == null || tmp.Target == null)
                    {
                        Feedback.FeedbackQuestion("Null error @ CheckOrphanEdgesCopy, errcode: 321");
                    }
                    else
                    {
                        if (!tmp.Source.Selected)
                        {
                            if (!OrphanNodes.Contains(tmp.Source)) 
                                OrphanNodes.Add(tmp.Source);
                            if (!OrphanEdges.Contains(tmp))
                                OrphanEdges.Add(tmp);
                        }
                        if (!tmp.Target.Selected)
                        {
                            if (!OrphanNodes.Contains(tmp.Target)) 
                                OrphanNodes.Add(tmp.Target);
                            if (!OrphanEdges.Contains(tmp))
                                OrphanEdges.Add(tmp);
                        }
                    }
                }
            }
            if (OrphanNodes.Count > 0)
            {
                // Cancel stays the answer if the setting matches no listed case.
                DialogResult dr = DialogResult.Cancel;

                switch ((OrphanEdgesOperationExecute)Settings.Default.OrphanEdgesCutCopy)
                {
                    case OrphanEdgesOperationExecute.Yes:
                        dr = DialogResult.Yes;
                        break;
                    case OrphanEdgesOperationExecute.No:
                        dr = DialogResult.No;
                        break;
                    case OrphanEdgesOperationExecute.Ask:
                        string msg = string.Empty;

                        if (bCopy)
                        {
                            msg = "There are edges that's source or target element is not to be copied. Would you like to copy these end points also? " +
                                "Choose \"Yes\" to copy end points, \"No\" to do not copy edges either, \"Cancel\" to cancel the operation.";
                        }
                        else
                        {
                            msg = "There are edges that's source or target element is not to be cut. Would you like to cut these end points also? " +
                                "Choose \"Yes\" to cut end points, \"No\" to do not cut edges either, \"Cancel\" to cancel the operation.";
                        }

                        string capt = "Edge becoming orphan";
                        MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;

                        dr = MessageBox.Show(this, msg, capt, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        break;
                }
                switch (dr)
                {
                    case DialogResult.Yes:
                        // Yes: the missing end nodes join the selection, so the copy is complete.
                        foreach (Node n in OrphanNodes)
                        {
                            SelectedElements.Add(n);
                            n.Selected = true;
                        }
                        break;
                    case DialogResult.No:
                        // No: the orphan edges leave the selection; if nothing remains, the
                        // operation is treated as cancelled.
                        foreach (Edge e in OrphanEdges)
                        {
                            e.Selected = false;
                            SelectedElements.Remove(e);
                        }
                        if (SelectedElements.Count == 0)
                        {
                            return false;
                        }
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds unselected edges that touch a selected node. Yes adds them to the selection; No
        /// keeps those nodes and their edges by deselecting the nodes. Example: place P joined to T
        /// by an unselected edge E; Yes deletes E with P, No leaves P in place.
        /// </summary>
        private bool CheckOrphanEdgesDelete(bool bDelete)
        {
            List<Edge> OrphanEdges = new List<Edge>();
            List<Node> NodesWithOrphanEdges = new List<Node>();

            foreach (Element elem in SelectedElements)
            {
                if (elem is Node)
                { 
                    Node tmp = elem as Node;
                    foreach (Element elemTemp in pnPetriNet.Elements)
                    {
                        if (elemTemp is Edge)
                        {
                            Edge tmpEdge = elemTemp as Edge;
                            if (!tmpEdge.Selected)
                            {
                                if (tmpEdge.Source == tmp || tmpEdge.Target == tmp)
                                {
                                    if (!OrphanEdges.Contains(tmpEdge))
                                        OrphanEdges.Add(tmpEdge);
                                    if (!NodesWithOrphanEdges.Contains(tmp))
                                        NodesWithOrphanEdges.Add(tmp);
                                }
                            }
                        }
                    }
                }
            }
            if (OrphanEdges.Count > 0)
            {
                DialogResult dr = DialogResult.Cancel;

                switch ((OrphanEdgesOperationExecute)Settings.Default.OrphanEdgesDelete)
                {
                    case OrphanEdgesOperationExecute.Yes:
                        dr = DialogResult.Yes;
                        break;
                    case OrphanEdgesOperationExecute.No:
                        dr = DialogResult.No;
                        break;
                    case OrphanEdgesOperationExecute.Ask:
                        string msg = string.Empty;

                        if (bDelete)
                        {
                            msg = "There are edges that's source or target element is to be deleted. Would you like to delete these edges also? " +
                                "Choose \"Yes\" to delete these edges, \"No\" to do not delete end points either, \"Cancel\" to cancel the operation.";
                        }
                        else
                        {
                            msg = "There are edges that's source or target element is to be cut. Would you like to cut these edges also? " +
                                "Choose \"Yes\" to cut these edges, \"No\" to do not cut end points either, \"Cancel\" to cancel the operation.";
                        }

                        string capt = "Edge becoming orphan";
                        MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;

                        dr = MessageBox.Show(this, msg, capt, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        break;
                }
                switch (dr)
                {
                    case DialogResult.Yes:
                        foreach (Edge e in OrphanEdges)
                        {
                            e.Selected = true;
                            SelectedElements.Add(e);
                        }
                        break;
                    case DialogResult.No:
                        foreach (Node n in NodesWithOrphanEdges)
                        {
                            n.Selected = false;
                            SelectedElements.Remove(n);
                        }
                        if (SelectedElements.Count == 0)
                        {
                            return false;
                        }
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }
            return true;
        }

        public void DeleteSelectedElements()
        {
            // The orphan check may widen or shrink the selection, or cancel the delete.
            if (!CheckOrphanEdgesDelete(true)) return;

            // Undohoz került.
            MaintainUndoRedoStack();

            foreach (Element elem in SelectedElements)
            {
                // Each element is removed by its own Kill method.
                elem.Kill();
            }
            SelectedElements.Clear();
            HandleSelectionChange();
            this.pcDesign.Invalidate();

            // Deleting a coarse transition changes the hierarchy, so the tree is rebuilt.
            RefreshNetHierarchyTree();
        }

        private void mnuContextDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedElements();
        }

        private void mnuContextDeleteEdgePoint_Click(object sender, EventArgs e)
        {
            // The edge and index were set when the right click opened the menu; the undo entry is
            // taken first.
            this.MaintainUndoRedoStack();

            // Ha mégegyszer törlünk, akkor sincs probléma, hiszen a lista nem lesz üres.
            if (this.EdgeWithMovingEdgePoint != null)
            {
                this.EdgeWithMovingEdgePoint.DeleteEdgePoint(this.MovingEdgePointIndex);
            }
            this.pcDesign.Invalidate();
        }

        /// <summary>
        /// The orphan checks for deleting and copying run first; a cancel in either cuts nothing.
        /// The copy uses the already-adjusted selection, and the deletion supplies the single
        /// undo entry.
        /// </summary>
        public void CutSelectedElements()
        {
            if (!CheckOrphanEdgesDelete(false)) return;

            if (!CheckOrphanEdgesCopy(false)) return;

            // Undohoz a törlés kerüljön.
            CopyToClipboard(false);
            DeleteSelectedElements();
        }

        private void mnuContextCut_Click(object sender, EventArgs e)
        {
            CutSelectedElements();
        }

        #region ElementProperties
        private bool ValidPropertyValueChange(PropertyValueChangedEventArgs e, out string message)
        {
            throw new Exception("ValidPropertyValueChange -- elavult metódus használata.");
        }

        public void SignalPetriNetChanged()
        {
            // Null when undo is off for large nets; then only the refresh and redraw happen.
            if (pnPropertyGridLastNet != null)
            {
                // Pushes the state captured before the edit, then captures the new state as the
                // baseline for the next edit.
                this.MaintainUndoRedoStack(this.pnPropertyGridLastNet);
                pnPropertyGridLastNet = this.pnPetriNet.Clone() as PetriNet;
            }
            RefreshPropertyGrids();
            ForceRedraw();
        }

        private void pgPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (pnPropertyGridLastNet != null)
            {
                // Same scheme as SignalPetriNetChanged: the baseline taken when the grid's
                // selection changed becomes the undo state.
                this.MaintainUndoRedoStack(this.pnPropertyGridLastNet);
                pnPropertyGridLastNet = this.pnPetriNet.Clone() as PetriNet;
            }
            RefreshPropertyGrids();
            ForceRedraw();
            // A renamed net or element can change the tree labels, which show net names.
            if (e.ChangedItem.Label == "Name")
                RefreshNetHierarchyTree();


        }

        private void UpdateReferenceNode(Node node, GridItem gridItem)
        {
        }

        /// <summary>
        /// Adds net to the tree.
        /// </summary>
        /// <param name="pnet">Actual net.</param>
        void AddNetNodes(TreeNodeCollection nodes, PetriNet pnet)
        {
            // Recursive: each tree node's Tag holds its net, and tvHierarchy_AfterSelect reads it
            // back.
            TreeNode node = nodes.Add(pnet.Name);
            node.Tag = pnet;
            if (pnet == pnPetriNet)
            {
                // Selecting the shown net's node raises AfterSelect, whose ChangeVisibleNet call
                // returns at once for the same net.
                tvHierarchy.SelectedNode = node;
            }
            foreach (PetriNet subnet in pnet.Subnets)
            {
                AddNetNodes(node.Nodes, subnet);
            }
        }

        /// <summary>
        /// Depth-first search from pnet through its subnets; null if no net has the Id.
        /// </summary>
        PetriNet GetPetriNetById(PetriNet pnet, string id)
        {
            if (pnet.Id == id)
                return pnet;
            foreach (PetriNet subnet in pnet.Subnets)
            {
                PetriNet ret = GetPetriNetById(subnet, id);
                if (ret != null) return ret;
            }
            return null;
        }

        public PetriNet GetActualNet()
        {
            return pnPetriNet;
        }

        /// <summary>
        /// Refreshes hierarchy tree.
        /// </summary>
        private void RefreshNetHierarchyTree()
        {
            // Rebuilt from the root every time, so the tree follows subnet additions, deletions
            // and renames.
            tvHierarchy.Nodes.Clear();

            PetriNet RootNet = pnPetriNet.GetRootNet();
            AddNetNodes(tvHierarchy.Nodes, RootNet);
            tvHierarchy.ExpandAll();
        }

        /// <summary>
        /// Refreshes property grids.
        /// </summary>
        public void RefreshPropertyGrids()
        {
            // Null entries are dropped before each refresh pass.
            propForms.RemoveAll(f => { return f == null; });
            foreach (FormElementProperties formElementProperties in propForms)
            {
                formElementProperties.RefreshData();
            }
            pgPropertyGrid.Refresh();
        }

        /// <summary>
        /// Sets property form's visibility.
        /// </summary>
        /// <param name="visible">Visibility memo.</param>
        void SetPropFormsVisible(bool visible)
        {
            propForms.RemoveAll(f => { return f == null; });
            try
            {
                foreach (FormElementProperties formElementProperties in propForms)
                {
                    if(formElementProperties != null)
                        formElementProperties.Visible = visible;
                }
            }
            catch (Exception)
            {
                // Bezárt PropertyForm-ot ellenőrizzük, amikor ilyet próbálunk cselekedni. Ez a hiba nem összetévesztendő a
                // normális bezárással, azzal nem volt baj.
            }
            // The parent of an MDI child is the MDI client area, which takes the focus after the
            // property windows change visibility.
            this.Parent.Focus();
        }

        private void mnuContextProperties_Click(object sender, EventArgs e)
        {
            pgPropertyGrid.Focus();

            this.HandleSelectionChange();

            // Opens a separate property window for the selection, tracked in propForms so it is
            // refreshed after edits and hidden in simulation mode.
            if (SelectedElements.Count == 1)
            {
                FormElementProperties f = new FormElementProperties(this);
                f.SetSelectedObject(SelectedElements[0]);
                f.Show(this);
                propForms.Add(f);
            }
            else
            {
                FormElementProperties f = new FormElementProperties(this);
                f.SetSelectedObjects(SelectedElements.ToArray());
                f.Show(this);
                propForms.Add(f);
            }
        }

        private void pcDesign_DoubleClick(object sender, EventArgs e)
        {
            // Double clicks do nothing in simulation mode.
            if (appMode == AppMode.TokenGameSimulationMode)
                return;

            pgPropertyGrid.Focus();
            this.HandleSelectionChange();

            // Re-reads the element under the last mouse position before deciding what the double
            // click opens.
            RefreshCurrElementVariables(CurrMousePos);

            if (ElementOnMousePos is CoarseTransition)
            {
                // The flag makes the following MouseUp skip, so the click does not also act in the
                // subnet.
                this.wasDoubleClick = true;
                ChangeVisibleNet((ElementOnMousePos as CoarseTransition).AttachedNet);
                if (DrawState == pnDrawState.dsEdgeDrawing)
                    DrawState = pnDrawState.dsEdge;
            }
            else if (ElementOnMousePos is Node) 
            { 
                // For a node, the property grid's "Name" row is selected by climbing to the root
                // grid item and searching down from it.
                pgPropertyGrid.Focus();
                GridItem gridItem = pgPropertyGrid.SelectedGridItem;
                while (gridItem.Parent != null)
                    gridItem = gridItem.Parent;
                SelectPropertyGridItem("Name", gridItem);
            }
            else if (ElementOnMousePos is Edge) 
            { 
                pgPropertyGrid.Focus();
                GridItem gridItem = pgPropertyGrid.SelectedGridItem;
                while (gridItem.Parent != null)
                    gridItem = gridItem.Parent;
                // For an edge, the "Weight" row is selected the same way.
                SelectPropertyGridItem("Weight", gridItem);
            }
        }

        private void SelectPropertyGridItem(string label, GridItem root)
        {
            // Depth-first search by label through nested grid items.
            foreach (GridItem item in root.GridItems)
            {
                if (item.Label == label)
                {
                    item.Select();
                    return;
                }
                else if (item.GridItems.Count > 0)
                {
                    SelectPropertyGridItem(label, item);
                }
            }
        }
        #endregion

        public void ResizeToolbox()
        {
            // Center style: fixed sizes, with the two half-width columns meeting in the middle of
            // the group and Select centred above them.
            if (toolboxResizeStyle == ToolboxButtonsResizeStyle.Center)
            {
                this.rbPointer.Width = 160;
                this.rbPlace.Width = 80;
                this.rbEdge.Width = 80;
                this.rbTransition.Width = 80;
                this.rbToken.Width = 80;

                this.rbPointer.Left = this.gbToolbox.Width/2 - this.rbPointer.Width/2;
                this.rbPlace.Left = this.gbToolbox.Width / 2 - this.rbPlace.Width;
                this.rbEdge.Left = this.gbToolbox.Width / 2 - this.rbEdge.Width;
                this.rbTransition.Left = this.gbToolbox.Width / 2;
                this.rbToken.Left = this.gbToolbox.Width / 2;
            }
            else
            {
                // Stretch style: Select fills the width minus 16-pixel margins and each column
                // takes half of it. Example: group width 193 gives Select 161 and halves of 80;
                // since 80 + 80 < 161, the right column becomes 81.
                this.rbPointer.Left = 16;
                this.rbPlace.Left = 16;
                this.rbEdge.Left = 16;
                
                this.rbPointer.Width = this.gbToolbox.Width - this.rbPointer.Left - 16;
     
                this.rbPlace.Width = this.rbPointer.Width / 2;
                this.rbEdge.Width = this.rbPointer.Width / 2;
                this.rbTransition.Left = this.rbPlace.Right;
                this.rbTransition.Width = this.rbPointer.Width / 2;
                this.rbToken.Left = this.rbEdge.Right;
                this.rbToken.Width = this.rbPointer.Width / 2;

                if (this.rbPlace.Width + this.rbTransition.Width < this.rbPointer.Width)
                {
                    this.rbTransition.Width++;
                    this.rbToken.Width++;
                }
            }
        }

        private void gbToolbox_Resize(object sender, EventArgs e)
        {
            ResizeToolbox();
        }

        /// <summary>
        /// Disables Delete in the context menu and copy, cut and delete in the main menu.
        /// </summary>
        private void EnableMenuItemDelete(bool bEnable)
        {
            this.mnuContextDelete.Enabled = bEnable;
            ((FormMain)this.MdiParent).EnableMenuItemEditCopyCutDelete(bEnable);
        }

        private void pgPropertyGrid_Enter(object sender, EventArgs e)
        {
            // While the grid has focus, deleting and cutting elements is off.
            EnableMenuItemDelete(false);
        }        
        
        private void pgPropertyGrid_Leave(object sender, EventArgs e)
        {
            // Leaving the grid re-enables the items unless the window has started closing.
            if (this.ChildFormClosed == false)
            {
                EnableMenuItemDelete(true);
            }
        }
        private void pcDesign_MouseLeave(object sender, EventArgs e)
        {
            ((FormMain)this.MdiParent).ClearStatusBarCoordAndDescription();
            // Highlights are cleared once the mouse leaves the design area.
            foreach (Element elem in this.pnPetriNet.Elements)
            {
                if (elem.Highlighted)
                    elem.Highlighted = false;
            }
            pcDesign.Invalidate();
        }

        private void FormChild_Load(object sender, EventArgs e)
        {
            // The caption is set from the document name on first show.
            this.Text = this.documentName;

            if (!fromOpen)
            {
                // The extra 5 pixels cover the Fixed3D border, so the usable area matches the
                // configured size. GetDesignAreaAttributes and SetDesignAreaSize apply the same 5
                // pixels.
                pcDesign.Width = Settings.Default.DefaultWidth + 5;
                pcDesign.Height = Settings.Default.DefaultHeight + 5;
            }

            // Applies the pane visibility and edit-helper settings.
            ReloadSettings();
            tcTokenGame.SelectedIndex = Settings.Default.DefaultTokenGameMode;
            // The tick box accepts 0.05 to 60 seconds, and NumericUpDown throws
            // ArgumentOutOfRangeException for a setting outside that range.
            nudTickInterval.Value = (decimal)Settings.Default.DefaultTickInterval;
            defaultLargeScaleIterationCount = Settings.Default.DefaultLargeScaleIterationCount;

            pgPropertyGrid.SelectedObject = pnPetriNet;
            // The tick handler is attached here.
            timer.Tick += timer_Tick;
            // Each menu item's text is the element name, which cmOtherElements_Select matches
            // against.
            cmOtherElements.MenuItems.Add(new MenuItem(CoarseTransition.ElementName(), cmOtherElements_Select));
            cmOtherElements.MenuItems.Add(new MenuItem(ColouredTransition.ElementName, cmOtherElements_Select));
            cmOtherElements.MenuItems.Add(new MenuItem(ColouredPlace.ElementName, cmOtherElements_Select));
        }

        private void cmOtherElements_Select(object sender, EventArgs e)
        {
            bool bDone = true;
            // The cases must match the ElementName texts added in FormChild_Load; any other text
            // falls back to the Select tool.
            switch ((sender as MenuItem).Text)
            {
                case "Coarse transition":
                    DrawState = pnDrawState.dsCoarseTransition;
                    break;
                case "Coloured transition":
                    DrawState = pnDrawState.dsColouredTransition;
                    break;
                case "Coloured place":
                    DrawState = pnDrawState.dsColouredPlace;
                    break;
                default:
                    rbOtherElements.Checked = false;
                    rbPointer.Checked = true;
                    bDone = false;
                    break;
            }
            if (bDone)
            {
                // The button shows its Tag prefix plus the chosen kind, for example "Other:
                // Coloured place".
                rbOtherElements.Text = rbOtherElements.Tag + (sender as MenuItem).Text;
                SetAppropriateDesignCursor();
                GumLinePoints.Clear();
            }
        }

        /// <summary>
        /// Sets the appropriate design area cursor for the current mouse position.
        /// </summary>
        private void SetAppropriateDesignCursor()
        {
            // Chooses the cursor from the state alone; SetDesignCursor refines it for the mouse
            // position at the next move.
            switch (DrawState)
            {
                case pnDrawState.dsPlace:
                case pnDrawState.dsColouredPlace:
                    pcDesign.Cursor = DesignCursorPlace;
                    break;
                case pnDrawState.dsTransition:
                case pnDrawState.dsCoarseTransition:
                case pnDrawState.dsColouredTransition:
                    pcDesign.Cursor = DesignCursorTransition;
                    break;
                case pnDrawState.dsEdge:
                    pcDesign.Cursor = DesignCursorEdge;
                    break;
                case pnDrawState.dsToken:
                    pcDesign.Cursor = DesignCursorToken;
                    break;
                case pnDrawState.dsMove:
                    pcDesign.Cursor = Cursors.SizeAll;
                    break;
                default: 
                    pcDesign.Cursor = Cursors.Default;
                    break;
            }
        }
        #endregion

        #region Save/Open data
        /// <summary>
        /// Saves the actual Petri net to the predefined path.
        /// </summary>
        public void SavePetriNet()
        {
            // A document without a path goes through the Save As dialog.
            if (documentPath == "")
                SavePetriNetAs();
            else SavePetriNetAs(documentPath);
        }
        /// <summary>
        /// Saves the actual Petri net to the given path.
        /// </summary>
        /// <param name="filename">The path to where we should save the Petri net.</param>
        public void SavePetriNetAs(string filename)
        {
            // Saving always writes the whole hierarchy from the root, whichever subnet is shown.
            PetriNet rootNet = this.pnPetriNet;
            while (rootNet.Parent != null)
            {
                rootNet = rootNet.Parent;
            }
            // A failed save marks the document as unsaved.
            if (!FileHandlingHelper.SavePetriNet(rootNet, filename))
            {
                DocumentSaved = false;
                this.Text = documentName + "*";
                return;
            }

            DocumentSaved = true;
            // Undoing the changes before this save no longer leads back to the file.
            if (UndoStack.ElementAvailable()) UndoStackExceeded = true;

            FormMain mf = this.MdiParent as FormMain;

            // Successful saves are added to the main window's recent-file list.
            if (mf != null)
                mf.AddFileNameToHistory(filename);

            this.Text = documentName;
        }

        /// <summary>
        /// Saves the actual Petri net to a asked location.
        /// </summary>
        public void SavePetriNetAs()
        {
            // Need to find out the root node to be serializable propertly.
            PetriNet rootNet = pnPetriNet.GetRootNet();
            // The out parameter always overwrites documentPath, so the old values are kept to
            // restore on failure or cancel.
            string oldName = this.documentName;
            string oldPath = this.documentPath;
            if (!FileHandlingHelper.SavePetriNetAs(rootNet, out documentPath))
            {
                DocumentSaved = false;
                documentPath = oldPath;
                documentName = oldName;
                this.Text = documentName + "*";
                return;
            }
            DocumentSaved = true;
            if (UndoStack.ElementAvailable()) UndoStackExceeded = true;

            // The caption name is the file name without folder and extension; a path ending in
            // mutex.pnml gives "mutex".
            documentName = Path.GetFileNameWithoutExtension(documentPath);

            FormMain mf = this.MdiParent as FormMain;

            if (mf != null)
                mf.AddFileNameToHistory(documentPath);

            this.Text = documentName;
        }

        /// <summary>
        /// Opens a Petri net file from the given path.
        /// </summary>
        /// <param name="FileName">The path of the file containing the Petri net data.</param>
        /// <returns>True if the open operation was successfull, else false.</returns>
        public bool OpenPetriNet(string FileName)
        {
            // The helper replaces pnPetriNet through the ref parameter only on success.
            if (!FileHandlingHelper.OpenPetriNet(FileName, ref pnPetriNet))
            {
                return false;
            }
            // Sizes the design area to the loaded net before the window shows it.
            FitToNetOnOpen(pnPetriNet);
            RefreshNetHierarchyTree();
            pcDesign.Focus();
            return true;
        }

        private void FitToNetOnOpen(PetriNet pn)
        {
            // The root sets the size from its own bounds with a floor of 50; each subnet can only
            // widen it. The default size plus 15 is a further floor. Example: root bounds ending
            // at x 400 give 415, raised to 815 when the default width is 800.
            Rectangle r = GetElementsRectangle(pn.Elements);
            // A subnet only widens the area that the root net and the subnets before it need.
            pcDesign.Width = Math.Max(r.Left + r.Width + 15, pn.Parent == null ? 50 : pcDesign.Width);
            pcDesign.Height = Math.Max(r.Top + r.Height + 15, pn.Parent == null ? 50 : pcDesign.Height);

            pcDesign.Width = Math.Max(pcDesign.Width, Settings.Default.DefaultWidth + 15);
            pcDesign.Height = Math.Max(pcDesign.Height, Settings.Default.DefaultHeight + 15);

            foreach(PetriNet subnet in pn.Subnets)
            {
                FitToNetOnOpen(subnet);
            }
        }

        /// <summary>
        /// Asks whether to save the changes before the window is closed.
        /// </summary>
        private void FormChild_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first, so the grid's Leave handler does nothing while the prompt is open.
            ChildFormClosed = true;

            if (!DocumentSaved)
            {
                // Shows the file path if the document has one, otherwise its name.
                string msg = (documentPath == "" ? documentName : documentPath) + "\nPetri net has changed. Would you like to save changes?";
                string capt = "Document not saved";
                MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;

                switch (MessageBox.Show(this, msg, capt, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        // If the save is cancelled or fails, DocumentSaved stays false and the
                        // close is cancelled; No closes without saving.
                        SavePetriNet();
                        e.Cancel = !DocumentSaved;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }

            // The main window's window count drops only when the close goes ahead.
            if (!e.Cancel)
                ((FormMain)this.MdiParent).NumberOfWindows--;
        }

        #endregion
        
        #region Design GUI logics
        /// <summary>
        /// Visibility of toolbox.
        /// </summary>
        /// <param name="ShowToolbox">True means show, false means do not.</param>
        public void ShowToolbox(bool ShowToolbox)
        {
            // The left panel stays visible while either the toolbox or the properties group is
            // shown.
            gbToolbox.Visible = ShowToolbox;
            pnlProperties.Visible = gbToolbox.Visible || gbProperties.Visible || ShowToolbox;
        }

        /// <summary>
        /// Visibility of the property pane.
        /// </summary>
        /// <param name="ShowPropertyPane">True means show, false means do not.</param>
        public void ShowPropertyPane(bool ShowPropertyPane)
        {
            gbProperties.Visible = ShowPropertyPane;
            pnlProperties.Visible = gbToolbox.Visible || gbProperties.Visible || ShowPropertyPane;
        }

        /// <summary>
        /// Visibility of the overview pane.
        /// </summary>
        /// <param name="ShowOverview">True means show, false means do not.</param>
        public void ShowOverview(bool ShowOverview)
        {
            // pcDesign_Paint renders the overview bitmap only while the overview is visible.
            gbOverview.Visible = ShowOverview;
        }
        #endregion

        #region Token game related
        private bool GetAndShowEnabledTransitions()
        {
            // The query runs on the root net, so the list covers enabled transitions of every
            // subnet.
            lbEnabledTransitions.Items.Clear();
            PetriNet RootNet = pnPetriNet.GetRootNet();

            EnabledTransitions.Clear();
            try
            {
                // Also updates isDeadlock and isWaiting, which the next fire checks.
                EnabledTransitions.AddRange(RootNet.GetEnabledTransitions(!TimeStepByTimer, out isDeadlock, out isWaiting));
            }
            catch (PetriNetException e)
            {
                // A query error is shown and reported as false; SwitchModeTo then goes back to
                // design mode.
                InfoMessageHelper.ShowErrorExceptionMessage(e);
                return false;
            }
            for (int i = 0; i < EnabledTransitions.Count; i++)
            {
                lbEnabledTransitions.Items.Add(EnabledTransitions[i]);
            }

            // The first entry is preselected so "Fire selected" works without a click in the list.
            if (lbEnabledTransitions.Items.Count > 0)
                lbEnabledTransitions.SelectedIndex = 0;

            pcDesign.Invalidate();

            return true;
        }

        public void ShowColouredTokenForm()
        {
            // Each call opens a new window and replaces the reference MouseMove uses.
            showColouredTokensForm = new FormShowColouredTokens();
            showColouredTokensForm.Show(this);
        }

        public void ShowCPNTokenTypes()
        {
            ColouredTokenTypesCollectionEditorForm f = new ColouredTokenTypesCollectionEditorForm(CurrentRootPetriNet.ColouredNetData);
            f.ShowDialog(this);
        }

        public void ShowCPNVariables()
        {
            VariablesEditorForm f = new VariablesEditorForm(CurrentRootPetriNet.ColouredNetData);
            f.ShowDialog(this);
        }
        #endregion

        #region Application mode switching
        public void SwitchModeTo(AppMode tomode)
        {
            // Switching to the current mode does nothing; the tab handlers rely on this to stop
            // re-entry.
            if (tomode == appMode)
                return;

            if (tomode == AppMode.DesignMode)
            {
                appMode = AppMode.DesignMode;

                // Selecting the tab raises tcTools_SelectedIndexChanged, which calls back here and
                // returns at once because appMode is already set.
                this.tcTools.SelectedTab = this.tpDesign;

                SetPropFormsVisible(true);

                FormMain fm = (this.MdiParent as FormMain);

                fm.EnableMenuItemEditSelectAll(true);
                // Undo and redo come back to the state of their stacks.
                fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());
                fm.EnableMenuItemEditRedo(RedoStack.ElementAvailable());
                mnuContextSelectAll.Enabled = true;

                lbEnabledTransitions.Items.Clear();

                pnlProperties.Visible = fm.GetDesignPanelsEnabled();

                fm.EnableMenuItemsInTokenGameMode(false);
                fm.SetSelectedMode(appMode);

                btnRun.Text = "Run";
                lbLastFiredTransitions.Items.Clear();
                // Leaving simulation resets the net's marking and stops the timer.
                pnPetriNet.ResetNet();
                timer.Stop();

                // A control has one parent, so the hierarchy and overview groups are moved between
                // the two pages' flow panels.
                this.flpSimulation.Controls.Remove(this.gbHierarchy);
                this.flpSimulation.Controls.Remove(this.gbOverview);
                this.flpDesign.Controls.Add(this.gbHierarchy);
                this.flpDesign.Controls.Add(this.gbOverview);
            }
            else if (tomode == AppMode.TokenGameSimulationMode)
            {
                // A net that cannot be reset stays in design mode; setting the tab back raises the
                // tab handler, which returns early because the mode is unchanged.
                if (!ResetCurrentNet())
                {
                    this.tcTools.SelectedTab = tpDesign;
                    return;
                }
                // Tools and selection are reset before simulation starts.
                SetDefaultDrawingState();

                appMode = AppMode.TokenGameSimulationMode;

                this.tcTools.SelectedTab = this.tpSimulation;

                SetPropFormsVisible(false);

                FormMain fm = (this.MdiParent as FormMain);

                fm.EnableMenuItemEditSelectAll(false);
                // Undo and redo are off in simulation mode.
                fm.EnableMenuItemEditUndo(false);
                fm.EnableMenuItemEditRedo(false);
                fm.SetSelectedMode(appMode);

                mnuContextSelectAll.Enabled = false;

                // When the enabled-transition query fails, setting the design tab raises the tab
                // handler, which switches fully back to design mode.
                if (!GetAndShowEnabledTransitions())
                {
                    this.tcTools.SelectedTab = this.tpDesign;
                    return;
                }

                pnlProperties.Visible = fm.GetTokenGamePanelsEnabled();

                fm.EnableMenuItemsInTokenGameMode(true);

                // The hierarchy and overview groups are moved onto the simulation page.
                this.flpDesign.Controls.Remove(this.gbHierarchy);
                this.flpDesign.Controls.Remove(this.gbOverview);
                this.flpSimulation.Controls.Add(this.gbHierarchy);
                this.flpSimulation.Controls.Add(this.gbOverview);
            }
            pcDesign.Invalidate();
            // Subscribers learn the new mode after the switch.
            if (ApplicationModeSwitched != null) ApplicationModeSwitched(appMode);
        }
        #endregion

        #region Token game Button click events
        private bool NoDeadlock()
        {
            // Reads the deadlock flag from the last query; on deadlock it stops the timer and
            // tells the user.
            if (isDeadlock)
            {
                timer.Stop();
                btnRun.Text = "Run";
                MessageBox.Show("There are no transitions enabled (deadlock occured).", "Deadlock", MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }
            return true;
        }

        private void btnStepOne_Click(object sender, EventArgs e)
        {
            TimeStepByTimer = false;
            FireRandomTransition();
        }

        private void FireRandomTransition()
        {
            // Fires only when there is no deadlock and the net is not waiting; the list is
            // re-queried in every case, which also updates the flags for the next step.
            if (NoDeadlock() && !isWaiting)
            {
                // Tényleges lépés

                int TransToFire = random.Next(EnabledTransitions.Count);

                // Fires through the transition's own net, since the list holds transitions from
                // every subnet.
                EnabledTransitions[TransToFire].ContainingNet.FireTransition(EnabledTransitions[TransToFire], false);
                ShowInLastTransitionsListBox(EnabledTransitions[TransToFire].Name);
            }
            // Lekérdezés
            GetAndShowEnabledTransitions();
        }

        private void ShowInLastTransitionsListBox(string TransitionName)
        {
            // Keeps at most five names with the newest on top: at five entries the last is removed
            // before the insert.
            if (lbLastFiredTransitions.Items.Count > 4)
                lbLastFiredTransitions.Items.RemoveAt(lbLastFiredTransitions.Items.Count - 1);
            lbLastFiredTransitions.Items.Insert(0, TransitionName);
        }
        
        private void btnFireSelected_Click(object sender, EventArgs e)
        {
            TimeStepByTimer = false;
            if (NoDeadlock())
            {
                // With no selected entry nothing fires; a successful fire is recorded in the
                // recent list.
                if ((lbEnabledTransitions.SelectedIndex >= 0) && (pnPetriNet.FireTransition((TransitionNode)lbEnabledTransitions.SelectedItem, false) == true))
                {
                    ShowInLastTransitionsListBox(((TransitionNode)lbEnabledTransitions.SelectedItem).Name);
                }
                GetAndShowEnabledTransitions();
                this.pcDesign.Invalidate();
            }
        }

        private bool ResetCurrentNet()
        {
            try
            {
                // Reset errors of the reset kind show an information message; other net errors
                // show an error message. Both return false.
                pnPetriNet.ResetNet();
            }
            catch (PNResetException e)
            {
                InfoMessageHelper.ShowInfoMessage(e.ErrorMessage);
                return false;
            }
            catch (PetriNetException e)
            {
                // PetriNetException általános kivételkezelő ága.
                InfoMessageHelper.ShowErrorExceptionMessage(e);
                return false;
            }

            // After a reset the enabled list and recent-fire list start over.
            GetAndShowEnabledTransitions();
            lbLastFiredTransitions.Items.Clear();
            this.pcDesign.Invalidate();
            return true;
        }

        private void btnResetNetStepByStep_Click(object sender, EventArgs e)
        {
            ResetCurrentNet();
        }

        private void btnResetNetRun_Click(object sender, EventArgs e)
        {
            // Both tabs' reset buttons share one handler.
            btnResetNetStepByStep_Click(sender, e);
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            if (!timer.Enabled)
            {
                // The root net is cached when a run starts.
                pnRootNet = pnPetriNet.GetRootNet();
                // Converts seconds to milliseconds. Example: 0.4 seconds gives 400 ms.
                timer.Interval = (int)((float)nudTickInterval.Value * 1000);

                timer.Start();
                btnRun.Text = "Stop";
            }
            else
            {
                timer.Stop();
                btnRun.Text = "Run";

                ((FormMain)this.MdiParent).SetStatusBarHelp("Help");
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Lépés idejének kiírása
            ((FormMain)this.MdiParent).SetStatusBarHelp("Current logic time: " + pnPetriNet.LogicTime);

            // Lépés tüzelése
            FireRandomTransition();

            // Szimulációs idő növelése, ha nem törtek meg a megadott időlépések.
            if (TimeStepByTimer)
            {
                // Logic time is advanced only in manual time-step mode, after the fire.
                pnPetriNet.LogicTime += TimeStep;
            }
        }

        private void btnRunLargeScale_Click(object sender, EventArgs e)
        {
            // The timed run is stopped before the modal large-scale run on the root net starts.
            btnRun.Text = "Run";
            lbLastFiredTransitions.Items.Clear();
            timer.Stop();
            FormRunLargeScale f = new FormRunLargeScale();
            pnRootNet = pnPetriNet.GetRootNet();
            f.PetriNetToRun = pnRootNet;
            f.DefaultLargeScaleIterationCount = defaultLargeScaleIterationCount;
            f.ShowDialog();
            // The run has changed the marking, so the enabled list is read again.
            GetAndShowEnabledTransitions();
        }

        #endregion
        #region Public interface

        public void GrowWidth(int grow)
        {
            // Negative growth is ignored, and the usable area (width minus the 5-pixel border) is
            // capped at 10000. Example: width 9905 plus 100 gives 10000 usable, which is allowed.
            if (grow < 0)
                return;

            if (pcDesign.Width + grow - 5 <= 10000)
                pcDesign.Width += grow;
            else MessageBox.Show(
                "Cannot grow width: maximum reached (10 000).",
                "Cannot grow width",
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation
                );
        }

        public void GrowWidth()
        {
            GrowWidth(Settings.Default.GrowWidth);
        }

        /// <summary>
        /// Grows height of design area.
        /// </summary>
        /// <param name="grow">Number of pixels to be added.</param>
        public void GrowHeight(int grow)
        {
            if (grow < 0)
                return;

            // Same cap and border rule for the height.
            if (pcDesign.Height + grow - 5 <= 10000)
                pcDesign.Height += grow;
            else MessageBox.Show(
                "Cannot grow height: maximum reached (10 000).",
                "Cannot grow height",
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation
            );
        }

        /// <summary>
        /// Grows height of design area.
        /// </summary>
        public void GrowHeight()
        {
            GrowHeight(Settings.Default.GrowHeight);
        }

        /// <summary>
        /// Fits to net.
        /// </summary>
        public void FitToNet()
        {
            // Sizes the area to the shown net's bounds plus 30 pixels, at least 50; this can
            // shrink the area.
            Rectangle bounds = GetElementsRectangle(pnPetriNet.Elements);
            pcDesign.Width = Math.Max(bounds.Left + bounds.Width + 30, 50);
            pcDesign.Height = Math.Max(bounds.Top + bounds.Height + 30, 50);
        }

        /// <summary>
        /// Gets design area attributes.
        /// </summary>
        /// <param name="DesignAreaWidth">Designer area width.</param>
        /// <param name="DesignAreaHeight">Designer area height.</param>
        /// <param name="MinWidth">Minimal width of the design area.</param>
        /// <param name="MinHeight">Minimal height of the design area.</param>
        public void GetDesignAreaAttributes(
            out int DesignAreaWidth, out int DesignAreaHeight,
            out int MinWidth, out int MinHeight)
        {
            // Sizes are reported without the 5-pixel border. The minimum lets every element fit
            // with a 15-pixel margin, less the border, and is never under 50.
            DesignAreaWidth = pcDesign.Width - 5;
            DesignAreaHeight = pcDesign.Height - 5;
            Rectangle PetriNetRect = GetElementsRectangle(pnPetriNet.Elements);
            MinWidth = Math.Max(PetriNetRect.Left + PetriNetRect.Width + 15 - 5, 50);
            MinHeight = Math.Max(PetriNetRect.Top + PetriNetRect.Height + 15 - 5, 50);
        }

        /// <summary>
        /// Sets the designer area dimentions for a given height and width.
        /// </summary>
        /// <param name="DesignAreaWidth">The given width of the designer area.</param>
        /// <param name="DesignAreaHeight">The given height of the designer area.</param>
        public void SetDesignAreaSize(int DesignAreaWidth, int DesignAreaHeight)
        {
            // The 5-pixel border is added back, matching GetDesignAreaAttributes.
            pcDesign.Width = DesignAreaWidth + 5;
            pcDesign.Height = DesignAreaHeight + 5;
        }

        private void gbTokenGame_Resize(object sender, EventArgs e)
        {
            // Keeps the token-game tabs centred in their group.
            tcTokenGame.Left = gbTokenGame.Width / 2 - tcTokenGame.Width / 2;
        }

        public void ShowTokenGamePane(bool ShowTokenGamePane)
        {
            gbTokenGame.Visible = ShowTokenGamePane;
            pnlProperties.Visible = ShowTokenGamePane;
        }

        public void SetUndoRedoEnabledState()
        {
            FormMain fm = this.MdiParent as FormMain;
            // Undo and redo stay off in simulation mode whatever the stacks hold.
            if (appMode == AppMode.TokenGameSimulationMode)
            {
                fm.EnableMenuItemEditUndo(false);
                fm.EnableMenuItemEditRedo(false);
            }
            else
            {
                fm.EnableMenuItemEditUndo(UndoStack.ElementAvailable());
                fm.EnableMenuItemEditRedo(RedoStack.ElementAvailable());
            }
        }

        public void SavePetriNetToBitmap(string filename)
        {
            // The bitmap is 4 pixels smaller than the picture box, and only the net is drawn,
            // without the grid.
            Bitmap bmp = new Bitmap(pcDesign.Width - 4, pcDesign.Height - 4);
            Graphics g = Graphics.FromImage(bmp);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Smoothing and anti-aliased text are set before the net is drawn.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            pnPetriNet.Draw(new ScreenGraphicsAdapter(g), this.appMode);

            FileHandlingHelper.SavePetriNetToBitmap(bmp, filename);

            g.Dispose();
            bmp.Dispose();
        }

        public void SavePetriNetToBitmap()
        {
            SavePetriNetToBitmap(null);
        }

        public void SavePetriNetToSVG(string filename)
        {
            try
            {
                // The SVG adapter writes to the file and is disposed when drawing ends; any error
                // is shown and offered for feedback.
                using (SVGGraphicsAdapter svgAdapter = new SVGGraphicsAdapter(filename))
                {
                    pnPetriNet.Draw(svgAdapter, appMode);
                }
            }
            catch (Exception ex)
            {
                string capt = "Cannot save file";
                string msg = "Error occured during saving file : " + ex.Message + "\nFile could not be saved.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(msg, capt, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
            }
        }

        public void SavePetriNetToSVG()
        {
            try
            {
                // Asks for a file name, then writes through the overload above.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "SVG files (*.svg)|*.svg|All files (*.*)|*.*";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    SavePetriNetToSVG(sfd.FileName);
                }
            }
            catch (Exception ex)
            {
                string capt = "Cannot save file";
                string msg = "Error occured during saving file : " + ex.Message + "\nFile could not be saved.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(msg, capt, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
            }
        }

        public void RefreshGrid()
        {
            // Rebuilds the grid from the current settings and repaints.
            DesignGrid.Refresh();
            ForceRedraw();
        }

        private void tcTokenGame_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Step one and Fire selected clear TimeStepByTimer, so re-checking the box here can
            // run cbAutoLogicTimeStep_CheckedChanged, which resets the net. Leaving the Run tab
            // stops the timer.
            cbAutoLogicTimeStep.Checked = !TimeStepByTimer;
            if(tcTokenGame.SelectedIndex != (int)TokenGameMode.Run)
            {
                btnRun.Text = "Run";
                timer.Stop();

            }
        }

        private void FindNodeInHierarchy(TreeNodeCollection nodes, PetriNet net)
        {
            // Depth-first search for the tree node whose Tag is the net; selecting it raises
            // AfterSelect.
            for (int i = 0; i < nodes.Count; i++)
            {
                if ((PetriNet)(nodes[i]).Tag == net)
                {
                    tvHierarchy.SelectedNode = nodes[i];
                    return;
                }
                FindNodeInHierarchy(nodes[i].Nodes, net);
            }
        }

        private void SetSelectionColorInHierarchy(TreeNodeCollection nodes, TreeNode selected)
        {
            // Colours the chosen node and resets every other node, recursively.
            foreach (TreeNode node in nodes)
            {
                if (node == selected)
                {
                    node.BackColor = Color.SeaGreen;
                    node.ForeColor = Color.White;
                }
                else
                {
                    node.BackColor = Color.White;
                    node.ForeColor = Color.Black;
                }
                SetSelectionColorInHierarchy(node.Nodes, selected);
            }
        }

        private void ChangeVisibleNet(PetriNet net)
        {
            // Same-net calls return at once, which also ends the AfterSelect call raised by
            // FindNodeInHierarchy.
            if (this.pnPetriNet == net)
                return;
            // A selection from another net is cleared; only the first selected element's net is
            // checked.
            if (SelectedElements.Count > 0 && SelectedElements[0].ContainingNet != net)
                ClearAllSelection();
            // An unfinished edge is dropped, because its start node belongs to the net being left.
            if (DrawState == pnDrawState.dsEdgeDrawing)
            {
                DrawState = pnDrawState.dsEdge;
                SetDefaultDrawingState();
            }
            pnPetriNet = net;
            pcDesign.Invalidate();
            pgPropertyGrid.SelectedObject = pnPetriNet;
            // Syncs the tree with the new net; the AfterSelect this raises returns early.
            FindNodeInHierarchy(tvHierarchy.Nodes, net);

            tvHierarchy.Refresh();
        }

        private void tvHierarchy_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Colours the chosen node, then shows its net.
            SetSelectionColorInHierarchy(tvHierarchy.Nodes, e.Node);
            ChangeVisibleNet((PetriNet)(e.Node).Tag);
        }

        private void rbOtherElements_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbOtherElements.Checked)
                rbOtherElements.Text = "Other elements";
        }

        private void rbOtherElements_Click(object sender, EventArgs e)
        {
            // Opens the menu for choosing which extra element kind the button places.
            cmOtherElements.Show(this, rbOtherElements.Location);
        }

        private void lbLastFiredTransitions_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lbLastTransitionNameCaption_Click(object sender, EventArgs e)
        {

        }

        private void cbAutoLogicTimeStep_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the time mode stops the run, resets the marking and re-reads the enabled
            // transitions, since both queries depend on the mode.
            TimeStepByTimer = !cbAutoLogicTimeStep.Checked;
            timer.Stop();
            btnRun.Text = "Run";
            pnPetriNet.ResetNet();
            GetAndShowEnabledTransitions();
        }

        private void pgPropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // Above the undo limit no baseline is kept, so property edits add no undo entries.
            if (Settings.Default.DisableUndoAfterElementNumber < pnPetriNet.Elements.Count)
            {
                pnPropertyGridLastNet = null;
                return;
            }

            // Baseline for the next property edit, taken whenever the grid's selection changes.
            pnPropertyGridLastNet = this.pnPetriNet.Clone() as PetriNet;
        }

        public void SetSelection(SelectionType type)
        {
            // Narrows the current selection to one element kind and deselects the rest; All and
            // None use SelectAll and ClearAllSelection.
            List<Element> newSelectedElements = new List<Element>();
            switch (type)
            {
                case SelectionType.All:
                    SelectAll();
                    return;
                case SelectionType.None:
                    ClearAllSelection();
                    return;
                case SelectionType.Transitions:
                    foreach (Element elem in SelectedElements)
                    {
                        if (elem is Transition) newSelectedElements.Add(elem);
                        else elem.Selected = false;
                    }
                    break;
                case SelectionType.Places:
                    foreach (Element elem in SelectedElements)
                    {
                        if (elem is Place) newSelectedElements.Add(elem);
                        else elem.Selected = false;
                    }
                    break;
                case SelectionType.Edges:
                    foreach (Element elem in SelectedElements)
                    {
                        if (elem is Edge) newSelectedElements.Add(elem);
                        else elem.Selected = false;
                    }
                    break;
            }
            // The filtered list replaces the selection, and the grid and menus are refreshed.
            SelectedElements = newSelectedElements;
            HandleSelectionChange();
        }
        #endregion

        public void ForceRedraw()
        {
            // Invalidate only queues a repaint; the paint happens in the next paint cycle.
            pcDesign.Invalidate();
        }

        private void tcTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each tab maps to one mode; SwitchModeTo ignores calls for the mode already active.
            if (this.tcTools.SelectedTab == this.tpDesign)
                SwitchModeTo(AppMode.DesignMode);
            else if (this.tcTools.SelectedTab == this.tpSimulation)
                SwitchModeTo(AppMode.TokenGameSimulationMode);
        }

        public void RegisterHelp(FormMain mainform)
        {
            // Hooks the main window's mouse-move help onto this form and its controls.
            if (mainform != null)
            {
                this.MouseMove += mainform.HelpOnMouseMove;
                mainform.SetHelpOnControls(this.Controls);
            }
        }

        private void pnlDesign_Scroll(object sender, ScrollEventArgs e)
        {
            // A scroll event with an unchanged, non-zero value means the bar is already at its end
            // and the user pushed further, so the area grows in that direction.
            if (e.NewValue == e.OldValue && e.NewValue > 0)
            {
                if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                    GrowHeight();
                else GrowWidth();
            }
        }

        private void pgPropertyGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

        }

        private void FormChild_Deactivate(object sender, EventArgs e)
        {
            // The edit helper is hidden when another window becomes active.
            if (editHelperForm != null)
                editHelperForm.SetVisibility(false);
        }

        public void ReloadSettings()
        {
            // Applies the pane visibility from the settings.
            ShowToolbox(Settings.Default.ShowToolbox);
            ShowPropertyPane(Settings.Default.ShowPropertyPane);
            ShowOverview(Settings.Default.ShowOverview);

            if (Settings.Default.EditHelperFormEnabled)
            {
                // An existing helper window is kept as is.
                if (editHelperForm != null)
                    return;
                // Mono gives the keyboard focus to a form it shows; it goes back to this window.
                Control focused = ActiveControl;
                // The helper is created once and shown owned by this form, then hidden until a
                // selection needs it; it is hooked to design-area mouse moves.
                editHelperForm = new FormEditHelper(pcDesign, this);
                editHelperForm.Show(this);
                editHelperForm.Visible = false;
                if (focused != null)
                    focused.Focus();
                pcDesign.MouseMove += editHelperForm.MouseMoveEventHandler;
            }
            else
            {
                if (editHelperForm != null)
                {
                    // The handler is detached before the helper is closed and released.
                    pcDesign.MouseMove -= editHelperForm.MouseMoveEventHandler;
                    editHelperForm.Visible = false;
                    editHelperForm.Close();
                    editHelperForm = null;
                }
            }
        }

		private void lbEnabledTransitions_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking an entry fires it, like "Fire selected".
            btnFireSelected_Click(new object(), new EventArgs());
        }

		private void gbToolbox_Enter(object sender, EventArgs e)
		{

		}

		private void spltMainSplitter_SplitterMoving(object sender, SplitterEventArgs e)
		{

		}

		private void spltMainSplitter_SplitterMoved(object sender, SplitterEventArgs e)
		{
            // All group boxes follow the splitter, set 18 pixels narrower than its position.
            int newWidth = spltMainSplitter.Location.X - 18;
            gbToolbox.Width = newWidth;
            gbProperties.Width = newWidth;
            gbHierarchy.Width = newWidth;
            gbOverview.Width = newWidth;
            gbTokenGame.Width = newWidth;
		}

		private void rbToolbox_Resize(object sender, EventArgs e)
		{
			// Below 48 pixels the text moves into Tag and only the image shows; from 48 up the
			// text comes back from Tag. Example: a width of 40 hides the label.
			RadioButton rb = sender as RadioButton;
			if (rb == null) 
                return;

			if (rb.Width < 48)
			{
				if (rb.Text != string.Empty)
				{
					rb.Tag = rb.Text;
					rb.Text = string.Empty;
				}
			}
			else
			{
				if (rb.Text == string.Empty)
				{
					rb.Text = rb.Tag.ToString();
				}
			}
		}
	}
}
