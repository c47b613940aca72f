// Stand-in for DevExpress.XtraNavBar.NavBarGroup: a named, captioned group that is only configured, never shown.
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup : Component
    {
        public string Caption { get; set; }
        public bool Expanded { get; set; }
        public string Name { get; set; }
    }
}
