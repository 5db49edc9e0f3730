using System;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// Lists the variables of the editor's engine with their type and value. The editor keeps one
    /// instance, so closing hides it; each activation reads the variables again.
    /// </summary>
    public class VariableWindow : Form
    {
        /// <summary>
        /// One expression that gives "name \x1f type \x1f value" rows joined by \x1e, for the
        /// scope's names that do not begin with "_".
        /// </summary>
        private const string READ_VARIABLES =
            "'\\x1e'.join(k + '\\x1f' + type(v).__name__ + '\\x1f' + repr(v) for k, v in sorted(globals().items()) if not k.startswith('_'))";

        private PythonEditor _editor;
        private ListView ltvVariables;

        public VariableWindow(PythonEditor editor)
        {
            this._editor = editor;
            this.InitializeComponent();
            // Read again whenever the window is shown or activated.
            this.Activated += (sender, e) => this.RefreshVariables();
            this.VisibleChanged += (sender, e) =>
            {
                if (this.Visible) this.RefreshVariables();
            };
            this.FormClosing += (sender, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            };
        }

        /// <summary>
        /// Read the engine's variables into the list
        /// </summary>
        internal void RefreshVariables()
        {
            var result = this._editor.Python.Execute(READ_VARIABLES);
            if (result == null)
            {
                return;
            }
            if (result.Exception != null)
            {
                this._editor.ReportExecutedResult(result);
                return;
            }
            this.ltvVariables.BeginUpdate();
            this.ltvVariables.Items.Clear();
            if (!string.IsNullOrEmpty(result.Result))
            {
                foreach (string row in result.Result.Split('\x1e'))
                {
                    this.ltvVariables.Items.Add(new ListViewItem(row.Split(new[] { '\x1f' }, 3)));
                }
            }
            this.ltvVariables.EndUpdate();
        }

        private void InitializeComponent()
        {
            this.ltvVariables = new ListView();
            this.SuspendLayout();
            // 
            // ltvVariables
            // 
            this.ltvVariables.Columns.Add("Name", 150);
            this.ltvVariables.Columns.Add("Type", 120);
            this.ltvVariables.Columns.Add("Value", 400);
            this.ltvVariables.Dock = DockStyle.Fill;
            this.ltvVariables.FullRowSelect = true;
            this.ltvVariables.Name = "ltvVariables";
            this.ltvVariables.View = View.Details;
            // 
            // VariableWindow
            // 
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.ltvVariables);
            this.Name = "VariableWindow";
            this.Text = "Variables";
            this.ResumeLayout(false);
        }
    }
}
