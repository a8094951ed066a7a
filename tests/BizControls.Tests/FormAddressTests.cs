/*
 * Drives the FormAddress candidate list without showing the form. Open binds a two-row table in
 * which both rows share one zip code but have different addresses. Enter on the second row returns
 * that row's zip code and address. A double click on the first row's address cell returns the
 * first address. Escape leaves both results null.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    // BizZipCodetBox は OLE DB のない Mono では作れないため、候補の選択画面を単独で試す。
    // Mono の DataGridViewColumnCollection.GetLastColumn は常に null を返し、Load が列幅の調整で止まるため、
    // 画面は表示せずに、Load と同じく候補を一覧に結び付けてから選ぶ
    public class FormAddressTests
    {
        /// <summary>
        /// Sets AddressList on the form, then binds the same table to the grid found under the name
        /// "dgvList".
        /// </summary>
        private static DataGridView Open(FormAddress form)
        {
            DataTable table = new DataTable();
            table.Columns.Add("郵便番号");
            table.Columns.Add("住所");
            table.Rows.Add("6008216", "京都府京都市下京区東塩小路町");
            table.Rows.Add("6008216", "京都府京都市下京区烏丸通塩小路下る東塩小路町");
            form.AddressList = table;
            DataGridView list = (DataGridView)form.Controls["dgvList"];
            // An unshown grid has no binding context from a parent form, and without one the
            // DataSource produces no rows.
            list.BindingContext = new BindingContext();
            list.DataSource = table;
            return list;
        }

        [Fact]
        public void ChoiceGivesZipCodeAndAddress()
        {
            using (FormAddress form = new FormAddress(new TextBox()))
            {
                DataGridView list = Open(form);
                // Row index 1 is the second address, which differs from row 0 only in the address
                // text.
                list.CurrentCell = list[0, 1];
                // OnKeyDown is protected, so Ui.Call invokes it on the grid as declared on
                // Control.
                Ui.Call(list, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("6008216", form.ZipCode);
                Assert.Equal("京都府京都市下京区烏丸通塩小路下る東塩小路町", form.Address);
            }
            using (FormAddress form = new FormAddress(new TextBox()))
            {
                DataGridView list = Open(form);
                // The arguments are column 1 and row 0, the first row's address cell.
                Ui.Call(list, typeof(DataGridView), "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
                Assert.Equal("京都府京都市下京区東塩小路町", form.Address);
            }
            using (FormAddress form = new FormAddress(new TextBox()))
            {
                DataGridView list = Open(form);
                list.CurrentCell = list[0, 1];
                Ui.Call(list, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Escape));
                // Escape leaves both properties at null.
                Assert.Null(form.ZipCode);
                Assert.Null(form.Address);
            }
        }
    }
}
