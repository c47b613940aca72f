// Stand-in for DevExpress.Utils super tool tips: a title and text items whose texts TextEdit shows as its tool tip.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipItemCollection : Collection<ToolTipItem>
    {
        internal event EventHandler Changed;

        public ToolTipItem Add(string text)
        {
            ToolTipItem item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }

        protected override void InsertItem(int index, ToolTipItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
