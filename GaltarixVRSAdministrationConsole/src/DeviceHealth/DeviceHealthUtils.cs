using System.Text;

namespace Galtarix.VRS.Administration.Console.DeviceHealth
{
    /// <summary>
    /// Converts the ASCII commands and replies exchanged with the device health agent.
    /// </summary>
    public static class DeviceHealthUtils
    {
        public static byte[] StringToByteArray(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// The reply ends at its NUL byte; the rest of the buffer is left over from earlier replies.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            int length = System.Array.IndexOf(bytes, (byte)0);
            return Encoding.ASCII.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }
    }
}
