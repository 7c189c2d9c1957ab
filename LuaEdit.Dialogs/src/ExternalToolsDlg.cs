/*
 * Edits the list of external tools stored as XML under the application data folder: add, delete,
 * reorder and edit each entry. LoadExternalTools fills the list box from the file. Selecting an
 * item points the one shared BindingSource at that tool and rebinds the editor fields, so edits go
 * into the listed objects. DataBindingCommitValues runs before the selection changes, a tool moves
 * or the list is saved, so the focused field's value reaches its tool. SaveExternalTools rebuilds
 * ExternalTools from the list and writes the file. A Cancel close compares the list with the last
 * load or save and offers to save or reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LuaEdit.Dialogs
{
    /// <summary>
    /// Modal dialog whose OK and Cancel buttons set DialogResult themselves; FormClosing reads that
    /// result to decide whether unsaved edits need a prompt.
    /// </summary>
    public class ExternalToolsDlg : Form
    {
        /// <summary>
        /// {0} is filled with a number starting at 1.
        /// </summary>
        readonly string NewToolDefaultName = "[New Tool {0}]";
        /// <summary>
        /// The number of tools at the last load or save, compared on Cancel to detect adds and
        /// deletes.
        /// </summary>
        int _lastLoadExternalToolCount;
        /// <summary>
        /// Replaced on every load that finds the file and on every save, so it stays null while no
        /// file existed and nothing has been saved.
        /// </summary>
        ExternalToolsCollection _externalToolsCollection;
        /// <summary>
        /// Created on the first selection and then retargeted at each selected tool by changing its
        /// DataSource.
        /// </summary>
        BindingSource _currentBindingSource;

        /// <summary>
        /// Owns the image list and both context menus, which Dispose releases with the form.
        /// </summary>
        IContainer components;
        ListBox lstTools;
        Label label1;
        Button btnAdd;
        Button btnDelete;
        Button btnMoveUp;
        Button btnMoveDown;
        Button btnCancel;
        Button btnOK;
        Label label2;
        Label label3;
        Label label4;
        Label label5;
        TextBox txtTitle;
        TextBox txtCmd;
        Button btnBrowseCmd;
        TextBox txtArgs;
        TextBox txtInitialDir;
        Button btnArgsExpressionBuilder;
        ImageList imlExternalTools;
        Button btnInitialDirExpressionBuilder;
        ContextMenuStrip menuStripArgsExpressionBuilder;
        ToolStripMenuItem itemPathToolStripMenuItem;
        ToolStripMenuItem itemDirectoryToolStripMenuItem;
        ToolStripMenuItem itemFileNameToolStripMenuItem;
        ToolStripMenuItem itemExtensionToolStripMenuItem;
        ToolStripSeparator toolStripSeparator1;
        ToolStripMenuItem currentLineToolStripMenuItem;
        ToolStripMenuItem currentColumnToolStripMenuItem;
        ToolStripMenuItem currentTextToolStripMenuItem;
        ToolStripSeparator toolStripSeparator2;
        ToolStripMenuItem projectDirectoryToolStripMenuItem;
        ToolStripMenuItem projectFileNameToolStripMenuItem;
        ToolStripSeparator toolStripSeparator3;
        ToolStripMenuItem solutionDirectoryToolStripMenuItem;
        ToolStripMenuItem solutionFileNameToolStripMenuItem;
        ContextMenuStrip menuStripInitialDirExpressionBuilder;
        ToolStripMenuItem itemDirectoryToolStripMenuItem1;
        ToolStripSeparator toolStripSeparator4;
        ToolStripMenuItem projectDirectoryToolStripMenuItem1;
        ToolStripSeparator toolStripSeparator5;
        ToolStripMenuItem solutionDirectoryToolStripMenuItem1;
        CheckBox chkUseOutputWindow;
        CheckBox chkPromptForArgs;
        CheckBox chkTreatOutputAsUnicode;
        CheckBox chkCloseOnExit;
        OpenFileDialog openFileDlg;

        /// <summary>
        /// Controls must exist before loading, because LoadExternalTools fills lstTools and selects
        /// index 0, which raises the handler that binds the text boxes.
        /// </summary>
        public ExternalToolsDlg()
        {
            InitializeComponent();
            LoadExternalTools();
        }

        /// <summary>
        /// The tools as last loaded or saved, not the unsaved list being edited.
        /// </summary>
        public ExternalToolsCollection ExternalTools { get { return _externalToolsCollection; } }
        /// <summary>
        /// Evaluated on every load and save, so the path follows
        /// FrameworkManager.ApplicationDataPath at the time of each call.
        /// </summary>
        string ExternalToolsDataFileName { get { return Path.Combine(FrameworkManager.ApplicationDataPath, "ExternalTools.xml"); } }

        /// <summary>
        /// Shared Click handler for every arguments menu item. With text "-o " and the caret at 3,
        /// choosing Item Path gives "-o $(ItemPath)".
        /// </summary>
        void OnArgsExpressionBuilderMenuClick(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            // The menu item's Tag holds the placeholder, which is inserted at the caret without
            // replacing the selection.
            txtArgs.Text = txtArgs.Text.Insert(txtArgs.SelectionStart, menuItem.Tag.ToString());
        }

        /// <summary>
        /// Same insertion as the arguments handler, but fed by the initial-directory menu, which
        /// offers only the three directory placeholders.
        /// </summary>
        void OnInitialDirExpressionBuilderMenuClick(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            txtInitialDir.Text = txtInitialDir.Text.Insert(txtInitialDir.SelectionStart, menuItem.Tag.ToString());
        }

        /// <summary>
        /// Only a Cancel close asks about unsaved edits; OK has already saved. Yes saves and lets
        /// the dialog close, Cancel keeps it open, and No reloads the file so the list drops the
        /// edits.
        /// </summary>
        void ExternalToolsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Cancel button and Escape (through CancelButton) both give Cancel here; OK closes
            // with DialogResult OK and skips the check because it has already saved.
            if (DialogResult == DialogResult.Cancel)
            {
                // Detect if we should save the external tools
                bool modified = _lastLoadExternalToolCount != lstTools.Items.Count;
                // With equal counts the check falls back to each tool's Modified flag, which
                // SaveExternalTools clears.
                if (!modified)
                {
                    foreach (object obj in lstTools.Items)
                        if ((obj as ExternalTool).Modified)
                        {
                            modified = true;
                            break;
                        }

                }
                if (modified)
                {
                    switch (MessageBox.Show("Do you want to save your changes?", "LuaEdit", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            SaveExternalTools();
                            // Returning skips the reload below, so the list keeps the tools that
                            // were just written.
                            return;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;
                        case DialogResult.No:
                            // Breaking out of the switch reaches the reload, which replaces the
                            // edited tools with the ones in the file.
                            break;
                    }
                    // Reload
                    LoadExternalTools();
                }
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler returns.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            // Push the focused field's pending edit into its tool before saving.
            DataBindingCommitValues();
            SaveExternalTools();
        }

        void lstTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Commit to the previously bound tool before its bindings are replaced.
            DataBindingCommitValues();

            // With nothing selected, the old bindings stay in place and the move buttons keep
            // their last state.
            if (lstTools.SelectedItem != null)
            {
                // One binding source serves every tool: Mono never unhooks a cleared binding from
                // its control, so a source per tool let a tool shown earlier take the fields' edits.
                if (_currentBindingSource == null)
                    _currentBindingSource = new BindingSource();
                // Set before the bindings are recreated, so each new binding reads its first value
                // from the newly selected tool.
                _currentBindingSource.DataSource = lstTools.SelectedItem as ExternalTool;
                // Each property may be bound only once per control, so old bindings are cleared
                // before rebinding.
                txtTitle.DataBindings.Clear();
                txtTitle.DataBindings.Add("Text", _currentBindingSource, "Title");
                txtCmd.DataBindings.Clear();
                txtCmd.DataBindings.Add("Text", _currentBindingSource, "Command");
                txtArgs.DataBindings.Clear();
                txtArgs.DataBindings.Add("Text", _currentBindingSource, "Arguments");
                txtInitialDir.DataBindings.Clear();
                txtInitialDir.DataBindings.Add("Text", _currentBindingSource, "InitialDir");
                chkUseOutputWindow.DataBindings.Clear();
                chkUseOutputWindow.DataBindings.Add("Checked", _currentBindingSource, "UseOutputWindow");
                chkPromptForArgs.DataBindings.Clear();
                chkPromptForArgs.DataBindings.Add("Checked", _currentBindingSource, "PromptForArguments");
                chkTreatOutputAsUnicode.DataBindings.Clear();
                chkTreatOutputAsUnicode.DataBindings.Add("Checked", _currentBindingSource, "TreatOutputAsUnicode");
                chkCloseOnExit.DataBindings.Clear();
                chkCloseOnExit.DataBindings.Add("Checked", _currentBindingSource, "CloseOnExit");

                // The first item cannot move up and the last cannot move down.
                btnMoveUp.Enabled = lstTools.Items.Count > 0 && lstTools.SelectedIndex != 0;
                // With 3 items and index 2 selected, Move Up is enabled and Move Down is disabled,
                // since 2 < 2 fails.
                btnMoveDown.Enabled = lstTools.Items.Count > 0 && lstTools.SelectedIndex < lstTools.Items.Count - 1;
            }
        }

        /// <summary>
        /// Picks the lowest free default title, appends a new tool with it and selects that tool.
        /// </summary>
        void btnAdd_Click(object sender, EventArgs e)
        {
            // i walks the items and j is the number placed in the candidate title.
            int i = 0;
            int j = 1;
            string toolTitle = string.Format(NewToolDefaultName, j);
            // A clash restarts the scan at 0, so the title is unique among all items, ignoring
            // case. With "[New Tool 1]" and "[new tool 2]" present, the result is "[New Tool 3]".
            while (i < lstTools.Items.Count)
            {
                if ((lstTools.Items[i] as ExternalTool).Title.Equals(toolTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    i = 0;
                    j++;
                    toolTitle = string.Format(NewToolDefaultName, j);
                }
                else
                    i++;
            }

            // A new tool starts with only its title set here; the other fields come from the
            // ExternalTool constructor.
            ExternalTool newExternalTool = new ExternalTool(toolTitle);
            int index = lstTools.Items.Add(newExternalTool);
            // Selecting the tool raises SelectedIndexChanged, which binds the editor fields to it.
            lstTools.SelectedIndex = index;
            // The new item is last, so no other tool's Index shifts and no ResetIndices call is
            // needed.
            newExternalTool.Index = index;
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            int i = lstTools.SelectedIndex;

            // With nothing selected, SelectedIndex is -1 and the click does nothing.
            if (i >= 0)
            {
                // Deleting index 2 of 3 items leaves 2, so the selection falls back to index 1;
                // deleting the only item leaves nothing selected.
                lstTools.Items.RemoveAt(i);
                // Index must equal the list position, because the move handlers and the sort on
                // load rely on it.
                ResetIndices();

                // Select the item that moved into the deleted slot, or the new last item if the
                // last one was deleted. An emptied list leaves nothing selected.
                if (i < lstTools.Items.Count)
                    lstTools.SelectedIndex = i;
                else if (i > 0)
                    lstTools.SelectedIndex = lstTools.Items.Count - 1;
            }
        }

        /// <summary>
        /// Expects a selection that is not the first item, the state in which SelectedIndexChanged
        /// enables this button, so Index - 1 is at least 0.
        /// </summary>
        void btnMoveUp_Click(object sender, EventArgs e)
        {
            ExternalTool selectedTool = lstTools.Items[lstTools.SelectedIndex] as ExternalTool;
            // Make sure we commit the data-binding changes 
            DataBindingCommitValues();
            // selectedTool.Index still holds the old position here because ResetIndices runs only
            // after the move.
            lstTools.Items.RemoveAt(selectedTool.Index);
            // Moving the tool at 2 up removes it, reinserts it at 1 and pushes the former item at
            // 1 down to 2.
            lstTools.Items.Insert(selectedTool.Index - 1, selectedTool);
            // Setting SelectedIndex raises SelectedIndexChanged, which rebinds the fields and
            // recomputes both move buttons before the renumbering.
            lstTools.SelectedIndex = selectedTool.Index - 1;
            // Renumbers the list so both swapped tools hold their new positions.
            ResetIndices();
        }

        /// <summary>
        /// Mirror of Move Up; expects a selection that is not the last item.
        /// </summary>
        void btnMoveDown_Click(object sender, EventArgs e)
        {
            ExternalTool selectedTool = lstTools.Items[lstTools.SelectedIndex] as ExternalTool;
            // Make sure we commit the data-binding changes 
            DataBindingCommitValues();
            lstTools.Items.RemoveAt(selectedTool.Index);
            // After RemoveAt, Index + 1 is at most the shortened count, so Insert may append: with
            // 3 items, moving index 1 down removes it and reinserts it at 2.
            lstTools.Items.Insert(selectedTool.Index + 1, selectedTool);
            lstTools.SelectedIndex = selectedTool.Index + 1;
            ResetIndices();
        }

        void btnBrowseCmd_Click(object sender, EventArgs e)
        {
            // An empty command leaves the start folder for the file dialog to choose.
            openFileDlg.InitialDirectory = string.IsNullOrEmpty(txtCmd.Text) ? string.Empty : Path.GetDirectoryName(txtCmd.Text);

            // Only OK copies the chosen path; the new text raises TextChanged, which reruns
            // ValidateOptions.
            if (openFileDlg.ShowDialog() == DialogResult.OK)
                txtCmd.Text = openFileDlg.FileName;
        }

        /// <summary>
        /// Opens the menu at the button's right edge, level with its top, in the button's own
        /// coordinates.
        /// </summary>
        void btnArgsExpressionBuilder_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;

            if (control != null)
                menuStripArgsExpressionBuilder.Show(control, new Point(control.Width, 0));
        }

        void btnInitialDirExpressionBuilder_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;

            if (control != null)
                menuStripInitialDirExpressionBuilder.Show(control, new Point(control.Width, 0));
        }

        /// <summary>
        /// The command text and every option box rerun one shared check, since the enabled states
        /// depend on both.
        /// </summary>
        void txtCmd_TextChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        void chkUseOutputWindow_CheckedChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        void chkTreatOutputAsUnicode_CheckedChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        void chkPromptForArgs_CheckedChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        void chkCloseOnExit_CheckedChanged(object sender, EventArgs e)
        {
            ValidateOptions();
        }

        /// <summary>
        /// Changes only the Enabled states; each box keeps its bound Checked value, so a disabled
        /// box can still hold true.
        /// </summary>
        void ValidateOptions()
        {
            // GetExtension keeps the leading dot and gives an empty string for a name without one,
            // so "run" yields "" and "run.bat" yields ".bat".
            string extension = string.IsNullOrEmpty(txtCmd.Text) ? string.Empty : Path.GetExtension(txtCmd.Text);

            // Both options are enabled only when the command has an extension other than ".exe", in
            // any case. "run.bat" enables them, and "run.exe", "RUN.EXE" or "run" disables them.
            chkCloseOnExit.Enabled = !string.IsNullOrEmpty(extension) && !extension.Equals(".exe", StringComparison.InvariantCultureIgnoreCase);
            chkUseOutputWindow.Enabled = !string.IsNullOrEmpty(extension) && !extension.Equals(".exe", StringComparison.InvariantCultureIgnoreCase);
            // The Unicode option depends on the output window being both enabled and checked.
            chkTreatOutputAsUnicode.Enabled = chkUseOutputWindow.Enabled && chkUseOutputWindow.Checked;
        }

        /// <summary>
        /// Pushes every control's current value into the tool behind _currentBindingSource; the
        /// selection, move and OK handlers run it before they change the selection, the order or
        /// the file.
        /// </summary>
        void DataBindingCommitValues()
        {
            // Null until the first tool is selected, so there is nothing to commit before then.
            if (_currentBindingSource != null)
            {
                // List-change events are suppressed while all eight values are written, then
                // turned back on.
                _currentBindingSource.RaiseListChangedEvents = false;
                // Indexing DataBindings by property name finds the single binding that
                // SelectedIndexChanged added to each control.
                txtTitle.DataBindings["Text"].WriteValue();
                txtCmd.DataBindings["Text"].WriteValue();
                txtArgs.DataBindings["Text"].WriteValue();
                txtInitialDir.DataBindings["Text"].WriteValue();
                chkUseOutputWindow.DataBindings["Checked"].WriteValue();
                chkPromptForArgs.DataBindings["Checked"].WriteValue();
                chkTreatOutputAsUnicode.DataBindings["Checked"].WriteValue();
                chkCloseOnExit.DataBindings["Checked"].WriteValue();
                _currentBindingSource.RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// Makes each tool's Index equal its list position; it runs after each delete and move, and
        /// the saved Index is the sort key on the next load.
        /// </summary>
        void ResetIndices()
        {
            for (int i = 0; i < lstTools.Items.Count; i++)
                (lstTools.Items[i] as ExternalTool).Index = i;
        }

        /// <summary>
        /// Builds a fresh collection from the list in display order, clearing each tool's Modified
        /// flag, then writes it as XML.
        /// </summary>
        void SaveExternalTools()
        {
            List<ExternalTool> externalTools = new List<ExternalTool>();
            _externalToolsCollection = new ExternalToolsCollection();

            foreach (object obj in lstTools.Items)
            {
                ExternalTool externalTool = obj as ExternalTool;
                // Clearing Modified and recording the count below make a later Cancel see no
                // pending changes.
                externalTool.Modified = false;
                externalTools.Add(externalTool);
            }

            _externalToolsCollection.ExternalTools = externalTools.ToArray();
            _lastLoadExternalToolCount = externalTools.Count;

            // The file is overwritten with the current list in display order.
            using (TextWriter writer = new StreamWriter(ExternalToolsDataFileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ExternalToolsCollection));
                serializer.Serialize(writer, _externalToolsCollection);
            }
        }

        /// <summary>
        /// Replaces the list with the saved tools and resets the count that Cancel compares
        /// against; the constructor calls it, and so does FormClosing when the user declines to
        /// save.
        /// </summary>
        void LoadExternalTools()
        {
            // With no file the list stays as it is.
            if (File.Exists(ExternalToolsDataFileName))
            {
                using (TextReader reader = new StreamReader(ExternalToolsDataFileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ExternalToolsCollection));
                    _externalToolsCollection = serializer.Deserialize(reader) as ExternalToolsCollection;
                }

                lstTools.Items.Clear();
                // Sort by the saved Index so the display order matches the order at save time.
                Array.Sort(_externalToolsCollection.ExternalTools, (tool1, tool2) => tool1.Index.CompareTo(tool2.Index));

                foreach (ExternalTool tool in _externalToolsCollection.ExternalTools)
                {
                    // The list holds the objects returned by Clone, not the deserialized ones kept
                    // in _externalToolsCollection.
                    lstTools.Items.Add(tool.Clone());
                }
                // The baseline is the loaded length, which matches the list just filled.
                _lastLoadExternalToolCount = _externalToolsCollection.ExternalTools.Length;

                // Selecting the first tool binds the editor fields to it.
                if (lstTools.Items.Count > 0)
                    lstTools.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the image list and context menus through components before the base form
            // disposes itself.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control, wires the event handlers and gives each placeholder
        /// menu item the Tag text that the menu handlers insert.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExternalToolsDlg));
            this.lstTools = new ListBox();
            this.label1 = new Label();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnMoveUp = new Button();
            this.btnMoveDown = new Button();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtTitle = new TextBox();
            this.txtCmd = new TextBox();
            this.btnBrowseCmd = new Button();
            this.txtArgs = new TextBox();
            this.txtInitialDir = new TextBox();
            this.btnArgsExpressionBuilder = new Button();
            this.imlExternalTools = new ImageList(this.components);
            this.btnInitialDirExpressionBuilder = new Button();
            this.menuStripArgsExpressionBuilder = new ContextMenuStrip(this.components);
            this.itemPathToolStripMenuItem = new ToolStripMenuItem();
            this.itemDirectoryToolStripMenuItem = new ToolStripMenuItem();
            this.itemFileNameToolStripMenuItem = new ToolStripMenuItem();
            this.itemExtensionToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.currentLineToolStripMenuItem = new ToolStripMenuItem();
            this.currentColumnToolStripMenuItem = new ToolStripMenuItem();
            this.currentTextToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.projectDirectoryToolStripMenuItem = new ToolStripMenuItem();
            this.projectFileNameToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.solutionDirectoryToolStripMenuItem = new ToolStripMenuItem();
            this.solutionFileNameToolStripMenuItem = new ToolStripMenuItem();
            this.menuStripInitialDirExpressionBuilder = new ContextMenuStrip(this.components);
            this.itemDirectoryToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.projectDirectoryToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.solutionDirectoryToolStripMenuItem1 = new ToolStripMenuItem();
            this.chkUseOutputWindow = new CheckBox();
            this.chkPromptForArgs = new CheckBox();
            this.chkTreatOutputAsUnicode = new CheckBox();
            this.chkCloseOnExit = new CheckBox();
            this.openFileDlg = new OpenFileDialog();
            this.menuStripArgsExpressionBuilder.SuspendLayout();
            this.menuStripInitialDirExpressionBuilder.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstTools
            // 
            this.lstTools.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstTools.FormattingEnabled = true;
            this.lstTools.Location = new Point(12, 36);
            this.lstTools.Name = "lstTools";
            this.lstTools.Size = new Size(370, 160);
            this.lstTools.TabIndex = 0;
            this.lstTools.SelectedIndexChanged += new EventHandler(this.lstTools_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(81, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Menu contents:";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Location = new Point(399, 36);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(83, 26);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.Location = new Point(399, 68);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(83, 26);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Location = new Point(399, 138);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new Size(83, 26);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "Move Up";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Location = new Point(399, 170);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new Size(83, 26);
            this.btnMoveDown.TabIndex = 5;
            this.btnMoveDown.Text = "Move Down";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new EventHandler(this.btnMoveDown_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(407, 387);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(326, 387);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 211);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Title:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 236);
            this.label3.Name = "label3";
            this.label3.Size = new Size(57, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Command:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 263);
            this.label4.Name = "label4";
            this.label4.Size = new Size(60, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Arguments:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 291);
            this.label5.Name = "label5";
            this.label5.Size = new Size(79, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Initial Directory:";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTitle.Location = new Point(124, 208);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(358, 20);
            this.txtTitle.TabIndex = 13;
            // 
            // txtCmd
            // 
            this.txtCmd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCmd.Location = new Point(124, 233);
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.Size = new Size(328, 20);
            this.txtCmd.TabIndex = 14;
            this.txtCmd.TextChanged += new EventHandler(this.txtCmd_TextChanged);
            // 
            // btnBrowseCmd
            // 
            this.btnBrowseCmd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowseCmd.Location = new Point(458, 232);
            this.btnBrowseCmd.Name = "btnBrowseCmd";
            this.btnBrowseCmd.Size = new Size(24, 20);
            this.btnBrowseCmd.TabIndex = 15;
            this.btnBrowseCmd.Text = "...";
            this.btnBrowseCmd.UseVisualStyleBackColor = true;
            this.btnBrowseCmd.Click += new EventHandler(this.btnBrowseCmd_Click);
            // 
            // txtArgs
            // 
            this.txtArgs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtArgs.Location = new Point(124, 260);
            this.txtArgs.Name = "txtArgs";
            this.txtArgs.Size = new Size(328, 20);
            this.txtArgs.TabIndex = 16;
            // 
            // txtInitialDir
            // 
            this.txtInitialDir.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInitialDir.Location = new Point(124, 288);
            this.txtInitialDir.Name = "txtInitialDir";
            this.txtInitialDir.Size = new Size(328, 20);
            this.txtInitialDir.TabIndex = 17;
            // 
            // btnArgsExpressionBuilder
            // 
            this.btnArgsExpressionBuilder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnArgsExpressionBuilder.ImageIndex = 0;
            this.btnArgsExpressionBuilder.ImageList = this.imlExternalTools;
            this.btnArgsExpressionBuilder.Location = new Point(462, 258);
            this.btnArgsExpressionBuilder.Name = "btnArgsExpressionBuilder";
            this.btnArgsExpressionBuilder.Size = new Size(20, 21);
            this.btnArgsExpressionBuilder.TabIndex = 18;
            this.btnArgsExpressionBuilder.UseVisualStyleBackColor = true;
            this.btnArgsExpressionBuilder.Click += new EventHandler(this.btnArgsExpressionBuilder_Click);
            // 
            // imlExternalTools
            // 
            this.imlExternalTools.ImageStream = (ImageListStreamer)resources.GetObject("imlExternalTools.ImageStream");
            this.imlExternalTools.TransparentColor = Color.Fuchsia;
            this.imlExternalTools.Images.SetKeyName(0, "RightArrow.bmp");
            // 
            // btnInitialDirExpressionBuilder
            // 
            this.btnInitialDirExpressionBuilder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnInitialDirExpressionBuilder.ImageIndex = 0;
            this.btnInitialDirExpressionBuilder.ImageList = this.imlExternalTools;
            this.btnInitialDirExpressionBuilder.Location = new Point(462, 287);
            this.btnInitialDirExpressionBuilder.Name = "btnInitialDirExpressionBuilder";
            this.btnInitialDirExpressionBuilder.Size = new Size(20, 21);
            this.btnInitialDirExpressionBuilder.TabIndex = 19;
            this.btnInitialDirExpressionBuilder.UseVisualStyleBackColor = true;
            this.btnInitialDirExpressionBuilder.Click += new EventHandler(this.btnInitialDirExpressionBuilder_Click);
            // 
            // menuStripArgsExpressionBuilder
            // 
            this.menuStripArgsExpressionBuilder.Items.AddRange(new ToolStripItem[] {
                this.itemPathToolStripMenuItem,
                this.itemDirectoryToolStripMenuItem,
                this.itemFileNameToolStripMenuItem,
                this.itemExtensionToolStripMenuItem,
                this.toolStripSeparator1,
                this.currentLineToolStripMenuItem,
                this.currentColumnToolStripMenuItem,
                this.currentTextToolStripMenuItem,
                this.toolStripSeparator2,
                this.projectDirectoryToolStripMenuItem,
                this.projectFileNameToolStripMenuItem,
                this.toolStripSeparator3,
                this.solutionDirectoryToolStripMenuItem,
                this.solutionFileNameToolStripMenuItem});
            this.menuStripArgsExpressionBuilder.Name = "menuStripArgsExpressionBuilder";
            this.menuStripArgsExpressionBuilder.Size = new Size(175, 264);
            // 
            // itemPathToolStripMenuItem
            // 
            this.itemPathToolStripMenuItem.Name = "itemPathToolStripMenuItem";
            this.itemPathToolStripMenuItem.Size = new Size(174, 22);
            this.itemPathToolStripMenuItem.Tag = "$(ItemPath)";
            this.itemPathToolStripMenuItem.Text = "Item Path";
            this.itemPathToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // itemDirectoryToolStripMenuItem
            // 
            this.itemDirectoryToolStripMenuItem.Name = "itemDirectoryToolStripMenuItem";
            this.itemDirectoryToolStripMenuItem.Size = new Size(174, 22);
            this.itemDirectoryToolStripMenuItem.Tag = "$(ItemDir)";
            this.itemDirectoryToolStripMenuItem.Text = "Item Directory";
            this.itemDirectoryToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // itemFileNameToolStripMenuItem
            // 
            this.itemFileNameToolStripMenuItem.Name = "itemFileNameToolStripMenuItem";
            this.itemFileNameToolStripMenuItem.Size = new Size(174, 22);
            this.itemFileNameToolStripMenuItem.Tag = "$(ItemFilename)";
            this.itemFileNameToolStripMenuItem.Text = "Item File Name";
            this.itemFileNameToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // itemExtensionToolStripMenuItem
            // 
            this.itemExtensionToolStripMenuItem.Name = "itemExtensionToolStripMenuItem";
            this.itemExtensionToolStripMenuItem.Size = new Size(174, 22);
            this.itemExtensionToolStripMenuItem.Tag = "$(ItemExt)";
            this.itemExtensionToolStripMenuItem.Text = "Item Extension";
            this.itemExtensionToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(171, 6);
            // 
            // currentLineToolStripMenuItem
            // 
            this.currentLineToolStripMenuItem.Name = "currentLineToolStripMenuItem";
            this.currentLineToolStripMenuItem.Size = new Size(174, 22);
            this.currentLineToolStripMenuItem.Tag = "$(CurLine)";
            this.currentLineToolStripMenuItem.Text = "Current Line";
            this.currentLineToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // currentColumnToolStripMenuItem
            // 
            this.currentColumnToolStripMenuItem.Name = "currentColumnToolStripMenuItem";
            this.currentColumnToolStripMenuItem.Size = new Size(174, 22);
            this.currentColumnToolStripMenuItem.Tag = "$(CurCol)";
            this.currentColumnToolStripMenuItem.Text = "Current Column";
            this.currentColumnToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // currentTextToolStripMenuItem
            // 
            this.currentTextToolStripMenuItem.Name = "currentTextToolStripMenuItem";
            this.currentTextToolStripMenuItem.Size = new Size(174, 22);
            this.currentTextToolStripMenuItem.Tag = "$(CurText)";
            this.currentTextToolStripMenuItem.Text = "Current Text";
            this.currentTextToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(171, 6);
            // 
            // projectDirectoryToolStripMenuItem
            // 
            this.projectDirectoryToolStripMenuItem.Name = "projectDirectoryToolStripMenuItem";
            this.projectDirectoryToolStripMenuItem.Size = new Size(174, 22);
            this.projectDirectoryToolStripMenuItem.Tag = "$(ProjDir)";
            this.projectDirectoryToolStripMenuItem.Text = "Project Directory";
            this.projectDirectoryToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // projectFileNameToolStripMenuItem
            // 
            this.projectFileNameToolStripMenuItem.Name = "projectFileNameToolStripMenuItem";
            this.projectFileNameToolStripMenuItem.Size = new Size(174, 22);
            this.projectFileNameToolStripMenuItem.Tag = "$(ProjFilename)";
            this.projectFileNameToolStripMenuItem.Text = "Project File Name";
            this.projectFileNameToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(171, 6);
            // 
            // solutionDirectoryToolStripMenuItem
            // 
            this.solutionDirectoryToolStripMenuItem.Name = "solutionDirectoryToolStripMenuItem";
            this.solutionDirectoryToolStripMenuItem.Size = new Size(174, 22);
            this.solutionDirectoryToolStripMenuItem.Tag = "$(SolutionDir)";
            this.solutionDirectoryToolStripMenuItem.Text = "Solution Directory";
            this.solutionDirectoryToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // solutionFileNameToolStripMenuItem
            // 
            this.solutionFileNameToolStripMenuItem.Name = "solutionFileNameToolStripMenuItem";
            this.solutionFileNameToolStripMenuItem.Size = new Size(174, 22);
            this.solutionFileNameToolStripMenuItem.Tag = "$(SolutionFilename)";
            this.solutionFileNameToolStripMenuItem.Text = "Solution File Name";
            this.solutionFileNameToolStripMenuItem.Click += new EventHandler(this.OnArgsExpressionBuilderMenuClick);
            // 
            // menuStripInitialDirExpressionBuilder
            // 
            this.menuStripInitialDirExpressionBuilder.Items.AddRange(new ToolStripItem[] {
                this.itemDirectoryToolStripMenuItem1,
                this.toolStripSeparator4,
                this.projectDirectoryToolStripMenuItem1,
                this.toolStripSeparator5,
                this.solutionDirectoryToolStripMenuItem1});
            this.menuStripInitialDirExpressionBuilder.Name = "menuStripInitialDirExpressionBuilder";
            this.menuStripInitialDirExpressionBuilder.Size = new Size(170, 82);
            // 
            // itemDirectoryToolStripMenuItem1
            // 
            this.itemDirectoryToolStripMenuItem1.Name = "itemDirectoryToolStripMenuItem1";
            this.itemDirectoryToolStripMenuItem1.Size = new Size(169, 22);
            this.itemDirectoryToolStripMenuItem1.Tag = "$(ItemDir)";
            this.itemDirectoryToolStripMenuItem1.Text = "Item Directory";
            this.itemDirectoryToolStripMenuItem1.Click += new EventHandler(this.OnInitialDirExpressionBuilderMenuClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(166, 6);
            // 
            // projectDirectoryToolStripMenuItem1
            // 
            this.projectDirectoryToolStripMenuItem1.Name = "projectDirectoryToolStripMenuItem1";
            this.projectDirectoryToolStripMenuItem1.Size = new Size(169, 22);
            this.projectDirectoryToolStripMenuItem1.Tag = "$(ProjDir)";
            this.projectDirectoryToolStripMenuItem1.Text = "Project Directory";
            this.projectDirectoryToolStripMenuItem1.Click += new EventHandler(this.OnInitialDirExpressionBuilderMenuClick);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(166, 6);
            // 
            // solutionDirectoryToolStripMenuItem1
            // 
            this.solutionDirectoryToolStripMenuItem1.Name = "solutionDirectoryToolStripMenuItem1";
            this.solutionDirectoryToolStripMenuItem1.Size = new Size(169, 22);
            this.solutionDirectoryToolStripMenuItem1.Tag = "$(SolutionDir)";
            this.solutionDirectoryToolStripMenuItem1.Text = "Solution Directory";
            this.solutionDirectoryToolStripMenuItem1.Click += new EventHandler(this.OnInitialDirExpressionBuilderMenuClick);
            // 
            // chkUseOutputWindow
            // 
            this.chkUseOutputWindow.AutoSize = true;
            this.chkUseOutputWindow.Location = new Point(12, 329);
            this.chkUseOutputWindow.Name = "chkUseOutputWindow";
            this.chkUseOutputWindow.Size = new Size(119, 17);
            this.chkUseOutputWindow.TabIndex = 22;
            this.chkUseOutputWindow.Text = "Use Output window";
            this.chkUseOutputWindow.UseVisualStyleBackColor = true;
            this.chkUseOutputWindow.CheckedChanged += new EventHandler(this.chkUseOutputWindow_CheckedChanged);
            // 
            // chkPromptForArgs
            // 
            this.chkPromptForArgs.AutoSize = true;
            this.chkPromptForArgs.Location = new Point(195, 329);
            this.chkPromptForArgs.Name = "chkPromptForArgs";
            this.chkPromptForArgs.Size = new Size(126, 17);
            this.chkPromptForArgs.TabIndex = 23;
            this.chkPromptForArgs.Text = "Prompt for arguments";
            this.chkPromptForArgs.UseVisualStyleBackColor = true;
            this.chkPromptForArgs.CheckedChanged += new EventHandler(this.chkPromptForArgs_CheckedChanged);
            // 
            // chkTreatOutputAsUnicode
            // 
            this.chkTreatOutputAsUnicode.AutoSize = true;
            this.chkTreatOutputAsUnicode.Location = new Point(12, 352);
            this.chkTreatOutputAsUnicode.Name = "chkTreatOutputAsUnicode";
            this.chkTreatOutputAsUnicode.Size = new Size(141, 17);
            this.chkTreatOutputAsUnicode.TabIndex = 24;
            this.chkTreatOutputAsUnicode.Text = "Treat output as Unicode";
            this.chkTreatOutputAsUnicode.UseVisualStyleBackColor = true;
            this.chkTreatOutputAsUnicode.CheckedChanged += new EventHandler(this.chkTreatOutputAsUnicode_CheckedChanged);
            // 
            // chkCloseOnExit
            // 
            this.chkCloseOnExit.AutoSize = true;
            this.chkCloseOnExit.Location = new Point(195, 352);
            this.chkCloseOnExit.Name = "chkCloseOnExit";
            this.chkCloseOnExit.Size = new Size(86, 17);
            this.chkCloseOnExit.TabIndex = 25;
            this.chkCloseOnExit.Text = "Close on exit";
            this.chkCloseOnExit.UseVisualStyleBackColor = true;
            this.chkCloseOnExit.CheckedChanged += new EventHandler(this.chkCloseOnExit_CheckedChanged);
            // 
            // openFileDlg
            // 
            this.openFileDlg.Filter = "All Executables (*.exe, *.com, *.pif, *.bat, *.cmd)|*.exe;*.com;*.pif;*.bat;*.cmd|Command Files (*.com)|*.com|Information Files (*.pif)|*.pif|Batch Files (*.bat, *.cmd)|*.bat;*.cmd";
            // 
            // ExternalToolsDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(494, 422);
            this.Controls.Add(this.chkCloseOnExit);
            this.Controls.Add(this.chkTreatOutputAsUnicode);
            this.Controls.Add(this.chkPromptForArgs);
            this.Controls.Add(this.btnInitialDirExpressionBuilder);
            this.Controls.Add(this.btnArgsExpressionBuilder);
            this.Controls.Add(this.chkUseOutputWindow);
            this.Controls.Add(this.txtInitialDir);
            this.Controls.Add(this.txtArgs);
            this.Controls.Add(this.btnBrowseCmd);
            this.Controls.Add(this.txtCmd);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstTools);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(450, 450);
            this.Name = "ExternalToolsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "External Tools";
            this.FormClosing += new FormClosingEventHandler(this.ExternalToolsDlg_FormClosing);
            this.menuStripArgsExpressionBuilder.ResumeLayout(false);
            this.menuStripInitialDirExpressionBuilder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
