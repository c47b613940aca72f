using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bevel
{
    /// <summary>
    /// Whether a bevel appears pressed in or raised out.
    /// </summary>
    public enum BevelStyle
	{
		Lowered,
		Raised
	}

	public enum BevelType
	{
		Box,
		Frame,
		TopLine,
		BottomLine,
		LeftLine,
		RightLine,
		Spacer
	}
}
