/*
 * Extends MaskedTextBox into a postal-code field that can look up addresses in an Address.csv file
 * in the application's startup folder. The first instance built in a process with an entry
 * assembly reads the file into a static dictionary keyed by the still-quoted first field. Setting
 * ZipCode strips the value to digits and looks it up there, falling back to a prefix LIKE query on
 * the same file through the shared OLE DB command. Matches go into a static DataTable shared by
 * all instances; several matches open FormAddress for a choice, and a single match is taken
 * directly. The overrides add focus colouring, select-all on entry or first click, Enter-to-Tab,
 * and dirty reporting on Leave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// 既存のMaskedTextBoxの機能を拡張したコントロールクラスです
    /// </summary>
    [ToolboxBitmap(typeof(MaskedTextBox))]
    public class BizZipCodetBox : MaskedTextBox, IDirtyCheckable
    {
        // 関連オブジェクト
        internal static OleDbConnection con = new OleDbConnection();
        /// <summary>
        /// Static, so every instance shares one connection, command, adapter and result table;
        /// GetAddress clears and refills dt, so a lookup in one box replaces the rows another box
        /// left there.
        /// </summary>
        internal static OleDbCommand command = new OleDbCommand();
        /// <summary>
        /// Data Source is the startup folder rather than a file: the text provider treats the
        /// folder as the database and each CSV file in it as a table, which is why the query
        /// selects from Address.csv.
        /// </summary>
        internal static string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                                + Application.StartupPath
                                                + @"\"
                                                + ";Extended Properties=\"Text;HDR=YES;FMT=Delimited\"";
        internal static OleDbDataAdapter da = new OleDbDataAdapter();
        internal static DataTable dt = new DataTable();

        #region メンバ変数

        /// <summary>
        /// 郵便番号
        /// </summary>
        private string zipCode;

        /// <summary>
        /// 住所
        /// </summary>
        private string address;

        /// <summary>
        /// フォーカス移動フラグ
        /// </summary>
        private bool enterMove;

        /// <summary>
        /// フォーカス着色チェックフラグ
        /// </summary>
        private bool booCheckFocus;

        /// <summary>
        /// 着色処理を行うか
        /// </summary>
        private bool booColorChanged;

        /// <summary>
        /// 初期値
        /// </summary>
        private string strInitValue;

        /// <summary>
        /// DirtyCheckableチェッカー
        /// </summary>
        private IDirtyChecker theChecker;

        /// <summary>
        /// 本体チェックフラグ
        /// </summary>
        private bool booDirtyCheck;

        private Color focusColor;

        /// <summary>
        /// Saved in OnEnter just before the focus colour is applied and written back in OnLeave;
        /// both steps happen only when ColorCheck is on.
        /// </summary>
        private Color defaultBackColor;

        /// <summary>
        /// Keys are the raw first CSV field with its quotes, and values are the raw second field;
        /// the dictionary is filled once per process, because createdDictionary stays true
        /// afterwards.
        /// </summary>
        private static Dictionary<string, string> dictionary = new Dictionary<string, string>();
        private static bool createdDictionary = false;

        #endregion

        #region 実装と破棄

        /// <summary>
        /// この ContainerControl によって使用されているすべてのリソースを破棄します。 
        /// </summary>
        /// <param name="disposing_"> 
        /// マネージ リソースを破棄する場合は true を指定し、破棄しない場合は false。 
        /// </param> 
        protected override void Dispose(bool disposing_)
        {
            if (disposing_ && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing_);
        }

        #endregion
        #region コンポーネント デザイナースクリプト

        /// <summary>
        ///  デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コードエディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BizZipCodetBox
            // 
            this.ResumeLayout(false);

        }

        #endregion (コンポーネント デザイナースクリプト)

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BizZipCodetBox()
        {
            // The designer setup runs first; the rest sets the fields, the mask and the shared
            // lookup objects.
            InitializeComponent();

            try
            {
                // メンバ変数の初期化
                zipCode = string.Empty;
                address = string.Empty;
                enterMove = false;
                booCheckFocus = true;
                booColorChanged = false;
                strInitValue = string.Empty;
                firstClick = false;

                // プロパティ初期化
                Mask = "000-0000";

                // Each static member is set only while it is still empty, so the first instance
                // configures them and later instances leave them untouched.
                if (string.IsNullOrEmpty(con.ConnectionString))
                    con.ConnectionString = connectionString;

                if (command.Connection == null)
                    command.Connection = con;

                // '?' is a positional OLE DB parameter; GetAddress fills it with the digits plus a
                // trailing %.
                if (string.IsNullOrEmpty(command.CommandText))
                    command.CommandText = "select * from Address.csv where ZipCode like ? order by ZipCode";

                // With no entry assembly, no file is read, and the dictionary and the DataTable
                // columns stay empty.
                if (Assembly.GetEntryAssembly() != null)
                {
                    // The file is read as Shift-JIS and is opened on every construction that has
                    // an entry assembly, even after the dictionary exists; a missing Address.csv
                    // makes the constructor throw.
                    using (StreamReader reader = new StreamReader(Application.StartupPath +
                                                    @"\" + @"Address.csv", Encoding.GetEncoding("shift-jis")))
                    {
                        if (!createdDictionary)
                        {
                            while (!reader.EndOfStream)
                            {
                                // A line without two comma-separated fields, such as a blank
                                // last line, is skipped; a comma inside an address cuts it
                                // short.
                                string[] line = reader.ReadLine().Split(',');
                                // Duplicate keys keep their first line; the header line is stored
                                // like any other, keyed by its first column name.
                                if (line.Length > 1 && !dictionary.ContainsKey(line[0]))
                                    dictionary.Add(line[0], line[1]);
                            }
                            // The two DataTable columns are added in the same one-time branch, so
                            // they exist exactly once; the rows added in GetAddress fill these two
                            // columns in order.
                            createdDictionary = true;
                            // DataTable
                            dt.Columns.Add("郵便番号");
                            dt.Columns.Add("住所");
                        }
                        reader.Close();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 本体値の変更をチェックする
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            // Compares Text with the baseline set through InitValue; the baseline starts as
            // string.Empty from the constructor.
            return strInitValue != this.Text;
        }

        /// <summary>
        /// チェッカーを設定する
        /// </summary>
        /// <param name="aChecker"></param>
        public void Attach(IDirtyChecker aChecker)
        {
            theChecker = aChecker;
        }

        /// <summary>
        /// 郵便番号
        /// </summary>
        [DefaultValue(""), Browsable(false), Category("BizControls")]
        public string ZipCode
        {
            get { return zipCode; }
            set
            {
                zipCode = value;
                // A null or empty value is stored without a lookup and leaves Address as it was;
                // any other value runs GetAddress, which may replace the stored zipCode with the
                // code of the matched or chosen row.
                if (!string.IsNullOrEmpty(zipCode))
                {
                    // 住所
                    GetAddress();
                }
            }
        }

        /// <summary>
        /// 住所
        /// </summary>
        [DefaultValue(""), Browsable(false), Category("BizControls")]
        public string Address { get { return address; } }

        /// <summary>
        /// Enter押下時、フォーカスを移動するかを取得または設定します。
        /// </summary>
        [Category("BizControls"),
        Description("Enterキーでフォーカス移動するかを取得または設定します。"),
        DefaultValue(false),
        Browsable(true)
        ]
        public bool EnterMove
        {
            get { return enterMove; }
            set { enterMove = value; }
        }

        /// <summary>
        /// 値を全部選択するかを取得または設定します
        /// </summary>
        [Category("BizControls"),
        Description("フォーカスを取得した時全選択するかを取得または設定します。"),
        DefaultValue(true),
        Browsable(true)
        ]
        public bool HighLight
        {
            get { return booCheckFocus; }
            set { booCheckFocus = value; }
        }

        /// <summary>
        /// 着色処理を行うかを取得または設定します
        /// </summary>
        [DefaultValue(false),
        Category("BizControls"),
        Description("フォーカス取得時、背景色を黄色く着色するかどうかを取得または設定します。")
        ]
        public bool ColorCheck
        {
            get { return booColorChanged; }
            set { booColorChanged = value; }
        }

        /// <summary>
        /// 着色処理時の色を取得または設定します
        /// </summary>
        [TypeConverter(typeof(ColorConverter)),
        DefaultValue(typeof(SystemColors), "Window"),
        Category("BizControls"),
        Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")
        ]
        public Color FocusColor
        {
            get { return focusColor; }
            set { focusColor = value; }
        }

        /// <summary>
        /// 初期値を取得または設定します
        /// </summary>
        [DefaultValue(""),
        Category("BizControls"),
        Description("入力値の変化を検知するために使用する初期値を取得または設定します。")
        ]
        public string InitValue
        {
            get { return strInitValue; }
            set
            {
                // Text is set first and the baseline second, so IsDirty then compares Text, as the
                // mask holds it, against the value given here.
                Text = value;
                strInitValue = value;
            }
        }

        /// <summary>
        /// 本体値を取得または設定します
        /// </summary>
        [DefaultValue(false),
        Category("BizControls"),
        Description("入力値の変化を検知するかどうかを取得または設定します。")
        ]
        public bool DirtyCheck
        {
            get { return booDirtyCheck; }
            set { booDirtyCheck = value; }
        }

        /// <summary>
        /// OnKeyPressイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enterキーが押下された時
            if (e.KeyChar == '\r')
            {
                // フォーカス移動フラグがオンの時
                if (this.EnterMove && !Multiline)
                {
                    // フォーカス移動
                    SendKeys.SendWait("{TAB}");
                }
                // Enter is always marked handled, even when focus does not move, so it is not
                // processed as input; with EnterMove on and a single-line box, SendWait sends a
                // Tab keystroke and waits for it to be processed, which moves focus in tab order.
                e.Handled = true;
            }

            // OnKeyPressイベントの拡張をキャンセルする
            base.OnKeyPress(e);
        }

        /// <summary>
        /// OnEnterイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            // 着色フラグがオンの場合、FocusColorで着色する
            if (booColorChanged)
            {
                // The current background is saved on every entry, so a colour set in code while
                // the box is unfocused is the one OnLeave restores.
                defaultBackColor = this.BackColor;
                this.BackColor = focusColor;
            }

            if (HighLight)
            {
                // With HighLight on (the constructor's default), gaining focus marks the whole
                // content.
                Select();
                this.SelectAll();
            }

            // OnEnterイベントの拡張をキャンセルする
            base.OnEnter(e);
        }

        /// <summary>
        /// OnLeaveイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // 本体値の変更チェックがオンの場合
            if (booDirtyCheck && IsDirty() && theChecker != null)
            {
                // シグナルが飛ぶ
                theChecker.OnDetectDirt();
            }

            // 着色フラグがオンの場合、元の背景色に戻す
            if (booColorChanged)
            {
                // Restores the colour saved at the last OnEnter; if ColorCheck was turned on while
                // the box had focus, this is whatever an earlier entry saved, or Color.Empty if
                // there was none.
                this.BackColor = defaultBackColor;
            }

            // OnLeaveイベントの拡張をキャンセルする
            base.OnLeave(e);
        }

        /// <summary>
        /// OnMouseDownイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // firstClick is true only for the first press after the pointer entered an unfocused
            // box, so only the click that brings focus in reselects all text; later clicks are
            // left to normal caret handling.
            if (HighLight && firstClick)
            {
                this.SelectAll();
                firstClick = false;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// OnMouseEnterイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        bool firstClick = false;
        protected override void OnMouseEnter(EventArgs e)
        {
            // Example: the pointer enters while another control has focus, so firstClick is set;
            // the next press of any mouse button selects all and clears it. If the pointer enters
            // while this box already has focus, it stays false and clicks place the caret.
            if (Focused)
            {
                firstClick = false;
            }
            else
            {
                firstClick = true;
            }
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// OnMouseLeaveイベントを拡張する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving without a click cancels the pending select-all, so the next entry decides
            // afresh.
            firstClick = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// CSVファイルから郵便番号に相当する住所を探し出す
        /// </summary>
        private void GetAddress()
        {
            try
            {
                // 一度半角数字以外の記号を除く
                string zipCode = "";
                // Builds the digits-only form one character at a time: int.TryParse accepts a
                // single digit and rejects '-', spaces and prompt characters, so "123-4567"
                // becomes "1234567". This local zipCode hides the field, which is written only
                // through this.zipCode below.
                for (int i = 0; i < this.ZipCode.Length; i++)
                {
                    int temp;
                    if (int.TryParse(this.ZipCode[i].ToString(), out temp))
                    {
                        zipCode += temp;
                    }
                }

                // The shared result table is emptied before each lookup, so rows left by an
                // earlier lookup in any instance are dropped.
                dt.Clear();

                // Dictionary keys keep the quotes from the CSV line, so the digits are wrapped in
                // double quotes to match, e.g. 1234567 is looked up as "1234567" with the quotes.
                string strCmp = "\"" + zipCode + "\"";

                // Only an exact key match uses the dictionary; anything else, including a partial
                // code, goes to the database query.
                if (dictionary.ContainsKey(strCmp))
                {
                    string theAddress = dictionary[strCmp].Replace("\"", "");
                    // One CSV value may hold several addresses separated by '|', and each becomes
                    // its own row with the same code, e.g. A|B for 1234567 gives (1234567, A) and
                    // (1234567, B).
                    string[] res = theAddress.Split('|');
                    object[] val = new object[] { zipCode, null };
                    for (int i = 0; i < res.Length; i++)
                    {
                        val[1] = res[i];
                        dt.Rows.Add(val);
                    }
                }
                else
                {
                    OleDbParameter p = new OleDbParameter();
                    // The trailing % makes a prefix match, so a partial code such as 123 finds
                    // every code starting with 123; an empty digit string becomes just %, which
                    // matches every row.
                    p.Value = zipCode + "%";
                    // The parameter is added to the shared command and removed afterwards, even
                    // when Fill throws, so the next lookup has only its own parameter.
                    command.Parameters.Add(p);
                    try
                    {
                        // The adapter fills a fresh local table whose rows are then split into dt;
                        // column 0 is read as the code and column 1 as the address list, by
                        // position rather than by header name.
                        da.SelectCommand = command;
                        dt.Clear();
                        DataTable table = new DataTable();
                        da.Fill(table);
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            string[] res = table.Rows[i][1].ToString().Split('|');
                            for (int j = 0; j < res.Length; j++)
                            {
                                dt.Rows.Add(new object[] { table.Rows[i][0], res[j] });
                            }
                        }
                    }
                    finally
                    {
                        command.Parameters.Remove(p);
                    }
                }

                // More than one row, from either path, opens FormAddress modally so the user picks
                // one; its ZipCode and Address become this control's values, and the dialog is
                // disposed right after.
                if (dt.Rows.Count > 1)
                {
                    FormAddress formAddress = new FormAddress(this);
                    formAddress.AddressList = dt;
                    formAddress.ShowDialog(this);
                    this.zipCode = formAddress.ZipCode;
                    this.address = formAddress.Address;
                    formAddress.Dispose();
                }
                else if (dt.Rows.Count != 0)
                {
                    // A single row is taken directly, and its code replaces the stored zipCode, so
                    // a prefix query that found one longer code stores that full code.
                    this.zipCode = dt.Rows[0][0].ToString();
                    this.address = dt.Rows[0][1].ToString();
                }
                else
                {
                    // With no match only the address is cleared; zipCode keeps the assigned value
                    // in its original form, not reduced to digits.
                    address = string.Empty;
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
