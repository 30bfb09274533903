/*
 * Converts between .NET strings and single-byte text using one fixed character-to-byte table, and
 * formats bytes as hex. The static constructor fills the table once before any method runs.
 * GetBytes and RemoveInvalidChar look characters up by key. GetString goes through IsValidByte,
 * which searches the same table in reverse and adds two special bytes, 127 and 128. Characters or
 * bytes outside the table are either dropped or passed through as their raw low eight bits,
 * depending on bSkipInvalid, whose default differs between the encoding and decoding directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FMUTestUtility
{
    class Encoder
    {
        /// <summary>
        /// Shared lookup from character to byte, written only by the static constructor and only
        /// read afterwards. Keys must be unique because Dictionary.Add throws on a duplicate, which
        /// would fail the type initializer and make every member of Encoder unusable. If two keys
        /// ever shared a byte, IsValidByte would return whichever entry the dictionary enumerates
        /// first.
        /// </summary>
        static Dictionary<char, byte> charDic;
        static Encoder()
        {
            charDic = new Dictionary<char, byte>();
            // Tab, line feed, carriage return and the printable range from space to tilde map to
            // their own code points, so such text round-trips unchanged; other control characters
            // have no entry.
            charDic.Add('\t', 9);
            charDic.Add('\n', 10);
            charDic.Add('\r', 13);
            charDic.Add(' ', 32);
            charDic.Add('!', 33);
            charDic.Add('"', 34);
            charDic.Add('#', 35);
            charDic.Add('$', 36);
            charDic.Add('%', 37);
            charDic.Add('&', 38);
            charDic.Add('\'', 39);
            charDic.Add('(', 40);
            charDic.Add(')', 41);
            charDic.Add('*', 42);
            charDic.Add('+', 43);
            charDic.Add(',', 44);
            charDic.Add('-', 45);
            charDic.Add('.', 46);
            charDic.Add('/', 47);
            charDic.Add('0', 48);
            charDic.Add('1', 49);
            charDic.Add('2', 50);
            charDic.Add('3', 51);
            charDic.Add('4', 52);
            charDic.Add('5', 53);
            charDic.Add('6', 54);
            charDic.Add('7', 55);
            charDic.Add('8', 56);
            charDic.Add('9', 57);
            charDic.Add(':', 58);
            charDic.Add(';', 59);
            charDic.Add('<', 60);
            charDic.Add('=', 61);
            charDic.Add('>', 62);
            charDic.Add('?', 63);
            charDic.Add('@', 64);
            charDic.Add('A', 65);
            charDic.Add('B', 66);
            charDic.Add('C', 67);
            charDic.Add('D', 68);
            charDic.Add('E', 69);
            charDic.Add('F', 70);
            charDic.Add('G', 71);
            charDic.Add('H', 72);
            charDic.Add('I', 73);
            charDic.Add('J', 74);
            charDic.Add('K', 75);
            charDic.Add('L', 76);
            charDic.Add('M', 77);
            charDic.Add('N', 78);
            charDic.Add('O', 79);
            charDic.Add('P', 80);
            charDic.Add('Q', 81);
            charDic.Add('R', 82);
            charDic.Add('S', 83);
            charDic.Add('T', 84);
            charDic.Add('U', 85);
            charDic.Add('V', 86);
            charDic.Add('W', 87);
            charDic.Add('X', 88);
            charDic.Add('Y', 89);
            charDic.Add('Z', 90);
            charDic.Add('[', 91);
            charDic.Add('\\', 92);
            charDic.Add(']', 93);
            charDic.Add('^', 94);
            charDic.Add('_', 95);
            charDic.Add('`', 96);
            charDic.Add('a', 97);
            charDic.Add('b', 98);
            charDic.Add('c', 99);
            charDic.Add('d', 100);
            charDic.Add('e', 101);
            charDic.Add('f', 102);
            charDic.Add('g', 103);
            charDic.Add('h', 104);
            charDic.Add('i', 105);
            charDic.Add('j', 106);
            charDic.Add('k', 107);
            charDic.Add('l', 108);
            charDic.Add('m', 109);
            charDic.Add('n', 110);
            charDic.Add('o', 111);
            charDic.Add('p', 112);
            charDic.Add('q', 113);
            charDic.Add('r', 114);
            charDic.Add('s', 115);
            charDic.Add('t', 116);
            charDic.Add('u', 117);
            charDic.Add('v', 118);
            charDic.Add('w', 119);
            charDic.Add('x', 120);
            charDic.Add('y', 121);
            charDic.Add('z', 122);
            charDic.Add('{', 123);
            charDic.Add('|', 124);
            charDic.Add('}', 125);
            charDic.Add('~', 126);
           
            // This block maps symbols and Greek letters onto bytes 161 to 254; 173, 174 and 210
            // are not assigned, so those bytes decode as invalid.
            charDic.Add('‘', 161);
            charDic.Add('’', 162);
            charDic.Add('£', 163);
            charDic.Add('€', 164);
            charDic.Add('₯', 165);
            charDic.Add('¦', 166);
            charDic.Add('§', 167);
            charDic.Add('¨', 168);
            charDic.Add('©', 169);
            charDic.Add('ͺ', 170);
            charDic.Add('«', 171);
            charDic.Add('¬', 172);
            charDic.Add('―', 175);
            charDic.Add('°', 176);
            charDic.Add('±', 177);
            charDic.Add('²', 178);
            charDic.Add('³', 179);
            charDic.Add('΄', 180);
            charDic.Add('΅', 181);
            charDic.Add('Ά', 182);
            charDic.Add('·', 183);
            charDic.Add('Έ', 184);
            charDic.Add('Ή', 185);
            charDic.Add('Ί', 186);
            charDic.Add('»', 187);
            charDic.Add('Ό', 188);
            charDic.Add('½', 189);
            charDic.Add('Ύ', 190);
            charDic.Add('Ώ', 191);
            charDic.Add('ΐ', 192);
            charDic.Add('Α', 193);
            charDic.Add('Β', 194);
            charDic.Add('Γ', 195);
            charDic.Add('Δ', 196);
            charDic.Add('Ε', 197);
            charDic.Add('Ζ', 198);
            charDic.Add('Η', 199);
            charDic.Add('Θ', 200);
            charDic.Add('Ι', 201);
            charDic.Add('Κ', 202);
            charDic.Add('Λ', 203);
            charDic.Add('Μ', 204);
            charDic.Add('Ν', 205);
            charDic.Add('Ξ', 206);
            charDic.Add('Ο', 207);
            charDic.Add('Π', 208);
            charDic.Add('Ρ', 209);
            charDic.Add('Σ', 211);
            charDic.Add('Τ', 212);
            charDic.Add('Υ', 213);
            charDic.Add('Φ', 214);
            charDic.Add('Χ', 215);
            charDic.Add('Ψ', 216);
            charDic.Add('Ω', 217);
            charDic.Add('Ϊ', 218);
            charDic.Add('Ϋ', 219);
            charDic.Add('ά', 220);
            charDic.Add('έ', 221);
            charDic.Add('ή', 222);
            charDic.Add('ί', 223);
            charDic.Add('ΰ', 224);
            charDic.Add('α', 225);
            charDic.Add('β', 226);
            charDic.Add('γ', 227);
            charDic.Add('δ', 228);
            charDic.Add('ε', 229);
            charDic.Add('ζ', 230);
            charDic.Add('η', 231);
            charDic.Add('θ', 232);
            charDic.Add('ι', 233);
            charDic.Add('κ', 234);
            charDic.Add('λ', 235);
            charDic.Add('μ', 236);
            charDic.Add('ν', 237);
            charDic.Add('ξ', 238);
            charDic.Add('ο', 239);
            charDic.Add('π', 240);
            charDic.Add('ρ', 241);
            charDic.Add('ς', 242);
            charDic.Add('σ', 243);
            charDic.Add('τ', 244);
            charDic.Add('υ', 245);
            charDic.Add('φ', 246);
            charDic.Add('χ', 247);
            charDic.Add('ψ', 248);
            charDic.Add('ω', 249);
            charDic.Add('ϊ', 250);
            charDic.Add('ϋ', 251);
            charDic.Add('ό', 252);
            charDic.Add('ύ', 253);
            charDic.Add('ώ', 254);
        }

        /// <summary>
        /// Accepts table keys plus code points 127 and 128, which IsValidByte decodes specially;
        /// these two are not table keys, so GetBytes and RemoveInvalidChar treat them as unmapped.
        /// </summary>
        public static bool IsValidChar(char ch)
        {
            return ch == (char)(127) || ch == (char)(128) || charDic.ContainsKey(ch);
        }

        public static byte[] GetBytes(string text, bool bSkipInvalid = false)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte b = 0;
                foreach (char ch in text.ToCharArray())
                {
                    if (!charDic.TryGetValue(ch, out b))
                    {
                        if (!bSkipInvalid)
                            ms.WriteByte((byte)ch);
                    }
                    else
                        ms.WriteByte(b);
                }
                // ToArray copies only the bytes written, not the stream's whole internal buffer.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Replaces the caller's string through ref with a copy that keeps only characters that are
        /// table keys.
        /// </summary>
        public static void RemoveInvalidChar(ref string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text.ToCharArray())
            {
                if (charDic.ContainsKey(ch))
                    sb.Append(ch);
            }
            text = sb.ToString();
        }

        /// <summary>
        /// Reverse lookup for decoding: sets ch and returns true when the byte has a character,
        /// otherwise leaves ch as 0 and returns false. Byte 127 decodes to '€' while the table
        /// encodes '€' as 164, so '€' reads back from either byte but is always written as 164;
        /// byte 128 becomes char 128.
        /// </summary>
        static bool IsValidByte(byte b, out char ch)
        {
            ch = (char)0;
            if (b == 127)
            {
                ch = '€';
                return true;
            }
            else if (b == 128)
            {
                ch = (char)128;
                return true;
            }
            else
            {
                // Linear scan over every table entry for each decoded byte; the first matching
                // entry wins.
                foreach (KeyValuePair<char, byte> kv in charDic)
                {
                    if (kv.Value == b)
                    {
                        ch = kv.Key;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Decodes a whole buffer, dropping unmapped bytes by default, the opposite default from
        /// GetBytes. A null buffer yields count 0 and so an empty string without being
        /// dereferenced.
        /// </summary>
        public static string GetString(byte[] buffer, bool bSkipInvalid = true)
        {
            return GetString(buffer, 0, buffer == null ? 0 : buffer.Length, bSkipInvalid);
        }

        /// <summary>
        /// Decodes count bytes starting at offset. Count 0 returns before the buffer is touched, a
        /// negative count skips the loop and also returns an empty string, and a range past the end
        /// throws IndexOutOfRangeException. Example: {72, 105, 7} with bSkipInvalid true gives "Hi"
        /// because byte 7 has no mapping; with false it gives "Hi" followed by char 7.
        /// </summary>
        public static string GetString(byte[] buffer, int offset, int count, bool bSkipInvalid)
        {
            if (count == 0)
                return "";
            byte b = 0;
            char ch;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                b = buffer[i + offset];
                if (IsValidByte(b, out ch))
                    sb.Append(ch);
                else
                {
                    // By default (bSkipInvalid true), bytes with no mapping, such as control
                    // bytes other than 9, 10 and 13, are dropped from the text.
                    if (!bSkipInvalid)
                        sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// BitConverter.ToString writes each byte as two uppercase hex digits joined by hyphens;
        /// swapping hyphens for spaces turns {0x0A, 0xFF} into "0A FF".
        /// </summary>
        public static string BufferToHex(byte[] buffer, int offset, int count)
        {
            return System.BitConverter.ToString(buffer, offset, count).Replace('-', ' ');
        }
    }
}
