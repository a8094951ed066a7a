/*
 * Pops up a MonthCalendar in a fixed, captionless dialog just below a target control and records
 * how the user leaves it. The constructor resets state and builds the components, and only then
 * stores the target. On Load the form sizes itself to the calendar, works out the target's screen
 * position and clamps it into the screen's working area. While the form is open, DateSelected
 * records a changed date, the key handlers store the closing key and close, and any left-button
 * release closes it after classifying the click. Afterwards the caller reads SelectedDate, ExitKey
 * and ExitClicks; Load needs an Owner and a non-null target.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BizControls
{
    /// <summary>
    /// BizControls用のカレンダー
    /// </summary>
    public class BizCalendar : BizForm
    {
        #region メンバ変数宣言

        // カレンダー起動の時のコントロール
        private Control _TargetControl;

        // クリックした領域 0:日付選択、1:クライアント領域外、2:日付未選択
        private int _whereClick;

        // カレンダーを閉じる時のキー情報
        private Keys _ExitKey;

        /// <summary>
        /// Set by DateSelected only when the date really changes, read by MouseUp to classify the
        /// click, and reset in MouseUp's finally so each click starts from false.
        /// </summary>
        private bool _IsDateSelected;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region コンポーネント デザイナで生成されたコード
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.MonthCalendar bizCalendar1;

        private void InitializeComponent()
        {
            this.bizCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // bizCalendar1
            // 
            this.bizCalendar1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bizCalendar1.Location = new System.Drawing.Point(0, 0);
            this.bizCalendar1.MaxSelectionCount = 1;
            this.bizCalendar1.Name = "bizCalendar1";
            this.bizCalendar1.TabIndex = 0;
            this.bizCalendar1.MouseCaptureChanged += new System.EventHandler(this.bizCalendar1_MouseCaptureChanged);
            this.bizCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.bizCalendar1_DateSelected);
            this.bizCalendar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bizCalendar1_MouseUp);
            this.bizCalendar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bizCalendar1_KeyDown);
            // 
            // BizCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(169, 182);
            this.ControlBox = false;
            this.Controls.Add(this.bizCalendar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BizCalendar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.BizCalendar_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 
        /// </summary>
        /// <param name="tgtControl">カレンダーを表示する対象のコントロール</param>
        public BizCalendar(System.Windows.Forms.Control tgtControl)
        {
            // Must run before the target is stored, because InitializeVariable sets _TargetControl
            // to null.
            this.InitializeVariable();
            this.InitializeComponent();
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;

            this.bizCalendar1.MaxDate = DateTime.Parse("9998/12/31");
            this.bizCalendar1.MinDate = DateTime.Parse("1753/01/01");

            this._TargetControl = tgtControl;

            
        }
        #endregion

        #region InitializeVariable
        /// <summary>
        /// 変数初期化
        /// </summary>
        private void InitializeVariable()
        {
            // Holds the time of day as well, so the first pick, even of today, differs from
            // e.Start.Date and counts as a change.
            _SelectedDate = DateTime.Now;
            _TargetControl = null;
            _whereClick = 2;
            _IsDateSelected = false;
        }
        #endregion

        #region プロパティ
        private DateTime _SelectedDate;

        public DateTime SelectedDate
        {
            get { return _SelectedDate; }
        }

        /// <summary>
        /// BizCalener内のカレンダーコントロール
        /// </summary>
        public System.Windows.Forms.MonthCalendar Calendar
        {
            get { return this.bizCalendar1; }
            set { this.bizCalendar1 = value; }
        }
        
        /// <summary>
        /// カレンダーを閉じるのに使用したキー
        /// </summary>
        public Keys ExitKey
        {
            get { return _ExitKey; }
        }

        /// <summary>
        /// 0 when a left release followed a date change, 1 when it lay outside the client area, and
        /// 2 otherwise, which is also the starting value.
        /// </summary>
        public int ExitClicks
        {
            get { return _whereClick; }
        }
        #endregion

        #region オーバーライド　WndProc メッセージキャッチ
        protected override void WndProc(ref Message m)
        {
            //必ず基本クラスのWndProcも呼び出す
            base.WndProc(ref m);
        }
        #endregion

        #region オーバーライド ProcessDialogKey( keyData )
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                    _ExitKey = keyData;
                    this.Close();
                    break;

                // Shift+Tab でも Tab と同じく閉じる（呼出し元が逆方向へフォーカス移動する）
                case Keys.Shift | Keys.Tab:
                    _ExitKey = keyData;
                    this.Close();
                    break;

                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region BizCalendar_Load
        private void BizCalendar_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The calendar sits at (0,0), so this makes the client area and the calendar cover
                // the same rectangle.
                ClientSize = bizCalendar1.Size;

                //表示位置設定 
                Control tgtControl = _TargetControl.Parent;
                // Adds the Location of each container between the target and its Form. For
                // example, a Panel at (10,20) inside a GroupBox at (5,5) gives xpos 15 and ypos
                // 25.
                int ypos = 0, xpos = 0;
                while (true)
                {

                    if (tgtControl == null)
                    {
                        break;
                    }
                    if (tgtControl is Form)
                    {
                        break;
                    }
                    //制御しているテキストボックスがコンテナに含まれている場合も考慮して座標求める。
                    ypos += tgtControl.Location.Y;
                    xpos += tgtControl.Location.X;
                    tgtControl = tgtControl.Parent;
                }


                this.Top += ypos;
                this.Left += xpos;

                // Taking the form as starting at (0,0), an owner client origin at screen (100,200)
                // and a target at (30,40) with the offsets above give formBase (145,265).
                Point formBase = base.Owner.PointToScreen(_TargetControl.Location);

                formBase.Y += this.Top;
                formBase.X += this.Left;
                Size baseSize = _TargetControl.Size;


                //スクリーンがおさまるホームスクリーン矩形を取得
                Rectangle r = System.Windows.Forms.Screen.GetWorkingArea(formBase);

                // The point starts at the target's top-left corner on screen and is then moved
                // down by the target's height.
                Point point = formBase;

                //コントロールの下に表示
                point.Y += (baseSize.Height);


                //ディスプレイ矩形内におさまるよう表示位置調整

                //水平位置
                if (point.X < r.X)
                {
                    point.X = r.X;
                }
                else if (point.X > r.Width + r.X - Width)
                {
                    // This keeps the whole width on screen. With a working area at X 0 and 1920
                    // wide and a form 180 wide, X is capped at 1740.
                    point.X = r.Width + r.X - Width;
                }

                //垂直位置
                if (point.Y < r.Y)
                {
                    point.Y = r.Y;
                }
                else if (point.Y > r.Height + r.Y - Height)
                {
                    // With no room below, the form moves above the target. For example, a target
                    // top of 1000 and height of 20 gives Y 1020, and a form height of 190 moves it
                    // to 810, so its bottom meets the target's top.
                    point.Y -= Height + baseSize.Height;

                    if (point.Y + Height > r.Height + r.Y)
                    {
                        // If the flipped form still overruns the bottom, this pins its bottom edge
                        // to the working area's bottom.
                        point.Y = r.Height + r.Y - Height;
                    }
                }


                Location = point;

            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region bizCalendar1_DateSelected
        private void bizCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            try
            {
                // Clicking the day that is already selected leaves the flag false, so MouseUp then
                // reports 2.
                if (_SelectedDate != e.Start.Date)
                {
                    _SelectedDate = e.Start.Date;
                    _IsDateSelected = true;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region bizCalendar1_KeyDown
        private void bizCalendar1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyCode ignores modifiers, so Shift+Return also closes the form and is stored as
                // Return.
                if ((e.KeyCode == Keys.F4) || (e.KeyCode == Keys.Escape) || (e.KeyCode == Keys.Return))
                {
                    _ExitKey = e.KeyCode;
                    this.Close();
                    return;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region bizCalendar1_MouseUp
        private void bizCalendar1_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                //左クリックの場合のみ処理を実行する
                if (e.Button == MouseButtons.Left)
                {
                    // A press that starts on the calendar and is released outside it reports a
                    // release point beyond the client rectangle.
                    if (!(e.Location.X >= this.ClientRectangle.Left) ||
                        !(e.Location.Y >= this.ClientRectangle.Top) ||
                        !(e.Location.X <= this.ClientRectangle.Right) ||
                        !(e.Location.Y <= this.ClientRectangle.Bottom))
                    {
                        _whereClick = 1;
                    }
                    else
                    {
                        if (_IsDateSelected)
                        {
                            _whereClick = 0;
                        }
                        else
                        {
                            _whereClick = 2;
                        }
                    }

                    // Every left release closes the form, whether or not a date was picked.
                    Close();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs for other buttons and on exceptions too, so no stale flag carries into the
                // next click.
                _IsDateSelected = false;
            }
        }
        #endregion

        #region bizCalendar1_MouseCaptureChanged
        private void bizCalendar1_MouseCaptureChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
