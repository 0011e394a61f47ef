namespace zalvaRel
{
    partial class WelcomeForm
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
            this.lblWelcomeText = new System.Windows.Forms.Label();
            this.btnWelcomeOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWelcomeText
            // 
            this.lblWelcomeText.Location = new System.Drawing.Point(16, 16);
            this.lblWelcomeText.Name = "lblWelcomeText";
            this.lblWelcomeText.Size = new System.Drawing.Size(460, 80);
            this.lblWelcomeText.TabIndex = 1;
            this.lblWelcomeText.Text = "$Welcome_Text";
            // 
            // btnWelcomeOk
            // 
            this.btnWelcomeOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWelcomeOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnWelcomeOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcomeOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWelcomeOk.ForeColor = System.Drawing.Color.Green;
            this.btnWelcomeOk.Location = new System.Drawing.Point(336, 106);
            this.btnWelcomeOk.Name = "btnWelcomeOk";
            this.btnWelcomeOk.Size = new System.Drawing.Size(140, 39);
            this.btnWelcomeOk.TabIndex = 0;
            this.btnWelcomeOk.Text = "$Welcome_Ok";
            this.btnWelcomeOk.UseVisualStyleBackColor = true;
            // 
            // WelcomeForm
            // 
            this.AcceptButton = this.btnWelcomeOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(492, 160);
            this.Controls.Add(this.btnWelcomeOk);
            this.Controls.Add(this.lblWelcomeText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelcomeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "$Welcome_Title";
            this.Load += new System.EventHandler(this.WelcomeForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblWelcomeText;
        private System.Windows.Forms.Button btnWelcomeOk;
    }
}
