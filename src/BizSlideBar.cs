/*
 * Draws a value within MinValue..MaxValue as two adjoining colored labels inside a bordered panel,
 * with the LowerColor part covering the share of the range up to Value along the chosen
 * Orientation. Each property setter that changes the look, OnResize and the constructor call
 * ResizeSlideBar, which recomputes both labels' bounds and colors while painting is suspended.
 * Dragging with the left button on either label or the panel, or turning the wheel over a label,
 * changes Value through its setter, which raises ValueChanged. Mouse events from the child
 * controls are passed on to this control's own event methods, so subscribers see them as events of
 * the slide bar.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace BizControls
{
    /// <summary>
    /// Makes ValueChanged the event the designer opens on double-click, and reuses the ProgressBar
    /// toolbox icon.
    /// </summary>
    [DefaultEvent("ValueChanged")]
    [ToolboxBitmap(typeof(ProgressBar))]

    public class BizSlideBar : System.Windows.Forms.Control
    {
        #region メソッド
        /// <summary>再描画の許可・禁止メッセージ</summary>
        public const int WM_SETREDRAW = 11;
        /// <summary>
        /// Used only by ResizeSlideBar, to switch painting off and back on around the label layout.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        #endregion

        #region コンポーネント
        /// <summary>
        /// label1 is always laid out at the left or bottom edge and label2 fills the rest; the
        /// designer sizes and anchors here are replaced by ResizeSlideBar.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Host of both labels, sized to the whole control in OnResize; its mouse events are
        /// forwarded like the labels'.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// 必要なデザイナ変数です。
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing managed resources and it has been
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)
            ((((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Lime;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.MouseCaptureChanged += new System.EventHandler(this.label_MouseCaptureChanged);
            this.label1.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            this.label1.DoubleClick += new System.EventHandler(this.label_DoubleClick);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.label1.Click += new System.EventHandler(this.label_Click);
            this.label1.MouseDoubleClick += new MouseEventHandler(this.label_MouseDoubleClick);
            this.label1.MouseClick += new MouseEventHandler(this.label_MouseClick);
            this.label1.MouseDown += new MouseEventHandler(this.label_MouseDown);
            this.label1.MouseHover += new EventHandler(this.label_MouseHover);
            this.label1.MouseUp += new MouseEventHandler(this.label_MouseUp);
            this.label1.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 0;
            this.label2.MouseCaptureChanged += new System.EventHandler(this.label_MouseCaptureChanged);
            this.label2.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            this.label2.DoubleClick += new System.EventHandler(this.label_DoubleClick);
            this.label2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.label2.Click += new System.EventHandler(this.label_Click);
            this.label2.MouseDoubleClick += new MouseEventHandler(this.label_MouseDoubleClick);
            this.label2.MouseClick += new MouseEventHandler(this.label_MouseClick);
            this.label2.MouseDown += new MouseEventHandler(this.label_MouseDown);
            this.label2.MouseHover += new EventHandler(this.label_MouseHover);
            this.label2.MouseUp += new MouseEventHandler(this.label_MouseUp);
            this.label2.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 0;
            this.panel1.DoubleClick += new System.EventHandler(this.label_DoubleClick);
            this.panel1.MouseCaptureChanged += new System.EventHandler(this.label_MouseCaptureChanged);
            this.panel1.MouseLeave += new System.EventHandler(this.label_MouseLeave);
            this.panel1.MouseMove += new MouseEventHandler(this.label_MouseMove);
            this.panel1.Click += new System.EventHandler(this.label_Click);
            this.panel1.MouseDoubleClick += new MouseEventHandler(this.label_MouseDoubleClick);
            this.panel1.MouseClick += new MouseEventHandler(this.label_MouseClick);
            this.panel1.MouseDown += new MouseEventHandler(this.label_MouseDown);
            this.panel1.MouseHover += new EventHandler(this.label_MouseHover);
            this.panel1.MouseUp += new MouseEventHandler(this.label_MouseUp);
            this.panel1.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            // 
            // SlideBar
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SlideBar";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region ValueChangedイベント
        /// <summary>値変更イベントデリゲート</summary>
        public event EventHandler<EventArgs> ValueChanged;
        #endregion

        #region プロパティ
        #region MinValue
        /// <summary>最小値</summary>
        private int minValue = 0;

        /// <summary>
        /// 最小値です。
        /// </summary>
        [Category("BizControls")]
        [Description("最小値を取得または設定します。(0～999999999)")]
        [DefaultValue(0)]
        public int MinValue
        {
            get { return minValue; }
            set
            {
                // Setting the current minimum again does nothing, including no relayout.
                if (minValue != value)
                {
                    // Values outside 0 to 999999999, or not below MaxValue, are dropped without an
                    // error. To move the range upward, set MaxValue before MinValue. A Value left
                    // below the new minimum is raised to it.
                    if (value >= 0 && value <= 999999999 && value < MaxValue)
                    {
                        // Example: with Value 50, setting MinValue to 60 stores 60 and then raises
                        // Value to 60.
                        minValue = value;
                        if (this.value < minValue)
                        {
                            // Going through the Value setter rather than the field raises
                            // ValueChanged for the clamp; minValue is already stored, so the clamp
                            // target passes the setter's range check.
                            Value = minValue;
                        }
                        // Runs even when Value was not clamped, because the ratio of the same
                        // Value changes with the new minimum.
                        ResizeSlideBar();
                    }
                }
            }
        }
        #endregion

        #region MaxValue
        /// <summary>最大値</summary>
        private int maxValue = 100;

        /// <summary>
        /// 最大値です。
        /// </summary>
        [Category("BizControls")]
        [Description("最大値を取得または設定します。(0～999999999)")]
        [DefaultValue(100)]
        public int MaxValue
        {
            get { return maxValue; }
            set
            {
                if (maxValue != value)
                {
                    // Values outside 0 to 999999999, or not above MinValue, are dropped without an
                    // error. To move the range downward, set MinValue before MaxValue. A Value left
                    // above the new maximum is lowered to it.
                    if (value >= 0 && value <= 999999999 && value > MinValue)
                    {
                        // Example: with Value 50, setting MaxValue to 40 stores 40 and lowers
                        // Value to 40, raising ValueChanged.
                        maxValue = value;
                        if (this.value > maxValue)
                        {
                            Value = maxValue;
                        }
                        ResizeSlideBar();
                    }
                }
            }
        }
        #endregion

        #region LowerColor
        /// <summary>下位の色</summary>
        private Color lowerColor = Color.Lime;

        /// <summary>
        /// 下位の色を設定します。
        /// </summary>
        [TypeConverter(typeof(ColorConverter))]
        [Category("BizControls")]
        [Description("下位の色を取得または設定します。")]
        [DefaultValue(typeof(Color), "Lime")]
        public Color LowerColor
        {
            get { return lowerColor; }
            set
            {
                // Relayout only on a real change; the color is applied to whichever label shows
                // the lower part for the current Orientation.
                if (lowerColor != value)
                {
                    lowerColor = value;
                    ResizeSlideBar();
                }
            }
        }
        #endregion

        #region HigherColor
        /// <summary>上位の色</summary>
        private Color higherColor = Color.DarkGreen;

        /// <summary>
        /// 上位の色を設定します。
        /// </summary>
        [TypeConverter(typeof(ColorConverter))]
        [Category("BizControls")]
        [Description("上位の色を取得または設定します。")]
        [DefaultValue(typeof(Color), "DarkGreen")]
        public Color HigherColor
        {
            get { return higherColor; }
            set
            {
                // Relayout only on a real change, as for LowerColor.
                if (higherColor != value)
                {
                    higherColor = value;
                    ResizeSlideBar();
                }
            }
        }
        #endregion

        #region Value
        /// <summary>値</summary>
        private int value = 50;

        /// <summary>
        /// 値を設定します。
        /// </summary>
        [Category("BizControls")]
        [Description("現在の値を取得または設定します。")]
        [DefaultValue(50)]
        public int Value
        {
            get { return value; }
            set
            {
                // Assigning the current value does nothing and raises no event.
                if (this.value != value)
                {
                    // A value outside MinValue..MaxValue is ignored without an error and without
                    // an event, so callers that may overshoot, such as the mouse handlers, clamp
                    // before assigning.
                    if (value >= MinValue && value <= MaxValue)
                    {
                        if (value > MaxValue)
                        {
                            this.value = MaxValue;
                        }
                        else if (value < MinValue)
                        {
                            this.value = MinValue;
                        }
                        else
                        {
                            this.value = value;
                        }
                        // The bar is redrawn before ValueChanged is raised, so handlers already
                        // see the new layout.
                        ResizeSlideBar();
                        // イベントの発生 
                        OnValueChanged(EventArgs.Empty);
                    }
                }
            }
        }
        #endregion

        #region Orientation
        /// <summary>スライドの方向</summary>
        private SliderOrientation orientation = SliderOrientation.LeftToRight;

        /// <summary>
        /// 傾きを示します。
        /// </summary>
        [Category("BizControls")]
        [Description("スライドの方向を取得または設定します。")]
        public SliderOrientation Orientation
        {
            get { return orientation; }
            set
            {
                // Relayout swaps the axis and colors as described in ResizeSlideBar.
                if (orientation != value)
                {
                    orientation = value;
                    ResizeSlideBar();
                }
            }
        }
        #endregion

        #region ドラッグ状態
        /// <summary>
        /// マウスダウンした位置
        /// </summary>
        private Point clickPoint = new Point();

        /// <summary>
        /// マウスダウンした時の値
        /// </summary>
        private int clickValue = 0;

        /// <summary>ドラッグ中は true それ以外は false</summary>
        private bool isDrag = false;
        #endregion
        #endregion

        #region 傾きの列挙
        /// <summary>
        /// Where MinValue sits: LeftToRight at the left, RightToLeft at the right, TopToBottom at
        /// the top, BottomToTop at the bottom; the LowerColor part grows away from that edge as
        /// Value rises.
        /// </summary>
        public enum SliderOrientation
        {
            LeftToRight,
            RightToLeft,
            TopToBottom,
            BottomToTop
        }
        #endregion

        #region コンストラクタ
        public BizSlideBar()
        {
            // Must run first: ResizeSlideBar and the wheel hookup below use the labels it creates.
            InitializeComponent();
            // Double buffering together with the redraw suspension in ResizeSlideBar keeps the bars from
            // flickering while dragging.
            DoubleBuffered = true;

            // Lays out the defaults, 50 of 0..100, as two halves; reading Handle inside it creates
            // the window handle if it does not exist yet.
            ResizeSlideBar();

            // ホイールのイベント
            label1.MouseWheel += new MouseEventHandler(this.label_MouseWheel);
            // Only the two labels get the wheel handler; the panel does not.
            label2.MouseWheel += new MouseEventHandler(this.label_MouseWheel);
        }
        #endregion

        #region OnValueChangedイベント

        /// <summary>
        /// 値が変化したときに発生します。
        /// </summary>
        [Description("値が変化した時に発生します。")]
        [Browsable(true)]
        protected virtual void OnValueChanged(EventArgs e)
        {
            // The delegate is copied to a local so an unsubscribe between the null check and the
            // call cannot leave it null.
            EventHandler<EventArgs> handler = ValueChanged;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region OnResize

        /// <summary>
        /// リサイズイベント。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The panel is kept at the full client size before ResizeSlideBar lays out the labels inside
            // it.
            panel1.Size = base.Size;
            panel1.Location = new Point(0, 0);
            // The labels are recomputed from the new Size, since their bounds are absolute pixel
            // values.
            ResizeSlideBar();

            // Resize subscribers run after the layout is already updated.
            base.OnResize(e);
        }
        #endregion

        #region マウスイベント

        #region ラベルのマウスイベント
        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The cursor position is converted to this control's coordinates instead of using
                // e.Location, because the sender may be either label or the panel, each with its
                // own origin.
                Point currentPoint = System.Windows.Forms.Cursor.Position;
                clickPoint = this.PointToClient(currentPoint);
                // The value at the press is the base that every later move adds its offset to.
                clickValue = Value;
                isDrag = true;
            }
            // e is passed on as received, so its coordinates are relative to the child that raised
            // it.
            base.OnMouseDown(e);
        }

        /// <summary>マウスのボタンを離したとき</summary>
        private void label_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a left-button release ends the drag started in label_MouseDown.
                isDrag = false;
            }
            base.OnMouseUp(e);
        }

        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without a left-button press in progress change nothing and are only forwarded.
            if (isDrag)
            {
                Point nowPoint = System.Windows.Forms.Cursor.Position;
                Point thisPoint = this.PointToClient(nowPoint);
                int displacement = 0;        // クリックポイントの隔たり
                decimal rate = 0;            // クリックポイントの割合
                int dispValue = 0;           // クリックポイントから計算した値の隔たり

                switch(orientation)
                {
                    case SliderOrientation.LeftToRight:
                    case SliderOrientation.RightToLeft:
                        // Positive when the cursor is right of the press point; RightToLeft
                        // reverses the sign in the second switch.
                        displacement = thisPoint.X - clickPoint.X;
                        // Pixel movement since the press is scaled to the value range. With width
                        // 200 and range 100, a 50-pixel move gives a rate of 0.25 and a change of
                        // 25. The cast truncates toward zero.
                        rate = (decimal)displacement / (decimal)Width;
                        dispValue = (int)((decimal)(MaxValue - MinValue) * rate);
                        break;
                    case SliderOrientation.TopToBottom:
                    case SliderOrientation.BottomToTop:
                        displacement = thisPoint.Y - clickPoint.Y;
                        // Vertical moves scale by Height: height 100 and range 0..200 make a
                        // 10-pixel move a change of 20.
                        rate = (decimal)displacement / (decimal)Height;
                        dispValue = (int)((decimal)(MaxValue - MinValue) * rate);
                        break;
                }
                // The change is applied to the value at the press, so slow movement adds up.
                int currentValue = clickValue;
                switch (orientation)
                {
                    case SliderOrientation.LeftToRight:
                    case SliderOrientation.TopToBottom:
                        currentValue += dispValue;
                        // Clamping here is required because the Value setter ignores out-of-range
                        // values; without it a fast drag past the end would leave the bar short of
                        // the edge.
                        if (currentValue > MaxValue)
                        {
                            Value = MaxValue;
                        }
                        else if (currentValue < MinValue)
                        {
                            Value = MinValue;
                        }
                        else
                        {
                            Value = currentValue;
                        }
                        break;
                    case SliderOrientation.RightToLeft:
                    case SliderOrientation.BottomToTop:
                        // Dragging left or up raises the value in these orientations, where the
                        // minimum sits at the right or bottom.
                        currentValue -= dispValue;
                        if (currentValue < MinValue)
                        {
                            Value = MinValue;
                        }
                        else if (currentValue > MaxValue)
                        {
                            Value = MaxValue;
                        }
                        else
                        {
                            Value = currentValue;
                        }
                        break;
                }
            }
            // Forwarded after Value, so MouseMove subscribers already see the new value.
            base.OnMouseMove(e);
        }

        /// <summary>
        /// ホイールを操作したとき
        /// </summary>
        private void label_MouseWheel(object sender, MouseEventArgs e)
        {
            // A zero delta leaves Value unchanged but is still forwarded below.
            if (e.Delta != 0)
            {
                // The step is a tenth of the range, truncated below: range 100 gives 10, range 25
                // gives 2, and a range under 10 gives 0, so the wheel then does not move the
                // value.
                decimal scalingFactor = (decimal)(MaxValue - MinValue) * 0.1m;
                int currentValue = 0;
                if (e.Delta > 0)
                {
                    // 拡大
                    currentValue = Value + (int)scalingFactor;
                    // Clamped to the end as with dragging, since the Value setter would ignore an
                    // overshoot.
                    if (currentValue <= MaxValue)
                    {
                        Value = currentValue;
                    }
                    else
                    {
                        Value = MaxValue;
                    }
                }
                else
                {
                    // 縮小
                    currentValue = Value - (int)scalingFactor;
                    if (currentValue >= MinValue)
                    {
                        Value = currentValue;
                    }
                    else
                    {
                        Value = MinValue;
                    }
                }
            }
            // As with the other forwarded events, the delta and position are those the label
            // received.
            base.OnMouseWheel(e);
        }

        /// <summary>クリック</summary>
        private void label_Click(object sender, EventArgs e)
        {
            // These handlers raise the control's own events for input on a label or the panel,
            // since the children cover the control's whole surface and it would otherwise never
            // see them.
            base.OnClick(e);
        }

        /// <summary>ダブルクリック</summary>
        private void label_DoubleClick(object sender, EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        /// <summary>クリック</summary>
		private void label_MouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        /// <summary>ダブルクリック</summary>
        private void label_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        private void label_MouseCaptureChanged(object sender, EventArgs e)
        {
            // Forwarded for the labels and the panel alike, with no effect on the drag state.
            base.OnMouseCaptureChanged(e);
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        private void label_MouseHover(object sender, EventArgs e)
        {
            base.OnMouseHover(e);
        }

        private void label_MouseEnter(object sender, EventArgs e)
        {
            base.OnMouseEnter(e);
        }
        #endregion
        #endregion

        #region リサイズ
        /// <summary>
        /// スライドバーをリサイズします。
        /// </summary>
        private void ResizeSlideBar()
        {
            // Painting is turned off so resizing and recoloring two labels shows as one update
            // instead of several flickering ones.
            SendMessage(Handle, BizSlideBar.WM_SETREDRAW, 0, 0);
            Label lblFirst = this.label1;
            Label lblSecond = this.label2;
            Color colorFirst = LowerColor;
            Color colorSecond = HigherColor;
            Size size = Size;
            int width = size.Width;
            int height = size.Height;
            // Share of the range below Value; the MinValue and MaxValue setters keep MaxValue
            // above MinValue, so the divisor is never zero. Example: Value 25 in 0..100 gives
            // 0.25.
            decimal ratio = ((decimal)Value - (decimal)MinValue) / ((decimal)MaxValue - (decimal)MinValue);

            switch (orientation)
            {
                case SliderOrientation.LeftToRight:
                    break;
                case SliderOrientation.RightToLeft:
                    // 左右が間違っているので、値を比率を逆転させる
                    ratio = 1m - ratio;
                    // With the inverted ratio and swapped colors the LowerColor part sits on the
                    // right: width 200 and ratio 0.25 give 150 px HigherColor on the left and 50
                    // px LowerColor on the right.
                    colorFirst = HigherColor;
                    colorSecond = LowerColor;
                    break;
                case SliderOrientation.TopToBottom:
                    // 上下が間違っているので、値を比率を逆転させる
                    ratio = 1m - ratio;
                    width = size.Height;
                    height = size.Width;
                    // The first label, at the bottom, shows the HigherColor part, so the
                    // LowerColor part grows down from the top.
                    colorFirst = HigherColor;
                    colorSecond = LowerColor;
                    break;
                case SliderOrientation.BottomToTop:
                    // For both vertical orientations width and height are swapped, so firstWidth
                    // below is measured along the control's height.
                    width = size.Height;
                    height = size.Width;
                    break;
            }

            // The first label's length along the slide axis; it is truncated, and the second label
            // takes the remainder, so both always add up to the full length.
            decimal firstWidth = (decimal)width * ratio;
            Point lblFirstLocation = new Point(0, 0);
            Point lblSecondLocation = new Point((int)firstWidth, 0);
            Size lblFirstSize = new Size((int)firstWidth, height);
            Size lblSecondSize = new Size((width - (int)firstWidth), height);

            // The horizontal case restores the values computed above; the vertical case stacks the
            // labels with the first one anchored to the bottom edge.
            switch (orientation)
            {
                case SliderOrientation.LeftToRight:
                case SliderOrientation.RightToLeft:
                    lblFirstLocation.X = 0;
                    lblFirstLocation.Y = 0;
                    lblSecondLocation.X = (int)firstWidth;
                    lblSecondLocation.Y = 0;
                    lblFirstSize.Width = (int)firstWidth;
                    lblFirstSize.Height = height;
                    lblSecondSize.Width = width - (int)firstWidth;
                    lblSecondSize.Height = height;
                    break;
                case SliderOrientation.TopToBottom:
                case SliderOrientation.BottomToTop:
                    lblFirstLocation.X = 0;
                    // Example for BottomToTop: height 200 and ratio 0.25 put a 50 px first label
                    // at Y 150 and a 150 px second label at Y 0.
                    lblFirstLocation.Y = size.Height - (int)firstWidth;
                    lblSecondLocation.X = 0;
                    lblSecondLocation.Y = 0;
                    lblFirstSize.Width = this.Width;
                    lblFirstSize.Height = (int)firstWidth;
                    lblSecondSize.Width = this.Width;
                    // The second label takes what the first one leaves, so the two cover the full
                    // height.
                    lblSecondSize.Height = this.Height - lblFirstSize.Height;
                    break;
            }

            // All bounds and colors are set while painting is off, so no half-updated state is
            // shown.
            lblFirst.Size = lblFirstSize;
            lblFirst.Location = lblFirstLocation;
            lblFirst.BackColor = colorFirst;

            lblSecond.Size = lblSecondSize;
            lblSecond.Location = lblSecondLocation;
            lblSecond.BackColor = colorSecond;

            // Painting is re-enabled first; Refresh then repaints the control and its labels once
            // with the new layout.
            SendMessage(Handle, BizSlideBar.WM_SETREDRAW, 1, 0);
            Refresh();
        }
        #endregion
    }
}
