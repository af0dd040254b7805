namespace Install_BillardSetup
{
    partial class MailProg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailProg));
            this.LabelMainText = new System.Windows.Forms.Label();
            this.ProgressBarStatus = new System.Windows.Forms.ProgressBar();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.LB = new System.Windows.Forms.ListBox();
            this.Start_BT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelMainText
            // 
            this.LabelMainText.AutoSize = true;
            this.LabelMainText.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelMainText.Location = new System.Drawing.Point(79, 31);
            this.LabelMainText.Name = "LabelMainText";
            this.LabelMainText.Size = new System.Drawing.Size(352, 33);
            this.LabelMainText.TabIndex = 1;
            this.LabelMainText.Text = "Installtion af BilladSetup";
            // 
            // ProgressBarStatus
            // 
            this.ProgressBarStatus.Location = new System.Drawing.Point(43, 139);
            this.ProgressBarStatus.Name = "ProgressBarStatus";
            this.ProgressBarStatus.Size = new System.Drawing.Size(419, 23);
            this.ProgressBarStatus.TabIndex = 9;
            // 
            // LabelHeader
            // 
            this.LabelHeader.AutoSize = true;
            this.LabelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHeader.Location = new System.Drawing.Point(38, 97);
            this.LabelHeader.Name = "LabelHeader";
            this.LabelHeader.Size = new System.Drawing.Size(54, 25);
            this.LabelHeader.TabIndex = 10;
            this.LabelHeader.Text = "XXX";
            // 
            // LB
            // 
            this.LB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB.FormattingEnabled = true;
            this.LB.ItemHeight = 20;
            this.LB.Location = new System.Drawing.Point(557, 5);
            this.LB.Name = "LB";
            this.LB.Size = new System.Drawing.Size(802, 244);
            this.LB.TabIndex = 11;
            // 
            // Start_BT
            // 
            this.Start_BT.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Start_BT.Location = new System.Drawing.Point(172, 199);
            this.Start_BT.Name = "Start_BT";
            this.Start_BT.Size = new System.Drawing.Size(134, 37);
            this.Start_BT.TabIndex = 12;
            this.Start_BT.Text = "Start";
            this.Start_BT.UseVisualStyleBackColor = true;
            this.Start_BT.Click += new System.EventHandler(this.Start_BT_Click);
            // 
            // MailProg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1364, 261);
            this.Controls.Add(this.Start_BT);
            this.Controls.Add(this.LB);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.ProgressBarStatus);
            this.Controls.Add(this.LabelMainText);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MailProg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Install BillardSetup";
            this.Load += new System.EventHandler(this.MailProg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label LabelMainText;
        private System.Windows.Forms.ProgressBar ProgressBarStatus;
        private System.Windows.Forms.Label LabelHeader;
        private System.Windows.Forms.ListBox LB;
        private System.Windows.Forms.Button Start_BT;
    }
}
