namespace zalvaRel
{
    partial class FormSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.cmbSettingsLanguage = new System.Windows.Forms.ComboBox();
            this.lblSettingsLanguage = new System.Windows.Forms.Label();
            this.btnSettingSave = new System.Windows.Forms.Button();
            this.btnSettingCancel = new System.Windows.Forms.Button();
            this.lblSettingRefreshTimerMs = new System.Windows.Forms.Label();
            this.nupSettingsRefreshTimerMs = new System.Windows.Forms.NumericUpDown();
            this.lblSettingsWindowHeight = new System.Windows.Forms.Label();
            this.lblSettingsWindowWidth = new System.Windows.Forms.Label();
            this.txtSettingLoginName = new System.Windows.Forms.TextBox();
            this.lblSettingsUsername = new System.Windows.Forms.Label();
            this.txtSettingsPassword = new System.Windows.Forms.TextBox();
            this.lblSettingsPassword = new System.Windows.Forms.Label();
            this.btnSettingLogin = new System.Windows.Forms.Button();
            this.cbSettingAutorun = new System.Windows.Forms.CheckBox();
            this.lblVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nupSettingsRefreshTimerMs)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbSettingsLanguage
            // 
            this.cmbSettingsLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmbSettingsLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbSettingsLanguage.FormattingEnabled = true;
            this.cmbSettingsLanguage.Location = new System.Drawing.Point(16, 75);
            this.cmbSettingsLanguage.Name = "cmbSettingsLanguage";
            this.cmbSettingsLanguage.Size = new System.Drawing.Size(430, 24);
            this.cmbSettingsLanguage.TabIndex = 1;
            // 
            // lblSettingsLanguage
            // 
            this.lblSettingsLanguage.AutoSize = true;
            this.lblSettingsLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSettingsLanguage.Location = new System.Drawing.Point(12, 55);
            this.lblSettingsLanguage.Name = "lblSettingsLanguage";
            this.lblSettingsLanguage.Size = new System.Drawing.Size(0, 17);
            this.lblSettingsLanguage.TabIndex = 9;
            // 
            // btnSettingSave
            // 
            this.btnSettingSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettingSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettingSave.ForeColor = System.Drawing.Color.Green;
            this.btnSettingSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSettingSave.Location = new System.Drawing.Point(309, 266);
            this.btnSettingSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnSettingSave.Name = "btnSettingSave";
            this.btnSettingSave.Size = new System.Drawing.Size(280, 39);
            this.btnSettingSave.TabIndex = 7;
            this.btnSettingSave.UseVisualStyleBackColor = true;
            this.btnSettingSave.Click += new System.EventHandler(this.btnSettingSave_Click);
            // 
            // btnSettingCancel
            // 
            this.btnSettingCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSettingCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettingCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettingCancel.ForeColor = System.Drawing.Color.Red;
            this.btnSettingCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSettingCancel.Location = new System.Drawing.Point(16, 266);
            this.btnSettingCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnSettingCancel.Name = "btnSettingCancel";
            this.btnSettingCancel.Size = new System.Drawing.Size(280, 39);
            this.btnSettingCancel.TabIndex = 6;
            this.btnSettingCancel.UseVisualStyleBackColor = true;
            this.btnSettingCancel.Click += new System.EventHandler(this.btnSettingCancel_Click);
            // 
            // lblSettingRefreshTimerMs
            // 
            this.lblSettingRefreshTimerMs.AutoSize = true;
            this.lblSettingRefreshTimerMs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSettingRefreshTimerMs.Location = new System.Drawing.Point(16, 102);
            this.lblSettingRefreshTimerMs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSettingRefreshTimerMs.Name = "lblSettingRefreshTimerMs";
            this.lblSettingRefreshTimerMs.Size = new System.Drawing.Size(0, 17);
            this.lblSettingRefreshTimerMs.TabIndex = 10;
            // 
            // nupSettingsRefreshTimerMs
            // 
            this.nupSettingsRefreshTimerMs.Location = new System.Drawing.Point(16, 123);
            this.nupSettingsRefreshTimerMs.Margin = new System.Windows.Forms.Padding(4);
            this.nupSettingsRefreshTimerMs.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nupSettingsRefreshTimerMs.Name = "nupSettingsRefreshTimerMs";
            this.nupSettingsRefreshTimerMs.Size = new System.Drawing.Size(112, 22);
            this.nupSettingsRefreshTimerMs.TabIndex = 2;
            this.nupSettingsRefreshTimerMs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblSettingsWindowHeight
            // 
            this.lblSettingsWindowHeight.AutoSize = true;
            this.lblSettingsWindowHeight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSettingsWindowHeight.Location = new System.Drawing.Point(229, 145);
            this.lblSettingsWindowHeight.Name = "lblSettingsWindowHeight";
            this.lblSettingsWindowHeight.Size = new System.Drawing.Size(127, 13);
            this.lblSettingsWindowHeight.TabIndex = 7;
            // 
            // lblSettingsWindowWidth
            // 
            this.lblSettingsWindowWidth.AutoSize = true;
            this.lblSettingsWindowWidth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSettingsWindowWidth.Location = new System.Drawing.Point(12, 145);
            this.lblSettingsWindowWidth.Name = "lblSettingsWindowWidth";
            this.lblSettingsWindowWidth.Size = new System.Drawing.Size(124, 13);
            this.lblSettingsWindowWidth.TabIndex = 5;
            // 
            // txtSettingLoginName
            // 
            this.txtSettingLoginName.Location = new System.Drawing.Point(16, 173);
            this.txtSettingLoginName.Name = "txtSettingLoginName";
            this.txtSettingLoginName.Size = new System.Drawing.Size(280, 22);
            this.txtSettingLoginName.TabIndex = 3;
            // 
            // lblSettingsUsername
            // 
            this.lblSettingsUsername.AutoSize = true;
            this.lblSettingsUsername.Location = new System.Drawing.Point(16, 149);
            this.lblSettingsUsername.Name = "lblSettingsUsername";
            this.lblSettingsUsername.Size = new System.Drawing.Size(0, 17);
            this.lblSettingsUsername.TabIndex = 11;
            // 
            // txtSettingsPassword
            // 
            this.txtSettingsPassword.Location = new System.Drawing.Point(309, 173);
            this.txtSettingsPassword.Name = "txtSettingsPassword";
            this.txtSettingsPassword.PasswordChar = '*';
            this.txtSettingsPassword.Size = new System.Drawing.Size(280, 22);
            this.txtSettingsPassword.TabIndex = 4;
            // 
            // lblSettingsPassword
            // 
            this.lblSettingsPassword.AutoSize = true;
            this.lblSettingsPassword.Location = new System.Drawing.Point(306, 149);
            this.lblSettingsPassword.Name = "lblSettingsPassword";
            this.lblSettingsPassword.Size = new System.Drawing.Size(0, 17);
            this.lblSettingsPassword.TabIndex = 12;
            // 
            // btnSettingLogin
            // 
            this.btnSettingLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSettingLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettingLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettingLogin.ForeColor = System.Drawing.Color.DimGray;
            this.btnSettingLogin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSettingLogin.Location = new System.Drawing.Point(16, 206);
            this.btnSettingLogin.Margin = new System.Windows.Forms.Padding(4);
            this.btnSettingLogin.Name = "btnSettingLogin";
            this.btnSettingLogin.Size = new System.Drawing.Size(280, 39);
            this.btnSettingLogin.TabIndex = 5;
            this.btnSettingLogin.UseVisualStyleBackColor = true;
            this.btnSettingLogin.Click += new System.EventHandler(this.btnSettingLogin_Click);
            // 
            // cbSettingAutorun
            // 
            this.cbSettingAutorun.AutoSize = true;
            this.cbSettingAutorun.Location = new System.Drawing.Point(16, 26);
            this.cbSettingAutorun.Name = "cbSettingAutorun";
            this.cbSettingAutorun.Size = new System.Drawing.Size(18, 17);
            this.cbSettingAutorun.TabIndex = 0;
            this.cbSettingAutorun.UseVisualStyleBackColor = true;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(540, 313);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(0, 19);
            this.lblVersion.TabIndex = 13;
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(605, 336);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cmbSettingsLanguage);
            this.Controls.Add(this.lblSettingsLanguage);
            this.Controls.Add(this.cbSettingAutorun);
            this.Controls.Add(this.btnSettingLogin);
            this.Controls.Add(this.lblSettingsPassword);
            this.Controls.Add(this.txtSettingsPassword);
            this.Controls.Add(this.lblSettingsUsername);
            this.Controls.Add(this.txtSettingLoginName);
            this.Controls.Add(this.btnSettingSave);
            this.Controls.Add(this.btnSettingCancel);
            this.Controls.Add(this.lblSettingRefreshTimerMs);
            this.Controls.Add(this.nupSettingsRefreshTimerMs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nupSettingsRefreshTimerMs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSettingSave;
        private System.Windows.Forms.Button btnSettingCancel;
        private System.Windows.Forms.Label lblSettingRefreshTimerMs;
        private System.Windows.Forms.NumericUpDown nupSettingsRefreshTimerMs;
        private System.Windows.Forms.Label lblSettingsWindowHeight;
        private System.Windows.Forms.Label lblSettingsWindowWidth;
        private System.Windows.Forms.TextBox txtSettingLoginName;
        private System.Windows.Forms.Label lblSettingsUsername;
        private System.Windows.Forms.TextBox txtSettingsPassword;
        private System.Windows.Forms.Label lblSettingsPassword;
        private System.Windows.Forms.Button btnSettingLogin;
        private System.Windows.Forms.CheckBox cbSettingAutorun;
        private System.Windows.Forms.ComboBox cmbSettingsLanguage;
        private System.Windows.Forms.Label lblSettingsLanguage;
        private System.Windows.Forms.Label lblVersion;
    }
}
