/*
 * Tests the external tools dialog through its private controls. Each test gets a fresh temporary
 * config folder, which FrameworkManager.ApplicationDataPath then resolves under, so
 * ExternalTools.xml can be written or read directly. The dialog is shown modelessly and driven by
 * clicks and typing, and modal boxes it opens are caught by a timer. xUnit builds a new instance
 * per test, so the constructor and Dispose bracket each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

using LuaEdit.Dialogs;
using Xunit;

namespace LuaEdit.Tests
{
    /// <summary>
    /// Drives the dialog through its controls, with the application data folder in a temporary folder.
    /// </summary>
    public class ExternalToolsDlgTests : IDisposable
    {
        /// <summary>
        /// A random folder name keeps tests from reading one another's saved tools.
        /// </summary>
        readonly string _configHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        ExternalToolsDlg _dialog;

        public ExternalToolsDlgTests()
        {
            // Set before any read of ApplicationDataPath, so the application data folder lands
            // under the temporary folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
        }

        public void Dispose()
        {
            if (_dialog != null)
                _dialog.Dispose();
            // The delete is recursive, removing the LuaEdit folder and any saved file with it.
            Directory.Delete(_configHome, true);
        }

        /// <summary>
        /// Reading ApplicationDataPath creates the LuaEdit folder, so the file can be written at
        /// once.
        /// </summary>
        string DataFile { get { return Path.Combine(FrameworkManager.ApplicationDataPath, "ExternalTools.xml"); } }

        /// <summary>
        /// Saves tools titled as given, each with the Index given beside it.
        /// </summary>
        void SaveTools(params object[] titlesAndIndices)
        {
            // Arguments alternate title and index. For example, SaveTools("Second", 1, "First", 0)
            // writes Second with Index 1 and then First with Index 0, and each command is the
            // title plus ".bat".
            string tools = "";
            for (int i = 0; i < titlesAndIndices.Length; i += 2)
                tools += string.Format("<ExternalTool><Title>{0}</Title><Command>{0}.bat</Command><Index>{1}</Index></ExternalTool>", titlesAndIndices[i], titlesAndIndices[i + 1]);
            File.WriteAllText(DataFile, "<ExternalToolsCollection><ExternalTools>" + tools + "</ExternalTools></ExternalToolsCollection>");
        }

        void Open()
        {
            _dialog = new ExternalToolsDlg();
            // Show returns at once, unlike ShowDialog, so the test keeps control while the dialog
            // is open.
            _dialog.Show();
        }

        T Get<T>(string name)
        {
            // Controls are reached by their field names; a wrong name makes GetField return null.
            return (T)typeof(ExternalToolsDlg).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_dialog);
        }

        void Click(string button) { Get<Button>(button).PerformClick(); }
        ListBox List { get { return Get<ListBox>("lstTools"); } }
        string[] Titles { get { return List.Items.Cast<ExternalTool>().Select(x => x.Title).ToArray(); } }
        ExternalTool Selected { get { return (ExternalTool)List.SelectedItem; } }

        /// <summary>
        /// Types into a field as a person would: focus, text, then focus moves on so the field validates.
        /// </summary>
        void Type(string textBox, string text)
        {
            Get<TextBox>(textBox).Focus();
            Get<TextBox>(textBox).Text = text;
            Get<Button>("btnOK").Focus();
        }

        /// <summary>
        /// Runs the action while a timer closes, unanswered, any modal box it opens; returns those boxes.
        /// </summary>
        List<Form> RunClosingBoxes(Action action)
        {
            List<Form> boxes = new List<Form>();
            // This is the Windows Forms timer, so its Tick runs on the UI thread. A modal box's
            // message loop keeps it firing while the action blocks.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // ToArray takes a snapshot first, because closing a form changes
                    // Application.OpenForms. The dialog itself and hidden forms are skipped.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x != _dialog && x.Visible).ToArray())
                    {
                        boxes.Add(form);
                        form.Close();
                    }
                };
                timer.Start();
                // The using block disposes the timer once the action returns, so it stops catching
                // boxes.
                action();
            }
            return boxes;
        }

        [Fact]
        public void OpenLoadsSavedToolsInSavedOrderAndSelectsTheFirst()
        {
            Open();
            Assert.Empty(List.Items);
            // The first dialog is disposed before the file is written, so the second one loads
            // fresh.
            _dialog.Dispose();

            SaveTools("Second", 1, "First", 0);
            Open();

            // The file holds Second before First, so this order comes from Index, not from file
            // order.
            Assert.Equal(new[] { "First", "Second" }, Titles);
            Assert.Equal(0, List.SelectedIndex);
            Assert.Equal("First.bat", Get<TextBox>("txtCmd").Text);
        }

        [Fact]
        public void AddTakesTheLowestFreeNumberIgnoringCase()
        {
            // Titles 1 and 3 differ in case from the expected new title, yet both count as taken.
            // 2 is the lowest free number, and the new tool goes at the end, position 2.
            SaveTools("[new tool 1]", 0, "[New Tool 3]", 1);
            Open();

            Click("btnAdd");

            Assert.Equal("[New Tool 2]", Selected.Title);
            Assert.Equal(2, List.SelectedIndex);
        }

        [Fact]
        public void DeleteSelectsTheToolThatMovedUpOrTheNewLast()
        {
            SaveTools("A", 0, "B", 1, "C", 2);
            Open();

            List.SelectedIndex = 1;
            // Deleting B from A, B, C should select C, which moved into its place. Deleting C, now
            // last, should select A, the new last.
            Click("btnDelete");
            Assert.Equal(new[] { "A", "C" }, Titles);
            Assert.Equal("C", Selected.Title);

            Click("btnDelete");
            Assert.Equal("A", Selected.Title);
        }

        [Fact]
        public void MoveUpAndDownKeepEditsAndStopAtTheEnds()
        {
            Open();
            // On an empty list both moves should do nothing and not throw.
            Click("btnMoveUp");
            Click("btnMoveDown");
            Assert.Empty(List.Items);
            _dialog.Dispose();

            SaveTools("A", 0, "B", 1, "C", 2);
            Open();
            List.SelectedIndex = 1;
            // The command is edited on B before B moves, to show the edit travels with the tool.
            Type("txtCmd", "edited.bat");

            Click("btnMoveUp");
            Assert.Equal(new[] { "B", "A", "C" }, Titles);
            Assert.Equal("edited.bat", Selected.Command);
            Assert.False(Get<Button>("btnMoveUp").Enabled);

            List.SelectedIndex = 1;
            // Moving A down from the middle puts it last. The Index values should then be
            // renumbered to match positions 0 to 2.
            Click("btnMoveDown");
            Assert.Equal(new[] { "B", "C", "A" }, Titles);
            Assert.Equal("A.bat", Selected.Command);
            Assert.False(Get<Button>("btnMoveDown").Enabled);
            Assert.Equal(new[] { 0, 1, 2 }, List.Items.Cast<ExternalTool>().Select(x => x.Index));
        }

        [Fact]
        public void OptionsFollowTheCommandsExtensionAndTheOutputWindow()
        {
            Open();
            Click("btnAdd");
            CheckBox useOutputWindow = Get<CheckBox>("chkUseOutputWindow");

            // A .bat command should enable close-on-exit and the output window option. Unicode
            // output stays disabled until the output window is checked.
            Type("txtCmd", "run.bat");
            Assert.True(Get<CheckBox>("chkCloseOnExit").Enabled);
            Assert.True(useOutputWindow.Enabled);
            Assert.False(Get<CheckBox>("chkTreatOutputAsUnicode").Enabled);

            useOutputWindow.Checked = true;
            Assert.True(Get<CheckBox>("chkTreatOutputAsUnicode").Enabled);

            foreach (string command in new[] { "run.exe", "run" })
            {
                // An .exe command or one with no extension should disable all three options, even
                // with the output window still checked.
                Type("txtCmd", command);
                Assert.False(Get<CheckBox>("chkCloseOnExit").Enabled);
                Assert.False(useOutputWindow.Enabled);
                Assert.False(Get<CheckBox>("chkTreatOutputAsUnicode").Enabled);
            }
        }

        [Fact]
        public void BrowseStartsInTheCommandsFolder()
        {
            Open();
            Click("btnAdd");
            Type("txtCmd", "/usr/bin/tool.bat");

            // The single box caught is the file dialog, closed unanswered. Its start folder is the
            // command's folder, and the command text stays unchanged.
            List<Form> boxes = RunClosingBoxes(() => Click("btnBrowseCmd"));

            Assert.Single(boxes);
            Assert.Equal("/usr/bin", Get<OpenFileDialog>("openFileDlg").InitialDirectory);
            Assert.Equal("/usr/bin/tool.bat", Get<TextBox>("txtCmd").Text);
        }

        [Fact]
        public void ExpressionBuildersInsertPlaceholdersAtTheCaret()
        {
            Open();
            Click("btnAdd");
            TextBox args = Get<TextBox>("txtArgs");
            args.Text = "-a -b";
            // The caret sits after "-a ", so the placeholder goes at position 3 with no space
            // added: "-a $(ItemPath)-b".
            args.SelectionStart = 3;

            Click("btnArgsExpressionBuilder");
            Assert.True(Get<ContextMenuStrip>("menuStripArgsExpressionBuilder").Visible);
            Get<ToolStripMenuItem>("itemPathToolStripMenuItem").PerformClick();
            Assert.Equal("-a $(ItemPath)-b", args.Text);

            Click("btnInitialDirExpressionBuilder");
            Assert.True(Get<ContextMenuStrip>("menuStripInitialDirExpressionBuilder").Visible);
            // The initial directory field is empty, so the inserted placeholder is its whole text.
            Get<ToolStripMenuItem>("solutionDirectoryToolStripMenuItem1").PerformClick();
            Assert.Equal("$(SolutionDir)", Get<TextBox>("txtInitialDir").Text);
        }

        [Fact]
        public void OkSavesTheListInItsOrder()
        {
            Open();
            Click("btnAdd");
            // After the second add, [New Tool 2] is selected. The arguments and the prompt option
            // are set on it around the move up, so it is saved first with both.
            Click("btnAdd");
            Get<TextBox>("txtArgs").Text = "$(ItemPath)";
            Click("btnMoveUp");
            Get<CheckBox>("chkPromptForArgs").Checked = true;

            Click("btnOK");

            ExternalToolsCollection saved;
            using (StreamReader reader = new StreamReader(DataFile))
                saved = (ExternalToolsCollection)new XmlSerializer(typeof(ExternalToolsCollection)).Deserialize(reader);
            Assert.Equal(new[] { "[New Tool 2]", "[New Tool 1]" }, saved.ExternalTools.Select(x => x.Title));
            Assert.Equal("$(ItemPath)", saved.ExternalTools[0].Arguments);
            Assert.True(saved.ExternalTools[0].PromptForArguments);
            Assert.Equal(new[] { "[New Tool 2]", "[New Tool 1]" }, _dialog.ExternalTools.ExternalTools.Select(x => x.Title));
        }

        [Fact]
        public void CancelWithoutChangesClosesWithoutAsking()
        {
            SaveTools("A", 0, "B", 1);
            Open();
            List.SelectedIndex = 1;

            // The click is followed by an explicit Close run under RunClosingBoxes, so any
            // confirmation box is caught and counted.
            Click("btnCancel");
            List<Form> boxes = RunClosingBoxes(_dialog.Close);

            // Changing the selection alone is not an edit, so no box should appear and the dialog
            // should hide.
            Assert.Empty(boxes);
            Assert.False(_dialog.Visible);
        }

        [Fact]
        public void CancelAfterAnEditAsksAndItsCancelKeepsTheDialogOpen()
        {
            SaveTools("A", 0);
            Open();
            Type("txtTitle", "Renamed");

            Click("btnCancel");
            List<Form> boxes = RunClosingBoxes(_dialog.Close);

            Assert.Single(boxes);
            // One box titled "LuaEdit" should appear. Since it is closed unanswered, the dialog is
            // expected to stay visible.
            Assert.Equal("LuaEdit", boxes[0].Text);
            Assert.True(_dialog.Visible);
        }
    }
}
