using System;
using System.Text;
using Selnevel.IJ.Common.Utility.Properties;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Conversions shared by the layers.
    /// </summary>
    public static class GeneralPurposeOperator
    {
        private const char LeftToRightMark = '\u200E';

        /// <summary>
        /// Puts a left-to-right mark before the text when the UI language is written right to
        /// left, so that a text of Latin letters and digits keeps its order there.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text, marked where needed.</returns>
        public static string AddStringLRM(string text)
        {
            var rtlLangIDs = UtilityConstants.Constants?.RTLLangIDList;
            string langID = UtilitySettings.Settings?.ExeLangID;
            if (string.IsNullOrEmpty(text) || rtlLangIDs == null || !rtlLangIDs.Contains(langID))
            {
                return text;
            }

            return LeftToRightMark + text;
        }

        /// <summary>
        /// Reads a NUL-terminated UTF-8 buffer (an SSID, for instance) as a string.
        /// </summary>
        /// <param name="bytes">The buffer.</param>
        /// <returns>The text up to the first NUL.</returns>
        public static string ConvertByteToStringUtf8(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            int length = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        /// <summary>
        /// Writes a string into a fixed-size UTF-8 buffer, NUL-padded; a longer text is cut.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="size">The buffer size.</param>
        /// <returns>The buffer.</returns>
        public static byte[] ConvertStringToByteUtf8(string text, uint size)
        {
            var buffer = new byte[size];
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            Array.Copy(bytes, buffer, Math.Min(bytes.Length, buffer.Length));
            return buffer;
        }
    }
}
