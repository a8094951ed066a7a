/*
 * Event data for a paste in a BizDataGridView, giving the target column and row indexes fixed when
 * it is constructed. DataObject is not stored; it reads the clipboard again on each access.
 */
using System;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// BizDataGridViewの拡張機能「コピー＆ペースト」を処理するためのイベント引数を表す。
    /// </summary>
    public class BizDataGridViewPasteEventArgs : EventArgs
    {
        public IDataObject DataObject
        {
            // Each read calls Clipboard.GetDataObject, which needs an STA thread and returns
            // whatever the clipboard holds at that moment.
            get { return Clipboard.GetDataObject(); }
        }
        public int ColumnIndex
        {
            get { return columnIndex; }
        }
        public int RowIndex
        {
            get { return rowIndex; }
        }

        private int columnIndex = -1;
        private int rowIndex = -1;

        /// <summary>
        /// 新しく BizDataGridViewPasteEventArgs のインスタンスを生成する。
        /// </summary>
        /// <param name="columnIndex">貼り付け先列インデックス</param>
        /// <param name="rowIndex">貼り付け先行インデックス</param>
        public BizDataGridViewPasteEventArgs(int columnIndex, int rowIndex)
        {
            this.columnIndex = columnIndex;
            this.rowIndex = rowIndex;
        }
    }
}
