/*
 * Builds bar charts of record data for one field that the user picks in a tree. TypeBox picks the
 * chart kind, which rebuilds the Categories tree from the template's "description" tabs: menu
 * fields with their nested choices, number or money fields, or date fields. Clicking a node, or
 * changing the Points spinner, goes through CreateChart. It reads the tab and field indexes stored
 * in the node's hidden columns, gathers each record's value into DataPoints, and dispatches to a
 * chart builder that replaces the chart's single series. Chart builders also set Points, whose
 * change event calls CreateChart again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraCharts;
using RichTextBoxExtended;

namespace DB
{
    public partial class GraphForm : Form
    {

		public List<string> Labels = new List<string>();
		public List<int> Values = new List<int>();
		/// <summary>
		/// One raw value per record, in MainForm.myDatabase order; refilled by GatherDataPoints
		/// before every chart except Category.
		/// </summary>
		public List<string> DataPoints = new List<string>();
		/// <summary>
		/// Shared read cursor into the choice lines while CreateSubCat recurses; it must be reset
		/// to 0 before each top-level CreateSubCat call.
		/// </summary>
		public static int GlobalCount;

		public static Bevel.BevelControl ControlBevel;

		public GraphForm()
        {
            InitializeComponent();
        }


		/// <summary>
		/// Hides every node that has no children, at any depth, so only menu fields and choices
		/// with sub-choices stay visible; hidden leaves still remain in Nodes for
		/// CreateDistributionChart.
		/// </summary>
		private void HideNoCategory(TreeListNode x)
		{
			if (x.Nodes == null || x.Nodes.Count == 0)
			{
				x.Visible = false;
				return;
			}
			for (int i = 0; i < x.Nodes.Count; i++)
			{
				TreeListNode node = x.Nodes[i];
				HideNoCategory(node);
			}
		}

		/// <summary>
		/// Counts records whose hidden field value contains match as a substring (IndexOf,
		/// case-sensitive), e.g. match "Red : Dark" counts any record whose value includes that
		/// text.
		/// </summary>
		private int Enumerate(string match,int SearchTab,int SearchField)
		{
			int count = 0;
			for (int i = 0; i < MainForm.myDatabase.Count(); i++)
			{
				RecordData r = MainForm.myDatabase[i];
				if(MainForm.ReturnHiddenFieldValue(MainForm.template.TabPages[SearchTab].name, SearchField, r).IndexOf(match) > -1)
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Columns 2 and 3 of every node hold the tab and field index read back by CreateChart;
		/// only column 0 gets a VisibleIndex.
		/// </summary>
		private void CreateCategoryFieldTree()
		{

			// Collect Data for the Categories
			Categories.ClearNodes();
			Categories.Columns.Clear();
			Categories.Columns.Add();
			Categories.Columns[0].Caption = "Category";
			Categories.Columns[0].VisibleIndex = 0;
			Categories.Columns.Add();
			Categories.Columns[1].Caption = "Count";
			Categories.Columns.Add();
			Categories.Columns[2].Caption = "SearchTab";
			Categories.Columns.Add();
			Categories.Columns[3].Caption = "SearchField";
			for (int l = 0; l < MainForm.template.TabPages.Count(); l++)
			{
				TabDefinition t = MainForm.template.TabPages[l];
				if (t.datatype == "description")
				{
					for (int i = 0; i < t.FieldNames.Count(); i++)
					{
						if (t.FieldTypes[i].ToLower().Equals("menu"))
						{
							Categories.BeginUnboundLoad();
							TreeListNode tn = Categories.AppendNode(new object[] { t.FieldNames[i], 0, l, i }, null);
							Categories.EndUnboundLoad();
							GlobalCount = 0;
							// Each line is one choice; its leading tab count gives its depth in
							// the menu.
							string[] choices = t.FieldChoices[i].Split(new[] { '\n' });

							// The field node itself keeps a count of 0; only the choice nodes get
							// counts from Enumerate.
							CreateSubCat(tn, choices, null, 0,l,i, "");
						}
					}
				}
			}

			for (int i = 0; i < Categories.Nodes.Count; i++)
			{
				HideNoCategory(Categories.Nodes[i]);
			}

		}

		/// <summary>
		/// Reads choice lines from GlobalCount while their depth equals level, recursing one level
		/// deeper under the last node added. For example, with lines "Red", "\tDark" and "Blue",
		/// "Red" becomes a child of tn, "\tDark" a child of Red with match "Red : Dark", and "Blue"
		/// breaks out of the recursion back to level 0.
		/// </summary>
		private void CreateSubCat(TreeListNode tn, string[] choices, object tag, int level, int SearchTab, int SearchField, string match)
		{
			TreeListNode lastNode = null;
			string basematch = match;
			while (GlobalCount < choices.Count())
			{
				string[] parts = choices[GlobalCount].Split(new[] { '\t' });

				int newlevel = parts.Count() - 1;
				if (level == newlevel)
				{
					if (!"".Equals(basematch))
						match = basematch + " : " + choices[GlobalCount].Trim(new char[] { '\t', '\r', '\n' });
					else
						match = choices[GlobalCount].Trim(new char[] { '\t', '\r', '\n' });

					string text = parts[level].TrimEnd(new[] { '\r', '\n' });
					// Blank lines still advance GlobalCount but add no node.
					if (text != "")
					{
						Categories.BeginUnboundLoad();
						int count = Enumerate(match, SearchTab,SearchField);
						lastNode = Categories.AppendNode(new object[] { text, count, SearchTab,SearchField }, tn);
						Categories.EndUnboundLoad();
					}

					GlobalCount++;
				}
				else if (newlevel > level)
				{
					// GlobalCount is not advanced here; the recursive call consumes the deeper
					// lines and returns when the depth drops.
					CreateSubCat(lastNode, choices, tag, level + 1, SearchTab, SearchField, match);
				}
				else break;
			}
		}

		private void GatherDataPoints(int SearchTab, int SearchField)
		{
			DataPoints.Clear();
			for (int i = 0; i < MainForm.myDatabase.Count(); i++)
			{
				RecordData r = MainForm.myDatabase[i];
				// Only the first element of the returned values is kept.
				string value = MainForm.ReturnBaseFieldValue(MainForm.template.TabPages[SearchTab].name, SearchField, r)[0];
				DataPoints.Add(value);
			}

		}

		private void GraphForm_Load(object sender, EventArgs e)
		{

			try
			{
				Icon = Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
				ControlBevel = MainForm.AddBevel(controlPanel, "");
				CreateCategoryFieldTree();
				// Drops the two placeholder series that the designer adds.
				chart.Series.Clear();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void CreateDistributionChart(TreeListNode n)
		{
			// The spin range follows the number of child choices. Changing Points.Value raises
			// EditValueChanged, which calls CreateChart again, so the series is made after it.
			Points.Properties.MaxValue = n.Nodes.Count;
			Points.Properties.MinValue = 1;
			Points.Value = n.Nodes.Count;
			chart.Series.Clear();
			chart.Series.Add("Distribution", ViewType.Bar);

		   Series series = this.chart.Series[0];

			// Add several series points to the series.
			for (int i = 0; i < n.Nodes.Count; i++)
			{
				// Each bar is one child choice, labelled by column 0 with the Enumerate count from
				// column 1.
				series.Points.Add(new SeriesPoint(n.Nodes[i].GetDisplayText(0),new double[] { Convert.ToInt32(n.Nodes[i].GetDisplayText(1))}));
			}
		}

		private void CreateNumericChart()
		{
			chart.Series.Clear();
			chart.Series.Add("Numeric", ViewType.Bar);

			// Iterate through the datapoints casting as double
			List<double> newPoints = new List<double>();
			for (int i = 0; i < DataPoints.Count; i++)
			{
				double d;
				// Values that do not parse as double are left out of the histogram.
				if(double.TryParse(DataPoints[i],out d))
				{
					newPoints.Add(d);

				}
			}

			// Both bounds start at 0, so the binned range always includes zero.
			double min = 0;
			double max = 0;

			// Calculate Min and Max
			for (int i = 0; i < newPoints.Count; i++)
			{
				if (newPoints[i] > max)
					max = newPoints[i];
				if (newPoints[i] < min)
					min = newPoints[i];
				
			}
			Series series = this.chart.Series[0];
			string start = "";
			// Calculate Datapoints
			for (int i = 0; i < Points.Value; i++)
			{
				// Splits max - min into Points.Value equal bins. For example, values 2, 5 and 9
				// with Points 3 give a tick of 3 and upper bounds 3, 6 and 9, one value in each
				// bin.
				double ticksize = (max - min) / (double)Points.Value;
				double result = ticksize * i;
				result = result + min + ticksize;
				int count = 0;

				for (int z = 0; z < newPoints.Count; )
				{
					if (newPoints[z] <= result)
					{
						count++;
						// Removing counted values makes each value fall into only the first bin
						// whose upper bound is at least that value.
						newPoints.RemoveAt(z);
					}
					else z++;
				}

				string end = string.Format("{0:N1}",result);
				series.Points.Add(new SeriesPoint(start + " < " + end, new double[] { count }));
				// The next label starts at this bin's upper bound; the first label has an empty
				// start.
				start = end;
			} 


		}

		private void CreateYearChart()
		{
			Points.Properties.MaxValue = DataPoints.Count;
			Points.Properties.MinValue = 1;
			Points.Enabled = false;
			Points.Value = DataPoints.Count;
			chart.Series.Clear();
			chart.Series.Add("Years", ViewType.Bar);

			Series series = this.chart.Series[0];
			// One bar per distinct year, in ascending order; Points has no effect on the bins
			// here.
			foreach (IGrouping<int, DateTime> y in Dates().GroupBy(d => d.Year).OrderBy(y => y.Key))
				series.Points.Add(new SeriesPoint(y.Key.ToString(), new double[] { y.Count() }));
		}

		/// <summary>
		/// The gathered values that are dates in MainForm.DateFormat.
		/// </summary>
		private List<DateTime> Dates()
		{
			List<DateTime> dates = new List<DateTime>();
			DateTime d;
			foreach (string s in DataPoints)
				if (DateTime.TryParseExact(s, MainForm.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d))
					dates.Add(d);
			return dates;
		}

		private void CreateDayChart()
		{

			// The day and month charts fix Points at 7 or 12 and disable it. Each bar counts the
			// dates on that weekday or in that month.
			Points.Properties.MaxValue = DataPoints.Count;
			Points.Properties.MinValue = 7;
			Points.Enabled = false;
			Points.Value = 7;
			chart.Series.Clear();
			chart.Series.Add("Days", ViewType.Bar);

			Series series = this.chart.Series[0];

			List<DateTime> dates = Dates();
			// i % 7 maps 1 to 6 onto Monday to Saturday and 7 onto Sunday (0), so the week runs
			// Monday first.
			for (int i = 1; i < 8; i++)
				series.Points.Add(new SeriesPoint(((DayOfWeek)(i % 7)).ToString(), new double[] { dates.Count(d => (int)d.DayOfWeek == i % 7) }));
		}

		private void CreateMonthChart()
		{

			Points.Properties.MaxValue = DataPoints.Count;
			Points.Properties.MinValue = 12;
			Points.Enabled = false;
			Points.Value = 12;
			chart.Series.Clear();
			chart.Series.Add("Months", ViewType.Bar);

			Series series = this.chart.Series[0];

			// Add several series points to the series.
			List<DateTime> dates = Dates();
			for (int i = 1; i < 13; i++)
				series.Points.Add(new SeriesPoint(new DateTime(2000, i, 1).ToString("MMM", System.Globalization.CultureInfo.InvariantCulture), new double[] { dates.Count(d => d.Month == i) }));
		}

		/// <summary>
		/// Does nothing until a tree node is focused; TypeBox.Text selects the builder, and unknown
		/// text draws nothing.
		/// </summary>
		private void CreateChart()
		{

			TreeListNode n = Categories.FocusedNode;
			if (n == null)
				return;
			if ("Category".Equals(TypeBox.Text))
			{
				CreateDistributionChart(n);
			}
			else if ("Numeric".Equals(TypeBox.Text))
			{

				// Tab and field indexes come back from the node's hidden columns as display text.
				GatherDataPoints(Convert.ToInt32(n.GetDisplayText(2)), Convert.ToInt32(n.GetDisplayText(3)));
				CreateNumericChart();
			}
			else  if ("Day".Equals(TypeBox.Text))
			{
				GatherDataPoints(Convert.ToInt32(n.GetDisplayText(2)), Convert.ToInt32(n.GetDisplayText(3)));
				// The value the chart fixes, so the change event it raises finds Points already set
				// and does not flip it back.
				Points.Value = 7;
				CreateDayChart();

			}
			else if ("Month".Equals(TypeBox.Text))
			{
				GatherDataPoints(Convert.ToInt32(n.GetDisplayText(2)), Convert.ToInt32(n.GetDisplayText(3)));
				Points.Value = 12;
				CreateMonthChart();

			}
			else if ("Year".Equals(TypeBox.Text))
			{
				GatherDataPoints(Convert.ToInt32(n.GetDisplayText(2)), Convert.ToInt32(n.GetDisplayText(3)));
				Points.Value = DataPoints.Count();
				CreateYearChart();
			}
		}

		private void CreateNumericFieldTree()
		{
			Categories.Nodes.Clear();
			for (int z = 0; z < MainForm.template.TabPages.Count(); z++)
			{
				TabDefinition t = MainForm.template.TabPages[z];
				if (t.datatype == "description")
				{
					for (int i = 0; i < t.FieldNames.Count(); i++)
					{
						if ("number".Equals(t.FieldTypes[i].ToLower()) || "money".Equals(t.FieldTypes[i].ToLower()))
						{
							Categories.BeginUnboundLoad();
							Categories.AppendNode(new object[] { t.FieldNames[i], 0, z, i }, null);
							Categories.EndUnboundLoad();
						}
					}
				}
			}
		}

		private void CreateDateFieldTree()
		{
			Categories.Nodes.Clear();
			for (int z = 0; z < MainForm.template.TabPages.Count(); z++)
			{
				TabDefinition t = MainForm.template.TabPages[z];
				if (t.datatype == "description")
				{
					for (int i = 0; i < t.FieldNames.Count(); i++)
					{
						if ("date".Equals(t.FieldTypes[i].ToLower()))
						{
							Categories.BeginUnboundLoad();
							Categories.AppendNode(new object[] { t.FieldNames[i], 0, z, i }, null);
							Categories.EndUnboundLoad();
						}
					}
				}
			}
		}

		private void PrintGraphBtn_Click(object sender, EventArgs e)
        {
           chart.ShowPrintPreview();
        }

        private void Categories_Click(object sender, EventArgs e)
        {
            CreateChart();
        }

        private void Categories_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {

        }

        private void TypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string val = TypeBox.Text;
            // Each type has its own tree: Year, Month and Day all fall through to the date field
            // tree.
            Categories.Nodes.Clear();

            if ("Category".Equals(val))
            {
                Points.Enabled = false;
                CreateCategoryFieldTree();
            }
            else if ("Numeric".Equals(val))
            {
                Points.Enabled = true;
                CreateNumericFieldTree();
                Points.Properties.MaxValue = 100;
                Points.Properties.MinValue = 1;
                // Setting the value raises EditValueChanged, which redraws the chart if a node is
                // focused.
                Points.Value = 10;
            }
            else
            {
                CreateDateFieldTree();
            }
            chart.Series.Clear();
			Categories.Enabled = true;

        }

        /// <summary>
        /// Also fires when the chart builders set Points.Value.
        /// </summary>
        private void Points_EditValueChanged(object sender, EventArgs e)
        {
            CreateChart();
        }

		private void GraphForm_Resize(object sender, EventArgs e)
		{
			// Resize Buttons
			chart.Width = Width - 252;
			chart.Height = Height - 58;
			controlPanel.Height = Height - 58;
			buttonPanel.Top = controlPanel.Height - 40;
			// Leaves room above the tree for the type, points and field controls.
			Categories.Height = controlPanel.Height - 177;
			//Adjust the Bevels
			try
			{
				if (ControlBevel != null)
				{
					ControlBevel.Height = Height - 58;
					ControlBevel.Refresh();
				}
			}
			catch (Exception ex)
			{
				var st = new StackTrace(ex, true);
				var frame = st.GetFrame(0);
				var line = frame.GetFileLineNumber();
			}
		}

		private void GraphForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stores the window geometry in MainForm's static fields when the form closes.
			MainForm.GraphFormHeight = Height;
			MainForm.GraphFormWidth = Width;
			MainForm.GraphFormLeft = Left;
			MainForm.GraphFormTop = Top;

		}
	}
}
