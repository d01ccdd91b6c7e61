namespace PetriTool
{
    partial class FormSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpEditor = new System.Windows.Forms.TabPage();
            this.gbEdit = new System.Windows.Forms.GroupBox();
            this.cbOrphanEdgesDelete = new System.Windows.Forms.ComboBox();
            this.cbOrphanEdgesCutCopy = new System.Windows.Forms.ComboBox();
            this.lbOrphanEdgesDelete = new System.Windows.Forms.Label();
            this.lbOrphanEdgesCutCopy = new System.Windows.Forms.Label();
            this.cbDefaultTransitionOrientation = new System.Windows.Forms.ComboBox();
            this.lbDefaultTransitionOrientationCaption = new System.Windows.Forms.Label();
            this.cbAddMultipleElements = new System.Windows.Forms.CheckBox();
            this.gbGrid = new System.Windows.Forms.GroupBox();
            this.lbGridHeightCaption = new System.Windows.Forms.Label();
            this.lbGridWidthCaption = new System.Windows.Forms.Label();
            this.nudGridHeight = new System.Windows.Forms.NumericUpDown();
            this.nudGridWidth = new System.Windows.Forms.NumericUpDown();
            this.lbGridStyleCaption = new System.Windows.Forms.Label();
            this.cbGridStyle = new System.Windows.Forms.ComboBox();
            this.cbShowGrid = new System.Windows.Forms.CheckBox();
            this.cbAlignToGrid = new System.Windows.Forms.CheckBox();
            this.gbVisualize = new System.Windows.Forms.GroupBox();
            this.nudEdgeArrowSize = new System.Windows.Forms.NumericUpDown();
            this.cbShowElementNames = new System.Windows.Forms.CheckBox();
            this.cbMoreVisibleSelection = new System.Windows.Forms.CheckBox();
            this.cbEdgeSectionArrowCap = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpView = new System.Windows.Forms.TabPage();
            this.gbResize = new System.Windows.Forms.GroupBox();
            this.cbToolboxButtonResizeStyle = new System.Windows.Forms.ComboBox();
            this.lbToolboxButtonsResizeStyleCaption = new System.Windows.Forms.Label();
            this.gbPanels = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cbShowToolbar = new System.Windows.Forms.CheckBox();
            this.cbShowSelectionToolbar = new System.Windows.Forms.CheckBox();
            this.cbShowStatusBar = new System.Windows.Forms.CheckBox();
            this.cbShowToolbox = new System.Windows.Forms.CheckBox();
            this.cbShowPropertyPane = new System.Windows.Forms.CheckBox();
            this.cbShowTokenGamePane = new System.Windows.Forms.CheckBox();
            this.cbShowOverview = new System.Windows.Forms.CheckBox();
            this.gbDesignArea = new System.Windows.Forms.GroupBox();
            this.lbGrowHeightCaption = new System.Windows.Forms.Label();
            this.lbGrowWidthCaption = new System.Windows.Forms.Label();
            this.nudGrowHeight = new System.Windows.Forms.NumericUpDown();
            this.nudGrowWidth = new System.Windows.Forms.NumericUpDown();
            this.lbDefaultHeightCaption = new System.Windows.Forms.Label();
            this.lbDefaultWidthCaption = new System.Windows.Forms.Label();
            this.nudDefaultHeight = new System.Windows.Forms.NumericUpDown();
            this.nudDefaultWidth = new System.Windows.Forms.NumericUpDown();
            this.tpTokenGame = new System.Windows.Forms.TabPage();
            this.gbTokenGame = new System.Windows.Forms.GroupBox();
            this.lbSec = new System.Windows.Forms.Label();
            this.cbDefaultTokenGameMode = new System.Windows.Forms.ComboBox();
            this.lbDefaultTokenGameMode = new System.Windows.Forms.Label();
            this.lbDefaultLargeScaleIterationCount = new System.Windows.Forms.Label();
            this.lbDefaultTickInterval = new System.Windows.Forms.Label();
            this.nudDefaultLargeScaleIterationCount = new System.Windows.Forms.NumericUpDown();
            this.nudDefaultTickInterval = new System.Windows.Forms.NumericUpDown();
            this.tpDiskMemory = new System.Windows.Forms.TabPage();
            this.gbMemory = new System.Windows.Forms.GroupBox();
            this.cbBindStackSizes = new System.Windows.Forms.CheckBox();
            this.nudRedoStackSize = new System.Windows.Forms.NumericUpDown();
            this.nudUndoStackSize = new System.Windows.Forms.NumericUpDown();
            this.cbRedoStackSizeUnlimited = new System.Windows.Forms.CheckBox();
            this.cbUndoStackSizeUnlimited = new System.Windows.Forms.CheckBox();
            this.lbRedoStackSizeCaption = new System.Windows.Forms.Label();
            this.lbUndoStackSizeCaption = new System.Windows.Forms.Label();
            this.gbDisk = new System.Windows.Forms.GroupBox();
            this.cbDefaultFileType = new System.Windows.Forms.ComboBox();
            this.lbDefaultFileType = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbEditHelperEnabled = new System.Windows.Forms.CheckBox();
            this.tcSettings.SuspendLayout();
            this.tpEditor.SuspendLayout();
            this.gbEdit.SuspendLayout();
            this.gbGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridWidth)).BeginInit();
            this.gbVisualize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEdgeArrowSize)).BeginInit();
            this.tpView.SuspendLayout();
            this.gbResize.SuspendLayout();
            this.gbPanels.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.gbDesignArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrowHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrowWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultWidth)).BeginInit();
            this.tpTokenGame.SuspendLayout();
            this.gbTokenGame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultLargeScaleIterationCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultTickInterval)).BeginInit();
            this.tpDiskMemory.SuspendLayout();
            this.gbMemory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedoStackSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUndoStackSize)).BeginInit();
            this.gbDisk.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tpEditor);
            this.tcSettings.Controls.Add(this.tpView);
            this.tcSettings.Controls.Add(this.tpTokenGame);
            this.tcSettings.Controls.Add(this.tpDiskMemory);
            this.tcSettings.Location = new System.Drawing.Point(12, 12);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(408, 319);
            this.tcSettings.TabIndex = 0;
            // 
            // tpEditor
            // 
            this.tpEditor.Controls.Add(this.gbEdit);
            this.tpEditor.Controls.Add(this.gbGrid);
            this.tpEditor.Controls.Add(this.gbVisualize);
            this.tpEditor.Location = new System.Drawing.Point(4, 22);
            this.tpEditor.Name = "tpEditor";
            this.tpEditor.Padding = new System.Windows.Forms.Padding(3);
            this.tpEditor.Size = new System.Drawing.Size(400, 293);
            this.tpEditor.TabIndex = 0;
            this.tpEditor.Text = "Editor";
            this.tpEditor.UseVisualStyleBackColor = true;
            // 
            // gbEdit
            // 
            this.gbEdit.Controls.Add(this.cbOrphanEdgesDelete);
            this.gbEdit.Controls.Add(this.cbOrphanEdgesCutCopy);
            this.gbEdit.Controls.Add(this.lbOrphanEdgesDelete);
            this.gbEdit.Controls.Add(this.lbOrphanEdgesCutCopy);
            this.gbEdit.Controls.Add(this.cbDefaultTransitionOrientation);
            this.gbEdit.Controls.Add(this.lbDefaultTransitionOrientationCaption);
            this.gbEdit.Controls.Add(this.cbAddMultipleElements);
            this.gbEdit.Location = new System.Drawing.Point(180, 6);
            this.gbEdit.Name = "gbEdit";
            this.gbEdit.Size = new System.Drawing.Size(213, 281);
            this.gbEdit.TabIndex = 2;
            this.gbEdit.TabStop = false;
            this.gbEdit.Text = "Edit";
            // 
            // cbOrphanEdgesDelete
            // 
            this.cbOrphanEdgesDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrphanEdgesDelete.FormattingEnabled = true;
            this.cbOrphanEdgesDelete.Location = new System.Drawing.Point(25, 173);
            this.cbOrphanEdgesDelete.Name = "cbOrphanEdgesDelete";
            this.cbOrphanEdgesDelete.Size = new System.Drawing.Size(137, 21);
            this.cbOrphanEdgesDelete.TabIndex = 9;
            // 
            // cbOrphanEdgesCutCopy
            // 
            this.cbOrphanEdgesCutCopy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrphanEdgesCutCopy.FormattingEnabled = true;
            this.cbOrphanEdgesCutCopy.Location = new System.Drawing.Point(25, 120);
            this.cbOrphanEdgesCutCopy.Name = "cbOrphanEdgesCutCopy";
            this.cbOrphanEdgesCutCopy.Size = new System.Drawing.Size(137, 21);
            this.cbOrphanEdgesCutCopy.TabIndex = 8;
            // 
            // lbOrphanEdgesDelete
            // 
            this.lbOrphanEdgesDelete.AutoSize = true;
            this.lbOrphanEdgesDelete.Location = new System.Drawing.Point(6, 152);
            this.lbOrphanEdgesDelete.Name = "lbOrphanEdgesDelete";
            this.lbOrphanEdgesDelete.Size = new System.Drawing.Size(180, 13);
            this.lbOrphanEdgesDelete.TabIndex = 7;
            this.lbOrphanEdgesDelete.Text = "Delete edges becoming orphan also:";
            // 
            // lbOrphanEdgesCutCopy
            // 
            this.lbOrphanEdgesCutCopy.AutoSize = true;
            this.lbOrphanEdgesCutCopy.Location = new System.Drawing.Point(6, 99);
            this.lbOrphanEdgesCutCopy.Name = "lbOrphanEdgesCutCopy";
            this.lbOrphanEdgesCutCopy.Size = new System.Drawing.Size(198, 13);
            this.lbOrphanEdgesCutCopy.TabIndex = 3;
            this.lbOrphanEdgesCutCopy.Text = "Cut/copy edges' connecting nodes also:";
            // 
            // cbDefaultTransitionOrientation
            // 
            this.cbDefaultTransitionOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultTransitionOrientation.FormattingEnabled = true;
            this.cbDefaultTransitionOrientation.Location = new System.Drawing.Point(25, 67);
            this.cbDefaultTransitionOrientation.Name = "cbDefaultTransitionOrientation";
            this.cbDefaultTransitionOrientation.Size = new System.Drawing.Size(137, 21);
            this.cbDefaultTransitionOrientation.TabIndex = 2;
            // 
            // lbDefaultTransitionOrientationCaption
            // 
            this.lbDefaultTransitionOrientationCaption.AutoSize = true;
            this.lbDefaultTransitionOrientationCaption.Location = new System.Drawing.Point(6, 46);
            this.lbDefaultTransitionOrientationCaption.Name = "lbDefaultTransitionOrientationCaption";
            this.lbDefaultTransitionOrientationCaption.Size = new System.Drawing.Size(141, 13);
            this.lbDefaultTransitionOrientationCaption.TabIndex = 1;
            this.lbDefaultTransitionOrientationCaption.Text = "Default transition orientation:";
            // 
            // cbAddMultipleElements
            // 
            this.cbAddMultipleElements.AutoSize = true;
            this.cbAddMultipleElements.Location = new System.Drawing.Point(6, 19);
            this.cbAddMultipleElements.Name = "cbAddMultipleElements";
            this.cbAddMultipleElements.Size = new System.Drawing.Size(128, 17);
            this.cbAddMultipleElements.TabIndex = 0;
            this.cbAddMultipleElements.Text = "Add multiple elements";
            this.cbAddMultipleElements.UseVisualStyleBackColor = true;
            // 
            // gbGrid
            // 
            this.gbGrid.Controls.Add(this.lbGridHeightCaption);
            this.gbGrid.Controls.Add(this.lbGridWidthCaption);
            this.gbGrid.Controls.Add(this.nudGridHeight);
            this.gbGrid.Controls.Add(this.nudGridWidth);
            this.gbGrid.Controls.Add(this.lbGridStyleCaption);
            this.gbGrid.Controls.Add(this.cbGridStyle);
            this.gbGrid.Controls.Add(this.cbShowGrid);
            this.gbGrid.Controls.Add(this.cbAlignToGrid);
            this.gbGrid.Location = new System.Drawing.Point(6, 138);
            this.gbGrid.Name = "gbGrid";
            this.gbGrid.Size = new System.Drawing.Size(168, 149);
            this.gbGrid.TabIndex = 1;
            this.gbGrid.TabStop = false;
            this.gbGrid.Text = "Grid";
            // 
            // lbGridHeightCaption
            // 
            this.lbGridHeightCaption.AutoSize = true;
            this.lbGridHeightCaption.Location = new System.Drawing.Point(3, 120);
            this.lbGridHeightCaption.Name = "lbGridHeightCaption";
            this.lbGridHeightCaption.Size = new System.Drawing.Size(61, 13);
            this.lbGridHeightCaption.TabIndex = 5;
            this.lbGridHeightCaption.Text = "Grid height:";
            // 
            // lbGridWidthCaption
            // 
            this.lbGridWidthCaption.AutoSize = true;
            this.lbGridWidthCaption.Location = new System.Drawing.Point(3, 94);
            this.lbGridWidthCaption.Name = "lbGridWidthCaption";
            this.lbGridWidthCaption.Size = new System.Drawing.Size(57, 13);
            this.lbGridWidthCaption.TabIndex = 3;
            this.lbGridWidthCaption.Text = "Grid width:";
            // 
            // nudGridHeight
            // 
            this.nudGridHeight.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGridHeight.Location = new System.Drawing.Point(65, 118);
            this.nudGridHeight.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudGridHeight.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGridHeight.Name = "nudGridHeight";
            this.nudGridHeight.Size = new System.Drawing.Size(91, 20);
            this.nudGridHeight.TabIndex = 4;
            this.nudGridHeight.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nudGridWidth
            // 
            this.nudGridWidth.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGridWidth.Location = new System.Drawing.Point(65, 92);
            this.nudGridWidth.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudGridWidth.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGridWidth.Name = "nudGridWidth";
            this.nudGridWidth.Size = new System.Drawing.Size(91, 20);
            this.nudGridWidth.TabIndex = 3;
            this.nudGridWidth.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lbGridStyleCaption
            // 
            this.lbGridStyleCaption.AutoSize = true;
            this.lbGridStyleCaption.Location = new System.Drawing.Point(3, 68);
            this.lbGridStyleCaption.Name = "lbGridStyleCaption";
            this.lbGridStyleCaption.Size = new System.Drawing.Size(53, 13);
            this.lbGridStyleCaption.TabIndex = 3;
            this.lbGridStyleCaption.Text = "Grid style:";
            // 
            // cbGridStyle
            // 
            this.cbGridStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridStyle.FormattingEnabled = true;
            this.cbGridStyle.Location = new System.Drawing.Point(65, 65);
            this.cbGridStyle.Name = "cbGridStyle";
            this.cbGridStyle.Size = new System.Drawing.Size(91, 21);
            this.cbGridStyle.TabIndex = 2;
            // 
            // cbShowGrid
            // 
            this.cbShowGrid.AutoSize = true;
            this.cbShowGrid.Location = new System.Drawing.Point(6, 42);
            this.cbShowGrid.Name = "cbShowGrid";
            this.cbShowGrid.Size = new System.Drawing.Size(73, 17);
            this.cbShowGrid.TabIndex = 1;
            this.cbShowGrid.Text = "Show grid";
            this.cbShowGrid.UseVisualStyleBackColor = true;
            // 
            // cbAlignToGrid
            // 
            this.cbAlignToGrid.AutoSize = true;
            this.cbAlignToGrid.Location = new System.Drawing.Point(6, 19);
            this.cbAlignToGrid.Name = "cbAlignToGrid";
            this.cbAlignToGrid.Size = new System.Drawing.Size(81, 17);
            this.cbAlignToGrid.TabIndex = 0;
            this.cbAlignToGrid.Text = "Align to grid";
            this.cbAlignToGrid.UseVisualStyleBackColor = true;
            // 
            // gbVisualize
            // 
            this.gbVisualize.Controls.Add(this.nudEdgeArrowSize);
            this.gbVisualize.Controls.Add(this.cbShowElementNames);
            this.gbVisualize.Controls.Add(this.cbMoreVisibleSelection);
            this.gbVisualize.Controls.Add(this.cbEdgeSectionArrowCap);
            this.gbVisualize.Controls.Add(this.label1);
            this.gbVisualize.Location = new System.Drawing.Point(6, 6);
            this.gbVisualize.Name = "gbVisualize";
            this.gbVisualize.Size = new System.Drawing.Size(168, 126);
            this.gbVisualize.TabIndex = 0;
            this.gbVisualize.TabStop = false;
            this.gbVisualize.Text = "Visualize";
            // 
            // nudEdgeArrowSize
            // 
            this.nudEdgeArrowSize.Location = new System.Drawing.Point(117, 88);
            this.nudEdgeArrowSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudEdgeArrowSize.Name = "nudEdgeArrowSize";
            this.nudEdgeArrowSize.Size = new System.Drawing.Size(39, 20);
            this.nudEdgeArrowSize.TabIndex = 10;
            this.nudEdgeArrowSize.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // cbShowElementNames
            // 
            this.cbShowElementNames.AutoSize = true;
            this.cbShowElementNames.Location = new System.Drawing.Point(6, 19);
            this.cbShowElementNames.Name = "cbShowElementNames";
            this.cbShowElementNames.Size = new System.Drawing.Size(127, 17);
            this.cbShowElementNames.TabIndex = 1;
            this.cbShowElementNames.Text = "Show element names";
            this.cbShowElementNames.UseVisualStyleBackColor = true;
            // 
            // cbMoreVisibleSelection
            // 
            this.cbMoreVisibleSelection.AutoSize = true;
            this.cbMoreVisibleSelection.Location = new System.Drawing.Point(6, 65);
            this.cbMoreVisibleSelection.Name = "cbMoreVisibleSelection";
            this.cbMoreVisibleSelection.Size = new System.Drawing.Size(127, 17);
            this.cbMoreVisibleSelection.TabIndex = 1;
            this.cbMoreVisibleSelection.Text = "More visible selection";
            this.cbMoreVisibleSelection.UseVisualStyleBackColor = true;
            // 
            // cbEdgeSectionArrowCap
            // 
            this.cbEdgeSectionArrowCap.AutoSize = true;
            this.cbEdgeSectionArrowCap.Location = new System.Drawing.Point(6, 42);
            this.cbEdgeSectionArrowCap.Name = "cbEdgeSectionArrowCap";
            this.cbEdgeSectionArrowCap.Size = new System.Drawing.Size(143, 17);
            this.cbEdgeSectionArrowCap.TabIndex = 1;
            this.cbEdgeSectionArrowCap.Text = "Edge sections arrow cap";
            this.cbEdgeSectionArrowCap.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Edge arrow size:";
            // 
            // tpView
            // 
            this.tpView.Controls.Add(this.gbResize);
            this.tpView.Controls.Add(this.gbPanels);
            this.tpView.Controls.Add(this.gbDesignArea);
            this.tpView.Location = new System.Drawing.Point(4, 22);
            this.tpView.Name = "tpView";
            this.tpView.Padding = new System.Windows.Forms.Padding(3);
            this.tpView.Size = new System.Drawing.Size(400, 293);
            this.tpView.TabIndex = 1;
            this.tpView.Text = "View";
            this.tpView.UseVisualStyleBackColor = true;
            // 
            // gbResize
            // 
            this.gbResize.Controls.Add(this.cbToolboxButtonResizeStyle);
            this.gbResize.Controls.Add(this.lbToolboxButtonsResizeStyleCaption);
            this.gbResize.Location = new System.Drawing.Point(9, 206);
            this.gbResize.Name = "gbResize";
            this.gbResize.Size = new System.Drawing.Size(388, 51);
            this.gbResize.TabIndex = 2;
            this.gbResize.TabStop = false;
            this.gbResize.Text = "Resize";
            this.gbResize.Visible = false;
            // 
            // cbToolboxButtonResizeStyle
            // 
            this.cbToolboxButtonResizeStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToolboxButtonResizeStyle.FormattingEnabled = true;
            this.cbToolboxButtonResizeStyle.Location = new System.Drawing.Point(152, 18);
            this.cbToolboxButtonResizeStyle.Name = "cbToolboxButtonResizeStyle";
            this.cbToolboxButtonResizeStyle.Size = new System.Drawing.Size(230, 21);
            this.cbToolboxButtonResizeStyle.TabIndex = 1;
            // 
            // lbToolboxButtonsResizeStyleCaption
            // 
            this.lbToolboxButtonsResizeStyleCaption.AutoSize = true;
            this.lbToolboxButtonsResizeStyleCaption.Location = new System.Drawing.Point(6, 21);
            this.lbToolboxButtonsResizeStyleCaption.Name = "lbToolboxButtonsResizeStyleCaption";
            this.lbToolboxButtonsResizeStyleCaption.Size = new System.Drawing.Size(140, 13);
            this.lbToolboxButtonsResizeStyleCaption.TabIndex = 0;
            this.lbToolboxButtonsResizeStyleCaption.Text = "Toolbox buttons resize style:";
            // 
            // gbPanels
            // 
            this.gbPanels.Controls.Add(this.flowLayoutPanel1);
            this.gbPanels.Location = new System.Drawing.Point(201, 6);
            this.gbPanels.Name = "gbPanels";
            this.gbPanels.Size = new System.Drawing.Size(193, 194);
            this.gbPanels.TabIndex = 1;
            this.gbPanels.TabStop = false;
            this.gbPanels.Text = "Panels";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cbShowToolbar);
            this.flowLayoutPanel1.Controls.Add(this.cbShowSelectionToolbar);
            this.flowLayoutPanel1.Controls.Add(this.cbShowStatusBar);
            this.flowLayoutPanel1.Controls.Add(this.cbShowToolbox);
            this.flowLayoutPanel1.Controls.Add(this.cbShowPropertyPane);
            this.flowLayoutPanel1.Controls.Add(this.cbShowTokenGamePane);
            this.flowLayoutPanel1.Controls.Add(this.cbShowOverview);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 19);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(168, 164);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // cbShowToolbar
            // 
            this.cbShowToolbar.AutoSize = true;
            this.cbShowToolbar.Location = new System.Drawing.Point(3, 3);
            this.cbShowToolbar.Name = "cbShowToolbar";
            this.cbShowToolbar.Size = new System.Drawing.Size(88, 17);
            this.cbShowToolbar.TabIndex = 0;
            this.cbShowToolbar.Text = "Show toolbar";
            this.cbShowToolbar.UseVisualStyleBackColor = true;
            // 
            // cbShowSelectionToolbar
            // 
            this.cbShowSelectionToolbar.AutoSize = true;
            this.cbShowSelectionToolbar.Location = new System.Drawing.Point(3, 26);
            this.cbShowSelectionToolbar.Name = "cbShowSelectionToolbar";
            this.cbShowSelectionToolbar.Size = new System.Drawing.Size(133, 17);
            this.cbShowSelectionToolbar.TabIndex = 0;
            this.cbShowSelectionToolbar.Text = "Show selection toolbar";
            this.cbShowSelectionToolbar.UseVisualStyleBackColor = true;
            // 
            // cbShowStatusBar
            // 
            this.cbShowStatusBar.AutoSize = true;
            this.cbShowStatusBar.Location = new System.Drawing.Point(3, 49);
            this.cbShowStatusBar.Name = "cbShowStatusBar";
            this.cbShowStatusBar.Size = new System.Drawing.Size(102, 17);
            this.cbShowStatusBar.TabIndex = 1;
            this.cbShowStatusBar.Text = "Show status bar";
            this.cbShowStatusBar.UseVisualStyleBackColor = true;
            // 
            // cbShowToolbox
            // 
            this.cbShowToolbox.AutoSize = true;
            this.cbShowToolbox.Location = new System.Drawing.Point(3, 72);
            this.cbShowToolbox.Name = "cbShowToolbox";
            this.cbShowToolbox.Size = new System.Drawing.Size(90, 17);
            this.cbShowToolbox.TabIndex = 2;
            this.cbShowToolbox.Text = "Show toolbox";
            this.cbShowToolbox.UseVisualStyleBackColor = true;
            // 
            // cbShowPropertyPane
            // 
            this.cbShowPropertyPane.AutoSize = true;
            this.cbShowPropertyPane.Location = new System.Drawing.Point(3, 95);
            this.cbShowPropertyPane.Name = "cbShowPropertyPane";
            this.cbShowPropertyPane.Size = new System.Drawing.Size(121, 17);
            this.cbShowPropertyPane.TabIndex = 3;
            this.cbShowPropertyPane.Text = "Show property pane";
            this.cbShowPropertyPane.UseVisualStyleBackColor = true;
            // 
            // cbShowTokenGamePane
            // 
            this.cbShowTokenGamePane.AutoSize = true;
            this.cbShowTokenGamePane.Location = new System.Drawing.Point(3, 118);
            this.cbShowTokenGamePane.Name = "cbShowTokenGamePane";
            this.cbShowTokenGamePane.Size = new System.Drawing.Size(139, 17);
            this.cbShowTokenGamePane.TabIndex = 4;
            this.cbShowTokenGamePane.Text = "Show token game pane";
            this.cbShowTokenGamePane.UseVisualStyleBackColor = true;
            // 
            // cbShowOverview
            // 
            this.cbShowOverview.AutoSize = true;
            this.cbShowOverview.Location = new System.Drawing.Point(3, 141);
            this.cbShowOverview.Name = "cbShowOverview";
            this.cbShowOverview.Size = new System.Drawing.Size(99, 17);
            this.cbShowOverview.TabIndex = 5;
            this.cbShowOverview.Text = "Show overview";
            this.cbShowOverview.UseVisualStyleBackColor = true;
            // 
            // gbDesignArea
            // 
            this.gbDesignArea.Controls.Add(this.cbEditHelperEnabled);
            this.gbDesignArea.Controls.Add(this.lbGrowHeightCaption);
            this.gbDesignArea.Controls.Add(this.lbGrowWidthCaption);
            this.gbDesignArea.Controls.Add(this.nudGrowHeight);
            this.gbDesignArea.Controls.Add(this.nudGrowWidth);
            this.gbDesignArea.Controls.Add(this.lbDefaultHeightCaption);
            this.gbDesignArea.Controls.Add(this.lbDefaultWidthCaption);
            this.gbDesignArea.Controls.Add(this.nudDefaultHeight);
            this.gbDesignArea.Controls.Add(this.nudDefaultWidth);
            this.gbDesignArea.Location = new System.Drawing.Point(6, 6);
            this.gbDesignArea.Name = "gbDesignArea";
            this.gbDesignArea.Size = new System.Drawing.Size(190, 194);
            this.gbDesignArea.TabIndex = 0;
            this.gbDesignArea.TabStop = false;
            this.gbDesignArea.Text = "Design area";
            // 
            // lbGrowHeightCaption
            // 
            this.lbGrowHeightCaption.AutoSize = true;
            this.lbGrowHeightCaption.Location = new System.Drawing.Point(6, 99);
            this.lbGrowHeightCaption.Name = "lbGrowHeightCaption";
            this.lbGrowHeightCaption.Size = new System.Drawing.Size(67, 13);
            this.lbGrowHeightCaption.TabIndex = 13;
            this.lbGrowHeightCaption.Text = "Grow height:";
            // 
            // lbGrowWidthCaption
            // 
            this.lbGrowWidthCaption.AutoSize = true;
            this.lbGrowWidthCaption.Location = new System.Drawing.Point(6, 73);
            this.lbGrowWidthCaption.Name = "lbGrowWidthCaption";
            this.lbGrowWidthCaption.Size = new System.Drawing.Size(63, 13);
            this.lbGrowWidthCaption.TabIndex = 11;
            this.lbGrowWidthCaption.Text = "Grow width:";
            // 
            // nudGrowHeight
            // 
            this.nudGrowHeight.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGrowHeight.Location = new System.Drawing.Point(87, 97);
            this.nudGrowHeight.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudGrowHeight.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGrowHeight.Name = "nudGrowHeight";
            this.nudGrowHeight.Size = new System.Drawing.Size(91, 20);
            this.nudGrowHeight.TabIndex = 12;
            this.nudGrowHeight.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nudGrowWidth
            // 
            this.nudGrowWidth.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGrowWidth.Location = new System.Drawing.Point(87, 71);
            this.nudGrowWidth.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudGrowWidth.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudGrowWidth.Name = "nudGrowWidth";
            this.nudGrowWidth.Size = new System.Drawing.Size(91, 20);
            this.nudGrowWidth.TabIndex = 10;
            this.nudGrowWidth.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lbDefaultHeightCaption
            // 
            this.lbDefaultHeightCaption.AutoSize = true;
            this.lbDefaultHeightCaption.Location = new System.Drawing.Point(6, 47);
            this.lbDefaultHeightCaption.Name = "lbDefaultHeightCaption";
            this.lbDefaultHeightCaption.Size = new System.Drawing.Size(76, 13);
            this.lbDefaultHeightCaption.TabIndex = 9;
            this.lbDefaultHeightCaption.Text = "Default height:";
            // 
            // lbDefaultWidthCaption
            // 
            this.lbDefaultWidthCaption.AutoSize = true;
            this.lbDefaultWidthCaption.Location = new System.Drawing.Point(6, 21);
            this.lbDefaultWidthCaption.Name = "lbDefaultWidthCaption";
            this.lbDefaultWidthCaption.Size = new System.Drawing.Size(72, 13);
            this.lbDefaultWidthCaption.TabIndex = 7;
            this.lbDefaultWidthCaption.Text = "Default width:";
            // 
            // nudDefaultHeight
            // 
            this.nudDefaultHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudDefaultHeight.Location = new System.Drawing.Point(88, 45);
            this.nudDefaultHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudDefaultHeight.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudDefaultHeight.Name = "nudDefaultHeight";
            this.nudDefaultHeight.Size = new System.Drawing.Size(90, 20);
            this.nudDefaultHeight.TabIndex = 8;
            this.nudDefaultHeight.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // nudDefaultWidth
            // 
            this.nudDefaultWidth.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudDefaultWidth.Location = new System.Drawing.Point(88, 19);
            this.nudDefaultWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudDefaultWidth.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudDefaultWidth.Name = "nudDefaultWidth";
            this.nudDefaultWidth.Size = new System.Drawing.Size(90, 20);
            this.nudDefaultWidth.TabIndex = 6;
            this.nudDefaultWidth.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // tpTokenGame
            // 
            this.tpTokenGame.Controls.Add(this.gbTokenGame);
            this.tpTokenGame.Location = new System.Drawing.Point(4, 22);
            this.tpTokenGame.Name = "tpTokenGame";
            this.tpTokenGame.Padding = new System.Windows.Forms.Padding(3);
            this.tpTokenGame.Size = new System.Drawing.Size(400, 293);
            this.tpTokenGame.TabIndex = 2;
            this.tpTokenGame.Text = "Token game";
            this.tpTokenGame.UseVisualStyleBackColor = true;
            // 
            // gbTokenGame
            // 
            this.gbTokenGame.Controls.Add(this.lbSec);
            this.gbTokenGame.Controls.Add(this.cbDefaultTokenGameMode);
            this.gbTokenGame.Controls.Add(this.lbDefaultTokenGameMode);
            this.gbTokenGame.Controls.Add(this.lbDefaultLargeScaleIterationCount);
            this.gbTokenGame.Controls.Add(this.lbDefaultTickInterval);
            this.gbTokenGame.Controls.Add(this.nudDefaultLargeScaleIterationCount);
            this.gbTokenGame.Controls.Add(this.nudDefaultTickInterval);
            this.gbTokenGame.Location = new System.Drawing.Point(6, 6);
            this.gbTokenGame.Name = "gbTokenGame";
            this.gbTokenGame.Size = new System.Drawing.Size(388, 102);
            this.gbTokenGame.TabIndex = 0;
            this.gbTokenGame.TabStop = false;
            this.gbTokenGame.Text = "Token game";
            // 
            // lbSec
            // 
            this.lbSec.AutoSize = true;
            this.lbSec.Location = new System.Drawing.Point(278, 21);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(24, 13);
            this.lbSec.TabIndex = 19;
            this.lbSec.Text = "sec";
            // 
            // cbDefaultTokenGameMode
            // 
            this.cbDefaultTokenGameMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultTokenGameMode.FormattingEnabled = true;
            this.cbDefaultTokenGameMode.Items.AddRange(new object[] {
            "Step by step",
            "Run"});
            this.cbDefaultTokenGameMode.Location = new System.Drawing.Point(183, 70);
            this.cbDefaultTokenGameMode.Name = "cbDefaultTokenGameMode";
            this.cbDefaultTokenGameMode.Size = new System.Drawing.Size(199, 21);
            this.cbDefaultTokenGameMode.TabIndex = 18;
            // 
            // lbDefaultTokenGameMode
            // 
            this.lbDefaultTokenGameMode.AutoSize = true;
            this.lbDefaultTokenGameMode.Location = new System.Drawing.Point(6, 73);
            this.lbDefaultTokenGameMode.Name = "lbDefaultTokenGameMode";
            this.lbDefaultTokenGameMode.Size = new System.Drawing.Size(132, 13);
            this.lbDefaultTokenGameMode.TabIndex = 17;
            this.lbDefaultTokenGameMode.Text = "Default token game mode:";
            // 
            // lbDefaultLargeScaleIterationCount
            // 
            this.lbDefaultLargeScaleIterationCount.AutoSize = true;
            this.lbDefaultLargeScaleIterationCount.Location = new System.Drawing.Point(6, 47);
            this.lbDefaultLargeScaleIterationCount.Name = "lbDefaultLargeScaleIterationCount";
            this.lbDefaultLargeScaleIterationCount.Size = new System.Drawing.Size(171, 13);
            this.lbDefaultLargeScaleIterationCount.TabIndex = 15;
            this.lbDefaultLargeScaleIterationCount.Text = "Default large scale iteration count::";
            this.lbDefaultLargeScaleIterationCount.Visible = false;
            // 
            // lbDefaultTickInterval
            // 
            this.lbDefaultTickInterval.AutoSize = true;
            this.lbDefaultTickInterval.Location = new System.Drawing.Point(6, 21);
            this.lbDefaultTickInterval.Name = "lbDefaultTickInterval";
            this.lbDefaultTickInterval.Size = new System.Drawing.Size(101, 13);
            this.lbDefaultTickInterval.TabIndex = 13;
            this.lbDefaultTickInterval.Text = "Default tick interval:";
            // 
            // nudDefaultLargeScaleIterationCount
            // 
            this.nudDefaultLargeScaleIterationCount.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudDefaultLargeScaleIterationCount.Location = new System.Drawing.Point(183, 45);
            this.nudDefaultLargeScaleIterationCount.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudDefaultLargeScaleIterationCount.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudDefaultLargeScaleIterationCount.Name = "nudDefaultLargeScaleIterationCount";
            this.nudDefaultLargeScaleIterationCount.Size = new System.Drawing.Size(90, 20);
            this.nudDefaultLargeScaleIterationCount.TabIndex = 14;
            this.nudDefaultLargeScaleIterationCount.ThousandsSeparator = true;
            this.nudDefaultLargeScaleIterationCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudDefaultLargeScaleIterationCount.Visible = false;
            // 
            // nudDefaultTickInterval
            // 
            this.nudDefaultTickInterval.DecimalPlaces = 2;
            this.nudDefaultTickInterval.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.nudDefaultTickInterval.Location = new System.Drawing.Point(183, 19);
            this.nudDefaultTickInterval.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.nudDefaultTickInterval.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
            this.nudDefaultTickInterval.Name = "nudDefaultTickInterval";
            this.nudDefaultTickInterval.Size = new System.Drawing.Size(90, 20);
            this.nudDefaultTickInterval.TabIndex = 12;
            this.nudDefaultTickInterval.Value = new decimal(new int[] { 5, 0, 0, 131072 });
            // 
            // tpDiskMemory
            // 
            this.tpDiskMemory.Controls.Add(this.gbMemory);
            this.tpDiskMemory.Controls.Add(this.gbDisk);
            this.tpDiskMemory.Location = new System.Drawing.Point(4, 22);
            this.tpDiskMemory.Name = "tpDiskMemory";
            this.tpDiskMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tpDiskMemory.Size = new System.Drawing.Size(400, 293);
            this.tpDiskMemory.TabIndex = 3;
            this.tpDiskMemory.Text = "Disk, memory";
            this.tpDiskMemory.UseVisualStyleBackColor = true;
            // 
            // gbMemory
            // 
            this.gbMemory.Controls.Add(this.cbBindStackSizes);
            this.gbMemory.Controls.Add(this.nudRedoStackSize);
            this.gbMemory.Controls.Add(this.nudUndoStackSize);
            this.gbMemory.Controls.Add(this.cbRedoStackSizeUnlimited);
            this.gbMemory.Controls.Add(this.cbUndoStackSizeUnlimited);
            this.gbMemory.Controls.Add(this.lbRedoStackSizeCaption);
            this.gbMemory.Controls.Add(this.lbUndoStackSizeCaption);
            this.gbMemory.Location = new System.Drawing.Point(6, 65);
            this.gbMemory.Name = "gbMemory";
            this.gbMemory.Size = new System.Drawing.Size(388, 166);
            this.gbMemory.TabIndex = 2;
            this.gbMemory.TabStop = false;
            this.gbMemory.Text = "Memory";
            // 
            // cbBindStackSizes
            // 
            this.cbBindStackSizes.AutoSize = true;
            this.cbBindStackSizes.Location = new System.Drawing.Point(202, 47);
            this.cbBindStackSizes.Name = "cbBindStackSizes";
            this.cbBindStackSizes.Size = new System.Drawing.Size(102, 17);
            this.cbBindStackSizes.TabIndex = 12;
            this.cbBindStackSizes.Text = "Bind stack sizes";
            this.cbBindStackSizes.UseVisualStyleBackColor = true;
            // 
            // nudRedoStackSize
            // 
            this.nudRedoStackSize.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudRedoStackSize.Location = new System.Drawing.Point(110, 97);
            this.nudRedoStackSize.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudRedoStackSize.Name = "nudRedoStackSize";
            this.nudRedoStackSize.Size = new System.Drawing.Size(71, 20);
            this.nudRedoStackSize.TabIndex = 8;
            this.nudRedoStackSize.ValueChanged += new System.EventHandler(this.nudRedoStackSize_ValueChanged);
            // 
            // nudUndoStackSize
            // 
            this.nudUndoStackSize.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudUndoStackSize.Location = new System.Drawing.Point(110, 45);
            this.nudUndoStackSize.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudUndoStackSize.Name = "nudUndoStackSize";
            this.nudUndoStackSize.Size = new System.Drawing.Size(71, 20);
            this.nudUndoStackSize.TabIndex = 11;
            this.nudUndoStackSize.ValueChanged += new System.EventHandler(this.nudUndoStackSize_ValueChanged);
            // 
            // cbRedoStackSizeUnlimited
            // 
            this.cbRedoStackSizeUnlimited.AutoSize = true;
            this.cbRedoStackSizeUnlimited.Location = new System.Drawing.Point(21, 97);
            this.cbRedoStackSizeUnlimited.Name = "cbRedoStackSizeUnlimited";
            this.cbRedoStackSizeUnlimited.Size = new System.Drawing.Size(69, 17);
            this.cbRedoStackSizeUnlimited.TabIndex = 7;
            this.cbRedoStackSizeUnlimited.Text = "Unlimited";
            this.cbRedoStackSizeUnlimited.UseVisualStyleBackColor = true;
            this.cbRedoStackSizeUnlimited.CheckedChanged += new System.EventHandler(this.cbRedoStackSizeUnlimited_CheckedChanged);
            // 
            // cbUndoStackSizeUnlimited
            // 
            this.cbUndoStackSizeUnlimited.AutoSize = true;
            this.cbUndoStackSizeUnlimited.Location = new System.Drawing.Point(21, 45);
            this.cbUndoStackSizeUnlimited.Name = "cbUndoStackSizeUnlimited";
            this.cbUndoStackSizeUnlimited.Size = new System.Drawing.Size(69, 17);
            this.cbUndoStackSizeUnlimited.TabIndex = 10;
            this.cbUndoStackSizeUnlimited.Text = "Unlimited";
            this.cbUndoStackSizeUnlimited.UseVisualStyleBackColor = true;
            this.cbUndoStackSizeUnlimited.CheckedChanged += new System.EventHandler(this.cbUndoStackSizeUnlimited_CheckedChanged);
            // 
            // lbRedoStackSizeCaption
            // 
            this.lbRedoStackSizeCaption.AutoSize = true;
            this.lbRedoStackSizeCaption.Location = new System.Drawing.Point(6, 73);
            this.lbRedoStackSizeCaption.Name = "lbRedoStackSizeCaption";
            this.lbRedoStackSizeCaption.Size = new System.Drawing.Size(86, 13);
            this.lbRedoStackSizeCaption.TabIndex = 6;
            this.lbRedoStackSizeCaption.Text = "Redo stack size:";
            // 
            // lbUndoStackSizeCaption
            // 
            this.lbUndoStackSizeCaption.AutoSize = true;
            this.lbUndoStackSizeCaption.Location = new System.Drawing.Point(6, 21);
            this.lbUndoStackSizeCaption.Name = "lbUndoStackSizeCaption";
            this.lbUndoStackSizeCaption.Size = new System.Drawing.Size(86, 13);
            this.lbUndoStackSizeCaption.TabIndex = 9;
            this.lbUndoStackSizeCaption.Text = "Undo stack size:";
            // 
            // gbDisk
            // 
            this.gbDisk.Controls.Add(this.cbDefaultFileType);
            this.gbDisk.Controls.Add(this.lbDefaultFileType);
            this.gbDisk.Location = new System.Drawing.Point(6, 6);
            this.gbDisk.Name = "gbDisk";
            this.gbDisk.Size = new System.Drawing.Size(388, 53);
            this.gbDisk.TabIndex = 1;
            this.gbDisk.TabStop = false;
            this.gbDisk.Text = "Disk";
            // 
            // cbDefaultFileType
            // 
            this.cbDefaultFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultFileType.FormattingEnabled = true;
            this.cbDefaultFileType.Items.AddRange(new object[] {
            ".pn file (binary)",
            "PNML file (XML)"});
            this.cbDefaultFileType.Location = new System.Drawing.Point(95, 18);
            this.cbDefaultFileType.Name = "cbDefaultFileType";
            this.cbDefaultFileType.Size = new System.Drawing.Size(209, 21);
            this.cbDefaultFileType.TabIndex = 18;
            // 
            // lbDefaultFileType
            // 
            this.lbDefaultFileType.AutoSize = true;
            this.lbDefaultFileType.Location = new System.Drawing.Point(6, 21);
            this.lbDefaultFileType.Name = "lbDefaultFileType";
            this.lbDefaultFileType.Size = new System.Drawing.Size(83, 13);
            this.lbDefaultFileType.TabIndex = 13;
            this.lbDefaultFileType.Text = "Default file type:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(345, 337);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(264, 337);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbEditHelperEnabled
            // 
            this.cbEditHelperEnabled.AutoSize = true;
            this.cbEditHelperEnabled.Location = new System.Drawing.Point(7, 137);
            this.cbEditHelperEnabled.Name = "cbEditHelperEnabled";
            this.cbEditHelperEnabled.Size = new System.Drawing.Size(131, 17);
            this.cbEditHelperEnabled.TabIndex = 14;
            this.cbEditHelperEnabled.Text = "Enable edit helper tool";
            this.cbEditHelperEnabled.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 372);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tcSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.tcSettings.ResumeLayout(false);
            this.tpEditor.ResumeLayout(false);
            this.gbEdit.ResumeLayout(false);
            this.gbEdit.PerformLayout();
            this.gbGrid.ResumeLayout(false);
            this.gbGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridWidth)).EndInit();
            this.gbVisualize.ResumeLayout(false);
            this.gbVisualize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEdgeArrowSize)).EndInit();
            this.tpView.ResumeLayout(false);
            this.gbResize.ResumeLayout(false);
            this.gbResize.PerformLayout();
            this.gbPanels.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.gbDesignArea.ResumeLayout(false);
            this.gbDesignArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrowHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrowWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultWidth)).EndInit();
            this.tpTokenGame.ResumeLayout(false);
            this.gbTokenGame.ResumeLayout(false);
            this.gbTokenGame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultLargeScaleIterationCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultTickInterval)).EndInit();
            this.tpDiskMemory.ResumeLayout(false);
            this.gbMemory.ResumeLayout(false);
            this.gbMemory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedoStackSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUndoStackSize)).EndInit();
            this.gbDisk.ResumeLayout(false);
            this.gbDisk.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpEditor;
        private System.Windows.Forms.GroupBox gbVisualize;
        private System.Windows.Forms.TabPage tpView;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbGrid;
        private System.Windows.Forms.CheckBox cbAlignToGrid;
        private System.Windows.Forms.CheckBox cbShowElementNames;
        private System.Windows.Forms.CheckBox cbEdgeSectionArrowCap;
        private System.Windows.Forms.CheckBox cbShowGrid;
        private System.Windows.Forms.ComboBox cbGridStyle;
        private System.Windows.Forms.Label lbGridStyleCaption;
        private System.Windows.Forms.GroupBox gbEdit;
        private System.Windows.Forms.Label lbDefaultTransitionOrientationCaption;
        private System.Windows.Forms.CheckBox cbAddMultipleElements;
        private System.Windows.Forms.ComboBox cbDefaultTransitionOrientation;
        private System.Windows.Forms.Label lbGridHeightCaption;
        private System.Windows.Forms.Label lbGridWidthCaption;
        private System.Windows.Forms.NumericUpDown nudGridHeight;
        private System.Windows.Forms.NumericUpDown nudGridWidth;
        private System.Windows.Forms.Label lbOrphanEdgesDelete;
        private System.Windows.Forms.Label lbOrphanEdgesCutCopy;
        private System.Windows.Forms.GroupBox gbDesignArea;
        private System.Windows.Forms.Label lbGrowHeightCaption;
        private System.Windows.Forms.Label lbGrowWidthCaption;
        private System.Windows.Forms.NumericUpDown nudGrowHeight;
        private System.Windows.Forms.NumericUpDown nudGrowWidth;
        private System.Windows.Forms.Label lbDefaultHeightCaption;
        private System.Windows.Forms.Label lbDefaultWidthCaption;
        private System.Windows.Forms.NumericUpDown nudDefaultHeight;
        private System.Windows.Forms.NumericUpDown nudDefaultWidth;
        private System.Windows.Forms.GroupBox gbPanels;
        private System.Windows.Forms.CheckBox cbShowTokenGamePane;
        private System.Windows.Forms.CheckBox cbShowPropertyPane;
        private System.Windows.Forms.CheckBox cbShowToolbox;
        private System.Windows.Forms.CheckBox cbShowStatusBar;
        private System.Windows.Forms.CheckBox cbShowToolbar;
        private System.Windows.Forms.TabPage tpTokenGame;
        private System.Windows.Forms.GroupBox gbTokenGame;
        private System.Windows.Forms.Label lbDefaultTokenGameMode;
        private System.Windows.Forms.Label lbDefaultLargeScaleIterationCount;
        private System.Windows.Forms.Label lbDefaultTickInterval;
        private System.Windows.Forms.NumericUpDown nudDefaultLargeScaleIterationCount;
        private System.Windows.Forms.NumericUpDown nudDefaultTickInterval;
        private System.Windows.Forms.ComboBox cbDefaultTokenGameMode;
        private System.Windows.Forms.GroupBox gbResize;
        private System.Windows.Forms.Label lbToolboxButtonsResizeStyleCaption;
        private System.Windows.Forms.ComboBox cbToolboxButtonResizeStyle;
        private System.Windows.Forms.TabPage tpDiskMemory;
        private System.Windows.Forms.GroupBox gbDisk;
        private System.Windows.Forms.ComboBox cbDefaultFileType;
        private System.Windows.Forms.Label lbDefaultFileType;
        private System.Windows.Forms.GroupBox gbMemory;
        private System.Windows.Forms.NumericUpDown nudRedoStackSize;
        private System.Windows.Forms.CheckBox cbRedoStackSizeUnlimited;
        private System.Windows.Forms.Label lbRedoStackSizeCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.NumericUpDown nudUndoStackSize;
        private System.Windows.Forms.CheckBox cbUndoStackSizeUnlimited;
        private System.Windows.Forms.Label lbUndoStackSizeCaption;
        private System.Windows.Forms.CheckBox cbBindStackSizes;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.ComboBox cbOrphanEdgesCutCopy;
        private System.Windows.Forms.ComboBox cbOrphanEdgesDelete;
        private System.Windows.Forms.CheckBox cbMoreVisibleSelection;
        private System.Windows.Forms.CheckBox cbShowSelectionToolbar;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.NumericUpDown nudEdgeArrowSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbShowOverview;
        private System.Windows.Forms.CheckBox cbEditHelperEnabled;
    }
}
