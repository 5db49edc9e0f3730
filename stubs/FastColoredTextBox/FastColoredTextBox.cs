// Stand-in for the FastColoredTextBox control, which no registry here serves. Written for this
// project from the members the editor calls: a multiline TextBox with places and ranges counted
// from the text itself, Python folding blocks that collapse by hiding their lines from view, zoom
// and a small find / replace dialog. It draws no colours, line numbers or folding marks; the
// appearance settings are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Text editor control for code.
    /// </summary>
    public class FastColoredTextBox : TextBox, ISupportInitialize
    {
        private readonly Range _selection;
        private List<int> _lineStarts = new List<int> { 0 };
        private bool _isLoading;
        // While blocks are collapsed the box shows only the visible lines: _fullText holds the
        // whole text, _visibleLines the shown lines and _shownLineStarts where they start.
        private string _fullText;
        private List<int> _visibleLines;
        private List<int> _shownLineStarts;
        private bool _isFolding;
        private int _zoom = 100;
        private float _fontSize100;
        private int _charHeight100 = 14;
        private int _charWidth100 = 8;
        private FindForm _findForm;

        public FastColoredTextBox()
        {
            this._selection = new Range(this);
            this.Multiline = true;
            this.AcceptsTab = true;
            this.AcceptsReturn = true;
            this.WordWrap = false;
            this.HideSelection = false;
            this._fontSize100 = this.Font.Size;
            this.VerticalScroll = new ScrollValue();
            // Mono's own text box menu would win over the assigned ContextMenuStrip.
            this.ContextMenu = null;
        }

        #region Events

        /// <summary>
        /// Raised after every change of the text.
        /// </summary>
        public new event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Raised when the caret or the selection may have moved.
        /// </summary>
        public event EventHandler SelectionChanged;

        public event EventHandler ZoomChanged;

        #endregion

        #region Settings

        public bool AutoCompleteBrackets { get; set; }
        public char[] AutoCompleteBracketsList { get; set; }
        public bool AutoIndentChars { get; set; }
        public Size AutoScrollMinSize { get; set; }
        public Brush BackBrush { get; set; }
        public Color BookmarkColor { get; set; }
        public Color CaretColor { get; set; }
        public Color ChangedLineColor { get; set; }
        public string CommentPrefix { get; set; }
        public Color CurrentLineColor { get; set; }
        public Color DisabledColor { get; set; }
        public Color FoldingIndicatorColor { get; set; }
        public bool HighlightFoldingIndicator { get; set; }
        public Color IndentBackColor { get; set; }
        public bool IsReplaceMode { get; set; }
        public Language Language { get; set; }
        public char LeftBracket { get; set; }
        public char LeftBracket2 { get; set; }
        public int LeftPadding { get; set; }
        public Color LineNumberColor { get; set; }
        public Padding Paddings { get; set; }
        public int ReservedCountOfLineNumberChars { get; set; }
        public char RightBracket { get; set; }
        public char RightBracket2 { get; set; }
        public MarkerStyle SameWordsStyle { get; set; }
        public Color SelectionColor { get; set; }
        public ServiceColors ServiceColors { get; set; }
        public Color ServiceLinesColor { get; set; }
        public bool ShowFoldingLines { get; set; }
        public bool ShowFoldingMarks { get; set; }
        public bool ShowLineNumbers { get; set; }

        /// <summary>
        /// Scroll position in pixels; kept as a value, the stand-in scrolls with the caret.
        /// </summary>
        public ScrollValue VerticalScroll { get; private set; }

        public class ScrollValue
        {
            public int Value { get; set; }
        }

        /// <summary>
        /// Line height in pixels at the current zoom.
        /// </summary>
        public int CharHeight
        {
            get { return this._charHeight100 * this._zoom / 100; }
            set { this._charHeight100 = value * 100 / this._zoom; }
        }

        /// <summary>
        /// Character width in pixels at the current zoom.
        /// </summary>
        public int CharWidth
        {
            get { return this._charWidth100 * this._zoom / 100; }
            set { this._charWidth100 = value * 100 / this._zoom; }
        }

        /// <summary>
        /// The font shown at the current zoom; Zoom rescales it from its size at 100 percent.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                this._fontSize100 = value.Size * 100 / this._zoom;
                base.Font = value;
            }
        }

        /// <summary>
        /// Zoom in percent: rescales the font and the character metrics.
        /// </summary>
        public int Zoom
        {
            get { return this._zoom; }
            set
            {
                if (value <= 0 || value == this._zoom)
                {
                    return;
                }
                this._zoom = value;
                base.Font = new Font(base.Font.FontFamily, this._fontSize100 * value / 100, base.Font.Style, base.Font.Unit);
                this.UpdateScrollBars();
                this.ZoomChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// The whole text, hidden lines included; setting it shows the hidden lines first.
        /// </summary>
        public override string Text
        {
            get { return this._fullText ?? base.Text; }
            set
            {
                this.ExpandAllFoldingBlocks();
                base.Text = value;
            }
        }

        /// <summary>
        /// The lines of the whole text.
        /// </summary>
        public new string[] Lines
        {
            get
            {
                var lines = new string[this.LinesCount];
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = this.GetLineText(i);
                }
                return lines;
            }
        }

        /// <summary>
        /// The selected part of the whole text; setting it shows the hidden lines first.
        /// </summary>
        public new string SelectedText
        {
            get { return this._selection.Text; }
            set
            {
                this.ExpandAllFoldingBlocks();
                base.SelectedText = value;
            }
        }

        /// <summary>
        /// True after an edit, false after OpenFile and SaveToFile.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// The live selection; assigning a range selects it.
        /// </summary>
        public Range Selection
        {
            get { return this._selection; }
            set
            {
                this.Select(value.Start, value.End);
            }
        }

        /// <summary>
        /// The whole text.
        /// </summary>
        public Range Range
        {
            get { return new Range(this, new Place(0, 0), new Place(this.GetLineLength(this.LinesCount - 1), this.LinesCount - 1)); }
        }

        public int LinesCount
        {
            get { return this._lineStarts.Count; }
        }

        public Line this[int iLine]
        {
            get { return new Line(this.GetLineText(iLine)); }
        }

        public string GetLineText(int iLine)
        {
            if (iLine < 0 || iLine >= this.LinesCount)
            {
                throw new ArgumentOutOfRangeException("iLine");
            }
            int start = this._lineStarts[iLine];
            int end = iLine + 1 < this.LinesCount ? this._lineStarts[iLine + 1] - 1 : this.Text.Length;
            string text = this.Text.Substring(start, end - start);
            return text.EndsWith("\r") ? text.Substring(0, text.Length - 1) : text;
        }

        public int GetLineLength(int iLine)
        {
            return this.GetLineText(iLine).Length;
        }

        /// <summary>
        /// Indexes of the lines that match the pattern.
        /// </summary>
        public List<int> FindLines(string searchPattern, RegexOptions options)
        {
            var lines = new List<int>();
            var regex = new Regex(searchPattern, options);
            for (int i = 0; i < this.LinesCount; i++)
            {
                if (regex.IsMatch(this.GetLineText(i)))
                {
                    lines.Add(i);
                }
            }
            return lines;
        }

        /// <summary>
        /// Replaces the selection with the text and puts the caret after it.
        /// </summary>
        public void InsertText(string text)
        {
            this.SelectedText = text;
            this.OnSelectionChanged();
        }

        public void OpenFile(string fileName, Encoding enc)
        {
            this._isLoading = true;
            try
            {
                this.Text = File.ReadAllText(fileName, enc);
            }
            finally
            {
                this._isLoading = false;
            }
            this.IsChanged = false;
        }

        public void SaveToFile(string fileName, Encoding enc)
        {
            File.WriteAllText(fileName, this.Text, enc);
            this.IsChanged = false;
        }

        public Point PlaceToPoint(Place place)
        {
            int position = this.PlaceToShown(place);
            if (position < this.TextLength)
            {
                return this.GetPositionFromCharIndex(position);
            }
            // Past the last character: one character after it, or the start of a new last line.
            if (position == 0)
            {
                return Point.Empty;
            }
            Point last = this.GetPositionFromCharIndex(position - 1);
            if (position > (this._shownLineStarts ?? this._lineStarts)[this.ToShownLine(place.iLine)])
            {
                return new Point(last.X + this.CharWidth, last.Y);
            }
            return new Point(this.GetPositionFromCharIndex(0).X, last.Y + this.CharHeight);
        }

        public void DoSelectionVisible()
        {
            this.ScrollToCaret();
        }

        #endregion

        #region Folding

        /// <summary>
        /// First line of the innermost folding block around the caret, -1 when none.
        /// </summary>
        public int StartFoldingLine
        {
            get { return this.FindFoldingBlock(this.Selection.Start.iLine).Item1; }
        }

        /// <summary>
        /// Last line of the innermost folding block around the caret, -1 when none.
        /// </summary>
        public int EndFoldingLine
        {
            get { return this.FindFoldingBlock(this.Selection.Start.iLine).Item2; }
        }

        /// <summary>
        /// Shows each outermost block as its first line only. The text stays as it is.
        /// </summary>
        public void CollapseAllFoldingBlocks()
        {
            this.ExpandAllFoldingBlocks();
            var visible = new List<int>();
            for (int i = 0; i < this.LinesCount; i++)
            {
                visible.Add(i);
                i = Math.Max(i, this.GetBlockEnd(i));
            }
            if (visible.Count == this.LinesCount)
            {
                return;
            }

            var selection = this.SelectionPlaces();
            var shown = new StringBuilder();
            this._shownLineStarts = new List<int>();
            foreach (int iLine in visible)
            {
                this._shownLineStarts.Add(shown.Length);
                shown.Append(this.GetLineText(iLine)).Append('\n');
            }
            this._fullText = base.Text;
            this._visibleLines = visible;
            this.SetShownText(shown.ToString(0, shown.Length - 1));
            this.SelectShown(selection.Item1, selection.Item2);
        }

        /// <summary>
        /// Shows the hidden lines again.
        /// </summary>
        public void ExpandAllFoldingBlocks()
        {
            if (this._fullText == null)
            {
                return;
            }
            var selection = this.SelectionPlaces();
            string text = this._fullText;
            this._fullText = null;
            this._visibleLines = null;
            this._shownLineStarts = null;
            this.SetShownText(text);
            this.Select(selection.Item1, selection.Item2);
        }

        /// <summary>
        /// Puts text in the box without it counting as a change of the text.
        /// </summary>
        private void SetShownText(string text)
        {
            this._isFolding = true;
            try
            {
                base.Text = text;
            }
            finally
            {
                this._isFolding = false;
            }
        }

        private bool IsHidden(int iLine)
        {
            return this._visibleLines != null && this._visibleLines.BinarySearch(iLine) < 0;
        }

        /// <summary>
        /// The shown line that holds the line: the line itself, or the first line of its
        /// collapsed block.
        /// </summary>
        private int ToShownLine(int iLine)
        {
            if (this._visibleLines == null)
            {
                return iLine;
            }
            int shownLine = this._visibleLines.BinarySearch(iLine);
            return shownLine >= 0 ? shownLine : ~shownLine - 1;
        }

        /// <summary>
        /// A Python block: a line ending in ':' and the following lines indented deeper. Returns
        /// its last line, or -1 when the line starts no block.
        /// </summary>
        private int GetBlockEnd(int iLine)
        {
            if (this.Language != Language.Python || !this.GetLineText(iLine).TrimEnd().EndsWith(":"))
            {
                return -1;
            }
            int indent = GetIndent(this.GetLineText(iLine));
            int end = -1;
            for (int i = iLine + 1; i < this.LinesCount; i++)
            {
                string text = this.GetLineText(i);
                if (text.Trim().Length == 0)
                {
                    continue;
                }
                if (GetIndent(text) <= indent)
                {
                    break;
                }
                end = i;
            }
            return end;
        }

        private Tuple<int, int> FindFoldingBlock(int iLine)
        {
            for (int start = iLine; start >= 0; start--)
            {
                int end = this.GetBlockEnd(start);
                if (end >= iLine)
                {
                    return Tuple.Create(start, end);
                }
            }
            return Tuple.Create(-1, -1);
        }

        private static int GetIndent(string text)
        {
            int indent = 0;
            foreach (char c in text)
            {
                if (c == ' ') indent++;
                else if (c == '\t') indent += 4;
                else break;
            }
            return indent;
        }

        #endregion

        #region Find and replace dialogs

        public void ShowFindDialog(string findText)
        {
            this.ShowFindForm(findText, false);
        }

        public void ShowReplaceDialog(string findText)
        {
            this.ShowFindForm(findText, true);
        }

        private void ShowFindForm(string findText, bool replace)
        {
            if (this._findForm == null || this._findForm.IsDisposed)
            {
                this._findForm = new FindForm(this);
            }
            this._findForm.ShowFor(findText, replace);
        }

        /// <summary>
        /// Selects the next match after the selection, wrapping to the start; false when none.
        /// </summary>
        internal bool FindNext(string findText)
        {
            if (string.IsNullOrEmpty(findText))
            {
                return false;
            }
            this.ExpandAllFoldingBlocks();
            int from = this.SelectionStart + base.SelectedText.Length;
            int index = from <= this.TextLength ? this.Text.IndexOf(findText, from, StringComparison.OrdinalIgnoreCase) : -1;
            if (index < 0)
            {
                index = this.Text.IndexOf(findText, StringComparison.OrdinalIgnoreCase);
            }
            if (index < 0)
            {
                return false;
            }
            this.Select(index, findText.Length);
            this.OnSelectionChanged();
            this.ScrollToCaret();
            return true;
        }

        /// <summary>
        /// Replaces the selected match, then selects the next one.
        /// </summary>
        internal void ReplaceNext(string findText, string replaceText)
        {
            if (string.Equals(this.SelectedText, findText, StringComparison.OrdinalIgnoreCase) && this.SelectionLength > 0)
            {
                this.InsertText(replaceText);
            }
            this.FindNext(findText);
        }

        internal void ReplaceAll(string findText, string replaceText)
        {
            if (string.IsNullOrEmpty(findText))
            {
                return;
            }
            this.Text = Regex.Replace(this.Text, Regex.Escape(findText), (replaceText ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        #endregion

        #region Places

        /// <summary>
        /// Selects from one place to another; the start is the smaller one. A place in a hidden
        /// line shows the hidden lines first.
        /// </summary>
        internal void Select(Place start, Place end)
        {
            if (this.IsHidden(start.iLine) || this.IsHidden(end.iLine))
            {
                this.ExpandAllFoldingBlocks();
            }
            this.SelectShown(start, end);
        }

        private void SelectShown(Place start, Place end)
        {
            int p1 = this.PlaceToShown(start);
            int p2 = this.PlaceToShown(end);
            this.Select(Math.Min(p1, p2), Math.Abs(p2 - p1));
            this.OnSelectionChanged();
        }

        internal Tuple<Place, Place> SelectionPlaces()
        {
            int start = this.SelectionStart;
            // Mono's SelectionLength counts more than one character per line break.
            return Tuple.Create(this.ShownToPlace(start), this.ShownToPlace(start + base.SelectedText.Length));
        }

        /// <summary>
        /// Position of the place in the whole text.
        /// </summary>
        internal int PlaceToPosition(Place place)
        {
            int iLine = Math.Max(0, Math.Min(place.iLine, this.LinesCount - 1));
            int iChar = Math.Max(0, Math.Min(place.iChar, this.GetLineLength(iLine)));
            return this._lineStarts[iLine] + iChar;
        }

        /// <summary>
        /// Position of the place in the shown text; a hidden place goes to the end of its
        /// block's first line.
        /// </summary>
        private int PlaceToShown(Place place)
        {
            if (this._visibleLines == null)
            {
                return this.PlaceToPosition(place);
            }
            int shownLine = this.ToShownLine(Math.Max(0, Math.Min(place.iLine, this.LinesCount - 1)));
            int iLine = this._visibleLines[shownLine];
            int iChar = iLine == place.iLine ? Math.Max(0, Math.Min(place.iChar, this.GetLineLength(iLine))) : this.GetLineLength(iLine);
            return this._shownLineStarts[shownLine] + iChar;
        }

        /// <summary>
        /// The place at a position of the shown text.
        /// </summary>
        private Place ShownToPlace(int position)
        {
            var lineStarts = this._shownLineStarts ?? this._lineStarts;
            int shownLine = lineStarts.BinarySearch(position);
            if (shownLine < 0)
            {
                shownLine = ~shownLine - 1;
            }
            int iLine = this._visibleLines == null ? shownLine : this._visibleLines[shownLine];
            return new Place(Math.Min(position - lineStarts[shownLine], this.GetLineLength(iLine)), iLine);
        }

        #endregion

        #region Overrides

        protected override void OnTextChanged(EventArgs e)
        {
            if (this._isFolding)
            {
                return;
            }
            this._lineStarts = new List<int> { 0 };
            string text = this.Text;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    this._lineStarts.Add(i + 1);
                }
            }
            if (!this._isLoading)
            {
                this.IsChanged = true;
            }
            this.UpdateScrollBars();
            base.OnTextChanged(e);
            this.TextChanged?.Invoke(this, new TextChangedEventArgs());
            this.OnSelectionChanged();
        }

        /// <summary>
        /// A key that a KeyDown handler marks handled goes no further, as in the real control.
        /// Ctrl+F and Ctrl+H open the find and replace dialogs. A key that edits the text shows
        /// the hidden lines first.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab
                || (e.Control && (e.KeyCode == Keys.V || e.KeyCode == Keys.X || e.KeyCode == Keys.Z || e.KeyCode == Keys.Y)))
            {
                this.ExpandAllFoldingBlocks();
            }
            base.OnKeyDown(e);
            if (e.Handled)
            {
                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == (Keys.Control | Keys.F))
            {
                this.ShowFindDialog(this.SelectedText);
                e.Handled = e.SuppressKeyPress = true;
            }
            else if (e.KeyData == (Keys.Control | Keys.H))
            {
                this.ShowReplaceDialog(this.SelectedText);
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Mono's text box takes Ctrl+H as Backspace; no Ctrl+H chord deletes here. A typed
        /// character shows the hidden lines first.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\b' && (Control.ModifierKeys & Keys.Control) != 0)
            {
                e.Handled = true;
                return;
            }
            if (!char.IsControl(e.KeyChar))
            {
                this.ExpandAllFoldingBlocks();
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// LostFocus is raised once the focus has moved, as on Windows, so a handler sees which
        /// control took it.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(new Action(() => base.OnLostFocus(e)));
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            this.OnSelectionChanged();
            base.OnKeyUp(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.OnSelectionChanged();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Scroll bars show only where the text does not fit.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.UpdateScrollBars();
        }

        private void UpdateScrollBars()
        {
            var bars = ScrollBars.None;
            if (this.LinesCount * this.CharHeight > this.ClientSize.Height)
            {
                bars |= ScrollBars.Vertical;
            }
            if (this.GetMaxLineWidth() > this.ClientSize.Width)
            {
                bars |= ScrollBars.Horizontal;
            }
            if (this.ScrollBars != bars)
            {
                this.ScrollBars = bars;
            }
        }

        private int GetMaxLineWidth()
        {
            int max = 0;
            for (int i = 0; i < this.LinesCount; i++)
            {
                max = Math.Max(max, this.GetLineLength(i));
            }
            return max * this.CharWidth;
        }

        private void OnSelectionChanged()
        {
            this.SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #endregion
    }
}
