using System;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace ReportManager.ReportParsers
{
    public enum eDivAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// The report's logo section: a picture with a text above and below it, each shown or not.
    /// </summary>
    public class LogoSectWrapper
    {
        /// <summary>
        /// The largest width and height, in pixels, that a logo is given.
        /// </summary>
        public const int MaxSizeAllowed = 400;

        /// <summary>
        /// The settable properties, which make the section's value (the picture by reference).
        /// </summary>
        internal static readonly PropertyInfo[] Properties = typeof(LogoSectWrapper).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        public LogoSectWrapper()
        {
            TextAboveLogo = TextBelowLogo = string.Empty;
            AboveLogoFontName = BelowLogoFontName = "Arial";
            AboveLogoFontSize = BelowLogoFontSize = 12;
            AboveLogoTextAlignment = BelowLogoTextAlignment = LogoAlignment = eDivAlign.Center;
        }

        public LogoSectWrapper(LogoSectWrapper logo)
        {
            foreach (var property in Properties)
                property.SetValue(this, property.GetValue(logo));
        }

        public bool ShowLogo { get; set; }
        public Image LogoImage { get; set; }
        public int LogoWidth { get; set; }
        public int LogoHeight { get; set; }
        public bool PreserveRatio { get; set; }
        public eDivAlign LogoAlignment { get; set; }
        public bool ShowTextAboveLogo { get; set; }
        public string TextAboveLogo { get; set; }
        public string AboveLogoFontName { get; set; }
        public int AboveLogoFontSize { get; set; }
        public eDivAlign AboveLogoTextAlignment { get; set; }
        public bool ShowTextBelowLogo { get; set; }
        public string TextBelowLogo { get; set; }
        public string BelowLogoFontName { get; set; }
        public int BelowLogoFontSize { get; set; }
        public eDivAlign BelowLogoTextAlignment { get; set; }

        /// <summary>
        /// The size within MaxSizeAllowed that keeps the width to height ratio.
        /// </summary>
        public static void LimitLogoSize(int width, int height, out int limitedWidth, out int limitedHeight)
        {
            var scale = Math.Min(1.0, (double)MaxSizeAllowed / Math.Max(width, height));
            limitedWidth = (int)(width * scale);
            limitedHeight = (int)(height * scale);
        }

        public override bool Equals(object obj)
        {
            return obj is LogoSectWrapper && Properties.All(p => Equals(p.GetValue(this), p.GetValue(obj)));
        }

        public override int GetHashCode()
        {
            return LogoWidth ^ LogoHeight;
        }
    }
}
