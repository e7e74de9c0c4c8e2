namespace APL64_CPC_WindowsForms
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labelWSID = new Label();
            labelUSERPATH = new Label();
            labelEXEPATH = new Label();
            labelCHDIR = new Label();
            labelWSNAME = new Label();
            labelACBD = new Label();
            textBoxWSID = new TextBox();
            textBoxEXEPATH = new TextBox();
            textBoxUSERPATH = new TextBox();
            textBoxCHDIR = new TextBox();
            textBoxWSNAME = new TextBox();
            textBoxACBD = new TextBox();
            SuspendLayout();
            // 
            // labelWSID
            // 
            labelWSID.AutoSize = true;
            labelWSID.Location = new Point(34, 28);
            labelWSID.Name = "labelWSID";
            labelWSID.Size = new Size(45, 15);
            labelWSID.TabIndex = 0;
            labelWSID.Text = "⎕WSID";
            // 
            // labelUSERPATH
            // 
            labelUSERPATH.AutoSize = true;
            labelUSERPATH.Location = new Point(34, 77);
            labelUSERPATH.Name = "labelUSERPATH";
            labelUSERPATH.Size = new Size(72, 15);
            labelUSERPATH.TabIndex = 1;
            labelUSERPATH.Text = "⎕USERPATH";
            // 
            // labelEXEPATH
            // 
            labelEXEPATH.AutoSize = true;
            labelEXEPATH.Location = new Point(34, 52);
            labelEXEPATH.Name = "labelEXEPATH";
            labelEXEPATH.Size = new Size(64, 15);
            labelEXEPATH.TabIndex = 2;
            labelEXEPATH.Text = "⎕EXEPATH";
            // 
            // labelCHDIR
            // 
            labelCHDIR.AutoSize = true;
            labelCHDIR.Location = new Point(34, 104);
            labelCHDIR.Name = "labelCHDIR";
            labelCHDIR.Size = new Size(58, 15);
            labelCHDIR.TabIndex = 3;
            labelCHDIR.Text = "⎕CHDIR''";
            // 
            // labelWSNAME
            // 
            labelWSNAME.AutoSize = true;
            labelWSNAME.Location = new Point(34, 132);
            labelWSNAME.Name = "labelWSNAME";
            labelWSNAME.Size = new Size(68, 15);
            labelWSNAME.TabIndex = 4;
            labelWSNAME.Text = "⎕WSNAME";
            // 
            // labelACBD
            // 
            labelACBD.AutoSize = true;
            labelACBD.Location = new Point(34, 162);
            labelACBD.Name = "labelACBD";
            labelACBD.Size = new Size(48, 15);
            labelACBD.TabIndex = 5;
            labelACBD.Text = "⎕ACBD";
            // 
            // textBoxWSID
            // 
            textBoxWSID.Location = new Point(213, 25);
            textBoxWSID.Name = "textBoxWSID";
            textBoxWSID.ScrollBars = ScrollBars.Horizontal;
            textBoxWSID.Size = new Size(617, 23);
            textBoxWSID.TabIndex = 8;
            // 
            // textBoxEXEPATH
            // 
            textBoxEXEPATH.Location = new Point(213, 49);
            textBoxEXEPATH.Name = "textBoxEXEPATH";
            textBoxEXEPATH.ScrollBars = ScrollBars.Horizontal;
            textBoxEXEPATH.Size = new Size(617, 23);
            textBoxEXEPATH.TabIndex = 9;
            // 
            // textBoxUSERPATH
            // 
            textBoxUSERPATH.Location = new Point(213, 74);
            textBoxUSERPATH.Name = "textBoxUSERPATH";
            textBoxUSERPATH.ScrollBars = ScrollBars.Horizontal;
            textBoxUSERPATH.Size = new Size(617, 23);
            textBoxUSERPATH.TabIndex = 10;
            // 
            // textBoxCHDIR
            // 
            textBoxCHDIR.Location = new Point(213, 101);
            textBoxCHDIR.Name = "textBoxCHDIR";
            textBoxCHDIR.ScrollBars = ScrollBars.Horizontal;
            textBoxCHDIR.Size = new Size(617, 23);
            textBoxCHDIR.TabIndex = 11;
            // 
            // textBoxWSNAME
            // 
            textBoxWSNAME.Location = new Point(213, 129);
            textBoxWSNAME.Name = "textBoxWSNAME";
            textBoxWSNAME.ScrollBars = ScrollBars.Horizontal;
            textBoxWSNAME.Size = new Size(617, 23);
            textBoxWSNAME.TabIndex = 12;
            // 
            // textBoxACBD
            // 
            textBoxACBD.Location = new Point(213, 154);
            textBoxACBD.Name = "textBoxACBD";
            textBoxACBD.ScrollBars = ScrollBars.Horizontal;
            textBoxACBD.Size = new Size(617, 23);
            textBoxACBD.TabIndex = 13;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(851, 228);
            Controls.Add(textBoxACBD);
            Controls.Add(textBoxWSNAME);
            Controls.Add(textBoxCHDIR);
            Controls.Add(textBoxUSERPATH);
            Controls.Add(textBoxEXEPATH);
            Controls.Add(textBoxWSID);
            Controls.Add(labelACBD);
            Controls.Add(labelWSNAME);
            Controls.Add(labelCHDIR);
            Controls.Add(labelEXEPATH);
            Controls.Add(labelUSERPATH);
            Controls.Add(labelWSID);
            Name = "Form1";
            Text = "Form1";
            Load += Form1_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private Label labelWSID;
        private Label labelUSERPATH;
        private Label labelEXEPATH;
        private Label labelCHDIR;
        private Label labelWSNAME;
        private Label labelACBD;
        private TextBox textBoxWSID;
        private TextBox textBoxEXEPATH;
        private TextBox textBoxUSERPATH;
        private TextBox textBoxCHDIR;
        private TextBox textBoxWSNAME;
        private TextBox textBoxACBD;
    }
}
