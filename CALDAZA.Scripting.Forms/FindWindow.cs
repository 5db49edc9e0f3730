/*
 * Runs a find-and-replace dialog over the FastColoredTextBox editors of a PythonEditor. A search
 * turns the typed text and the option boxes into one regex, collects editors for the chosen scope,
 * runs the pattern in each, and lists every hit as a row whose Tag holds its Range. Find Next and
 * Find Previous step through the rows, rerunning the search when the list is empty, and ask the
 * editor to select each hit. Replacing selects a hit, has the editor replace it, shifts later hits
 * on that line and drops the row. The static Current holds the one open dialog until it closes,
 * and changing any search option clears the rows so the next step searches again.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    public class FindWindow : Form

    {

        /// <summary>
        /// The combo shows each member's Description text; FindAll casts the combo index back to
        /// this enum, so reordering members changes which scope each row picks.
        /// </summary>
        enum ELookInScope
        {
            [Description("Current Document")]
            CurrentDocument,
            [Description("All Opened Documents")]
            AllOpenedDocuments,
            [Description("Current Project")]
            CurrentProject
        }

        /// <summary>
        /// The one open dialog shared by ShowFind and ShowReplace; null when none is open, so the
        /// next call builds a new one.
        /// </summary>
        private static FindWindow Current;

        /// <summary>
        /// Editor that supplies the searched editors and does the selecting and replacing of hits.
        /// </summary>
        PythonEditor _form;

        /// <summary>
        /// Closes this dialog with the editor; OnClosed takes it off the editor again.
        /// </summary>
        FormClosingEventHandler _closeWithForm;

        /// <summary>
        /// Compares rows for the result list; ltvResult_ColumnClick sets its column and order
        /// before each sort.
        /// </summary>
        private ListViewColumnSorter _columnSorter;

        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView ltvResult;
        private System.Windows.Forms.ColumnHeader clmCode;
        private System.Windows.Forms.ColumnHeader clmFile;
        private System.Windows.Forms.ColumnHeader clmLine;
        private System.Windows.Forms.ColumnHeader clmColumn;
        private System.Windows.Forms.Panel pnlFind;
        private System.Windows.Forms.Button btnReplaceNext;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.TextBox txtReplace;
        private System.Windows.Forms.Button btnFindPrevious;
        private System.Windows.Forms.Label lblFind;
        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Label lblLookIn;
        private System.Windows.Forms.CheckBox chkUseRegx;
        private System.Windows.Forms.CheckBox chkMatchWholeWord;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.ComboBox cmbLookInScope;
        private System.Windows.Forms.RadioButton rdbFind;
        private System.Windows.Forms.RadioButton rdbReplace;
        private System.Windows.Forms.Label lblReplace;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form"></param>
        private FindWindow(PythonEditor form)
        {
            InitializeComponent();

            // TopMost keeps the dialog above the editor while hits are selected in it.
            this.TopMost = true;

            this.txtFind.TabIndex = 0;
            this.txtFind.Focus();
            this.ActiveControl = txtFind;

            // Lookin.
            foreach (ELookInScope item in Enum.GetValues(typeof(ELookInScope)))
            {
                this.cmbLookInScope.Items.Add(item.GetDescription());
            }
            // The items were added in enum order, so an enum value is its item index.
            this.cmbLookInScope.SelectedIndex = (int)ELookInScope.AllOpenedDocuments;

            _columnSorter = new ListViewColumnSorter();
            ltvResult.ListViewItemSorter = _columnSorter;

            _form = form;
            // Closing the editor closes this dialog, and OnClosed then clears Current and drops
            // this handler.
            _form.FormClosing += _closeWithForm = delegate (object sender, FormClosingEventArgs e) { this.Close(); }; 

            Current = this;
        }

        /// <summary>
        /// To show form "Find".
        /// </summary>
        /// <param name="form"></param>
        public static void ShowFind(PythonEditor form)
        {
            // An open dialog is reused as is, so the form argument only matters when a new dialog
            // is built.
            if (Current == null)
            {
                Current = new FindWindow(form);
            }
            // Setting Checked raises rdbReplace_CheckedChanged on a change, which shows or hides
            // the replace controls; they start hidden.
            Current.rdbReplace.Checked = false;
            Current.Show();
        }

        /// <summary>
        /// To show form "Replace"
        /// </summary>
        public static void ShowReplace(PythonEditor form)
        {
            if (Current == null)
            {
                Current = new FindWindow(form);
            }

            // A change to true raises rdbReplace_CheckedChanged, which shows the replace box and
            // buttons.
            Current.rdbReplace.Checked = true;
            Current.Show();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Clearing Current lets the next ShowFind or ShowReplace build a fresh dialog;
            // removing the handler stops the editor from holding and closing this closed dialog.
            Current = null;
            _form.FormClosing -= _closeWithForm;
            base.OnClosed(e);
        }

        /// <summary>
        /// Rebuilds the result list from scratch; an empty search box leaves the list as it was.
        /// </summary>
        private void FindAll()
        {
            string textToFind = this.txtFind.Text;
            if (string.IsNullOrEmpty(textToFind))
            {
                return;
            }

            if (chkUseRegx.Checked == false)
            {
                // With regex off the text is matched literally, so "a.b" becomes a\.b and no
                // longer matches "axb".
                textToFind = Regex.Escape(textToFind);
            }

            if (chkMatchWholeWord.Checked == true)
            {
                // Word boundaries wrap the whole pattern, so "a.b" becomes \ba\.b\b and skips a
                // match inside "xa.by".
                textToFind = "\\b" + textToFind + "\\b";
            }

            RegexOptions option = chkMatchCase.Checked == true ?
                RegexOptions.None : RegexOptions.IgnoreCase;

            // Lookin.
            ELookInScope lookInScope = (ELookInScope)this.cmbLookInScope.SelectedIndex;
            List<System.Tuple<FastColoredTextBox, string>> editors = new List<Tuple<FastColoredTextBox, string>>();

            switch (lookInScope)
            {
                case ELookInScope.CurrentDocument:
                    var editor = _form.GetFocusedEditor();
                    // No focused editor ends the search before the list is cleared, so the earlier
                    // rows stay shown.
                    if (editor.Item1 == null)
                        return;
                    editors.Add(editor);
                    break;

                case ELookInScope.AllOpenedDocuments: // All opened documents
                case ELookInScope.CurrentProject:
                    // Both of these scopes take every editor GetEditors returns.
                    editors.AddRange(_form.GetEditors()); 
                    break;

                default:
                    break;
            }

            // The result has one entry per editor in the same order, so rangeList[i] belongs to
            // editors[i].
            var rangeList = this.FindAll(editors.ToArray(), textToFind, option);
            this.ltvResult.BeginUpdate();

            // Clear the result list
            this.ClearResult();

            // Load the result list
            for (int i = 0; i < rangeList.Count; i++)
            {
                Range[] ranges = rangeList[i];
                FastColoredTextBox editor = editors[i].Item1;
                string file = editors[i].Item2;
                for (int x = 0; x < ranges.Length; x++)
                {
                    Range range = ranges[x];
                    // Each hit becomes one row showing the text of the line where the hit starts.
                    this.AddResult(editor.GetLineText(range.Start.iLine), file, range);
                }
            }

            // Fit column
            this.ltvResult.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            for (int i = 0; i < this.ltvResult.Columns.Count; i++)
            {
                // Ten pixels of padding on each column after fitting it to its content.
                this.ltvResult.Columns[i].Width = this.ltvResult.Columns[i].Width + 10;
            }

            this.ltvResult.EndUpdate();
        }

        /// <summary>
        /// Runs the pattern in each source and adds an empty array when nothing is found, so the
        /// returned list always lines up index for index with sources.
        /// </summary>
        private List<Range[]> FindAll(Tuple<FastColoredTextBox, string>[] sources, string pattern, RegexOptions option)
        {
            List<Range[]> ranges = new List<Range[]>();
            foreach (Tuple<FastColoredTextBox, string> source in sources)
            {
                var range = source.Item1.FindPattern(pattern, option);
                if (range != null && range.Length > 0)
                {
                    ranges.Add(range);
                }
                else
                {
                    ranges.Add(new Range[0]);
                }
            }
            return ranges;
        }

        private void AddResult(string code, string file, Range range)
        {
            ListViewItem item = new ListViewItem(new string[]
                                                {
                                                    code,
                                                    file,
                                                    string.Format("{0}", range.Start.iLine + 1),
                                                    string.Format("{0}", range.Start.iChar + 1)
                                                });
            item.Tag = range;
            this.ltvResult.Items.Add(item);
        }

        private void ClearResult()
        {
            this.ltvResult.Items.Clear();
        }

        /// <summary>
        /// The file name is read from SubItems[1], the File column; dragging columns on screen does
        /// not change this index.
        /// </summary>
        private void SelectFoundItem(ListViewItem item)
        {
            if (item == null)
            {
                return;
            }

            Range range = item.Tag as Range;
            string file = item.SubItems[1].Text;
            _form.SelectText(file, range);
        }

        /// <summary>
        /// Replaces one listed hit with text and keeps the positions of the other listed hits on
        /// that line in step.
        /// </summary>
        private void ReplaceFoundItemText(ListViewItem item, string text)
        {
            if (item == null)
            {
                return;
            }

            Range range = item.Tag as Range;
            // A hit of a tab closed since the search is passed over.
            if (range.tb.IsDisposed)
            {
                return;
            }
            string file = item.SubItems[1].Text;
            // Length change on the line: replacing a 2-character hit with "xyz" gives shift 1.
            int shift = text.Length - range.TextLength;
            // The hit is selected first, so the text replaced is this row's hit.
            _form.SelectText(file, range);
            _form.ReplaceText(file, text);

            // Later hits on the same line of that editor move with the replaced text. Hits lie on
            // one line each.
            foreach (ListViewItem other in this.ltvResult.Items)
            {
                Range hit = other.Tag as Range;
                // Only hits in the same editor, on the same line and starting at or after the end
                // of the replaced hit move; with shift 1, a later hit at iChar 10 moves to 11,
                // while hits before it keep their place.
                if (other != item && hit.tb == range.tb && hit.Start.iLine == range.Start.iLine && hit.Start.iChar >= range.End.iChar)
                {
                    other.Tag = new Range(hit.tb, new Place(hit.Start.iChar + shift, hit.Start.iLine), new Place(hit.End.iChar + shift, hit.End.iLine));
                }
            }
        }


        /// <summary>
        /// Close Form on "ESCAPE" key pressed.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is caught here before any control sees it and closes the dialog from anywhere
            // in it; returning true marks the key as used.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Enter runs the search and Escape closes; setting Handled keeps the key from being typed
        /// into the box.
        /// </summary>
        private void txtFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key press special.
            switch (e.KeyChar)
            {
                case (char)Keys.Enter: // Enter.
                    this.FindAll();
                    e.Handled = true;
                    return;

                case (char)Keys.Escape: // Escape.
                    this.Close();
                    e.Handled = true;
                    return;

                default:
                    // Any other key changes the search text, so the old rows are dropped and the
                    // next Find Next or Find Previous searches again.
                    this.ClearResult();
                    break;
            }
        }

        /// <summary>
        /// Swallows Enter and Escape so they are not typed into the replace box; neither one
        /// replaces anything.
        /// </summary>
        private void txtReplace_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key press special.
            switch (e.KeyChar)
            {
                case (char)Keys.Enter: // Enter.
                    e.Handled = true;
                    return;

                case (char)Keys.Escape: // Escape.
                    e.Handled = true;
                    return;
            }
        }

        private void ltvResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a row jumps to that hit in its editor.
            ListViewItem item = this.ltvResult.SelectedItems[0];
            this.SelectFoundItem(item);
        }

        /// <summary>
        /// The result list is single-select and Find Next and Find Previous step by list index, so
        /// after a sort they walk the rows in the sorted order.
        /// </summary>
        private void ltvResult_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine whether the column is the same as the last column clicked.
            if (e.Column == _columnSorter.SortColumn)
            {
                // Toggle the sorting order when the column is re-clicked.
                if (_columnSorter.Order == SortOrder.Ascending)
                {
                    _columnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    _columnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Sort a new column and reset.
                _columnSorter.SortColumn = e.Column;
                _columnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.ltvResult.Sort();
        }

        private void btnFindPrevious_Click(object sender, EventArgs e)
        {
            // An empty list is filled by a fresh search first; if that finds nothing, nothing is
            // selected.
            if (this.ltvResult.Items.Count == 0)
            {
                this.FindAll();

                if (this.ltvResult.Items.Count == 0)
                {
                    return;
                }
            }

            // With no row selected, stepping back starts at the last row.
            int index = this.ltvResult.Items.Count - 1; 
            if (this.ltvResult.SelectedIndices != null && this.ltvResult.SelectedIndices.Count > 0)
            {
                // Steps back one row and wraps: with 3 rows and row 0 selected, index -1 becomes
                // 2.
                index = this.ltvResult.SelectedIndices[0] - 1;
                index = index < 0 ? this.ltvResult.Items.Count - 1 : index;
            }

            this.ltvResult.Items[index].Selected = true;
            this.ltvResult.Items[index].Focused = true;
            this.ltvResult.Items[index].EnsureVisible();
            // Selecting the row also selects the hit in its editor.
            this.SelectFoundItem(this.ltvResult.SelectedItems[0]);
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (this.ltvResult.Items.Count == 0)
            {
                this.FindAll();

                if (this.ltvResult.Items.Count == 0)
                {
                    return;
                }
            }

            // With no row selected, stepping forward starts at the first row.
            int index = 0;
            if (this.ltvResult.SelectedIndices != null && this.ltvResult.SelectedIndices.Count > 0)
            {
                // Steps forward one row and wraps: with 3 rows and row 2 selected, index 3 becomes
                // 0.
                index = this.ltvResult.SelectedIndices[0] + 1;
                index = index < this.ltvResult.Items.Count ? index : 0;
            }

            this.ltvResult.Items[index].Selected = true;
            this.ltvResult.Items[index].Focused = true;
            this.ltvResult.Items[index].EnsureVisible();
            this.SelectFoundItem(this.ltvResult.SelectedItems[0]);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            // Nothing is replaced unless a row is selected, so a search has to have run and a hit
            // been picked first.
            if (this.ltvResult.SelectedItems == null || this.ltvResult.SelectedItems.Count == 0)
            {
                return;
            }

            // Replace all
            while (this.ltvResult.Items.Count > 0)
            {
                // Each pass replaces the selected row, drops it, and lets Find Next pick the next
                // one.
                ListViewItem item = this.ltvResult.SelectedItems[0];
                this.ReplaceFoundItemText(item, txtReplace.Text);
                this.ltvResult.Items.Remove(item);
                if (this.ltvResult.Items.Count > 0)
                {
                    // The removed row was the selection, so Find Next starts again from the first
                    // remaining row.
                    this.btnFindNext.PerformClick();
                }
            }
        }

        /// <summary>
        /// Replaces the selected hit, drops its row and moves to the next hit.
        /// </summary>
        private void btnReplaceNext_Click(object sender, EventArgs e)
        {
            if (this.ltvResult.SelectedItems == null || this.ltvResult.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = this.ltvResult.SelectedItems[0];
            this.ReplaceFoundItemText(item, txtReplace.Text);
            this.ltvResult.Items.Remove(item);

            // When the last row was just removed, Find Next finds the list empty and runs the
            // search again.
            this.btnFindNext.PerformClick();
        }

        private void rdbReplace_CheckedChanged(object sender, EventArgs e)
        {
            // The replace label, box and buttons show only while the Replace radio button is
            // checked.
            lblReplace.Visible = rdbReplace.Checked;
            txtReplace.Visible = rdbReplace.Checked;
            btnReplaceNext.Visible = rdbReplace.Checked;
            btnReplaceAll.Visible = rdbReplace.Checked;
        }

        /// <summary>
        /// Changing match case, whole word, regex or scope clears the rows, so the next step
        /// searches again with the new options.
        /// </summary>
        private void chkMatchCase_CheckedChanged(object sender, EventArgs e)
        {
            this.ClearResult();
        }

        private void chkMatchWholeWord_CheckedChanged(object sender, EventArgs e)
        {
            this.ClearResult();
        }

        private void chkUseRegx_CheckedChanged(object sender, EventArgs e)
        {
            this.ClearResult();
        }

        private void cmbLookInScope_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ClearResult();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components when called from Dispose() rather than from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the result list below a panel holding the search fields, with the two
        /// radio buttons placed on the form itself so they form one group. The replace controls
        /// start hidden and Find starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.ltvResult = new System.Windows.Forms.ListView();
            this.clmCode = new System.Windows.Forms.ColumnHeader();
            this.clmFile = new System.Windows.Forms.ColumnHeader();
            this.clmLine = new System.Windows.Forms.ColumnHeader();
            this.clmColumn = new System.Windows.Forms.ColumnHeader();
            this.cmbLookInScope = new System.Windows.Forms.ComboBox();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.chkMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.chkUseRegx = new System.Windows.Forms.CheckBox();
            this.lblLookIn = new System.Windows.Forms.Label();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.lblFind = new System.Windows.Forms.Label();
            this.btnFindPrevious = new System.Windows.Forms.Button();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.btnReplaceNext = new System.Windows.Forms.Button();
            this.pnlFind = new System.Windows.Forms.Panel();
            this.lblReplace = new System.Windows.Forms.Label();
            this.rdbFind = new System.Windows.Forms.RadioButton();
            this.rdbReplace = new System.Windows.Forms.RadioButton();
            this.pnlFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvResult
            // 
            this.ltvResult.AllowColumnReorder = true;
            this.ltvResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ltvResult.BackColor = System.Drawing.Color.Black;
            this.ltvResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmCode,
            this.clmFile,
            this.clmLine,
            this.clmColumn});
            this.ltvResult.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ltvResult.FullRowSelect = true;
            this.ltvResult.HideSelection = false;
            this.ltvResult.Location = new System.Drawing.Point(3, 256);
            this.ltvResult.MultiSelect = false;
            this.ltvResult.Name = "ltvResult";
            this.ltvResult.Size = new System.Drawing.Size(820, 212);
            this.ltvResult.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ltvResult.TabIndex = 8;
            this.ltvResult.UseCompatibleStateImageBehavior = false;
            this.ltvResult.View = System.Windows.Forms.View.Details;
            this.ltvResult.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ltvResult_ColumnClick);
            this.ltvResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseDoubleClick);
            // 
            // clmCode
            // 
            this.clmCode.Text = "Code";
            this.clmCode.Width = 400;
            // 
            // clmFile
            // 
            this.clmFile.Text = "File";
            this.clmFile.Width = 300;
            // 
            // clmLine
            // 
            this.clmLine.Text = "Line";
            // 
            // clmColumn
            // 
            this.clmColumn.Text = "Col";
            // 
            // cmbLookInScope
            // 
            this.cmbLookInScope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLookInScope.FormattingEnabled = true;
            this.cmbLookInScope.Location = new System.Drawing.Point(554, 79);
            this.cmbLookInScope.Name = "cmbLookInScope";
            this.cmbLookInScope.Size = new System.Drawing.Size(258, 27);
            this.cmbLookInScope.TabIndex = 25;
            this.cmbLookInScope.SelectedIndexChanged += new System.EventHandler(this.cmbLookInScope_SelectedIndexChanged);
            // 
            // txtFind
            // 
            this.txtFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFind.Location = new System.Drawing.Point(83, 9);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(729, 27);
            this.txtFind.TabIndex = 20;
            this.txtFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFind_KeyPress);
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Location = new System.Drawing.Point(11, 81);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(108, 23);
            this.chkMatchCase.TabIndex = 21;
            this.chkMatchCase.Text = "Match case";
            this.chkMatchCase.UseVisualStyleBackColor = true;
            this.chkMatchCase.CheckedChanged += new System.EventHandler(this.chkMatchCase_CheckedChanged);
            // 
            // chkMatchWholeWord
            // 
            this.chkMatchWholeWord.AutoSize = true;
            this.chkMatchWholeWord.Location = new System.Drawing.Point(11, 110);
            this.chkMatchWholeWord.Name = "chkMatchWholeWord";
            this.chkMatchWholeWord.Size = new System.Drawing.Size(161, 23);
            this.chkMatchWholeWord.TabIndex = 22;
            this.chkMatchWholeWord.Text = "Match whole word";
            this.chkMatchWholeWord.UseVisualStyleBackColor = true;
            this.chkMatchWholeWord.CheckedChanged += new System.EventHandler(this.chkMatchWholeWord_CheckedChanged);
            // 
            // chkUseRegx
            // 
            this.chkUseRegx.AutoSize = true;
            this.chkUseRegx.Location = new System.Drawing.Point(11, 139);
            this.chkUseRegx.Name = "chkUseRegx";
            this.chkUseRegx.Size = new System.Drawing.Size(197, 23);
            this.chkUseRegx.TabIndex = 23;
            this.chkUseRegx.Text = "Use regular expressions";
            this.chkUseRegx.UseVisualStyleBackColor = true;
            this.chkUseRegx.CheckedChanged += new System.EventHandler(this.chkUseRegx_CheckedChanged);
            // 
            // lblLookIn
            // 
            this.lblLookIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLookIn.AutoSize = true;
            this.lblLookIn.Location = new System.Drawing.Point(488, 82);
            this.lblLookIn.Name = "lblLookIn";
            this.lblLookIn.Size = new System.Drawing.Size(60, 19);
            this.lblLookIn.TabIndex = 24;
            this.lblLookIn.Text = "Look in";
            // 
            // btnFindNext
            // 
            this.btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindNext.Location = new System.Drawing.Point(647, 131);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(165, 34);
            this.btnFindNext.TabIndex = 26;
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // lblFind
            // 
            this.lblFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(13, 12);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new System.Drawing.Size(40, 19);
            this.lblFind.TabIndex = 27;
            this.lblFind.Text = "Find";
            // 
            // btnFindPrevious
            // 
            this.btnFindPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindPrevious.Location = new System.Drawing.Point(476, 131);
            this.btnFindPrevious.Name = "btnFindPrevious";
            this.btnFindPrevious.Size = new System.Drawing.Size(165, 34);
            this.btnFindPrevious.TabIndex = 28;
            this.btnFindPrevious.Text = "Find Previous";
            this.btnFindPrevious.UseVisualStyleBackColor = true;
            this.btnFindPrevious.Click += new System.EventHandler(this.btnFindPrevious_Click);
            // 
            // txtReplace
            // 
            this.txtReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReplace.Location = new System.Drawing.Point(83, 44);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new System.Drawing.Size(729, 27);
            this.txtReplace.TabIndex = 21;
            this.txtReplace.Visible = false;
            this.txtReplace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReplace_KeyPress);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplaceAll.Location = new System.Drawing.Point(647, 171);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(165, 34);
            this.btnReplaceAll.TabIndex = 31;
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Visible = false;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // btnReplaceNext
            // 
            this.btnReplaceNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplaceNext.Location = new System.Drawing.Point(476, 171);
            this.btnReplaceNext.Name = "btnReplaceNext";
            this.btnReplaceNext.Size = new System.Drawing.Size(165, 34);
            this.btnReplaceNext.TabIndex = 32;
            this.btnReplaceNext.Text = "Replace Next";
            this.btnReplaceNext.UseVisualStyleBackColor = true;
            this.btnReplaceNext.Visible = false;
            this.btnReplaceNext.Click += new System.EventHandler(this.btnReplaceNext_Click);
            // 
            // pnlFind
            // 
            this.pnlFind.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFind.Controls.Add(this.lblReplace);
            this.pnlFind.Controls.Add(this.btnReplaceNext);
            this.pnlFind.Controls.Add(this.btnReplaceAll);
            this.pnlFind.Controls.Add(this.txtReplace);
            this.pnlFind.Controls.Add(this.btnFindPrevious);
            this.pnlFind.Controls.Add(this.lblFind);
            this.pnlFind.Controls.Add(this.btnFindNext);
            this.pnlFind.Controls.Add(this.lblLookIn);
            this.pnlFind.Controls.Add(this.chkUseRegx);
            this.pnlFind.Controls.Add(this.chkMatchWholeWord);
            this.pnlFind.Controls.Add(this.chkMatchCase);
            this.pnlFind.Controls.Add(this.txtFind);
            this.pnlFind.Controls.Add(this.cmbLookInScope);
            this.pnlFind.Location = new System.Drawing.Point(3, 41);
            this.pnlFind.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFind.Name = "pnlFind";
            this.pnlFind.Size = new System.Drawing.Size(820, 212);
            this.pnlFind.TabIndex = 20;
            // 
            // lblReplace
            // 
            this.lblReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplace.AutoSize = true;
            this.lblReplace.Location = new System.Drawing.Point(13, 47);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Size = new System.Drawing.Size(63, 19);
            this.lblReplace.TabIndex = 33;
            this.lblReplace.Text = "Replace";
            this.lblReplace.Visible = false;
            // 
            // rdbFind
            // 
            this.rdbFind.AutoSize = true;
            this.rdbFind.Checked = true;
            this.rdbFind.Location = new System.Drawing.Point(8, 9);
            this.rdbFind.Name = "rdbFind";
            this.rdbFind.Size = new System.Drawing.Size(61, 23);
            this.rdbFind.TabIndex = 34;
            this.rdbFind.TabStop = true;
            this.rdbFind.Text = "Find";
            this.rdbFind.UseVisualStyleBackColor = true;
            // 
            // rdbReplace
            // 
            this.rdbReplace.AutoSize = true;
            this.rdbReplace.BackColor = System.Drawing.SystemColors.Control;
            this.rdbReplace.Location = new System.Drawing.Point(75, 9);
            this.rdbReplace.Name = "rdbReplace";
            this.rdbReplace.Size = new System.Drawing.Size(84, 23);
            this.rdbReplace.TabIndex = 35;
            this.rdbReplace.Text = "Replace";
            this.rdbReplace.UseVisualStyleBackColor = false;
            this.rdbReplace.CheckedChanged += new System.EventHandler(this.rdbReplace_CheckedChanged);
            // 
            // FindWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(826, 470);
            this.Controls.Add(this.rdbReplace);
            this.Controls.Add(this.pnlFind);
            this.Controls.Add(this.rdbFind);
            this.Controls.Add(this.ltvResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FindWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find and Replace";
            this.pnlFind.ResumeLayout(false);
            this.pnlFind.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
