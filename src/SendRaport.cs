/*
 * Dialog that shows read-only report text alongside editable note and address fields. It reports
 * whether the user chose to send or to cancel through DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using ldr;
using NANDLite.Properties;

namespace NANDLite
{
    public class SendRaport : Form
    {
        private GroupBox groupBox1;
        public RichTextBox richTextBoxMain;
        private GroupBox groupBox2;
        public RichTextBox richTextBoxUser;
        private Button button2;
        private Button button1;
        private GroupBox groupBox3;
        public TextBox textBoxMail;
        private IContainer components = null;

        public SendRaport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult before Close lets a ShowDialog caller tell the send choice apart
        /// from cancel.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// DialogResult is left unset, so a modal caller sees Cancel rather than OK.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Its final call to ResourceLoader.load_resources overwrites these values with any
        /// matching resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.richTextBoxMain = new RichTextBox();
            this.groupBox2 = new GroupBox();
            this.richTextBoxUser = new RichTextBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.groupBox3 = new GroupBox();
            this.textBoxMail = new TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextBoxMain);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(644, 244);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Содержание отчета:";
            // 
            // richTextBoxMain
            // 
            this.richTextBoxMain.BackColor = Color.FromArgb(192, 255, 255);
            this.richTextBoxMain.Font = new Font("Lucida Console", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.richTextBoxMain.Location = new Point(6, 19);
            this.richTextBoxMain.Name = "richTextBoxMain";
            this.richTextBoxMain.ReadOnly = true;
            this.richTextBoxMain.Size = new Size(625, 246);
            this.richTextBoxMain.TabIndex = 1;
            this.richTextBoxMain.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxMail);
            this.groupBox2.Controls.Add(this.richTextBoxUser);
            this.groupBox2.Location = new Point(12, 262);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(432, 158);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Два слова друг от друга";
            // 
            // richTextBoxUser
            // 
            this.richTextBoxUser.BackColor = SystemColors.Info;
            this.richTextBoxUser.Font = new Font("Lucida Console", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.richTextBoxUser.Location = new Point(6, 19);
            this.richTextBoxUser.Name = "richTextBoxUser";
            this.richTextBoxUser.Size = new Size(420, 107);
            this.richTextBoxUser.TabIndex = 0;
            this.richTextBoxUser.Text = "Разметка маркировки видна на корпусе и другая важная информация.";
            // 
            // button2
            // 
            this.button2.Location = new Point(102, 19);
            this.button2.Name = "button2";
            this.button2.Size = new Size(90, 133);
            this.button2.TabIndex = 3;
            this.button2.Text = "Отправить отчет\r\n на сервер";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(6, 19);
            this.button1.Name = "button1";
            this.button1.Size = new Size(90, 133);
            this.button1.TabIndex = 4;
            this.button1.Text = "Отмена";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Location = new Point(450, 262);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(206, 158);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ваше решение";
            // 
            // textBoxMail
            // 
            this.textBoxMail.BackColor = SystemColors.Info;
            this.textBoxMail.Font = new Font("Lucida Console", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.textBoxMail.ForeColor = Color.Blue;
            this.textBoxMail.Location = new Point(6, 132);
            this.textBoxMail.Name = "textBoxMail";
            this.textBoxMail.Size = new Size(420, 20);
            this.textBoxMail.TabIndex = 1;
            this.textBoxMail.Text = "mail@domena.pl";
            this.textBoxMail.TextAlign = HorizontalAlignment.Center;
            // 
            // SendRaport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(668, 427);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "SendRaport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Отправить отчёт";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            ldr.ResourceLoader.load_resources(this);
        }
    }
}
