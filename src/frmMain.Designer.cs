namespace VMSWizz
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPanels = new System.Windows.Forms.TabControl();
            this.flpTools = new System.Windows.Forms.FlowLayoutPanel();
            this.lblColor = new System.Windows.Forms.Label();
            this.cboColor = new System.Windows.Forms.ComboBox();
            this.chkOnlyThisColor = new System.Windows.Forms.CheckBox();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnEraseAll = new System.Windows.Forms.Button();
            this.lblNewColor = new System.Windows.Forms.Label();
            this.cboNewColor = new System.Windows.Forms.ComboBox();
            this.btnSwap = new System.Windows.Forms.Button();
            this.txtText = new System.Windows.Forms.TextBox();
            this.chkCentre = new System.Windows.Forms.CheckBox();
            this.btnDotText = new System.Windows.Forms.Button();
            this.btnWindowsFontText = new System.Windows.Forms.Button();
            this.chkFit = new System.Windows.Forms.CheckBox();
            this.btnLoadPicture = new System.Windows.Forms.Button();
            this.btnAddPanel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.lblArchive = new System.Windows.Forms.Label();
            this.dtpArchive = new System.Windows.Forms.DateTimePicker();
            this.txtArchiveTable = new System.Windows.Forms.TextBox();
            this.btnArchive = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.flpTools.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPanels
            // 
            this.tabPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanels.Location = new System.Drawing.Point(0, 0);
            this.tabPanels.Name = "tabPanels";
            this.tabPanels.SelectedIndex = 0;
            this.tabPanels.Size = new System.Drawing.Size(764, 619);
            this.tabPanels.TabIndex = 0;
            // 
            // flpTools
            // 
            this.flpTools.AutoScroll = true;
            this.flpTools.Controls.Add(this.lblColor);
            this.flpTools.Controls.Add(this.cboColor);
            this.flpTools.Controls.Add(this.chkOnlyThisColor);
            this.flpTools.Controls.Add(this.btnLeft);
            this.flpTools.Controls.Add(this.btnRight);
            this.flpTools.Controls.Add(this.btnUp);
            this.flpTools.Controls.Add(this.btnDown);
            this.flpTools.Controls.Add(this.btnEraseAll);
            this.flpTools.Controls.Add(this.lblNewColor);
            this.flpTools.Controls.Add(this.cboNewColor);
            this.flpTools.Controls.Add(this.btnSwap);
            this.flpTools.Controls.Add(this.txtText);
            this.flpTools.Controls.Add(this.chkCentre);
            this.flpTools.Controls.Add(this.btnDotText);
            this.flpTools.Controls.Add(this.btnWindowsFontText);
            this.flpTools.Controls.Add(this.chkFit);
            this.flpTools.Controls.Add(this.btnLoadPicture);
            this.flpTools.Controls.Add(this.btnAddPanel);
            this.flpTools.Controls.Add(this.btnSave);
            this.flpTools.Controls.Add(this.btnOpen);
            this.flpTools.Controls.Add(this.btnUpload);
            this.flpTools.Controls.Add(this.lblArchive);
            this.flpTools.Controls.Add(this.dtpArchive);
            this.flpTools.Controls.Add(this.txtArchiveTable);
            this.flpTools.Controls.Add(this.btnArchive);
            this.flpTools.Dock = System.Windows.Forms.DockStyle.Right;
            this.flpTools.Location = new System.Drawing.Point(764, 0);
            this.flpTools.Name = "flpTools";
            this.flpTools.Size = new System.Drawing.Size(220, 619);
            this.flpTools.TabIndex = 1;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(200, 23);
            this.lblColor.TabIndex = 0;
            this.lblColor.Text = "Brush colour";
            // 
            // cboColor
            // 
            this.cboColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColor.Name = "cboColor";
            this.cboColor.Size = new System.Drawing.Size(200, 23);
            this.cboColor.TabIndex = 1;
            this.cboColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboColor_DrawItem);
            this.cboColor.SelectedIndexChanged += new System.EventHandler(this.cboColor_SelectedIndexChanged);
            // 
            // chkOnlyThisColor
            // 
            this.chkOnlyThisColor.Name = "chkOnlyThisColor";
            this.chkOnlyThisColor.Size = new System.Drawing.Size(200, 23);
            this.chkOnlyThisColor.TabIndex = 2;
            this.chkOnlyThisColor.Text = "Only this colour";
            this.chkOnlyThisColor.UseVisualStyleBackColor = true;
            this.chkOnlyThisColor.CheckedChanged += new System.EventHandler(this.chkOnlyThisColor_CheckedChanged);
            // 
            // btnLeft
            // 
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(97, 23);
            this.btnLeft.TabIndex = 3;
            this.btnLeft.Text = "Left";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(97, 23);
            this.btnRight.TabIndex = 4;
            this.btnRight.Text = "Right";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnUp
            // 
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(97, 23);
            this.btnUp.TabIndex = 5;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(97, 23);
            this.btnDown.TabIndex = 6;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnEraseAll
            // 
            this.btnEraseAll.Name = "btnEraseAll";
            this.btnEraseAll.Size = new System.Drawing.Size(200, 23);
            this.btnEraseAll.TabIndex = 7;
            this.btnEraseAll.Text = "Erase all";
            this.btnEraseAll.UseVisualStyleBackColor = true;
            this.btnEraseAll.Click += new System.EventHandler(this.btnEraseAll_Click);
            // 
            // lblNewColor
            // 
            this.lblNewColor.AutoSize = true;
            this.lblNewColor.Name = "lblNewColor";
            this.lblNewColor.Size = new System.Drawing.Size(200, 23);
            this.lblNewColor.TabIndex = 8;
            this.lblNewColor.Text = "New colour";
            // 
            // cboNewColor
            // 
            this.cboNewColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboNewColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNewColor.Name = "cboNewColor";
            this.cboNewColor.Size = new System.Drawing.Size(200, 23);
            this.cboNewColor.TabIndex = 9;
            this.cboNewColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboColor_DrawItem);
            // 
            // btnSwap
            // 
            this.btnSwap.Name = "btnSwap";
            this.btnSwap.Size = new System.Drawing.Size(200, 23);
            this.btnSwap.TabIndex = 10;
            this.btnSwap.Text = "Swap colours";
            this.btnSwap.UseVisualStyleBackColor = true;
            this.btnSwap.Click += new System.EventHandler(this.btnSwap_Click);
            // 
            // txtText
            // 
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(200, 60);
            this.txtText.TabIndex = 11;
            // 
            // chkCentre
            // 
            this.chkCentre.Name = "chkCentre";
            this.chkCentre.Size = new System.Drawing.Size(200, 23);
            this.chkCentre.TabIndex = 12;
            this.chkCentre.Text = "Centre";
            this.chkCentre.UseVisualStyleBackColor = true;
            // 
            // btnDotText
            // 
            this.btnDotText.Name = "btnDotText";
            this.btnDotText.Size = new System.Drawing.Size(200, 23);
            this.btnDotText.TabIndex = 13;
            this.btnDotText.Text = "Dot-font text";
            this.btnDotText.UseVisualStyleBackColor = true;
            this.btnDotText.Click += new System.EventHandler(this.btnDotText_Click);
            // 
            // btnWindowsFontText
            // 
            this.btnWindowsFontText.Name = "btnWindowsFontText";
            this.btnWindowsFontText.Size = new System.Drawing.Size(200, 23);
            this.btnWindowsFontText.TabIndex = 14;
            this.btnWindowsFontText.Text = "Windows font text";
            this.btnWindowsFontText.UseVisualStyleBackColor = true;
            this.btnWindowsFontText.Click += new System.EventHandler(this.btnWindowsFontText_Click);
            // 
            // chkFit
            // 
            this.chkFit.Name = "chkFit";
            this.chkFit.Size = new System.Drawing.Size(200, 23);
            this.chkFit.TabIndex = 15;
            this.chkFit.Text = "Fit to grid";
            this.chkFit.UseVisualStyleBackColor = true;
            // 
            // btnLoadPicture
            // 
            this.btnLoadPicture.Name = "btnLoadPicture";
            this.btnLoadPicture.Size = new System.Drawing.Size(200, 23);
            this.btnLoadPicture.TabIndex = 16;
            this.btnLoadPicture.Text = "Load picture";
            this.btnLoadPicture.UseVisualStyleBackColor = true;
            this.btnLoadPicture.Click += new System.EventHandler(this.btnLoadPicture_Click);
            // 
            // btnAddPanel
            // 
            this.btnAddPanel.Name = "btnAddPanel";
            this.btnAddPanel.Size = new System.Drawing.Size(200, 23);
            this.btnAddPanel.TabIndex = 17;
            this.btnAddPanel.Text = "Add panel";
            this.btnAddPanel.UseVisualStyleBackColor = true;
            this.btnAddPanel.Click += new System.EventHandler(this.btnAddPanel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(97, 23);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(97, 23);
            this.btnOpen.TabIndex = 19;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(200, 23);
            this.btnUpload.TabIndex = 20;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblArchive
            // 
            this.lblArchive.AutoSize = true;
            this.lblArchive.Name = "lblArchive";
            this.lblArchive.Size = new System.Drawing.Size(200, 23);
            this.lblArchive.TabIndex = 21;
            this.lblArchive.Text = "Archive rows older than";
            // 
            // dtpArchive
            // 
            this.dtpArchive.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpArchive.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpArchive.Name = "dtpArchive";
            this.dtpArchive.Size = new System.Drawing.Size(200, 23);
            this.dtpArchive.TabIndex = 22;
            // 
            // txtArchiveTable
            // 
            this.txtArchiveTable.Name = "txtArchiveTable";
            this.txtArchiveTable.Size = new System.Drawing.Size(200, 23);
            this.txtArchiveTable.TabIndex = 23;
            this.txtArchiveTable.Text = "uploads";
            // 
            // btnArchive
            // 
            this.btnArchive.Name = "btnArchive";
            this.btnArchive.Size = new System.Drawing.Size(200, 23);
            this.btnArchive.TabIndex = 24;
            this.btnArchive.Text = "Archive";
            this.btnArchive.UseVisualStyleBackColor = true;
            this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 619);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(984, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(100, 17);
            this.toolStripStatusLabel1.AutoSize = false;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 641);
            this.Controls.Add(this.tabPanels);
            this.Controls.Add(this.flpTools);
            this.Controls.Add(this.statusStrip1);
            this.Name = "frmMain";
            this.Text = "VMSWizz";
            this.flpTools.ResumeLayout(false);
            this.flpTools.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabPanels;
        private System.Windows.Forms.FlowLayoutPanel flpTools;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.ComboBox cboColor;
        private System.Windows.Forms.CheckBox chkOnlyThisColor;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnEraseAll;
        private System.Windows.Forms.Label lblNewColor;
        private System.Windows.Forms.ComboBox cboNewColor;
        private System.Windows.Forms.Button btnSwap;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.CheckBox chkCentre;
        private System.Windows.Forms.Button btnDotText;
        private System.Windows.Forms.Button btnWindowsFontText;
        private System.Windows.Forms.CheckBox chkFit;
        private System.Windows.Forms.Button btnLoadPicture;
        private System.Windows.Forms.Button btnAddPanel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label lblArchive;
        private System.Windows.Forms.DateTimePicker dtpArchive;
        private System.Windows.Forms.TextBox txtArchiveTable;
        private System.Windows.Forms.Button btnArchive;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
    }
}
