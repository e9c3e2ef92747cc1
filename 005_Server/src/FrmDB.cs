/*
 * Edits the database connection settings, checks them against the server and saves them to the
 * config. The constructor fills the product combo from GlobalVar.DicProducts, and FrmDB_Load then
 * loads the saved values into the fields. Picking a product or a branch radio button rewrites the
 * database name. btnCheck_Click and CheckDbConn build the same connection string and open and
 * close it through the shared dbHelper. btnOK_Click writes the values only after CheckDbConn
 * succeeds, passing the password through DESEncrypt. It also saves the name of the default
 * printer.
 */
namespace Server
{
    using Server.DAL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Net.Sockets;
    using System.Resources;
    using System.Windows.Forms;

    public class FrmDB : Form
    {
        public bool IsStartApp;
        /// <summary>
        /// Stays false until the last step of FrmDB_Load, so combSelect_SelectedIndexChanged
        /// ignores the SelectedIndex assignment made during loading and keeps the product values
        /// read from config.
        /// </summary>
        private bool IsLoaded;
        private IContainer components;
        private TextBox tBxDB;
        private Label label4;
        private Label label3;
        private TextBox tBxPwd;
        private TextBox tBxUser;
        private Label label1;
        private Label label2;
        private Button btnCheck;
        private Button btnOK;
        private Button btnCan;
        private ComboBox combSelect;
        private TextBox tBxServer;
        private Label label6;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private Label label5;
        private Label label7;
        private NumericUpDown txtServerPort;
        /// <summary>
        /// Shared by both connection checks; each check opens it and closes it again when IsOpen
        /// reports true.
        /// </summary>
        private DBHelper dbHelper = new DBHelper();
        private string dbOldHost = string.Empty;
        private string dbOldDbName = string.Empty;
        /// <summary>
        /// The product key saved as ProductName; it comes from config, lower-cased, or from the
        /// DicProducts key of the chosen combo entry.
        /// </summary>
        private string curProductName = string.Empty;
        /// <summary>
        /// The base for tBxDB.Text in the radio handlers; it equals the product name after loading
        /// and becomes the second element of the product's array after a combo change.
        /// </summary>
        private string defaultDbName = string.Empty;

        public FrmDB()
        {
            this.InitializeComponent();
            ResourceManager manager = new ResourceManager(typeof(Server.Properties.Resources));
            base.Icon = (Icon) manager.GetObject("app");
            // Items are added in dictionary enumeration order using element 0 of each array;
            // combSelect_SelectedIndexChanged counts through the same enumeration to turn an index
            // back into a key.
            foreach (KeyValuePair<string, string[]> pair in GlobalVar.DicProducts)
            {
                this.combSelect.Items.Add(pair.Value[0]);
            }
        }

        /// <summary>
        /// Same steps as CheckDbConn, but it reports success in a message box instead of returning
        /// a value. The port in txtServerPort is part of the connection string, and Connect
        /// Timeout=10 limits how long a wrong host can block the dialog.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            string connString = Server.Common.AppContext.BuildConnectString(this.tBxServer.Text + "," + this.txtServerPort.Value, this.tBxDB.Text, this.tBxUser.Text, this.tBxPwd.Text);
            try
            {
                // Checked before Open, so an empty database name never reaches dbHelper.
                if (string.IsNullOrEmpty(this.tBxDB.Text))
                {
                    MessageBox.Show("数据库没有设置，请检查！", Server.Common.AppContext.AppTitle);
                    return;
                }
                else
                {
                    this.dbHelper.Open(connString);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Server.Common.AppContext.AppTitle);
                return;
            }
            // Closing here means the test leaves no connection open on dbHelper.
            if (this.dbHelper.IsOpen())
            {
                this.dbHelper.Close();
            }
            MessageBox.Show("连接成功！", Server.Common.AppContext.AppTitle);
        }

        /// <summary>
        /// Nothing is written unless CheckDbConn returns true; on failure the dialog stays open
        /// with the entered values. Every value is trimmed before saving.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!this.CheckDbConn())
            {
                MessageBox.Show("数据库连接参数有误，请重新设置。");
            }
            else
            {
                try
                {
                    // Created only to read the system's default printer name, which is stored as
                    // CurrentPrinter.
                    PrintDocument document = new PrintDocument();
                    string oldDbName = Server.Common.AppContext.GetConfigValue("DbName", "").Trim();
                    Server.Common.AppContext.SaveConfigValue("ProductName", this.curProductName);
                    Server.Common.AppContext.SaveConfigValue("DbServer", this.tBxServer.Text.Trim());
                    Server.Common.AppContext.SaveConfigValue("DbServerPort", this.txtServerPort.Value.ToString().Trim());
                    Server.Common.AppContext.SaveConfigValue("DbName", this.tBxDB.Text.Trim());
                    Server.Common.AppContext.SaveConfigValue("DbUser", this.tBxUser.Text.Trim());
                    // Stored encrypted; FrmDB_Load reads it back through DESDecrypt, so the two
                    // calls must stay paired.
                    Server.Common.AppContext.SaveConfigValue("DbPass", Server.Common.AppContext.DESEncrypt(this.tBxPwd.Text.Trim()));
                    Server.Common.AppContext.SaveConfigValue("CurrentPrinter", document.PrinterSettings.PrinterName);
                    if (oldDbName != this.tBxDB.Text.Trim())
                    {
                        Server.Common.AppContext.SaveConfigValue("Branchno", "");
                    }
                    if (string.IsNullOrEmpty(this.tBxDB.Text))
                    {
                        MessageBox.Show("数据库没有设置，请检查！", Server.Common.AppContext.AppTitle);
                        return;
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show("保存失败！\r\n\r\n" + exception.Message, Server.Common.AppContext.AppTitle);
                    return;
                }
                MessageBox.Show("保存成功,重启服务生效！", Server.Common.AppContext.AppTitle);
                // Yes tells the caller the settings were saved; the exit button returns No through
                // its DialogResult set in InitializeComponent.
                this.DialogResult = DialogResult.Yes;
                base.Close();
            }
        }

        /// <summary>
        /// Returns false after showing a message when the database name is empty or Open throws;
        /// otherwise it returns true.
        /// </summary>
        private bool CheckDbConn()
        {
            string connString = Server.Common.AppContext.BuildConnectString(this.tBxServer.Text + "," + this.txtServerPort.Value, this.tBxDB.Text, this.tBxUser.Text, this.tBxPwd.Text);
            try
            {
                if (string.IsNullOrEmpty(this.tBxDB.Text))
                {
                    MessageBox.Show("数据库没有设置，请检查！", Server.Common.AppContext.AppTitle);
                    return false;
                }
                this.dbHelper.Open(connString);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Server.Common.AppContext.AppTitle);
                return false;
            }
            if (this.dbHelper.IsOpen())
            {
                this.dbHelper.Close();
            }
            return true;
        }

        /// <summary>
        /// Walks DicProducts with a counter until it reaches the selected index. For example, index
        /// 2 stops at the third pair, which sets curProductName to that key and defaultDbName to
        /// the pair's element 1.
        /// </summary>
        private void combSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.IsLoaded)
            {
                int index = -1;
                int selectedIndex = this.combSelect.SelectedIndex;
                foreach (KeyValuePair<string, string[]> pair in GlobalVar.DicProducts)
                {
                    index++;
                    if (selectedIndex == index)
                    {
                        this.curProductName = pair.Key;
                        this.defaultDbName = pair.Value[1];
                        if (this.radioButton1.Checked)
                        {
                            // The radio handlers ignore their arguments, so calling them with
                            // nulls just reapplies the database name for the current branch
                            // choice.
                            this.radioButton1_CheckedChanged(null, null);
                        }
                        else
                        {
                            this.radioButton2_CheckedChanged(null, null);
                        }
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of steps matters: product first, then the connection fields, then the
        /// branch-based database name, and IsLoaded last.
        /// </summary>
        private void FrmDB_Load(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.None;
            this.curProductName = Server.Common.AppContext.GetConfigValue("ProductName", "").Trim().ToLower();
            if (this.curProductName == "")
            {
                this.curProductName = Server.Common.AppContext.CurrentProductName;
            }
            this.defaultDbName = this.curProductName;
            // A product name missing from DicProducts falls back to the first combo entry, but
            // curProductName keeps the value from config because IsLoaded is still false.
            if (!GlobalVar.DicProducts.ContainsKey(this.curProductName))
            {
                this.combSelect.SelectedIndex = 0;
            }
            else
            {
                int index = Gfunc.FindProductIndex(this.curProductName);
                this.combSelect.SelectedIndex = index;
            }
            this.tBxServer.Text = Server.Common.AppContext.GetConfigValue("DbServer", "").Trim();
            this.txtServerPort.Value = decimal.Parse(Server.Common.AppContext.GetConfigValue("DbServerPort", "1433"));
            // This value is replaced just below by the BranchType rule.
            this.tBxDB.Text = Server.Common.AppContext.GetConfigValue("DbName", "").Trim();
            this.tBxUser.Text = Server.Common.AppContext.GetConfigValue("DbUser", "").Trim();
            this.tBxPwd.Text = Server.Common.AppContext.DESDecrypt(Server.Common.AppContext.GetConfigValue("DbPass", "").Trim());
            string branchType = Server.Common.AppContext.GetConfigValue("BranchType", "").Trim();
            // An empty or "0" BranchType gives defaultDbName; any other value adds the suffix. For
            // example, product "abc" with BranchType "1" yields "abc_branch".
            if ((branchType == "") || (branchType == "0"))
            {
                // radioButton1 starts checked from the designer, so this may raise no
                // CheckedChanged, and the text is set explicitly on the next line.
                this.radioButton1.Checked = true;
                this.tBxDB.Text = this.defaultDbName;
            }
            else
            {
                this.radioButton2.Checked = true;
                this.tBxDB.Text = this.defaultDbName + "_branch";
            }
            this.dbOldHost = this.tBxServer.Text;
            this.dbOldDbName = this.tBxDB.Text;
            this.tBxServer.SelectAll();
            this.IsLoaded = true;
        }

        /// <summary>
        /// Lays out the controls. The branch radio buttons and their label are hidden, so the
        /// branch type comes only from config, and the port control's range is fixed here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tBxDB = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.tBxPwd = new TextBox();
            this.tBxUser = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btnCheck = new Button();
            this.btnOK = new Button();
            this.btnCan = new Button();
            this.combSelect = new ComboBox();
            this.tBxServer = new TextBox();
            this.label6 = new Label();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.label5 = new Label();
            this.label7 = new Label();
            this.txtServerPort = new NumericUpDown();
            this.txtServerPort.BeginInit();
            base.SuspendLayout();
            this.tBxDB.Location = new Point(134, 133);
            this.tBxDB.Name = "tBxDB";
            this.tBxDB.Size = new Size(205, 21);
            this.tBxDB.TabIndex = 4;
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(28, 137);
            this.label4.Name = "label4";
            this.label4.Size = new Size(101, 12);
            this.label4.TabIndex = 22;
            this.label4.Text = "总部数据库名称：";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(51, 64);
            this.label3.Name = "label3";
            this.label3.Size = new Size(77, 12);
            this.label3.TabIndex = 21;
            this.label3.Text = "服务器地址：";
            this.tBxPwd.Location = new Point(134, 205);
            this.tBxPwd.MaxLength = 20;
            this.tBxPwd.Name = "tBxPwd";
            this.tBxPwd.PasswordChar = '●';
            this.tBxPwd.Size = new Size(205, 21);
            this.tBxPwd.TabIndex = 6;
            this.tBxUser.Location = new Point(134, 169);
            this.tBxUser.Name = "tBxUser";
            this.tBxUser.Size = new Size(205, 21);
            this.tBxUser.TabIndex = 5;
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(63, 209);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "登录密码：";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(63, 173);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "登录用户：";
            this.btnCheck.BackColor = Color.Transparent;
            this.btnCheck.Location = new Point(53, 263);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(75, 28);
            this.btnCheck.TabIndex = 10;
            this.btnCheck.Text = "连接测试";
            this.btnCheck.UseVisualStyleBackColor = false;
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.Location = new Point(158, 263);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCan.BackColor = Color.Transparent;
            this.btnCan.DialogResult = DialogResult.No;
            this.btnCan.Location = new Point(263, 263);
            this.btnCan.Name = "btnCan";
            this.btnCan.Size = new Size(75, 28);
            this.btnCan.TabIndex = 12;
            this.btnCan.Text = "退出";
            this.btnCan.UseVisualStyleBackColor = false;
            this.combSelect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combSelect.FormattingEnabled = true;
            this.combSelect.Location = new Point(134, 22);
            this.combSelect.Name = "combSelect";
            this.combSelect.Size = new Size(205, 20);
            this.combSelect.TabIndex = 1;
            this.combSelect.SelectedIndexChanged += new EventHandler(this.combSelect_SelectedIndexChanged);
            this.tBxServer.Location = new Point(134, 61);
            this.tBxServer.Name = "tBxServer";
            this.tBxServer.Size = new Size(205, 21);
            this.tBxServer.TabIndex = 2;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(63, 25);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 31;
            this.label6.Text = "产品名称：";
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(139, 235);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(107, 16);
            this.radioButton1.TabIndex = 32;
            this.radioButton1.Text = "单店或连锁总部";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Visible = false;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(257, 235);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(71, 16);
            this.radioButton2.TabIndex = 33;
            this.radioButton2.Text = "连锁分部";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Visible = false;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(63, 236);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 12);
            this.label5.TabIndex = 34;
            this.label5.Text = "门店类型：";
            this.label5.Visible = false;
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(51, 97);
            this.label7.Name = "label7";
            this.label7.Size = new Size(77, 12);
            this.label7.TabIndex = 36;
            this.label7.Text = "服务器端口：";
            this.txtServerPort.Location = new Point(134, 95);
            this.txtServerPort.Maximum = new decimal(new int[] { 80000, 0, 0, 0 });
            this.txtServerPort.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Size = new Size(204, 21);
            this.txtServerPort.TabIndex = 3;
            this.txtServerPort.Value = new decimal(new int[] { 1433, 0, 0, 0 });
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCan;
            base.ClientSize = new Size(384, 314);
            base.Controls.Add(this.txtServerPort);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.radioButton2);
            base.Controls.Add(this.radioButton1);
            base.Controls.Add(this.btnCan);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCheck);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.combSelect);
            base.Controls.Add(this.tBxPwd);
            base.Controls.Add(this.tBxUser);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.tBxDB);
            base.Controls.Add(this.tBxServer);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "FrmDB";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "数据库设置";
            base.Load += new EventHandler(this.FrmDB_Load);
            this.txtServerPort.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            this.tBxDB.Text = this.defaultDbName;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Branch databases use the product's default name plus "_branch".
            this.tBxDB.Text = this.defaultDbName + "_branch";
        }
    }
}
