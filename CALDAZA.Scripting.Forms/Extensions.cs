using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// Helpers of the editor on its text boxes, lists and enums.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The dotted name that ends at the caret, e.g. "os.path" in "x = os.path|". One '.' or
        /// '(' right before the caret is skipped, so "os.|" gives "os" and "print(|" gives "print".
        /// </summary>
        /// <param name="editor">editor</param>
        /// <returns>name, or an empty string</returns>
        public static string GetFunction(FastColoredTextBox editor)
        {
            var caret = editor.Selection.Start;
            string text = editor.GetLineText(caret.iLine).Substring(0, caret.iChar);
            if (text.EndsWith(".") || text.EndsWith("("))
            {
                text = text.Substring(0, text.Length - 1);
            }
            return Regex.Match(text, @"\w+(\.\w+)*$").Value;
        }

        /// <summary>
        /// The last word of the caret's line before the caret; Index is its column.
        /// </summary>
        /// <param name="editor">editor</param>
        /// <returns>match, or null</returns>
        public static Match GetLastWordFromCaret(this FastColoredTextBox editor)
        {
            var caret = editor.Selection.Start;
            string text = editor.GetLineText(caret.iLine).Substring(0, caret.iChar);
            return Regex.Matches(text, @"\w+").Cast<Match>().LastOrDefault();
        }

        /// <summary>
        /// The whole words that hold a match of the pattern, one range each.
        /// </summary>
        public static List<Range> Find(this FastColoredTextBox editor, string pattern, RegexOptions options)
        {
            var ranges = new List<Range>();
            for (int i = 0; i < editor.LinesCount; i++)
            {
                string line = editor.GetLineText(i);
                int lastEnd = -1;
                foreach (Match match in Regex.Matches(line, pattern, options))
                {
                    int start = match.Index;
                    int end = match.Index + match.Length;
                    while (start > 0 && IsWordChar(line[start - 1])) start--;
                    while (end < line.Length && IsWordChar(line[end])) end++;
                    if (end > start && end != lastEnd)
                    {
                        ranges.Add(new Range(editor, new Place(start, i), new Place(end, i)));
                        lastEnd = end;
                    }
                }
            }
            return ranges;
        }

        /// <summary>
        /// Every match of the pattern, one range each.
        /// </summary>
        public static Range[] FindPattern(this FastColoredTextBox editor, string pattern, RegexOptions options)
        {
            var ranges = new List<Range>();
            for (int i = 0; i < editor.LinesCount; i++)
            {
                foreach (Match match in Regex.Matches(editor.GetLineText(i), pattern, options))
                {
                    if (match.Length > 0)
                    {
                        ranges.Add(new Range(editor, new Place(match.Index, i), new Place(match.Index + match.Length, i)));
                    }
                }
            }
            return ranges.ToArray();
        }

        /// <summary>
        /// Whether the caret is in a folding block.
        /// </summary>
        public static bool IsInFoldingBlock(this FastColoredTextBox editor)
        {
            return editor.StartFoldingLine >= 0 && editor.EndFoldingLine >= 0;
        }

        /// <summary>
        /// Selects the whole lines of the folding block around the caret.
        /// </summary>
        public static void SelectCurrentFoldingBlock(this FastColoredTextBox editor)
        {
            int start = editor.StartFoldingLine;
            int end = editor.EndFoldingLine;
            if (start < 0 || end < 0)
            {
                return;
            }
            editor.Selection = new Range(editor, new Place(0, start), new Place(editor.GetLineLength(end), end));
        }

        /// <summary>
        /// Puts the caret at the start of the line and shows it; a line past the last is ignored.
        /// </summary>
        public static void SelectLine(this FastColoredTextBox editor, int line)
        {
            if (line < 0 || line >= editor.LinesCount)
            {
                return;
            }
            editor.Selection = new Range(editor, new Place(0, line), new Place(0, line));
            editor.DoSelectionVisible();
        }

        /// <summary>
        /// Length of the longest line.
        /// </summary>
        public static int GetMaxLineLength(this FastColoredTextBox editor)
        {
            int max = 0;
            for (int i = 0; i < editor.LinesCount; i++)
            {
                max = Math.Max(max, editor.GetLineLength(i));
            }
            return max;
        }

        /// <summary>
        /// The [Description] text of the value, else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return attribute?.Description ?? value.ToString();
        }

        /// <summary>
        /// The last item shown whole in the list, or the top item.
        /// </summary>
        public static ListViewItem GetBottomItem(this ListView list)
        {
            var top = list.TopItem;
            if (top == null)
            {
                return null;
            }
            ListViewItem bottom = top;
            for (int i = top.Index + 1; i < list.Items.Count; i++)
            {
                if (list.Items[i].Bounds.Bottom > list.ClientSize.Height)
                {
                    break;
                }
                bottom = list.Items[i];
            }
            return bottom;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
