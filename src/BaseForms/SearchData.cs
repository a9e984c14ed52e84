namespace Pages.BaseForms
{
    /// <summary>
    /// What a find form searches for; each page's find form has its own kind.
    /// </summary>
    public class SearchData
    {
    }
}
