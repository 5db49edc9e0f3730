/*
 * Checks the editor helpers on a Python-language text box built in memory. The helpers covered are
 * the dotted name or word before the caret, word and pattern search, folding blocks, enum
 * descriptions, list column sorting, and the inspector's queries against a live engine. The Box
 * helper sets the text first and the caret second, so each case fixes what the helpers read from
 * the selection start.
 */
using CALDAZA.PythonIron;
using CALDAZA.Scripting.Forms;
using FastColoredTextBoxNS;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace CALDAZA.Tests
{
    /// <summary>
    /// The rules the editor's jobs rest on: names at the caret, word and pattern search, folding
    /// blocks, column sorting and inspection.
    /// </summary>
    public class EditorRulesTests
    {
        static FastColoredTextBox Box(string text, int line, int column)
        {
            var box = new FastColoredTextBox() { Language = Language.Python, Text = text };
            // Place takes the column first and the line second.
            box.Selection.Start = new Place(column, line);
            return box;
        }

        [Theory]
        [InlineData("x = os.path", "os.path")]
        [InlineData("x = os.", "os")]
        [InlineData("print(", "print")]
        [InlineData("a + b", "b")]
        [InlineData("f(x) ", "")]
        public void GetFunctionGivesTheDottedNameBeforeTheCaret(string line, string name)
        {
            Assert.Equal(name, Extensions.GetFunction(Box("\n" + line, 1, line.Length)));
        }

        [Fact]
        public void LastWordFindAndFindPattern()
        {
            var box = Box("alpha beta alphabet\nAlp = 1", 0, 10);
            // The caret at column 10 sits right after "beta", whose first character is at index 6.
            Assert.Equal(6, box.GetLastWordFromCaret().Index);
            Assert.Null(Box("  ", 0, 2).GetLastWordFromCaret());

            // Each hit is the whole word around "al". With IgnoreCase, "Alp" on the second line
            // counts too; with None it does not.
            Assert.Equal(new[] { "alpha", "alphabet", "Alp" }, box.Find("al", RegexOptions.IgnoreCase).Select(r => r.Text));
            Assert.Equal(new[] { "alpha", "alphabet" }, box.Find("al", RegexOptions.None).Select(r => r.Text));
            var hits = box.FindPattern("a|x*", RegexOptions.None);
            // In "alpha beta alphabet" the letter a sits at 0, 4, 9, 11 and 15. The x* branch
            // matches empty text everywhere, yet no empty match shows up as a hit.
            Assert.Equal(new[] { 0, 4, 9, 11, 15 }, hits.Select(r => r.Start.iChar));
        }

        [Fact]
        public void FoldingBlocksAreTheInnermostAroundTheCaret()
        {
            string text = "def f():\n    if x:\n        y = 1\n\n    z = 2\nw = 3";
            var box = Box(text, 2, 0);
            Assert.Equal(new[] { 1, 2 }, new[] { box.StartFoldingLine, box.EndFoldingLine });
            box.Selection.Start = new Place(0, 4);
            Assert.True(box.IsInFoldingBlock());
            box.SelectCurrentFoldingBlock();
            Assert.Equal("def f():\n    if x:\n        y = 1\n\n    z = 2", box.SelectedText);

            box.SelectLine(5);
            Assert.False(box.IsInFoldingBlock());
            box.SelectLine(9);
            Assert.Equal(new Place(0, 5), box.Selection.Start);
            // The longest line is "        y = 1": 8 spaces and 5 characters.
            Assert.Equal(13, box.GetMaxLineLength());
        }

        enum Scope
        {
            [Description("All Documents")]
            All,
            Current
        }

        [Fact]
        public void DescriptionAndColumnSorter()
        {
            Assert.Equal("All Documents", Scope.All.GetDescription());
            Assert.Equal("Current", Scope.Current.GetDescription());

            var sorter = new ListViewColumnSorter() { SortColumn = 1 };
            var nine = new ListViewItem(new[] { "b", "9" });
            var ten = new ListViewItem(new[] { "a", "10" });
            // With no sort order set, every pair compares equal.
            Assert.Equal(0, sorter.Compare(nine, ten));
            sorter.Order = SortOrder.Ascending;
            // "9" sorts before "10", so the column compares as numbers, not as text.
            Assert.True(sorter.Compare(nine, ten) < 0);
            sorter.SortColumn = 0;
            Assert.True(sorter.Compare(nine, ten) > 0);
            sorter.Order = SortOrder.Descending;
            Assert.True(sorter.Compare(nine, ten) < 0);
        }

        [Fact]
        public void InspectorQueriesLeaveNoVariablesAndGiveNullForUnknownNames()
        {
            var engine = new PyEngine("inspector", null, PyEngineTests.LibFolder);
            engine.Execute("import sys\ndef plain(): pass\nclass K:\n    mod = sys\n    def m(self): pass\n    class Inner: pass");
            string names = engine.Execute("str(sorted(globals()))").Result;
            var inspector = new Inspector(engine);

            Assert.Equal(new[] { "Inner" }, inspector.GetClasses("K").Where(n => !n.StartsWith("_")));
            Assert.Equal(new[] { "m" }, inspector.GetFunctions("K"));
            Assert.Equal(new[] { "m" }, inspector.GetMethods("K()"));
            Assert.Equal(new[] { "mod" }, inspector.GetModules("K"));
            Assert.Contains("getrecursionlimit", inspector.GetBuiltInFunctions("sys"));
            Assert.Contains("__init__", inspector.GetMembers("K", null));
            Assert.Null(inspector.GetMembers("missing", null));
            Assert.Null(inspector.GetMembers("", null));
            // A built-in gives no signature, while "plain" gives "()".
            Assert.Null(inspector.GetSignature("len"));
            Assert.Equal("()", inspector.GetSignature("plain"));
            Assert.Null(inspector.GetDocument("plain"));
            // The globals are listed before and after the queries, and equal lists show the
            // inspector leaves no names of its own in the scope.
            Assert.Equal(names, engine.Execute("str(sorted(globals()))").Result);
            engine.Dispose();
        }
    }
}
