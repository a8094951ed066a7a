using System.Windows.Forms;
using System.ComponentModel;

namespace BizControls
{
	/// <summary>
	/// DataGridViewに表示されるCheckboxを表すセルです。
	/// </summary>
	public class BizDataGridViewCheckBoxCell : DataGridViewCheckBoxCell, IDataGridViewCellMovable
	{

		#region フィールド

		/// <summary>
		/// 初期値
		/// </summary>
		private bool _InitValue = false;

		/// <summary>
		/// 変化検知のステータス
		/// </summary>
		private bool _IsDirtyCheck = false;

		/// <summary>
		/// Enterで移動するか
		/// </summary>
		private bool _IsEnterMove = false;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// BizDataGridViewCheckBoxCell	クラスのインスタンスを初期化します。
		/// </summary>
		public BizDataGridViewCheckBoxCell()
			: base()
		{
			// No setup beyond the field initializers; InitValue, DirtyCheck and EnterMove all
			// start false.
			return;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 入力変化時を検知するための初期値を取得、設定を行います。
		/// </summary>
		[DefaultValue(false)]
		[Category("BizControls")]
		[Description("入力値の変化を検知するために使用する初期値です。")]
		public bool InitValue
		{
			get
			{
				return this._InitValue;
			}
			set
			{
				this._InitValue = value;
			}
		}

		/// <summary>
		/// 入力変化検知を行うかどうかを取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[Description("入力値の変化を検知するかどうかを指定します。")]
		[DefaultValue("False")]
		public bool DirtyCheck
		{
			get
			{
				return this._IsDirtyCheck;
			}
			set
			{
				this._IsDirtyCheck = value;
			}
		}

		/// <summary>
		/// Enter時、セルの移動の可否を取得、設定を行います。
		/// </summary>
		[Description("Enterキー押下時、フォーカス移動するかどうかを指定します。")]
		[DefaultValue("False")]
		[Category("BizControls")]
		public bool EnterMove
		{
			get
			{
				return this._IsEnterMove;
			}
			set
			{
				this._IsEnterMove = value;
			}
		}

		/// <summary>
		/// Enter時、セルを移動するかどうかを取得、設定を行います。
		/// </summary>
		public bool IsMove
		{
			get
			{
				return this.EnterMove;
			}
			set
			{
				this.EnterMove = value;
			}
		}

		#endregion
	}
}
