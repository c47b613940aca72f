using System.Drawing;
using SourceGrid.Cells.Views;

namespace DB
{
    /// <summary>
    /// Grid-list cell view whose background alternates between two colours from row to row.
    /// </summary>
    public class CellBackColorAlternate : ViewBase
    {
        private readonly Color firstColor, secondColor;

        public CellBackColorAlternate(Color firstColor, Color secondColor)
        {
            this.firstColor = firstColor;
            this.secondColor = secondColor;
        }

        public override Color GetBackColor(int row)
        {
            return row % 2 == 0 ? firstColor : secondColor;
        }
    }
}
