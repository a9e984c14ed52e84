namespace Pages.Calendar
{
    /// <summary>
    /// An entry of the calendar forms' combo boxes: the text shown and the value it stands for.
    /// </summary>
    public class ComboItem
    {
        public ComboItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
