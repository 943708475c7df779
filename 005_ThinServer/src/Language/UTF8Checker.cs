/*
 * Checks a byte array for well-formed UTF-8, rejecting overlong forms, surrogate code points and
 * values above U+10FFFF. The public IsValid walks the array and asks the private overload to check
 * one sequence at a time. It steps forward by the length that overload reports, and the first bad
 * sequence ends the walk with false.
 */
namespace ThinServer.Language
{
    internal static class UTF8Checker
    {
        /// <summary>
        /// Is valid UTF-8 text?
        /// </summary>
        public static bool IsValid(byte[] data)
        {
            // An empty array skips the loop and counts as valid.
            int index = 0;
            int byteLen = 0;
            while (index < data.Length)
            {
                if (!IsValid(data, index, ref byteLen))
                {
                    return false;
                }

                index += byteLen;
            }

            return true;
        }

        /// <summary>
        /// Is valid UTF-8 text?
        /// </summary>
        private static bool IsValid(byte[] data, int position, ref int bytes)
        {
            // Sets bytes to the length of the sequence that starts at position, or 0 when it
            // fails; a position past the end counts as valid with length 0.
            int last = data.Length;
            if (position > last - 1)
            {
                bytes = 0;
                return true;
            }

            var b = data[position];

            //1 byte of UTF-8
            if (b <= 0x7F)
            {
                bytes = 1;
                return true;
            }

            //2 bytes of UTF-8
            if (0xC2 <= b && b <= 0xDF)    // 194 == 0xC2, 223 == 0xDF
            {
                // Lead bytes 0xC0 and 0xC1 are left out of this range because they can only start
                // overlong encodings; fewer than two bytes left means a truncated sequence.
                if (position > last - 2)
                {
                    bytes = 0;
                    return false;
                }

                // Every continuation byte must lie in 0x80..0xBF.
                if ((data[position + 1] < 0x80) || (0xBF < data[position + 1]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 2;
                return true;
            }

            //3 bytes of UTF-8
            if (b == 0xE0)
            {
                if (position > last - 3)
                {
                    bytes = 0;
                    return false;
                }

                // After 0xE0 the second byte must be at least 0xA0, which rejects overlong forms
                // of code points below U+0800.
                if ((data[position + 1] < 0xA0) || (0xBF < data[position + 1])
                    || (data[position + 2] < 0x80) || (0xBF < data[position + 2]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 3;
                return true;
            }
            else if (0xE1 <= b && b <= 0xEF)   // 225 == 0xE1, 239 == 0xEF
            {
                if (position > (last) - 3)
                {
                    bytes = 0;
                    return false;
                }

                // Example: E4 B8 AD passes here with bytes = 3. ED A0 80 fails, because after 0xED
                // a second byte above 0x9F would encode a surrogate.
                if ((data[position + 1] < 0x80) || (0xBF < data[position + 1])
                    || (b == 0xED && 0x9F < data[position + 1])    // U+D800..U+DFFF (surrogates)
                    || (data[position + 2] < 0x80) || (0xBF < data[position + 2]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 3;
                return true;
            }

            //4 bytes of UTF-8
            if (b == 0xF0)
            {
                if (position > (last) - 4)
                {
                    bytes = 0;
                    return false;
                }

                // After 0xF0 the second byte starts at 0x90, rejecting overlong forms of code
                // points below U+10000.
                if ((data[position + 1] < 0x90) || (0xBF < data[position + 1])
                    || (data[position + 2] < 0x80) || (0xBF < data[position + 2])
                    || (data[position + 3] < 0x80) || (0xBF < data[position + 3]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }
            else if (b == 0xF4)
            {
                if (position > (last) - 4)
                {
                    bytes = 0;
                    return false;
                }

                // After 0xF4 the second byte stops at 0x8F, so nothing above U+10FFFF passes.
                if ((data[position + 1] < 0x80) || (0x8F < data[position + 1])
                    || (data[position + 2] < 0x80) || (0xBF < data[position + 2])
                    || (data[position + 3] < 0x80) || (0xBF < data[position + 3]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }
            else if (0xF1 <= b && b <= 0xF3)
            {
                if (position > (last) - 4)
                {
                    bytes = 0;
                    return false;
                }

                if ((data[position + 1] < 0x80) || (0xBF < data[position + 1])
                    || (data[position + 2] < 0x80) || (0xBF < data[position + 2])
                    || (data[position + 3] < 0x80) || (0xBF < data[position + 3]))
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }
            // The remaining lead bytes (bare continuation bytes 0x80..0xBF and 0xF5..0xFF) are
            // invalid; bytes is left unchanged on this path.
            return false;
        }
    }

}
