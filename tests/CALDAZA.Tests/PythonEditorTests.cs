/*
 * Drives the Python editor window for real. An abstract fixture builds a PythonEditor on its own
 * engine, shows it and handles pending messages; the tests then work it through menu items, key
 * handlers and private methods reached by reflection. Each test gets a fresh temporary folder for
 * the files it writes, and Dispose closes and disposes the form before deleting the folder.
 * Results are checked through the tabs, the selected editor, the console text box, the engine's
 * variables and files on disk, so the order of clicks and keys in each test matters.
 */
using CALDAZA.PythonIron;
using CALDAZA.Scripting.Forms;
using FastColoredTextBoxNS;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CALDAZA.Tests
{
    /// <summary>
    /// An editor window on a real PyEngine, reached through its menu items, keys and handlers.
    /// </summary>
    public abstract class EditorFixture : IDisposable
    {
        /// <summary>
        /// Static is included so that Get can also read a static field when it is handed a Type.
        /// </summary>
        protected const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        protected readonly string _folder = Path.Combine(Path.GetTempPath(), "ed" + Guid.NewGuid().ToString("N"));
        protected readonly PyEngine _engine = new PyEngine("editor", null, PyEngineTests.LibFolder);
        protected readonly PythonEditor _form;

        protected EditorFixture()
        {
            Directory.CreateDirectory(this._folder);
            this._form = new PythonEditor(this._engine, true, true);
            // Show followed by DoEvents lets the form create its handles and handle queued
            // messages before any test touches its controls.
            this._form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            this._form.Close();
            this._form.Dispose();
            Directory.Delete(this._folder, true);
        }

        #region helpers
        protected static T Get<T>(object target, string name)
        {
            // A Type target means a static field, read with a null instance; any other target is
            // read through its runtime type. An unknown field name makes GetField return null, so
            // GetValue then throws a NullReferenceException.
            var type = target as Type ?? target.GetType();
            return (T)type.GetField(name, Private).GetValue(target is Type ? null : target);
        }

        protected object Call(string name, params object[] args)
        {
            // Invokes a private PythonEditor method on the form; an exception thrown inside
            // arrives wrapped in a TargetInvocationException.
            return typeof(PythonEditor).GetMethod(name, Private).Invoke(this._form, args);
        }

        protected void Click(string item)
        {
            // PerformClick runs the menu item's Click handlers as a user's click would.
            Get<ToolStripMenuItem>(this._form, item).PerformClick();
        }

        protected TabControl Tabs
        {
            get { return Get<TabControl>(this._form, "tbcEditors"); }
        }

        protected FastColoredTextBox Editor
        {
            // Each tab's Tag holds its editor, so this follows whichever tab is selected.
            get { return this.Tabs.SelectedTab.Tag as FastColoredTextBox; }
        }

        protected string Console
        {
            get { return Get<TextBox>(this._form, "txtExecutedResult").Text; }
        }

        /// <summary>
        /// A key from the editor to the shortcut handler.
        /// </summary>
        protected void KeyUp(Keys keys)
        {
            // The editor is passed as sender, as if the key came from it.
            this.Call("Controls_KeyUp", this.Editor, new KeyEventArgs(keys));
        }

        /// <summary>
        /// A key pressed in the editor, with the text it types.
        /// </summary>
        protected void Type(Keys keys, string text = null)
        {
            var e = new KeyEventArgs(keys);
            // The handler may set Handled to swallow the key, and the text is inserted only when
            // it does not, as the box would type it itself. That is why a Return that commits a
            // completion adds no line break.
            this.Call("Editor_KeyDown", this.Editor, e);
            if (text != null && !e.Handled)
            {
                this.Editor.InsertText(text);
            }
        }

        protected void SetText(string text, int line = 0, int column = 0)
        {
            this.Editor.Text = text;
            this.Editor.Selection.Start = new Place(column, line);
        }

        protected string WriteFile(string name, string text)
        {
            string file = Path.Combine(this._folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Clicks the button with this text in the next message box.
        /// </summary>
        protected static void Answer(string text)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which a modal message
            // box keeps running, so Answer must be called before the action that shows the box.
            var timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied to a list first, because a click can close a form and
                // change the collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // '&' marks a mnemonic in button text, so "&Yes" matches "Yes".
                    var button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
                    if (button != null)
                    {
                        // Stopping before the click keeps a later tick from pressing a button on
                        // another box.
                        timer.Stop();
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }
        #endregion
    }

    /// <summary>
    /// The editor's jobs.
    /// </summary>
    public class PythonEditorTests : EditorFixture
    {
        [Fact]
        public void StartShowsOneNewTabAndTheProjectRoot()
        {
            // Before any action, the editor holds one untitled tab named "New", the project tree
            // has a single root and the console is empty.
            Assert.Equal(new[] { "New" }, this.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal("Project", Get<TreeView>(this._form, "trvProject").Nodes.Cast<TreeNode>().Single().Text);
            Assert.Equal("", this.Console);
        }

        [Fact]
        public void FileOpenSaveMarkUnsavedTabsAndExit()
        {
            string file = this.WriteFile("a.py", "x = 1\n");
            // A missing file opens no tab and gives false.
            Assert.False(this._form.OpenFile(Path.Combine(this._folder, "missing.py")));
            Assert.True(this._form.OpenFile(file));
            Assert.Equal(2, this.Tabs.TabCount);
            Assert.Equal("a.py", this.Tabs.SelectedTab.Text);

            // The caret is at the start, so the new line lands above "x = 1", and the tab title
            // carries "*" until the file is saved.
            this.Editor.InsertText("y = 2\n");
            Assert.Equal("a.py*", this.Tabs.SelectedTab.Text);
            this.Click("mntSaveFile");
            Assert.Equal("y = 2\nx = 1\n", File.ReadAllText(file));
            Assert.Equal("a.py", this.Tabs.SelectedTab.Text);

            string copy = Path.Combine(this._folder, "b.py");
            // Saving to another path retitles the tab with the new file name.
            this._form.SaveFile(copy);
            Assert.Equal("b.py", this.Tabs.SelectedTab.Text);
            Assert.True(File.Exists(copy));

            this.Click("mntNewFile");
            Assert.Equal("New", this.Tabs.SelectedTab.Text);
            Assert.Equal(3, this.Tabs.TabCount);

            // Exit disposes both the form and the engine it was given.
            this.Click("mntExit");
            Assert.True(this._form.IsDisposed);
            Assert.True(this._engine.IsDisposed);
        }

        [Fact]
        public void TabsCloseSavingTheirFilesCloseAllAndAllButThis()
        {
            string file = this.WriteFile("a.py", "a = 1\n");
            this._form.OpenFile(file);
            this.Editor.InsertText("# note\n");
            // Closing a modified tab writes it to its file without asking, and the untitled tab is
            // the one left.
            this.Click("mntCloseTab");
            Assert.Equal("# note\na = 1\n", File.ReadAllText(file));
            Assert.Equal(1, this.Tabs.TabCount);

            this.Click("mntNewTab");
            this.Click("mntNewTab");
            this.Tabs.SelectedIndex = 1;
            var kept = this.Tabs.SelectedTab;
            this.Click("mntCloseAllButThis");
            // Close All But This keeps the very same TabPage object.
            Assert.Same(kept, this.Tabs.TabPages.Cast<TabPage>().Single());

            this.Click("mntCloseAllTabs");
            Assert.Equal(0, this.Tabs.TabCount);
        }

        [Fact]
        public void ProjectTreeOpensRenamesRefreshesAndRemovesNodes()
        {
            this.WriteFile("proj/sub/c.py", "");
            this.WriteFile("proj/__pycache__/x.py", "");
            string b = this.WriteFile("proj/b.py", "b = 1\n");
            this.WriteFile("proj/notes.txt", "");
            string proj = Path.Combine(this._folder, "proj");
            var tree = Get<TreeView>(this._form, "trvProject");
            // A node with image index 1 is added under the project root and tagged with its folder
            // path, which CreateProjectTree then fills.
            var node = Get<TreeNode>(this._form, "_projectNode").Nodes.Add("proj", "proj", 1, 1);
            node.Tag = proj;
            this.Call("CreateProjectTree", proj, node);
            // The __pycache__ folder and the .txt file are left out, and the folder comes before
            // the file.
            Assert.Equal(new[] { "sub", "b.py" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("c.py", node.Nodes[0].Nodes[0].Text);

            var fileNode = node.Nodes[1];
            this.Call("TrvProject_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(fileNode, MouseButtons.Left, 2, 0, 0));
            Assert.Equal("b.py", this.Tabs.SelectedTab.Text);

            // The new label's extension is dropped, so "c.txt" becomes c.py on disk. The node's
            // Tag follows the new path, and the open tab takes the new name.
            this.Rename(tree, fileNode, "c.txt");
            string renamed = Path.Combine(proj, "c.py");
            Assert.True(File.Exists(renamed) && !File.Exists(b));
            Assert.Equal(renamed, fileNode.Tag);
            Assert.Equal("c.py", this.Tabs.SelectedTab.Text);
            // Renaming a folder rewrites the Tags of the nodes inside it to the new path.
            this.Rename(tree, node.Nodes[0], "lib");
            Assert.True(Directory.Exists(Path.Combine(proj, "lib")));
            Assert.Equal(Path.Combine(proj, "lib", "c.py"), node.Nodes[0].Nodes[0].Tag);

            this.WriteFile("proj/d.py", "");
            tree.SelectedNode = node;
            // Refresh reads the folder again: d.py appears and the renamed folder stays first,
            // while the order of the files is not checked.
            this.Click("mntRefreshNode");
            Assert.Equal("lib", node.Nodes[0].Text);
            Assert.Equal(new[] { "c.py", "d.py" }, node.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text).OrderBy(t => t));
            Assert.True(node.IsExpanded);
            this.Click("mntToggleNode");
            Assert.False(node.IsExpanded);
            this.Click("mntExpandAllNode");
            Assert.True(node.Nodes[0].IsExpanded);

            tree.SelectedNode = node.Nodes["d.py"];
            // Remove drops only the node; d.py stays on disk.
            this.Click("mntRemoveNode");
            Assert.Equal(2, node.Nodes.Count);
            Assert.True(File.Exists(Path.Combine(proj, "d.py")));
        }

        /// <summary>
        /// Rename from the node's menu: the label edit ends with the new text.
        /// </summary>
        protected void Rename(TreeView tree, TreeNode node, string label)
        {
            tree.SelectedNode = node;
            this.Click("mntRenameNode");
            // The label editor's text box is a private field of the TreeView; EndEdit(false)
            // commits its text rather than cancelling.
            Get<TextBox>(tree, "edit_text_box").Text = label;
            node.EndEdit(false);
        }

        [Fact]
        public void RunAllReportsTimeMessageAndOutput()
        {
            this.SetText("print('hi')\nx = 1 / 0\n");
            // F5 runs all lines. The print runs before the division fails, so the output and the
            // exception's message and stack trace all reach the console, after a header with the
            // elapsed time.
            this.KeyUp(Keys.F5);
            Assert.Matches(@"\[ [0-9.:]+ (ms )?\] All Lines", this.Console);
            Assert.Contains("Message : ", this.Console);
            Assert.Contains("Stack Trace : ", this.Console);
            Assert.Contains("hi", this.Console);

            this.Click("mntClearConsole");
            Assert.Equal("", this.Console);
        }

        [Fact]
        public void AsyncExecutionRunsOnAWorkerAndPrintsTheOutput()
        {
            // The menu item's check state alone switches execution to a worker.
            Get<ToolStripMenuItem>(this._form, "mntAsyncExecution").Checked = true;
            this.SetText("import time\ntime.sleep(0.05)\nprint('done')");
            this.Click("mntRunAll");
            // The async header starts with a date and time stamp instead of the elapsed time.
            Assert.Matches(@"^\[ \d{4}.\d\d.\d\d \d\d:\d\d:\d\d \]", this.Console);
            Assert.Contains("done", this.Console);
        }

        [Fact]
        public void StepRunRunsTheCaretLineOrTheWholeBlockThenMovesOn()
        {
            this.SetText("a = 1\n\n# comment\nb = a + 1\ndef f():\n    return b * 10\nc = f()\n");
            this.KeyUp(Keys.F10);
            Assert.Equal(1, this._engine.GetVariable<int>("a"));
            Assert.Equal(3, this.Editor.Selection.Start.iLine);
            Assert.Contains("Line : 1", this.Console);

            this.KeyUp(Keys.F10);
            Assert.Equal(4, this.Editor.Selection.Start.iLine);

            Answer("Yes");
            this.KeyUp(Keys.F10);
            Assert.Equal(6, this.Editor.Selection.Start.iLine);
            this.KeyUp(Keys.F10);
            // c = f() gives (1 + 1) * 10 = 20, so f saw the b set by an earlier step.
            Assert.Equal(20, this._engine.GetVariable<int>("c"));

            // A selection runs as it is.
            this.SetText("d = 4; e = 5");
            // The selection covers "d = 4", the first five characters, so e stays unset.
            this.Editor.Selection = new Range(this.Editor, new Place(0, 0), new Place(5, 0));
            this.KeyUp(Keys.F10);
            Assert.True(this._engine.ContainsVariable("d"));
            Assert.False(this._engine.ContainsVariable("e"));
        }

        [Fact]
        public void StepAndPrintPrintsTheSelectionOrTheCaretLine()
        {
            this.SetText("6 * 7\n'a' + 'b'");
            // With no selection, F11 prints the caret line's value, 6 * 7 = 42.
            this.KeyUp(Keys.F11);
            Assert.Contains("42", this.Console);
            this.Editor.Selection = new Range(this.Editor, new Place(0, 1), new Place(3, 1));
            this.KeyUp(Keys.F11);
            // Line ends are normalised so the check holds whatever NewLine the console uses.
            Assert.Contains("a" + Environment.NewLine, this.Console.Replace("\r\n", Environment.NewLine));
        }

        [Fact]
        public void ReloadModuleDirAndResetKernelActOnTheEngine()
        {
            this.WriteFile("geo.py", "VALUE = 1\n");
            this._engine.Reset(new[] { this._folder, PyEngineTests.LibFolder });
            this._engine.Execute("import geo");
            this.WriteFile("geo.py", "VALUE = 2\n");
            this.SetText("geo");
            // The selection "geo" names the module to reload and to list with dir.
            this.Editor.Selection = new Range(this.Editor, new Place(0, 0), new Place(3, 0));

            // The file changed after the import, so a VALUE of 2 shows that reload read it again.
            this.Click("mntReloadModule");
            Assert.Equal("2", this._engine.Execute("geo.VALUE").Result);
            this.Click("mntDirFunction");
            Assert.Contains("'VALUE'", this.Console);

            // Reset Kernel asks first; Yes lets it clear the scope, so geo is gone.
            Answer("Yes");
            this.Click("mntResetKernel");
            Assert.False(this._engine.ContainsVariable("geo"));
        }

        [Fact]
        public void ConsoleDropsTheOldestFifthPast10000Characters()
        {
            var console = Get<TextBox>(this._form, "txtExecutedResult");
            string line = new string('x', 99) + Environment.NewLine;
            // 120 lines of 99 x's plus a line end make at least 12000 characters, past the 10000
            // limit.
            console.Text = string.Concat(Enumerable.Repeat(line, 120));
            string before = console.Text;
            this.Call("AppendExecutedResult", "end");
            Assert.Equal(before.Substring(before.IndexOf(Environment.NewLine, before.Length / 5)) + "end", console.Text);
        }

        [Fact]
        public void FindAndReplaceDialogsOpenOnTheCurrentEditor()
        {
            this.SetText("find me");
            this.Click("mntFindText");
            // Each menu item shows a visible find form whose caption names the mode.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FindForm && f.Visible && f.Text == "Find");
            this.Click("mntReplaceText");
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FindForm && f.Visible && f.Text == "Replace");
        }

        [Fact]
        public void GoToDefineOpensTheSourceFileAtTheDefinition()
        {
            // Saved with a BOM, as the editor saves under Mono, and CRLF line ends, as Windows
            // editors save.
            string file = this.WriteFile("shapes.py", "\ufeffdef area(w, h):\r\n    return w * h\r\n");
            this._engine.Reset(new[] { this._folder, PyEngineTests.LibFolder });
            this._engine.Execute("import shapes");
            this.SetText("shapes.area(1, 2)");
            // Eleven characters select "shapes.area", the name to look up.
            this.Editor.Selection = new Range(this.Editor, new Place(0, 0), new Place(11, 0));

            this.KeyUp(Keys.F12);
            Assert.Equal("shapes.py", this.Tabs.SelectedTab.Text);
            Assert.Equal(new Place(0, 0), this.Editor.Selection.Start);
            Assert.Contains("Go to function \"shapes.area\" in file \"" + file + "\"", this.Console);
            // The lookup leaves no variables named file or source in the engine's scope.
            Assert.False(this._engine.ContainsVariable("file"));
            Assert.False(this._engine.ContainsVariable("source"));
        }

        [Fact]
        public void MemberListOpensOnDotAndCtrlJAndCommitsWithReturn()
        {
            this._engine.Execute("class Shape:\n    def grow(self, by=1):\n        'Grows.'\n        pass\n    size = 3\nshape = Shape()");
            var list = Get<ListView>(this._form, "_memberList");
            this.SetText("shape", 0, 5);
            // Typing "." after "shape" opens the member list for the object. grow is tagged as a
            // method, and names starting with "_" are not offered.
            this.Type(Keys.OemPeriod, ".");
            Assert.True(list.Visible);
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "grow" && i.SubItems[1].Text == "method");
            Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.Text.StartsWith("_"));

            this.Type(Keys.G, "g");
            // Typing "g" selects the first member starting with that letter.
            Assert.Equal("grow", list.SelectedItems[0].Text);
            this.Type(Keys.Return, "\n");
            // Return commits the chosen member and is handled, so no line break is typed; the list
            // hides and the hint box appears.
            Assert.Equal("shape.grow", this.Editor.Text);
            Assert.False(list.Visible);
            Assert.True(Get<FastColoredTextBox>(this._form, "_hintbox").Visible);

            this.SetText("shape.", 0, 6);
            // Ctrl+J opens the list for the text before the caret, and Escape closes it.
            this.KeyUp(Keys.Control | Keys.J);
            Assert.True(list.Visible);
            this.Type(Keys.Escape);
            Assert.False(list.Visible);

            // The shared list and hint outlive the tab that showed them last.
            this.Click("mntNewTab");
            this.SetText("shape.grow", 0, 10);
            this.KeyUp(Keys.Control | Keys.I);
            this.SetText("shape.", 0, 6);
            this.KeyUp(Keys.Control | Keys.J);
            this.Click("mntCloseTab");
            this.KeyUp(Keys.Control | Keys.J);
            Assert.True(list.Visible);
            this.SetText("shape.grow", 0, 10);
            this.KeyUp(Keys.Control | Keys.I);
            Assert.True(Get<FastColoredTextBox>(this._form, "_hintbox").Visible);
        }

        [Fact]
        public void ParameterHintShowsSignatureAndDocOnParenthesisAndCtrlI()
        {
            this._engine.Execute("def add(a, b=2):\n    'Adds two.'\n    return a + b");
            var hint = Get<FastColoredTextBox>(this._form, "_hintbox");
            Assert.False(hint.Visible);
            this.SetText("add", 0, 3);
            // Shift with D9 is the "(" key. Typing it after a known function shows the hint, with
            // the signature first and the docstring after it.
            this.Type(Keys.Shift | Keys.D9, "(");
            Assert.True(hint.Visible);
            Assert.StartsWith("add(a, b=2)", hint.Text);
            Assert.Contains("Adds two.", hint.Text);

            this.Type(Keys.Escape);
            Assert.False(hint.Visible);
            this.KeyUp(Keys.Control | Keys.I);
            Assert.True(hint.Visible);
        }

        [Fact]
        public void WordCompletionOffersTheEditorsWordsAndKeysMoveAndCommit()
        {
            var list = Get<ListView>(this._form, "_memberList");
            this.SetText("alpha = 1\nalbum = 2\nbeta = 3\n", 3, 0);
            this.Type(Keys.A, "a");
            this.Type(Keys.L, "l");
            Assert.True(list.Visible);
            Assert.Equal(new[] { "alpha", "album" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).Where(t => t.StartsWith("al")));
            Assert.Equal("alpha", list.SelectedItems[0].Text);

            this.Type(Keys.Down);
            this.Type(Keys.Up);
            this.Type(Keys.Down);
            this.Type(Keys.PageUp);
            // These keys move the focus around the list, and whichever item ends up focused is the
            // one Return commits.
            this.Type(Keys.PageDown);
            string chosen = list.FocusedItem.Text;
            this.Type(Keys.Return, "\n");
            Assert.Equal(chosen, this.Editor.GetLineText(3));
            Assert.False(list.Visible);
        }

        [Fact]
        public void ZoomMenuAndCursorLabel()
        {
            int height = this.Editor.CharHeight;
            this.Click("miZoom200");
            Assert.Equal(200, this.Editor.Zoom);
            // Zoom 200 doubles the character height.
            Assert.Equal(height * 2, this.Editor.CharHeight);

            this.SetText("ab\ncde", 1, 2);
            Assert.Matches(@"^Ln 2\s+Col 3 $", Get<ToolStripStatusLabel>(this._form, "tslCursor").Text);

            // Collapse All Blocks shows a block as its first line; the text stays whole.
            string text = "def f():\n    return 1\n\nclass C:\n    pass\nx = 2";
            this._form.OpenFile(this.WriteFile("fold.py", text));
            int lineY = this.Editor.PlaceToPoint(new Place(0, 1)).Y;
            this.Click("mntCollapseAllBlocks");
            Assert.Equal(lineY, this.Editor.PlaceToPoint(new Place(0, 2)).Y);
            Assert.Equal(text, this.Editor.Text);
            Assert.Equal("fold.py", this.Tabs.SelectedTab.Text);
            this.Click("mntExpandAllBlocks");
            Assert.Equal(lineY, this.Editor.PlaceToPoint(new Place(0, 1)).Y);
        }

        [Fact]
        public void VariableWindowListsTheEngineVariablesAndHidesOnClose()
        {
            this._engine.Execute("count = 3\nname = 'n'\n_hidden = 1");
            this.Click("mntVariableWindow");
            // The window sits behind a private property; it is read once and reused after it has
            // been hidden.
            var window = (VariableWindow)typeof(PythonEditor).GetProperty("VariablesWindow", Private).GetValue(this._form);
            Func<string[]> read = () => Get<ListView>(window, "ltvVariables").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
            var rows = read();
            Assert.Contains("count int 3", rows);
            Assert.Contains("name str 'n'", rows);
            // Each row is the name, the type name and the value, and names starting with "_" are
            // not listed.
            Assert.DoesNotContain(rows, r => r.StartsWith("_"));

            window.Close();
            Assert.False(window.Visible);
            // Close only hides the window; the same instance shows again and lists the variable
            // added since.
            Assert.False(window.IsDisposed);
            this._engine.Execute("more = 1.5");
            this.Click("mntVariableWindow");
            Assert.True(window.Visible);
            Assert.Contains("more float 1.5", read());
        }

        [Fact]
        public void DataFormKeepsRowsForScriptsAndHidesOnClose()
        {
            // The script reaches the form's static Current through clr, so scripts and the host
            // share one instance.
            var result = this._engine.Execute("import clr\nclr.AddReference('CALDAZA.Scripting.Forms')\nfrom CALDAZA.Scripting.Forms import DataForm\nDataForm.Current.Add('a', '1')\nDataForm.Current['b'] = '2'");
            Assert.Null(result.Exception);
            var data = DataForm.Current;
            Assert.Equal("1", data.Get("a"));
            Assert.True(data.Set("a", "3"));
            Assert.Equal("3", data["a"]);
            Assert.Equal("2", data["b"]);
            // Add on an existing key replaces the value and still returns true, and Get on a
            // missing key gives null.
            Assert.True(data.Add("b", "4"));
            Assert.Equal("4", data.Get("b"));
            Assert.Null(data.Get("none"));

            data.Show();
            data.Close();
            Assert.False(data.Visible);
            // Closing hides the form, and Current still gives the same object.
            Assert.Same(data, DataForm.Current);

            // Only a user's close is cancelled; an application exit closes the form.
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            // OnFormClosing is protected, so it is called through reflection with an
            // application-exit reason.
            typeof(Form).GetMethod("OnFormClosing", Private).Invoke(data, new object[] { exit });
            Assert.False(exit.Cancel);
        }

        [Fact]
        public void HostCallsOpenWithKernelResetSaveAndInvokeCode()
        {
            string file = this.WriteFile("lib/tool.py", "T = 1\n");
            this._engine.SetVariable("old", 1);
            // Opening with the second argument true resets the kernel: older variables go, and the
            // search paths include the file's folder and LibFolder.
            Assert.True(this._form.OpenFile(file, true));
            Assert.False(this._engine.ContainsVariable("old"));
            Assert.Contains(Path.GetDirectoryName(file), this._engine.SearchingPath);
            Assert.Contains(PyEngineTests.LibFolder, this._engine.SearchingPath);

            this.Editor.InsertText("# saved\n");
            // A null path saves to the tab's own file.
            this._form.SaveFile(null);
            Assert.Equal("# saved\nT = 1\n", File.ReadAllText(file));

            // InvokeCodeExecution runs the code before returning, while BeginInvokeCodeExecution
            // only queues it; the queued code runs when DoEvents handles the message.
            this._form.InvokeCodeExecution("v = 9");
            Assert.Equal(9, this._engine.GetVariable<int>("v"));
            this._form.BeginInvokeCodeExecution("w = 1");
            Assert.False(this._engine.ContainsVariable("w"));
            Application.DoEvents();
            Assert.True(this._engine.ContainsVariable("w"));
        }
    }
}
