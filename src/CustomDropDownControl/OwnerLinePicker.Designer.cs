namespace CustomDropDownControl
{
    partial class OwnerLinePicker
    {
        private System.ComponentModel.IContainer components = null;
        private VELVEMEX.CustomControl.LineListView lineListView1;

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
            this.lineListView1 = new VELVEMEX.CustomControl.LineListView();
            this.SuspendLayout();
            // 
            // lineListView1
            // 
            this.lineListView1.ControlPadding = 4;
            this.lineListView1.FullRowSelect = true;
            this.lineListView1.GridLines = true;
            this.lineListView1.Location = new System.Drawing.Point(2, 23);
            this.lineListView1.Name = "lineListView1";
            this.lineListView1.OwnerDraw = true;
            this.lineListView1.Size = new System.Drawing.Size(147, 126);
            this.lineListView1.TabIndex = 0;
            this.lineListView1.UseCompatibleStateImageBehavior = false;
            this.lineListView1.View = System.Windows.Forms.View.Details;
            this.lineListView1.SelectedIndexChanged += new System.EventHandler(this.lineListView1_SelectedIndexChanged);
            this.lineListView1.subitemDoubleClicked += new VELVEMEX.CustomControl.CustomListView.subitemDoubleClickedEventHandler(this.lineListView1_subitemDoubleClicked);
            // 
            // OwnerLinePicker
            // 
            this.AnchorSize = new System.Drawing.Size(153, 21);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lineListView1);
            this.Name = "OwnerLinePicker";
            this.Size = new System.Drawing.Size(153, 150);
            this.ResumeLayout(false);
        }
    }
}
