using System;
using System.Drawing;

namespace BizControls
{
	/// <summary>
	/// BizDataGridViewCell移動後のイベントで使用するイベント引数クラスです。
	/// </summary>
	public class BizDataGridViewCellMovedEventArgs : EventArgs
	{
		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private int previousColumnIndex = -1;

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private int previousRowIndex = -1;

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private int newColumnIndex = -1;

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private int newRowIndex = -1;

		/// <summary>
		/// プロパティ格納領域
		/// </summary>
		private bool cancel = false;

		#region プロパティ
		/// <summary>
		/// 変更前の列インデックスを取得します
		/// </summary>
		public int PreviousColumnIndex
		{
			get
			{
				return this.previousColumnIndex;
			}
		}

		/// <summary>
		/// 変更前の行インデックスを取得します
		/// </summary>
		public int PreviousRowIndex
		{
			get
			{
				return this.previousRowIndex;
			}
		}

		/// <summary>
		/// 変更後の列インデックスを取得します
		/// </summary>
		public int NewColumnIndex
		{
			get
			{
				return this.newColumnIndex;
			}
		}

		/// <summary>
		/// 変更後の行インデックスを取得します
		/// </summary>
		public int NewRowIndex
		{
			get
			{
				return this.newRowIndex;
			}
		}

		/// <summary>
		/// セルの移動をキャンセルするかを取得、設定します
		/// </summary>
		public bool Cancel
		{
			// Handlers may set this to ask the raiser to undo or skip the move; it starts false.
			get
			{
				return this.cancel;
			}
			set
			{
				this.cancel = value;
			}
		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// 指定された値から BizDataGridViewCellMovedEventArgs クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="previousAddress">以前の col,row をカプセル化する Point。</param>
		/// <param name="newAddress">新しい col,row をカプセル化する Point。</param>
		public BizDataGridViewCellMovedEventArgs(Point previousAddress, Point newAddress)
            : this(previousAddress.X, previousAddress.Y, newAddress.X, newAddress.Y) { }


		/// <summary>
		/// 指定された値から BizDataGridViewCellMovedEventArgs クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="previousColumnIndex">以前の列インデックスを含む整数。</param>
		/// <param name="previousRowIndex">以前の行インデックスを含む整数。</param>
		/// <param name="newColumnIndex">新しい列インデックスを含む整数。</param>
		/// <param name="newRowIndex">新しい行インデックスを含む整数。</param>
		public BizDataGridViewCellMovedEventArgs(int previousColumnIndex, int previousRowIndex, int newColumnIndex, int newRowIndex)
        {
			// Indices are stored as given with no range check, so -1 or out-of-range values pass
			// through unchanged.
			this.previousColumnIndex = previousColumnIndex;
			this.previousRowIndex = previousRowIndex;
			this.newColumnIndex = newColumnIndex;
			this.newRowIndex = newRowIndex;
		}

		#endregion

	}
}
