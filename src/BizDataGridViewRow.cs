/*
 * Row type whose cells can be told which grid owns them: SetOwnerDataGridViewCells walks the row's
 * cells and hands the given grid to each cell that implements IDataGridViewCustomElement, leaving
 * other cells as they are.
 */
using System.Windows;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// ビジネス用コントロール拡張：行　クラス
    /// </summary>
    public class BizDataGridViewRow : DataGridViewRow
    {
        #region コンストラクタ
        public BizDataGridViewRow() : base()
        { }
        #endregion

        #region IDataGridViewCustomElement の OwnerDataGridViewプロパティ設定
        /// <summary>
        /// Only cells in the row at call time are updated, so call it after the cells exist;
        /// passing null assigns null to each custom cell's OwnerDataGridView.
        /// </summary>
        public void SetOwnerDataGridViewCells(DataGridView dataGridView)
        {
            // すべての列を回る 
            foreach (DataGridViewCell dgvc in this.Cells)
            {
                // IDataGridViewCustomElement を実装しているか 
                IDataGridViewCustomElement dgce = dgvc as IDataGridViewCustomElement;

                // 実装していなかったら次のセルへ 
                if (dgce == null)
                    continue;

                // 実装していたら、設定 
                dgce.OwnerDataGridView = dataGridView;
            }
        }
        #endregion
    }
}
