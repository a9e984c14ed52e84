namespace Pages.Contacts
{
    partial class EditContactForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_LastNameTextBox;
        private System.Windows.Forms.TextBox m_EditTextFieldTextBox;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox m_FirstNameTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl FieldsTabControl;
        private System.Windows.Forms.TabPage tabNumbers;
        private System.Windows.Forms.TextBox m_EditNumberTextBox;
        private Janus.Windows.GridEX.GridEX m_PhoneNumJanusGrid;
        private System.Windows.Forms.TabPage tabTextFields;
        private Janus.Windows.GridEX.GridEX m_TextFieldsJanusGrid;
        internal System.Windows.Forms.ImageList TabsImageList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditContactForm));
            this.m_LastNameTextBox = new System.Windows.Forms.TextBox();
            this.m_EditTextFieldTextBox = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.m_FirstNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FieldsTabControl = new System.Windows.Forms.TabControl();
            this.tabNumbers = new System.Windows.Forms.TabPage();
            this.m_EditNumberTextBox = new System.Windows.Forms.TextBox();
            this.m_PhoneNumJanusGrid = new Janus.Windows.GridEX.GridEX();
            this.tabTextFields = new System.Windows.Forms.TabPage();
            this.m_TextFieldsJanusGrid = new Janus.Windows.GridEX.GridEX();
            this.TabsImageList = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.FieldsTabControl.SuspendLayout();
            this.tabNumbers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PhoneNumJanusGrid)).BeginInit();
            this.tabTextFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TextFieldsJanusGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_LastNameTextBox
            // 
            this.m_LastNameTextBox.AccessibleDescription = null;
            this.m_LastNameTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_LastNameTextBox, "m_LastNameTextBox");
            this.m_LastNameTextBox.BackgroundImage = null;
            this.m_LastNameTextBox.Font = null;
            this.m_LastNameTextBox.Name = "m_LastNameTextBox";
            // 
            // m_EditTextFieldTextBox
            // 
            this.m_EditTextFieldTextBox.AccessibleDescription = null;
            this.m_EditTextFieldTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_EditTextFieldTextBox, "m_EditTextFieldTextBox");
            this.m_EditTextFieldTextBox.BackgroundImage = null;
            this.m_EditTextFieldTextBox.Font = null;
            this.m_EditTextFieldTextBox.Name = "m_EditTextFieldTextBox";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // m_FirstNameTextBox
            // 
            this.m_FirstNameTextBox.AccessibleDescription = null;
            this.m_FirstNameTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_FirstNameTextBox, "m_FirstNameTextBox");
            this.m_FirstNameTextBox.BackgroundImage = null;
            this.m_FirstNameTextBox.Font = null;
            this.m_FirstNameTextBox.Name = "m_FirstNameTextBox";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // FieldsTabControl
            // 
            this.FieldsTabControl.AccessibleDescription = null;
            this.FieldsTabControl.AccessibleName = null;
            resources.ApplyResources(this.FieldsTabControl, "FieldsTabControl");
            this.FieldsTabControl.BackgroundImage = null;
            this.FieldsTabControl.Controls.Add(this.tabNumbers);
            this.FieldsTabControl.Controls.Add(this.tabTextFields);
            this.FieldsTabControl.Font = null;
            this.FieldsTabControl.ImageList = this.TabsImageList;
            this.FieldsTabControl.Name = "FieldsTabControl";
            this.FieldsTabControl.SelectedIndex = 0;
            // 
            // tabNumbers
            // 
            this.tabNumbers.AccessibleDescription = null;
            this.tabNumbers.AccessibleName = null;
            resources.ApplyResources(this.tabNumbers, "tabNumbers");
            this.tabNumbers.BackgroundImage = null;
            this.tabNumbers.Controls.Add(this.m_EditNumberTextBox);
            this.tabNumbers.Controls.Add(this.m_PhoneNumJanusGrid);
            this.tabNumbers.Font = null;
            this.tabNumbers.Name = "tabNumbers";
            this.tabNumbers.UseVisualStyleBackColor = true;
            // 
            // m_EditNumberTextBox
            // 
            this.m_EditNumberTextBox.AccessibleDescription = null;
            this.m_EditNumberTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_EditNumberTextBox, "m_EditNumberTextBox");
            this.m_EditNumberTextBox.BackgroundImage = null;
            this.m_EditNumberTextBox.Font = null;
            this.m_EditNumberTextBox.Name = "m_EditNumberTextBox";
            // 
            // m_PhoneNumJanusGrid
            // 
            this.m_PhoneNumJanusGrid.AccessibleDescription = null;
            this.m_PhoneNumJanusGrid.AccessibleName = null;
            this.m_PhoneNumJanusGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_PhoneNumJanusGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            resources.ApplyResources(this.m_PhoneNumJanusGrid, "m_PhoneNumJanusGrid");
            this.m_PhoneNumJanusGrid.AutoEdit = true;
            this.m_PhoneNumJanusGrid.AutomaticSort = false;
            this.m_PhoneNumJanusGrid.BackgroundImage = null;
            this.m_PhoneNumJanusGrid.ColumnAutoResize = true;
            this.m_PhoneNumJanusGrid.ColumnSetHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.m_PhoneNumJanusGrid.Font = null;
            this.m_PhoneNumJanusGrid.GroupByBoxVisible = false;
            this.m_PhoneNumJanusGrid.Name = "m_PhoneNumJanusGrid";
            this.m_PhoneNumJanusGrid.NewRowFormatStyle.ForeColor = System.Drawing.Color.Fuchsia;
            this.m_PhoneNumJanusGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.m_PhoneNumJanusGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PhoneNumGrid_KeyDown);
            this.m_PhoneNumJanusGrid.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.PhoneNumGrid_CellUpdated);
            this.m_PhoneNumJanusGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhoneNumGrid_KeyPress);
            this.m_PhoneNumJanusGrid.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.PhoneNumGrid_GetNewRow);
            // 
            // tabTextFields
            // 
            this.tabTextFields.AccessibleDescription = null;
            this.tabTextFields.AccessibleName = null;
            resources.ApplyResources(this.tabTextFields, "tabTextFields");
            this.tabTextFields.BackgroundImage = null;
            this.tabTextFields.Controls.Add(this.m_EditTextFieldTextBox);
            this.tabTextFields.Controls.Add(this.m_TextFieldsJanusGrid);
            this.tabTextFields.Font = null;
            this.tabTextFields.Name = "tabTextFields";
            this.tabTextFields.UseVisualStyleBackColor = true;
            // 
            // m_TextFieldsJanusGrid
            // 
            this.m_TextFieldsJanusGrid.AccessibleDescription = null;
            this.m_TextFieldsJanusGrid.AccessibleName = null;
            this.m_TextFieldsJanusGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_TextFieldsJanusGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            resources.ApplyResources(this.m_TextFieldsJanusGrid, "m_TextFieldsJanusGrid");
            this.m_TextFieldsJanusGrid.AutoEdit = true;
            this.m_TextFieldsJanusGrid.AutomaticSort = false;
            this.m_TextFieldsJanusGrid.BackgroundImage = null;
            this.m_TextFieldsJanusGrid.ColumnAutoResize = true;
            this.m_TextFieldsJanusGrid.ColumnSetHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.m_TextFieldsJanusGrid.Font = null;
            this.m_TextFieldsJanusGrid.GroupByBoxVisible = false;
            this.m_TextFieldsJanusGrid.Name = "m_TextFieldsJanusGrid";
            this.m_TextFieldsJanusGrid.NewRowFormatStyle.ForeColor = System.Drawing.Color.Fuchsia;
            this.m_TextFieldsJanusGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.m_TextFieldsJanusGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextFieldsGrid_KeyDown);
            this.m_TextFieldsJanusGrid.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.TextFieldsGrid_CellUpdated);
            this.m_TextFieldsJanusGrid.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.TextFieldsGrid_GetNewRow);
            // 
            // TabsImageList
            // 
            this.TabsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TabsImageList.ImageStream")));
            this.TabsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TabsImageList.Images.SetKeyName(0, "");
            this.TabsImageList.Images.SetKeyName(1, "");
            this.TabsImageList.Images.SetKeyName(2, "");
            this.TabsImageList.Images.SetKeyName(3, "");
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EditContactForm
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.m_LastNameTextBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.m_FirstNameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FieldsTabControl);
            this.Controls.Add(this.label2);
            this.Font = null;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditContact";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditForm_FormClosing);
            this.FieldsTabControl.ResumeLayout(false);
            this.tabNumbers.ResumeLayout(false);
            this.tabNumbers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PhoneNumJanusGrid)).EndInit();
            this.tabTextFields.ResumeLayout(false);
            this.tabTextFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TextFieldsJanusGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
