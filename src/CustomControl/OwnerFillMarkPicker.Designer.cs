namespace VELVEMEX.CustomControl
{
    partial class OwnerFillMarkPicker
    {
        private System.ComponentModel.IContainer components = null;
        private FillMarkListView fillMarkListView1;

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
            this.components = new System.ComponentModel.Container();
            this.fillMarkListView1 = new FillMarkListView();
            this.SuspendLayout();
            // 
            // fillMarkListView1
            // 
            this.fillMarkListView1.ControlPadding = 4;
            this.fillMarkListView1.FullRowSelect = true;
            this.fillMarkListView1.GridLines = true;
            this.fillMarkListView1.Location = new System.Drawing.Point(1, 24);
            this.fillMarkListView1.Name = "fillMarkListView1";
            this.fillMarkListView1.OwnerDraw = true;
            this.fillMarkListView1.Size = new System.Drawing.Size(168, 125);
            this.fillMarkListView1.TabIndex = 0;
            this.fillMarkListView1.UseCompatibleStateImageBehavior = false;
            this.fillMarkListView1.View = System.Windows.Forms.View.Details;
            this.fillMarkListView1.subitemDoubleClicked += new CustomListView.subitemDoubleClickedEventHandler(this.fillMarkListView1_subitemDoubleClicked);
            // 
            // OwnerFillMarkPicker
            // 
            this.AnchorSize = new System.Drawing.Size(172, 21);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fillMarkListView1);
            this.Name = "OwnerFillMarkPicker";
            this.Size = new System.Drawing.Size(172, 150);
            this.ResumeLayout(false);
        }
    }
}
