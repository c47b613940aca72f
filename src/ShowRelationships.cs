using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Tree of the records linked to and from the current record. Links are "Title (ID)" texts in
    /// "record link" fields and "Linked Item" grid columns; a record is linked when its ID appears
    /// in such a text, as RecordLink_Click matches them.
    /// </summary>
    public class ShowRelationships : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TreeView RelationTree;
        private Button GoBtn;
        private Button CloseBtn;

        /// <summary>
        /// The picked record as a 1-based DataNumber (the caller uses it without conversion); -1
        /// when nothing was picked.
        /// </summary>
        public int goRec = -1;

        public ShowRelationships()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the tree for the current record and shows it modally; goRec is set on return.
        /// </summary>
        public void CreateRelationshipForm()
        {
            BuildTree(MainForm.DataNumber - 1);
            ShowDialog();
        }

        private void ShowRelationships_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Every link text of record rec: record-link fields of description and grid tabs, and
        /// grid columns named "Linked Item".
        /// </summary>
        public static List<string> LinkTexts(int rec)
        {
            List<string> texts = new List<string>();
            RecordData r = MainForm.myDatabase[rec];
            for (int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                TabDefinition def = MainForm.template.TabPages[i];
                if ((def.datatype != "description" && def.datatype != "grid") || r.tab == null || i >= r.tab.Count || r.tab[i].FSData == null)
                    continue;
                for (int f = 0; f < def.FieldNames.Count; f++)
                {
                    if (!"record link".Equals(def.FieldTypes[f].ToLower()) && !"Linked Item".Equals(def.FieldNames[f]))
                        continue;
                    foreach (FieldRows row in r.tab[i].FSData)
                    {
                        if (f < row.DisplayFieldData.Count && !string.IsNullOrEmpty(row.DisplayFieldData[f]))
                            texts.Add(row.DisplayFieldData[f]);
                    }
                }
            }
            return texts;
        }

        /// <summary>
        /// Positions (0-based) of the records that record rec links to.
        /// </summary>
        public static List<int> LinksTo(int rec)
        {
            List<int> result = new List<int>();
            List<string> texts = LinkTexts(rec);
            for (int j = 0; j < MainForm.myDatabase.Count; j++)
            {
                string id = MainForm.myDatabase[j].ID;
                if (j == rec || string.IsNullOrEmpty(id))
                    continue;
                foreach (string t in texts)
                {
                    if (t.Contains(id))
                    {
                        result.Add(j);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Positions (0-based) of the records that link to record rec.
        /// </summary>
        public static List<int> LinkedFrom(int rec)
        {
            List<int> result = new List<int>();
            for (int j = 0; j < MainForm.myDatabase.Count; j++)
            {
                if (j != rec && LinksTo(j).Contains(rec))
                    result.Add(j);
            }
            return result;
        }

        /// <summary>
        /// Root is the record itself, with "Links to" and "Linked from" branches. Record nodes
        /// carry their 0-based position in Tag.
        /// </summary>
        public void BuildTree(int rec)
        {
            RelationTree.Nodes.Clear();
            if (rec < 0 || rec >= MainForm.myDatabase.Count)
                return;
            TreeNode root = RelationTree.Nodes.Add(MainForm.myDatabase[rec].Title);
            root.Tag = rec;
            TreeNode to = root.Nodes.Add("Links to");
            foreach (int j in LinksTo(rec))
                to.Nodes.Add(MainForm.myDatabase[j].Title).Tag = j;
            TreeNode from = root.Nodes.Add("Linked from");
            foreach (int j in LinkedFrom(rec))
                from.Nodes.Add(MainForm.myDatabase[j].Title).Tag = j;
            RelationTree.ExpandAll();
        }

        /// <summary>
        /// Picks the record at 0-based position index and closes the form.
        /// </summary>
        public void SelectRecord(int index)
        {
            goRec = index + 1;
            Close();
        }

        private void GoBtn_Click(object sender, EventArgs e)
        {
            if (RelationTree.SelectedNode != null && RelationTree.SelectedNode.Tag is int)
                SelectRecord((int)RelationTree.SelectedNode.Tag);
        }

        private void RelationTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is int)
                SelectRecord((int)e.Node.Tag);
        }

        private void CloseBtn_Click(object sender, EventArgs e)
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
            this.RelationTree = new TreeView();
            this.GoBtn = new Button();
            this.CloseBtn = new Button();
            this.SuspendLayout();
            // 
            // RelationTree
            // 
            this.RelationTree.Location = new System.Drawing.Point(12, 12);
            this.RelationTree.Name = "RelationTree";
            this.RelationTree.Size = new System.Drawing.Size(400, 350);
            this.RelationTree.TabIndex = 0;
            this.RelationTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.RelationTree_NodeMouseDoubleClick);
            // 
            // GoBtn
            // 
            this.GoBtn.Image = Properties.Resources.check;
            this.GoBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.GoBtn.Location = new System.Drawing.Point(200, 372);
            this.GoBtn.Name = "GoBtn";
            this.GoBtn.Size = new System.Drawing.Size(103, 25);
            this.GoBtn.TabIndex = 1;
            this.GoBtn.Text = "Go To";
            this.GoBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.GoBtn.UseVisualStyleBackColor = true;
            this.GoBtn.Click += new EventHandler(this.GoBtn_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Image = Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CloseBtn.Location = new System.Drawing.Point(309, 372);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(103, 25);
            this.CloseBtn.TabIndex = 2;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            // 
            // ShowRelationships
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(424, 408);
            this.Controls.Add(this.RelationTree);
            this.Controls.Add(this.GoBtn);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowRelationships";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Relationships";
            this.Load += new EventHandler(this.ShowRelationships_Load);
            this.ResumeLayout(false);
        }
    }
}
