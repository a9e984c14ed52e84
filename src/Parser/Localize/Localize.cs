using System;
using System.Text.RegularExpressions;

namespace Parser.Localize
{
    public static class Localize
    {
        /// <summary>
        /// The value's name as the user reads it: "ReceivedCall" gives "Received call".
        /// </summary>
        public static string ToLocalized(this Enum value)
        {
            var words = Regex.Split(value.ToString(), "(?<=[a-z])(?=[A-Z0-9])|(?<=[0-9])(?=[A-Z])");
            for (var i = 1; i < words.Length; i++)
                if (words[i].Length > 1 && char.IsLower(words[i][1]))
                    words[i] = words[i].ToLowerInvariant();
            return string.Join(" ", words);
        }
    }
}
