/*
 * Edits Python source in tabs of FastColoredTextBox editors, runs that code through an
 * IScriptEngine with the results written to an output box, and shows a project tree of folders and
 * .py files. A tab's Tag holds its editor and the editor's Tag holds its file path, so GetEditor,
 * GetTabFile and SetTabFile are the only route from a tab to its file. The designer's hidden
 * fcbEditor is a style template that NewEditor copies into every new editor. One member list and
 * one hint box are shared by all editors: they are re-parented onto whichever editor shows them,
 * and _showboxLoc records the caret place where they opened. The key and text handlers share the
 * _inKeyAction flag, so text inserted by a completion does not start another completion pass. Each
 * run goes through ExecuteCode, which formats the engine's result and standard output with
 * ConvertExecutedResult and appends the text through AppendExecutedResult.
 */
using FastColoredTextBoxNS;
using CALDAZA.Scripting.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// The controls built by InitializeComponent and declared at the end of the class live here
    /// next to the editing logic, so the constructor must call InitializeComponent before it wires
    /// any handler to fcbEditor, tbcEditors or trvProject.
    /// </summary>
    public class PythonEditor : Form
    {
        // Constrant
        private const string PYTHON_EXTENSION = ".py";

        // Fields
        private IScriptEngine _python;                  // Python Engine
        /// <summary>
        /// Created in the constructor from the same engine instance; member lists and parameter
        /// hints come from its queries, so they reflect whatever the engine holds after earlier
        /// runs.
        /// </summary>
        private Inspector _inspector;                   // Python Inspector
        /// <summary>
        /// Read only by the FormClosing handler; when false the engine is left to the caller and
        /// the form never disposes it.
        /// </summary>
        private bool _isDisposeEngine;                  // Is dispose python engine in this form dispose
        /// <summary>
        /// Used only by OpenFile when isResetKernel is true, where it makes the opened file's
        /// directory join the engine's module search paths.
        /// </summary>
        private bool _isAddFilePath;                    // Is add the open file path to kernel searching path
        /// <summary>
        /// Fixed root of the tree. Opened project folders are added under it, keyed by folder name,
        /// and the label edit, rename and remove handlers all refuse to act on it.
        /// </summary>
        private TreeNode _projectNode;                  // Project tree node
        /// <summary>
        /// A single instance, parented onto whichever editor shows it. Editor_KeyDown uses its
        /// Parent as the target editor when committing a member, and CloseTab detaches it before
        /// the editor is disposed.
        /// </summary>
        private ListView _memberList;                   // List members/parameters
        /// <summary>
        /// Built through NewEditor with isReadonly true, so it gets the template's font and colours
        /// but none of the completion key handlers.
        /// </summary>
        private FastColoredTextBox _hintbox;            // Hint box
        /// <summary>
        /// Points at the designer's fcbEditor, whose tab page the constructor removes, so it is
        /// never shown; NewEditor copies its style properties and needs this field set before the
        /// first NewTab call.
        /// </summary>
        private FastColoredTextBox _defaultEditor;      // Template of sytle of new editor
        /// <summary>
        /// Clone of the caret selection taken when a popup opens. It anchors the text range that a
        /// chosen completion replaces, and the Back, Left and Right checks compare the caret with
        /// it to decide when to hide the popup.
        /// </summary>
        private Range _showboxLoc;                      // Location of MemberList or HintBox
        /// <summary>
        /// Set at every editor KeyDown, before the key's text change; Editor_TextChanged reads it
        /// to skip word completion after Backspace or when no key has been pressed yet.
        /// </summary>
        private KeyEventArgs _lastKeyDown;              // Last KeyDown event
        /// <summary>
        /// Cache of candidate words for plain word completion, with equal keys and values.
        /// FindWords fills it on the first search and afterwards only filters it;
        /// Editor_TextChanged clears it once the caret no longer ends a word.
        /// </summary>
        private Dictionary<string, string> _wordTable;  // List of Word Searching
        /// <summary>
        /// Re-entry guard for the three key and text handlers. While one of them runs, text
        /// inserted by SelectMemberFunction or SelectCompletion raises TextChanged, and that nested
        /// call returns at once.
        /// </summary>
        bool _inKeyAction;

        /// <summary>
        /// The order of steps matters: InitializeComponent must create the child controls before
        /// AddKeyUpEvent walks them. _defaultEditor must be set before NewTab, because NewEditor
        /// copies its style. The hint box is created only after the first tab exists. A null engine
        /// throws ArgumentNullException.
        /// </summary>
        public PythonEditor(IScriptEngine engine, bool isDisposeEngine, bool isAddFilePath = false)
        {
            this._inKeyAction = false;
            this._isDisposeEngine = isDisposeEngine;
            this._isAddFilePath = isAddFilePath;
            this.AutoScaleMode = AutoScaleMode.Font;

            // Prepare search buffer
            this._wordTable = new Dictionary<string, string>();

            // Child controls
            this.InitializeComponent();

            // Add keyup event to all controls
            this.AddKeyUpEvent(this);

            // Icon
            this.Icon = Resource.python;

            // Dispose python engine when the form is closing
            this.FormClosing += (sender, e) =>
            {
                // Closing disposes the engine only when the form was given ownership of it; the
                // null-conditional call skips disposal when no engine was stored.
                if (this._isDisposeEngine)
                {
                    this._python?.Dispose();
                }
            };

            // Initialize Message Box
            Boxes.Initialize(this.Text);

            // Python Engine & Inspector
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }
            // The inspector is built on this same engine instance, so it sees the names created by
            // code that this form runs.
            this._python = engine;
            this._inspector = new Inspector(this._python);

            //---------------------------------------------------------------
            // Editor event handlers

            // Update curosror location text when selection changed.
            this.fcbEditor.SelectionChanged += this.fcbEditor_SelectionChanged;

            //---------------------------------------------------------------
            // Project tree view event handler

            // Double click for opening python file
            this.trvProject.NodeMouseDoubleClick += this.TrvProject_NodeMouseDoubleClick;

            // Right click for selecting tree node before context menu popup
            this.trvProject.NodeMouseClick += this.TrvProject_NodeMouseClick;

            // Begin edit tree node handler
            this.trvProject.BeforeLabelEdit += this.TrvProject_BeforeLabelEdit;

            // End edit tree node handler
            this.trvProject.AfterLabelEdit += this.TrvProject_AfterLabelEdit;

            // Create Project Node
            this._projectNode = this.trvProject.Nodes.Add("Project");
            // The root gets the Open Project menu rather than the folder and file node menu, so
            // the Toggle, Rename, Remove and Refresh commands are not offered on it.
            this._projectNode.ContextMenuStrip = this.ctmProjectNode;
            this._projectNode.ExpandAll();
            //---------------------------------------------------------------
            // Editor Tab Control

            // Default editor
            this._defaultEditor = this.fcbEditor;

            // Clear default editor tabs
            this.tbcEditors.TabPages.Clear();

            // Create new tab
            this.NewTab();
            //---------------------------------------------------------------

            //---------------------------------------------------------------
            // Auto Completion

            // Create HintBox
            this._hintbox = this.NewEditor("hint box", true);
            // With Dock set to None, ListParameters can size the hint box to its text and place it
            // next to the caret instead of filling the editor.
            this._hintbox.Dock = DockStyle.None;
            this._hintbox.Visible = false;
            // The box only displays text. NewEditor attached no TextChanged, KeyDown or KeyUp
            // handlers to it, and TabStop false keeps Tab from landing on it.
            this._hintbox.ReadOnly = true;
            this._hintbox.TabStop = false;
            // NewEditor copied the template's run and code menu onto the box; clearing it keeps
            // that menu off the hint.
            this._hintbox.ContextMenuStrip = null;
            this._hintbox.LeftPadding = 3;

            // Add member list control
            this._memberList = new ListView();
            // Two columns hold the name and the kind label (builtin, function, method, class,
            // module or members). ListMembers leaves the kind empty, and SelectMemberFunction
            // reads that empty kind as plain word completion.
            this._memberList.Columns.Add("name", 100, HorizontalAlignment.Left);
            this._memberList.Columns.Add("type", 100, HorizontalAlignment.Right);
            this._memberList.View = View.Details;
            this._memberList.HeaderStyle = ColumnHeaderStyle.None;
            // The colours are the editor's own, swapped: with the template's white text on black,
            // the list shows black text on white so it stands out over the code.
            this._memberList.ForeColor = this.fcbEditor.BackColor;
            this._memberList.BackColor = this.fcbEditor.ForeColor;
            this._memberList.BorderStyle = BorderStyle.FixedSingle;
            // Starts hidden, and its Visible state is what routes keys in Editor_KeyDown and
            // Editor_KeyUp between list navigation and normal editing.
            this._memberList.Visible = false;
            this._memberList.FullRowSelect = true;
            this._memberList.TabStop = false;
            // Single selection makes SelectedItems[0] the one candidate that the commit methods
            // read.
            this._memberList.MultiSelect = false;
            // A left double-click commits the selected member into the selected editor, the same
            // path that the Enter key takes.
            this._memberList.MouseDoubleClick += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.SelectMemberFunction(this.SelectedEditor);
                }
            };
            //----------------------------------------------------------------

            //----------------------------------------------------------------
            // Editor Tab Control

            // Tab page mouse right button event
            this.tbcEditors.MouseUp += (sender, e) =>
            {
                // A right click selects the tab under the pointer first, so the tab context menu's
                // Close commands, which work on SelectedTab, act on that tab.
                if (e.Button == MouseButtons.Right)
                {
                    for (int i = 0; i < this.tbcEditors.TabCount; i++)
                    {
                        // Each tab's header rectangle is hit-tested against the click point; when
                        // no header contains it, the selection stays as it was.
                        if (this.tbcEditors.GetTabRect(i).Contains(e.Location))
                        {
                            this.tbcEditors.SelectedIndex = i;
                        }
                    }
                }
            };
            //----------------------------------------------------------------

            // Set foucs control
            this.ActiveControl = this.GetEditor(this.tbcEditors.SelectedTab);
        }

        #region Properties

        /// <summary>
        /// Mian CALDAZA Python engine
        /// </summary>
        internal IScriptEngine Python
        {
            get { return this._python; }
        }

        /// <summary>
        /// Variable Window
        /// </summary>
        internal VariableWindow VariablesWindow { get; set; }

        /// <summary>
        /// Selected tab
        /// </summary>
        private TabPage SelectedTab
        {
            get { return this.tbcEditors.SelectedTab; }
        }

        /// <summary>
        /// Selected editor control
        /// </summary>
        private FastColoredTextBox SelectedEditor
        {
            // Null when no tab is open, since GetEditor returns null for a null tab.
            get { return this.GetEditor(this.tbcEditors.SelectedTab); }
            set { this.SetEditor(this.tbcEditors.SelectedTab, value); }
        }

        /// <summary>
        /// Selected editor file, it may be null
        /// </summary>
        private string SelectedEditorFile
        {
            // Null for a tab that has never been saved or opened from a file, because the file
            // name lives in the editor's Tag.
            get
            {
                return this.GetTabFile(this.tbcEditors.SelectedTab);
            }
            set
            {
                this.SetTabFile(this.tbcEditors.SelectedTab, value);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Open python source code file
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="isResetKernel">is reset kernel</param>
        /// <returns></returns>
        public bool OpenFile(string filename, bool isResetKernel = false)
        {
            // Both checks report failure with false rather than throwing; mntGoToDefine relies on
            // that false to print its "failed" message.
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }
            if (!File.Exists(filename))
            {
                return false;
            }

            // Get tab, if the file is already opened, select the fild tab
            TabPage tab = this.GetTab(filename);
            // When the file is already open, its tab is selected. If that tab has unsaved edits
            // and the user answers Yes, the edits are saved and the method returns without
            // reloading. Any other answer falls through and reloads the file from disk over the
            // edits.
            if (tab != null)
            {
                this.tbcEditors.SelectedTab = tab;
                FastColoredTextBox editor = this.GetEditor(tab);
                if (editor.IsChanged)
                {
                    var button = Boxes.Question("Do you want to save current file ?", true);
                    if (button == DialogResult.Yes)
                    {
                        this.SaveFile(tab);
                        return true;
                    }
                }
            }
            else
            {
                // NewTab appends the tab and selects it, so SelectedEditor below refers to the
                // new, empty editor.
                this.NewTab();
            }

            // Open file
            Cursor.Current = Cursors.WaitCursor;
            // The file is read with Encoding.Default, the same encoding that SaveFile writes, so
            // an open and save round trip uses one encoding.
            this.SelectedEditor.OpenFile(filename, Encoding.Default);
            this.SelectedEditor.Selection.Start = new Place(0, 0);
            // The file name is stored after loading; SetTabFile also retitles the tab and sets its
            // tooltip to the full path.
            this.SelectedEditorFile = filename;

            // Get path of parent directory
            string path = Path.GetDirectoryName(filename);

            // if is reset kernel, use the file path to reset the python kernel module searching path
            if (isResetKernel)
            {
                // The current search paths are copied into a dictionary so that the check for the
                // file's directory is a key lookup. For example, paths {lib} with a file in proj,
                // and _isAddFilePath set, reset the engine with {lib, proj}.
                var searchingPath = new Dictionary<string, string>();
                foreach (var item in this._python.SearchingPath)
                {
                    searchingPath.Add(item, item);
                }
                if (this._isAddFilePath && !searchingPath.ContainsKey(path))
                {
                    searchingPath.Add(path, path);
                }
                // ResetPyEngin shows any exception in a message box, so a failed reset still lets
                // the open report success.
                this.ResetPyEngin(searchingPath.Values.ToArray());
            }
            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Save editor to specified file
        /// When it is null, save to current opened file
        /// </summary>
        /// <param name="filename">filename</param>
        public void SaveFile(string filename)
        {
            // With a null or empty name the tab's own file is used; an untitled tab is then left
            // unsaved.
            this.SaveFile(this.tbcEditors.SelectedTab, filename);
        }

        /// <summary>
        /// Invoke the excute code method
        /// </summary>
        /// <param name="code">code</param>
        public void InvokeCodeExecution(string code)
        {
            // Invoke runs the code on the form's UI thread and blocks the calling thread until
            // Execute returns. The result is discarded and nothing is appended to the output box.
            this.Invoke(new Action(() =>
            {
                this._python.Execute(code);
            }));
        }

        /// <summary>
        /// Begin to invoke the excute code method.
        /// </summary>
        /// <param name="code">code</param>
        public void BeginInvokeCodeExecution(string code)
        {
            // BeginInvoke only queues the execution on the UI thread and returns at once; as with
            // InvokeCodeExecution, the result is not shown.
            this.BeginInvoke(new Action(() =>
            {
                this._python.Execute(code);
            }));
        }

        /// <summary>
        /// Report the execution result text.
        /// Report Execution reslut
        /// </summary>
        /// <param name="result">execution result</param>
        internal void ReportExecutedResult(ExecutionResult result)
        {
            // A null message makes the header a bare timestamp, followed by any exception text and
            // the engine's standard output, then a blank line.
            this.AppendExecutedResult(this.ConvertExecutedResult(null, result));
        }

        /// <summary>
        /// Select a range of text in the editor and focus it.
        /// </summary>
        internal void SelectText(string filename, FastColoredTextBoxNS.Range range)
        {
            // The range's own editor gives the tab, as untitled tabs share the null file name.
            var tab = range.tb.Parent as TabPage ?? this.GetTab(filename);
            // A hit of a tab closed since the search is passed over.
            if (tab == null)
                return;
            this.tbcEditors.SelectedTab = tab;
            var editor = this.GetEditor(tab);
            // Assigning the range selects the hit; DoSelectionVisible then scrolls to it before
            // focus moves into the editor.
            editor.Selection = range;
            editor.DoSelectionVisible();
            editor.Focus();
        }

        /// <summary>
        /// Replace the selected text of the editor
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="text">text</param>
        internal void ReplaceText(string filename, string text)
        {
            // The selected tab, where SelectText has just put the hit, is taken when it holds
            // the file. An untitled tab's file is null, and "" in the find results.
            var tab = (this.GetTabFile(this.tbcEditors.SelectedTab) ?? "") == (filename ?? "")
                    ? this.tbcEditors.SelectedTab
                    : this.GetTab(filename);
            this.tbcEditors.SelectedTab = tab;
            var editor = this.GetEditor(tab);
            // Text is replaced only when something is selected and the selection is not read-only;
            // otherwise the call only scrolls and focuses the editor.
            if (editor.SelectionLength != 0)
            {
                if (!editor.Selection.ReadOnly)
                {
                    editor.InsertText(text);
                }
            }
            editor.DoSelectionVisible();
            editor.Focus();
        }

        /// <summary>
        /// Get focused editor
        /// </summary>
        /// <returns></returns>
        internal Tuple<FastColoredTextBox, string> GetFocusedEditor()
        {
            // The second item is null for an untitled tab.
            return new Tuple<FastColoredTextBox, string>(this.SelectedEditor, this.GetTabFile(this.tbcEditors.SelectedTab));
        }

        /// <summary>
        /// Get editor list
        /// </summary>
        /// <returns></returns>
        internal IList<Tuple<FastColoredTextBox, string>> GetEditors()
        {
            // The list follows tab order, and each entry pairs an editor with its file name, which
            // is null for untitled tabs.
            var editors = new List<Tuple<FastColoredTextBox, string>>();
            for (int i = 0; i < this.tbcEditors.TabCount; i++)
            {
                var tab = this.tbcEditors.TabPages[i];
                var editor = this.GetEditor(tab);
                var filename = this.GetTabFile(tab);
                editors.Add(new Tuple<FastColoredTextBox, string>(editor, filename));
            }
            return editors;
        }

        #endregion

        #region Privaet methods

        /// <summary>
        /// Save editor to specified file
        /// When it is null, save to current opened file
        /// </summary>
        /// <param name="tab">file tab, TabPage</param>
        /// <param name="filename">filename</param>
        private void SaveFile(TabPage tab, string filename = null)
        {
            // Saving needs a tab and a file name; with neither a given name nor a stored one, the
            // method returns without saving.
            if (tab == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(filename))
            {
                filename = this.GetTabFile(tab);
            }
            // An untitled tab with no name given ends here; mntSaveFile sends such tabs to Save As
            // instead.
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            var editor = this.GetEditor(tab);
            // After writing, SetTabFile resets the tab title to the bare file name, which also
            // drops the '*' that Editor_TextChanged added.
            editor.SaveToFile(filename, Encoding.Default);
            this.SetTabFile(tab, filename);
            Cursor.Current = Cursors.Default;
        }

        #region Control Event

        /// <summary>
        /// Add key up event to all child control
        /// </summary>
        /// <param name="target">target</param>
        private void AddKeyUpEvent(Control target)
        {
            // A control that has children is recursed into rather than given a handler, so only
            // leaf controls get Controls_KeyUp. NewTab calls this again for each new tab, since
            // the constructor only reached the controls that existed then.
            foreach (Control sub in target.Controls)
            {
                if (sub.Controls != null && sub.Controls.Count > 0)
                {
                    this.AddKeyUpEvent(sub);
                }
                else
                {
                    sub.KeyUp += this.Controls_KeyUp;
                }
            }
        }

        #endregion

        #region Editor Tab Controlllers

        /// <summary>
        /// Getting the fasted color text box form by the tab page
        /// </summary>
        /// <param name="tab">tab page</param>
        /// <returns>fast colored text box</returns>
        private FastColoredTextBox GetEditor(TabPage tab)
        {
            if (tab == null)
            {
                return null;
            }
            // NewTab stores the editor in the tab's Tag; the as-cast gives null for a tab whose
            // Tag holds anything else.
            return tab.Tag as FastColoredTextBox;
        }

        /// <summary>
        /// Setting fasted colored text box to tab page
        /// </summary>
        /// <param name="tab">tab page</param>
        /// <param name="editor"></param>
        private void SetEditor(TabPage tab, FastColoredTextBox editor)
        {
            if (tab != null)
            {
                // The SelectedEditor setter uses this; a null tab is ignored.
                tab.Tag = editor;
            }
        }
        #endregion

        //
        //  Python control
        //
        #region Python Controller

        /// <summary>
        /// Reset python engine
        /// </summary>
        /// <param name="lib_path">Library pathes</param>
        /// <returns>Is success</returns>
        private bool ResetPyEngin(params string[] lib_path)
        {
            // params lets mntResetKernel call this with no paths, which passes an empty array. An
            // exception from Reset is shown in a message box and reported as false.
            try
            {
                return this._python.Reset(lib_path);
            }
            catch (Exception e)
            {
                Boxes.ExceptionBox(e);
                return false;
            }
        }

        /// <summary>
        /// Excute python code
        /// </summary>
        /// <param name="code">code</param>
        /// <returns>Execute result</returns>
        private string ExecuteCode(string code, bool async, int line = -1)
        {
            // Both popups are hidden first, so they do not stay over stale caret positions while
            // the code runs.
            this.HideMemberList();
            this.HideHint();

            // Execute code
            Cursor.Current = Cursors.WaitCursor;
            var watch = Stopwatch.StartNew();
            ExecutionResult result;

            // The async menu toggle selects this branch. It writes a timestamp line first, because
            // the header carrying the elapsed time can only be built once the run finishes.
            if (async)
            {
                // Execute code with new thread, and call application doing event
                this.AppendExecutedResult(this.GetTimeStamp() + Environment.NewLine);
                // Execute runs on a thread-pool task, so the UI thread stays free to run the
                // polling loop below.
                var task = Task.Factory.StartNew<ExecutionResult>((codes) => this._python.Execute(code), code);
                // Wait(10) returns false while the task runs. Every 10 ms the loop appends any
                // standard output read from the engine and calls Application.DoEvents, which keeps
                // the window painting while the code runs.
                while (!task.Wait(10))
                {
                    string output = this._python.StdOut;
                    if (!string.IsNullOrEmpty(output))
                    {
                        this.AppendExecutedResult(output);
                    }
                    Application.DoEvents();
                }
                // If Execute threw, reading Result rethrows that exception wrapped in an
                // AggregateException.
                result = task.Result;
            }
            else
            {
                // The synchronous path blocks the UI thread until Execute returns.
                result = this._python.Execute(code);
            }
            watch.Stop();
            Cursor.Current = Cursors.Default;

            // The measured span goes into the header, and line -1 labels the run as "All Lines".
            return this.ConvertExecutedResult(result, watch.Elapsed, line);
        }

        /// <summary>
        /// Convert error to string
        /// </summary>
        /// <param name="line">Executed line</param>
        /// <param name="result">Execution result</param>
        /// <returns></returns>
        private string ConvertExecutedResult(ExecutionResult result, int line = -1)
        {
            // A zero span tells the final overload to head the text with a timestamp rather than
            // an elapsed time.
            return ConvertExecutedResult(result, TimeSpan.Zero, line);
        }

        /// <summary>
        /// Convert error to string
        /// </summary>
        /// <param name="result">result</param>
        /// <param name="span">span</param>
        /// <param name="line">line</param>
        /// <returns></returns>
        private string ConvertExecutedResult(ExecutionResult result, TimeSpan span, int line = -1)
        {
            if (line >= 0)
            {
                return this.ConvertExecutedResult(string.Format("Line : {0}", line + 1),
                                                  span,
                                                  result);
            }
            else
            {
                return this.ConvertExecutedResult("All Lines",
                                                  span,
                                                  result);
            }
        }

        /// <summary>
        /// Convert error to string
        /// </summary>
        /// <param name="message">Other message need to report(Such as line number)</param>
        /// <param name="result">Python execution result</param>
        /// <returns>Execute result</returns>
        private string ConvertExecutedResult(string message, ExecutionResult result = null)
        {
            return this.ConvertExecutedResult(message, TimeSpan.Zero, result);
        }

        /// <summary>
        /// Convert the result to text
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="span">time span</param>
        /// <param name="result">execution result</param>
        /// <returns>text</returns>
        private string ConvertExecutedResult(string message, TimeSpan span, ExecutionResult result = null)
        {
            var builder = new StringBuilder();
            // TimeSpan.Zero is the signal for a timestamp header; any other span shows the elapsed
            // time instead, e.g. "[ 250.5 ms ] Line : 5". A run that measures exactly zero would
            // also get a timestamp.
            if (span == TimeSpan.Zero)
            {
                if (string.IsNullOrEmpty(message))
                {
                    builder.AppendLine(this.GetTimeStamp() ?? "");
                }
                else
                {
                    builder.AppendLine(this.GetTimeStamp() + " " + message);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(message))
                {
                    builder.AppendLine(this.GetSpanTimeString(span) ?? "");
                }
                else
                {
                    builder.AppendLine(this.GetSpanTimeString(span) + " " + message);
                }
            }
            // The result is null for the message-only overloads. The exception's message and stack
            // trace are each printed only when they are non-empty.
            if (result?.Exception != null)
            {
                if (!string.IsNullOrEmpty(result.Exception.Message))
                {
                    builder.Append("Message : ");
                    builder.AppendLine(result.Exception.Message);
                }
                if (!string.IsNullOrEmpty(result.Exception.StackTrace))
                {
                    builder.Append("Stack Trace : ");
                    builder.AppendLine(result.Exception.StackTrace);
                }
            }
            // Standard output is read when the text is formatted, so printed output follows any
            // error text. In async mode the polling loop has already appended the output it read
            // during the run.
            string output = this._python.StdOut;
            if (!string.IsNullOrEmpty(output))
            {
                builder.Append(output);
            }
            // The trailing empty line separates one report from the next in the output box.
            builder.AppendLine();
            return builder.ToString();
        }

        /// <summary>
        /// Append messege to textbox
        /// </summary>
        /// <param name="text">Messege</param>
        private void AppendExecutedResult(string text)
        {
            // Past 10000 characters, about the first fifth is dropped, cut at the next newline
            // when one exists. Example: with 12000 characters, remove is 2400; a newline at 2450
            // moves the cut to 2450, and the text from there on is kept.
            if (this.txtExecutedResult.Text.Length > 10000)
            {
                int remove = (int)(this.txtExecutedResult.Text.Length * 0.2);
                int lineFeed = this.txtExecutedResult.Text.IndexOf(Environment.NewLine, remove);
                if (lineFeed >= 0)
                {
                    remove = lineFeed;
                }
                // Substring starts at the newline itself, so the kept text begins on a line
                // boundary.
                this.txtExecutedResult.Text = this.txtExecutedResult.Text.Substring(remove);
            }
            this.txtExecutedResult.AppendText(text);
        }

        #endregion

        #region Kernel Console Controller

        /// <summary>
        /// Get date time string
        /// </summary>
        /// <returns>date time string</returns>
        private string GetTimeStamp()
        {
            // In a custom format string '/' and ':' are the current culture's date and time
            // separators, so the bracketed stamp follows the user's locale.
            return DateTime.Now.ToString("[ yyyy/MM/dd HH:mm:ss ]");
        }

        /// <summary>
        /// Get time span string
        /// </summary>
        /// <param name="span">span</param>
        /// <returns>time span string</returns>
        private string GetSpanTimeString(TimeSpan span)
        {
            // Under one second the value is shown in milliseconds with its fraction, e.g. "[ 12.5
            // ms ]".
            if (span.TotalMilliseconds < 1000)
            {
                return string.Format("[ {0} ms ]", span.TotalMilliseconds);
            }
            else
            {
                // From one second up, TimeSpan's default format is used, e.g. 1.5 s becomes "[
                // 00:00:01.5000000 ]".
                return "[ " + span.ToString() + " ]";
            }
        }

        #endregion

        //
        // Editor tabs & editors
        //

        #region Editor Tab Controller

        /// <summary>
        /// New a fasted colored text box editor and close new tab
        /// </summary>
        private void NewTab()
        {
            var tab = new TabPage();
            this.tbcEditors.TabPages.Add(tab);
            // "New" stays the title until SetTabFile names the tab after a file.
            tab.Text = "New";
            // A random base name, with no file made on disk, is a distinct editor name.
            var editor = this.NewEditor(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()), false);
            // The editor is both the tab's child, which displays it, and the tab's Tag, which
            // GetEditor uses to look it up.
            tab.Controls.Add(editor);
            tab.Tag = editor;
            // The new editor did not exist when the constructor wired keys, so it gets
            // Controls_KeyUp here.
            this.AddKeyUpEvent(tab);
            // The new tab is always appended last, so selecting the last index selects it.
            this.tbcEditors.SelectedIndex = this.tbcEditors.TabPages.Count - 1;
            this.GetEditor(this.tbcEditors.SelectedTab)?.Focus();
        }

        /// <summary>
        /// Close tab
        /// </summary>
        /// <param name="tab">tab</param>
        /// <param name="remove">is remove tab</param>
        /// <param name="save">save to file if it is modified</param>
        private void CloseTab(TabPage tab, bool remove = true, bool save = true)
        {
            // Check
            if (tab == null)
            {
                return;
            }

            // Save file
            if (save)
            {
                // By default the tab's file is written back, whether or not it changed; an
                // untitled tab has no file and is closed without saving.
                this.SaveFile(tab);
            }

            // Get editor
            var editor = this.GetEditor(tab);

            // Remove tab
            if (remove)
            {
                // mntCloseAllButThis passes false because it has already cleared the tab
                // collection.
                this.tbcEditors.TabPages.Remove(tab);
            }

            // The shared member list and hint box leave this editor first, so disposing it keeps
            // them for the other tabs.
            if (this._memberList.Parent == editor)
            {
                this.HideMemberList();
                this._memberList.Parent = null;
            }
            if (this._hintbox.Parent == editor)
            {
                this.HideHint();
                this._hintbox.Parent = null;
            }

            // Dispose
            editor.Dispose();
            // The editor and its tab are disposed together.
            tab.Dispose();
        }

        /// <summary>
        /// Get file name of tab
        /// </summary>
        /// <param name="tab">tab</param>
        /// <returns>file name</returns>
        private string GetTabFile(TabPage tab)
        {
            if (tab == null)
            {
                return null;
            }
            // The path is kept on the editor's Tag because the tab's Tag already holds the editor.
            return this.GetEditor(tab)?.Tag as string;
        }

        /// <summary>
        /// Set file name to tab
        /// </summary>
        /// <param name="tab">tab</param>
        /// <param name="filename">file name</param>
        private void SetTabFile(TabPage tab, string filename)
        {
            if (tab == null)
            {
                return;
            }
            // A null or empty name leaves the tab's current file, title and tooltip unchanged.
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }
            this.GetEditor(tab).Tag = filename;
            // The title shows only the file name, and the full path appears as the tooltip, which
            // tbcEditors shows because ShowToolTips is on.
            tab.Text = Path.GetFileName(filename);
            tab.ToolTipText = filename;
        }

        /// <summary>
        /// Get tab by file
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns>tab</returns>
        private TabPage GetTab(string filename)
        {
            // Tabs are scanned in order and the first one whose file equals the name is returned;
            // the comparison is ordinal and case-sensitive, and a null name matches the first
            // untitled tab.
            for (int i = 0; i < this.tbcEditors.TabCount; i++)
            {
                var tab = this.tbcEditors.TabPages[i];
                if (this.GetTabFile(tab) == filename)
                {
                    return tab;
                }
            }
            return null;
        }

        #endregion

        #region Editor Controller

        /// <summary>
        /// Create New editor
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>editor</returns>
        private FastColoredTextBox NewEditor(string name, bool isReadonly = false)
        {
            var editor = new FastColoredTextBox();
            //....................................................
            // Event
            if (!isReadonly)
            {
                // Only editable editors get the completion handlers; the read-only hint box skips
                // them.
                editor.TextChanged += this.Editor_TextChanged;
                editor.KeyDown += this.Editor_KeyDown;
                editor.KeyUp += this.Editor_KeyUp;
            }
            // Every editor, the hint box included, gets the zoom, focus and cursor-label handlers.
            editor.ZoomChanged += this.Editor_ZoomChanged;
            editor.LostFocus += this.Editor_LostFocus;
            editor.SelectionChanged += this.fcbEditor_SelectionChanged;

            //....................................................
            // Sytle
            editor.AutoCompleteBrackets = this._defaultEditor.AutoCompleteBrackets;
            editor.AutoCompleteBracketsList = this._defaultEditor.AutoCompleteBracketsList;
            editor.AutoIndentChars = this._defaultEditor.AutoIndentChars;
            editor.AutoScrollMinSize = this._defaultEditor.AutoScrollMinSize;
            editor.BackBrush = this._defaultEditor.BackBrush;
            editor.BackColor = this._defaultEditor.BackColor;
            editor.BookmarkColor = this._defaultEditor.BookmarkColor;
            editor.CaretColor = this._defaultEditor.CaretColor;
            editor.ChangedLineColor = this._defaultEditor.ChangedLineColor;
            editor.CharHeight = this._defaultEditor.CharHeight;
            editor.CharWidth = this._defaultEditor.CharWidth;
            editor.CommentPrefix = this._defaultEditor.CommentPrefix;
            editor.ContextMenuStrip = this._defaultEditor.ContextMenuStrip;
            editor.CurrentLineColor = this._defaultEditor.CurrentLineColor;
            editor.Cursor = this._defaultEditor.Cursor;
            editor.DisabledColor = this._defaultEditor.DisabledColor;
            editor.Dock = this._defaultEditor.Dock;
            editor.FoldingIndicatorColor = this._defaultEditor.FoldingIndicatorColor;
            // The font is cloned, so each editor has its own Font instance rather than sharing the
            // template's.
            editor.Font = this._defaultEditor.Font.Clone() as Font;
            editor.ForeColor = this._defaultEditor.ForeColor;
            editor.IndentBackColor = this._defaultEditor.IndentBackColor;
            editor.IsReplaceMode = this._defaultEditor.IsReplaceMode;
            editor.Language = this._defaultEditor.Language;
            editor.LeftBracket = this._defaultEditor.LeftBracket;
            editor.LeftBracket2 = this._defaultEditor.LeftBracket2;
            editor.LeftPadding = this._defaultEditor.LeftPadding;
            editor.LineNumberColor = this._defaultEditor.LineNumberColor;
            editor.Location = this._defaultEditor.Location;
            // NewTab passes a random name and the hint box passes "hint box".
            editor.Name = name;
            // Space for three line-number digits is reserved in the left margin.
            editor.ReservedCountOfLineNumberChars = 3;
            editor.RightBracket = this._defaultEditor.RightBracket;
            editor.RightBracket2 = this._defaultEditor.RightBracket2;
            editor.SameWordsStyle = this._defaultEditor.SameWordsStyle;
            editor.SelectionColor = this._defaultEditor.SelectionColor;
            editor.ServiceColors = this._defaultEditor.ServiceColors;
            editor.ServiceLinesColor = this._defaultEditor.ServiceLinesColor;
            editor.ShowFoldingLines = this._defaultEditor.ShowFoldingLines;
            editor.Size = this._defaultEditor.Size;
            editor.Zoom = this._defaultEditor.Zoom;
            return editor;
        }
        #endregion

        #region Project tree controller

        /// <summary>
        /// Create sub-node recusively
        /// </summary>
        /// <param name="path">Directory path</param>
        /// <param name="node">Parrent node</param>
        private void CreateProjectTree(string path, TreeNode node)
        {
            // Check
            if (!Directory.Exists(path))
            {
                // A missing directory adds no children.
                return;
            }

            // Sub-directory
            var paths = Directory.GetDirectories(path);
            // Subfolders are added before files, so folders are listed above .py files; each
            // folder is filled by a recursive call before the next one is added.
            foreach (var p in paths)
            {
                var name = Path.GetFileName(p);
                // Python's bytecode cache folders are left out of the tree.
                if (name == "__pycache__")
                {
                    continue;
                }
                // The node key is the bare name, which mntOpenProject's ContainsKey relies on;
                // image index 1 is the "folder.png" entry of imageList1.
                var subnode = node.Nodes.Add(name, name, 1, 1);
                subnode.Tag = p;
                subnode.ContextMenuStrip = this.ctmTreeViewNode;
                CreateProjectTree(p, subnode);
            }

            // *.py files
            var files = Directory.GetFiles(path, "*.py", SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                var name = Path.GetFileName(file);
                var subnode = node.Nodes.Add(name, name, 2, 2);
                // Folder and file nodes both hold their full path in Tag. Double-clicking a folder
                // therefore passes a directory to OpenFile, which returns false because
                // File.Exists is false for directories.
                subnode.Tag = file;
                subnode.ContextMenuStrip = this.ctmTreeViewNode;
            }
        }

        /// <summary>
        /// Get python file by node
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>python file name</returns>
        private string GetNodeFile(TreeNode node)
        {
            // The root node has no Tag, so it yields null.
            return node?.Tag as string;
        }

        #endregion

        //
        // Member List & Hint
        //
        #region Member List & Hint Controller

        #region Member List controller

        /// <summary>
        /// List Next level members
        /// </summary>
        /// <param name="editor">editor</param>
        private void ListMembersByInspect(FastColoredTextBox editor)
        {
            // The caret selection is cloned before any lookup, so later commits measure from the
            // place where the list opened.
            this._showboxLoc = editor.Selection.Clone();

            // The expression to inspect is taken from the editor by Extensions.GetFunction.
            string func = Extensions.GetFunction(editor);

            // Number, ignore this
            if (this.IsNumber(func))
            {
                return;
            }

            // Five separate inspector queries feed the list, one per kind of name.
            string[] builtin = this._inspector.GetBuiltInFunctions(func);
            string[] functions = this._inspector.GetFunctions(func);
            string[] methods = this._inspector.GetMethods(func);
            string[] classes = this._inspector.GetClasses(func);
            string[] modules = this._inspector.GetModules(func);

            // Old entries are cleared so that a new lookup never mixes with the previous one.
            this._memberList.Items.Clear();
            if (builtin != null && builtin.Length > 0)
            {
                foreach (var member in builtin)
                {
                    if (member.StartsWith("_") || member.StartsWith("__"))
                    {
                        continue;
                    }
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "builtin" }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.SteelBlue;
                }
            }
            if (functions != null && functions.Length > 0)
            {
                foreach (var member in functions)
                {
                    if (member.StartsWith("_") || member.StartsWith("__"))
                    {
                        continue;
                    }
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "function" }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.SteelBlue;
                }
            }
            if (methods != null && methods.Length > 0)
            {
                foreach (var member in methods)
                {
                    if (member.StartsWith("_") || member.StartsWith("__"))
                    {
                        continue;
                    }
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "method" }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.SteelBlue;
                }
            }
            if (classes != null && classes.Length > 0)
            {
                foreach (var member in classes)
                {
                    if (member.StartsWith("_") || member.StartsWith("__"))
                    {
                        continue;
                    }
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "class" }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.Green;
                }
            }
            if (modules != null && modules.Length > 0)
            {
                foreach (var member in modules)
                {
                    if (member.StartsWith("_") || member.StartsWith("__"))
                    {
                        continue;
                    }
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "module" }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.IndianRed;
                }
            }
            // The generic member query runs only when the five kinds gave nothing to list,
            // including the case where every name began with an underscore.
            if (this._memberList.Items.Count == 0)
            {
                string[] members = this._inspector.GetMembers(func, null);
                if (members != null && members.Length > 0)
                {
                    foreach (var member in members)
                    {
                        if (member.StartsWith("_") || member.StartsWith("__"))
                        {
                            continue;
                        }
                        var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, "members" }));
                        item.UseItemStyleForSubItems = false;
                        item.SubItems[0].ForeColor = Color.DimGray;
                        item.SubItems[1].ForeColor = Color.DarkGoldenrod;
                    }
                }
            }
            // The list is shown only when there is at least one entry.
            if (this._memberList.Items.Count > 0)
            {
                this.ShowMemberList(editor);
            }
        }

        /// <summary>
        /// List current level members
        /// </summary>
        /// <param name="editor">editor</param>
        /// <param name="members">members</param>
        private void ListMembers(FastColoredTextBox editor, IList<string> members)
        {
            // The anchor is taken again only when the list is not already showing, so narrowing a
            // visible list keeps its original start.
            if (!this._memberList.Visible || this._showboxLoc == null)
            {
                this._showboxLoc = editor.Selection.Clone();
            }
            this._memberList.Items.Clear();
            if (members != null && members.Count > 0)
            {
                foreach (var member in members)
                {
                    // A null kind gives an empty second column, which marks the entry as a plain
                    // word for SelectMemberFunction.
                    var item = this._memberList.Items.Add(new ListViewItem(new string[] { member, null }));
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.DimGray;
                    item.SubItems[1].ForeColor = Color.SteelBlue;
                }
            }
            if (this._memberList.Items.Count > 0)
            {
                this.ShowMemberList(editor);
                return;
            }
            // An empty result hides the list.
            this.HideMemberList();
        }

        /// <summary>
        /// Show member list
        /// </summary>
        /// <param name="editor">editor</param>
        private void ShowMemberList(FastColoredTextBox editor)
        {
            // The height is one character row per item plus one, capped at half the editor.
            // Example: CharHeight 19 and 5 items give 114; with 30 items, 589 is capped to 300 in
            // a 600-pixel editor.
            int maxSize = editor.CharHeight * (this._memberList.Items.Count + 1);
            int height = (int)(editor.Height * 0.5);
            // Parenting onto the editor makes the coordinates editor-relative, so the point from
            // PlaceToPoint can be used as the location directly.
            this._memberList.Parent = editor;
            // Columns are fitted to their content and padded. Example: a name column of 80 becomes
            // 100, and with a type column of 60 and CharWidth 9 the width is 100 + 60 + 36 = 196.
            this._memberList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            this._memberList.Columns[0].Width += 20;
            this._memberList.Width = this._memberList.Columns[0].Width
                                   + this._memberList.Columns[1].Width
                                   + editor.CharWidth * 4;
            // The smaller of half the editor height and the row-based size is used.
            this._memberList.Height = (height < maxSize) ? height : maxSize;
            Point point = editor.PlaceToPoint(editor.Selection.End);
            // A caret in the upper half puts the list one line below it; otherwise the list sits
            // above the caret. Example: in a 600-pixel editor, caret Y 100 gives top 119 with
            // CharHeight 19, and caret Y 400 gives 400 minus the list height.
            if (point.Y < editor.Height / 2)
            {
                this._memberList.Location = new Point(point.X, point.Y + editor.CharHeight);
            }
            else
            {
                this._memberList.Location = new Point(point.X, point.Y - this._memberList.Height);
            }
            this._memberList.Show();
        }

        /// <summary>
        /// Hide member list
        /// </summary>
        private void HideMemberList()
        {
            // Calling this while the list is hidden does nothing.
            if (this._memberList != null)
            {
                if (this._memberList.Visible)
                {
                    this._memberList.Hide();
                }
            }
        }

        /// <summary>
        /// reset code and select member in editor
        /// </summary>
        /// <param name="editor">editor</param>
        private void SelectMemberFunction(FastColoredTextBox editor)
        {
            // With no anchor, no selection, or an empty kind column (a plain word from
            // ListMembers), the word-completion path runs instead.
            if (this._showboxLoc == null
             || this._memberList.SelectedItems.Count == 0
             || string.IsNullOrEmpty(this._memberList.SelectedItems[0].SubItems[1].Text))
            {
                this.SelectCompletion(editor);
                return;
            }

            // previous place
            string text = null;
            // The line is read only when the anchor is past column 0, so the character before the
            // anchor can be indexed.
            if (this._showboxLoc.Start.iChar > 0)
            {
                text = editor.GetLineText(this._showboxLoc.Start.iLine);
            }
            var builder = new StringBuilder();
            // A dot is added unless one already precedes the anchor. Example: typing '.' after
            // "os" anchors at column 2 before the dot is inserted; choosing "path" then replaces
            // the "." at columns 2 to 3 with ".path", giving "os.path".
            if (!string.IsNullOrEmpty(text) && text[this._showboxLoc.Start.iChar - 1] != '.')
            {
                builder.Append('.');
            }
            string result = this._memberList.SelectedItems[0].Text;
            builder.Append(result);
            // The replaced range runs from the anchor's end to the caret, so characters typed
            // after the list opened are overwritten too.
            editor.Selection = new Range(editor, this._showboxLoc.End, new Place(editor.Selection.End.iChar, editor.Selection.End.iLine));
            editor.InsertText(builder.ToString());

            this.HideMemberList();
            // After the member is inserted, its signature and docstring are offered in the hint
            // box.
            this.ListParameters(this.SelectedEditor);
        }

        /// <summary>
        /// reset code and select completion in editor
        /// </summary>
        /// <param name="editor">editor</param>
        private void SelectCompletion(FastColoredTextBox editor)
        {
            if (this._showboxLoc != null && this._memberList.SelectedItems.Count > 0)
            {
                string text = this._memberList.SelectedItems[0].Text;
                // The range starts one column before the anchor, because ListMembers anchors after
                // the first typed character. Example: "p" typed at column 4 anchors at 5; after
                // "ri" the caret is at 7, and choosing "print" replaces columns 4 to 7.
                editor.Selection = new Range(editor, new Place(this._showboxLoc.Start.iChar - 1, this._showboxLoc.Start.iLine), new Place(editor.Selection.End.iChar, editor.Selection.End.iLine));
                editor.InsertText(text);
            }
            // The list is hidden whether or not anything was inserted.
            this.HideMemberList();
        }

        /// <summary>
        /// Page up/down in member list
        /// </summary>
        /// <param name="up">is up</param>
        private bool PageUpDownMemberList(bool up)
        {
            // Get top and bottom
            var top = this._memberList.TopItem;
            var bottom = this._memberList.GetBottomItem();
            // No visible rows reports false, so the key is left unhandled and reaches the editor.
            if (top == null || bottom == null)
            {
                return false;
            }

            // Get current index
            int cIndex = this._memberList.Items.IndexOf(this._memberList.FocusedItem);

            // Top & current index
            int tIndex = this._memberList.Items.IndexOf(top);
            int bIndex = this._memberList.Items.IndexOf(bottom);

            // Select next or previous string
            if (up)
            {
                // Page Up moves back by the visible row count and Page Down forward by one less,
                // both clamped to the list. Example: rows 10 to 19 visible with focus on 15 give 5
                // for Up and 24 for Down. With no focused item IndexOf gives -1, and Up clamps
                // that to 0.
                cIndex -= bIndex - tIndex + 1;
                if (cIndex < 0)
                {
                    cIndex = 0;
                }
            }
            else
            {
                // Moving forward stops at the last item.
                cIndex += bIndex - tIndex;
                if (cIndex >= this._memberList.Items.Count)
                {
                    cIndex = this._memberList.Items.Count - 1;
                }
            }

            // Select
            this._memberList.Items[cIndex].Selected = true;
            this._memberList.FocusedItem = this._memberList.Items[cIndex];
            this._memberList.FocusedItem.EnsureVisible();
            return true;
        }

        /// <summary>
        /// Up/Down in member list
        /// </summary>
        /// <param name="up">is up</param>
        private void UpDownMemberList(bool up)
        {
            // Get current index
            int index = this._memberList.Items.IndexOf(this._memberList.FocusedItem);

            // Select next or previous string
            if (up)
            {
                // Moves one row without wrapping around; Up at row 0 stays at 0, and Down at the
                // last row stays there.
                index--;
                if (index < 0)
                {
                    index = 0;
                }
            }
            else
            {
                index++;
                if (index >= this._memberList.Items.Count)
                {
                    index = this._memberList.Items.Count - 1;
                }
            }

            // Select
            this._memberList.Items[index].Selected = true;
            this._memberList.FocusedItem = this._memberList.Items[index];
            this._memberList.FocusedItem.EnsureVisible();
        }

        #endregion

        /// <summary>
        /// List Parameters
        /// </summary>
        /// <param name="editor">editor</param>
        private void ListParameters(FastColoredTextBox editor)
        {
            // The anchor is the caret at the time of the request; Back and Left in Editor_KeyDown
            // hide the hint when the caret returns to it.
            this._showboxLoc = editor.Selection.Clone();
            string func = Extensions.GetFunction(editor);
            try
            {
                // Signature and documentation are each optional; when both come back empty, no
                // hint is shown.
                string sign = this._inspector.GetSignature(func);
                string text = this._inspector.GetDocument(func);
                var builder = new StringBuilder();
                if (!string.IsNullOrEmpty(sign))
                {
                    // The first line joins the expression and its signature, e.g. "foo" and "(a,
                    // b)" give "foo(a, b)", followed by a blank line.
                    builder.AppendLine(func + sign);
                    builder.AppendLine();
                }
                if (!string.IsNullOrEmpty(text))
                {
                    // Docstring line feeds are converted to CR LF before the text is shown.
                    builder.Append(text.Replace("\n", "\r\n"));
                }
                if (builder.Length == 0)
                {
                    return;
                }

                // Get point from place
                Point point = editor.PlaceToPoint(editor.Selection.End);

                // Show hint box
                this._hintbox.Paddings = new Padding(5, 5, 0, 5);
                this._hintbox.Text = builder.ToString();
                // The box is parented onto the editor and given its zoom, so it uses the same
                // character cell size as the editor's metrics below.
                this._hintbox.Parent = editor;
                this._hintbox.Zoom = editor.Zoom;
                // The size follows the text. Example: CharWidth 9 and a longest line of 40 give 9
                // * 41 + 5 = 374 wide; 3 lines at CharHeight 19 give 19 * 3 + 10 = 67 high.
                this._hintbox.Width = editor.CharWidth * (this._hintbox.GetMaxLineLength() + 1) + 5;
                this._hintbox.Height = editor.CharHeight * (this._hintbox.LinesCount) + 10;
                this._hintbox.BorderStyle = BorderStyle.None;
                this._hintbox.BackColor = Color.FromArgb(50, 50, 50);
                this._hintbox.ShowLineNumbers = false;
                this._hintbox.ShowFoldingLines = false;
                this._hintbox.ShowFoldingMarks = false;
                this._hintbox.HighlightFoldingIndicator = false;
                // The current-line colour matches the background, so the caret line is not
                // highlighted in the hint.
                this._hintbox.CurrentLineColor = this._hintbox.BackColor;
                // The hint is placed below or above the caret with the same rule that
                // ShowMemberList uses.
                if (point.Y < editor.Height / 2)
                {
                    this._hintbox.Location = new Point(point.X, point.Y + editor.CharHeight);
                }
                else
                {
                    this._hintbox.Location = new Point(point.X, point.Y - this._hintbox.Height);
                }
                this._hintbox.Visible = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hide hint box
        /// </summary>
        private void HideHint()
        {
            if (this._hintbox != null)
            {
                if (this._hintbox.Visible)
                {
                    this._hintbox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Auto select member list by word
        /// </summary>
        /// <param name="word">word</param>
        private void AutoSelectMemberList(string word)
        {
            // Each pass deselects the items it scans. The first item whose text starts with the
            // word wins at once; otherwise, when firstWord is false, the item with the earliest
            // inner match wins, and OrderBy keeps list order for ties.
            ListViewItem Find(string selectedWord, bool firstWord, bool caseSensitive)
            {
                // Match position in text and item index
                List<Tuple<int, int>> indexes = new List<Tuple<int, int>>();
                for (int i = 0; i < this._memberList.Items.Count; i++)
                {
                    var item = this._memberList.Items[i];
                    item.Selected = false;
                    int index = item.Text.IndexOf(selectedWord, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
                    if (index == 0)
                    {
                        return item;
                    }
                    // Inner matches are collected only in the second pass, so the first pass
                    // accepts prefixes only.
                    if (!firstWord && index > 0)
                    {
                        indexes.Add(new Tuple<int, int>(index, i));
                    }
                }
                if (indexes.Count > 0)
                {
                    // The smallest match position wins. Example: for "ame" in [getName, rename],
                    // the positions are 4 and 3, so "rename" is chosen.
                    return this._memberList.Items[indexes.OrderBy(match => match.Item1).First().Item2];
                }
                return null;
            };

            // Find the first and case-sensitive result
            var result = Find(word, true, true);
            // The first pass is a case-sensitive prefix search, and the second pass ignores case
            // and also allows inner matches. Example: "name" in [getName, Name] misses in the
            // first pass, and the second pass returns "Name" at once because it matches at
            // position 0.
            if (result == null)
            {
                // Find firt and case-insensitive result
                result = Find(word, false, false);
            }

            // Select result
            if (result != null)
            {
                // The chosen item also receives focus, so Up and Down continue from it.
                result.Focused = true;
                result.Selected = true;
                result.EnsureVisible();
            }
        }

        /// <summary>
        /// Find word in editor, and list them in member list
        /// </summary>
        /// <param name="word">word</param>
        private void FindWords(string word)
        {
            // Ignore number auto completion
            if (this.IsNumber(word))
            {
                return;
            }

            // Get selected editor
            var editor = this.SelectedEditor;

            // Result
            List<string> result = new List<string>();

            // FIND
            if (this._wordTable.Count > 0)
            {
                // While the cache holds words, it is only filtered with case-sensitive Contains
                // and the editor is not searched again. Example: "pr" fills the cache, and "pri"
                // then keeps the cached words that contain "pri".
                foreach (string key in this._wordTable.Keys)
                {
                    if (key.Contains(word))
                    {
                        result.Add(key);
                    }
                }
            }
            else
            {
                // The first search runs over the editor text ignoring case, and each distinct hit
                // text is cached once.
                var ranges = editor.Find(word, RegexOptions.IgnoreCase);
                foreach (var range in ranges)
                {
                    string text = range.Text;
                    if (!this._wordTable.ContainsKey(text))
                    {
                        this._wordTable.Add(text, text);
                    }
                }
                // After a fresh search, every cached word is offered without filtering.
                result = this._wordTable.Values.ToList();
            }

            // Show member list if result>0
            if (result.Count > 0)
            {
                // Nothing opens when no candidate was found.
                this.ListMembers(editor, result);
            }
        }

        /// <summary>
        /// Is Number
        /// </summary>
        /// <param name="word">word</param>
        /// <returns></returns>
        private bool IsNumber(string word)
        {
            double number;
            // The current culture is used; with the default number style, sign, decimal point,
            // exponent and thousands separators are accepted, so "12", "1.5" and "1e3" count as
            // numbers while "x1" does not.
            return double.TryParse(word, out number);
        }
        #endregion
        #endregion

        #region Event handler

        //
        // Editor
        //
        #region Editor Event

        /// <summary>
        /// Set changed for fastEditor8
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text inserted by a completion arrives while another handler holds the flag, so the
            // nested call stops here.
            if (this._inKeyAction)
            {
                return;
            }
            this._inKeyAction = true;
            try
            {
                // The '*' mark goes on the selected tab and is added only once; SetTabFile removes
                // it on save.
                var tab = this.SelectedTab;
                var editor = sender as FastColoredTextBox;
                if (editor != null && editor.IsChanged)
                {
                    if (tab.Text[tab.Text.Length - 1] != '*')
                    {
                        tab.Text = tab.Text + "*";
                    }
                }

                // The word must end at the caret. Example: in "abc " with the caret at column 4,
                // the match ends at 3, which is less than 4, so the cache is cleared and nothing
                // is listed.
                var match = editor.GetLastWordFromCaret();
                if (match == null
                 || string.IsNullOrEmpty(match.Value)
                 || match.Index + match.Value.Length < editor.Selection.Start.iChar)
                {
                    this._wordTable.Clear();
                    return;
                }

                // Backspace and a missing last key skip listing, so deleting text never reopens
                // completion, although the cache is kept.
                if (this._lastKeyDown == null || this._lastKeyDown.KeyCode == Keys.Back)
                {
                    return;
                }
                // A visible list only moves its selection to the best match for the word; a hidden
                // list triggers a word search, which may open it.
                if (this._memberList.Visible)
                {
                    this.AutoSelectMemberList(match.Value);
                }
                else
                {
                    this.FindWords(match.Value);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The flag is cleared in finally, so an exception in the body cannot leave the
                // handlers blocked.
                this._inKeyAction = false;
            }
        }

        /// <summary>
        /// Hide Member List if function & variables prefix is deleted
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void Editor_KeyUp(object sender, KeyEventArgs e)
        {
            if (this._inKeyAction)
            {
                return;
            }
            this._inKeyAction = true;
            try
            {
                // Key release only matters while the list is visible, where it reselects an item
                // from the text typed since the anchor.
                if (this._memberList.Visible)
                {
                    switch (e.KeyCode)
                    {
                        // Navigation keys return here, so the selection made by Up, Down, Page Up
                        // or Page Down in KeyDown stays as it is.
                        case Keys.PageUp:
                        case Keys.PageDown:
                        case Keys.Up:
                        case Keys.Down:
                            return;
                    }
                    var editor = sender as FastColoredTextBox;
                    // The caret must be on the anchor line at or after the anchor column; the text
                    // from the anchor to the end of the line is then matched as a prefix.
                    if (this._showboxLoc != null
                     && this._showboxLoc.Start.iLine == editor.Selection.Start.iLine
                     && this._showboxLoc.Start.iChar <= editor.Selection.Start.iChar)
                    {
                        string text = editor.GetLineText(this._showboxLoc.Start.iLine);
                        if (this._showboxLoc.Start.iChar < text.Length)
                        {
                            string word = text.Substring(this._showboxLoc.Start.iChar);
                            // Example: with the anchor at column 3 in "os.pa", the prefix "pa"
                            // selects the first item beginning with it, searching from index 0 and
                            // including subitems.
                            var items = this._memberList.FindItemWithText(word, true, 0, true);
                            if (items != null)
                            {
                                items.Selected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this._inKeyAction = false;
            }
        }

        /// <summary>
        /// Process some key event for fastEditor8
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguements</param>
        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (this._inKeyAction)
            {
                return;
            }
            this._inKeyAction = true;
            // The key is recorded before any text changes, so Editor_TextChanged can see which key
            // caused the change.
            try
            {
                // Set last key down
                this._lastKeyDown = e;

                // List Paramters when '(' is typed
                if (!this._memberList.Visible && !this._hintbox.Visible && e.KeyData == (Keys.Shift | Keys.D9))
                {
                    // With no popup open, Shift+9 (the '(' key on layouts that put it there) shows
                    // the parameter hint; the key is not handled, so '(' is still typed.
                    this.ListParameters(sender as FastColoredTextBox);
                    return;
                }

                // While the list is open, keys commit, navigate or close it; the list's Parent is
                // used as the editor to commit into.
                if (this._memberList.Visible)
                {
                    // Buddy Hint
                    // Select member function when key is dot, '(' or enter,
                    // and list the next level members again after a dot
                    var editor = sender as FastColoredTextBox;
                    switch (e.KeyData)
                    {
                        // A dot commits the selected member and then lists the members of the
                        // resulting expression; the new anchor is taken before the dot itself is
                        // typed.
                        case Keys.Decimal:
                        case Keys.OemPeriod:
                            this.SelectMemberFunction(this._memberList.Parent as FastColoredTextBox);
                            this.ListMembersByInspect(sender as FastColoredTextBox);
                            break;
                        // '(' commits the member but is not handled, so the bracket is typed after
                        // the inserted name.
                        case Keys.Shift | Keys.D9:
                            this.SelectMemberFunction(this._memberList.Parent as FastColoredTextBox);
                            break;
                        // Up and Down are handled so the caret does not move while the list
                        // changes rows.
                        case Keys.Up:
                            this.UpDownMemberList(true);
                            e.Handled = true;
                            break;
                        case Keys.Down:
                            this.UpDownMemberList(false);
                            e.Handled = true;
                            break;
                        // The page keys are handled only when the list has visible rows.
                        case Keys.PageUp:
                            e.Handled = this.PageUpDownMemberList(true);
                            break;
                        case Keys.PageDown:
                            e.Handled = this.PageUpDownMemberList(false);
                            break;
                        // Enter commits the member and is consumed, so no newline is inserted.
                        case Keys.Return:
                            this.SelectMemberFunction(this._memberList.Parent as FastColoredTextBox);
                            e.Handled = true;
                            break;
                        // Escape, operator keys and Shift+8 close the list without inserting
                        // anything.
                        case Keys.Escape:
                        case Keys.Multiply:
                        case Keys.Add:
                        case Keys.Subtract:
                        case Keys.Divide:
                        case Keys.Oemplus:
                        case Keys.OemMinus:
                        case Keys.OemQuestion:
                        case Keys.Shift | Keys.D8:
                            this.HideMemberList();
                            break;
                        // The caret one column past the anchor start means this key moves it back
                        // onto the anchor, so the list closes. Example: anchor at column 3, caret
                        // at 4, Backspace.
                        case Keys.Back:
                        case Keys.Left:
                            if (this._showboxLoc != null
                             && editor.Selection.Start.iLine == this._showboxLoc.Start.iLine
                             && editor.Selection.Start.iChar == this._showboxLoc.Start.iChar + 1)
                            {
                                this.HideMemberList();
                            }
                            break;
                        // Right closes the list once the caret leaves the anchor line or reaches
                        // the end of that line.
                        case Keys.Right:
                            if (this._showboxLoc != null
                            && (editor.Selection.Start.iLine != this._showboxLoc.Start.iLine
                              || editor.Selection.Start.iChar >= editor.GetLineLength(this._showboxLoc.Start.iLine)))
                            {
                                this.HideMemberList();
                            }
                            break;
                    }
                }
                else
                {
                    // Buddy Hint
                    // List menber function if memeber list is not shown, and key is 'dot'
                    switch (e.KeyCode)
                    {
                        case Keys.Decimal:
                        case Keys.OemPeriod:
                            this.ListMembersByInspect(sender as FastColoredTextBox);
                            break;
                    }
                }

                // Parameters hint
                if (e.Handled)
                {
                    // A key already used by the member list is not passed to the hint logic.
                    return;
                }
                // While the hint is shown, Enter, Escape, Up and Down only close it and are
                // consumed, so Enter inserts no newline.
                if (this._hintbox.Visible)
                {
                    var editor = sender as FastColoredTextBox;
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:
                        case Keys.Escape:
                        case Keys.Up:
                        case Keys.Down:
                            this.HideHint();
                            e.Handled = true;
                            break;
                        case Keys.Back:
                        case Keys.Left:
                            // Back and Left close the hint only when the caret sits exactly at the
                            // anchor.
                            if (this._showboxLoc != null && editor.Selection.Start == this._showboxLoc.Start)
                            {
                                this.HideHint();
                            }
                            break;
                        // Right closes the hint under the same rule as the member list: off the
                        // anchor line, or at the end of that line.
                        case Keys.Right:
                            if (this._showboxLoc != null)
                            {
                                if (editor.Selection.Start.iLine != this._showboxLoc.Start.iLine
                                 || editor.Selection.Start.iChar >= editor.GetLineLength(this._showboxLoc.Start.iLine))
                                {
                                    this.HideHint();
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this._inKeyAction = false;
            }
        }

        /// <summary>
        /// The popups are placed in pixels, so a zoom change makes their positions stale and both
        /// are hidden.
        /// </summary>
        private void Editor_ZoomChanged(object sender, EventArgs e)
        {
            this.HideMemberList();
            this.HideHint();
        }

        /// <summary>
        /// Hind popup box
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguements</param>
        private void Editor_LostFocus(object sender, EventArgs e)
        {
            // A popup stays open when focus moved into it, which lets a double-click in the member
            // list still commit.
            if (!this._memberList.Focused)
            {
                this.HideMemberList();
            }
            if (!this._hintbox.Focused)
            {
                this.HideHint();
            }
        }
        #endregion

        //
        // From Controll
        //
        #region Form Control Event

        /// <summary>
        /// Run code
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void Controls_KeyUp(object sender, KeyEventArgs e)
        {
            // Key releases from the tab strip itself are ignored.
            if (sender == this.tbcEditors)
            {
                return;
            }
            // The editor is null when the key came from the tree or the output box; the
            // editor-only commands are then skipped, while the file and run shortcuts still work.
            var editor = sender as FastColoredTextBox;
            switch (e.KeyData)
            {
                // The menus only display their shortcut text, so these key combinations are
                // matched here on KeyUp against the exact KeyData, including modifiers.
                case Keys.Control | Keys.N:
                    this.mntNewFile_Click(this, new EventArgs());
                    break;
                case Keys.Control | Keys.O:
                    this.mntOpenFile_Click(this, new EventArgs());
                    break;
                case Keys.Control | Keys.S:
                    this.mntSaveFile_Click(this, new EventArgs());
                    break;
                case Keys.Alt | Keys.F4:
                    this.mntExit_Click(this, new EventArgs());
                    break;
                case Keys.Control | Keys.Shift | Keys.F:
                    this.mntFindInFiles_Click(this, new EventArgs());
                    break;
                case Keys.Control | Keys.Shift | Keys.H:
                    this.mntReplaceInFiles_Click(this, new EventArgs());
                    break;
                case Keys.Control | Keys.I:
                    if (editor != null)
                    {
                        this.ListParameters(editor);
                    }
                    break;
                case Keys.Control | Keys.J:
                    if (editor != null)
                    {
                        this.ListMembersByInspect(editor);
                    }
                    break;
                case Keys.F5:
                    this.mntRunAll_Click(this, new EventArgs());
                    break;
                // F10, F11 and F12 need an editor to have raised the key, but the handlers they
                // call work on SelectedEditor.
                case Keys.F10:
                    if (editor != null)
                    {
                        this.mntStepRun_Click(this, new EventArgs());
                    }
                    break;
                case Keys.F11:
                    if (editor != null)
                    {
                        this.mntStepAndPrint_Click(this, new EventArgs());
                    }
                    break;
                case Keys.F12:
                    if (editor != null)
                    {
                        this.mntGoToDefine_Click(this, new EventArgs());
                    }
                    break;
            }
        }
        #endregion

        //
        // Tree Control
        //
        #region Tree Control Event

        /// <summary>
        /// Edit label event before editing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void TrvProject_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Nothing selected, or the root selected, cancels the edit and turns label editing off
            // again.
            if (this.trvProject.SelectedNode == null || this.trvProject.SelectedNode == this._projectNode)
            {
                this.trvProject.LabelEdit = false;
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Edit label event after editing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"></param>
        private void TrvProject_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // LabelEdit is turned off so the next edit can again start only from Rename.
            // CancelEdit starts true and is cleared only after a successful rename, so any failure
            // keeps the old label.
            this.trvProject.LabelEdit = false;
            e.CancelEdit = true;
            // A null label means the user ended the edit without changing the text.
            if (e.Label == null || e.Label.Length == 0)
            {
                return;
            }
            // A label containing '@', ',' or '!' is rejected with a message and the node keeps its
            // old name.
            if (e.Label.IndexOfAny(new char[] { '@', ',', '!' }) >= 0)
            {
                Boxes.InformationBox("Invalid tree node label.\nThe invalid characters are: '@', ',', '!'");
                return;
            }

            // The root node has no path and is skipped.
            string file = e.Node.Tag as string;
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            // The path's extension decides the action: ".py" renames a file, no extension renames
            // a folder, and anything else, such as a folder named lib.v2, gets the message.
            string ext = Path.GetExtension(file);
            try
            {
                if (ext == PYTHON_EXTENSION)
                {
                    // Get new file name
                    string tagName = Path.GetFileNameWithoutExtension(e.Label);
                    // The label's stem is kept and ".py" is forced: "util.txt" or "util" both
                    // become util.py in the same directory.
                    string newfile = Path.Combine(Path.GetDirectoryName(file), tagName + PYTHON_EXTENSION);

                    // Save file if the file is changed
                    var tab = this.GetTab(file);
                    // An open tab for the old path is found by exact path match.
                    if (tab != null)
                    {
                        var editor = this.GetEditor(tab);
                        if (editor.IsChanged)
                        {
                            var button = Boxes.Question("Do you want to save current file ?", true);
                            // Only Yes saves first; with No the file on disk is moved as it was
                            // while the editor keeps its edits.
                            if (button == DialogResult.Yes)
                            {
                                this.SaveFile(tab);
                            }
                        }
                    }

                    // Rename file
                    File.Move(file, newfile);
                    // The Tag is updated only after File.Move succeeds. If Move throws, for
                    // example because the target exists, the catch below swallows the exception
                    // and the label reverts.
                    e.Node.Tag = newfile;
                    e.CancelEdit = false;

                    if (tab != null)
                    {
                        // The open tab is pointed at the new path, so later saves go there and its
                        // title follows.
                        this.SetTabFile(tab, newfile);
                    }

                    // Switch to editor, when the file is open in one
                    if (tab != null)
                        this.tbcEditors.SelectedTab = tab;
                }
                else if (string.IsNullOrEmpty(ext))
                {
                    // Get new file nmae
                    string tagName = Path.GetFileNameWithoutExtension(e.Label);
                    // The label's stem is used, so a label such as "new.dir" renames the folder to
                    // "new".
                    string newdir = Path.Combine(Path.GetDirectoryName(file), tagName);

                    // Rename directory
                    Directory.Move(file, newdir);
                    // The child nodes still hold the old paths at this point and are rebuilt just
                    // below.
                    e.Node.Tag = newdir;
                    e.CancelEdit = false;
                    // The children hold the old paths: rebuild them from disk as Refresh does.
                    e.Node.Nodes.Clear();
                    this.CreateProjectTree(newdir, e.Node);
                }
                else
                {
                    Boxes.InformationBox("Invalid tree node label.\nThe invalid characters are: '@', ',', '!'");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selet tree node before context menu popup
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void TrvProject_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node so the context menu commands, which read
            // SelectedNode, act on it.
            if (e.Button == MouseButtons.Right)
            {
                this.trvProject.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Open File when node double clicking
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event argument</param>
        private void TrvProject_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The node's Tag path is opened without resetting the kernel; folder and root nodes
            // fail quietly inside OpenFile.
            string file = this.GetNodeFile(e.Node);
            if (!string.IsNullOrEmpty(file))
            {
                this.OpenFile(file, false);
            }
        }
        #endregion

        //
        // Editor control event
        //
        #region Editor control event

        /// <summary>
        /// Update cursor location text when selection is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void fcbEditor_SelectionChanged(object sender, EventArgs e)
        {
            var editor = sender as FastColoredTextBox;
            this.tslCursor.Text = string.Format("Ln {0}            Col {1} ", editor.Selection.Start.iLine + 1, editor.Selection.Start.iChar + 1);
        }
        #endregion

        //
        // Menu controller
        //
        #region Menu controller

        /// <summary>
        /// Create New File
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntNewFile_Click(object sender, EventArgs e)
        {
            this.mntNewTab_Click(sender, e);
        }

        /// <summary>
        /// Open File
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntOpenFile_Click(object sender, EventArgs e)
        {
            // The dialog is limited to .py files, and the file is opened without touching the
            // kernel search paths.
            using (var dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "*.py";
                dialog.Filter = "Python |*.py";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.OpenFile(dialog.FileName, false);
                }
            }
        }

        /// <summary>
        /// Save File
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntSaveFile_Click(object sender, EventArgs e)
        {
            // An untitled tab goes through Save As; otherwise it is written to its own file.
            if (string.IsNullOrEmpty(this.SelectedEditorFile))
            {
                this.mntSaveAsFile_Click(sender, e);
            }
            else
            {
                this.SaveFile(SelectedEditorFile);
            }
        }

        /// <summary>
        /// Save As a another file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntSaveAsFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = "*.py";
                dialog.Filter = "Python |*.py";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The selected tab is written to the chosen name, and SetTabFile then ties the
                    // tab to that file.
                    this.SaveFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Open project
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntOpenProject_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.SelectedPath;
                    TreeNode node;
                    // Projects are keyed by folder name only, so a folder whose name is already
                    // under the root reuses that node and its tree is not rebuilt.
                    string dir = Path.GetFileName(path);
                    if (this._projectNode.Nodes.ContainsKey(dir))
                    {
                        node = this._projectNode.Nodes[dir];
                    }
                    else
                    {
                        node = this._projectNode.Nodes.Add(dir, dir, 1, 1);
                        node.Tag = path;
                        node.ContextMenuStrip = this.ctmTreeViewNode;
                        this.CreateProjectTree(path, node);
                    }
                    // The root and the whole project subtree are expanded.
                    this._projectNode.Expand();
                    node.ExpandAll();

                    // Only an already selected node is scrolled into view; the new project node is
                    // not selected here.
                    var nodeEx = this.trvProject.SelectedNode;
                    if (nodeEx == null)
                    {
                        return;
                    }
                    nodeEx.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// List Member Function
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntListMember_Click(object sender, EventArgs e)
        {
            this.ListMembersByInspect(this.SelectedEditor);
        }

        /// <summary>
        /// List Parameters
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntListParameter_Click(object sender, EventArgs e)
        {
            this.ListParameters(this.SelectedEditor);
        }

        /// <summary>
        /// Expand all block
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntExpandAllBlocks_Click(object sender, EventArgs e)
        {
            this.SelectedEditor.ExpandAllFoldingBlocks();
        }

        /// <summary>
        /// Collapse all block
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguemtns</param>
        private void mntCollapseAllBlocks_Click(object sender, EventArgs e)
        {
            this.SelectedEditor.CollapseAllFoldingBlocks();
        }

        /// <summary>
        /// Create a new tab
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntNewTab_Click(object sender, EventArgs e)
        {
            this.NewTab();
        }

        /// <summary>
        /// Close current tab
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntCloseTab_Click(object sender, EventArgs e)
        {
            // Close selected tab
            int index = this.tbcEditors.SelectedIndex;
            // The index is kept so that the tab now at that position, or the last tab when the
            // closed one was last, becomes selected. Example: closing index 2 of 3 tabs selects
            // index 1; closing the only tab sets -1.
            this.CloseTab(this.SelectedTab);

            // Change selected tab
            this.tbcEditors.SelectedIndex = index >= this.tbcEditors.TabCount
                                          ? this.tbcEditors.TabCount - 1
                                          : index;
        }

        /// <summary>
        /// Close all tabs
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntCloseAllTabs_Click(object sender, EventArgs e)
        {
            // Get tab list
            var tabs = new List<TabPage>();
            // The tabs are copied first because CloseTab removes them from the collection being
            // walked.
            for (int i = 0; i < this.tbcEditors.TabCount; i++)
            {
                tabs.Add(this.tbcEditors.TabPages[i]);
            }

            // Close tabs
            foreach (var tab in tabs)
            {
                this.CloseTab(tab);
            }
        }

        /// <summary>
        /// Close all tabs but current one.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntCloseAllButThis_Click(object sender, EventArgs e)
        {
            // Get tab lsit and remove current tab
            var tabs = new List<TabPage>();
            // The other tabs are collected, the strip is cleared, each one is saved and disposed
            // without another removal, and the current tab is then added back.
            var current = this.tbcEditors.SelectedTab;
            for (int i = 0; i < this.tbcEditors.TabCount; i++)
            {
                var tab = this.tbcEditors.TabPages[i];
                if (tab != current)
                {
                    tabs.Add(tab);
                }
            }

            // Close all tabs
            this.tbcEditors.TabPages.Clear();
            // Each closed tab is saved to its file first, since CloseTab saves by default.
            foreach (var tab in tabs)
            {
                this.CloseTab(tab, false);
            }

            // Add current tab
            this.tbcEditors.TabPages.Add(current);
        }

        /// <summary>
        /// Toggle node
        /// Expand/Collapse
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntToggleNode_Click(object sender, EventArgs e)
        {
            if (this.trvProject.SelectedNode == null)
            {
                return;
            }
            if (this.trvProject.SelectedNode.IsExpanded)
            {
                this.trvProject.SelectedNode.Collapse();
            }
            else
            {
                this.trvProject.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// Expand all node
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntExpandAllNode_Click(object sender, EventArgs e)
        {
            if (this.trvProject.SelectedNode == null)
            {
                return;
            }
            this.trvProject.SelectedNode.ExpandAll();
        }

        /// <summary>
        /// Rename node
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntRenameNode_Click(object sender, EventArgs e)
        {
            if (this.trvProject.SelectedNode == null || this.trvProject.SelectedNode == this._projectNode)
            {
                return;
            }
            var node = this.trvProject.SelectedNode;
            // Label editing is enabled only here; both label edit handlers turn it off again.
            this.trvProject.LabelEdit = true;
            node.BeginEdit();
        }

        /// <summary>
        /// Remove node
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntRemoveNode_Click(object sender, EventArgs e)
        {
            if (this.trvProject.SelectedNode == null || this.trvProject.SelectedNode == this._projectNode)
            {
                return;
            }
            // Only the tree node goes; nothing on disk is touched. The node removes itself, since
            // Mono's root collection only removes its own direct children.
            this.trvProject.SelectedNode.Remove();
        }

        /// <summary>
        /// Refresh node
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntRefreshNode_Click(object sender, EventArgs e)
        {
            if (this.trvProject.SelectedNode == null)
            {
                return;
            }
            var node = this.trvProject.SelectedNode;
            string path = node.Tag as string;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // File nodes have nothing to rebuild; for folder nodes the children are rebuilt from
            // disk.
            string ext = Path.GetExtension(path);
            if (ext == PYTHON_EXTENSION)
            {
                return;
            }
            // Clearing first prevents duplicates, because CreateProjectTree only adds nodes.
            node.Nodes.Clear();
            this.CreateProjectTree(path, node);
            node.ExpandAll();
        }

        /// <summary>
        /// Jumps to where the selected expression is defined. Python's inspect module puts the
        /// source file and source text into the engine variables "file" and "source"; that file is
        /// opened, the first line of the source is selected, and the variables are removed. Any
        /// user variable with either name is overwritten and then removed.
        /// </summary>
        private void mntGoToDefine_Click(object sender, EventArgs e)
        {
            var editor = this.SelectedEditor;

            int line = editor.Selection.FromLine;
            string word;
            // A selection of one character or less does nothing.
            if (editor.Selection.TextLength > 1)
            {
                word = editor.SelectedText;
            }
            else
            {
                return;
            }

            #region IMPORT INSPECT
            // On each failed step, the error is appended with the selection's line, and the method
            // stops.
            var result = this._python.Execute("import inspect");
            if (result.Exception != null)
            {
                this.AppendExecutedResult(this.ConvertExecutedResult(result, line));
                return;
            }

            #endregion

            #region GET FILE

            // The selected text is inserted unchanged into the Python call, so it must be a valid
            // expression that names a function, class or module.
            result = this._python.Execute("file = inspect.getsourcefile(" + word + ")");
            if (result.Exception != null)
            {
                this.AppendExecutedResult(this.ConvertExecutedResult(result, line));
                return;
            }
            // The path read from the engine may be one that OpenFile rejects, which is handled
            // below.
            string filename = this._python.GetVariable<string>("file");
            #endregion

            #region GET SOURCE

            result = this._python.Execute("source = inspect.getsource(" + word + ")");
            if (result.Exception != null)
            {
                this._python.RemoveVariable("file");
                this.AppendExecutedResult(this.ConvertExecutedResult(result, line));
                return;
            }
            string source = this._python.GetVariable<string>("source");

            #endregion

            #region OPEN SOURCE FILE

            // A path that is empty or does not exist makes OpenFile return false; the temporary
            // variables are removed before the failure is reported.
            if (!this.OpenFile(filename, false))
            {
                this._python.RemoveVariable("file");
                this._python.RemoveVariable("source");
                this.AppendExecutedResult(this.ConvertExecutedResult("Open source file \"" + filename + "\" failed ! ", null));
                return;
            }

            #endregion

            #region SELECT FUNCTION

            // The first source line is escaped into a literal pattern and the first matching line
            // of the file is selected. Example: "def foo(x):" is searched as "def foo\(x\):".
            string[] lines = source.Split('\n');
            List<int> fIndex = this.SelectedEditor.FindLines(Regex.Escape(lines[0]), RegexOptions.None);
            this.SelectedEditor.SelectLine(fIndex[0]);

            // Get point from place
            Point point = this.SelectedEditor.PlaceToPoint(new Place(0, fIndex[0]));
            // The vertical scroll is set to the pixel Y of that line, so it appears at the top of
            // the view.
            this.SelectedEditor.VerticalScroll.Value = point.Y;
            this.SelectedEditor.VerticalScroll.Value = point.Y;

            #endregion

            #region OUTPUT INFO

            string message = "Go to function \"" + word + "\" in file \"" + filename + "\". ! ";
            this.AppendExecutedResult(this.ConvertExecutedResult(message, null));

            #endregion

            #region CLEAR

            // Both temporary names are removed from the engine after a successful jump.
            this._python.RemoveVariable("file");
            this._python.RemoveVariable("source");

            #endregion
        }

        /// <summary>
        /// Runs "import importlib" followed by "importlib.reload(&lt;selection&gt;)". This always
        /// runs synchronously, whatever the async menu toggle says, and the result is reported
        /// against the selection's first line.
        /// </summary>
        private void mntReloadModule_Click(object sender, EventArgs e)
        {
            var editor = this.SelectedEditor;
            if (editor.Selection.TextLength == 0)
            {
                return;
            }
            int line = editor.Selection.FromLine;

            // Reload function
            var builder = new StringBuilder();
            // The two lines are sent as one script, so the import is in place before reload runs.
            builder.AppendLine("import importlib");
            builder.AppendLine("importlib.reload(" + editor.SelectedText + ")");
            this.AppendExecutedResult(this.ExecuteCode(builder.ToString(), false, line));
        }

        /// <summary>
        /// Prints dir() of the selected expression, running synchronously or on a task according to
        /// the async toggle.
        /// </summary>
        private void mntDirFunction_Click(object sender, EventArgs e)
        {
            var editor = this.SelectedEditor;
            if (editor.Selection.TextLength == 0)
            {
                return;
            }
            int line = editor.Selection.FromLine;

            // Dir function
            this.AppendExecutedResult(this.ExecuteCode("print(dir(" + editor.SelectedText + "))", this.mntAsyncExecution.Checked, line));
        }

        /// <summary>
        /// Exit program
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which disposes the engine when this form owns it.
            this.Close();
        }

        /// <summary>
        /// Find text
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntFindText_Click(object sender, EventArgs e)
        {
            // The find dialog opens with the current selection as its search text.
            this.SelectedEditor.ShowFindDialog(this.SelectedEditor.SelectedText);
        }

        /// <summary>
        /// Replace text
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntReplaceText_Click(object sender, EventArgs e)
        {
            this.SelectedEditor.ShowReplaceDialog(this.SelectedEditor.SelectedText);
        }

        /// <summary>
        /// Find in files
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntFindInFiles_Click(object sender, EventArgs e)
        {
            FindWindow.ShowFind(this);
        }

        /// <summary>
        /// Replace in files
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void mntReplaceInFiles_Click(object sender, EventArgs e)
        {
            FindWindow.ShowReplace(this);
        }

        /// <summary>
        /// Reset kernel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntResetKernel_Click(object sender, EventArgs e)
        {
            // The reset runs only after the user confirms. It sets the search paths to the current
            // file's folder alone, or to none for an untitled tab, unlike OpenFile, which keeps
            // the existing paths.
            if (Boxes.AreYouSureBox(false).Equals(DialogResult.Yes))
            {
                Cursor.Current = Cursors.WaitCursor;
                if (!string.IsNullOrEmpty(this.SelectedEditorFile))
                {
                    // Example: with a file in a folder named proj, the engine is reset with
                    // ["proj"] as its only path.
                    string path = Path.GetDirectoryName(this.SelectedEditorFile);
                    this.ResetPyEngin(path);
                }
                else
                {
                    // An empty params array resets the engine with no search paths.
                    this.ResetPyEngin();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Step and print
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntStepAndPrint_Click(object sender, EventArgs e)
        {
            var editor = this.SelectedEditor;
            int line = editor.Selection.FromLine;

            string code;
            // A selection longer than one character is printed; otherwise the whole caret line is.
            // Example: a line "x + 1" becomes "print(x + 1)".
            if (editor.Selection.TextLength > 1)
            {
                code = "print(" + editor.SelectedText + ")";
            }
            else
            {
                code = "print(" + editor[line].Text + ")";
            }

            this.AppendExecutedResult(this.ExecuteCode(code, this.mntAsyncExecution.Checked, line));
        }

        /// <summary>
        /// Step run
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntStepRun_Click(object sender, EventArgs e)
        {
            var editor = this.SelectedEditor;
            int line = editor.Selection.FromLine;

            string code;
            // A selection runs as it is; inside a folding block the user picks the whole block or
            // the caret line; otherwise the caret line runs.
            if (editor.Selection.TextLength > 1)
            {
                // When selection, use the selected text
                code = editor.SelectedText;
            }
            else if (editor.IsInFoldingBlock())
            {
                // When in folding block, query for step run or block run
                if (Boxes.Question("Execute whole block codes ?", false).Equals(DialogResult.Yes))
                {
                    // The block mode selects the whole block and moves line to its last line, so
                    // the next-line search below starts after the block.
                    editor.SelectCurrentFoldingBlock();
                    code = editor.SelectedText;
                    line = editor.EndFoldingLine; // export last line of the folding block
                }
                else
                {
                    code = editor[line].Text;
                }
            }
            else
            {
                code = editor[line].Text;
            }

            this.AppendExecutedResult(this.ExecuteCode(code, this.mntAsyncExecution.Checked, line));

            // Select next line
            int idx = line;
            string text;
            do
            {
                idx++;
                if (idx >= editor.LinesCount)
                {
                    break;
                }
                text = editor[idx].Text.Trim();
            } while (string.IsNullOrEmpty(text) || text[0] == '#');
            // The line reached by the scan is selected, ready for the next step.
            this.SelectedEditor.SelectLine(idx);
        }

        /// <summary>
        /// Run all
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntRunAll_Click(object sender, EventArgs e)
        {
            // The whole text runs with line -1, so the report is headed "All Lines".
            this.AppendExecutedResult(this.ExecuteCode(this.SelectedEditor?.Text, this.mntAsyncExecution.Checked, -1));
        }

        /// <summary>
        /// Variable Window
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mntVariableWindow_Click(object sender, EventArgs e)
        {
            // The window is created once and reused on later clicks.
            if (this.VariablesWindow == null)
            {
                this.VariablesWindow = new VariableWindow(this);
            }
            this.VariablesWindow.Show();
        }

        /// <summary>
        /// Clear kernal runtime output diaplay
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void mntClearConsole_Click(object sender, EventArgs e)
        {
            this.txtExecutedResult.Text = null;
        }

        /// <summary>
        /// Zoom click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void miZoom_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            // The clicked item's text is the zoom value, e.g. "150" becomes 150.
            this.SelectedEditor.Range.tb.Zoom = Convert.ToInt32(item.Text);
        }

        /// <summary>
        /// Clear kernel output
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void tsmClearConsole_Click(object sender, EventArgs e)

        {
            this.mntClearConsole_Click(sender, e);
        }

        //
        // Tool strip controller
        //
        #region Tool strip controller

        /// <summary>
        /// Step Run
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void tsmStepRun_Click(object sender, EventArgs e)
        {
            // The context menu items forward to the main menu handlers, so both menus share one
            // behaviour.
            this.mntStepRun_Click(sender, e);
        }

        /// <summary>
        /// Run All
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void tsmRunAll_Click(object sender, EventArgs e)
        {
            this.mntRunAll_Click(sender, e);
        }

        /// <summary>
        /// Step And Print
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void tsmPrint_Click(object sender, EventArgs e)
        {
            this.mntStepAndPrint_Click(sender, e);
        }
        #endregion
        #endregion
        #endregion
        #region Components
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menus and the image list created with it; the engine is
            // not disposed here but in the FormClosing handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// Builds the menus, split layout, tab strip, output box and project tree, and wires each
        /// menu Click to its handler. Its single tab holds the hidden fcbEditor, which the
        /// constructor removes and keeps as the style template. mntAsyncExecution has CheckOnClick
        /// and no handler; the run commands read its Checked state. Image list entries 0 to 2 are
        /// the root, folder and Python images used by the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PythonEditor));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mntOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mntNewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mntOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mntRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mntSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mntSaveAsFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mntExit = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mntFindText = new System.Windows.Forms.ToolStripMenuItem();
            this.mntReplaceText = new System.Windows.Forms.ToolStripMenuItem();
            this.mntFindInFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mntReplaceInFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mntGoToDefine = new System.Windows.Forms.ToolStripMenuItem();
            this.mntListMember = new System.Windows.Forms.ToolStripMenuItem();
            this.mntListParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.kernelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mntStepRun = new System.Windows.Forms.ToolStripMenuItem();
            this.mntStepAndPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mntRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mntAsyncExecution = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mntReloadModule = new System.Windows.Forms.ToolStripMenuItem();
            this.mntDirFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.mntResetKernel = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mntVariableWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mntClearConsole = new System.Windows.Forms.ToolStripMenuItem();
            this.spltEditor = new System.Windows.Forms.SplitContainer();
            this.ctmEditorTabControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mntNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.tbcEditors = new System.Windows.Forms.TabControl();
            this.ctmEditorTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mntCloseTab = new System.Windows.Forms.ToolStripMenuItem();
            this.mntCloseAllTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.mntCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.fcbEditor = new FastColoredTextBoxNS.FastColoredTextBox();
            this.ctmEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmStepRun = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmStepAndPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mntEditorGoToDefine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mntEditorReloadModule = new System.Windows.Forms.ToolStripMenuItem();
            this.mntEditorDirFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mntCollapseAllBlocks = new System.Windows.Forms.ToolStripMenuItem();
            this.mntExpandAllBlocks = new System.Windows.Forms.ToolStripMenuItem();
            this.stsEditor = new System.Windows.Forms.StatusStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.miZoom300 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom200 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom150 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom125 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom100 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom75 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoom50 = new System.Windows.Forms.ToolStripMenuItem();
            this.tslCursor = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtExecutedResult = new System.Windows.Forms.TextBox();
            this.ctmConsole = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmClearConsole = new System.Windows.Forms.ToolStripMenuItem();
            this.spltLayout = new System.Windows.Forms.SplitContainer();
            this.trvProject = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ctmTreeViewNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mntToggleNode = new System.Windows.Forms.ToolStripMenuItem();
            this.mntExpandAllNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mntRenameNode = new System.Windows.Forms.ToolStripMenuItem();
            this.mntRemoveNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mntRefreshNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ctmProjectNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mntOpenProject2 = new System.Windows.Forms.ToolStripMenuItem();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.stlStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltEditor)).BeginInit();
            this.spltEditor.Panel1.SuspendLayout();
            this.spltEditor.Panel2.SuspendLayout();
            this.spltEditor.SuspendLayout();
            this.ctmEditorTabControl.SuspendLayout();
            this.tbcEditors.SuspendLayout();
            this.ctmEditorTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fcbEditor)).BeginInit();
            this.ctmEditor.SuspendLayout();
            this.stsEditor.SuspendLayout();
            this.ctmConsole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltLayout)).BeginInit();
            this.spltLayout.Panel1.SuspendLayout();
            this.spltLayout.Panel2.SuspendLayout();
            this.spltLayout.SuspendLayout();
            this.ctmTreeViewNode.SuspendLayout();
            this.ctmProjectNode.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.kernelToolStripMenuItem,
            this.debugToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1582, 27);
            this.menuStrip1.TabIndex = 12;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntOpenProject,
            this.toolStripSeparator1,
            this.mntNewFile,
            this.mntOpenFile,
            this.mntRename,
            this.mntSaveFile,
            this.mntSaveAsFile,
            this.toolStripSeparator2,
            this.mntExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(47, 23);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // mntOpenProject
            // 
            this.mntOpenProject.Name = "mntOpenProject";
            this.mntOpenProject.Size = new System.Drawing.Size(187, 26);
            this.mntOpenProject.Text = "Open Project";
            this.mntOpenProject.Click += new System.EventHandler(this.mntOpenProject_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(184, 6);
            // 
            // mntNewFile
            // 
            this.mntNewFile.Name = "mntNewFile";
            this.mntNewFile.ShortcutKeyDisplayString = "Ctrl+N";
            this.mntNewFile.Size = new System.Drawing.Size(187, 26);
            this.mntNewFile.Text = "New";
            this.mntNewFile.Click += new System.EventHandler(this.mntNewFile_Click);
            // 
            // mntOpenFile
            // 
            this.mntOpenFile.Name = "mntOpenFile";
            this.mntOpenFile.ShortcutKeyDisplayString = "Ctrl+O";
            this.mntOpenFile.Size = new System.Drawing.Size(187, 26);
            this.mntOpenFile.Text = "Open";
            this.mntOpenFile.Click += new System.EventHandler(this.mntOpenFile_Click);
            // 
            // mntRename
            // 
            this.mntRename.Name = "mntRename";
            this.mntRename.ShortcutKeyDisplayString = "";
            this.mntRename.Size = new System.Drawing.Size(187, 26);
            this.mntRename.Text = "Rename";
            this.mntRename.Click += new System.EventHandler(this.mntRenameNode_Click);
            // 
            // mntSaveFile
            // 
            this.mntSaveFile.Name = "mntSaveFile";
            this.mntSaveFile.ShortcutKeyDisplayString = "Ctrl+S";
            this.mntSaveFile.Size = new System.Drawing.Size(187, 26);
            this.mntSaveFile.Text = "Save";
            this.mntSaveFile.Click += new System.EventHandler(this.mntSaveFile_Click);
            // 
            // mntSaveAsFile
            // 
            this.mntSaveAsFile.Name = "mntSaveAsFile";
            this.mntSaveAsFile.Size = new System.Drawing.Size(187, 26);
            this.mntSaveAsFile.Text = "Save As";
            this.mntSaveAsFile.Click += new System.EventHandler(this.mntSaveAsFile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(184, 6);
            // 
            // mntExit
            // 
            this.mntExit.Name = "mntExit";
            this.mntExit.ShortcutKeyDisplayString = "Alt+F4";
            this.mntExit.Size = new System.Drawing.Size(187, 26);
            this.mntExit.Text = "Exit";
            this.mntExit.Click += new System.EventHandler(this.mntExit_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntFindText,
            this.mntReplaceText,
            this.mntFindInFiles,
            this.mntReplaceInFiles,
            this.toolStripSeparator6,
            this.mntGoToDefine,
            this.mntListMember,
            this.mntListParameter});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(50, 23);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // mntFindText
            // 
            this.mntFindText.Name = "mntFindText";
            this.mntFindText.ShortcutKeyDisplayString = "Ctrl+F";
            this.mntFindText.Size = new System.Drawing.Size(297, 26);
            this.mntFindText.Text = "Find";
            this.mntFindText.Click += new System.EventHandler(this.mntFindText_Click);
            // 
            // mntReplaceText
            // 
            this.mntReplaceText.Name = "mntReplaceText";
            this.mntReplaceText.ShortcutKeyDisplayString = "Ctrl+H";
            this.mntReplaceText.Size = new System.Drawing.Size(297, 26);
            this.mntReplaceText.Text = "Replace";
            this.mntReplaceText.Click += new System.EventHandler(this.mntReplaceText_Click);
            // 
            // mntFindInFiles
            // 
            this.mntFindInFiles.Name = "mntFindInFiles";
            this.mntFindInFiles.ShortcutKeyDisplayString = "Ctrl+Shift+F";
            this.mntFindInFiles.Size = new System.Drawing.Size(297, 26);
            this.mntFindInFiles.Text = "Find In Files";
            this.mntFindInFiles.Click += new System.EventHandler(this.mntFindInFiles_Click);
            // 
            // mntReplaceInFiles
            // 
            this.mntReplaceInFiles.Name = "mntReplaceInFiles";
            this.mntReplaceInFiles.ShortcutKeyDisplayString = "Ctrl+Shift+H";
            this.mntReplaceInFiles.Size = new System.Drawing.Size(297, 26);
            this.mntReplaceInFiles.Text = "Replace In Files";
            this.mntReplaceInFiles.Click += new System.EventHandler(this.mntReplaceInFiles_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(294, 6);
            // 
            // mntGoToDefine
            // 
            this.mntGoToDefine.Name = "mntGoToDefine";
            this.mntGoToDefine.ShortcutKeyDisplayString = "F12";
            this.mntGoToDefine.Size = new System.Drawing.Size(297, 26);
            this.mntGoToDefine.Text = "Go To Define";
            this.mntGoToDefine.Click += new System.EventHandler(this.mntGoToDefine_Click);
            // 
            // mntListMember
            // 
            this.mntListMember.Name = "mntListMember";
            this.mntListMember.ShortcutKeyDisplayString = "Ctrl+J";
            this.mntListMember.Size = new System.Drawing.Size(297, 26);
            this.mntListMember.Text = "List Member";
            this.mntListMember.Click += new System.EventHandler(this.mntListMember_Click);
            // 
            // mntListParameter
            // 
            this.mntListParameter.Name = "mntListParameter";
            this.mntListParameter.ShortcutKeyDisplayString = "Ctrl+I";
            this.mntListParameter.Size = new System.Drawing.Size(297, 26);
            this.mntListParameter.Text = "List Parameter";
            this.mntListParameter.Click += new System.EventHandler(this.mntListParameter_Click);
            // 
            // kernelToolStripMenuItem
            // 
            this.kernelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntStepRun,
            this.mntStepAndPrint,
            this.mntRunAll,
            this.mntAsyncExecution,
            this.toolStripSeparator3,
            this.mntReloadModule,
            this.mntDirFunction,
            this.toolStripSeparator30,
            this.mntResetKernel});
            this.kernelToolStripMenuItem.Name = "kernelToolStripMenuItem";
            this.kernelToolStripMenuItem.Size = new System.Drawing.Size(67, 23);
            this.kernelToolStripMenuItem.Text = "Kernel";
            // 
            // mntStepRun
            // 
            this.mntStepRun.Name = "mntStepRun";
            this.mntStepRun.ShortcutKeyDisplayString = "F10";
            this.mntStepRun.Size = new System.Drawing.Size(224, 26);
            this.mntStepRun.Text = "Step Run";
            this.mntStepRun.Click += new System.EventHandler(this.mntStepRun_Click);
            // 
            // mntStepAndPrint
            // 
            this.mntStepAndPrint.Name = "mntStepAndPrint";
            this.mntStepAndPrint.ShortcutKeyDisplayString = "F11";
            this.mntStepAndPrint.Size = new System.Drawing.Size(224, 26);
            this.mntStepAndPrint.Text = "Step && Print";
            this.mntStepAndPrint.Click += new System.EventHandler(this.mntStepAndPrint_Click);
            // 
            // mntRunAll
            // 
            this.mntRunAll.Name = "mntRunAll";
            this.mntRunAll.ShortcutKeyDisplayString = "F5";
            this.mntRunAll.Size = new System.Drawing.Size(224, 26);
            this.mntRunAll.Text = "Run All";
            this.mntRunAll.Click += new System.EventHandler(this.mntRunAll_Click);
            // 
            // mntAsyncExecution
            // 
            this.mntAsyncExecution.CheckOnClick = true;
            this.mntAsyncExecution.Name = "mntAsyncExecution";
            this.mntAsyncExecution.Size = new System.Drawing.Size(224, 26);
            this.mntAsyncExecution.Text = "Async. Execution";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(221, 6);
            // 
            // mntReloadModule
            // 
            this.mntReloadModule.Name = "mntReloadModule";
            this.mntReloadModule.Size = new System.Drawing.Size(224, 26);
            this.mntReloadModule.Text = "Reload Module";
            this.mntReloadModule.Click += new System.EventHandler(this.mntReloadModule_Click);
            // 
            // mntDirFunction
            // 
            this.mntDirFunction.Name = "mntDirFunction";
            this.mntDirFunction.Size = new System.Drawing.Size(224, 26);
            this.mntDirFunction.Text = "dir：List Attributes";
            this.mntDirFunction.Click += new System.EventHandler(this.mntDirFunction_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(221, 6);
            // 
            // mntResetKernel
            // 
            this.mntResetKernel.Name = "mntResetKernel";
            this.mntResetKernel.Size = new System.Drawing.Size(224, 26);
            this.mntResetKernel.Text = "Reset";
            this.mntResetKernel.Click += new System.EventHandler(this.mntResetKernel_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntVariableWindow,
            this.toolStripSeparator5,
            this.mntClearConsole});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(70, 23);
            this.debugToolStripMenuItem.Text = "Debug";
            // 
            // mntVariableWindow
            // 
            this.mntVariableWindow.Name = "mntVariableWindow";
            this.mntVariableWindow.Size = new System.Drawing.Size(212, 26);
            this.mntVariableWindow.Text = "Variable Window";
            this.mntVariableWindow.Click += new System.EventHandler(this.mntVariableWindow_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(209, 6);
            // 
            // mntClearConsole
            // 
            this.mntClearConsole.Name = "mntClearConsole";
            this.mntClearConsole.Size = new System.Drawing.Size(212, 26);
            this.mntClearConsole.Text = "Clear Output";
            this.mntClearConsole.Click += new System.EventHandler(this.mntClearConsole_Click);
            // 
            // spltEditor
            // 
            this.spltEditor.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.spltEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spltEditor.Location = new System.Drawing.Point(0, 0);
            this.spltEditor.Name = "spltEditor";
            this.spltEditor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spltEditor.Panel1
            // 
            this.spltEditor.Panel1.ContextMenuStrip = this.ctmEditorTabControl;
            this.spltEditor.Panel1.Controls.Add(this.tbcEditors);
            this.spltEditor.Panel1.Controls.Add(this.stsEditor);
            this.spltEditor.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // spltEditor.Panel2
            // 
            this.spltEditor.Panel2.Controls.Add(this.txtExecutedResult);
            this.spltEditor.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.spltEditor.Size = new System.Drawing.Size(1301, 895);
            this.spltEditor.SplitterDistance = 741;
            this.spltEditor.TabIndex = 13;
            // 
            // ctmEditorTabControl
            // 
            this.ctmEditorTabControl.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmEditorTabControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntNewTab});
            this.ctmEditorTabControl.Name = "ctmEditorTabControl";
            this.ctmEditorTabControl.Size = new System.Drawing.Size(111, 28);
            // 
            // mntNewTab
            // 
            this.mntNewTab.Name = "mntNewTab";
            this.mntNewTab.Size = new System.Drawing.Size(110, 24);
            this.mntNewTab.Text = "New";
            this.mntNewTab.Click += new System.EventHandler(this.mntNewTab_Click);
            // 
            // tbcEditors
            // 
            this.tbcEditors.ContextMenuStrip = this.ctmEditorTab;
            this.tbcEditors.Controls.Add(this.tabPage1);
            this.tbcEditors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcEditors.HotTrack = true;
            this.tbcEditors.Location = new System.Drawing.Point(0, 0);
            this.tbcEditors.Name = "tbcEditors";
            this.tbcEditors.SelectedIndex = 0;
            this.tbcEditors.ShowToolTips = true;
            this.tbcEditors.Size = new System.Drawing.Size(1301, 716);
            this.tbcEditors.TabIndex = 18;
            // 
            // ctmEditorTab
            // 
            this.ctmEditorTab.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmEditorTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntCloseTab,
            this.mntCloseAllTabs,
            this.mntCloseAllButThis});
            this.ctmEditorTab.Name = "ctmEditorTab";
            this.ctmEditorTab.Size = new System.Drawing.Size(198, 76);
            // 
            // mntCloseTab
            // 
            this.mntCloseTab.Name = "mntCloseTab";
            this.mntCloseTab.Size = new System.Drawing.Size(197, 24);
            this.mntCloseTab.Text = "Close";
            this.mntCloseTab.Click += new System.EventHandler(this.mntCloseTab_Click);
            // 
            // mntCloseAllTabs
            // 
            this.mntCloseAllTabs.Name = "mntCloseAllTabs";
            this.mntCloseAllTabs.Size = new System.Drawing.Size(197, 24);
            this.mntCloseAllTabs.Text = "Close All Tabs";
            this.mntCloseAllTabs.Click += new System.EventHandler(this.mntCloseAllTabs_Click);
            // 
            // mntCloseAllButThis
            // 
            this.mntCloseAllButThis.Name = "mntCloseAllButThis";
            this.mntCloseAllButThis.Size = new System.Drawing.Size(197, 24);
            this.mntCloseAllButThis.Text = "Close All But This";
            this.mntCloseAllButThis.Click += new System.EventHandler(this.mntCloseAllButThis_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.fcbEditor);
            this.tabPage1.Location = new System.Drawing.Point(4, 28);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1293, 684);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "New";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // fcbEditor
            // 
            this.fcbEditor.AutoCompleteBrackets = true;
            this.fcbEditor.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fcbEditor.AutoIndentChars = false;
            this.fcbEditor.AutoScrollMinSize = new System.Drawing.Size(44, 19);
            this.fcbEditor.BackBrush = null;
            this.fcbEditor.BackColor = System.Drawing.Color.Black;
            this.fcbEditor.BookmarkColor = System.Drawing.Color.DeepSkyBlue;
            this.fcbEditor.CaretColor = System.Drawing.Color.GhostWhite;
            this.fcbEditor.ChangedLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.fcbEditor.CharHeight = 19;
            this.fcbEditor.CharWidth = 9;
            this.fcbEditor.CommentPrefix = "#";
            this.fcbEditor.ContextMenuStrip = this.ctmEditor;
            this.fcbEditor.CurrentLineColor = System.Drawing.Color.DeepSkyBlue;
            this.fcbEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fcbEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fcbEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fcbEditor.FoldingIndicatorColor = System.Drawing.Color.WhiteSmoke;
            this.fcbEditor.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fcbEditor.ForeColor = System.Drawing.Color.White;
            this.fcbEditor.IndentBackColor = System.Drawing.Color.Black;
            this.fcbEditor.IsReplaceMode = false;
            this.fcbEditor.Language = FastColoredTextBoxNS.Language.Python;
            this.fcbEditor.LeftBracket = '(';
            this.fcbEditor.LeftBracket2 = '[';
            this.fcbEditor.LeftPadding = 15;
            this.fcbEditor.LineNumberColor = System.Drawing.Color.DarkGray;
            this.fcbEditor.Location = new System.Drawing.Point(0, 0);
            this.fcbEditor.Name = "fcbEditor";
            this.fcbEditor.Paddings = new System.Windows.Forms.Padding(0);
            this.fcbEditor.RightBracket = ')';
            this.fcbEditor.RightBracket2 = ']';
            this.fcbEditor.SameWordsStyle = null;
            this.fcbEditor.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(15)))), ((int)(((byte)(150)))), ((int)(((byte)(255)))));
            this.fcbEditor.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fcbEditor.ServiceColors")));
            this.fcbEditor.ServiceLinesColor = System.Drawing.Color.Black;
            this.fcbEditor.ShowFoldingLines = true;
            this.fcbEditor.ShowFoldingMarks = false;
            this.fcbEditor.Size = new System.Drawing.Size(1293, 684);
            this.fcbEditor.TabIndex = 18;
            this.fcbEditor.TabStop = false;
            this.fcbEditor.Visible = false;
            this.fcbEditor.Zoom = 100;
            // 
            // ctmEditor
            // 
            this.ctmEditor.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmStepRun,
            this.tsmStepAndPrint,
            this.toolStripSeparator8,
            this.tsmRunAll,
            this.toolStripSeparator9,
            this.mntEditorGoToDefine,
            this.toolStripSeparator11,
            this.mntEditorReloadModule,
            this.mntEditorDirFunction,
            this.toolStripSeparator12,
            this.mntCollapseAllBlocks,
            this.mntExpandAllBlocks});
            this.ctmEditor.Name = "ctmEditor";
            this.ctmEditor.Size = new System.Drawing.Size(210, 220);
            // 
            // tsmStepRun
            // 
            this.tsmStepRun.Name = "tsmStepRun";
            this.tsmStepRun.ShortcutKeyDisplayString = "F10";
            this.tsmStepRun.Size = new System.Drawing.Size(209, 24);
            this.tsmStepRun.Text = "Step Run";
            this.tsmStepRun.Click += new System.EventHandler(this.tsmStepRun_Click);
            // 
            // tsmStepAndPrint
            // 
            this.tsmStepAndPrint.Name = "tsmStepAndPrint";
            this.tsmStepAndPrint.ShortcutKeyDisplayString = "F11";
            this.tsmStepAndPrint.Size = new System.Drawing.Size(209, 24);
            this.tsmStepAndPrint.Text = "Step && Print";
            this.tsmStepAndPrint.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(206, 6);
            // 
            // tsmRunAll
            // 
            this.tsmRunAll.Name = "tsmRunAll";
            this.tsmRunAll.ShortcutKeyDisplayString = "F5";
            this.tsmRunAll.Size = new System.Drawing.Size(209, 24);
            this.tsmRunAll.Text = "Run All";
            this.tsmRunAll.Click += new System.EventHandler(this.tsmRunAll_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(206, 6);
            // 
            // mntEditorGoToDefine
            // 
            this.mntEditorGoToDefine.Name = "mntEditorGoToDefine";
            this.mntEditorGoToDefine.ShortcutKeyDisplayString = "F12";
            this.mntEditorGoToDefine.Size = new System.Drawing.Size(209, 24);
            this.mntEditorGoToDefine.Text = "Go To Define";
            this.mntEditorGoToDefine.Click += new System.EventHandler(this.mntGoToDefine_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(206, 6);
            // 
            // mntEditorReloadModule
            // 
            this.mntEditorReloadModule.Name = "mntEditorReloadModule";
            this.mntEditorReloadModule.Size = new System.Drawing.Size(209, 24);
            this.mntEditorReloadModule.Text = "Reload Module";
            this.mntEditorReloadModule.Click += new System.EventHandler(this.mntReloadModule_Click);
            // 
            // mntEditorDirFunction
            // 
            this.mntEditorDirFunction.Name = "mntEditorDirFunction";
            this.mntEditorDirFunction.Size = new System.Drawing.Size(209, 24);
            this.mntEditorDirFunction.Text = "dir : List Attributes ";
            this.mntEditorDirFunction.Click += new System.EventHandler(this.mntDirFunction_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(206, 6);
            // 
            // mntCollapseAllBlocks
            // 
            this.mntCollapseAllBlocks.Name = "mntCollapseAllBlocks";
            this.mntCollapseAllBlocks.Size = new System.Drawing.Size(209, 24);
            this.mntCollapseAllBlocks.Text = "Collapse All Blocks";
            this.mntCollapseAllBlocks.Click += new System.EventHandler(this.mntCollapseAllBlocks_Click);
            // 
            // mntExpandAllBlocks
            // 
            this.mntExpandAllBlocks.Name = "mntExpandAllBlocks";
            this.mntExpandAllBlocks.Size = new System.Drawing.Size(209, 24);
            this.mntExpandAllBlocks.Text = "Expand All Blocks";
            this.mntExpandAllBlocks.Click += new System.EventHandler(this.mntExpandAllBlocks_Click);
            // 
            // stsEditor
            // 
            this.stsEditor.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.stsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.tslCursor});
            this.stsEditor.Location = new System.Drawing.Point(0, 716);
            this.stsEditor.Name = "stsEditor";
            this.stsEditor.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.stsEditor.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.stsEditor.Size = new System.Drawing.Size(1301, 25);
            this.stsEditor.TabIndex = 13;
            this.stsEditor.Text = "statusStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miZoom300,
            this.miZoom200,
            this.miZoom150,
            this.miZoom125,
            this.miZoom100,
            this.miZoom75,
            this.miZoom50});
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(64, 23);
            this.toolStripDropDownButton1.Text = "Zoom";
            // 
            // miZoom300
            // 
            this.miZoom300.Name = "miZoom300";
            this.miZoom300.Size = new System.Drawing.Size(119, 26);
            this.miZoom300.Text = "300";
            this.miZoom300.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom200
            // 
            this.miZoom200.Name = "miZoom200";
            this.miZoom200.Size = new System.Drawing.Size(119, 26);
            this.miZoom200.Text = "200";
            this.miZoom200.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom150
            // 
            this.miZoom150.Name = "miZoom150";
            this.miZoom150.Size = new System.Drawing.Size(119, 26);
            this.miZoom150.Text = "150";
            this.miZoom150.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom125
            // 
            this.miZoom125.Name = "miZoom125";
            this.miZoom125.Size = new System.Drawing.Size(119, 26);
            this.miZoom125.Text = "125";
            this.miZoom125.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom100
            // 
            this.miZoom100.Name = "miZoom100";
            this.miZoom100.Size = new System.Drawing.Size(119, 26);
            this.miZoom100.Text = "100";
            this.miZoom100.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom75
            // 
            this.miZoom75.Name = "miZoom75";
            this.miZoom75.Size = new System.Drawing.Size(119, 26);
            this.miZoom75.Text = "75";
            this.miZoom75.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // miZoom50
            // 
            this.miZoom50.Name = "miZoom50";
            this.miZoom50.Size = new System.Drawing.Size(119, 26);
            this.miZoom50.Text = "50";
            this.miZoom50.Click += new System.EventHandler(this.miZoom_Click);
            // 
            // tslCursor
            // 
            this.tslCursor.AutoSize = false;
            this.tslCursor.Name = "tslCursor";
            this.tslCursor.Size = new System.Drawing.Size(200, 19);
            this.tslCursor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtExecutedResult
            // 
            this.txtExecutedResult.BackColor = System.Drawing.Color.LightGray;
            this.txtExecutedResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtExecutedResult.ContextMenuStrip = this.ctmConsole;
            this.txtExecutedResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtExecutedResult.Font = new System.Drawing.Font("Calibri", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtExecutedResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtExecutedResult.Location = new System.Drawing.Point(0, 0);
            this.txtExecutedResult.Multiline = true;
            this.txtExecutedResult.Name = "txtExecutedResult";
            this.txtExecutedResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtExecutedResult.Size = new System.Drawing.Size(1301, 150);
            this.txtExecutedResult.TabIndex = 1;
            // 
            // ctmConsole
            // 
            this.ctmConsole.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmConsole.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmClearConsole});
            this.ctmConsole.Name = "ctmConsole";
            this.ctmConsole.Size = new System.Drawing.Size(115, 28);
            // 
            // tsmClearConsole
            // 
            this.tsmClearConsole.Name = "tsmClearConsole";
            this.tsmClearConsole.Size = new System.Drawing.Size(114, 24);
            this.tsmClearConsole.Text = "Clear";
            this.tsmClearConsole.Click += new System.EventHandler(this.tsmClearConsole_Click);
            // 
            // spltLayout
            // 
            this.spltLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spltLayout.Cursor = System.Windows.Forms.Cursors.VSplit;
            this.spltLayout.Location = new System.Drawing.Point(5, 30);
            this.spltLayout.Name = "spltLayout";
            // 
            // spltLayout.Panel1
            // 
            this.spltLayout.Panel1.Controls.Add(this.trvProject);
            this.spltLayout.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // spltLayout.Panel2
            // 
            this.spltLayout.Panel2.Controls.Add(this.spltEditor);
            this.spltLayout.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.spltLayout.Size = new System.Drawing.Size(1575, 895);
            this.spltLayout.SplitterDistance = 270;
            this.spltLayout.TabIndex = 14;
            // 
            // trvProject
            // 
            this.trvProject.BackColor = System.Drawing.SystemColors.Desktop;
            this.trvProject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.trvProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.trvProject.ForeColor = System.Drawing.SystemColors.Window;
            this.trvProject.ImageIndex = 0;
            this.trvProject.ImageList = this.imageList1;
            this.trvProject.Location = new System.Drawing.Point(0, 0);
            this.trvProject.Name = "trvProject";
            this.trvProject.SelectedImageIndex = 0;
            this.trvProject.Size = new System.Drawing.Size(270, 895);
            this.trvProject.TabIndex = 15;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folders.png");
            this.imageList1.Images.SetKeyName(1, "folder.png");
            this.imageList1.Images.SetKeyName(2, "python.ico");
            // 
            // ctmTreeViewNode
            // 
            this.ctmTreeViewNode.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmTreeViewNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntToggleNode,
            this.mntExpandAllNode,
            this.toolStripSeparator7,
            this.mntRenameNode,
            this.mntRemoveNode,
            this.toolStripSeparator10,
            this.mntRefreshNode});
            this.ctmTreeViewNode.Name = "ctmConsole";
            this.ctmTreeViewNode.Size = new System.Drawing.Size(162, 136);
            // 
            // mntToggleNode
            // 
            this.mntToggleNode.Name = "mntToggleNode";
            this.mntToggleNode.Size = new System.Drawing.Size(161, 24);
            this.mntToggleNode.Text = "Toggle";
            this.mntToggleNode.Click += new System.EventHandler(this.mntToggleNode_Click);
            // 
            // mntExpandAllNode
            // 
            this.mntExpandAllNode.Name = "mntExpandAllNode";
            this.mntExpandAllNode.Size = new System.Drawing.Size(161, 24);
            this.mntExpandAllNode.Text = "Expand All";
            this.mntExpandAllNode.Click += new System.EventHandler(this.mntExpandAllNode_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(158, 6);
            // 
            // mntRenameNode
            // 
            this.mntRenameNode.Name = "mntRenameNode";
            this.mntRenameNode.ShortcutKeyDisplayString = "F2";
            this.mntRenameNode.Size = new System.Drawing.Size(161, 24);
            this.mntRenameNode.Text = "Rename";
            this.mntRenameNode.Click += new System.EventHandler(this.mntRenameNode_Click);
            // 
            // mntRemoveNode
            // 
            this.mntRemoveNode.Name = "mntRemoveNode";
            this.mntRemoveNode.Size = new System.Drawing.Size(161, 24);
            this.mntRemoveNode.Text = "Remove";
            this.mntRemoveNode.Click += new System.EventHandler(this.mntRemoveNode_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(158, 6);
            // 
            // mntRefreshNode
            // 
            this.mntRefreshNode.Name = "mntRefreshNode";
            this.mntRefreshNode.Size = new System.Drawing.Size(161, 24);
            this.mntRefreshNode.Text = "Refresh";
            this.mntRefreshNode.Click += new System.EventHandler(this.mntRefreshNode_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(184, 6);
            // 
            // ctmProjectNode
            // 
            this.ctmProjectNode.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctmProjectNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mntOpenProject2});
            this.ctmProjectNode.Name = "ctmConsole";
            this.ctmProjectNode.Size = new System.Drawing.Size(169, 28);
            // 
            // mntOpenProject2
            // 
            this.mntOpenProject2.Name = "mntOpenProject2";
            this.mntOpenProject2.Size = new System.Drawing.Size(168, 24);
            this.mntOpenProject2.Text = "Open Project";
            this.mntOpenProject2.Click += new System.EventHandler(this.mntOpenProject_Click);
            // 
            // stsStatus
            // 
            this.stsStatus.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stlStatus});
            this.stsStatus.Location = new System.Drawing.Point(0, 928);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Size = new System.Drawing.Size(1582, 25);
            this.stsStatus.TabIndex = 15;
            this.stsStatus.Text = "statusStrip2";
            // 
            // stlStatus
            // 
            this.stlStatus.Name = "stlStatus";
            this.stlStatus.Size = new System.Drawing.Size(58, 19);
            this.stlStatus.Text = "Python";
            // 
            // PythonEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1582, 953);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.spltLayout);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PythonEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CALDAZA Python";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.spltEditor.Panel1.ResumeLayout(false);
            this.spltEditor.Panel1.PerformLayout();
            this.spltEditor.Panel2.ResumeLayout(false);
            this.spltEditor.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltEditor)).EndInit();
            this.spltEditor.ResumeLayout(false);
            this.ctmEditorTabControl.ResumeLayout(false);
            this.tbcEditors.ResumeLayout(false);
            this.ctmEditorTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fcbEditor)).EndInit();
            this.ctmEditor.ResumeLayout(false);
            this.stsEditor.ResumeLayout(false);
            this.stsEditor.PerformLayout();
            this.ctmConsole.ResumeLayout(false);
            this.spltLayout.Panel1.ResumeLayout(false);
            this.spltLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltLayout)).EndInit();
            this.spltLayout.ResumeLayout(false);
            this.ctmTreeViewNode.ResumeLayout(false);
            this.ctmProjectNode.ResumeLayout(false);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private SplitContainer spltEditor;
        private StatusStrip stsEditor;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem miZoom300;
        private ToolStripMenuItem miZoom200;
        /// <summary>
        /// Output box for every report; AppendExecutedResult trims its oldest text past 10000
        /// characters.
        /// </summary>
        private TextBox txtExecutedResult;
        private ToolStripMenuItem mntNewFile;
        private ToolStripMenuItem mntOpenFile;
        private ToolStripMenuItem mntSaveFile;
        private ToolStripMenuItem mntSaveAsFile;
        private ToolStripMenuItem mntExit;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mntFindText;
        private ToolStripMenuItem mntReplaceText;
        private ToolStripMenuItem kernelToolStripMenuItem;
        private ToolStripMenuItem debugToolStripMenuItem;
        private ToolStripMenuItem mntResetKernel;
        private ToolStripMenuItem mntStepRun;
        private ToolStripMenuItem mntRunAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mntVariableWindow;
        private ContextMenuStrip ctmEditor;
        private ToolStripMenuItem tsmStepRun;
        private ToolStripMenuItem tsmRunAll;
        /// <summary>
        /// Shows the caret line and column, updated by fcbEditor_SelectionChanged.
        /// </summary>
        private ToolStripStatusLabel tslCursor;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mntClearConsole;
        private ContextMenuStrip ctmConsole;
        private ToolStripMenuItem tsmClearConsole;
        private ToolStripMenuItem miZoom150;
        private ToolStripMenuItem miZoom125;
        private ToolStripMenuItem miZoom100;
        private ToolStripMenuItem miZoom75;
        private ToolStripMenuItem miZoom50;
        private ToolStripMenuItem tsmStepAndPrint;
        private ToolStripMenuItem mntStepAndPrint;
        private SplitContainer spltLayout;
        /// <summary>
        /// Its nodes hold full paths in Tag, and label edits on it rename files and folders on
        /// disk.
        /// </summary>
        private TreeView trvProject;
        private ToolStripMenuItem mntOpenProject;
        private ContextMenuStrip ctmTreeViewNode;
        private ToolStripMenuItem mntRemoveNode;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem mntRefreshNode;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mntGoToDefine;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mntEditorGoToDefine;
        private ContextMenuStrip ctmProjectNode;
        private ToolStripMenuItem mntListMember;
        private ToolStripMenuItem mntListParameter;
        private ToolStripMenuItem mntOpenProject2;
        /// <summary>
        /// Shares mntRenameNode_Click, so it renames the selected tree node, not the open file.
        /// </summary>
        private ToolStripMenuItem mntRename;
        private ToolStripMenuItem mntRenameNode;
        private ToolStripMenuItem mntToggleNode;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem mntExpandAllNode;
        /// <summary>
        /// Each tab page's Tag holds that page's editor.
        /// </summary>
        private TabControl tbcEditors;
        /// <summary>
        /// Never shown; used only as the style source for NewEditor.
        /// </summary>
        private FastColoredTextBox fcbEditor;
        private ContextMenuStrip ctmEditorTab;
        private ToolStripMenuItem mntCloseTab;
        private ToolStripMenuItem mntCloseAllTabs;
        private ContextMenuStrip ctmEditorTabControl;
        private ToolStripMenuItem mntNewTab;
        private ToolStripMenuItem mntCloseAllButThis;
        private ToolStripMenuItem mntCollapseAllBlocks;
        private ToolStripMenuItem mntExpandAllBlocks;
        /// <summary>
        /// The tree uses index 1 for folders and index 2 for .py files.
        /// </summary>
        private ImageList imageList1;
        private ToolStripMenuItem mntFindInFiles;
        private ToolStripMenuItem mntReplaceInFiles;
        /// <summary>
        /// Removed from tbcEditors by the constructor before the first real tab is created.
        /// </summary>
        private TabPage tabPage1;
        private StatusStrip stsStatus;
        private ToolStripStatusLabel stlStatus;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem mntEditorReloadModule;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripMenuItem mntReloadModule;
        /// <summary>
        /// When checked, ExecuteCode runs code on a task and shows output while it runs; Reload
        /// Module ignores it.
        /// </summary>
        private ToolStripMenuItem mntAsyncExecution;
        private ToolStripMenuItem mntEditorDirFunction;
        private ToolStripMenuItem mntDirFunction;
        #endregion
    }
}
