/*
 * A modal Windows Forms dialog that collects a list of LAS files and conversion options before
 * they are read. The options are output location, decimation, shapefile type and attributes,
 * classification codes and a return filter. Load fills the option lists with their defaults, and
 * the checkbox and radio handlers enable or disable the controls that depend on them. Accept
 * validates the file list, output folder and decimation value, then sets DialogResult to OK and
 * closes. The input controls are protected internal, so code in the same assembly or in derived
 * forms can read the chosen options afterwards.
 */
namespace LidarReader
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// ControlBox is false, so the dialog is left through Accept, Cancel, Enter (AcceptButton) or
    /// Escape (CancelButton); Cancel reports DialogResult.Cancel through its button setting.
    /// </summary>
    public class frmLidarImport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnRemoveFiles;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TabControl tabControl1;
        /// <summary>
        /// Holds the full paths of the chosen LAS files, with no exact duplicates; multi-extended
        /// selection lets Remove Files delete several entries at once.
        /// </summary>
        protected internal System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.TabPage tabClass;
        private System.Windows.Forms.TabPage tabReturn;
        /// <summary>
        /// Filled with 256 entries in code order, so item index i stands for classification code i.
        /// </summary>
        protected internal CheckedListBox chkListClasses;
        private TabPage tabShape;
        private Label label1;
        protected internal ComboBox cboShpType;
        protected internal CheckBox chkAddShpFile;
        private GroupBox groupBox3;
        protected internal CheckedListBox chkListAttributes;
        private Button btnSelNoneAtts;
        private Button btnSelAllAtts;
        protected internal ComboBox cboReturnGrp;
        protected internal RadioButton rdoNumber;
        protected internal RadioButton rdoGroup;
        private Button btnSelAllClass;
        private Button btnSelNoneClass;
        private GroupBox groupBox4;
        /// <summary>
        /// Holds return numbers 1 to 5, so item index i is return number i + 1.
        /// </summary>
        protected internal CheckedListBox chkListReturnNum;
        protected internal CheckBox chkFilterReturn;
        protected internal CheckBox chkDecimate;
        /// <summary>
        /// Defaults to "10"; Accept validates it even when chkDecimate is unchecked.
        /// </summary>
        protected internal TextBox txtDecimate;
        protected internal RadioButton rdoNewLoc;
        protected internal RadioButton rdoOriginalLoc;
        private TabPage tabOutput;
        private Button btnBrowseDir;
        protected internal TextBox txtOutputDir;
        private HelpProvider helpProvider1;
        private Button btnHelp;


        /// <summary>
        /// Releases the designer container when disposing; the null check covers a form where
        /// nothing was added to components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLidarImport));
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnRemoveFiles = new System.Windows.Forms.Button();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabOutput = new System.Windows.Forms.TabPage();
            this.txtDecimate = new System.Windows.Forms.TextBox();
            this.btnBrowseDir = new System.Windows.Forms.Button();
            this.txtOutputDir = new System.Windows.Forms.TextBox();
            this.rdoNewLoc = new System.Windows.Forms.RadioButton();
            this.chkDecimate = new System.Windows.Forms.CheckBox();
            this.rdoOriginalLoc = new System.Windows.Forms.RadioButton();
            this.tabShape = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSelNoneAtts = new System.Windows.Forms.Button();
            this.btnSelAllAtts = new System.Windows.Forms.Button();
            this.chkListAttributes = new System.Windows.Forms.CheckedListBox();
            this.chkAddShpFile = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboShpType = new System.Windows.Forms.ComboBox();
            this.tabClass = new System.Windows.Forms.TabPage();
            this.btnSelAllClass = new System.Windows.Forms.Button();
            this.btnSelNoneClass = new System.Windows.Forms.Button();
            this.chkListClasses = new System.Windows.Forms.CheckedListBox();
            this.tabReturn = new System.Windows.Forms.TabPage();
            this.chkFilterReturn = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkListReturnNum = new System.Windows.Forms.CheckedListBox();
            this.cboReturnGrp = new System.Windows.Forms.ComboBox();
            this.rdoNumber = new System.Windows.Forms.RadioButton();
            this.rdoGroup = new System.Windows.Forms.RadioButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabOutput.SuspendLayout();
            this.tabShape.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabClass.SuspendLayout();
            this.tabReturn.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(12, 400);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.btnRemoveFiles);
            this.groupBox1.Controls.Add(this.btnAddFiles);
            this.groupBox1.Controls.Add(this.lstFiles);
            this.groupBox1.Location = new System.Drawing.Point(12, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 158);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lidar Files";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(186, 13);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(84, 23);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear All";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnRemoveFiles
            // 
            this.btnRemoveFiles.Location = new System.Drawing.Point(96, 13);
            this.btnRemoveFiles.Name = "btnRemoveFiles";
            this.btnRemoveFiles.Size = new System.Drawing.Size(84, 23);
            this.btnRemoveFiles.TabIndex = 2;
            this.btnRemoveFiles.Text = "Remove Files";
            this.btnRemoveFiles.UseVisualStyleBackColor = true;
            this.btnRemoveFiles.Click += new System.EventHandler(this.btnRemoveFiles_Click);
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(6, 13);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(84, 23);
            this.btnAddFiles.TabIndex = 1;
            this.btnAddFiles.Text = "Add Files";
            this.btnAddFiles.UseVisualStyleBackColor = true;
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new System.Drawing.Point(6, 42);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstFiles.Size = new System.Drawing.Size(356, 108);
            this.lstFiles.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabControl1);
            this.groupBox2.Location = new System.Drawing.Point(12, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(368, 220);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Options";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabOutput);
            this.tabControl1.Controls.Add(this.tabShape);
            this.tabControl1.Controls.Add(this.tabClass);
            this.tabControl1.Controls.Add(this.tabReturn);
            this.tabControl1.Location = new System.Drawing.Point(6, 19);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(356, 196);
            this.tabControl1.TabIndex = 1;
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.txtDecimate);
            this.tabOutput.Controls.Add(this.btnBrowseDir);
            this.tabOutput.Controls.Add(this.txtOutputDir);
            this.tabOutput.Controls.Add(this.rdoNewLoc);
            this.tabOutput.Controls.Add(this.chkDecimate);
            this.tabOutput.Controls.Add(this.rdoOriginalLoc);
            this.tabOutput.Location = new System.Drawing.Point(4, 22);
            this.tabOutput.Name = "tabOutput";
            this.tabOutput.Padding = new System.Windows.Forms.Padding(3);
            this.tabOutput.Size = new System.Drawing.Size(348, 170);
            this.tabOutput.TabIndex = 3;
            this.tabOutput.Text = "Output";
            this.tabOutput.UseVisualStyleBackColor = true;
            // 
            // txtDecimate
            // 
            this.txtDecimate.Enabled = false;
            this.txtDecimate.Location = new System.Drawing.Point(105, 145);
            this.txtDecimate.Name = "txtDecimate";
            this.txtDecimate.Size = new System.Drawing.Size(43, 20);
            this.txtDecimate.TabIndex = 10;
            this.txtDecimate.Text = "10";
            this.txtDecimate.TextChanged += new System.EventHandler(this.txtDecimate_TextChanged);
            // 
            // btnBrowseDir
            // 
            this.btnBrowseDir.Enabled = false;
            this.btnBrowseDir.Location = new System.Drawing.Point(315, 59);
            this.btnBrowseDir.Name = "btnBrowseDir";
            this.btnBrowseDir.Size = new System.Drawing.Size(27, 23);
            this.btnBrowseDir.TabIndex = 3;
            this.btnBrowseDir.Text = "...";
            this.btnBrowseDir.UseVisualStyleBackColor = true;
            this.btnBrowseDir.Click += new System.EventHandler(this.btnBrowseDir_Click);
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.Enabled = false;
            this.txtOutputDir.Location = new System.Drawing.Point(33, 61);
            this.txtOutputDir.Name = "txtOutputDir";
            this.txtOutputDir.Size = new System.Drawing.Size(276, 20);
            this.txtOutputDir.TabIndex = 2;
            // 
            // rdoNewLoc
            // 
            this.rdoNewLoc.AutoSize = true;
            this.rdoNewLoc.Location = new System.Drawing.Point(15, 38);
            this.rdoNewLoc.Name = "rdoNewLoc";
            this.rdoNewLoc.Size = new System.Drawing.Size(91, 17);
            this.rdoNewLoc.TabIndex = 1;
            this.rdoNewLoc.Text = "New Location";
            this.rdoNewLoc.UseVisualStyleBackColor = true;
            // 
            // chkDecimate
            // 
            this.chkDecimate.AutoSize = true;
            this.chkDecimate.Location = new System.Drawing.Point(15, 147);
            this.chkDecimate.Name = "chkDecimate";
            this.chkDecimate.Size = new System.Drawing.Size(91, 17);
            this.chkDecimate.TabIndex = 9;
            this.chkDecimate.Text = "Decimate:  1/";
            this.chkDecimate.UseVisualStyleBackColor = true;
            this.chkDecimate.CheckedChanged += new System.EventHandler(this.chkDecimate_CheckedChanged);
            // 
            // rdoOriginalLoc
            // 
            this.rdoOriginalLoc.AutoSize = true;
            this.rdoOriginalLoc.Checked = true;
            this.rdoOriginalLoc.Location = new System.Drawing.Point(15, 15);
            this.rdoOriginalLoc.Name = "rdoOriginalLoc";
            this.rdoOriginalLoc.Size = new System.Drawing.Size(104, 17);
            this.rdoOriginalLoc.TabIndex = 0;
            this.rdoOriginalLoc.TabStop = true;
            this.rdoOriginalLoc.Text = "Original Location";
            this.rdoOriginalLoc.UseVisualStyleBackColor = true;
            this.rdoOriginalLoc.CheckedChanged += new System.EventHandler(this.rdoOriginalLoc_CheckedChanged);
            // 
            // tabShape
            // 
            this.tabShape.Controls.Add(this.groupBox3);
            this.tabShape.Controls.Add(this.chkAddShpFile);
            this.tabShape.Controls.Add(this.label1);
            this.tabShape.Controls.Add(this.cboShpType);
            this.tabShape.Location = new System.Drawing.Point(4, 22);
            this.tabShape.Name = "tabShape";
            this.tabShape.Padding = new System.Windows.Forms.Padding(3);
            this.tabShape.Size = new System.Drawing.Size(348, 170);
            this.tabShape.TabIndex = 2;
            this.tabShape.Text = "Shapefile";
            this.tabShape.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSelNoneAtts);
            this.groupBox3.Controls.Add(this.btnSelAllAtts);
            this.groupBox3.Controls.Add(this.chkListAttributes);
            this.groupBox3.Location = new System.Drawing.Point(6, 36);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(336, 103);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Attributes";
            // 
            // btnSelNoneAtts
            // 
            this.btnSelNoneAtts.Location = new System.Drawing.Point(257, 44);
            this.btnSelNoneAtts.Name = "btnSelNoneAtts";
            this.btnSelNoneAtts.Size = new System.Drawing.Size(75, 23);
            this.btnSelNoneAtts.TabIndex = 2;
            this.btnSelNoneAtts.Text = "Select None";
            this.btnSelNoneAtts.UseVisualStyleBackColor = true;
            this.btnSelNoneAtts.Click += new System.EventHandler(this.btnSelNoneAtts_Click);
            // 
            // btnSelAllAtts
            // 
            this.btnSelAllAtts.Location = new System.Drawing.Point(257, 15);
            this.btnSelAllAtts.Name = "btnSelAllAtts";
            this.btnSelAllAtts.Size = new System.Drawing.Size(75, 23);
            this.btnSelAllAtts.TabIndex = 1;
            this.btnSelAllAtts.Text = "Select All";
            this.btnSelAllAtts.UseVisualStyleBackColor = true;
            this.btnSelAllAtts.Click += new System.EventHandler(this.btnSelAllAtts_Click);
            // 
            // chkListAttributes
            // 
            this.chkListAttributes.CheckOnClick = true;
            this.chkListAttributes.FormattingEnabled = true;
            this.chkListAttributes.Location = new System.Drawing.Point(6, 15);
            this.chkListAttributes.MultiColumn = true;
            this.chkListAttributes.Name = "chkListAttributes";
            this.chkListAttributes.Size = new System.Drawing.Size(248, 79);
            this.chkListAttributes.TabIndex = 0;
            // 
            // chkAddShpFile
            // 
            this.chkAddShpFile.AutoSize = true;
            this.chkAddShpFile.Location = new System.Drawing.Point(6, 147);
            this.chkAddShpFile.Name = "chkAddShpFile";
            this.chkAddShpFile.Size = new System.Drawing.Size(133, 17);
            this.chkAddShpFile.TabIndex = 3;
            this.chkAddShpFile.Text = "Add Shapefiles to Map";
            this.chkAddShpFile.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Shapefile Type:";
            // 
            // cboShpType
            // 
            this.cboShpType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cboShpType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboShpType.FormattingEnabled = true;
            this.cboShpType.Location = new System.Drawing.Point(93, 11);
            this.cboShpType.Name = "cboShpType";
            this.cboShpType.Size = new System.Drawing.Size(102, 21);
            this.cboShpType.TabIndex = 1;
            // 
            // tabClass
            // 
            this.tabClass.Controls.Add(this.btnSelAllClass);
            this.tabClass.Controls.Add(this.btnSelNoneClass);
            this.tabClass.Controls.Add(this.chkListClasses);
            this.tabClass.Location = new System.Drawing.Point(4, 22);
            this.tabClass.Name = "tabClass";
            this.tabClass.Padding = new System.Windows.Forms.Padding(3);
            this.tabClass.Size = new System.Drawing.Size(348, 170);
            this.tabClass.TabIndex = 0;
            this.tabClass.Text = "Classification";
            this.tabClass.UseVisualStyleBackColor = true;
            // 
            // btnSelAllClass
            // 
            this.btnSelAllClass.Location = new System.Drawing.Point(254, 10);
            this.btnSelAllClass.Name = "btnSelAllClass";
            this.btnSelAllClass.Size = new System.Drawing.Size(88, 23);
            this.btnSelAllClass.TabIndex = 3;
            this.btnSelAllClass.Text = "Select All";
            this.btnSelAllClass.UseVisualStyleBackColor = true;
            this.btnSelAllClass.Click += new System.EventHandler(this.btnSelAllClass_Click);
            // 
            // btnSelNoneClass
            // 
            this.btnSelNoneClass.Location = new System.Drawing.Point(254, 39);
            this.btnSelNoneClass.Name = "btnSelNoneClass";
            this.btnSelNoneClass.Size = new System.Drawing.Size(88, 23);
            this.btnSelNoneClass.TabIndex = 2;
            this.btnSelNoneClass.Text = "Select None";
            this.btnSelNoneClass.UseVisualStyleBackColor = true;
            this.btnSelNoneClass.Click += new System.EventHandler(this.btnSelNoneClass_Click);
            // 
            // chkListClasses
            // 
            this.chkListClasses.CheckOnClick = true;
            this.chkListClasses.FormattingEnabled = true;
            this.chkListClasses.Location = new System.Drawing.Point(6, 10);
            this.chkListClasses.Name = "chkListClasses";
            this.chkListClasses.Size = new System.Drawing.Size(242, 154);
            this.chkListClasses.TabIndex = 0;
            // 
            // tabReturn
            // 
            this.tabReturn.Controls.Add(this.chkFilterReturn);
            this.tabReturn.Controls.Add(this.groupBox4);
            this.tabReturn.Location = new System.Drawing.Point(4, 22);
            this.tabReturn.Name = "tabReturn";
            this.tabReturn.Padding = new System.Windows.Forms.Padding(3);
            this.tabReturn.Size = new System.Drawing.Size(348, 170);
            this.tabReturn.TabIndex = 1;
            this.tabReturn.Text = "Returns";
            this.tabReturn.UseVisualStyleBackColor = true;
            // 
            // chkFilterReturn
            // 
            this.chkFilterReturn.AutoSize = true;
            this.chkFilterReturn.Location = new System.Drawing.Point(6, 6);
            this.chkFilterReturn.Name = "chkFilterReturn";
            this.chkFilterReturn.Size = new System.Drawing.Size(98, 17);
            this.chkFilterReturn.TabIndex = 1;
            this.chkFilterReturn.Text = "Filter By Return";
            this.chkFilterReturn.UseVisualStyleBackColor = true;
            this.chkFilterReturn.CheckedChanged += new System.EventHandler(this.chkFilterReturn_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkListReturnNum);
            this.groupBox4.Controls.Add(this.cboReturnGrp);
            this.groupBox4.Controls.Add(this.rdoNumber);
            this.groupBox4.Controls.Add(this.rdoGroup);
            this.groupBox4.Enabled = false;
            this.groupBox4.Location = new System.Drawing.Point(6, 27);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(336, 137);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Filter Options";
            // 
            // chkListReturnNum
            // 
            this.chkListReturnNum.CheckOnClick = true;
            this.chkListReturnNum.Enabled = false;
            this.chkListReturnNum.FormattingEnabled = true;
            this.chkListReturnNum.Location = new System.Drawing.Point(157, 42);
            this.chkListReturnNum.Name = "chkListReturnNum";
            this.chkListReturnNum.Size = new System.Drawing.Size(89, 79);
            this.chkListReturnNum.TabIndex = 16;
            // 
            // cboReturnGrp
            // 
            this.cboReturnGrp.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cboReturnGrp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboReturnGrp.FormattingEnabled = true;
            this.cboReturnGrp.Location = new System.Drawing.Point(15, 42);
            this.cboReturnGrp.Name = "cboReturnGrp";
            this.cboReturnGrp.Size = new System.Drawing.Size(121, 21);
            this.cboReturnGrp.TabIndex = 15;
            // 
            // rdoNumber
            // 
            this.rdoNumber.AutoSize = true;
            this.rdoNumber.Location = new System.Drawing.Point(157, 19);
            this.rdoNumber.Name = "rdoNumber";
            this.rdoNumber.Size = new System.Drawing.Size(112, 17);
            this.rdoNumber.TabIndex = 14;
            this.rdoNumber.Text = "By Return Number";
            this.rdoNumber.UseVisualStyleBackColor = true;
            // 
            // rdoGroup
            // 
            this.rdoGroup.AutoSize = true;
            this.rdoGroup.Checked = true;
            this.rdoGroup.Location = new System.Drawing.Point(15, 19);
            this.rdoGroup.Name = "rdoGroup";
            this.rdoGroup.Size = new System.Drawing.Size(104, 17);
            this.rdoGroup.TabIndex = 13;
            this.rdoGroup.TabStop = true;
            this.rdoGroup.Text = "By Return Group";
            this.rdoGroup.UseVisualStyleBackColor = true;
            this.rdoGroup.CheckedChanged += new System.EventHandler(this.rdoGroup_CheckedChanged);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LidarReader.chm");
            // 
            // btnHelp
            // 
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(224, 400);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmLidarImport
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 430);
            this.ControlBox = false;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.HelpButton = true;
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Name = "frmLidarImport";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "LiDAR Reader";
            this.Load += new System.EventHandler(this.frmLidarImport_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabOutput.ResumeLayout(false);
            this.tabOutput.PerformLayout();
            this.tabShape.ResumeLayout(false);
            this.tabShape.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tabClass.ResumeLayout(false);
            this.tabReturn.ResumeLayout(false);
            this.tabReturn.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds the controls only; the option lists stay empty until the Load event fills them.
        /// </summary>
        public frmLidarImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Item order matters here because item indices double as codes, e.g. the loop's first
        /// entry lands at index 13 as "13 - Reserved".
        /// </summary>
        private void frmLidarImport_Load(object sender, System.EventArgs e)
        {
            // load up the classification list
            chkListClasses.Items.Add("0 - Created, Never Classified", true);
            chkListClasses.Items.Add("1 - Unclassified", true);
            chkListClasses.Items.Add("2 - Ground", true);
            chkListClasses.Items.Add("3 - Low Vegetation", true);
            chkListClasses.Items.Add("4 - Medium Vegetation", true);
            chkListClasses.Items.Add("5 - High Vegetation", true);
            chkListClasses.Items.Add("6 - Building", true);
            chkListClasses.Items.Add("7 - Low Point (Noise)", true);
            chkListClasses.Items.Add("8 - Model Keypoint (Mass Point)", true);
            chkListClasses.Items.Add("9 - Water", true);
            chkListClasses.Items.Add("10 - Reserved", true);
            chkListClasses.Items.Add("11 - Reserved", true);
            chkListClasses.Items.Add("12 - Overlap Points", true);
            // Extends the list through 255, giving 256 entries that cover every value of a
            // one-byte classification field.
            for (int i = 13; i < 256; i++)
            {
                chkListClasses.Items.Add(i + " - Reserved", true);
            }
            chkListClasses.CheckOnClick = true;

            // load up the shapefiles
            cboShpType.Items.Add("Point");
            cboShpType.Items.Add("PointZ");
            // Index 0 selects "Point" as the default shapefile type.
            cboShpType.SelectedIndex = 0;

            // load up the attributes
            chkListAttributes.Items.Add("Easting (X)", true);
            chkListAttributes.Items.Add("Northing (Y)", true);
            chkListAttributes.Items.Add("Elevation (Z)", true);
            chkListAttributes.Items.Add("Intensity", true);
            chkListAttributes.Items.Add("Return Number", false);
            chkListAttributes.Items.Add("Total Returns", false);
            chkListAttributes.Items.Add("Classification", false);
            chkListAttributes.Items.Add("Scan Angle", false);
            chkListAttributes.Items.Add("Pt Source ID", false);
            chkListAttributes.Items.Add("GPS Time", false);

            // load up the return filter group list
            cboReturnGrp.Items.Add("All");
            cboReturnGrp.Items.Add("First Returns");
            cboReturnGrp.Items.Add("First and Only");
            cboReturnGrp.Items.Add("First of Many");
            cboReturnGrp.Items.Add("Intermediate");
            cboReturnGrp.Items.Add("Last Returns");
            cboReturnGrp.Items.Add("Last of Many");
            // "All" is the default group, so enabling the filter without changing it selects every
            // return group.
            cboReturnGrp.SelectedIndex = 0;

            // load up the return numbers list
            chkListReturnNum.Items.Add("1", true);
            chkListReturnNum.Items.Add("2", true);
            chkListReturnNum.Items.Add("3", true);
            chkListReturnNum.Items.Add("4", true);
            chkListReturnNum.Items.Add("5", true);
        }

        /// <summary>
        /// Close alone yields DialogResult.Cancel because btnCancel carries that result.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnSelAllAtts_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < chkListAttributes.Items.Count; i++)
            {
                chkListAttributes.SetItemCheckState(i, CheckState.Checked);
            }
        }

        private void btnSelNoneAtts_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < chkListAttributes.Items.Count; i++)
            {
                chkListAttributes.SetItemCheckState(i, CheckState.Unchecked);
            }
        }

        private void btnSelAllClass_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < chkListClasses.Items.Count; i++)
            {
                chkListClasses.SetItemCheckState(i, CheckState.Checked);
            }
        }

        private void btnSelNoneClass_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < chkListClasses.Items.Count; i++)
            {
                chkListClasses.SetItemCheckState(i, CheckState.Unchecked);
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstFiles.Items.Clear();
        }

        /// <summary>
        /// Appends the chosen paths to lstFiles, skipping any path already present.
        /// </summary>
        private void btnAddFiles_Click(object sender, System.EventArgs e)
        {
            // open the add files dialog
            OpenFileDialog dlg = new OpenFileDialog();
		    dlg.Title = "Choose LAS Files to Convert";
		    dlg.Filter = "LAS LiDAR Files (*.LAS)|*.LAS";
		    dlg.Multiselect = true;
		
		    // A cancelled dialog leaves the list unchanged.
		    if (dlg.ShowDialog()!= System.Windows.Forms.DialogResult.OK)
			    return;

		    // add the files
		    string[] files;
            files = dlg.FileNames;

		    bool duplicate;
		    int i;
		    foreach (string file in files)
		    {
			    duplicate = false;
			    // see if the item is already in the list
                for (i = 0; i < lstFiles.Items.Count; i++)
			    {
				    // The comparison is exact and case-sensitive: with "C:\a.las" listed, picking
				    // "C:\a.las" and "C:\b.las" adds only b, but "C:\A.LAS" would be added as a
				    // separate entry.
				    if (file == lstFiles.Items[i].ToString())
				    {
					    duplicate = true;
				    }
			    }
			    if (!duplicate)
				    lstFiles.Items.Add(file);
		    }
        }

        private void btnRemoveFiles_Click(object sender, System.EventArgs e)
        {
            ListBox.SelectedIndexCollection indices;
		    indices = lstFiles.SelectedIndices;
		    // Removing from the last selected index downward shifts only items after each removal,
		    // so the indices still to be removed stay valid.
		    for (int i = indices.Count - 1; i >= 0; i--)
		    {
			    lstFiles.Items.RemoveAt(indices[i]);
		    }
        }

        /// <summary>
        /// Runs the checks in order; the first failure shows a message and returns with the dialog
        /// still open.
        /// </summary>
        private void btnAccept_Click(object sender, System.EventArgs e)
        {
            if (lstFiles.Items.Count == 0)
            {
                MessageBox.Show("Please select LAS files to continue.");
                return;
            }
            if (rdoNewLoc.Checked && txtOutputDir.Text == "")
            {
                MessageBox.Show("Please select an output location to continue.");
                return;
            }
            // Non-numeric input is already cleared to "" by txtDecimate_TextChanged, so an empty
            // box is the usual result of invalid typing.
            if (txtDecimate.Text == "")
            {
                MessageBox.Show("Decimation value must be greater than zero to continue.");
                return;
            }
            int decimate;
            // Stricter than IsNumeric: "2.5" or "1,000" pass the keystroke check but fail
            // int.TryParse here, and "0" or "-3" fail the positive test.
            if (!int.TryParse(txtDecimate.Text, out decimate) || decimate <= 0)
            {
                MessageBox.Show("Decimation value must be greater than zero to continue.");
                return;
            }
            
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void chkFilterReturn_CheckedChanged(object sender, System.EventArgs e)
        {
            // Disabling the group box also disables every control inside it, so the return filter
            // controls cannot be used until filtering is turned on.
            if (chkFilterReturn.Checked)
                groupBox4.Enabled = true;
            else
                groupBox4.Enabled = false;
        }

        /// <summary>
        /// Also runs when rdoNumber is chosen, since rdoGroup then unchecks, so this one handler
        /// drives both radio buttons; the designer starts chkListReturnNum disabled to match
        /// rdoGroup being checked.
        /// </summary>
        private void rdoGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoGroup.Checked)
            {
                cboReturnGrp.Enabled = true;
                chkListReturnNum.Enabled = false;
            }
            else
            {
                cboReturnGrp.Enabled = false;
                chkListReturnNum.Enabled = true;
            }
        }

        /// <summary>
        /// Likewise covers selecting rdoNewLoc, because rdoOriginalLoc unchecks in that case.
        /// </summary>
        private void rdoOriginalLoc_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoOriginalLoc.Checked)
            {
                txtOutputDir.Enabled = false;
                btnBrowseDir.Enabled = false;
            }
            else
            {
                txtOutputDir.Enabled = true;
                btnBrowseDir.Enabled = true;
            }
        }

        private void chkDecimate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkDecimate.Checked)
            {
                txtDecimate.Enabled = true;
            }
            else
            {
                txtDecimate.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the chosen folder into txtOutputDir; cancelling keeps whatever text was there.
        /// </summary>
        private void btnBrowseDir_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select Shapefile Output Folder";
            dlg.ShowNewFolderButton = true;
	
		    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK){
			    return;
            }
		    txtOutputDir.Text = dlg.SelectedPath;
        }

        /// <summary>
        /// Returns false for null or empty input. Otherwise it parses as a double with en-US
        /// formats and NumberStyles.Any, which accepts thousands separators, currency symbols and
        /// exponents, so "1,000" and "1e3" both return true.
        /// </summary>
        public static bool IsNumeric(string anyString)
        {
            if (anyString == null)
            {
                anyString = "";
            }

            if (anyString.Length > 0)
            {
                double dblTemp;
                System.Globalization.CultureInfo enUS = new System.Globalization.CultureInfo("en-US", true);
                return double.TryParse(anyString,
                                    System.Globalization.NumberStyles.Any,
                                    enUS.NumberFormat,
                                    out dblTemp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on every edit. Typing "1x" shows the message and empties the box; setting Text to
        /// "" raises this event again, but the empty-string branch stops any repeat.
        /// </summary>
        private void txtDecimate_TextChanged(object sender, System.EventArgs e)
        {
            if (txtDecimate.Text != "")
            {
                if (!IsNumeric(txtDecimate.Text))
                {
                    MessageBox.Show("The decimate box must be numeric.");
                    txtDecimate.Text = "";
                }
            }
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
		    string temp;
		    temp = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\LidarReader.chm";
		    // Hands Process.Start the path of the help file beside the executing assembly, the
		    // same file helpProvider1 uses for F1 help.
		    System.Diagnostics.Process.Start(temp);
        }
    }
}
