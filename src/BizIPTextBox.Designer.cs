namespace BizControls
{
    partial class BizIPTextBox
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtIP4th = new BizControls.BizTextBox();
            this.txtIP1st = new BizControls.BizTextBox();
            this.txtIP3rd = new BizControls.BizTextBox();
            this.txtIP2nd = new BizControls.BizTextBox();
            this.txtIPBase = new BizControls.BizTextBox();
            this.SuspendLayout();
            // 
            // txtIP4th
            // 
            this.txtIP4th.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtIP4th.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIP4th.FocusColor = System.Drawing.Color.Transparent;
            this.txtIP4th.InitValue = null;
            this.txtIP4th.Input2Byte = false;
            this.txtIP4th.InputAlphaLower = false;
            this.txtIP4th.InputAlphaUpper = false;
            this.txtIP4th.InputKanaHalf = false;
            this.txtIP4th.InputSpace = false;
            this.txtIP4th.InputSymbol = false;
            this.txtIP4th.Location = new System.Drawing.Point(99, 3);
            this.txtIP4th.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP4th.MaxByteLength = 3;
            this.txtIP4th.Name = "txtIP4th";
            this.txtIP4th.Size = new System.Drawing.Size(26, 16);
            this.txtIP4th.TabIndex = 3;
            this.txtIP4th.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
            this.txtIP4th.Leave += new System.EventHandler(this.txtIP_Leave);
            // 
            // txtIP1st
            // 
            this.txtIP1st.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtIP1st.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIP1st.FocusColor = System.Drawing.Color.Transparent;
            this.txtIP1st.InitValue = null;
            this.txtIP1st.Input2Byte = false;
            this.txtIP1st.InputAlphaLower = false;
            this.txtIP1st.InputAlphaUpper = false;
            this.txtIP1st.InputKanaHalf = false;
            this.txtIP1st.InputSpace = false;
            this.txtIP1st.InputSymbol = false;
            this.txtIP1st.Location = new System.Drawing.Point(3, 3);
            this.txtIP1st.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP1st.MaxByteLength = 3;
            this.txtIP1st.Name = "txtIP1st";
            this.txtIP1st.Size = new System.Drawing.Size(26, 16);
            this.txtIP1st.TabIndex = 0;
            this.txtIP1st.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
            this.txtIP1st.Leave += new System.EventHandler(this.txtIP_Leave);
            // 
            // txtIP3rd
            // 
            this.txtIP3rd.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtIP3rd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIP3rd.FocusColor = System.Drawing.Color.Transparent;
            this.txtIP3rd.InitValue = null;
            this.txtIP3rd.Input2Byte = false;
            this.txtIP3rd.InputAlphaLower = false;
            this.txtIP3rd.InputAlphaUpper = false;
            this.txtIP3rd.InputKanaHalf = false;
            this.txtIP3rd.InputSpace = false;
            this.txtIP3rd.InputSymbol = false;
            this.txtIP3rd.Location = new System.Drawing.Point(67, 3);
            this.txtIP3rd.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP3rd.MaxByteLength = 3;
            this.txtIP3rd.Name = "txtIP3rd";
            this.txtIP3rd.Size = new System.Drawing.Size(26, 16);
            this.txtIP3rd.TabIndex = 2;
            this.txtIP3rd.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
            this.txtIP3rd.Leave += new System.EventHandler(this.txtIP_Leave);
            // 
            // txtIP2nd
            // 
            this.txtIP2nd.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtIP2nd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIP2nd.FocusColor = System.Drawing.Color.Transparent;
            this.txtIP2nd.InitValue = null;
            this.txtIP2nd.Input2Byte = false;
            this.txtIP2nd.InputAlphaLower = false;
            this.txtIP2nd.InputAlphaUpper = false;
            this.txtIP2nd.InputKanaHalf = false;
            this.txtIP2nd.InputSpace = false;
            this.txtIP2nd.InputSymbol = false;
            this.txtIP2nd.Location = new System.Drawing.Point(35, 3);
            this.txtIP2nd.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP2nd.MaxByteLength = 3;
            this.txtIP2nd.Name = "txtIP2nd";
            this.txtIP2nd.Size = new System.Drawing.Size(26, 16);
            this.txtIP2nd.TabIndex = 1;
            this.txtIP2nd.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
            this.txtIP2nd.Leave += new System.EventHandler(this.txtIP_Leave);
            // 
            // txtIPBase
            // 
            this.txtIPBase.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtIPBase.FocusColor = System.Drawing.Color.Transparent;
            this.txtIPBase.InitValue = null;
            this.txtIPBase.Input2Byte = false;
            this.txtIPBase.InputAlphaLower = false;
            this.txtIPBase.InputAlphaUpper = false;
            this.txtIPBase.InputKanaHalf = false;
            this.txtIPBase.InputNumeric = false;
            this.txtIPBase.InputSpace = false;
            this.txtIPBase.InputSymbol = false;
            this.txtIPBase.Location = new System.Drawing.Point(0, 0);
            this.txtIPBase.MaxByteLength = 0;
            this.txtIPBase.Name = "txtIPBase";
            this.txtIPBase.ReadOnly = true;
            this.txtIPBase.Size = new System.Drawing.Size(130, 23);
            this.txtIPBase.TabIndex = 7;
            this.txtIPBase.TabStop = false;
            this.txtIPBase.Text = _IPADDRESS_PROMPT;
            // 
            // BizIPTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtIP4th);
            this.Controls.Add(this.txtIP1st);
            this.Controls.Add(this.txtIP3rd);
            this.Controls.Add(this.txtIP2nd);
            this.Controls.Add(this.txtIPBase);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BizIPTextBox";
            this.Size = new System.Drawing.Size(133, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BizTextBox txtIP1st;
        private BizTextBox txtIP2nd;
        private BizTextBox txtIP3rd;
        private BizTextBox txtIP4th;
        private BizTextBox txtIPBase;
    }
}
