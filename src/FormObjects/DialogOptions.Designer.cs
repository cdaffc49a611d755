namespace OneNote2013.FormObjects
{
  partial class DialogOptions
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btn_Ok;
    private System.Windows.Forms.Button btn_Cancel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton rdb_NewPage;
    private System.Windows.Forms.TextBox txt_AlwaysIn;
    private System.Windows.Forms.CheckBox cb_AlwaysIn;
    private System.Windows.Forms.RadioButton rdb_InsertAtCursor;
    private System.Windows.Forms.RadioButton rdb_InsertInUnfiled;
    private System.Windows.Forms.RadioButton rdb_Prompt;
    private System.Windows.Forms.Button btn_pickSection;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogOptions));
      this.btn_Ok = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.btn_pickSection = new System.Windows.Forms.Button();
      this.rdb_InsertAtCursor = new System.Windows.Forms.RadioButton();
      this.rdb_InsertInUnfiled = new System.Windows.Forms.RadioButton();
      this.rdb_Prompt = new System.Windows.Forms.RadioButton();
      this.txt_AlwaysIn = new System.Windows.Forms.TextBox();
      this.cb_AlwaysIn = new System.Windows.Forms.CheckBox();
      this.rdb_NewPage = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btn_Ok
      // 
      resources.ApplyResources(this.btn_Ok, "btn_Ok");
      this.btn_Ok.Name = "btn_Ok";
      this.btn_Ok.UseVisualStyleBackColor = true;
      this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
      // 
      // btn_Cancel
      // 
      resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.btn_pickSection);
      this.groupBox1.Controls.Add(this.rdb_InsertAtCursor);
      this.groupBox1.Controls.Add(this.rdb_InsertInUnfiled);
      this.groupBox1.Controls.Add(this.rdb_Prompt);
      this.groupBox1.Controls.Add(this.txt_AlwaysIn);
      this.groupBox1.Controls.Add(this.cb_AlwaysIn);
      this.groupBox1.Controls.Add(this.rdb_NewPage);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // btn_pickSection
      // 
      resources.ApplyResources(this.btn_pickSection, "btn_pickSection");
      this.btn_pickSection.Name = "btn_pickSection";
      this.btn_pickSection.UseVisualStyleBackColor = true;
      this.btn_pickSection.Click += new System.EventHandler(this.btn_pickSection_Click);
      // 
      // rdb_InsertAtCursor
      // 
      resources.ApplyResources(this.rdb_InsertAtCursor, "rdb_InsertAtCursor");
      this.rdb_InsertAtCursor.Name = "rdb_InsertAtCursor";
      this.rdb_InsertAtCursor.TabStop = true;
      this.rdb_InsertAtCursor.UseVisualStyleBackColor = true;
      // 
      // rdb_InsertInUnfiled
      // 
      resources.ApplyResources(this.rdb_InsertInUnfiled, "rdb_InsertInUnfiled");
      this.rdb_InsertInUnfiled.Name = "rdb_InsertInUnfiled";
      this.rdb_InsertInUnfiled.TabStop = true;
      this.rdb_InsertInUnfiled.UseVisualStyleBackColor = true;
      // 
      // rdb_Prompt
      // 
      resources.ApplyResources(this.rdb_Prompt, "rdb_Prompt");
      this.rdb_Prompt.Name = "rdb_Prompt";
      this.rdb_Prompt.TabStop = true;
      this.rdb_Prompt.UseVisualStyleBackColor = true;
      // 
      // txt_AlwaysIn
      // 
      resources.ApplyResources(this.txt_AlwaysIn, "txt_AlwaysIn");
      this.txt_AlwaysIn.Name = "txt_AlwaysIn";
      this.txt_AlwaysIn.ReadOnly = true;
      // 
      // cb_AlwaysIn
      // 
      resources.ApplyResources(this.cb_AlwaysIn, "cb_AlwaysIn");
      this.cb_AlwaysIn.Name = "cb_AlwaysIn";
      this.cb_AlwaysIn.UseVisualStyleBackColor = true;
      // 
      // rdb_NewPage
      // 
      resources.ApplyResources(this.rdb_NewPage, "rdb_NewPage");
      this.rdb_NewPage.Name = "rdb_NewPage";
      this.rdb_NewPage.TabStop = true;
      this.rdb_NewPage.UseVisualStyleBackColor = true;
      this.rdb_NewPage.CheckedChanged += new System.EventHandler(this.rdb_NewPage_CheckedChanged);
      // 
      // DialogOptions
      // 
      this.AcceptButton = this.btn_Ok;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_Ok);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DialogOptions";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.DialogOptions_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
