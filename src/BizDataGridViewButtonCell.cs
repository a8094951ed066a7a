using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace BizControls
{
	/// <summary>
	/// DataGirdViewのセル上に表示されるButtonクラスオブジェクトです。
	/// </summary>
	public class BizDataGridViewButtonCell : DataGridViewButtonCell, IDataGridViewCustomElement
	{

		#region プロパティ

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private bool enabledValue = true;

		/// <summary>
		/// コントロールが有効かどうかを取得、設定を行います。
		/// </summary>
		[Description( "コントロールが有効かどうかを示します。" )]
		[Category( "BizControls" )]
		[DefaultValue( true )]
		public bool Enabled
		{
			get
			{
				// A disabled owner grid makes every button report disabled, whatever was set on
				// the cell.
				if ( this.OwnerDataGridView != null )
				{
					if ( this.OwnerDataGridView.Enabled == false )
					{
						return false;
					}
				}

				return this.enabledValue;
			}
			set
			{
				this.enabledValue = value;
			}
		}

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private DataGridView ownerDataGridView = null;

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private bool isOwnerDataGridViewBinding = false;
		
		#endregion

		/// <summary>
		/// BizDataGridViewButtonCell クラスのインスタンスを初期化します。
		/// </summary>
		public BizDataGridViewButtonCell()
			: base()
		{
			this.enabledValue = true;
			// Value starts as false, not null, so a new cell shows false as its text.
			this.Value = false;
		}

		#region 複製
		/// <summary>
		/// 指定した DataGridViewCell と同じプロパティを持つ,新しいDataGridViewCellを生成します。
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			BizDataGridViewButtonCell c = (BizDataGridViewButtonCell)base.Clone();
			// Copies the value set on the cell, not the effective one, so cloning a cell in a
			// disabled grid does not leave the copy disabled once the grid is enabled again.
			c.Enabled = this.enabledValue;

			return c;
		}
		#endregion

		/// <summary>
		/// セルを描画します。
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="clipBounds"></param>
		/// <param name="cellBounds"></param>
		/// <param name="rowIndex"></param>
		/// <param name="elementState"></param>
		/// <param name="value"></param>
		/// <param name="formattedValue"></param>
		/// <param name="errorText"></param>
		/// <param name="cellStyle"></param>
		/// <param name="advancedBorderStyle"></param>
		/// <param name="paintParts"></param>
		protected override void Paint( System.Drawing.Graphics graphics,
			System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value,
			object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts )
		{
			//無効の場合
			if ( this.Enabled == false )
			{
				SolidBrush cellBackground;
				// Each part is drawn only when requested in paintParts, matching how the base cell
				// honours partial repaints.
				if ( ( paintParts & DataGridViewPaintParts.Background ) == DataGridViewPaintParts.Background )
				{
					cellBackground = new SolidBrush( cellStyle.BackColor );
					graphics.FillRectangle( cellBackground, cellBounds );
					cellBackground.Dispose();
				}
				if ( ( paintParts & DataGridViewPaintParts.Border ) == DataGridViewPaintParts.Border )
				{
					this.PaintBorder( graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle );
				}

				// The button is inset by the border widths so it does not overdraw the border
				// painted above.
				Rectangle buttonArea = cellBounds;
				Rectangle buttonAdjustment = this.BorderWidths( advancedBorderStyle );
				buttonArea.X += buttonAdjustment.X;
				buttonArea.Y += buttonAdjustment.Y;
				buttonArea.Height -= buttonAdjustment.Y + buttonAdjustment.Height;
				buttonArea.Width -= buttonAdjustment.X + buttonAdjustment.Width;
				// 無効ボタン状態で表示
				ButtonRenderer.DrawButton( graphics, buttonArea, System.Windows.Forms.VisualStyles.PushButtonState.Disabled );
				// Non-string formatted values draw a blank disabled button with no caption. The
				// value and style handed in are used, so a shared row (index -1) paints too.
				if ( formattedValue is string )
				{
					//WindowsXPのデザインだと中心に描画される
					TextRenderer.DrawText( graphics, (string)formattedValue, cellStyle.Font, buttonArea, SystemColors.GrayText );
				}

			}
			else
			{
				base.Paint( graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts );
			}
		}

		#region IDataGridViewCustomElementインターフェース実装
		// IDataGridViewCustomElementインターフェース
		public DataGridView OwnerDataGridView
		{
			get
			{
				// Until an owner is set explicitly, the cell reports the grid it currently belongs
				// to.
				if ( this.isOwnerDataGridViewBinding == false )
				{
					return base.DataGridView;
				}
				else
				{
					return this.ownerDataGridView;
				}
			}
			set
			{
				if ( this.ownerDataGridView == value )
				{
					return;
				}
				this.ownerDataGridView = value;
				// Setting null returns to following base.DataGridView.
				this.isOwnerDataGridViewBinding = ( value == null ) ? false : true;
			}
		}
		#endregion
	}
}
