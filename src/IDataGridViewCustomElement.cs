using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// Gives a custom grid element a settable link to its owning DataGridView.
    /// </summary>
    public interface IDataGridViewCustomElement
    {
        DataGridView OwnerDataGridView
        {
            // DataGridView カスタム要素の所有者 DataGridView
            get;
            // DataGridView カスタム要素の所有者 DataGridView
            set;
        }
    }
}
