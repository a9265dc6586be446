namespace IDEncrypt
{
    /// <summary>
    /// Turns a numeric id into bytes for the z-base-32 feedback id.
    /// </summary>
    public static class IDEncrypt
    {
        /// <summary>
        /// Writes the low <paramref name="length"/> bytes of value into bytes at offset, most
        /// significant first.
        /// </summary>
        public static void toByteArray(byte[] bytes, int offset, int value, int length)
        {
            for (int i = 0; i < length; i++)
            {
                bytes[offset + i] = (byte)(value >> (8 * (length - 1 - i)));
            }
        }
    }
}
