namespace Behaviours
{
    /// <summary>
    /// A column of a list whose columns are chosen at run time: its header and the path of the
    /// property it shows ("Item.Subject").
    /// </summary>
    public class ColumnDescriptor
    {
        public string Header { get; set; }
        public string Property { get; set; }
    }
}
