/*
 * Configures the image media page and persists its chosen view mode in the application settings.
 */
using System.Windows.Forms;

using Parser;

using Pages.Media;
using ContentManager;


//LOCALIZATION
using Localization;


using Utilities;


using MediaCtrl;

namespace Pages.Images
{
    /// <summary>
    /// ImagesPage is used to manage images that are thumbnailed.
    /// </summary>
    public class ImagesPage : MediaPage
	{
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ImagesPage()
            : base(ContentManager.Configuration.GlobalTypes.eType.IMAGE)
        {
        }
        #endregion

        protected override void SaveSettings()
        {
            ContentManager.Configuration.Properties.Settings.Default.ImagesViewMode = (uint)MediaCtrl.ViewMode;
            ContentManager.Configuration.Properties.Settings.Default.Save();
        }

        protected override MediaCtrl.MediaControl.ViewMode DefaultView
        {
        	// Only the stored values 0 and 1 are cast back to a view mode. Any larger stored
        	// number falls back to the base class default.
        	get { return (ContentManager.Configuration.Properties.Settings.Default.ImagesViewMode <= 1u
        	              	? (MediaCtrl.MediaControl.ViewMode) ContentManager.Configuration.Properties.Settings.Default.ImagesViewMode
        	              	: base.DefaultView); }
        }
    }
}
