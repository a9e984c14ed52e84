/*
 * Declares a read-only item contract covering total, checked and selected counts, checked indexes
 * and formatted total text. It also declares check actions and OtherTypes, where Undefined is -1.
 */
namespace Pages
{
    using System.Collections.Generic;

    internal interface IItems
    {
        int Count { get; }
        int CountChecked { get; }
        int CountSelected { get; }

        IList<int> IndexChecked { get; }

        string FormatedTotalEntries { get; }
    }

    public enum TypeChecked
    {
        CheckAll = 0,
        UncheckAll = 1,
        CheckGiven = 2,
    }
}

namespace Pages.Contacts
{
    public enum OtherTypes
    {
        Undefined = -1,
        Index = 0,
        FullName = 1,
        Source = 2,
    }
}
