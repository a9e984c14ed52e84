using System.Configuration;

namespace ContentManager.Configuration.Properties
{
    /// <summary>
    /// The user's settings, kept between runs in the user's settings file.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Mono writes a setting that still has its default value as empty, so that the next start
        /// would read an empty language; each setting is given its own value before it is written.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ForensicMode
        {
            get { return (bool)this["ForensicMode"]; }
            set { this["ForensicMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("en-US")]
        public string UILanguage
        {
            get { return (string)this["UILanguage"]; }
            set { this["UILanguage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public uint CalendarViewMode
        {
            get { return (uint)this["CalendarViewMode"]; }
            set { this["CalendarViewMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public uint ImagesViewMode
        {
            get { return (uint)this["ImagesViewMode"]; }
            set { this["ImagesViewMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public uint RingTonesViewMode
        {
            get { return (uint)this["RingTonesViewMode"]; }
            set { this["RingTonesViewMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public uint VideoViewMode
        {
            get { return (uint)this["VideoViewMode"]; }
            set { this["VideoViewMode"] = value; }
        }
    }
}
