/*
 * Manages the file attachments on a record's image tabs and the buttons that open the program's
 * other windows. Files are added by drag-and-drop or through SelectImageDialog, and each
 * attachment is copied into ImagePath. Each grid row on the current tab matches, by index, one
 * FSData entry in the current record's TabData. In that entry's DisplayFieldData, slot 4 holds the
 * copied file's path and slot 7 holds the image ID. Every handler uses the same shared state:
 * DataNumber is a 1-based index into myDatabase, RecordBook.SelectedIndex picks the tab, and
 * controls are found by a name ending in that index. Data-changing handlers call SaveRecord first
 * and call DisplayRecord or DisplayImage afterward.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraPdfViewer;
using LJ.Controls;

namespace DB
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Accepts every drag as a copy; files with unsupported extensions are filtered out later,
		/// when they are dropped.
		/// </summary>
		private void image_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		/// <summary>
		/// Both lists must be empty on entry, because eight blank slots are appended and then
		/// written by index 0 to 7. The slots hold: 0 the timestamp, 1 the file name without
		/// extension, 4 the copied path, 5 the extension, 6 the source path and 7 the image ID.
		/// Slots 2 and 3 stay blank, and every hidden slot stays blank.
		/// </summary>
		private void AddDraggedImage(List<string> FieldValues,List<string> HiddenFieldValues, string FilePath, string ID, string ImageID)
		{
			for (int i = 0; i < 8; i++)
			{
				FieldValues.Add("");
				HiddenFieldValues.Add("");
			}
			FieldValues[0] = DateTime.Now.ToString();
			FieldValues[1] = Path.GetFileNameWithoutExtension(FilePath);
			FieldValues[2] = "";
			FieldValues[3] = "";
			FieldValues[6] = FilePath;

			// For example, ImagePath "C:\Img", ID "12", ImageID "3" and the file "photo.JPG" give
			// "C:\Img\12-3.JPG".
			string path = ImagePath + "\\" + ID + "-" + ImageID + Path.GetExtension(FilePath);
			// File.Copy without the overwrite flag throws if the target exists, so any stale copy
			// with the same name is removed first.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Copy(FilePath, path);
			FieldValues[4] = path;
			FieldValues[5] = Path.GetExtension(FilePath);
			FieldValues[7] = ImageID;
		}
		private void image_DragDrop(object sender, DragEventArgs e)
		{
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			// DataNumber is 1-based, so the current record is at index DataNumber - 1.
			RecordData record = myDatabase[DataNumber - 1];
			TabData td = record.tab[RecordBook.SelectedIndex];
			Grid imageGrid = (Grid)GetControlByName(RecordBook, "grid" + RecordBook.SelectedIndex.ToString());
			// The same FieldRows variable carries each accepted file's lists, so after the loop it
			// holds the last file added, and that file is the one displayed.
			FieldRows fr = new FieldRows();
			// GetData returns null for drops that are not files, which add nothing.
			foreach (string filename in e.Data.GetData(DataFormats.FileDrop) as string[] ?? new string[0])
			{
				if (IsMedia(Path.GetExtension(filename)) || IsImage(Path.GetExtension(filename)) || IsDoc(Path.GetExtension(filename)))
				{
					if (isRegistered==false)
					{
						// Unregistered copies stop once the grid has three rows. For example,
						// dropping five files on an empty grid adds three, then returns at the
						// fourth and skips the final display.
						if (imageGrid.Rows.Count > 2)
						{
							System.Windows.Forms.MessageBox.Show("The trial edition is limited to a maximum of 3 images per record.");
							return;
						}
					}
					// The ID is reserved before the row is added to FSData, so it cannot collide
					// with the new row itself.
					int imageid = NewImageID(td);
					RecordBook.TabPages[RecordBook.SelectedIndex].Tag = imageGrid.Rows.Count - 1;
					fr.DisplayFieldData = new List<string>();
					fr.HiddenFieldData = new List<string>();
					AddDraggedImage(fr.DisplayFieldData, fr.HiddenFieldData, filename, record.ID, imageid.ToString());
					// Pads the eight slots from AddDraggedImage to the tab's field count.
					for (int k = fr.DisplayFieldData.Count; k < tabdef.FieldNames.Count; k++)
					{
						fr.DisplayFieldData.Add("");
						fr.HiddenFieldData.Add("");
					}
					td.FSData.Add(fr);
					imageGrid.AppendRow();
					// The new last row becomes the selection. Grid columns 0 and 1 show slot 1
					// (the file name) and slot 2 (blank).
					SetTabTag(imageGrid.Rows.Count - 1,-1);
					imageGrid.MarkRow(imageGrid.Rows.Count - 1);
					imageGrid.SetCell(imageGrid.Rows.Count - 1, 0, fr.DisplayFieldData[1]);
					imageGrid.SetCell(imageGrid.Rows.Count - 1, 1, fr.DisplayFieldData[2]);
				}
				
			}
			// DisplayFieldData is still null when no dropped file passed the extension test, so
			// nothing is shown.
			if (fr.DisplayFieldData != null && fr.DisplayFieldData.Count > 0)
			{
				DisplayImage(fr.DisplayFieldData[4]);
			}
		}
		/// <summary>
		/// Finds the smallest positive integer not used as an image ID in any row's slot 7. Each
		/// match bumps the candidate and forces another full pass. For IDs {2,1}, pass one raises 1
		/// to 2, pass two raises 2 to 3, and pass three finds no match, so it returns 3. Every row
		/// needs at least eight slots. Convert.ToInt32 throws on non-numeric or empty text, while a
		/// null slot counts as 0.
		/// </summary>
		public int NewImageID(TabData tb)
		{
            int newimageid = 1;
            bool needtocheck = true;
            while (needtocheck)
            {
                needtocheck = false;
                for (int i = 0; i < tb.FSData.Count; i++)
                {
                    if (Convert.ToInt32(tb.FSData[i].DisplayFieldData[7]) == newimageid)
                    {
                        needtocheck = true;
                        newimageid++;
                    }
                }
            }
			return newimageid;
		}
		private void ImageGridAddRowBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			int i;
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			RecordData record = myDatabase[DataNumber - 1];
			TabData td = record.tab[RecordBook.SelectedIndex];
			Grid imageGrid = (Grid)GetControlByName(RecordBook, "grid" + RecordBook.SelectedIndex.ToString());


			// This uses the same three-image limit as the drop handler; it is checked before the
			// dialog opens.
			if (isRegistered==false)
			{
				if (imageGrid.Rows.Count > 2)
				{
					System.Windows.Forms.MessageBox.Show("The trial edition is limited to a maximum of 3 images per record.");
					return;
				}
			}
			int imageid = NewImageID(td);

            SelectImageDialog siDialog = new SelectImageDialog();
			// The dialog's inputs and outputs pass through static members of SelectImageDialog.
			// They are set before ShowDialog and read back after it closes.
			SelectImageDialog.ID = record.ID;
			SelectImageDialog.FieldNames = new List<string>();
			SelectImageDialog.FieldTypes = new List<string>();
			SelectImageDialog.FieldValues = new List<string>();
			SelectImageDialog.FieldChoices = new List<string>();
			SelectImageDialog.FSHiddenData = new List<string>();
			SelectImageDialog.FieldUpdate = new List<string>();
			SelectImageDialog.FieldUpdateFunction = new List<string>();
			SelectImageDialog.ImageID = imageid.ToString ();
			// There is one entry per field of the tab definition. Values and hidden data start
			// blank, while names, types, choices and update settings come from the template.
			for (i = 0; i < tabdef.FieldNames.Count; i++)
			{
				SelectImageDialog.FieldNames.Add(tabdef.FieldNames[i]);
				SelectImageDialog.FieldTypes.Add(tabdef.FieldTypes[i]);
				SelectImageDialog.FieldChoices.Add(tabdef.FieldChoices[i]);
				SelectImageDialog.FieldValues.Add("");
				SelectImageDialog.FSHiddenData.Add("");
				SelectImageDialog.FieldUpdate.Add(tabdef.FieldUpdate[i]);
				SelectImageDialog.FieldUpdateFunction.Add(tabdef.FieldUpdateFunction[i]);
			}
			CenterForm(siDialog);
			siDialog.ShowDialog();
			// The grid row, the FSData entry and the template changes are applied only when the
			// static save flag is set; otherwise the reserved ID is simply not used.
			if (SelectImageDialog.save)
			{
				imageGrid.AppendRow();
				RecordBook.TabPages[RecordBook.SelectedIndex].Tag = imageGrid.Rows.Count - 1;
				FieldRows fr = new FieldRows();
				fr.DisplayFieldData = new List<string>();
				fr.HiddenFieldData = new List<string>();
				// The template's field lists are rebuilt from the dialog's lists, so field
				// definitions changed in the dialog replace the template's. The loop indexes every
				// dialog list by FieldValues.Count, so those lists must be at least that long.
				tabdef.FieldNames.Clear();
				tabdef.FieldTypes.Clear();
				tabdef.FieldChoices.Clear();
				tabdef.FieldUpdate.Clear();
				tabdef.FieldUpdateFunction.Clear();
				for (i = 0; i < SelectImageDialog.FieldValues.Count; i++)
				{
					fr.DisplayFieldData.Add(SelectImageDialog.FieldValues[i]);
					fr.HiddenFieldData.Add(SelectImageDialog.FSHiddenData[i]);
					tabdef.FieldNames.Add(SelectImageDialog.FieldNames[i]);
					tabdef.FieldTypes.Add(SelectImageDialog.FieldTypes[i]);
					tabdef.FieldChoices.Add(SelectImageDialog.FieldChoices[i]);
					tabdef.FieldUpdate.Add(SelectImageDialog.FieldUpdate[i]);
					tabdef.FieldUpdateFunction.Add(SelectImageDialog.FieldUpdateFunction[i]);
				}
				td.FSData.Add(fr);
                // Slot 7 is forced to the ID reserved earlier, whatever the dialog returned. This
                // needs at least eight fields.
                fr.DisplayFieldData[7]=imageid.ToString ();
				SetTabTag(imageGrid.Rows.Count - 1,-1);
				imageGrid.MarkRow(imageGrid.Rows.Count - 1);
				DisplayImage(fr.DisplayFieldData[4]);
				imageGrid.SetCell(imageGrid.Rows.Count - 1, 0, fr.DisplayFieldData[1]);
				imageGrid.SetCell(imageGrid.Rows.Count - 1, 1, fr.DisplayFieldData[2]);
			}
			record.tab[RecordBook.SelectedIndex] = td;
		}
		private void AutoSizeUpdate_Click(object sender, EventArgs e)
		{
			// The setting is saved and the record redrawn, so SetImage scales or skips the current
			// picture under the new value.
			autosizeImage = ((CheckBox)sender).Checked;
			SaveSettings();
			DisplayRecord(DataNumber);
		}
		/// <summary>
		/// Edits the selected row through the same static dialog channel used for adding. On save
		/// it replaces both the row's data and the template's field lists.
		/// </summary>
		private void EditImageGridBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			int i;
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			TabData td = myDatabase[DataNumber - 1].tab[RecordBook.SelectedIndex];
			Grid imageGrid = (Grid)GetControlByName(RecordBook, "grid" + RecordBook.SelectedIndex.ToString());
			if (imageGrid.Rows.Count == 0)
			{
				return;
			}

			if (imageGrid.ActivateCell == null)
			{
				return;
			}

			// A negative tab tag means no row is selected. A tag beyond the grid's end is clamped
			// to the last row.
			int row = GetTabTag();
			if (row < 0)
			{
				return;
			}
			if (row > imageGrid.Rows.Count-1)
			{
				row = imageGrid.Rows.Count - 1;
			}
            SelectImageDialog siDialog = new SelectImageDialog();
			SelectImageDialog.FieldNames = new List<string>();
			SelectImageDialog.FieldTypes = new List<string>();
			SelectImageDialog.FieldValues = new List<string>();
			SelectImageDialog.FieldChoices = new List<string>();
			SelectImageDialog.FSHiddenData = new List<string>();
			SelectImageDialog.FieldUpdate = new List<string>();
			SelectImageDialog.FieldUpdateFunction = new List<string>();
			for (i = 0; i < tabdef.FieldNames.Count; i++)
			{
				SelectImageDialog.FieldNames.Add(tabdef.FieldNames[i]);
				SelectImageDialog.FieldTypes.Add(tabdef.FieldTypes[i]);
				SelectImageDialog.FieldChoices.Add(tabdef.FieldChoices[i]);
				SelectImageDialog.FieldValues.Add(td.FSData[row].DisplayFieldData[i]);
				SelectImageDialog.FSHiddenData.Add(td.FSData[row].HiddenFieldData[i]);
				SelectImageDialog.FieldUpdate.Add(tabdef.FieldUpdate[i]);
				SelectImageDialog.FieldUpdateFunction.Add(tabdef.FieldUpdateFunction[i]);
				// The ID is taken from the row being edited, so the dialog keeps working on the
				// existing ID.
				SelectImageDialog.ImageID = td.FSData[row].DisplayFieldData[7];
			}
			CenterForm(siDialog);
			siDialog.ShowDialog();
			if (SelectImageDialog.save)
			{
				FieldRows fr = new FieldRows();
				fr.DisplayFieldData = new List<string>();
				fr.HiddenFieldData = new List<string>();
				tabdef.FieldNames.Clear();
				tabdef.FieldTypes.Clear();
				tabdef.FieldChoices.Clear();
				tabdef.FieldUpdate.Clear();
				tabdef.FieldUpdateFunction.Clear();
				for (i = 0; i < SelectImageDialog.FieldValues.Count; i++)
				{
					fr.DisplayFieldData.Add(SelectImageDialog.FieldValues[i]);
					fr.HiddenFieldData.Add(SelectImageDialog.FSHiddenData[i]);
					tabdef.FieldNames.Add(SelectImageDialog.FieldNames[i]);
					tabdef.FieldTypes.Add(SelectImageDialog.FieldTypes[i]);
					tabdef.FieldChoices.Add(SelectImageDialog.FieldChoices[i]);
					tabdef.FieldUpdate.Add(SelectImageDialog.FieldUpdate[i]);
					tabdef.FieldUpdateFunction.Add(SelectImageDialog.FieldUpdateFunction[i]);
				}
				// The whole FieldRows is replaced by a new object built from the dialog's values.
				td.FSData[row] = fr;
				DisplayImage(fr.DisplayFieldData[4]);
			}
			// The record is redrawn even after a cancel, so the grid reflects the stored data.
			DisplayRecord(DataNumber);
		}
		/// <summary>
		/// Scales by the smaller of the two canvas-to-image ratios, so the result fits inside the
		/// canvas and keeps its aspect ratio; small images are enlarged. For example, 800x600 in
		/// 400x400 gives ratios 0.5 and 0.667, so the size is 400x300. A zero original size gives
		/// an infinite or NaN product, which Convert.ToInt32 rejects with OverflowException.
		/// </summary>
		public static Size GenerateImageDimensions(int originalWidth, int originalHeight, int canvasWidth, int canvasHeight)
		{
			double ratioWidth = (double)canvasWidth / (double)originalWidth;
			double ratioHeight = (double)canvasHeight / (double)originalHeight;
			double ratio = ratioWidth < ratioHeight ? ratioWidth : ratioHeight;
			int newHeight = Convert.ToInt32(originalHeight * ratio);
			int newWidth = Convert.ToInt32(originalWidth * ratio);
			return new Size(newWidth, newHeight);
		}
		/// <summary>
		/// Does nothing when autosizing is off. Otherwise it replaces the picture with a copy
		/// scaled to fit the box and centres it. Any exception, such as a null Image, is swallowed
		/// and leaves the picture as it was loaded.
		/// </summary>
		private void SetImage(PictureBox pb)
		{
			if (autosizeImage == false)
			{
				return;
			}
			try
			{
				Image imgFromFile = pb.Image;
				Size size = GenerateImageDimensions(imgFromFile.Width, imgFromFile.Height, pb.Width, pb.Height);
				// This Bitmap constructor draws the source image resized to the given width and
				// height.
				Bitmap bmpLoaded = new Bitmap(imgFromFile, size.Width, size.Height);
				// Made on the scaled copy: an indexed image such as a gif gives no Graphics.
				using (Graphics g = Graphics.FromImage(bmpLoaded)) g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				pb.Image = null;
				pb.SizeMode = PictureBoxSizeMode.CenterImage;
				pb.Image = bmpLoaded;
			}
			catch (Exception)
			{
			}

		}
		/// <summary>
		/// Disposes the shown picture before detaching it, then hides the PDF viewer and shows the
		/// picture box. The catch path applies the same visibility, so the picture box ends up
		/// visible even if disposal throws.
		/// </summary>
		private void ClearImage()
		{
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			PictureBox pb = (PictureBox)GetControlByName(RecordBook, "picture" + RecordBook.SelectedIndex.ToString());
			PdfViewer pdfviewer = (PdfViewer)GetControlByName(RecordBook, "pdfviewer" + RecordBook.SelectedIndex.ToString());
			try
			{
				if (pb!=null && pb.Image != null)
				{
					pb.Image.Dispose();
					pb.Image = null;
				}
				if (pdfviewer!=null)
				{
					pdfviewer.Visible = false;
				}
				if (pb!=null)
				{
					pb.Visible = true;
				}
				
			}
			catch
			{
				if (pdfviewer!=null)
				{
					pdfviewer.Visible = false;
				}
				if (pb!=null)
				{
					pb.Visible = true;
				}
				
			}
		}
		/// <summary>
		/// Picks the viewer by file extension and shows only that viewer. The ".pdf" test is an
		/// exact string match, so other spellings go on to the IsMedia test and then to the image
		/// branch.
		/// </summary>
		private void RenderImage(string path)
		{
			PictureBox pb = (PictureBox)GetControlByName(RecordBook, "picture" + RecordBook.SelectedIndex.ToString());
			PdfViewer pdfviewer = (PdfViewer)GetControlByName(RecordBook, "pdfviewer" + RecordBook.SelectedIndex.ToString());
			AxWMPLib.AxWindowsMediaPlayer videoplayer = (AxWMPLib.AxWindowsMediaPlayer)GetControlByName(RecordBook, "videoplayer" + RecordBook.SelectedIndex.ToString());
            if (System.IO.Path.GetExtension(path) == ".pdf")
            {
                pb.Visible = false;
                videoplayer.Visible = false;
                // Playback is stopped when switching away from the media player, in both the PDF
                // and image branches.
                StopVideo(RecordBook.SelectedIndex);
                pdfviewer.Visible = true;
                pdfviewer.LoadDocument(path);
            }
            else if (IsMedia(System.IO.Path.GetExtension(path)))
            {
                pb.Visible = false;
                pdfviewer.Visible = false;
                videoplayer.Visible = true;
                videoplayer.URL = path;
                videoplayer.Dock = DockStyle.Fill;
            }
            else // image
            {
                pb.Visible = true;
                videoplayer.Visible = false;
                pdfviewer.Visible = false;
				StopVideo(RecordBook.SelectedIndex);
                // FileShare.ReadWrite lets the file open even while another process has it open
                // for writing. The bytes are copied into memory before decoding, so the file
                // handle is released when this block ends.
                using (FileStream stream = new FileStream(path, FileMode.Open,
                          FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, (int)stream.Length);
                    using (MemoryStream memoryStream = new MemoryStream(buffer))
                    {
                        pb.Image = Image.FromStream(memoryStream);
                    }
                }
                // Scaling happens only after the image is loaded, because SetImage measures
                // pb.Image.
                SetImage(pb);
            }
		}

		/// <summary>
		/// Shows the file if it exists and otherwise clears the display. If rendering throws, for
		/// example on unreadable image data, the PDF viewer is hidden and the picture box shown.
		/// </summary>
		private void DisplayImage(string path)
		{
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			PictureBox pb = (PictureBox)GetControlByName(RecordBook, "picture" + RecordBook.SelectedIndex.ToString());
			PdfViewer pdfviewer = (PdfViewer)GetControlByName(RecordBook, "pdfviewer" + RecordBook.SelectedIndex.ToString());
			try
			{
				if (File.Exists(path))
				{
					RenderImage(path);
				}
				else
				{
					ClearImage();
					pdfviewer.Visible = false;
					pb.Visible = true;
				}

			}
			catch
			{
				pdfviewer.Visible = false;
				pb.Visible = true;
			}
		}
		private void ImageGrid_CellChange(object sender, EventArgs e)
		{
			Grid grid = (Grid)sender;
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			TabData td = myDatabase[DataNumber - 1].tab[RecordBook.SelectedIndex];
			// The clicked row is marked and stored before the bounds check. A negative row then
			// returns before FSData is indexed, which relies on grid rows and FSData entries
			// sharing indices.
			grid.MarkRow(grid.ActivateCell.row);
			int rownumber = grid.ActivateCell.row;
			SetTabTag(grid.ActivateCell.row,-1);
			if (rownumber < 0)
			{
				return;
			}
			string filename = td.FSData[rownumber].DisplayFieldData[4];
			DisplayImage(filename);
		}
		private void GridImageRemoveRowBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			TabDefinition tabdef = template.TabPages[RecordBook.SelectedIndex];
			TabData td = myDatabase[DataNumber - 1].tab[RecordBook.SelectedIndex];
			Grid imageGrid = (Grid)GetControlByName(RecordBook, "grid" + RecordBook.SelectedIndex.ToString());
			int row = GetTabTag();
			if (row < 0)
			{
				return;
			}
			// Pressing No leaves the grid, the file and FSData untouched.
			if (System.Windows.Forms.MessageBox.Show("Are you sure you want to remove the selected image?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			// The row is removed from the grid and from FSData at the same index, keeping the two
			// aligned. The copied file is deleted from slot 4's path; File.Delete does not throw
			// when the file is already gone.
			if ((row < imageGrid.Rows.Count) && (imageGrid.Rows.Count > 0))
			{
				imageGrid.RemoveRow(row);
				ClearImage();
				File.Delete(td.FSData[row].DisplayFieldData[4]);
				td.FSData.RemoveAt(row);
			}

			DisplayRecord(DataNumber);
		}
		private void AboutApplication_Click(object sender, EventArgs e)
		{
			AboutForm frm = new AboutForm();
			frm.ShowDialog();
		}

		private void ExitButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void pasteRecordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PasteButton_Click(sender, e);
		}
		private void ListViewBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// Only one list window is kept; it is rebuilt only when missing or disposed, and it
			// stays modeless.
			if (lvForm == null || lvForm.IsDisposed)
			{
				lvForm = new ListViewForm();
			}
			ListViewForm.searchmode = 0;
			lvForm.Width = ListViewFormWidth;
			lvForm.Height = ListViewFormHeight;
			// A saved left of -1 means no position is stored. The window is then centred over the
			// main form: with Left 100, Width 1000 and a list width of 600, X is 100 + (1000 -
			// 600) / 2 = 300.
			if (ListViewFormLeft != -1)
			{
				lvForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = ListViewFormLeft;
				location.Y = ListViewFormTop;
				lvForm.Location = location;
			}
			else
			{
				lvForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = this.Left+(this.Width - lvForm.Width) / 2;
				location.Y = this.Top+(this.Height - lvForm.Height) / 2;
				lvForm.Location = location;
			}
			lvForm.Show();
			lvForm.BringToFront();
		}
		private void SearchButton_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// sForm must already exist; only a disposed instance is replaced.
			if (sForm.IsDisposed)
			{
				sForm = new SearchForm();
			}
			sForm.Width = SearchFormWidth;
			sForm.Height = SearchFormHeight;
			if (SearchFormLeft != -1)
			{
				sForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = SearchFormLeft;
				location.Y = SearchFormTop;
				sForm.Location = location;
			}
			else
			{
				sForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = this.Left+(this.Width - sForm.Width) / 2;
				location.Y = this.Top+(this.Height - sForm.Height) / 2;
				sForm.Location = location;
			}
			sForm.Show();
			sForm.BringToFront();
		}
		private void ShortDescription_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			ToggleSetting tg = new ToggleSetting();
			tg.tLabel = "Short Description Values";
			// The dialog's state is copied back however the dialog is closed, then saved and
			// applied by redrawing.
			tg.state = ShortDescriptions;
			tg.StartPosition = FormStartPosition.CenterParent;
			tg.ShowDialog();
			ShortDescriptions = tg.state;
			SaveSettings();
			DisplayRecord(DataNumber);
		}
		private void MainForm_Activated(object sender, EventArgs e)
		{
			// The record is redrawn on every activation, so changes made in other windows appear
			// when focus returns.
			DisplayRecord(DataNumber);
		}
		private void SortMenuClick(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// The menu item's Tag carries the ListDisplayField that CreateDescriptionFieldMenu
			// attached for this handler.
			SortDatabase((ListDisplayField)((ToolStripDropDownItem)sender).Tag);
			DisplayRecord(DataNumber);
		}
		private void SortBtn_Click(object sender, EventArgs e)
		{
			CreateDescriptionFieldMenu(new EventHandler(SortMenuClick));
			Rectangle rect = SortBtn.Bounds;
			// The menu opens at the sort button's top-left corner, in toolBar coordinates.
			FieldMenu.Show(toolBar,new Point(rect.X, rect.Y));
		}
		private void PreviousSearchBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// The current record is at index DataNumber - 1, so the backward scan starts one
			// before it. From record 5 it checks indexes 3 down to 0 and jumps to the nearest
			// record with a positive SearchStatus.
			for (int i = DataNumber - 2; i > -1; i--)
			{
				if (myDatabase[i].SearchStatus > 0)
				{
					DataNumber = i + 1;
					DisplayRecord(DataNumber);
					SetDefaultTab();
					return;
				}
			}
			System.Windows.Forms.MessageBox.Show("There are no prior search list items");
		}
		private void NextSearchBtn_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// Index DataNumber is the record right after the current one, so the forward scan
			// skips the current record.
			for (int i = DataNumber; i < myDatabase.Count; i++)
			{
				if (myDatabase[i].SearchStatus > 0)
				{
					DataNumber = i + 1;
					DisplayRecord(DataNumber);
					SetDefaultTab();
					return;
				}
			}
			System.Windows.Forms.MessageBox.Show("There are no following search list items");
		}
		private void QuickSearch_Enter(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// The list is rebuilt each time the box gets focus. It holds every record's title plus
			// the menu and text fields from the first row of each description tab, and duplicates
			// are kept.
			AutoCompleteStringCollection autoCompleteSource = new AutoCompleteStringCollection();
			for (int i = 0; i < myDatabase.Count; i++)
			{
				RecordData record = myDatabase[i];
				autoCompleteSource.Add(record.Title);
				for (int j = 0; j < template.TabPages.Count(); j++)
				{
					TabDefinition tabdef = template.TabPages[j];
					if (tabdef.datatype == "description")
					{
						for (int k = 0; k < tabdef.FieldTypes.Count(); k++)
						{
							if (tabdef.FieldTypes[k].ToLower() == "menu" || tabdef.FieldTypes[k].ToLower() == "text")
							{
								autoCompleteSource.Add(record.tab[j].FSData[0].DisplayFieldData[k]);
							}
						}
					}
				}
			}
			QuickSearch.AutoCompleteCustomSource = autoCompleteSource;
		}
		private void graphToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}
		private void GraphButton_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			GraphForm gfrm = new GraphForm();
			gfrm.Width = GraphFormWidth;
			gfrm.Height = GraphFormHeight;
			// Uses the same -1 convention as the other windows: use the saved position when there
			// is one, otherwise centre on the parent. The graph window is modal.
			if (GraphFormLeft != -1)
			{
				gfrm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = GraphFormLeft;
				location.Y = GraphFormTop;
				gfrm.Location = location;
			}
			else
			{
				gfrm.StartPosition = FormStartPosition.CenterParent;
			}
			gfrm.ShowDialog();
		}

		private void quickReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveRecord(DataNumber);
			// The quick report window uses the saved size and the -1 position rule, and opens
			// modally.
			QuickReportForm qrf = new QuickReportForm();
			qrf.Width = QuickReportFormWidth;
			qrf.Height = QuickReportFormHeight;
			if (QuickReportFormLeft != -1)
			{
				qrf.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = QuickReportFormLeft;
				location.Y = QuickReportFormTop;
				qrf.Location = location;
			}
			else
			{
				qrf.StartPosition = FormStartPosition.CenterParent;
			}
			qrf.ShowDialog();
		}

		private void ImageReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The image report setup window follows the same size and position rules but does not
			// save the record first.
			ImageReportSetupForm irf = new ImageReportSetupForm();
			irf.Width = ImageReportFormWidth;
			irf.Height = ImageReportFormHeight;
			if (ImageReportFormLeft != -1)
			{
				irf.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = ImageReportFormLeft;
				location.Y = ImageReportFormTop;
				irf.Location = location;
			}
			else
			{
				irf.StartPosition = FormStartPosition.CenterParent;
			}
			irf.ShowDialog();
		}

		private void SetPasswordBtn_Click(object sender, EventArgs e)
		{
			SetPasswordForm setpasswordform = new SetPasswordForm();
			setpasswordform.ShowDialog();
		}
		/// <summary>
		/// The box is at least 200 pixels wide. Titles longer than 8 characters get 25 pixels per
		/// character, so "Scan Barcode" (12 characters) gives 300. The buttons are right-aligned,
		/// with Cancel 80 pixels from the right edge and OK 80 pixels further left.
		/// </summary>
		public static DialogResult ShowInputDialog(string title, ref string input)
		{
			int minsize = 200;
			if (title.Length > 8)
			{
				minsize = title.Length * 25;
			}
			System.Drawing.Size size = new System.Drawing.Size(minsize, 70);
			Form inputBox = new Form();
			inputBox.StartPosition = FormStartPosition.CenterParent;
			inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
			inputBox.ClientSize = size;
			inputBox.Text = title;

			TextBox textBox = new TextBox();
			textBox.Size = new System.Drawing.Size(size.Width - 10, 23);
			textBox.Location = new System.Drawing.Point(5, 5);
			textBox.Text = input;
			inputBox.Controls.Add(textBox);

			Button okButton = new Button();
			okButton.DialogResult = DialogResult.OK;
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.Text = "&OK";
			okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
			inputBox.Controls.Add(okButton);

			Button cancelButton = new Button();
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.Text = "&Cancel";
			cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
			inputBox.Controls.Add(cancelButton);

			// Enter and Escape trigger OK and Cancel through the form's accept and cancel buttons.
			inputBox.AcceptButton = okButton;
			inputBox.CancelButton = cancelButton;

			DialogResult result = inputBox.ShowDialog();
			// The typed text is copied back even after Cancel, so callers must check the returned
			// result to tell the two apart.
			input = textBox.Text;
			return result;
		}
		/// <summary>
		/// The dialog result is ignored: any non-empty text is searched, and empty text returns
		/// quietly. The barcode is compared exactly, case-sensitively, with the barcode field in
		/// the first row of each record, and the first match becomes the current record.
		/// </summary>
		private void BarcodeJump ( int barcodetab, int barcodefield)
		{
			SaveRecord(DataNumber);
			string barcode = "";
			ShowInputDialog("Scan Barcode", ref barcode);
			if (barcode=="")
			{
				return;
			}
			for (int i = 0; i < myDatabase.Count; i++)
			{
				RecordData record = myDatabase[i];
				if (barcode.Equals(record.tab[barcodetab].FSData[0].DisplayFieldData[barcodefield]))
				{
					DataNumber = i + 1;

					DisplayRecord(DataNumber);
					return;
				}
			}
			System.Windows.Forms.MessageBox.Show("Barcode not found.");
		}
		private void ScanbarcodeButton_Click(object sender, EventArgs e)
		{
			UtilitiesMenu.DropDown.AutoClose = true;
			SaveRecord(DataNumber);
			// Find the barcode tab and field - exit if not found
			int barcodetab, barcodefield;
			if (!Common.FindFieldDefinition("barcode", out barcodetab, out barcodefield))
			{
				System.Windows.Forms.MessageBox.Show("Barcode field not found.");
				return;
			}
			int quantitytab, quantityfield;
			//  If no quantity field, jump straight to the matching record
			if (!Common.FindFieldDefinition("quantity", out quantitytab, out quantityfield))
			{
				BarcodeJump(barcodetab, barcodefield);
				return;
			}


			int ordertab;
			Common.FindTab(new string[] { "Order History" }, out ordertab);

			int usetab;
			Common.FindTab(new string[] { "Use History" }, out usetab);
			ScanBarcodeForm sbForm = new ScanBarcodeForm();
			// The form gets this window and the tab and field indices found above, so it can read
			// and change records directly. The record is redrawn after it closes.
			sbForm.mf = this;
			sbForm.barcodetab = barcodetab;
			sbForm.barcodefield = barcodefield;
			sbForm.quantitytab = quantitytab;
			sbForm.quantityfield = quantityfield;
			sbForm.orderTab = ordertab;
			sbForm.useTab = usetab;
			if (ScanBarcodeFormLeft != -1)
			{
				sbForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = ScanBarcodeFormLeft;
				location.Y = ScanBarcodeFormTop;
				sbForm.Location = location;
			}
			else
			{
				sbForm.StartPosition = FormStartPosition.CenterParent;
			}

			sbForm.ShowDialog();
			DisplayRecord(DataNumber);
			return;
		}

		private void importCommaDelimitedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ImportCSVForm csvForm = new ImportCSVForm();
			csvForm.Width = ImportFormWidth;
			csvForm.Height = ImportFormHeight;
			// The import window follows the same saved size and -1 position rules and opens
			// modally.
			if (ImportFormLeft != -1)
			{
				csvForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = ImportFormLeft;
				location.Y = ImportFormTop;
				csvForm.Location = location;
			}
			else
			{
				csvForm.StartPosition = FormStartPosition.CenterParent;
			}
			csvForm.ShowDialog();
		}

		private void photoAlbumToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PhotoAlbumForm padForm = new PhotoAlbumForm();
			// The static FieldChoices list is refilled with the choices of every field on every
			// image-type tab, in tab order and then field order, before the album opens.
			PhotoAlbumForm.FieldChoices = new List<string>();

			for (int j = 0; j < template.TabPages.Count(); j++)
			{
				TabDefinition tabdef = template.TabPages[j];
				if (tabdef.datatype=="image")
				{
					for (int i = 0; i < tabdef.FieldNames.Count; i++)
					{
						PhotoAlbumForm.FieldChoices.Add(tabdef.FieldChoices[i]);
					}
				}
			}
			padForm.Width = PhotoAlbumWidth;
			padForm.Height = PhotoAlbumHeight;
			if (PhotoAlbumFormLeft != -1)
			{
				padForm.StartPosition = FormStartPosition.Manual;
				POINT location = new POINT();
				location.X = PhotoAlbumFormLeft;
				location.Y = PhotoAlbumFormTop;
				padForm.Location = location;
			}
			else
			{
				padForm.StartPosition = FormStartPosition.CenterParent;
			}
			padForm.ShowDialog();
		}
	}
}
