/*
 * Defines a grid column for text input whose settings live on a BizDataGridViewTextBoxCell
 * template. Each property reads from the template. On a change, the setter writes the template
 * first and then, if the column belongs to a grid, walks every row and writes the same value into
 * this column's cell. Equal values return at once, so no walk happens. The rows are fetched with
 * SharedRow, which does not unshare them. One cell in a shared row stands for several rows, so a
 * single write covers all of them. The CellTemplate override accepts only the text cell type,
 * which the casts rely on.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace BizControls
{
    /// <summary>
    /// BizDataGridViewコントロール専用のテキストセルを表します。
    /// </summary>
    public class BizDataGridViewTextBoxColumn : DataGridViewColumn
    {
        #region カスタムプロパティ
        /// <summary>
        /// 入力可能な最大の文字長を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue(32767)]
		[Description("入力可能な最大の文字長をバイト数単位で取得または設定します。")]
		public virtual int MaxByteLength
		{
			get
			{
                // The template is the one source for the getter; the cells in rows only receive
                // copies of what the setters write.
                return ((BizDataGridViewTextBoxCell)this.CellTemplate).MaxByteLength;
			}
			set
			{
				// Returning early skips the row walk when nothing changes.
				if(this.MaxByteLength == value)
				{
					return;
				}
                // CellTemplateの値を変更
                ((BizDataGridViewTextBoxCell)this.CellTemplate).MaxByteLength = value;

				// Before the column is added to a grid, only the template is changed.
				if(this.DataGridView == null)
				{
					return;
				}

                // CellTemplateから生成されたCellの値を変更
				int count = this.DataGridView.RowCount;
				// RowCount includes the new-row placeholder when the grid shows one, so that row's
				// cell is updated as well.
				for(int rows = 0; rows < count; rows++)
				{
					// Index is this column's position. For a column at index 2 in a grid of 3
					// rows, Cells[2] is set in rows 0, 1 and 2.
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
                    ((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).MaxByteLength = value;
				}
			}
        }

        /// <summary>
        /// 英大文字入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("英大文字入力の可否を取得または設定します。")]
		public virtual bool InputAlphaUpper
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputAlphaUpper);
			}
			set
			{
				// Same order as MaxByteLength: compare, write the template, then update every
				// row's cell if there is a grid.
				if(this.InputAlphaUpper == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputAlphaUpper = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputAlphaUpper = value;
				}
			}
		}

        /// <summary>
        /// 英小文字入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("英小文字入力の可否を取得または設定します。")]
		public virtual bool InputAlphaLower
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputAlphaLower);
			}
			set
			{
				// Each character-class flag is kept separately on the template and on every cell,
				// so changing one leaves the others as they are.
				if(this.InputAlphaLower == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputAlphaLower = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputAlphaLower = value;
				}
			}
		}

        /// <summary>
        /// 数字入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("数字入力の可否を取得または設定します。")]
		public virtual bool InputNumeric
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputNumeric);
			}
			set
			{
				// As with the other flags, a column with no grid only stores the value on the
				// template.
				if(this.InputNumeric == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputNumeric = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputNumeric = value;
				}
			}
		}

        /// <summary>
        /// 半角ｶﾅ入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("半角ｶﾅ入力の可否を取得または設定します。")]
		public virtual bool InputKanaHalf
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputKanaHalf);
			}
			set
			{
				if(this.InputKanaHalf == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputKanaHalf = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputKanaHalf = value;
				}
			}
		}

        /// <summary>
        /// 全角文字入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("全角文字入力の可否を取得または設定します。")]
		public virtual bool Input2Byte
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).Input2Byte);
			}
			set
			{
				if(this.Input2Byte == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).Input2Byte = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).Input2Byte = value;
				}
			}
		}

        /// <summary>
        /// 記号入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("記号入力の可否を取得または設定します。")]
		public virtual bool InputSymbol
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputSymbol);
			}
			set
			{
				if(this.InputSymbol == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputSymbol = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputSymbol = value;
				}
			}
		}

        /// <summary>
        /// 空白入力の可否を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("True")]
		[Description("空白入力の可否を取得または設定します。")]
		public virtual bool InputSpace
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InputSpace);
			}
			set
			{
				if(this.InputSpace == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).InputSpace = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InputSpace = value;
				}
			}
		}

        /// <summary>
        /// 入力値の変化を検知するために使用する初期値を取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("")]
		[Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
		public string InitValue
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).InitValue);
			}
			set
			{
				// Unlike the numeric column, the template's Value is not touched here; only
				// InitValue reaches the template and the cells.
				if(this.InitValue == value)
				{
					return;
				}
				((BizDataGridViewTextBoxCell)this.CellTemplate).InitValue = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).InitValue = value;
				}
			}
		}

        /// <summary>
        /// 入力値の変化を検知するかどうかを取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("False")]
		[Description("入力値の変化を検知するかどうかを取得または設定します。")]
		public bool DirtyCheck
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).DirtyCheck);
			}
			set
			{
				// DirtyCheck is pushed to every existing cell as well, so rows already in the grid
				// follow the new setting.
				if(this.DirtyCheck == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).DirtyCheck = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).DirtyCheck = value;
				}
			}
		}

        /// <summary>
        /// フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("False")]
		[Description("フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。")]
		public bool HighLight
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).HighLight);
			}
			set
			{
				if(this.HighLight == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).HighLight = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).HighLight = value;
				}
			}
		}

        /// <summary>
        /// Enterキー押下時、フォーカス移動するかどうかを取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("False")]
		[Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。")]
		public bool EnterMove
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).EnterMove);
			}
			set
			{
				if(this.EnterMove == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).EnterMove = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).EnterMove = value;
				}
			}
		}

        /// <summary>
        /// ImeModeプロパティで設定した値を維持するかどうか取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("False")]
		[Description("ImeModeプロパティで設定した値を維持するかどうか取得または設定します。")]
		public bool IMEControl
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).IMEControl);
			}
			set
			{
				// IMEControl and IMEMode are only stored on the template and the cells; the column
				// itself applies neither to an editor.
				if(this.IMEControl == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).IMEControl = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).IMEControl = value;
				}
			}
		}

        /// <summary>
        /// コントロールの IME (Input Method Editor) モードを取得または設定します。
        /// </summary>
		[Category("BizControls")]
        [DefaultValue("NoControl")]
		[Description("コントロールの IME (Input Method Editor) モードを取得または設定します。")]
		public ImeMode IMEMode
		{
			get
			{
				return (((BizDataGridViewTextBoxCell)this.CellTemplate).IMEMode);
			}
			set
			{
				if(this.IMEMode == value)
				{
					return;
				}

				((BizDataGridViewTextBoxCell)this.CellTemplate).IMEMode = value;
				if(this.DataGridView == null)
				{
					return;
				}
				int count = this.DataGridView.RowCount;
				for(int rows = 0; rows < count; rows++)
				{
					DataGridViewRow gridViewRow = this.DataGridView.Rows.SharedRow(rows);
					((BizDataGridViewTextBoxCell)gridViewRow.Cells[this.Index]).IMEMode = value;
				}
			}
		}
        #endregion

        #region 基本オーバーライド
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // A null value or any other cell type fails the type test and throws
            // InvalidCastException, which keeps the property casts above valid.
            set
            {
                // BizDataGridViewTextBoxCell以外がここに設定されたら例外
                if (!(value is BizDataGridViewTextBoxCell))
                {
                    throw new InvalidCastException("BizDataGridViewTextBoxCellオブジェクトを指定してください。");
                }
                base.CellTemplate = value;
            }
        }
        #endregion
        #region コンストラクタ
        /// <summary>
        /// Installs a fresh text cell as the template and leaves DefaultCellStyle untouched, unlike
        /// the numeric column.
        /// </summary>
        public BizDataGridViewTextBoxColumn()
            : base(new BizDataGridViewTextBoxCell())
        {
        }
        #endregion
    }
}
