/*
 * Builds a demo window that stacks one labelled control per row, with each row placed by AddRow at
 * the shared vertical position top, which AddRow then advances. Any row control that implements
 * IDirtyCheckable is attached to this form, and the form, as the IDirtyChecker, writes a time
 * stamp into lblDirty when it is notified. A side label for a row reads top before that row's
 * AddRow call, so it must be positioned first or it lands on the next row. The zip code box is
 * only built when not running on Mono, inside a separate non-inlined method. The grid row is built
 * by CreateGrid, with one column of each Biz column type.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BizControls;

namespace Example
{
    /// <summary>
    /// BizControls の各コントロールを 1 つずつ配置したサンプル画面です。
    /// </summary>
    public class ExampleForm : BizForm, IDirtyChecker
    {
        #region フィールド

        /// <summary>
        /// 変更検知を表示するラベル
        /// </summary>
        private Label lblDirty = new Label();

        /// <summary>
        /// 次のコントロールを置く位置(縦)
        /// </summary>
        private int top = 10;

        #endregion

        #region 画面の作成

        /// <summary>
        /// SetupForm.RunApplication から呼ばれ、コントロールを配置します。
        /// </summary>
        public override void OnLoadForm()
        {
            this.Text = "BizControls サンプル";
            this.ClientSize = new Size(820, 560);
            this.CloseMenuEnabled = true;

            BizTextBox txt = new BizTextBox();
            txt.MaxByteLength = 10;
            txt.InputSymbol = false;
            txt.DirtyCheck = true;
            txt.EnterMove = true;
            txt.ColorCheck = true;
            txt.FocusColor = Color.LightYellow;
            // Each AddRow call puts its caption at x 10 and the control at x 265, on the current
            // top.
            this.AddRow("BizTextBox (10バイト・記号不可)", txt);

            BizNumTextBox num = new BizNumTextBox();
            num.LengthDecimal = 2;
            num.DirtyCheck = true;
            num.EnterMove = true;
            this.AddRow("BizNumTextBox (小数2桁)", num);

            BizDateTextBox date = new BizDateTextBox();
            date.ShowCalendar = true;
            date.DirtyCheck = true;
            date.EnterMove = true;
            this.AddRow("BizDateTextBox (F3:今日 F4:カレンダー)", date);

            BizIPTextBox ip = new BizIPTextBox();
            ip.DirtyCheck = true;
            ip.AutoMove = true;
            // Mono では自動サイズ調整と固定サイズへの戻しが繰り返されるため、自動サイズ調整を切る
            ip.AutoSize = false;
            Label lblIP = new Label();
            // Uses top before AddRow advances it, so the label sits on the IP row, to the right of
            // the control at x 410.
            lblIP.SetBounds(410, this.top + 3, 300, 20);
            // The message stays on the label until its text is set again; nothing here sets it
            // back.
            ip.LeaveIncorrectNumber += (sender, e) => lblIP.Text = "255 を超える値が入力されました";
            this.Controls.Add(lblIP);
            this.AddRow("BizIPTextBox", ip);

            // Type.GetType returns null for a type that does not exist, so this branch runs
            // everywhere except on Mono.
            if (Type.GetType("Mono.Runtime") == null)
            {
                this.AddZipCode();
            }
            else
            {
                // On Mono a plain Label takes the zip code row. Label does not implement
                // IDirtyCheckable as far as this code shows, so AddRow attaches nothing for it.
                Label lblZip = new Label();
                lblZip.AutoSize = true;
                lblZip.Text = "OLE DB がないため、この実行環境では使えません(Mono)";
                this.AddRow("BizZipCodetBox", lblZip);
            }

            BizCheckBox chk = new BizCheckBox();
            chk.Text = "チェック";
            chk.DirtyCheck = true;
            chk.EnterMove = true;
            chk.ColorCheck = true;
            chk.CheckedColor = Color.LightBlue;
            this.AddRow("BizCheckBox", chk);

            BizRadioButton radio = new BizRadioButton();
            radio.Text = "選択";
            radio.DirtyCheck = true;
            radio.EnterMove = true;
            this.AddRow("BizRadioButton", radio);

            BizButton button = new BizButton();
            button.Text = "ボタン";
            button.ColorCheck = true;
            button.FocusColor = Color.LightGreen;
            this.AddRow("BizButton", button);

            BizSlideBar slide = new BizSlideBar();
            slide.Size = new Size(200, 20);
            Label lblSlide = new Label();
            // x 470 clears the slide bar, which starts at x 265 and is 200 wide, so it ends at x
            // 465.
            lblSlide.SetBounds(470, this.top, 60, 20);
            // ValueChanged only fires on later changes, so the starting value is written once
            // here.
            lblSlide.Text = slide.Value.ToString();
            slide.ValueChanged += (sender, e) => lblSlide.Text = slide.Value.ToString();
            this.Controls.Add(lblSlide);
            this.AddRow("BizSlideBar", slide);

            BizTreeView tree = new BizTreeView();
            tree.ChangeCursor = true;
            tree.OnNodesCursol = Cursors.Hand;
            tree.Size = new Size(200, 70);
            // Nodes.Add returns the new node, so the chained Add puts a child under each top-level
            // node.
            tree.Nodes.Add("本社").Nodes.Add("営業部");
            tree.Nodes.Add("支社").Nodes.Add("総務部");
            // Expanding shows the child nodes inside the 70-pixel-high view without the user
            // clicking.
            tree.ExpandAll();
            this.AddRow("BizTreeView", tree);

            this.AddRow("BizDataGridView", this.CreateGrid());

            // By now top is past the last row (the grid), so the dirty message sits below every
            // control.
            this.lblDirty.SetBounds(10, this.top, 500, 20);
            this.Controls.Add(this.lblDirty);
        }

        /// <summary>
        /// ラベルとコントロールを 1 行に並べ、変更検知の通知先を設定します。
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            // The caption is shifted 3 pixels down from the control's top edge, so its text lines
            // up with the control beside it.
            label.SetBounds(10, this.top + 3, 250, 20);
            label.Text = caption;
            control.Location = new Point(265, this.top);
            this.Controls.Add(label);
            this.Controls.Add(control);

            // The as cast yields null for controls without IDirtyCheckable, and those are added
            // without a checker.
            IDirtyCheckable checkable = control as IDirtyCheckable;
            if (checkable != null)
            {
                checkable.Attach(this);
            }
            // Reads Height after the control is added. For example, a control 20 high at top 10
            // moves the next row to 38.
            this.top += control.Height + 8;
        }

        /// <summary>
        /// 郵便番号ボックスを配置します。OLE DB のない実行環境ではこの型に触れないよう、別メソッドにしています。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddZipCode()
        {
            BizZipCodetBox zip = new BizZipCodetBox();
            zip.DirtyCheck = true;
            Label lblAddress = new Label();
            // Placed on the zip row before AddRow advances top, to the right of the box.
            lblAddress.SetBounds(380, this.top, 400, 20);
            // On validation the typed text becomes ZipCode, and the label then shows the resulting
            // Address.
            zip.Validated += (sender, e) =>
            {
                zip.ZipCode = zip.Text;
                lblAddress.Text = zip.Address;
            };
            this.Controls.Add(lblAddress);
            this.AddRow("BizZipCodetBox", zip);
        }

        /// <summary>
        /// 各列の型を 1 つずつ持つグリッドを作成します。
        /// </summary>
        private BizDataGridView CreateGrid()
        {
            BizDataGridView grid = new BizDataGridView();
            grid.Size = new Size(520, 130);
            grid.DrawNumber = true;
            grid.AllowUserToAddRows = false;
            // Mono の行スタイルはグリッドの既定スタイルを継承しないため、行番号の描画に使うフォントと文字色を行に設定する
            grid.RowTemplate.DefaultCellStyle.Font = grid.Font;
            grid.RowTemplate.DefaultCellStyle.ForeColor = grid.ForeColor;

            BizDataGridViewTextBoxColumn name = new BizDataGridViewTextBoxColumn();
            name.HeaderText = "品名";
            name.MaxByteLength = 20;
            name.EnterMove = true;
            name.DirtyCheck = true;
            BizDataGridViewNumTextBoxColumn price = new BizDataGridViewNumTextBoxColumn();
            price.HeaderText = "単価";
            price.EnterMove = true;
            price.DirtyCheck = true;
            // Mono では数値セルの編集終了(DetachEditingControl)が Mono 自身の編集コントロールを扱えないため、読み取り専用にする
            price.ReadOnly = Type.GetType("Mono.Runtime") != null;
            BizDataGridViewCheckBoxColumn check = new BizDataGridViewCheckBoxColumn();
            check.HeaderText = "確認";
            check.EnterMove = true;
            check.DirtyCheck = true;
            BizDataGridViewButtonColumn button = new BizDataGridViewButtonColumn();
            button.HeaderText = "操作";
            button.Text = "詳細";
            button.UseColumnTextForButtonValue = true;
            // The order here sets the cell order that Rows.Add fills below: name, price, check,
            // then button.
            grid.Columns.AddRange(new DataGridViewColumn[] { name, price, check, button });

            // Values fill the first three columns by position. The button cell gets no value and
            // shows the column's "詳細" text, because UseColumnTextForButtonValue is set.
            grid.Rows.Add("りんご", "120", false);
            grid.Rows.Add("みかん", "80", true);
            grid.Rows.Add("ぶどう", "450", false);
            ((BizDataGridViewButtonCell)grid[3, 2]).Enabled = false;
            // The indexer is [column, row], so grid[3, 2] (the line above) is the button on the
            // third row, "ぶどう", which is shown disabled.
            return grid;
        }

        #endregion

        #region IDirtyChecker

        /// <summary>
        /// コントロールの値が初期値から変わったときに呼ばれます。
        /// </summary>
        public void OnDetectDirt()
        {
            // Each notification overwrites the label, so only the time of the latest change is
            // visible.
            this.lblDirty.Text = "変更を検知しました (" + DateTime.Now.ToString("HH:mm:ss") + ")";
        }

        #endregion
    }
}
