/*
 * Dialog that gathers the LAS paths to index in lstFiles and the output shapefile path in
 * txtOutputLoc. Files are added through a multi-select open dialog and the path is picked through
 * a save dialog or typed in. Accept and Cancel close the form only through their DialogResult
 * values, and the caller reads both controls after an OK result.
 */
namespace LidarReader
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Collects the LAS files and the output shapefile for Lidar.CreateMBRIndex, which reports its
    /// own errors.
    /// </summary>
    public class frmIndex : System.Windows.Forms.Form
    {
        /// <summary>
        /// Accept closes the form with OK without checking that any file is listed or that the
        /// output path is filled in.
        /// </summary>
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label1;
        protected internal System.Windows.Forms.ListBox lstFiles;
        protected internal System.Windows.Forms.TextBox txtOutputLoc;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.txtOutputLoc = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(12, 12);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(84, 23);
            this.btnAddFiles.TabIndex = 0;
            this.btnAddFiles.Text = "Add Files";
            this.btnAddFiles.UseVisualStyleBackColor = true;
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new System.Drawing.Point(12, 41);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(368, 108);
            this.lstFiles.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Index Shapefile:";
            // 
            // txtOutputLoc
            // 
            this.txtOutputLoc.Location = new System.Drawing.Point(12, 175);
            this.txtOutputLoc.Name = "txtOutputLoc";
            this.txtOutputLoc.Size = new System.Drawing.Size(335, 20);
            this.txtOutputLoc.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(353, 173);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(27, 23);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(12, 210);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 5;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmIndex
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 245);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtOutputLoc);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Name = "frmIndex";
            this.Text = "LAS Extent Index";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public frmIndex()
        {
            InitializeComponent();
        }

        private void btnAddFiles_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Choose LAS Files to Index";
            dlg.Filter = "LAS LiDAR Files (*.LAS)|*.LAS";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // A path already listed is not added again.
            foreach (string file in dlg.FileNames)
            {
                // Contains compares the exact path strings, so picking the same file twice in one
                // or several rounds lists it once.
                if (!lstFiles.Items.Contains(file))
                    lstFiles.Items.Add(file);
            }
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save LAS Index Shapefile";
            dlg.Filter = "Shapefiles (*.shp)|*.shp";
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            // A second pick replaces the earlier path instead of adding to it.
            txtOutputLoc.Text = dlg.FileName;
        }
    }
}
