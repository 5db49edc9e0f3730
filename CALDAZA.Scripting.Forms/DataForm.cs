/*
 * Shows name and data string pairs in a read-only, always-on-top grid window, with one shared
 * instance handed out by Current. A dictionary maps each name to its grid row, so Get and Set read
 * and write that row's Data cell directly instead of searching the grid. Rows are appended by Add
 * and otherwise only have their Data cell changed.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    public class DataForm : Form
    {
        private static DataForm s_form;

        /// <summary>
        /// Each value is a row owned by grdData, so a name's dictionary entry and its grid row must
        /// be created together, as Add does.
        /// </summary>
        private ConcurrentDictionary<string, DataGridViewRow> _table;

        /// <summary>
        /// Values are the grid column indexes, so their order must match the columns passed to
        /// AddRange.
        /// </summary>
        private enum EColumnIndex
        {
            Name,
            Data
        }

        public static DataForm Current
        {
            get
            {
                if (s_form == null)
                {
                    s_form = new DataForm();
                    // Cancelling a user's close and hiding keeps this one instance, its rows and
                    // its values alive for the next Show. Application exit or shutdown closes it.
                    s_form.FormClosing += (sender, e) =>
                    {
                        if (e.CloseReason != CloseReason.UserClosing)
                            return;
                        (sender as Form)?.Hide();
                        e.Cancel = true;
                    };
                }
                return s_form;
            }
        }

        /// <summary>
        /// Writing form["x"] = "1" inserts a row for x the first time and overwrites its Data cell
        /// afterwards; reading an unknown name yields null.
        /// </summary>
        public string this[string name]
        {
            get { return Get(name); }
            set { Set(name, value); }
        }

        public DataForm()
        {
            InitializeComponent();
            _table = new ConcurrentDictionary<string, DataGridViewRow>();
        }

        public bool Add(string name, string data)
        {
            // Add and Set fall back on each other, so either call inserts or updates by name.
            if (_table.ContainsKey(name))
                return Set(name, data);

            // Rows.Add with no arguments appends an empty row and returns its index, for example 0
            // on the first call, and the cells are filled afterwards.
            DataGridViewRow row = grdData.Rows[grdData.Rows.Add()];
            row.Cells[(int) EColumnIndex.Name].Value = name;
            row.Cells[(int) EColumnIndex.Data].Value = data;
            // The result tells whether the dictionary accepted the name.
            return _table.TryAdd(name, row);
        }

        public string Get(string name)
        {
            // Null means either an unknown name or a cell holding no string.
            if (_table.ContainsKey(name) == false)
                return null;
            return _table[name].Cells[(int) EColumnIndex.Data].Value as string;
        }

        public bool Set(string name, string data)
        {
            if (_table.ContainsKey(name) == false)
                return Add(name, data);
            _table[name].Cells[(int) EColumnIndex.Data].Value = data;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        private DataGridView grdData;
        private DataGridViewTextBoxColumn clmName;
        private DataGridViewTextBoxColumn clmData;

        /// <summary>
        /// The grid fills the form and forbids user-added or user-deleted rows, so its rows come
        /// only from Add.
        /// </summary>
        private void InitializeComponent()
        {
            grdData = new DataGridView();
            clmName = new DataGridViewTextBoxColumn();
            clmData = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)grdData).BeginInit();
            SuspendLayout();
            // 
            // grdData
            // 
            grdData.AllowUserToAddRows = false;
            grdData.AllowUserToDeleteRows = false;
            grdData.AllowUserToOrderColumns = true;
            grdData.BackgroundColor = System.Drawing.Color.Gainsboro;
            grdData.BorderStyle = BorderStyle.None;
            grdData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdData.Columns.AddRange(new DataGridViewColumn[] { clmName, clmData });
            grdData.Dock = DockStyle.Fill;
            grdData.Location = new System.Drawing.Point(0, 0);
            grdData.Name = "grdData";
            grdData.ReadOnly = true;
            grdData.RowHeadersWidth = 51;
            grdData.RowTemplate.Height = 29;
            grdData.Size = new System.Drawing.Size(482, 364);
            grdData.TabIndex = 0;
            // 
            // clmName
            // 
            clmName.HeaderText = "Name";
            clmName.MinimumWidth = 6;
            clmName.Name = "clmName";
            clmName.ReadOnly = true;
            clmName.Width = 200;
            // 
            // clmData
            // 
            clmData.HeaderText = "Data";
            clmData.MinimumWidth = 6;
            clmData.Name = "clmData";
            clmData.ReadOnly = true;
            clmData.Width = 200;
            // 
            // DataForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(482, 364);
            Controls.Add(grdData);
            Name = "DataForm";
            Text = "Data Form";
            TopMost = true;
            ((ISupportInitialize)grdData).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
