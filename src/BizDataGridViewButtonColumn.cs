/*
 * A button column whose Enabled value lives on its BizDataGridViewButtonCell template. Setting
 * Enabled also pushes the new value into this column's cell in every existing row.
 * OwnerDataGridView gives read access to the hosting grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BizControls
{
    public class BizDataGridViewButtonColumn : DataGridViewButtonColumn
    {
        [Category("BizControls")]
        [Description("コントロールが有効かどうかを示します。")]
        [DefaultValue(true)]
        public bool Enabled
        {
            // 行ごとにEnabledを設定できるので、列のデフォルト値のみ返す

            get { return ((BizDataGridViewButtonCell)base.CellTemplate).Enabled; }
            set
            {
                if (Enabled == value) { return; }
                ((BizDataGridViewButtonCell)base.CellTemplate).Enabled = value;
                // Without a grid only the template changes, and new cells take the value from it.
                // With a grid, each row is reached through SharedRow(i), so the loop writes the
                // cells without unsharing the rows.
                if (base.DataGridView == null) { return; }
                for (int i = 0, count = base.DataGridView.RowCount; i < count; i++)
                {
                    DataGridViewRow row = base.DataGridView.Rows.SharedRow(i);
                    ((BizDataGridViewButtonCell)row.Cells[base.Index]).Enabled = value;
                }
            }
        }

        public BizDataGridViewButtonColumn()
        {
            this.CellTemplate = new BizDataGridViewButtonCell();
        }

        public DataGridView OwnerDataGridView
        {
            get { return base.DataGridView; }
        }
    }
}
