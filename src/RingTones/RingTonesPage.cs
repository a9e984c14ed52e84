/*
 * Media page for ring tones that stores the chosen view mode in application settings and reads it
 * back as the default view.
 */
using ContentManager;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Localization.Properties;
using MediaCtrl;
using Pages.Media;
using System.Configuration;
using System.Windows.Forms;

namespace Pages.RingTones
{
    public class RingTonesPage : MediaPage
    {
        public RingTonesPage()
            : base(ContentManager.Configuration.GlobalTypes.eType.eRingTones)
        {
        }

        protected override void SaveSettings()
        {
            // The view mode is stored as its numeric value and saved at once.
            ContentManager.Configuration.Properties.Settings.Default.RingTonesViewMode = ((uint)MediaCtrl.ViewMode);
            ContentManager.Configuration.Properties.Settings.Default.Save();
        }

        protected override MediaCtrl.MediaControl.ViewMode DefaultView
        {
            get
            {
              // Since the setting is unsigned, only stored values 0 and 1 are used as a view mode;
              // any larger value falls back to the base default, e.g. a stored 5 yields
              // base.DefaultView.
              if(ContentManager.Configuration.Properties.Settings.Default.RingTonesViewMode <= 1)
              return (MediaCtrl.MediaControl.ViewMode)ContentManager.Configuration.Properties.Settings.Default.RingTonesViewMode;
              return base.DefaultView;
            }
        }
    }
}
