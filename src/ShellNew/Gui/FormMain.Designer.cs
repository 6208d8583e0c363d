namespace ShellNew.Gui
{
  partial class FormMain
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
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOk = new System.Windows.Forms.Button();
      this.listViewEntrys = new System.Windows.Forms.ListView();
      this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderStandard = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderPath = new System.Windows.Forms.ColumnHeader();
      this.ilFiles = new System.Windows.Forms.ImageList(this.components);
      this.buttonApply = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(575, 425);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(87, 27);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOk
      // 
      this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOk.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonOk.Location = new System.Drawing.Point(482, 425);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(87, 27);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "&OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // listViewEntrys
      // 
      this.listViewEntrys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listViewEntrys.CheckBoxes = true;
      this.listViewEntrys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderDescription,
            this.columnHeaderStandard,
            this.columnHeaderPath});
      this.listViewEntrys.FullRowSelect = true;
      this.listViewEntrys.Location = new System.Drawing.Point(14, 14);
      this.listViewEntrys.Name = "listViewEntrys";
      this.listViewEntrys.ShowItemToolTips = true;
      this.listViewEntrys.Size = new System.Drawing.Size(766, 397);
      this.listViewEntrys.TabIndex = 2;
      this.listViewEntrys.UseCompatibleStateImageBehavior = false;
      this.listViewEntrys.View = System.Windows.Forms.View.Details;
      this.listViewEntrys.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewEntrys_ItemChecked);
      // 
      // columnHeaderName
      // 
      this.columnHeaderName.Text = "Name";
      this.columnHeaderName.Width = 140;
      // 
      // columnHeaderDescription
      // 
      this.columnHeaderDescription.Text = "Description";
      this.columnHeaderDescription.Width = 240;
      // 
      // columnHeaderStandard
      // 
      this.columnHeaderStandard.Text = "(Standard)";
      this.columnHeaderStandard.Width = 170;
      // 
      // columnHeaderPath
      // 
      this.columnHeaderPath.Text = "HKEY_CLASSES_ROOT \\ [Path]";
      this.columnHeaderPath.Width = 180;
      // 
      // ilFiles
      // 
      this.ilFiles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.ilFiles.ImageSize = new System.Drawing.Size(16, 16);
      this.ilFiles.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // buttonApply
      // 
      this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonApply.Location = new System.Drawing.Point(695, 425);
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Size = new System.Drawing.Size(87, 27);
      this.buttonApply.TabIndex = 1;
      this.buttonApply.Text = "&Apply";
      this.buttonApply.UseVisualStyleBackColor = true;
      this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
      // 
      // FormMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(794, 464);
      this.Controls.Add(this.listViewEntrys);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonApply);
      this.Controls.Add(this.buttonCancel);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FormMain";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ShellNewHandler - enable or disable context menu items";
      this.Load += new System.EventHandler(this.FormMain_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.ListView listViewEntrys;
    private System.Windows.Forms.ColumnHeader columnHeaderName;
    private System.Windows.Forms.ColumnHeader columnHeaderDescription;
    private System.Windows.Forms.ColumnHeader columnHeaderStandard;
    private System.Windows.Forms.ColumnHeader columnHeaderPath;
    private System.Windows.Forms.ImageList ilFiles;
    private System.Windows.Forms.Button buttonApply;
  }
}
