namespace TWN4_NFC_Demo
{
    partial class DemoGUI
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemoGUI));
            this.tabControlAction = new System.Windows.Forms.TabControl();
            this.tabSendURI = new System.Windows.Forms.TabPage();
            this.btnChangeURIMessage = new System.Windows.Forms.Button();
            this.lblNewURIMessage = new System.Windows.Forms.Label();
            this.lblNewURIType = new System.Windows.Forms.Label();
            this.lblCurrURIMessage = new System.Windows.Forms.Label();
            this.lblCurrURIType = new System.Windows.Forms.Label();
            this.lblNewPara = new System.Windows.Forms.Label();
            this.cbNewURIType = new System.Windows.Forms.ComboBox();
            this.txtNewURIMessage = new System.Windows.Forms.TextBox();
            this.txtCurrURIMessage = new System.Windows.Forms.TextBox();
            this.txtCurrURIType = new System.Windows.Forms.TextBox();
            this.lblCurrPara = new System.Windows.Forms.Label();
            this.tabSendNDEF = new System.Windows.Forms.TabPage();
            this.cbEnterHex = new System.Windows.Forms.CheckBox();
            this.btnClearRecords = new System.Windows.Forms.Button();
            this.btnDeleteRecord = new System.Windows.Forms.Button();
            this.btnAddRecord = new System.Windows.Forms.Button();
            this.cbRecordNumber = new System.Windows.Forms.ComboBox();
            this.lblRecordNumber = new System.Windows.Forms.Label();
            this.txtRPayload = new System.Windows.Forms.RichTextBox();
            this.txtType = new System.Windows.Forms.TextBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.cbTNF = new System.Windows.Forms.ComboBox();
            this.cbPayload = new System.Windows.Forms.CheckBox();
            this.cbType = new System.Windows.Forms.CheckBox();
            this.cbID = new System.Windows.Forms.CheckBox();
            this.btnChangeNDEFRecord = new System.Windows.Forms.Button();
            this.lblTypeNameFormat1 = new System.Windows.Forms.Label();
            this.tabReadNDEF = new System.Windows.Forms.TabPage();
            this.lbReadNDEF = new System.Windows.Forms.ListBox();
            this.btnCopyToSend = new System.Windows.Forms.Button();
            this.cbExtendedView = new System.Windows.Forms.CheckBox();
            this.cbShowHex = new System.Windows.Forms.CheckBox();
            this.cbRecordNumberRead = new System.Windows.Forms.ComboBox();
            this.lblReadRecordNumber = new System.Windows.Forms.Label();
            this.txtrichReadedPayload = new System.Windows.Forms.RichTextBox();
            this.txtReadedTNF = new System.Windows.Forms.TextBox();
            this.lblReadPayload = new System.Windows.Forms.Label();
            this.lblReadID = new System.Windows.Forms.Label();
            this.lblReadType = new System.Windows.Forms.Label();
            this.lblReadTNF = new System.Windows.Forms.Label();
            this.txtReadedType = new System.Windows.Forms.TextBox();
            this.txtReadedID = new System.Windows.Forms.TextBox();
            this.tabReadTag = new System.Windows.Forms.TabPage();
            this.lbTagIDs = new System.Windows.Forms.ListBox();
            this.lbLogBox = new System.Windows.Forms.ListBox();
            this.cbHideLogBox = new System.Windows.Forms.CheckBox();
            this.cbReadHF = new System.Windows.Forms.CheckBox();
            this.cbReadLF = new System.Windows.Forms.CheckBox();
            this.picBoxLogo = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbHideLogo = new System.Windows.Forms.CheckBox();
            this.tabControlAction.SuspendLayout();
            this.tabSendURI.SuspendLayout();
            this.tabSendNDEF.SuspendLayout();
            this.tabReadNDEF.SuspendLayout();
            this.tabReadTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlAction
            // 
            resources.ApplyResources(this.tabControlAction, "tabControlAction");
            this.tabControlAction.Controls.Add(this.tabSendURI);
            this.tabControlAction.Controls.Add(this.tabSendNDEF);
            this.tabControlAction.Controls.Add(this.tabReadNDEF);
            this.tabControlAction.Controls.Add(this.tabReadTag);
            this.tabControlAction.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControlAction.Name = "tabControlAction";
            this.tabControlAction.SelectedIndex = 0;
            this.tabControlAction.SelectedIndexChanged += new System.EventHandler(this.tabControlAction_SelectedIndexChanged);
            // 
            // tabSendURI
            // 
            this.tabSendURI.BackColor = System.Drawing.SystemColors.Control;
            this.tabSendURI.Controls.Add(this.btnChangeURIMessage);
            this.tabSendURI.Controls.Add(this.lblNewURIMessage);
            this.tabSendURI.Controls.Add(this.lblNewURIType);
            this.tabSendURI.Controls.Add(this.lblCurrURIMessage);
            this.tabSendURI.Controls.Add(this.lblCurrURIType);
            this.tabSendURI.Controls.Add(this.lblNewPara);
            this.tabSendURI.Controls.Add(this.cbNewURIType);
            this.tabSendURI.Controls.Add(this.txtNewURIMessage);
            this.tabSendURI.Controls.Add(this.txtCurrURIMessage);
            this.tabSendURI.Controls.Add(this.txtCurrURIType);
            this.tabSendURI.Controls.Add(this.lblCurrPara);
            resources.ApplyResources(this.tabSendURI, "tabSendURI");
            this.tabSendURI.Name = "tabSendURI";
            // 
            // btnChangeURIMessage
            // 
            resources.ApplyResources(this.btnChangeURIMessage, "btnChangeURIMessage");
            this.btnChangeURIMessage.Name = "btnChangeURIMessage";
            this.btnChangeURIMessage.UseVisualStyleBackColor = true;
            this.btnChangeURIMessage.Click += new System.EventHandler(this.btnChangeURIMessage_Click);
            // 
            // lblNewURIMessage
            // 
            resources.ApplyResources(this.lblNewURIMessage, "lblNewURIMessage");
            this.lblNewURIMessage.Name = "lblNewURIMessage";
            // 
            // lblNewURIType
            // 
            resources.ApplyResources(this.lblNewURIType, "lblNewURIType");
            this.lblNewURIType.Name = "lblNewURIType";
            // 
            // lblCurrURIMessage
            // 
            resources.ApplyResources(this.lblCurrURIMessage, "lblCurrURIMessage");
            this.lblCurrURIMessage.Name = "lblCurrURIMessage";
            // 
            // lblCurrURIType
            // 
            resources.ApplyResources(this.lblCurrURIType, "lblCurrURIType");
            this.lblCurrURIType.Name = "lblCurrURIType";
            // 
            // lblNewPara
            // 
            resources.ApplyResources(this.lblNewPara, "lblNewPara");
            this.lblNewPara.Name = "lblNewPara";
            // 
            // cbNewURIType
            // 
            this.cbNewURIType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNewURIType.FormattingEnabled = true;
            resources.ApplyResources(this.cbNewURIType, "cbNewURIType");
            this.cbNewURIType.Name = "cbNewURIType";
            // 
            // txtNewURIMessage
            // 
            resources.ApplyResources(this.txtNewURIMessage, "txtNewURIMessage");
            this.txtNewURIMessage.Name = "txtNewURIMessage";
            // 
            // txtCurrURIMessage
            // 
            this.txtCurrURIMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtCurrURIMessage, "txtCurrURIMessage");
            this.txtCurrURIMessage.Name = "txtCurrURIMessage";
            this.txtCurrURIMessage.ReadOnly = true;
            // 
            // txtCurrURIType
            // 
            this.txtCurrURIType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtCurrURIType, "txtCurrURIType");
            this.txtCurrURIType.Name = "txtCurrURIType";
            this.txtCurrURIType.ReadOnly = true;
            // 
            // lblCurrPara
            // 
            resources.ApplyResources(this.lblCurrPara, "lblCurrPara");
            this.lblCurrPara.Name = "lblCurrPara";
            // 
            // tabSendNDEF
            // 
            this.tabSendNDEF.BackColor = System.Drawing.SystemColors.Control;
            this.tabSendNDEF.Controls.Add(this.cbEnterHex);
            this.tabSendNDEF.Controls.Add(this.btnClearRecords);
            this.tabSendNDEF.Controls.Add(this.btnDeleteRecord);
            this.tabSendNDEF.Controls.Add(this.btnAddRecord);
            this.tabSendNDEF.Controls.Add(this.cbRecordNumber);
            this.tabSendNDEF.Controls.Add(this.lblRecordNumber);
            this.tabSendNDEF.Controls.Add(this.txtRPayload);
            this.tabSendNDEF.Controls.Add(this.txtType);
            this.tabSendNDEF.Controls.Add(this.txtID);
            this.tabSendNDEF.Controls.Add(this.cbTNF);
            this.tabSendNDEF.Controls.Add(this.cbPayload);
            this.tabSendNDEF.Controls.Add(this.cbType);
            this.tabSendNDEF.Controls.Add(this.cbID);
            this.tabSendNDEF.Controls.Add(this.btnChangeNDEFRecord);
            this.tabSendNDEF.Controls.Add(this.lblTypeNameFormat1);
            resources.ApplyResources(this.tabSendNDEF, "tabSendNDEF");
            this.tabSendNDEF.Name = "tabSendNDEF";
            // 
            // cbEnterHex
            // 
            resources.ApplyResources(this.cbEnterHex, "cbEnterHex");
            this.cbEnterHex.Name = "cbEnterHex";
            this.cbEnterHex.UseVisualStyleBackColor = true;
            this.cbEnterHex.CheckedChanged += new System.EventHandler(this.cbEnterHex_CheckedChanged);
            // 
            // btnClearRecords
            // 
            resources.ApplyResources(this.btnClearRecords, "btnClearRecords");
            this.btnClearRecords.Name = "btnClearRecords";
            this.btnClearRecords.UseVisualStyleBackColor = true;
            this.btnClearRecords.Click += new System.EventHandler(this.btnClearRecords_Click);
            // 
            // btnDeleteRecord
            // 
            resources.ApplyResources(this.btnDeleteRecord, "btnDeleteRecord");
            this.btnDeleteRecord.Name = "btnDeleteRecord";
            this.btnDeleteRecord.UseVisualStyleBackColor = true;
            this.btnDeleteRecord.Click += new System.EventHandler(this.btnDeleteRecord_Click);
            // 
            // btnAddRecord
            // 
            resources.ApplyResources(this.btnAddRecord, "btnAddRecord");
            this.btnAddRecord.Name = "btnAddRecord";
            this.btnAddRecord.UseVisualStyleBackColor = true;
            this.btnAddRecord.Click += new System.EventHandler(this.btnAddRecord_Click);
            // 
            // cbRecordNumber
            // 
            this.cbRecordNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRecordNumber.FormattingEnabled = true;
            resources.ApplyResources(this.cbRecordNumber, "cbRecordNumber");
            this.cbRecordNumber.Name = "cbRecordNumber";
            this.cbRecordNumber.SelectedIndexChanged += new System.EventHandler(this.cbRecordNumber_SelectedIndexChanged);
            // 
            // lblRecordNumber
            // 
            resources.ApplyResources(this.lblRecordNumber, "lblRecordNumber");
            this.lblRecordNumber.Name = "lblRecordNumber";
            // 
            // txtRPayload
            // 
            resources.ApplyResources(this.txtRPayload, "txtRPayload");
            this.txtRPayload.Name = "txtRPayload";
            // 
            // txtType
            // 
            resources.ApplyResources(this.txtType, "txtType");
            this.txtType.Name = "txtType";
            // 
            // txtID
            // 
            resources.ApplyResources(this.txtID, "txtID");
            this.txtID.Name = "txtID";
            // 
            // cbTNF
            // 
            this.cbTNF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTNF.FormattingEnabled = true;
            resources.ApplyResources(this.cbTNF, "cbTNF");
            this.cbTNF.Name = "cbTNF";
            // 
            // cbPayload
            // 
            resources.ApplyResources(this.cbPayload, "cbPayload");
            this.cbPayload.Name = "cbPayload";
            this.cbPayload.UseVisualStyleBackColor = true;
            this.cbPayload.CheckedChanged += new System.EventHandler(this.cbPayload_CheckedChanged);
            // 
            // cbType
            // 
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.Name = "cbType";
            this.cbType.UseVisualStyleBackColor = true;
            this.cbType.CheckedChanged += new System.EventHandler(this.cbType_CheckedChanged);
            // 
            // cbID
            // 
            resources.ApplyResources(this.cbID, "cbID");
            this.cbID.Name = "cbID";
            this.cbID.UseVisualStyleBackColor = true;
            this.cbID.CheckedChanged += new System.EventHandler(this.cbID_CheckedChanged);
            // 
            // btnChangeNDEFRecord
            // 
            resources.ApplyResources(this.btnChangeNDEFRecord, "btnChangeNDEFRecord");
            this.btnChangeNDEFRecord.Name = "btnChangeNDEFRecord";
            this.btnChangeNDEFRecord.UseVisualStyleBackColor = true;
            this.btnChangeNDEFRecord.Click += new System.EventHandler(this.btnChangeRecord_Click);
            // 
            // lblTypeNameFormat1
            // 
            resources.ApplyResources(this.lblTypeNameFormat1, "lblTypeNameFormat1");
            this.lblTypeNameFormat1.Name = "lblTypeNameFormat1";
            // 
            // tabReadNDEF
            // 
            this.tabReadNDEF.BackColor = System.Drawing.SystemColors.Control;
            this.tabReadNDEF.Controls.Add(this.lbReadNDEF);
            this.tabReadNDEF.Controls.Add(this.btnCopyToSend);
            this.tabReadNDEF.Controls.Add(this.cbExtendedView);
            this.tabReadNDEF.Controls.Add(this.cbShowHex);
            this.tabReadNDEF.Controls.Add(this.cbRecordNumberRead);
            this.tabReadNDEF.Controls.Add(this.lblReadRecordNumber);
            this.tabReadNDEF.Controls.Add(this.txtrichReadedPayload);
            this.tabReadNDEF.Controls.Add(this.txtReadedTNF);
            this.tabReadNDEF.Controls.Add(this.lblReadPayload);
            this.tabReadNDEF.Controls.Add(this.lblReadID);
            this.tabReadNDEF.Controls.Add(this.lblReadType);
            this.tabReadNDEF.Controls.Add(this.lblReadTNF);
            this.tabReadNDEF.Controls.Add(this.txtReadedType);
            this.tabReadNDEF.Controls.Add(this.txtReadedID);
            resources.ApplyResources(this.tabReadNDEF, "tabReadNDEF");
            this.tabReadNDEF.Name = "tabReadNDEF";
            // 
            // lbReadNDEF
            // 
            this.lbReadNDEF.BackColor = System.Drawing.SystemColors.Control;
            this.lbReadNDEF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbReadNDEF, "lbReadNDEF");
            this.lbReadNDEF.FormattingEnabled = true;
            this.lbReadNDEF.Name = "lbReadNDEF";
            // 
            // btnCopyToSend
            // 
            resources.ApplyResources(this.btnCopyToSend, "btnCopyToSend");
            this.btnCopyToSend.Name = "btnCopyToSend";
            this.btnCopyToSend.UseVisualStyleBackColor = true;
            this.btnCopyToSend.Click += new System.EventHandler(this.btnCopyToSend_Click);
            // 
            // cbExtendedView
            // 
            resources.ApplyResources(this.cbExtendedView, "cbExtendedView");
            this.cbExtendedView.Name = "cbExtendedView";
            this.cbExtendedView.UseVisualStyleBackColor = true;
            this.cbExtendedView.CheckedChanged += new System.EventHandler(this.cbExtendedBox_CheckedChanged);
            // 
            // cbShowHex
            // 
            resources.ApplyResources(this.cbShowHex, "cbShowHex");
            this.cbShowHex.Name = "cbShowHex";
            this.cbShowHex.UseVisualStyleBackColor = true;
            this.cbShowHex.CheckedChanged += new System.EventHandler(this.cbShowHex_CheckedChanged);
            // 
            // cbRecordNumberRead
            // 
            this.cbRecordNumberRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRecordNumberRead.FormattingEnabled = true;
            resources.ApplyResources(this.cbRecordNumberRead, "cbRecordNumberRead");
            this.cbRecordNumberRead.Name = "cbRecordNumberRead";
            this.cbRecordNumberRead.SelectedIndexChanged += new System.EventHandler(this.cbRecordNumberRead_SelectedIndexChanged);
            // 
            // lblReadRecordNumber
            // 
            resources.ApplyResources(this.lblReadRecordNumber, "lblReadRecordNumber");
            this.lblReadRecordNumber.Name = "lblReadRecordNumber";
            // 
            // txtrichReadedPayload
            // 
            this.txtrichReadedPayload.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtrichReadedPayload, "txtrichReadedPayload");
            this.txtrichReadedPayload.Name = "txtrichReadedPayload";
            this.txtrichReadedPayload.ReadOnly = true;
            // 
            // txtReadedTNF
            // 
            this.txtReadedTNF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtReadedTNF, "txtReadedTNF");
            this.txtReadedTNF.Name = "txtReadedTNF";
            this.txtReadedTNF.ReadOnly = true;
            // 
            // lblReadPayload
            // 
            resources.ApplyResources(this.lblReadPayload, "lblReadPayload");
            this.lblReadPayload.Name = "lblReadPayload";
            // 
            // lblReadID
            // 
            resources.ApplyResources(this.lblReadID, "lblReadID");
            this.lblReadID.Name = "lblReadID";
            // 
            // lblReadType
            // 
            resources.ApplyResources(this.lblReadType, "lblReadType");
            this.lblReadType.Name = "lblReadType";
            // 
            // lblReadTNF
            // 
            resources.ApplyResources(this.lblReadTNF, "lblReadTNF");
            this.lblReadTNF.Name = "lblReadTNF";
            // 
            // txtReadedType
            // 
            this.txtReadedType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtReadedType, "txtReadedType");
            this.txtReadedType.Name = "txtReadedType";
            this.txtReadedType.ReadOnly = true;
            // 
            // txtReadedID
            // 
            this.txtReadedID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtReadedID, "txtReadedID");
            this.txtReadedID.Name = "txtReadedID";
            this.txtReadedID.ReadOnly = true;
            // 
            // tabReadTag
            // 
            this.tabReadTag.BackColor = System.Drawing.SystemColors.Control;
            this.tabReadTag.Controls.Add(this.lbTagIDs);
            resources.ApplyResources(this.tabReadTag, "tabReadTag");
            this.tabReadTag.Name = "tabReadTag";
            // 
            // lbTagIDs
            // 
            this.lbTagIDs.BackColor = System.Drawing.SystemColors.Control;
            this.lbTagIDs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbTagIDs, "lbTagIDs");
            this.lbTagIDs.FormattingEnabled = true;
            this.lbTagIDs.Name = "lbTagIDs";
            // 
            // lbLogBox
            // 
            resources.ApplyResources(this.lbLogBox, "lbLogBox");
            this.lbLogBox.FormattingEnabled = true;
            this.lbLogBox.Name = "lbLogBox";
            // 
            // cbHideLogBox
            // 
            resources.ApplyResources(this.cbHideLogBox, "cbHideLogBox");
            this.cbHideLogBox.Name = "cbHideLogBox";
            this.cbHideLogBox.UseVisualStyleBackColor = true;
            this.cbHideLogBox.CheckedChanged += new System.EventHandler(this.cbHideLogBox_CheckedChanged);
            // 
            // cbReadHF
            // 
            resources.ApplyResources(this.cbReadHF, "cbReadHF");
            this.cbReadHF.Name = "cbReadHF";
            this.cbReadHF.UseVisualStyleBackColor = true;
            this.cbReadHF.CheckedChanged += new System.EventHandler(this.cbReadHF_CheckedChanged);
            // 
            // cbReadLF
            // 
            resources.ApplyResources(this.cbReadLF, "cbReadLF");
            this.cbReadLF.Name = "cbReadLF";
            this.cbReadLF.UseVisualStyleBackColor = true;
            this.cbReadLF.CheckedChanged += new System.EventHandler(this.cbReadLF_CheckedChanged);
            // 
            // picBoxLogo
            // 
            this.picBoxLogo.Image = global::NFCDemo.Properties.Resources.LOGO_DallaTix;
            resources.ApplyResources(this.picBoxLogo, "picBoxLogo");
            this.picBoxLogo.Name = "picBoxLogo";
            this.picBoxLogo.TabStop = false;
            // 
            // cbHideLogo
            // 
            resources.ApplyResources(this.cbHideLogo, "cbHideLogo");
            this.cbHideLogo.Name = "cbHideLogo";
            this.cbHideLogo.UseVisualStyleBackColor = true;
            this.cbHideLogo.CheckedChanged += new System.EventHandler(this.cbHideLogo_CheckedChanged);
            // 
            // DemoGUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cbHideLogo);
            this.Controls.Add(this.cbReadLF);
            this.Controls.Add(this.cbReadHF);
            this.Controls.Add(this.cbHideLogBox);
            this.Controls.Add(this.tabControlAction);
            this.Controls.Add(this.lbLogBox);
            this.Controls.Add(this.picBoxLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DemoGUI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DemoGUI_FormClosing);
            this.Load += new System.EventHandler(this.DemoGUI_Load);
            this.tabControlAction.ResumeLayout(false);
            this.tabSendURI.ResumeLayout(false);
            this.tabSendURI.PerformLayout();
            this.tabSendNDEF.ResumeLayout(false);
            this.tabSendNDEF.PerformLayout();
            this.tabReadNDEF.ResumeLayout(false);
            this.tabReadNDEF.PerformLayout();
            this.tabReadTag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlAction;
        private System.Windows.Forms.TabPage tabSendURI;
        private System.Windows.Forms.PictureBox picBoxLogo;
        private System.Windows.Forms.ListBox lbLogBox;
        private System.Windows.Forms.TabPage tabSendNDEF;
        private System.Windows.Forms.TabPage tabReadNDEF;
        private System.Windows.Forms.TabPage tabReadTag;
        private System.Windows.Forms.TextBox txtNewURIMessage;
        private System.Windows.Forms.TextBox txtCurrURIMessage;
        private System.Windows.Forms.TextBox txtCurrURIType;
        private System.Windows.Forms.Label lblCurrPara;
        private System.Windows.Forms.Label lblNewURIMessage;
        private System.Windows.Forms.Label lblNewURIType;
        private System.Windows.Forms.Label lblCurrURIMessage;
        private System.Windows.Forms.Label lblCurrURIType;
        private System.Windows.Forms.Label lblNewPara;
        private System.Windows.Forms.ComboBox cbNewURIType;
        private System.Windows.Forms.Button btnChangeURIMessage;
        private System.Windows.Forms.ComboBox cbTNF;
        private System.Windows.Forms.CheckBox cbPayload;
        private System.Windows.Forms.CheckBox cbType;
        private System.Windows.Forms.CheckBox cbID;
        private System.Windows.Forms.Button btnChangeNDEFRecord;
        private System.Windows.Forms.Label lblTypeNameFormat1;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.RichTextBox txtrichReadedPayload;
        private System.Windows.Forms.TextBox txtReadedTNF;
        private System.Windows.Forms.Label lblReadPayload;
        private System.Windows.Forms.Label lblReadID;
        private System.Windows.Forms.TextBox txtReadedID;
        private System.Windows.Forms.Label lblReadType;
        private System.Windows.Forms.Label lblReadTNF;
        private System.Windows.Forms.TextBox txtReadedType;
        private System.Windows.Forms.ListBox lbTagIDs;
        private System.Windows.Forms.RichTextBox txtRPayload;
        private System.Windows.Forms.ComboBox cbRecordNumber;
        private System.Windows.Forms.Label lblRecordNumber;
        private System.Windows.Forms.CheckBox cbHideLogBox;
        private System.Windows.Forms.Button btnClearRecords;
        private System.Windows.Forms.Button btnDeleteRecord;
        private System.Windows.Forms.Button btnAddRecord;
        private System.Windows.Forms.ComboBox cbRecordNumberRead;
        private System.Windows.Forms.Label lblReadRecordNumber;
        private System.Windows.Forms.CheckBox cbEnterHex;
        private System.Windows.Forms.CheckBox cbShowHex;
        private System.Windows.Forms.CheckBox cbReadHF;
        private System.Windows.Forms.CheckBox cbReadLF;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ListBox lbReadNDEF;
        private System.Windows.Forms.CheckBox cbExtendedView;
        private System.Windows.Forms.Button btnCopyToSend;
        private System.Windows.Forms.CheckBox cbHideLogo;

    }
}
