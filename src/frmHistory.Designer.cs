namespace ConHist
{
    public partial class frmHistory
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dgvRecordSelector;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.Label lblRelatedTable;
        private System.Windows.Forms.DataGridView dgvHistory;
        private System.Windows.Forms.Label lblInfo3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;

        private void InitializeComponent()
        {
            this.dgvRecordSelector = new System.Windows.Forms.DataGridView();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.lblRelatedTable = new System.Windows.Forms.Label();
            this.dgvHistory = new System.Windows.Forms.DataGridView();
            this.lblInfo3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRecordSelector
            // 
            this.dgvRecordSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRecordSelector.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecordSelector.Location = new System.Drawing.Point(2, 25);
            this.dgvRecordSelector.Name = "dgvRecordSelector";
            this.dgvRecordSelector.Size = new System.Drawing.Size(884, 150);
            this.dgvRecordSelector.TabIndex = 0;
            this.dgvRecordSelector.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRecordSelector_CellEnter);
            // 
            // lblInfo2
            // 
            this.lblInfo2.Location = new System.Drawing.Point(188, 6);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(87, 16);
            this.lblInfo2.TabIndex = 2;
            this.lblInfo2.Text = "Related Table : ";
            // 
            // lblRelatedTable
            // 
            this.lblRelatedTable.Location = new System.Drawing.Point(270, 6);
            this.lblRelatedTable.Name = "lblRelatedTable";
            this.lblRelatedTable.Size = new System.Drawing.Size(217, 16);
            this.lblRelatedTable.TabIndex = 3;
            this.lblRelatedTable.Text = "Related Table : ";
            // 
            // dgvHistory
            // 
            this.dgvHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHistory.Location = new System.Drawing.Point(2, 204);
            this.dgvHistory.Name = "dgvHistory";
            this.dgvHistory.Size = new System.Drawing.Size(884, 150);
            this.dgvHistory.TabIndex = 4;
            this.dgvHistory.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvHistory_CellEnter);
            // 
            // lblInfo3
            // 
            this.lblInfo3.Location = new System.Drawing.Point(-1, 185);
            this.lblInfo3.Name = "lblInfo3";
            this.lblInfo3.Size = new System.Drawing.Size(173, 16);
            this.lblInfo3.TabIndex = 5;
            this.lblInfo3.Text = "History of Selected Record : ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-1, 357);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Detail of Selected History Entry : ";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(2, 377);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(884, 295);
            this.propertyGrid1.TabIndex = 7;
            // 
            // frmHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 674);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblInfo3);
            this.Controls.Add(this.dgvHistory);
            this.Controls.Add(this.lblRelatedTable);
            this.Controls.Add(this.lblInfo2);
            this.Controls.Add(this.dgvRecordSelector);
            this.Name = "frmHistory";
            this.Text = "frmHistory";
            this.Load += new System.EventHandler(this.frmHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
