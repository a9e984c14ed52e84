/*
 * Holds the fixed set of context column names to hide, and tests a column name against it.
 */
using System.Collections.Generic;

namespace Pages.Context
{
    public static class ContextDefinitions
    {
        public static Dictionary<string, string> HideColumns
        {
            get
            {
                return _HideColumns;
            }
        }

        /// <summary>
        /// A name matches either as given or with an "Item." prefix. For example, "Body" matches
        /// through "Item.Body", and "IsChecked" matches directly. Only the keys are checked.
        /// </summary>
        public static bool ShouldHideColumns(string column)
        {
            return HideColumns.ContainsKey(column) || HideColumns.ContainsKey("Item." + column);
        }

        #region Contexts columns description

        /// <summary>
        /// Each key equals its value. ShouldHideColumns reads only the keys.
        /// </summary>
        private static Dictionary<string, string> _HideColumns = new Dictionary<string, string>
        {
            {"Item", "Item"},
            {"Item.To", "Item.To"},
            {"Item.Cc", "Item.Cc"},
            {"Item.Bcc", "Item.Bcc"},
            {"Item.Type", "Item.Type"},
            {"IsChecked", "IsChecked"},
            {"Item.Body", "Item.Body"},
            {"Item.From", "Item.From"},
            {"IsSelected", "IsSelected"},
            {"Item.Folder", "Item.Folder"},
            {"Item.Source", "Item.Source"},
            {"Item.Status", "Item.Status"},
            {"Item.ReplyTo", "Item.ReplyTo"},
            {"Item.LocFolder", "Item.LocFolder"},
            {"Item.Attachment", "Item.Attachment"}
        };

        #endregion
    }
}
