/*
 * Defines a grid column for numeric input whose settings all live on its cell template, a
 * BizDataGridViewNumTextBoxCell created by the constructor. Each property getter casts
 * CellTemplate and reads through to it, and each setter writes to it only when the value differs.
 * Setters that change how values look (digit lengths, comma, currency symbol and position,
 * InitValue) then copy the template's Format string into DefaultCellStyle.Format. Only the
 * template is written; cells already in rows are not walked here. The CellTemplate override
 * rejects any other cell type, so the casts in these properties find the type they expect.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace BizControls
{
    /// <summary>
    /// BizDataGridView専用の数値入力セル。
    /// </summary>
    public class BizDataGridViewNumTextBoxColumn : DataGridViewColumn
    {
        #region "コントロールのプロパティで使用するカスタムクラス"

        /// <summary>
        /// 整数部の桁数を取得または設定します。
        /// </summary>
        /// <returns>桁数</returns>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(5)]
        [Description("整数部の桁数を取得または設定します。")]
        public int LengthInteger
        {
            get
            {
                // Reads straight from the template, so a column built by the constructor reports
                // whatever default the cell holds.
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).LengthInteger;
            }
            set
            {
                // Format is read after the template changes, so DefaultCellStyle receives the
                // pattern the cell reports for the new digit count.
                if (this.LengthInteger != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).LengthInteger = value;
                    // フォーマットの再設定が必要なので、DataGridView側もいじる必要がある
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }

        /// <summary>
        /// 小数部の桁数を取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("小数部の桁数を取得または設定します。")]
        public int LengthDecimal
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).LengthDecimal;
            }
            set
            {
                // The same refresh follows as for LengthInteger, because the decimal digits are
                // part of the display pattern.
                if (this.LengthDecimal != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).LengthDecimal = value;
                    // フォーマットの再設定が必要なので、DataGridView側もいじる必要がある
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }
        
        /// <summary>
        /// カンマ区切りを表示するかを取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("カンマ区切りを表示するかを取得または設定します。")]
        public bool ShowComma
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).ShowComma;
            }
            set
            {
                // Turning grouping on or off also refreshes the copied Format string.
                if (this.ShowComma != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).ShowComma = value;
                    // フォーマットの再設定が必要なので、DataGridView側もいじる必要がある
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }

        /// <summary>
        /// 最大値を取得または設定します。
        /// </summary>
        /// <value>数値 : 最大値を設定する</value>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(99999)]
        [Description("最大値を取得または設定します。")]
        public decimal MaxValue
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).MaxValue;
            }
            set
            {
                // The bounds are not part of the display pattern, so Format is not refreshed here.
                if (this.MaxValue != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).MaxValue = value;
                }
            }
        }

        /// <summary>
        /// 最小値を取得または設定します。
        /// </summary>
        /// <value>数値 : 最小値を設定する</value>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(-99999)]
        [Description("最小値を取得または設定します。")]
        public decimal MinimumValue
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).MinimumValue;
            }
            set
            {
                // Same pass-through as MaxValue; this setter does not compare the new value with
                // MaxValue.
                if (this.MinimumValue != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).MinimumValue = value;
                }
            }
        }


        /// <summary>
        /// 通貨記号を取得または設定します。
        /// </summary>
        /// <value>文字 : 通貨記号を設定する</value>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("通貨記号を取得または設定します。")]
        public string CurrencySymbol
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).CurrencySymbol;
            }
            set
            {
                // 通貨記号は1文字のみ
                if (value.Length > 1)
                {
                    // A longer symbol is not rejected but replaced by an empty string. For
                    // example, "US$" becomes "" and then clears any symbol that was set before.
                    value = string.Empty;
                }
                if (this.CurrencySymbol != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).CurrencySymbol = value;
                    // フォーマットの再設定が必要なので、DataGridView側もいじる必要がある
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }

        /// <summary>
        /// 通貨記号の表示位置を取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(BizNumTextBox.Position.Front)]
        [Description("通貨記号の表示位置を取得または設定します。")]
        public BizNumTextBox.Position CurrencySymbolPosition
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).CurrencySymbolPosition;
            }
            set
            {
                // Position changes where the symbol appears in the pattern, so Format is copied
                // again.
                if (this.CurrencySymbolPosition != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).CurrencySymbolPosition = value;
                    // フォーマットの再設定が必要なので、DataGridView側もいじる必要がある
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }


        /// <summary>
        /// 現在値を取得。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(false)]
        public decimal CurrentValue
        {
            get
            {
                decimal d = 0;
                // This reads the template's value, not any row's cell, so it reflects the value
                // set through InitValue rather than user input. Text that does not parse as a
                // decimal, or no value at all, gives 0.
                if (decimal.TryParse(Convert.ToString(((BizDataGridViewNumTextBoxCell)base.CellTemplate).Value), out d))
                {
                    return d;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Enterキーでフォーカス移動するかを取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Enterキーでフォーカス移動するかを取得または設定します。")]
        public bool EnterMove
        {
            get
            {
                // EnterMove, NegativeColor, HighLight, ColorCheck, FocusColor, DirtyCheck and
                // AllowNullValue are plain pass-throughs to the template and leave
                // DefaultCellStyle alone.
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).EnterMove;
            }
            set
            {
                if (this.EnterMove != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).EnterMove = value;
                }
            }
        }

        /// <summary>
        /// 値が負数の時の色を設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [Description("値が負数の時の色を設定します。")]
        public Color NegativeColor
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).NegativeColor;
            }
            set
            {
                if (this.NegativeColor != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).NegativeColor = value;
                }
            }
        }

        /// <summary>
        /// フォーカスを取得した時全選択するかを取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("フォーカスを取得した時全選択するかを取得または設定します。")]
        public bool HighLight
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).HighLight;
            }
            set
            {
                if (this.HighLight != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).HighLight = value;
                }
            }
        }

        /// <summary>
        /// フォーカス取得時、背景色を着色するか。
        /// </summary>
        [Category("GSOLオリジナル")]
        [DefaultValue(false)]
        [Description("フォーカス取得時、背景色を黄色く着色するかどうかを取得または設定します。")]
        public bool ColorCheck
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).ColorCheck;
            }
            set
            {
                if (this.ColorCheck != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).ColorCheck = value;
                }
            }
        }

        /// <summary>
        /// フォーカス取得時の色
        /// </summary>
        [Category("GSOLオリジナル")]
        [TypeConverter(typeof(ColorConverter))]
        [DefaultValue(typeof(SystemColors), "Window")]
        [Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")]
        public Color FocusColor
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).FocusColor;
            }
            set
            {
                if (this.FocusColor != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).FocusColor = value;
                }
            }
        }


        /// <summary>
        /// 入力値の変化を検知するための初期値を取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [DefaultValue("")]
        [Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
        public string InitValue
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).InitValue;
            }
            set
            {
                // Because CurrentValue parses the template's Value, InitValue "12.5" makes
                // CurrentValue return 12.5, while "abc" or an empty string makes it return 0.
                if (this.InitValue != value)
                {
                    // 値の書式設定用フォーマットが必要なセルテンプレートに対して値を再設定しないと単体では機能しない
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).Value = value;

                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).InitValue = value;
                    // Refreshed after both writes, so the pattern is the one the cell reports once
                    // its Value and InitValue are set.
                    DefaultCellStyle.Format = this.Format;
                }
            }
        }

        /// <summary>
        /// 入力値の変化を検知するかどうかを取得または設定します。
        /// </summary>
        [Category("GSOLオリジナル")]
        [DefaultValue(false)]
        [Description("入力値の変化を検知するかどうかを取得または設定します。")]
        public bool DirtyCheck
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).DirtyCheck;
            }
            set
            {
                if (this.DirtyCheck != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).DirtyCheck = value;
                }
            }
        }

        /// <summary>
        /// Null値を許可するかどうかを取得または設定します。
        /// </summary>
        /// <returns>true : Null値を許可、 false : Null値を許可しない</returns>
        [Category("GSOLオリジナル")]
        [DefaultValue(false)]
        [Description("Null値を許可するかどうかを取得または設定します。")]
        public bool AllowNullValue
        {
            get
            {
                return ((BizDataGridViewNumTextBoxCell)this.CellTemplate).AllowNullValue;
            }
            set
            {
                if (this.AllowNullValue != value)
                {
                    ((BizDataGridViewNumTextBoxCell)base.CellTemplate).AllowNullValue = value;
                }
            }
        }


        // Column を作るときのひな形も BizDataGridViewNumTextBoxCell で作る
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // A null value or any other cell type fails the type test and throws
            // InvalidCastException, so base.CellTemplate only ever holds the numeric cell.
            set
            {
                // Valueをここでチェック
                // BizDataGridView以外のセルにしていたら怒る。
                if (!(value is BizDataGridViewNumTextBoxCell))
                {
                    throw new InvalidCastException("BizDataGridViewNumTextBoxCellオブジェクトを指定して下さい。");
                }
                base.CellTemplate = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The base constructor receives a fresh numeric cell as the template, which every property
        /// above reads.
        /// </summary>
        public BizDataGridViewNumTextBoxColumn()
            : base(new BizDataGridViewNumTextBoxCell())
        {
            // Format is not copied here; DefaultCellStyle.Format gets the pattern only once a
            // display setting changes.
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
        #endregion


        #region コントロールプロパティで使用するカスタムクラス

        /// <summary>
        /// フォーマット情報を取得する。
        /// </summary>
        public string Format
        {
            get
            {
                // Read-only and computed by the cell; the display setters copy this value into
                // DefaultCellStyle.
                return ((BizDataGridViewNumTextBoxCell)base.CellTemplate).Format;
            }
        }



        #endregion
    }
}
