// The files name the page type both as GlobalTypes.eType (under using ContentManager.Configuration;)
// and as eType (under using ContentManager.Configuration.GlobalTypes;): this alias joins the two.
global using GlobalTypes = ContentManager.Configuration.GlobalTypes;

namespace ContentManager.Configuration.GlobalTypes
{
    /// <summary>
    /// The page types; the name of each is also the name of its folder and file in the pack.
    /// </summary>
    public enum eType
    {
        SMessage,
        CallLog,
        Notes,
        Calendar,
        MMS,
        MMSS_PAGE,
        IMAGE,
        VIDEO,
        eRingTones,
        Backup,
        Contacts,
    }
}
