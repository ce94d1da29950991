/*
 * Builds a fixed-size, non-resizable dialog whose labels, button, font name, icon key and control
 * names all come from StringTable, grouped in one group box. The Load handler replaces the version
 * label's initial text with a StringTable prefix plus the product version, and the button closes
 * the form.
 */
using System;
using System.Windows.Forms;
using Text;

namespace App.Choices
{
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components;
        GroupBox gbox;
        EmbossedButton closeButton;
        EmbossedLabel labInfo;
        EmbossedLabel labSubtitle;
        EmbossedLabel labTitle;
        EmbossedLabel labVersNr;
        EmbossedLabel labLine2;
        EmbossedLabel labLine1;
        EmbossedLabel labLine11;
        EmbossedLabel labLine10;
        EmbossedLabel labLine9;
        EmbossedLabel labLine8;
        EmbossedLabel labLine7;
        EmbossedLabel labLine6;
        EmbossedLabel labLine5;
        EmbossedLabel labLine4;
        EmbossedLabel labLine3;

        public AboutForm()
        {
            InitializeComponent();
        }
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Runs on Load, after InitializeComponent, so it overwrites the text that labVersNr
            // was given there.
            labVersNr.Text = StringTable.GetString1() + Application.ProductVersion;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            gbox = new GroupBox();
            labLine11 = new EmbossedLabel();
            labLine10 = new EmbossedLabel();
            labLine9 = new EmbossedLabel();
            labLine8 = new EmbossedLabel();
            labLine7 = new EmbossedLabel();
            labLine6 = new EmbossedLabel();
            labLine5 = new EmbossedLabel();
            labLine4 = new EmbossedLabel();
            labLine3 = new EmbossedLabel();
            labLine2 = new EmbossedLabel();
            labLine1 = new EmbossedLabel();
            labVersNr = new EmbossedLabel();
            closeButton = new EmbossedButton();
            labInfo = new EmbossedLabel();
            labSubtitle = new EmbossedLabel();
            labTitle = new EmbossedLabel();
            gbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbox
            // 
            gbox.Controls.Add(labLine11);
            gbox.Controls.Add(labLine10);
            gbox.Controls.Add(labLine9);
            gbox.Controls.Add(labLine8);
            gbox.Controls.Add(labLine7);
            gbox.Controls.Add(labLine6);
            gbox.Controls.Add(labLine5);
            gbox.Controls.Add(labLine4);
            gbox.Controls.Add(labLine3);
            gbox.Controls.Add(labLine2);
            gbox.Controls.Add(labLine1);
            gbox.Controls.Add(labVersNr);
            gbox.Controls.Add(closeButton);
            gbox.Controls.Add(labInfo);
            gbox.Controls.Add(labSubtitle);
            gbox.Controls.Add(labTitle);
            gbox.Location = new System.Drawing.Point(12, 12);
            gbox.Name = StringTable.GetString2();
            gbox.Size = new System.Drawing.Size(423, 478);
            gbox.TabIndex = 0;
            gbox.TabStop = false;
            // 
            // labLine11
            // 
            labLine11.AutoSize = true;
            labLine11.Location = new System.Drawing.Point(24, 368);
            labLine11.Name = StringTable.GetString3();
            labLine11.Size = new System.Drawing.Size(256, 13);
            labLine11.TabIndex = 15;
            labLine11.Text = StringTable.GetString4();
            // 
            // labLine10
            // 
            labLine10.AutoSize = true;
            labLine10.Location = new System.Drawing.Point(24, 346);
            labLine10.Name = StringTable.GetString5();
            labLine10.Size = new System.Drawing.Size(380, 13);
            labLine10.TabIndex = 14;
            labLine10.Text = StringTable.GetString6();
            // 
            // labLine9
            // 
            labLine9.AutoSize = true;
            labLine9.Location = new System.Drawing.Point(24, 324);
            labLine9.Name = StringTable.GetString7();
            labLine9.Size = new System.Drawing.Size(324, 13);
            labLine9.TabIndex = 13;
            labLine9.Text = StringTable.GetString8();
            // 
            // labLine8
            // 
            labLine8.AutoSize = true;
            labLine8.Location = new System.Drawing.Point(24, 301);
            labLine8.Name = StringTable.GetString9();
            labLine8.Size = new System.Drawing.Size(361, 13);
            labLine8.TabIndex = 12;
            labLine8.Text = StringTable.GetString10();
            // 
            // labLine7
            // 
            labLine7.AutoSize = true;
            labLine7.Location = new System.Drawing.Point(24, 279);
            labLine7.Name = StringTable.GetString11();
            labLine7.Size = new System.Drawing.Size(381, 13);
            labLine7.TabIndex = 11;
            labLine7.Text = StringTable.GetString12();
            // 
            // labLine6
            // 
            labLine6.AutoSize = true;
            labLine6.Location = new System.Drawing.Point(24, 257);
            labLine6.Name = StringTable.GetString13();
            labLine6.Size = new System.Drawing.Size(392, 13);
            labLine6.TabIndex = 10;
            labLine6.Text = StringTable.GetString14();
            // 
            // labLine5
            // 
            labLine5.AutoSize = true;
            labLine5.Location = new System.Drawing.Point(24, 235);
            labLine5.Name = StringTable.GetString15();
            labLine5.Size = new System.Drawing.Size(363, 13);
            labLine5.TabIndex = 9;
            labLine5.Text = StringTable.GetString16();
            // 
            // labLine4
            // 
            labLine4.AutoSize = true;
            labLine4.Location = new System.Drawing.Point(24, 213);
            labLine4.Name = StringTable.GetString17();
            labLine4.Size = new System.Drawing.Size(385, 13);
            labLine4.TabIndex = 8;
            labLine4.Text = StringTable.GetString18();
            // 
            // labLine3
            // 
            labLine3.AutoSize = true;
            labLine3.Location = new System.Drawing.Point(24, 191);
            labLine3.Name = StringTable.GetString19();
            labLine3.Size = new System.Drawing.Size(332, 13);
            labLine3.TabIndex = 7;
            labLine3.Text = StringTable.GetString20();
            // 
            // labLine2
            // 
            labLine2.AutoSize = true;
            labLine2.Location = new System.Drawing.Point(24, 169);
            labLine2.Name = StringTable.GetString21();
            labLine2.Size = new System.Drawing.Size(208, 13);
            labLine2.TabIndex = 6;
            labLine2.Text = StringTable.GetString22();
            // 
            // labLine1
            // 
            labLine1.AutoSize = true;
            labLine1.Location = new System.Drawing.Point(24, 147);
            labLine1.Name = StringTable.GetString23();
            labLine1.Size = new System.Drawing.Size(259, 13);
            labLine1.TabIndex = 5;
            labLine1.Text = StringTable.GetString24();
            // 
            // labVersNr
            // 
            labVersNr.AutoSize = true;
            labVersNr.Location = new System.Drawing.Point(24, 87);
            labVersNr.Name = StringTable.GetString25();
            labVersNr.Size = new System.Drawing.Size(42, 13);
            labVersNr.TabIndex = 4;
            labVersNr.Text = StringTable.GetString26();
            // 
            // closeButton
            // 
            closeButton.Location = new System.Drawing.Point(119, 402);
            closeButton.Name = StringTable.GetString27();
            closeButton.Size = new System.Drawing.Size(140, 48);
            closeButton.TabIndex = 3;
            closeButton.Text = StringTable.GetString28();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new EventHandler(closeButton_Click);
            // 
            // labInfo
            // 
            labInfo.AutoSize = true;
            labInfo.Location = new System.Drawing.Point(24, 114);
            labInfo.Name = StringTable.GetString29();
            labInfo.Size = new System.Drawing.Size(197, 13);
            labInfo.TabIndex = 2;
            labInfo.Text = StringTable.GetString30();
            // 
            // labSubtitle
            // 
            labSubtitle.AutoSize = true;
            labSubtitle.Location = new System.Drawing.Point(24, 62);
            labSubtitle.Name = StringTable.GetString31();
            labSubtitle.Size = new System.Drawing.Size(119, 13);
            labSubtitle.TabIndex = 1;
            labSubtitle.Text = StringTable.GetString32();
            // 
            // labTitle
            // 
            labTitle.AutoSize = true;
            labTitle.Font = new System.Drawing.Font(StringTable.GetString33(), 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labTitle.Location = new System.Drawing.Point(22, 26);
            labTitle.Name = StringTable.GetString34();
            labTitle.Size = new System.Drawing.Size(250, 25);
            labTitle.TabIndex = 0;
            labTitle.Text = StringTable.GetString35();
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(449, 505);
            this.Controls.Add(gbox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString36())));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.GetString37();
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.GetString38();
            this.Load += new EventHandler(AboutForm_Load);
            gbox.ResumeLayout(false);
            gbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
