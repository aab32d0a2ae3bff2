namespace tetracat_space
{
    partial class formListComports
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
            button1 = new Button();
            cbComports = new ComboBox();
            label1 = new Label();
            SuspendLayout();
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(375, 63);
            button1.Margin = new Padding(4);
            button1.Name = "button1";
            button1.Size = new Size(88, 26);
            button1.TabIndex = 1;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            // 
            // cbComports
            // 
            cbComports.FormattingEnabled = true;
            cbComports.Location = new Point(24, 33);
            cbComports.Margin = new Padding(3, 2, 3, 2);
            cbComports.Name = "cbComports";
            cbComports.Size = new Size(442, 23);
            cbComports.TabIndex = 2;
            cbComports.SelectedIndexChanged += cbComports_SelectedIndexChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(24, 16);
            label1.Name = "label1";
            label1.Size = new Size(89, 15);
            label1.TabIndex = 3;
            label1.Text = "Select Comport";
            // 
            // formListComports
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(476, 102);
            Controls.Add(label1);
            Controls.Add(cbComports);
            Controls.Add(button1);
            Margin = new Padding(4);
            MinimizeBox = false;
            Name = "formListComports";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Comports";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Button button1;
        private ComboBox cbComports;
        private Label label1;
    }
}
