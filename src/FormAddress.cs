/*
 * A borderless popup that lists address rows from a DataTable and returns the chosen zip code and
 * address. The caller sets AddressList before the form loads. Load binds the table, sizes the
 * window to its auto-sized columns, turns the anchor control's position into screen coordinates,
 * and places the popup under the control, moving it above or clamping it to the screen's working
 * area when needed. Double-click or Enter on a row stores column 0 as ZipCode and column 1 as
 * Address, then closes. Load reads the anchor control and this.Owner, so it relies on the control
 * constructor and on an owner being set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// フォーム選択(住所)
    /// </summary>
    public partial class FormAddress : Form
    {
        #region フィールド
        private Control control;
        /// <summary>
        /// Replaced by the AddressList setter; binding happens only in Load.
        /// </summary>
        private DataTable dt = new DataTable();
        private string zipCode;
        private string address;
        #endregion

        #region プロパティ
        public DataTable AddressList
        {
            // Write-only, and it must be set before the form loads, because Load binds this table
            // to the grid.
            set { this.dt = value; }
        }
        public string ZipCode
        {
            get
            {
                return this.zipCode;
            }
        }
        public string Address
        {
            get
            {
                return this.address;
            }
        }
        #endregion

        #region イベント
        public FormAddress()
        {
            this.InitializeComponent();
        }

        public FormAddress(Control control)
        {
            this.control = control;
            this.InitializeComponent();
        }

        #region Formイベント
        private void FormAddress_Load(object sender, EventArgs e)
        {
            try
            {
                // The client area is first made the same size as the grid, and the width is
                // widened below.
                this.ClientSize = this.dgvList.Size;
                this.dgvList.DataSource = this.dt;
                this.dgvList.RowHeadersWidth = 10;

                // The width starts at 25 and adds each column's auto-sized width, giving the
                // content width before borders.
                int width = 25;
                foreach (DataGridViewColumn column in this.dgvList.Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    width += column.Width;
                }
                // The last visible column takes up any leftover width.
                this.dgvList.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Two 3D border widths are added, one for each side of the window.
                this.Width = width + SystemInformation.Border3DSize.Width * 2;

                ScrollBar scroll;
                foreach (Control control in this.dgvList.Controls)
                {
                    if (control is VScrollBar)
                    {
                        scroll = (VScrollBar)control;
                        if (scroll.Visible == true)
                        {
                            // A visible vertical scroll bar adds its width, so it does not cover
                            // the columns.
                            this.Width += SystemInformation.VerticalScrollBarWidth;
                        }
                    }
                }

                // Locationプロパティの値はコンテナ基準なので、スクリーン基準に変更する
                Control parent = this.control.Parent;
                int topBase = 0;
                int leftBase = 0;
                while (parent != null)
                {
                    // 親の検索はFormに到達するまで
                    if (parent is Form)
                    {
                        break;
                    }

                    // Location is relative to each container, so the containers between the
                    // control and its form are summed; the form itself is left out by the break
                    // above.
                    topBase += parent.Location.Y;
                    leftBase += parent.Location.X;

                    string text = string.Format("Name:{0}\r\nX:{1}\r\nY:{2}\r\n", parent.Name, parent.Location.Y, parent.Location.X);
                    System.Diagnostics.Debug.WriteLine(text);
                    parent = parent.Parent;
                }
                // The offsets go into this popup's own Top and Left, which are then added to
                // controlLocation below.
                this.Top += topBase;
                this.Left += leftBase;

                // ポイント定義
                Point controlLocation = this.Owner.PointToScreen(this.control.Location);
                // The control's location is converted through the owner form, then shifted by the
                // container offsets now held in Top and Left.
                controlLocation.Y += this.Top;
                controlLocation.X += this.Left;
                Size controlSize = this.control.Size;

                // ワーキングエリアを取得(ポイントから取得するので厚み分のスペースは除かれている)
                Rectangle workingArea = Screen.GetWorkingArea(controlLocation);

                Point pos = controlLocation;
                // The popup's top starts at the control's bottom edge.
                pos.Y += controlSize.Height;
                {
                    string text = string.Format("controlLocation.X:{0}\r\ncontrolLocation.Y:{1}\r\nworkingArea.X:{2}\r\nworkingArea.Y:{3}\r\nthis.Top:{4}\r\nthis.Left:{5}\r\n", controlLocation.X, controlLocation.Y, workingArea.X, workingArea.Y, this.Top, this.Left);
                    System.Diagnostics.Debug.WriteLine(text);
                }

                // ワーキングエリアをオーバーした場合は移動
                if (pos.X < workingArea.X)
                {
                    pos.X = workingArea.X;
                }
                else if (pos.X > workingArea.Width + workingArea.X - this.Width)
                {
                    pos.X = workingArea.Width + workingArea.X - this.Width;
                }

                if (pos.Y < workingArea.Y)
                {
                    pos.Y = workingArea.Y;
                }
                else if (pos.Y > workingArea.Height + workingArea.Y - this.Height)
                {
                    // When there is no room below, the popup moves above the control: with the
                    // control at Y 900 and 20 high, pos.Y 920 and popup height 225, 920 minus 245
                    // gives 675, so the popup ends at the control's top edge.
                    pos.Y -= this.Height + controlSize.Height;
                    // If the popup still runs past the bottom after moving up, it is pinned to the
                    // bottom of the working area.
                    if (pos.Y + this.Height > workingArea.Height + workingArea.Y)
                    {
                        pos.Y = workingArea.Height + workingArea.Y - this.Height;
                    }
                }


                this.Location = pos;
                // The border turns sizable only after placement, so the size and position math
                // above use the borderless size.
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region コントロールイベント
        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the column header reports row -1 and is ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Columns are read by position, so the bound table needs the zip code first and the
            // address second.
            this.zipCode = this.dgvList[0, e.RowIndex].Value.ToString();
            this.address = this.dgvList[1, e.RowIndex].Value.ToString();

            this.Close();
        }

        private void dgvList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter takes the row of the current cell rather than a clicked row.
                this.zipCode = this.dgvList[0, this.dgvList.CurrentCell.RowIndex].Value.ToString();
                this.address = this.dgvList[1, this.dgvList.CurrentCell.RowIndex].Value.ToString();

                this.Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape closes without setting ZipCode or Address, so both keep their previous
                // values, which are null if nothing was chosen yet.
                this.Close();
            }
        }
        #endregion
        #endregion

        #region メソッド
        #endregion
    }
}
