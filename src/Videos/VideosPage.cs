/*
 * A media page for videos that saves and restores its view mode through application settings.
 */
using MediaCtrl;
using ContentManager.Configuration.Properties;

namespace Pages.Videos
{
    public class VideosPage : Pages.Media.MediaPage
    {
        public VideosPage() : base(ContentManager.Configuration.GlobalTypes.eType.VIDEO)
        {
        }

        protected override void SaveSettings()
        {
            // Saves the settings right away, so the choice persists.
            Settings.Default.VideoViewMode = (uint)this.MediaCtrl.ViewMode;
            Settings.Default.Save();
        }

        protected override MediaCtrl.MediaControl.ViewMode DefaultView
        {
            get
            {
                // Only stored values 0 and 1 are used as the view mode. A higher value falls back
                // to the base default.
                if (Settings.Default.VideoViewMode <= 1u)
                {
                    return (MediaCtrl.MediaControl.ViewMode)Settings.Default.VideoViewMode;
                }
                return base.DefaultView;
            }
        }
    }
}
