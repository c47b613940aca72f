using System.Linq;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Data.OleDb;
using DevExpress.XtraTreeList.Nodes;



namespace DB
{
    public partial class MainForm: System.Windows.Forms.Form
    {
        private void DataListMenuItem_Click(object sender, EventArgs e)
        {

            DataListForm dataListForm=new DataListForm();
            dataListForm.main =this;
            CenterForm(dataListForm);
            dataListForm.ShowDialog();
        }


        private void cbox_DoubleClick(object sender, EventArgs e)
        {
            // The list box name carries the tab index, so the box always belongs to the selected
            // tab.
            MyListBox cbox = GetMyListBox("checklist"+RecordBook.SelectedIndex.ToString(),null);
            if (cbox.SelectedIndex < 0)
            {
                return;
            }

            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            // Item i of the list box is taken as FieldNames[i], so the list must keep the order of
            // the template's fields.
            string fieldName = tabDef.FieldNames[cbox.SelectedIndex];
            // On Cancel, neither the template nor the list changes.
            if (ShowInputDialog("Enter name", ref fieldName) != DialogResult.OK) return;
            tabDef.FieldNames[cbox.SelectedIndex]=fieldName;
            // Mono keeps an item's tick with the item object, so the new name is ticked again.
            bool ticked = cbox.GetItemChecked(cbox.SelectedIndex);
            cbox.Items[cbox.SelectedIndex] = fieldName;
            cbox.SetItemChecked(cbox.SelectedIndex, ticked);
        }


        private void MainForm_Leave(object sender, EventArgs e)
        {
            // The current record is saved whenever focus leaves the main form.
            SaveRecord(DataNumber);
        }

        /// <summary>
        /// Steps a capture slot through three columns. With formWidth 1000 and formHeight 600 the
        /// slots run (0,0), (1200,0), (600,600), (0,1200), (1200,1200), (600,1800). The third
        /// column's left comes from the height, not the width.
        /// </summary>
        private void RectangleLayout(int formWidth, int formHeight, ref int left, ref int top)
        {
            if (left == 0)
            {
                left =(int)(formWidth*1.2);
            }
            else if (left == (int)(formWidth * 1.2))
            {
                left = (top + formHeight) % (formHeight*2);
                top = top + formHeight;
            }
            else {
                left=0;
                top = top + formHeight;
            }
        }
        /// <summary>
        /// This removes every whitespace character, inside the string too, so "3-Main Tab" becomes
        /// "3-MainTab".
        /// </summary>
        public static string RemoveWhitespace(string input)
        {
            return new string(input.ToCharArray()
                .Where(c => !Char.IsWhiteSpace(c))
                .ToArray());
        }

        
        private void takeScreenshotsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Record 1 is shown first, and the barcode capture below reads myDatabase[DataNumber -
            // 1].
            DataNumber = 1;
            DisplayRecord(DataNumber);
            int s= 1;
            // The path starts with a backslash, so GetFullPath roots it at the current drive, not
            // the working folder.
            string save_folder = Path.GetFullPath("\\SolvaRo\\Ebay\\ScreenShots\\" + template.ApplicationName + "");
            if (!Directory.Exists(save_folder))
            {
                Directory.CreateDirectory(save_folder);
            }

            DirectoryInfo directory = new DirectoryInfo(save_folder);
            // Every file already in the folder is deleted before the new captures.
            foreach (FileInfo file in directory.GetFiles()) file.Delete();
          
            string name= template.ApplicationName.Replace("Tracker Ten For ", "");
            int delay=3000;
            int formHeight=this.Height-100;
            int left=0,top=0;
            // The canvas holds three columns of slots. Its height is formHeight times the
            // truncated (tabs + 3.1) / 1.5, so with 5 tabs it is 8.1 / 1.5 = 5.4, giving 5 rows.
            Bitmap resultimage=new Bitmap(Width*3-100, formHeight* (int)(((float)RecordBook.TabPages.Count+3.1)/((float)1.5)));
            for (int k = 0; k < RecordBook.TabPages.Count; k++)
            {
                RecordBook.SelectedTab = RecordBook.TabPages[k];
                // Refresh paints the tab now. Sleep blocks the UI thread, so no paint messages run
                // during the wait.
                this.Refresh();
                Thread.Sleep(delay);
                // The number s in front of each name keeps the files in capture order.
                Common.SaveMainScreenshot(this,RemoveWhitespace(s.ToString()+"-"+name + RecordBook.TabPages[k].Text), resultimage, left,top,save_folder);
                s++;
                RectangleLayout(Width,formHeight,ref left,ref top);
            }

            RecordBook.SelectedTab = RecordBook.TabPages[0];
            var g = new GraphForm();
            g.Width = Width;
            g.Height = Height;
            g.Show();

            Thread.Sleep(delay);
            TreeListNode focusedNode = g.Categories.FocusedNode;

            g.CreateDistributionChart(focusedNode);

            g.Refresh();

            Thread.Sleep(delay);
            Common.SaveMainScreenshot(g, RemoveWhitespace(s.ToString() + "-" + name + "Graph"), resultimage, left, top, save_folder);
            s++;
            g.Close();
            // The slot is advanced here for the image report. The barcode's slot advances only
            // inside its branch.
            RectangleLayout(Width, formHeight, ref left, ref top);
            
            ImageReportSetupForm imageReportForm = new ImageReportSetupForm();
            imageReportForm.Show();
            imageReportForm.Refresh();
            Thread.Sleep(delay);
            Common.SaveMainScreenshot(imageReportForm, RemoveWhitespace(s.ToString() + "-" + name + "ImageReport"), resultimage, left , top , save_folder);
            s++;
            imageReportForm.Close();

            int rowidx=0, fieldIdx=0;
            // The barcode shot is taken only when the template has a barcode field; rowidx and
            // fieldIdx locate it.
            if (Common.FindFieldDefinition("barcode", out rowidx, out fieldIdx) == true)
            {
                RectangleLayout(Width, formHeight, ref left, ref top);

                var vb = new ViewBarcodeForm();
                vb.StartPosition = FormStartPosition.CenterParent;
                
                RecordData rec = myDatabase[DataNumber - 1];

                vb.Barcode = rec.tab[rowidx].FSData[0].DisplayFieldData[fieldIdx];
                vb.rec = rec;
                vb.Show();
                vb.Refresh();

                Thread.Sleep(delay);
                Common.SaveMainScreenshot(vb, RemoveWhitespace(s.ToString() + "-" + name + "Barcode"), resultimage, left, top, save_folder);
                s++;
                vb.Close();
            }
            // The combined image takes the number after the last single capture.
            resultimage.Save(Path.Combine(save_folder, RemoveWhitespace(s.ToString() + "-" + name + "screens.png")), System.Drawing.Imaging.ImageFormat.Png);
            resultimage.Dispose();
        }


        private void createDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Random random = new Random();

            for (int i = 0; i < 10; i++)
            {
                // Each of the ten passes creates a record, fills fields of the current record and
                // saves it at DataNumber.
                tbCreateRecord_Click(sender, e);
                for(int k=0; k< template.TabPages.Count; k++)
                {
                    TabDefinition tabpage = template.TabPages[k];
                    if (tabpage.datatype == "description")
                    {
                        for (int j = 0; j < tabpage.Fields.Count; j++)
                        {
                            if (tabpage.FieldTypes[j].ToLower() == "url" || 
                                tabpage.FieldTypes[j].ToLower() == "multiline" || 
                                tabpage.FieldTypes[j].ToLower() == "auto number" ||
                                tabpage.FieldTypes[j].ToLower() == "money" ||
                                tabpage.FieldTypes[j].ToLower() == "number" ||
                                tabpage.FieldTypes[j].ToLower() == "quantity" )
                            {
                                TextBox tb = (TextBox)tabpage.Fields[j];
                            }

                            else if (tabpage.FieldTypes[j].ToLower() == "date" )
                            {
                                DateTimePicker dp = (DateTimePicker)tabpage.Fields[j];
                            }
                            else if (tabpage.FieldTypes[j].ToLower() == "barcode")
                            {
                              
                                TextBox tb = (TextBox)tabpage.Fields[j];
                                // Next's upper bound is exclusive, so the code ranges from 0 to
                                // 99999998.
                                tb.Text=random.Next(0, 99999999).ToString();
                            }
                            else if (tabpage.FieldTypes[j].ToLower() == "button")
                            {
                              
                            }
                            else if (tabpage.FieldTypes[j].ToLower() == "menu")
                            {
                                TextBox tb = (TextBox)tabpage.Fields[j];
                                string[] menuText = tabpage.FieldChoices[j].Split('\n');
                                // Lines that start with a tab are sub-choices, so only top-level
                                // choices are picked.
                                menuText = menuText.Where(x => !x.StartsWith("\t")).ToArray();
                                if (menuText.Length > 1)
                                {
                                    RecordData rec= myDatabase[DataNumber - 1];
                                    // Only the first five top-level choices can be picked. With 8
                                    // choices, the index is 0 to 4.
                                    int ti=random.Next(0, Math.Min(menuText.Length,5));
                                    // Trim removes the '\r' left from splitting "\r\n" text on
                                    // '\n'. The display and hidden values get the same text.
                                    rec.tab[k].FSData[0].DisplayFieldData[j] = menuText[ti].Trim();
                                    rec.tab[k].FSData[0].HiddenFieldData[j]    = menuText[ti].Trim();
                                   
                                }
                            }
                            else
                            {
                                TextBox tb = (TextBox)tabpage.Fields[j];
                            }
                        }
                    }
                }
                SaveRecord(DataNumber);
            }
        }

        private void calculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Calculator.formCalculator calc = new Calculator.formCalculator();
            calc.ShowDialog();
        }

        private void PublishMenu_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult= System.Windows.Forms.MessageBox.Show("Please contact us for web publishing options.",
                "Web Publishing", MessageBoxButtons.OK);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
