// Part of the FastColoredTextBox stand-in: the find / replace dialog that Ctrl+F, Ctrl+H,
// ShowFindDialog and ShowReplaceDialog open.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Finds the text in the editor (case-insensitive, wrapping), and replaces one or all matches.
    /// </summary>
    public class FindForm : Form
    {
        private readonly FastColoredTextBox _tb;
        private readonly TextBox _txtFind = new TextBox();
        private readonly TextBox _txtReplace = new TextBox();
        private readonly Button _btnFindNext = new Button();
        private readonly Button _btnReplace = new Button();
        private readonly Button _btnReplaceAll = new Button();

        /// <summary>
        /// Unlike the FastColoredTextBox library, whose FindForm adds match-case, regex and
        /// whole-word options and whose replacing is done in a separate ReplaceForm, this stub has
        /// only a find box and a replace box, always searches the same way, and serves both modes
        /// in one dialog.
        /// </summary>
        public FindForm(FastColoredTextBox tb)
        {
            this._tb = tb;
            this.Text = "Find";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(360, 100);
            this.AddRow(new Label() { Text = "Find" }, this._txtFind, 10);
            this.AddRow(new Label() { Text = "Replace" }, this._txtReplace, 40);
            this.AddButton(this._btnFindNext, "Find next", 10, (s, e) => this.FindNext());
            this.AddButton(this._btnReplace, "Replace", 120, (s, e) => this._tb.ReplaceNext(this._txtFind.Text, this._txtReplace.Text));
            this.AddButton(this._btnReplaceAll, "Replace all", 230, (s, e) => this._tb.ReplaceAll(this._txtFind.Text, this._txtReplace.Text));
            this.AcceptButton = this._btnFindNext;
            // Closing hides the dialog so the editor can show it again.
            this.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            };
        }

        /// <summary>
        /// Shows the dialog with the find text, in find or replace mode.
        /// </summary>
        public void ShowFor(string findText, bool replace)
        {
            if (!string.IsNullOrEmpty(findText))
            {
                this._txtFind.Text = findText;
            }
            this.Text = replace ? "Replace" : "Find";
            this._txtReplace.Enabled = this._btnReplace.Visible = this._btnReplaceAll.Visible = replace;
            this.Show();
            this._txtFind.Focus();
        }

        private void FindNext()
        {
            if (!this._tb.FindNext(this._txtFind.Text))
            {
                MessageBox.Show("Not found.", this.Text);
            }
        }

        private void AddRow(Label label, TextBox box, int top)
        {
            label.SetBounds(10, top + 3, 60, 20);
            box.SetBounds(75, top, 275, 22);
            this.Controls.Add(label);
            this.Controls.Add(box);
        }

        private void AddButton(Button button, string text, int left, EventHandler click)
        {
            button.Text = text;
            button.SetBounds(left, 70, 100, 25);
            button.Click += click;
            this.Controls.Add(button);
        }
    }
}
