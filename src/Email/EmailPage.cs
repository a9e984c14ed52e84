using System.ComponentModel;
using System.Windows.Forms;

using System.Windows.Forms.Integration;

using ContentManager;

//LOCALIZATION
using Localization;



using Pages.Context;
using Parser.Context;

using Behaviours;

using Wpf.Other;

namespace Pages.Email
{
    /// <summary>
    /// EmailPage is used to display email communications.
    /// </summary>
	public class EmailPage : ContextPage
	{
        #region Fields

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hosts the WPF content inside this WinForms page; its Child starts as null and is set
        /// elsewhere.
        /// </summary>
        private ElementHost ElHost;

        #endregion

        #region Methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; ElHost is a child control and is
            // disposed by the base class with the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.ElHost = new ElementHost();
            this.SuspendLayout();
            // 
            // ElHost
            // 
			this.ElHost.Dock = DockStyle.Fill;
            this.ElHost.Location = new System.Drawing.Point(0,0);
            this.ElHost.Name = "ElHost";
            this.ElHost.Size = new System.Drawing.Size(0x96, 150);
            this.ElHost.TabIndex = 0;
            this.ElHost.Text = "elementHost1";
            this.ElHost.Child = null;
            // 
            // EmailPage
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ElHost);
			this.Name = "EmailPage";
			this.ResumeLayout(false);
        }

        #endregion

		#region Constructors

		/// <summary>
		/// EmailPage Constructor
		/// </summary>
		public EmailPage() : base(ContentManager.Configuration.GlobalTypes.eType.MMSS_PAGE) { InitializeComponent(); }
    	#endregion

        #endregion
	}
}
