// Stand-in for DevExpress.XtraEditors TextEdit, SpinEdit and ListBoxControl, built on the WinForms TextBox, NumericUpDown and ListBox.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        private SuperToolTip superTip;
        private ToolTip tip;

        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Text; }
            // EditValue is always the Text string here, so a number assigned to it reads back as
            // its string form, whereas the DevExpress editor keeps the assigned object.
            set { Text = Convert.ToString(value); }
        }

        // The tool tip shows the title and item texts, one per line, and follows later changes to Items.
        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set
            {
                if (superTip != null)
                    superTip.Items.Changed -= ShowTip;
                superTip = value;
                if (superTip != null)
                    superTip.Items.Changed += ShowTip;
                ShowTip(null, null);
            }
        }

        private void ShowTip(object sender, EventArgs e)
        {
            if (tip == null)
                tip = new ToolTip();
            tip.SetToolTip(this, superTip == null ? "" : string.Join("\n", superTip.Items.Select(i => i.Text)));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && tip != null)
                tip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class SpinEdit : NumericUpDown
    {
        private bool raising;

        public SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            Properties = new RepositoryItemSpinEdit(this);
        }

        public RepositoryItemSpinEdit Properties { get; }

        public event EventHandler EditValueChanged;

        // Values outside MinValue..MaxValue are clamped instead of rejected.
        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = Math.Min(Maximum, Math.Max(Minimum, value)); }
        }

        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToDecimal(value); }
        }

        internal void SetRange(decimal min, decimal max)
        {
            Minimum = min;
            Maximum = Math.Max(min, max);
        }

        // A handler that changes Value again does not raise EditValueChanged a second time, so
        // handlers that reset the value cannot recurse without end.
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (raising)
                return;
            raising = true;
            try
            {
                EditValueChanged?.Invoke(this, e);
            }
            finally
            {
                raising = false;
            }
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public new ListBoxItemCollection Items
        {
            get { return (ListBoxItemCollection)base.Items; }
        }

        protected override ObjectCollection CreateItemCollection()
        {
            return new ListBoxItemCollection(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons)
                Add(b);
        }
    }

    public class ListBoxItemCollection : ListBox.ObjectCollection
    {
        public ListBoxItemCollection(ListBox owner) : base(owner)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        private readonly SpinEdit owner;
        private decimal minValue, maxValue;

        internal RepositoryItemSpinEdit(SpinEdit owner)
        {
            this.owner = owner;
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public decimal MinValue
        {
            get { return minValue; }
            // MinValue and MaxValue both start at 0 and each setter passes both to SetRange, so
            // setting only MinValue to 5 gives the range 5..5 here. Setting both to 0 gives a 0..0
            // range here, while in DevExpress two zero limits mean the value is unlimited.
            set { minValue = value; owner.SetRange(minValue, maxValue); }
        }

        public decimal MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; owner.SetRange(minValue, maxValue); }
        }
    }
}
