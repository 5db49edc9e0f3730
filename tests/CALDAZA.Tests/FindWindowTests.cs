/*
 * Drives the find-in-files window over the editor fixture, reaching its private controls and
 * handlers by reflection. The constructor opens a.py and b.py, so together with the fixture's
 * untitled tab there are three tabs. Show opens the window through its static method and takes the
 * static Current instance, which every other helper reads. Rows renders each hit as file name,
 * 1-based line and 1-based column, so "a.py 2 8" is the second "foo", in "Foo2 = foo".
 */
using CALDAZA.Scripting.Forms;
using FastColoredTextBoxNS;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CALDAZA.Tests
{
    /// <summary>
    /// Find In Files and Replace In Files over the editor's open documents.
    /// </summary>
    public class FindWindowTests : EditorFixture
    {
        FindWindow _window;

        public FindWindowTests()
        {
            this._form.OpenFile(this.WriteFile("a.py", "foo = 1\nFoo2 = foo\n"));
            this._form.OpenFile(this.WriteFile("b.py", "x = foo\n"));
        }

        T Part<T>(string name)
        {
            return Get<T>(this._window, name);
        }

        void Show(bool replace, string find)
        {
            if (replace) FindWindow.ShowReplace(this._form);
            else FindWindow.ShowFind(this._form);
            // Get with a Type reads a static field, here the window that ShowFind or ShowReplace
            // has just opened.
            this._window = Get<FindWindow>(typeof(FindWindow), "Current");
            this.Part<TextBox>("txtFind").Text = find;
        }

        void Press(string button)
        {
            this.Part<Button>(button).PerformClick();
        }

        /// <summary>
        /// Enter in the find box lists every hit.
        /// </summary>
        string[] FindAll()
        {
            // Calls the private key handler with Enter and a null sender, the same path as
            // pressing Enter in the find box.
            typeof(FindWindow).GetMethod("txtFind_KeyPress", Private)
                .Invoke(this._window, new object[] { null, new KeyPressEventArgs('\r') });
            return this.Rows();
        }

        string[] Rows()
        {
            // Sub-item 0 is left out; sub-items 1 to 3 are the path, the line and the column.
            return this.Part<ListView>("ltvResult").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", new[] { Path.GetFileName(i.SubItems[1].Text), i.SubItems[2].Text, i.SubItems[3].Text })).ToArray();
        }

        [Fact]
        public void FindNextAndPreviousStepThroughTheHitsOfAllDocuments()
        {
            this.Show(false, "foo");
            // The first Find Next both fills the list with all four hits, matched without regard
            // to case, and selects the first hit in a.py.
            this.Press("btnFindNext");
            Assert.Equal(new[] { "a.py 1 1", "a.py 2 1", "a.py 2 8", "b.py 1 5" }, this.Rows());
            Assert.Equal("a.py", this.Tabs.SelectedTab.Text);
            Assert.Equal(new Place(0, 0), this.Editor.Selection.Start);

            this.Press("btnFindNext");
            Assert.Equal("Foo", this.Editor.SelectedText);
            this.Press("btnFindPrevious");
            this.Press("btnFindPrevious");
            Assert.Equal("b.py", this.Tabs.SelectedTab.Text);
            Assert.Equal(new Place(4, 0), this.Editor.Selection.Start);

            var list = this.Part<ListView>("ltvResult");
            list.Items[2].Selected = true;
            typeof(FindWindow).GetMethod("ltvResult_MouseDoubleClick", Private)
                .Invoke(this._window, new object[] { list, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.Equal("a.py", this.Tabs.SelectedTab.Text);
            Assert.Equal(new Place(7, 1), this.Editor.Selection.Start);

            // A hit of a closed tab is passed over.
            this.Click("mntCloseTab");
            // a.py's tab is closed, so its rows no longer lead anywhere and Find Previous moves on
            // to b.py.
            this.Press("btnFindPrevious");
            Assert.Equal("b.py", this.Tabs.SelectedTab.Text);
        }

        [Fact]
        public void OptionsScopeAndColumnSortingShapeTheHits()
        {
            this.Show(false, "foo");
            this.Part<CheckBox>("chkMatchCase").Checked = true;
            // Match Case drops "Foo", leaving three of the four hits.
            Assert.Equal(3, this.FindAll().Length);
            this.Part<CheckBox>("chkMatchCase").Checked = false;
            this.Part<CheckBox>("chkMatchWholeWord").Checked = true;
            // Whole Word drops "Foo2", where "Foo" is only part of a word.
            Assert.DoesNotContain("a.py 2 1", this.FindAll());
            this.Part<CheckBox>("chkMatchWholeWord").Checked = false;
            this.Part<TextBox>("txtFind").Text = "f.o";
            // Without Use Regex the dot is literal, so "f.o" finds nothing; with it, the pattern
            // matches all four hits.
            Assert.Empty(this.FindAll());
            this.Part<CheckBox>("chkUseRegx").Checked = true;
            Assert.Equal(4, this.FindAll().Length);

            this.Part<ComboBox>("cmbLookInScope").SelectedIndex = 0;
            // Scope 0 searches only the current document, b.py, the last file opened.
            Assert.Equal(new[] { "b.py 1 5" }, this.FindAll());

            this.Part<ComboBox>("cmbLookInScope").SelectedIndex = 2;
            this.FindAll();
            var sort = typeof(FindWindow).GetMethod("ltvResult_ColumnClick", Private);
            // A click on column 3, the column numbers, sorts ascending; a second click on the same
            // column reverses the order.
            sort.Invoke(this._window, new object[] { null, new ColumnClickEventArgs(3) });
            Assert.Equal(new[] { "1", "1", "5", "8" }, this.Rows().Select(r => r.Split(' ')[2]));
            sort.Invoke(this._window, new object[] { null, new ColumnClickEventArgs(3) });
            Assert.Equal(new[] { "8", "5", "1", "1" }, this.Rows().Select(r => r.Split(' ')[2]));

            // With every tab closed, Current Document stops the search and the earlier rows stay.
            this.Part<ComboBox>("cmbLookInScope").SelectedIndex = 0;
            this.FindAll();
            this.Click("mntCloseAllTabs");
            Assert.Equal(new[] { "b.py 1 5" }, this.FindAll());
        }

        [Fact]
        public void ReplaceNextAndReplaceAllChangeTheDocuments()
        {
            this.Show(true, "foo");
            this.Part<TextBox>("txtReplace").Text = "barbaz";
            this.Press("btnReplaceNext");
            this.Press("btnFindNext");
            this.Press("btnReplaceNext");
            Assert.Equal("barbaz = 1\nFoo2 = foo\n", this.Editor.Text);

            // A longer replacement moves the later hit of the same line along.
            this.Press("btnReplaceAll");
            // Replace All leaves no hits, so the list is empty.
            Assert.Empty(this.Rows());
            var texts = this.Tabs.TabPages.Cast<TabPage>().Select(t => ((FastColoredTextBox)t.Tag).Text).ToArray();
            // Each tab's Tag holds its editor; the first is the fixture's untitled tab, which
            // stays empty.
            Assert.Equal(new[] { "", "barbaz = 1\nbarbaz2 = barbaz\n", "x = barbaz\n" }, texts);

            // A row chosen by a single click is the one replaced.
            this.Part<TextBox>("txtFind").Text = "barbaz2";
            this.Part<TextBox>("txtReplace").Text = "q";
            this.FindAll();
            this.Part<ListView>("ltvResult").Items[0].Selected = true;
            this.Press("btnReplaceNext");
            Assert.Equal("barbaz = 1\nq = barbaz\n", ((FastColoredTextBox)this.Tabs.TabPages[1].Tag).Text);

            // A hit in the second untitled tab is replaced there, not in the first.
            ((FastColoredTextBox)this.Tabs.TabPages[0].Tag).Text = "zed = 0\n";
            this.Click("mntNewTab");
            this.Editor.Text = "zed = 1\n";
            this.Part<TextBox>("txtFind").Text = "zed = 1";
            this.FindAll();
            this.Part<ListView>("ltvResult").Items[0].Selected = true;
            this.Press("btnReplaceNext");
            // The first untitled tab keeps "zed = 0", so the replacement followed the tab the row
            // came from.
            Assert.Equal("zed = 0\n", ((FastColoredTextBox)this.Tabs.TabPages[0].Tag).Text);
            Assert.Equal("q\n", this.Editor.Text);

            // A hit of a closed tab is passed over.
            this.Part<TextBox>("txtFind").Text = "barbaz";
            this.FindAll();
            this.Tabs.SelectedIndex = 1;
            // Closing a.py's tab saves it, so the file on disk holds the tab's text as it was at
            // that moment.
            this.Click("mntCloseTab");
            this.Part<ListView>("ltvResult").Items[0].Selected = true;
            this.Press("btnReplaceNext");
            // The file is unchanged after Replace Next on its row, so the closed tab's hit was
            // skipped rather than written.
            Assert.Equal("barbaz = 1\nq = barbaz\n", File.ReadAllText(Path.Combine(this._folder, "a.py")));
        }
    }
}
