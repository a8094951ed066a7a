/*
 * Column whose InitValue, DirtyCheck and EnterMove are stored on a BizDataGridViewCheckBoxCell
 * template and pushed down to the column's cells. Each getter reads the template. Each setter does
 * nothing for an unchanged value; otherwise it writes the template and, once the column sits in a
 * grid, the cell at this column's index in every row. The template must stay a
 * BizDataGridViewCheckBoxCell, which the constructor supplies and the CellTemplate setter
 * enforces.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BizControls
{
	/// <summary>
	/// BizDataGridViewの列を表す列を初期化します。
	/// </summary>
	public class BizDataGridViewCheckBoxColumn : DataGridViewColumn
	{

		#region プロパティ

		/// <summary>
		/// 変化検知を行うための初期値を取得、設定を行います。
		/// </summary>
		[DefaultValue(false)]
		[Category("BizControls")]
		[Description("入力値の変化を検知するために使用する初期値です。")]
		public bool InitValue
		{
			get
			{
				return ((BizDataGridViewCheckBoxCell)this.CellTemplate).InitValue;
			}
			set
			{
				// Comparing with the current template value first skips the row loop when nothing
				// changes.
				if (this.InitValue != value)
				{
					((BizDataGridViewCheckBoxCell)this.CellTemplate).InitValue = value;

					if (this.DataGridView != null)
					{
						for (int i = 0, j = this.DataGridView.RowCount; i < j; i++)
						{
							// SharedRow reads the row without unsharing it; a shared row's cells
							// are used by every row that shares it, so one write reaches all of
							// them.
							DataGridViewRow row = this.DataGridView.Rows.SharedRow(i);
							((BizDataGridViewCheckBoxCell)row.Cells[this.Index]).InitValue = value;
						}
					}
				}
			}
		}

		/// <summary>
		/// 入力値の変化を行うかどうかを取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[Description("入力値の変化を検知するかどうかを指定します。")]
		[DefaultValue("False")]
		public bool DirtyCheck
		{
			get
			{
				return ((BizDataGridViewCheckBoxCell)this.CellTemplate).DirtyCheck;
			}
			set
			{
				if (this.DirtyCheck != value)
				{
					((BizDataGridViewCheckBoxCell)this.CellTemplate).DirtyCheck = value;

					if (this.DataGridView != null)
					{
						for (int i = 0, j = this.DataGridView.RowCount; i < j; i++)
						{
							DataGridViewRow row = this.DataGridView.Rows.SharedRow(i);
							((BizDataGridViewCheckBoxCell)row.Cells[this.Index]).DirtyCheck = value;
						}
					}
				}
			}
		}

		/// <summary>
		/// Enter時に、セルの移動の可否を取得、設定を行います。
		/// </summary>
		[Description("Enterキー押下時、フォーカス移動するかどうかを指定します。")]
		[DefaultValue("False")]
		[Category("BizControls")]
		public bool EnterMove
		{
			get
			{
				return ((BizDataGridViewCheckBoxCell)this.CellTemplate).EnterMove;
			}
			set
			{
				if (this.EnterMove != value)
				{
					((BizDataGridViewCheckBoxCell)this.CellTemplate).EnterMove = value;

					if (this.DataGridView != null)
					{
						for (int i = 0, j = this.DataGridView.RowCount; i < j; i++)
						{
							DataGridViewRow row = this.DataGridView.Rows.SharedRow(i);
							((BizDataGridViewCheckBoxCell)row.Cells[this.Index]).EnterMove = value;
						}
					}
				}
			}
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// 値がBizDataGridViewCheckBoxCellでなければエラー
				if (!(value is BizDataGridViewCheckBoxCell))
				{
					// A null value also lands here, since null is never a
					// BizDataGridViewCheckBoxCell, so the property getters above can always cast
					// the template.
					throw new System.InvalidCastException("ExDataGridViewCheckBoxCellオブジェクトを指定して下さい。");
				}
				base.CellTemplate = value;
			}
		}

		#endregion

		/// <summary>
		/// BizDataGridViewCheckBoxColumn クラスのインスタンスを初期化します。
		/// </summary>
		public BizDataGridViewCheckBoxColumn()
			: base(new BizDataGridViewCheckBoxCell())
		{
		}
	}
}
