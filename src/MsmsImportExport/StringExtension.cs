/*
 * String helpers that cut text at a position or around the first occurrence of a character. Both
 * split helpers return the empty string when the character is absent.
 */
namespace MsmsImportExport
{
    static class StringExtension
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException when length exceeds the text length.
        /// </summary>
        public static string Left(this string text, int length)
        {
            return text.Substring(0, length);
        }

        public static string Right(this string text, int length)
        {
            return text.Substring(text.Length - length, length);
        }

        public static string BeforeFirst(this string text, char value)
        {
            string result = string.Empty;
            int index = text.IndexOf(value);
            if (index > -1)
                result = text.Left(index);
            return result;
        }

        /// <summary>
        /// For "a=b=c" with '=', the index is 1, so Right takes 5 - 2 = 3 characters and gives
        /// "b=c"; BeforeFirst on the same input gives "a".
        /// </summary>
        public static string AfterFirst(this string text, char value)
        {
            string result = string.Empty;
            int index = text.IndexOf(value);
            if (index > -1)
                result = text.Right(text.Length - (index + 1));
            return result;
        }
    }
}
