using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Takes attendance for a class. The students are the first column of the "Class List" grid
    /// in SourceGrid, each with a tick for present. OK appends one line per student to the
    /// record's "Attendance" grid tab: date, student, then "Present" or "Absent".
    /// </summary>
    public class AttendanceForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label dateLabel;
        public DateTimePicker DateBox;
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
            DateBox.CustomFormat = MainForm.DateFormat;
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
        /// Appends the attendance for date to the record; false when the template has no
        /// "Attendance" tab or the record is not in the database.
        /// </summary>
        public bool SaveAttendance(string date)
        {
            int tab;
            int rec = MainForm.myDatabase.IndexOf(record);
            if (!Common.FindTab("Attendance", out tab) || rec == -1)
                return false;
            for (int i = 0; i < StudentList.Items.Count; i++)
            {
                List<string> values = new List<string>();
                values.Add(date);
                values.Add(StudentList.Items[i].ToString());
                values.Add(StudentList.GetItemChecked(i) ? "Present" : "Absent");
                Common.AddGridLine("Attendance", rec, values);
            }
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (!SaveAttendance(DateBox.Text))
                MessageBox.Show("An Attendance tab is needed to record attendance.");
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
            this.dateLabel = new Label();
            this.DateBox = new DateTimePicker();
            this.StudentList = new CheckedListBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            // 
            // dateLabel
            // 
            this.dateLabel.Location = new System.Drawing.Point(12, 15);
            this.dateLabel.Size = new System.Drawing.Size(60, 20);
            this.dateLabel.Text = "Date";
            // 
            // DateBox
            // 
            this.DateBox.Format = DateTimePickerFormat.Custom;
            this.DateBox.Location = new System.Drawing.Point(75, 12);
            this.DateBox.Name = "DateBox";
            this.DateBox.Size = new System.Drawing.Size(200, 20);
            this.DateBox.TabIndex = 0;
            // 
            // StudentList
            // 
            this.StudentList.CheckOnClick = true;
            this.StudentList.Location = new System.Drawing.Point(12, 42);
            this.StudentList.Name = "StudentList";
            this.StudentList.Size = new System.Drawing.Size(300, 300);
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
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.DateBox);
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
