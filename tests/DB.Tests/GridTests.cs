using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class GridTests
    {
        static TextBox Field(string name)
        {
            TabDefinition t = MainForm.template.TabPages[0];
            return (TextBox)t.Fields[t.FieldNames.IndexOf(name)];
        }

        static LJ.Controls.Grid Grid(MainForm mf)
        {
            return TestApp.All(mf).OfType<LJ.Controls.Grid>().First(g => g.Name == "grid4");
        }

        /// <summary>The main form on the History grid tab; earlier forms no longer hear DataEvents.</summary>
        static MainForm StartOnHistory()
        {
            typeof(DataEvents).GetField("DataChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            MainForm mf = TestApp.Start();
            mf.RecordBook.SelectedIndex = 4;
            Application.DoEvents();
            return mf;
        }

        static void Ok(Form f)
        {
            TestApp.Press(f, TestApp.All(f).Any(c => c is Button && c.Text.Replace("&", "") == "Yes") ? "Yes" : "OK");
        }

        /// <summary>Answers the row dialog with the given values (null leaves a box as it is).</summary>
        static Action<Form> Row(params string[] values)
        {
            return f =>
            {
                if (!(f is EditGridDialog)) { Ok(f); return; }
                for (int i = 0; i < values.Length; i++)
                    if (values[i] != null) ((Control)EditGridDialog.DFields[i]).Text = values[i];
                TestApp.Press(f, "OK");
            };
        }

        static void Select(MainForm mf, int row)
        {
            LJ.Controls.Grid g = Grid(mf);
            g.ActivateCell = new LJ.Controls.Cell(row, 0);
            TestApp.Click(mf, "grid_ActiveCellChanged", g);
        }

        [Fact]
        public void AddEditMoveAndRemoveRowsApplyTheUpdateRules()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                Field("Current Stock").Text = "10";
                TestApp.Answering(Row(null, "3", "2.00"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                TestApp.Answering(Row(null, "2", "5.00"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal(2, Grid(mf).Rows.Count);
                Assert.Equal("6.00", Grid(mf).GetCell(0, 3));
                Assert.Equal("15", Field("Current Stock").Text);
                Assert.Equal("16.00", Field("Cost Price").Text);

                Select(mf, 0);
                TestApp.Answering(Row(null, "4"), () => TestApp.Click(mf, "EditGridBtn_Click"));
                Assert.Equal("16", Field("Current Stock").Text);
                Assert.Equal("18.00", Field("Cost Price").Text);

                ((Button)TestApp.All(mf).First(c => c.Name == "HistoryMoveDown")).PerformClick();
                Assert.Equal("4", Grid(mf).GetCell(1, 1));
                TestApp.Answering(Ok, () => ((Button)TestApp.All(mf).First(c => c.Name == "HistoryRemoveRow")).PerformClick());
                Assert.Equal(1, Grid(mf).Rows.Count);
                Assert.Equal("12", Field("Current Stock").Text);
                Assert.Equal("10.00", Field("Cost Price").Text);
            });
        }
    }
}
