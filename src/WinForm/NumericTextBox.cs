using System.Windows.Forms;

namespace WinForm
{
    /// <summary>
    /// A text box that takes digits only, and spaces when AllowSpace is set.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public bool AllowSpace { get; set; }

        /// <summary>
        /// The number typed, 0 when there is none.
        /// </summary>
        public int IntValue
        {
            get
            {
                int value;
                return int.TryParse(Text.Replace(" ", string.Empty), out value) ? value : 0;
            }
        }

        protected virtual bool IsAllowed(char c)
        {
            return char.IsDigit(c) || (AllowSpace && c == ' ');
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !IsAllowed(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        /// <summary>
        /// A text box for a phone number: digits and the dialling characters.
        /// </summary>
        public class PhoneNumTextBox : NumericTextBox
        {
            protected override bool IsAllowed(char c)
            {
                return base.IsAllowed(c) || "+*#pPwW".IndexOf(c) >= 0;
            }
        }
    }
}
