using System;
using System.Data;
using System.Windows.Forms;

namespace VELVEMEX.ConfigForm
{
    public class CreateIsolineConfigForm : Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private VELVEMEX.ShapeFramework.MainForm main_form;
        public CreateIsolineConfigForm(VELVEMEX.ShapeFramework.MainForm main_form)
        {
            InitializeComponent();
            this.main_form = main_form;
        }

        // VelvemexMainForm、vectShapes 的作业图：确定时重画其等值线图层
        private ShapeManager shape_manager;
        public CreateIsolineConfigForm(ShapeManager shape_manager)
        {
            InitializeComponent();
            this.shape_manager = shape_manager;
        }

        private void btn_SourceData_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "可识别的数据文件(*.txt;*.xls;*.mdb)|*.txt;*.xls;*.mdb|所有文件 (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string fileName = string.Empty;
                try
                {
                    fileName = ofd.FileName;
                    textBox_SourceData.Text = fileName;
                    if (ofd.SafeFileName.LastIndexOf(".xls") != -1)
                    {
                        System.Data.DataTable dt = Utilities.DataConvert.Excell.ExcellToDataTable(fileName);
                        this.dataGridView_SourceData.DataSource = dt;
                        
                        this.comboBox_X.Items.Clear();
                        this.comboBox_Y.Items.Clear();
                        this.comboBox_Elevation.Items.Clear();
                        int index_x = -1;
                        int index_y = -1;
                        int index_elevation = -1;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            DataColumn dc = dt.Columns[i];
                            if (dc.Caption != "")
                            {
                                this.comboBox_X.Items.Add(dc.Caption);
                                this.comboBox_Y.Items.Add(dc.Caption);
                                this.comboBox_Elevation.Items.Add(dc.Caption);
                            }
                            if (dc.DataType == Type.GetType("System.Double"))
                            {
                                if (index_x == -1)
                                    index_x = i;
                                else if (index_y == -1)
                                    index_y = i;
                                else if (index_elevation == -1)
                                    index_elevation = i;
                            }
                        }
                        if ((index_x != -1) && (index_y != -1) && (index_elevation != -1))
                        {
                            this.comboBox_X.Text = this.comboBox_X.Items[index_x] as string;
                            this.comboBox_Y.Text = this.comboBox_Y.Items[index_y] as string;
                            this.comboBox_Elevation.Text = this.comboBox_Elevation.Items[index_elevation] as string;            
                        }
                    }
                    else if (ofd.SafeFileName.LastIndexOf(".txt") != -1)
                    {
                        textBox_SourceData.Text = fileName;
                        System.Data.DataTable dt = ContourMap.SamplingData.Load(fileName);
                        this.dataGridView_SourceData.DataSource = dt;
                        //TXT与X Y Elevation列是固定的情况
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误: 无法读取磁盘. error: " + err.Message);
                }
            }

        }

        private void btn_Fault_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "可识别的数据文件(*.txt;*.xls;*.mdb)|*.txt;*.xls;*.mdb|所有文件 (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string fileName = string.Empty;
                try
                {
                    fileName = ofd.FileName;
                    if (ofd.SafeFileName.LastIndexOf(".txt") != -1)
                    {
                        textBox_Fault.Text = fileName;
                        System.Data.DataTable dt = ContourMap.FaultLines.Load(fileName);
                        this.dataGridView_Fault.DataSource = dt;
                        //TXT与X Y Elevation列是固定的情况
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误: 无法读取磁盘. error: " + err.Message);
                }
            }

        }

        private void btn_Boundary_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "可识别的数据文件(*.txt;*.xls;*.mdb)|*.txt;*.xls;*.mdb|所有文件 (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string fileName = string.Empty;
                try
                {
                    fileName = ofd.FileName;
                    if (ofd.SafeFileName.LastIndexOf(".txt") != -1)
                    {
                        textBox_Boundary.Text = fileName;
                        System.Data.DataTable dt = ContourMap.Boundary.Load(fileName);
                        this.dataGridView_Boundary.DataSource = dt;
                        //TXT与X Y Elevation列是固定的情况
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误: 无法读取磁盘. error: " + err.Message);
                }
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (shape_manager != null)
            {
                ContainerBase isoline_cb = shape_manager.ContainerControl.GetCBbyName("等值线图");
                ShapeIsoline isoline = isoline_cb == null ? null : isoline_cb.ShapeControl.ShapeList.Find(s => s is ShapeIsoline) as ShapeIsoline;
                if (isoline != null)
                {
                    isoline.CreateIsoline(this.dataGridView_SourceData.DataSource as System.Data.DataTable,
                    this.dataGridView_Fault.DataSource as System.Data.DataTable,
                    this.dataGridView_Boundary.DataSource as System.Data.DataTable);
                    shape_manager.canvas.parent.Invalidate();
                }
                return;
            }
            VELVEMEX.ShapeFramework.ShapeLayerContourMap contourmapLayer = main_form.manager.ShapeManager.GetShapeLayerByName("等值线图")as VELVEMEX.ShapeFramework.ShapeLayerContourMap;
            if (contourmapLayer != null)
            {
                VELVEMEX.ShapeFramework.Contourmap contouemap = contourmapLayer.GetShapeByName("等值线图") as VELVEMEX.ShapeFramework.Contourmap;
                if (contouemap == null)
                {
                    contouemap = new VELVEMEX.ShapeFramework.Contourmap(contourmapLayer, "等值线图");
                }
                contouemap.CreateIsoline(this.dataGridView_SourceData.DataSource as System.Data.DataTable,
                this.dataGridView_Fault.DataSource as System.Data.DataTable,
                this.dataGridView_Boundary.DataSource as System.Data.DataTable);
                main_form.manager.ShapeManager.Canvas.Invalidate();
            }

        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_Elevation = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_Y = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_X = new System.Windows.Forms.ComboBox();
            this.dataGridView_SourceData = new System.Windows.Forms.DataGridView();
            this.btn_SourceData = new System.Windows.Forms.Button();
            this.textBox_SourceData = new System.Windows.Forms.TextBox();
            this.btn_Fault = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dataGridView_Fault = new System.Windows.Forms.DataGridView();
            this.textBox_Fault = new System.Windows.Forms.TextBox();
            this.btn_Boundary = new System.Windows.Forms.Button();
            this.textBox_Boundary = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dataGridView_Boundary = new System.Windows.Forms.DataGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.取消 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SourceData)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Fault)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Boundary)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboBox_Elevation);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBox_Y);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBox_X);
            this.groupBox1.Controls.Add(this.dataGridView_SourceData);
            this.groupBox1.Controls.Add(this.btn_SourceData);
            this.groupBox1.Controls.Add(this.textBox_SourceData);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(818, 223);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "原始数据";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "高程值:";
            this.label3.Visible = false;
            // 
            // comboBox_Elevation
            // 
            this.comboBox_Elevation.FormattingEnabled = true;
            this.comboBox_Elevation.Location = new System.Drawing.Point(120, 156);
            this.comboBox_Elevation.Name = "comboBox_Elevation";
            this.comboBox_Elevation.Size = new System.Drawing.Size(132, 20);
            this.comboBox_Elevation.TabIndex = 7;
            this.comboBox_Elevation.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "纵坐标:";
            this.label2.Visible = false;
            // 
            // comboBox_Y
            // 
            this.comboBox_Y.FormattingEnabled = true;
            this.comboBox_Y.Location = new System.Drawing.Point(120, 114);
            this.comboBox_Y.Name = "comboBox_Y";
            this.comboBox_Y.Size = new System.Drawing.Size(132, 20);
            this.comboBox_Y.TabIndex = 5;
            this.comboBox_Y.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "横坐标:";
            this.label1.Visible = false;
            // 
            // comboBox_X
            // 
            this.comboBox_X.FormattingEnabled = true;
            this.comboBox_X.Location = new System.Drawing.Point(120, 73);
            this.comboBox_X.Name = "comboBox_X";
            this.comboBox_X.Size = new System.Drawing.Size(132, 20);
            this.comboBox_X.TabIndex = 3;
            this.comboBox_X.Visible = false;
            // 
            // dataGridView_SourceData
            // 
            this.dataGridView_SourceData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_SourceData.Location = new System.Drawing.Point(321, 18);
            this.dataGridView_SourceData.Name = "dataGridView_SourceData";
            this.dataGridView_SourceData.RowTemplate.Height = 23;
            this.dataGridView_SourceData.Size = new System.Drawing.Size(483, 192);
            this.dataGridView_SourceData.TabIndex = 2;
            // 
            // btn_SourceData
            // 
            this.btn_SourceData.Location = new System.Drawing.Point(227, 24);
            this.btn_SourceData.Name = "btn_SourceData";
            this.btn_SourceData.Size = new System.Drawing.Size(87, 28);
            this.btn_SourceData.TabIndex = 1;
            this.btn_SourceData.Text = "浏览";
            this.btn_SourceData.UseVisualStyleBackColor = true;
            this.btn_SourceData.Click += new System.EventHandler(this.btn_SourceData_Click);
            // 
            // textBox_SourceData
            // 
            this.textBox_SourceData.Location = new System.Drawing.Point(23, 27);
            this.textBox_SourceData.Name = "textBox_SourceData";
            this.textBox_SourceData.Size = new System.Drawing.Size(198, 21);
            this.textBox_SourceData.TabIndex = 0;
            // 
            // btn_Fault
            // 
            this.btn_Fault.Location = new System.Drawing.Point(298, 16);
            this.btn_Fault.Name = "btn_Fault";
            this.btn_Fault.Size = new System.Drawing.Size(87, 28);
            this.btn_Fault.TabIndex = 1;
            this.btn_Fault.Text = "浏览";
            this.btn_Fault.UseVisualStyleBackColor = true;
            this.btn_Fault.Click += new System.EventHandler(this.btn_Fault_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_Fault);
            this.groupBox2.Controls.Add(this.dataGridView_Fault);
            this.groupBox2.Location = new System.Drawing.Point(13, 248);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(399, 212);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "断层数据";
            // 
            // dataGridView_Fault
            // 
            this.dataGridView_Fault.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Fault.Location = new System.Drawing.Point(7, 49);
            this.dataGridView_Fault.Name = "dataGridView_Fault";
            this.dataGridView_Fault.RowTemplate.Height = 23;
            this.dataGridView_Fault.Size = new System.Drawing.Size(375, 148);
            this.dataGridView_Fault.TabIndex = 2;
            // 
            // textBox_Fault
            // 
            this.textBox_Fault.Location = new System.Drawing.Point(35, 269);
            this.textBox_Fault.Name = "textBox_Fault";
            this.textBox_Fault.Size = new System.Drawing.Size(270, 21);
            this.textBox_Fault.TabIndex = 0;
            // 
            // btn_Boundary
            // 
            this.btn_Boundary.Location = new System.Drawing.Point(298, 16);
            this.btn_Boundary.Name = "btn_Boundary";
            this.btn_Boundary.Size = new System.Drawing.Size(87, 28);
            this.btn_Boundary.TabIndex = 1;
            this.btn_Boundary.Text = "浏览";
            this.btn_Boundary.UseVisualStyleBackColor = true;
            this.btn_Boundary.Click += new System.EventHandler(this.btn_Boundary_Click);
            // 
            // textBox_Boundary
            // 
            this.textBox_Boundary.Location = new System.Drawing.Point(453, 269);
            this.textBox_Boundary.Name = "textBox_Boundary";
            this.textBox_Boundary.Size = new System.Drawing.Size(270, 21);
            this.textBox_Boundary.TabIndex = 4;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_Boundary);
            this.groupBox3.Controls.Add(this.dataGridView_Boundary);
            this.groupBox3.Location = new System.Drawing.Point(431, 248);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(399, 212);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "边界数据";
            // 
            // dataGridView_Boundary
            // 
            this.dataGridView_Boundary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Boundary.Location = new System.Drawing.Point(7, 49);
            this.dataGridView_Boundary.Name = "dataGridView_Boundary";
            this.dataGridView_Boundary.RowTemplate.Height = 23;
            this.dataGridView_Boundary.Size = new System.Drawing.Size(375, 148);
            this.dataGridView_Boundary.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(578, 478);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(94, 27);
            this.button1.TabIndex = 6;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // 取消
            // 
            this.取消.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消.Location = new System.Drawing.Point(701, 478);
            this.取消.Name = "取消";
            this.取消.Size = new System.Drawing.Size(94, 27);
            this.取消.TabIndex = 7;
            this.取消.Text = "取消";
            this.取消.UseVisualStyleBackColor = true;
            // 
            // CreateIsolineConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 515);
            this.Controls.Add(this.取消);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox_Boundary);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.textBox_Fault);
            this.Controls.Add(this.groupBox2);
            this.Name = "CreateIsolineConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "创建等值线图";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SourceData)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Fault)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Boundary)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox_SourceData;
        private System.Windows.Forms.Button btn_SourceData;
        private System.Windows.Forms.DataGridView dataGridView_SourceData;
        private System.Windows.Forms.Button btn_Fault;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView dataGridView_Fault;
        private System.Windows.Forms.TextBox textBox_Fault;
        private System.Windows.Forms.Button btn_Boundary;
        private System.Windows.Forms.TextBox textBox_Boundary;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridView dataGridView_Boundary;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button 取消;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_X;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_Elevation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_Y;
    }
}
