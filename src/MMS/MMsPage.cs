using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ContentManager;
using Pages.Context;
using WinForm;
using ContentManager.Configuration;
using SafeTypesDB;
namespace Pages.MMS
{
    /// <summary>
    /// Page for the multimedia-message section; the layout of ElHost and the page itself is read
    /// from this type's resources rather than set in code.
    /// </summary>
    public class MMsPage : ContextPage
    {
        private IContainer components;
        private ElementHost ElHost;
        public MMsPage()
            : base(GlobalTypes.eType.MMS)
        {
            InitializeComponent();
        }

        /**
         * Clean up any resources being used.
         * <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
         */
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so this branch runs only if something else sets
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called so the base page releases its controls, including ElHost, even when
            // disposing is false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /**
         * Required method for Designer support - do not modify
         * the contents of this method with the code editor.
         */
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MMsPage));
            ElHost = new ElementHost();
            SuspendLayout();
            // 
            // ElHost
            // 
            resources.ApplyResources(ElHost, "ElHost");
            ElHost.Name = "ElHost";
            ElHost.Child = null;
            // 
            // MMsPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ElHost);
            Name = "MMsPage";
            ResumeLayout(false);
        }

        #endregion
    }
}
