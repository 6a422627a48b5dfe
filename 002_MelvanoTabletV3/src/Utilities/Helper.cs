using System.Text;

namespace Melvano.TabletV3.Utilities
{
    public static class Helper
    {
        /// <summary>
        /// Take a base64 string value and convert to a UTF-8 string
        /// </summary>
        /// <param name="msg">The b64Encode string value</param>
        /// <returns>A UTF-8 string of the decoded b64Encoded value</returns>
        public static string FromBase64String(string msg)
        {
            return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(msg));
        }

        /// <summary>
        /// Splits a string by a given string ala python
        /// </summary>
        /// <param name="testString">String to split</param>
        /// <param name="split">String to use to split testString</param>
        public static string[] SplitByString(string testString, string split)
        {
            int offset = 0;
            int index = 0;
            int[] splitIndices = new int[testString.Length + 1];
            string[] result;

            while (index < testString.Length)
            {
                int indexOf = testString.IndexOf(split, index);
                if (indexOf != -1)
                {
                    splitIndices[offset++] = indexOf;
                    index = (indexOf + split.Length);
                }
                else
                {
                    index = testString.Length;
                }
            }

            result = new string[offset + 1];
            if (offset == 0)
            {
                result[0] = testString;
            }
            else
            {
                offset--;
                result[0] = testString.Substring(0, splitIndices[0]);
                for (int j = 0; j < offset; j++)
                {
                    result[j + 1] = testString.Substring(splitIndices[j] + split.Length, splitIndices[j + 1] - splitIndices[j] - split.Length);
                }
                result[offset + 1] = testString.Substring(splitIndices[offset] + split.Length);
            }
            return result;
        }
    }
}
