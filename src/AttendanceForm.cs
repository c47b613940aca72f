using System;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Takes attendance for a class. The students are the first column of the "Class List" grid
    /// in SourceGrid, each with a tick for present. OK adds one to the "Attended" column of the
    /// record's "Class List" row of each student ticked present.
    /// </summary>
    public class AttendanceForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public CheckedListBox StudentList;
        private Button OkBtn;
        private Button CancelBtn;

        /// <summary>
        /// The on-screen "Class List" grid, set by the caller before the form opens.
        /// </summary>
        public static LJ.Controls.Grid SourceGrid;

        public RecordData record;

        public AttendanceForm()
        {
            InitializeComponent();
        }

        private void AttendanceForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            LoadStudents();
        }

        /// <summary>
        /// Lists every non-empty first cell of the class list, all ticked as present.
        /// </summary>
        public void LoadStudents()
        {
            StudentList.Items.Clear();
            if (SourceGrid == null)
                return;
            for (int r = 0; r < SourceGrid.Rows.Count; r++)
            {
                string name = SourceGrid.GetCell(r, 0);
                if (!string.IsNullOrEmpty(name))
                    StudentList.Items.Add(name, true);
            }
        }

        /// <summary>
        /// Counts the attendance in the record; false when the "Class List" tab has no "Attended"
        /// column or the record is not in the database. The list holds the rows with a student,
        /// in row order.
        /// </summary>
        public bool SaveAttendance()
        {
            int tab, field, i = 0, n;
            if (!Common.FindField("Class List", "Attended", out tab, out field) || !MainForm.myDatabase.Contains(record))
                return false;
            foreach (FieldRows row in record.tab[tab].FSData)
            {
                if (!string.IsNullOrEmpty(row.DisplayFieldData[0]) && StudentList.GetItemChecked(i++))
                {
                    int.TryParse(row.DisplayFieldData[field], out n);
                    row.DisplayFieldData[field] = (n + 1).ToString();
                }
            }
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (!SaveAttendance())
                MessageBox.Show("An Attended column on the Class List tab is needed to record attendance.");
            Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.StudentList = new CheckedListBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            // 
            // StudentList
            // 
            this.StudentList.CheckOnClick = true;
            this.StudentList.Location = new System.Drawing.Point(12, 12);
            this.StudentList.Name = "StudentList";
            this.StudentList.Size = new System.Drawing.Size(300, 330);
            this.StudentList.TabIndex = 1;
            // 
            // OkBtn
            // 
            this.OkBtn.Image = Properties.Resources.check;
            this.OkBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OkBtn.Location = new System.Drawing.Point(100, 352);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(103, 25);
            this.OkBtn.TabIndex = 2;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Image = Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CancelBtn.Location = new System.Drawing.Point(209, 352);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(103, 25);
            this.CancelBtn.TabIndex = 3;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            // 
            // AttendanceForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(324, 389);
            this.Controls.Add(this.StudentList);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttendanceForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Attendance";
            this.Load += new EventHandler(this.AttendanceForm_Load);
            this.ResumeLayout(false);
        }
    }
}
