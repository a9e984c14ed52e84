using System.Windows.Forms;

namespace Pages.Contacts
{
	public class ContactsFindForm : Pages.BaseForms.BaseFindForm
	{
		#region Private data

        private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Button	buttonCancel;
		private System.Windows.Forms.Button		buttonFind;

		private System.Windows.Forms.CheckBox		m_MatchWholeWordCheckBox;
		private System.Windows.Forms.CheckBox		m_MatchCaseCheckBox;

		private System.Windows.Forms.TextBox		m_TextMessageTextBox;
		private System.Windows.Forms.Label			label1;
		private ContactSearchData					m_SData;

		#endregion //Private data

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsFindForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFind = new System.Windows.Forms.Button();
            this.m_MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.m_TextMessageTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.AccessibleDescription = null;
            this.buttonFind.AccessibleName = null;
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.BackgroundImage = null;
            this.buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFind.Font = null;
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // m_MatchWholeWordCheckBox
            // 
            this.m_MatchWholeWordCheckBox.AccessibleDescription = null;
            this.m_MatchWholeWordCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_MatchWholeWordCheckBox, "m_MatchWholeWordCheckBox");
            this.m_MatchWholeWordCheckBox.BackgroundImage = null;
            this.m_MatchWholeWordCheckBox.Font = null;
            this.m_MatchWholeWordCheckBox.Name = "m_MatchWholeWordCheckBox";
            this.m_MatchWholeWordCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_MatchCaseCheckBox
            // 
            this.m_MatchCaseCheckBox.AccessibleDescription = null;
            this.m_MatchCaseCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_MatchCaseCheckBox, "m_MatchCaseCheckBox");
            this.m_MatchCaseCheckBox.BackgroundImage = null;
            this.m_MatchCaseCheckBox.Font = null;
            this.m_MatchCaseCheckBox.Name = "m_MatchCaseCheckBox";
            this.m_MatchCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_TextMessageTextBox
            // 
            this.m_TextMessageTextBox.AccessibleDescription = null;
            this.m_TextMessageTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_TextMessageTextBox, "m_TextMessageTextBox");
            this.m_TextMessageTextBox.BackgroundImage = null;
            this.m_TextMessageTextBox.Font = null;
            this.m_TextMessageTextBox.Name = "m_TextMessageTextBox";
            this.m_TextMessageTextBox.TextChanged += new System.EventHandler(this.OnFindWhatTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // ContactsFindForm
            // 
            this.AcceptButton = this.buttonFind;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.m_MatchWholeWordCheckBox);
            this.Controls.Add(this.m_MatchCaseCheckBox);
            this.Controls.Add(this.m_TextMessageTextBox);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.Icon = null;
            this.Name = "ContactsFindForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion //Windows Form Designer generated code
		
		#region Constructor

		public ContactsFindForm()
		{
			InitializeComponent();
		}

		#endregion
		
		#region Events

		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			OnButtonFindClick();			
		}
		private void OnButtonCancel_Click(object sender, System.EventArgs e)
		{
			OnButtonCancelClick();
		}


		private void OnFindWhatTextBox_TextChanged(object sender, System.EventArgs e)
		{
			EnableFindNext();
		}
		#endregion// Events
	
		#region Properties

		public ContactSearchData SData
		{
			get
			{
				if( m_SData == null )
				{
					m_SData = new ContactSearchData();
				}
				UpdateSearchSettings();

				return m_SData;
			}
		}

		#endregion//Properties

		#region Specific Behaviours Realization

		protected override void EnableFindNext()
		{
			buttonFind.Enabled = ( !string.IsNullOrEmpty( m_TextMessageTextBox.Text ) );
		}


		private void UpdateSearchSettings()
		{
			m_SData.Text				= m_TextMessageTextBox.Text;
			m_SData.TextMatchCase		= m_MatchCaseCheckBox.Checked;
			m_SData.TextMatchWhole		= m_MatchWholeWordCheckBox.Checked;	
		}	
		#endregion //Specific Behaviours Realization
	}
}
