/*
 * Lets the user change the listening port. Each change of the spinner sets newPort, and an
 * occupied port is reported and rolled back to currentPort. OK writes ListenPort to the config
 * only when the port changed, and exit resets newPort, so after closing the caller can read
 * newPort to learn the result.
 */
namespace Server
{
    using Server.Common;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public class FrmResetPort : Form
    {
        /// <summary>
        /// The port passed in by the caller; it is the value restored whenever a choice is rejected
        /// or cancelled.
        /// </summary>
        public int currentPort;
        /// <summary>
        /// The chosen port that the caller reads after the dialog closes.
        /// </summary>
        public int newPort;
        private IContainer components;
        private Label label1;
        private Label label7;
        private Button btnOk;
        private Button btnCancel;
        private NumericUpDown nudPort;
        private Label label2;

        public FrmResetPort()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// currentPort is set before nudPort.Value, so the ValueChanged raised here sees equal
        /// ports and skips the occupancy check. A port outside the spinner's Minimum..Maximum makes
        /// the Value assignment throw ArgumentOutOfRangeException.
        /// </summary>
        public FrmResetPort(int port)
        {
            this.InitializeComponent();
            this.currentPort = port;
            this.newPort = port;
            this.nudPort.Value = this.currentPort;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.newPort = this.currentPort;
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Writes only on a change; SIString.TryStr converts the port to its config text.
            if (this.newPort != this.currentPort)
            {
                Server.Common.AppContext.SaveConfigValue("ListenPort", SIString.TryStr(this.newPort));
            }
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label7 = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.nudPort = new NumericUpDown();
            this.label2 = new Label();
            this.nudPort.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label1.Location = new Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = "端口号：";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(297, 60);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0, 17);
            this.label7.TabIndex = 12;
            this.btnOk.Location = new Point(38, 164);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(73, 36);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(150, 164);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 36);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "退出";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.nudPort.Location = new Point(93, 24);
            this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort.Minimum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new Size(120, 23);
            this.nudPort.TabIndex = 13;
            this.nudPort.TextAlign = HorizontalAlignment.Center;
            this.nudPort.Value = new decimal(new int[] { 5000, 0, 0, 0 });
            this.nudPort.ValueChanged += new EventHandler(this.nudPort_ValueChanged);
            this.nudPort.Leave += new EventHandler(this.nudPort_Leave);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.label2.ForeColor = Color.DarkRed;
            this.label2.Location = new Point(22, 96);
            this.label2.Name = "label2";
            this.label2.Size = new Size(212, 17);
            this.label2.TabIndex = 14;
            this.label2.Text = "备注：修改端口后需重新启动服务程序";
            base.AutoScaleDimensions = new SizeF(7f, 17f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(249, 231);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.nudPort);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label1);
            this.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmResetPort";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "端口重设";
            this.nudPort.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void nudPort_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For example, with currentPort 8000, picking an occupied port 8001 shows the message and
        /// resets the spinner to 8000. That reset raises ValueChanged again, but the ports are now
        /// equal, so the check does not repeat.
        /// </summary>
        private void nudPort_ValueChanged(object sender, EventArgs e)
        {
            this.newPort = SIString.TryInt(this.nudPort.Value);
            if ((this.currentPort != this.newPort) && Server.Common.Gfunc.IsPortOccuped(this.newPort))
            {
                MessageBox.Show("当前端口[" + this.newPort + "]被占用，请重设！");
                this.newPort = this.currentPort;
                this.nudPort.Value = this.currentPort;
            }
        }
    }
}
