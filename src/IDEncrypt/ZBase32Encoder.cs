/*
 * Encodes bytes as z-base-32 text. Each byte is shifted into an int buffer, and one character is
 * emitted for every complete five-bit group, most significant first. Any leftover bits are padded
 * with zeros into a final character.
 */
using System.Text;

namespace IDEncrypt
{
    /// <summary>
    /// z-base-32 encoding (five bits a character, most significant first, no padding).
    /// </summary>
    public static class ZBase32Encoder
    {
        private const string Alphabet = "ybndrfg8ejkmcpqxot1uwisza345h769";

        public static string Encode(byte[] data)
        {
            // The capacity is bits divided by 5, rounded up; 4 bytes are 32 bits, giving (32 + 4)
            // / 5 = 7 characters.
            StringBuilder result = new StringBuilder((data.Length * 8 + 4) / 5);
            int buffer = 0;
            int bits = 0;
            foreach (byte b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    result.Append(Alphabet[(buffer >> bits) & 31]);
                }
            }
            if (bits > 0)
            {
                // With one byte, one character uses 5 bits and 3 are left. Those 3 are shifted
                // left by 2 to fill the last character.
                result.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            }
            return result.ToString();
        }
    }
}
