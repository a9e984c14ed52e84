/*
 * Edits one contact's first and last name and its two lists, phone numbers and text fields, each
 * shown in a grid bound to the matching list on the contact. The constructor stores the contact
 * and the read-only flag before building either grid, because both grid setups read them. Grid
 * events remove an entry when its value is cleared or when Delete is pressed in the type column.
 * On an OK close, a contact with no names and no entries keeps the form open; otherwise the names
 * are written back. Read-only mode locks both grids, both name boxes and the OK button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Parser.Contact;
using Parser.Localize;
using SafeTypesDB;
using Localization.Properties;
using ContentManager.Configuration;

namespace Pages.Contacts
{
    public partial class EditContactForm : Form
    {
        private bool IsReadOnly { get; set; }
        private ContactDataInfo Contact { get; set; }

        /// <summary>
        /// Passes false, so this overload always opens the form editable.
        /// </summary>
        public EditContactForm(ContactDataInfo contact) : this(contact, false) {}

        public EditContactForm(ContactDataInfo contact, bool readOnly)
        {
            InitializeComponent();

            // These two assignments must come before InitNumbersGrid and InitTextFieldsGrid, which
            // bind Contact's lists and choose the type column's edit mode from IsReadOnly.
            Contact = contact;
            IsReadOnly = readOnly;

            InitNumbersGrid();
            InitTextFieldsGrid();

            m_FirstNameTextBox.Text = contact.FirstName;
            m_LastNameTextBox.Text = contact.LastName;
            
            // Only OK is disabled, so Cancel still closes the form, and FormClosing returns at
            // once in this mode.
            if (IsReadOnly)
            {
                m_LastNameTextBox.ReadOnly  = true;
                m_FirstNameTextBox.ReadOnly = true;
                btnOK.Enabled = false;
            }
        }

        private void InitNumbersGrid()
        {
            // The columns built by RetrieveStructure are cleared, so the grid shows only the Value
            // and Type columns added below.
            m_PhoneNumJanusGrid.SetDataBinding(Contact.PhoneNums, String.Empty);
            m_PhoneNumJanusGrid.RetrieveStructure();
            m_PhoneNumJanusGrid.RootTable.Columns.Clear();

            m_PhoneNumJanusGrid.ImageList = TypesDB.DB.Icons;
            m_PhoneNumJanusGrid.RootTable.Columns.Add("Value", Janus.Windows.GridEX.ColumnType.Text);
            m_PhoneNumJanusGrid.RootTable.Columns["Value"].Caption = Resources.g_strNumber + ": ";
            m_PhoneNumJanusGrid.RootTable.Columns["Value"].MaxLength = 150;

            // In editable mode the Type column uses DropDownList, and PhoneNumGrid_KeyDown relies
            // on that edit type to tell the type column apart from Value.
            m_PhoneNumJanusGrid.RootTable.Columns.Add("Type", Janus.Windows.GridEX.ColumnType.ImageAndText, 
                                                             IsReadOnly ? 
                                                                Janus.Windows.GridEX.EditType.NoEdit : 
                                                                Janus.Windows.GridEX.EditType.DropDownList);
            m_PhoneNumJanusGrid.RootTable.Columns["Type"].Caption = Resources.g_strType + ": ";
            m_PhoneNumJanusGrid.RootTable.Columns["Type"].HasValueList = true;

            // After the clear, index 1 is the Type column added above. Each non-null descriptor
            // becomes one choice that stores td.Type, shows its localized name, and takes its icon
            // from TypesDB.DB.Icons, the grid's ImageList.
            Janus.Windows.GridEX.GridEXValueListItemCollection itemCollection = m_PhoneNumJanusGrid.Tables[0].Columns[1].ValueList;

            for (int i = 0, num = TypesDB.DB.PhoneNumTypes.Count; i < num; ++i)
            {
                TypeDescriptor td = TypesDB.DB.PhoneNumTypes[i];
                
                if (td != null)
                {
                    Janus.Windows.GridEX.GridEXValueListItem item = 
                        new Janus.Windows.GridEX.GridEXValueListItem(td.Type, td.Type.ToLocalized())
                        {
                            ImageIndex = td.IconIndex
                        };

                    itemCollection.Add(item);
                }
            }

            // Rows follow the edit box height: a 20-pixel box gives 22-pixel rows.
            m_PhoneNumJanusGrid.Tables[0].RowHeight = m_EditNumberTextBox.Height + 2;
            m_PhoneNumJanusGrid.Tables[0].NewRowInfoText = Resources.g_strAddNewPlaceHolder;

            // Locks adding, deleting and editing of whole rows, in addition to the NoEdit type
            // column.
            if (IsReadOnly)
            {
                m_PhoneNumJanusGrid.AutoEdit  = false;;
                m_PhoneNumJanusGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
                m_PhoneNumJanusGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.False;
                m_PhoneNumJanusGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
            }
        }

        private void PhoneNumGrid_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            // Rows added at the bottom of the grid start as entries of phone-number type.
            e.NewRow = new Entry(FieldType.PhoneNumber);
        }

        private void PhoneNumGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In read-only mode every typed character is swallowed.
            if (IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            // Allows digits, control characters such as Backspace, and # * + p P w W. For example,
            // "+1*2p3" can be typed, while '-', a space or a letter such as 'a' is rejected.
            if (!Char.IsDigit(e.KeyChar) && 
                !Char.IsControl(e.KeyChar) &&
                e.KeyChar != '#' &&
                e.KeyChar != '*' &&
                e.KeyChar != 'p' &&
                e.KeyChar != 'P' &&
                e.KeyChar != 'w' &&
                e.KeyChar != 'W' &&
                e.KeyChar != '+')
            {
                e.Handled = true;
            }
        }

        private void PhoneNumGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            // Delete removes the whole entry only when the focus is in the drop-down type column;
            // in the Value column the key reaches the text editor as usual.
            if (Keys.Delete == e.KeyCode &&
                null != m_PhoneNumJanusGrid.CurrentColumn && 
                Janus.Windows.GridEX.EditType.DropDownList == m_PhoneNumJanusGrid.CurrentColumn.EditType)
            {
                // The cast yields null when the selected row's object is not an Entry; then
                // nothing is removed and the key is left unhandled.
                Entry entry = m_PhoneNumJanusGrid.SelectedItems[0].GetRow().DataRow as Entry;
                if (null != entry)
                {
                    Contact.PhoneNums.Remove(entry);
                    e.Handled = true;
                }
            }
        }

        private void PhoneNumGrid_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // UpdateData commits the pending edit to the bound Entry first, so the Value check
            // below reads the new text. For example, erasing "555" leaves Value empty and the
            // entry is removed.
            m_PhoneNumJanusGrid.UpdateData();
            Entry entry = m_PhoneNumJanusGrid.SelectedItems[0].GetRow().DataRow as Entry;
            if (null != entry && String.IsNullOrEmpty(entry.Value))
            {
                Contact.PhoneNums.Remove(entry);
            }
        }

        /// <summary>
        /// Same setup as InitNumbersGrid, but bound to Contact.TextFields, with a 50-character
        /// limit and text-field types in the drop-down.
        /// </summary>
        private void InitTextFieldsGrid()
        {
            m_TextFieldsJanusGrid.SetDataBinding(Contact.TextFields, String.Empty);
            m_TextFieldsJanusGrid.RetrieveStructure();
            
            m_TextFieldsJanusGrid.ImageList = TypesDB.DB.Icons;
            m_TextFieldsJanusGrid.RootTable.Columns.Clear();
            m_TextFieldsJanusGrid.RootTable.Columns.Add("Value", Janus.Windows.GridEX.ColumnType.Text);
            m_TextFieldsJanusGrid.RootTable.Columns["Value"].Caption = Resources.g_strTextField + ": ";
            m_TextFieldsJanusGrid.RootTable.Columns["Value"].MaxLength = 50;

            m_TextFieldsJanusGrid.RootTable.Columns.Add("Type", Janus.Windows.GridEX.ColumnType.ImageAndText, 
                                                                IsReadOnly ? 
                                                                    Janus.Windows.GridEX.EditType.NoEdit : 
                                                                    Janus.Windows.GridEX.EditType.DropDownList);
            m_TextFieldsJanusGrid.RootTable.Columns["Type"].Caption = Resources.g_strType + ": ";
            m_TextFieldsJanusGrid.RootTable.Columns["Type"].HasValueList = true;

            Janus.Windows.GridEX.GridEXValueListItemCollection itemCollection = m_TextFieldsJanusGrid.Tables[0].Columns[1].ValueList;

            for (int i = 0, num = TypesDB.DB.TextFieldTypes.Count; i < num; ++i)
            {
                TypeDescriptor td = TypesDB.DB.TextFieldTypes[i];
                
                if (td != null)
                {
                    Janus.Windows.GridEX.GridEXValueListItem item = 
                        new Janus.Windows.GridEX.GridEXValueListItem(td.Type, td.Type.ToLocalized())
                        {
                            ImageIndex = td.IconIndex
                        };

                    itemCollection.Add(item);
                }
            }

            // Uses the number edit box's height as well, so rows in both grids are the same
            // height.
            m_TextFieldsJanusGrid.Tables[0].RowHeight = m_EditNumberTextBox.Height + 2;
            m_TextFieldsJanusGrid.Tables[0].NewRowInfoText = Resources.g_strAddNewPlaceHolder;
            
            if (IsReadOnly)
            {
                m_TextFieldsJanusGrid.AutoEdit = false; ;
                m_TextFieldsJanusGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
                m_TextFieldsJanusGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.False;
                m_TextFieldsJanusGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
            }
        }

        private void TextFieldsGrid_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            // Rows added at the bottom of this grid start as entries of text-field type.
            e.NewRow = new Entry(FieldType.TextField);
        }

        /// <summary>
        /// Same commit-then-check rule as PhoneNumGrid_CellUpdated: a text field whose value is
        /// cleared is removed from the list.
        /// </summary>
        private void TextFieldsGrid_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            m_TextFieldsJanusGrid.UpdateData();
            Entry entry = m_TextFieldsJanusGrid.SelectedItems[0].GetRow().DataRow as Entry;
            if (null != entry && String.IsNullOrEmpty(entry.Value))
            {
                Contact.TextFields.Remove(entry);
            }
        }

        /// <summary>
        /// This grid has no KeyPress filter, so any character can be typed into a text field.
        /// </summary>
        private void TextFieldsGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            if (Keys.Delete == e.KeyCode && 
                null != m_TextFieldsJanusGrid.CurrentColumn &&
                Janus.Windows.GridEX.EditType.DropDownList == m_TextFieldsJanusGrid.CurrentColumn.EditType)
            {
                Entry entry = m_TextFieldsJanusGrid.SelectedItems[0].GetRow().DataRow as Entry;
                if (null != entry)
                {
                    Contact.TextFields.Remove(entry);
                    e.Handled = true;
                }
            }
        }

        private void EditForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A read-only form closes without any check, and the names are not written back.
            if (IsReadOnly) return;

            // Counts as empty only if both names are empty and both lists have no entries; a name
            // made only of spaces counts as filled.
            bool isEmptyEntry = String.IsNullOrEmpty(m_FirstNameTextBox.Text) &&
                                String.IsNullOrEmpty(m_LastNameTextBox.Text) &&
                                0 == Contact.PhoneNums.Count &&
                                0 == Contact.TextFields.Count;

            // Only an OK close is blocked; Cancel or closing the window goes ahead even for an
            // empty contact. Setting e.Cancel keeps the form open for the user to finish.
            if (isEmptyEntry && DialogResult.OK == DialogResult)
            {
                MessageBox.Show(Resources.g_srtEntryIsEmpty,
                                AppConfig.Title,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }

            // The phone and text lists are bound directly to the grids, so only the names need
            // copying back, and only on an OK close.
            if (DialogResult.OK != DialogResult) return;
            // The names are written only after the empty check passes on an OK close.
            Contact.FirstName = m_FirstNameTextBox.Text;
            Contact.LastName = m_LastNameTextBox.Text;
        }
    }
}
