// Stand-in for DevExpress.XtraTreeList: an unbound tree of rows of column values, shown in a WinForms TreeView.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public class TreeList : Control, ISupportInitialize
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private TreeListNode focusedNode;

        public TreeList()
        {
            Nodes = new TreeListNodes(this);
            Controls.Add(View);
            View.AfterSelect += (s, e) => FocusedNode = (TreeListNode)e.Node?.Tag;
            View.NodeMouseClick += View_NodeMouseClick;
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();

        public TreeListNodes Nodes { get; }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value == focusedNode)
                    return;
                TreeListNode old = focusedNode;
                focusedNode = value;
                View.SelectedNode = value?.View;
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        // nodeData holds the node's value for each column, in column order. The node shows the
        // values of the visible columns (VisibleIndex >= 0).
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNode node = new TreeListNode(nodeData as object[] ?? new[] { nodeData }, parentNode, this);
            // The visible column values are joined with two spaces into a single TreeView label,
            // so no column headers or separate cells appear, unlike the tree list's columns.
            string text = string.Join("  ", Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex)
                .Select(c => node.GetDisplayText(Columns.IndexOf(c))));
            node.View = new TreeNode(Columns.Any(c => c.VisibleIndex >= 0) ? text : node.GetDisplayText(0)) { Tag = node };
            (parentNode == null ? Nodes : parentNode.Nodes).Add(node);
            (parentNode == null ? View.Nodes : parentNode.View.Nodes).Add(node.View);
            // As in the tree list, the first node appended gets the focus.
            if (focusedNode == null) FocusedNode = node;
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
        }

        public void BeginUnboundLoad()
        {
            View.BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            View.EndUpdate();
        }

        // A click on a node focuses it before Click is raised; clicks on the expand glyph only expand.
        private void View_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (View.HitTest(e.Location).Location == TreeViewHitTestLocations.PlusMinus)
                return;
            View.SelectedNode = e.Node;
            FocusedNode = (TreeListNode)e.Node.Tag;
            OnClick(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string Caption { get; set; }
        public int VisibleIndex { get; set; } = -1;
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public TreeListColumn Add()
        {
            TreeListColumn column = new TreeListColumn();
            Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly object[] data;
        internal readonly TreeListNode Parent;
        private readonly TreeList tree;
        private bool visible = true;
        internal TreeNode View;

        internal TreeListNode(object[] data, TreeListNode parent, TreeList tree)
        {
            this.data = data;
            Parent = parent;
            this.tree = tree;
            Nodes = new TreeListNodes(tree);
        }

        public TreeListNodes Nodes { get; }

        // A hidden node is taken out of the view with its children; shown again, it goes back
        // after its visible earlier siblings.
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value == visible)
                    return;
                visible = value;
                TreeListNodes siblings = Parent == null ? tree.Nodes : Parent.Nodes;
                if (!value)
                    View.Remove();
                else
                    (Parent == null ? tree.View.Nodes : Parent.View.Nodes).Insert(
                        siblings.TakeWhile(n => n != this).Count(n => n.Visible), View);
            }
        }

        public string GetDisplayText(object columnID)
        {
            // Only a numeric column index works here. A TreeListColumn object or a field name
            // throws at Convert.ToInt32, while DevExpress accepts a column object, a field name or
            // an index.
            int i = Convert.ToInt32(columnID);
            return i >= 0 && i < data.Length ? Convert.ToString(data[i]) : "";
        }
    }

    public class TreeListNodes : Collection<TreeListNode>
    {
        private readonly TreeList tree;

        internal TreeListNodes(TreeList tree)
        {
            this.tree = tree;
        }

        // Clearing removes the nodes from the view; a focused node among them loses the focus.
        protected override void ClearItems()
        {
            for (TreeListNode n = tree.FocusedNode; n != null; n = n.Parent)
                if (Contains(n))
                    tree.FocusedNode = null;
            foreach (TreeListNode n in this)
                n.View.Remove();
            base.ClearItems();
        }
    }
}
