namespace OneNote2013.FormObjects
{
  partial class PageTitle
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox tb_name;
    private System.Windows.Forms.Button btn_Ok;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btn_cancel;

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
      this.tb_name = new System.Windows.Forms.TextBox();
      this.btn_Ok = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.btn_cancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // tb_name
      // 
      this.tb_name.Location = new System.Drawing.Point(102, 15);
      this.tb_name.Name = "tb_name";
      this.tb_name.Size = new System.Drawing.Size(151, 20);
      this.tb_name.TabIndex = 0;
      // 
      // btn_Ok
      // 
      this.btn_Ok.Location = new System.Drawing.Point(100, 47);
      this.btn_Ok.Name = "btn_Ok";
      this.btn_Ok.Size = new System.Drawing.Size(75, 23);
      this.btn_Ok.TabIndex = 1;
      this.btn_Ok.Text = "OK";
      this.btn_Ok.UseVisualStyleBackColor = true;
      this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(9, 18);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(78, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "New page title:";
      // 
      // btn_cancel
      // 
      this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_cancel.Location = new System.Drawing.Point(179, 47);
      this.btn_cancel.Name = "btn_cancel";
      this.btn_cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_cancel.TabIndex = 3;
      this.btn_cancel.Text = "Cancel";
      this.btn_cancel.UseVisualStyleBackColor = true;
      // 
      // PageTitle
      // 
      this.AcceptButton = this.btn_Ok;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_cancel;
      this.ClientSize = new System.Drawing.Size(265, 79);
      this.Controls.Add(this.btn_cancel);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btn_Ok);
      this.Controls.Add(this.tb_name);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PageTitle";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Page Title";
      this.Load += new System.EventHandler(this.PageTitle_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
