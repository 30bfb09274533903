/*
 * Reads a text file into a trailing E-line and a body cut into chunks. The constructor picks an
 * encoding from any byte order mark (falling back to code page 1253), reads the whole text and
 * splits it at the last 0x1F character, or at the last 0x1E if there is none. Text after the
 * separator becomes ELine; text before it goes through SpliterNote into DataLines.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace FMUTestUtility {

    public class FileText {
        public string[] DataLines {
            get;
            protected set;
        }
        public string ELine {
            get;
            protected set;
        }
        /// <summary>
        /// Looks at no more than the first four bytes, and the stream is closed before
        /// File.ReadAllText opens the file again.
        /// </summary>
        private static Encoding GetEncoding(string fileName, Encoding defaultEncoding) {
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                if (fs.Length < 2)
                    return defaultEncoding; // An empty or 1-byte file has no byte order mark

                fs.Seek(0, System.IO.SeekOrigin.Begin);
                byte byte1 = System.Convert.ToByte(fs.ReadByte());
                byte byte2 = System.Convert.ToByte(fs.ReadByte());
                byte byte3 = fs.Length >= 3 ? System.Convert.ToByte(fs.ReadByte()) : (byte)0; // Only retrieve this 3rd byte if we need to
                byte byte4 = fs.Length >= 4 ? System.Convert.ToByte(fs.ReadByte()) : (byte)0; // Same for the 4th byte

                if ((0xFE == byte1) && (0xFF == byte2)) return Encoding.BigEndianUnicode;
                else if ((0xFF == byte1) && (0xFE == byte2) && (0xff != byte3)) return Encoding.Unicode;
                else if ((0xEF == byte1) && (0xBB == byte2) && (0xBf == byte3)) return Encoding.UTF8;
                else return defaultEncoding; // If all else fails, the encoding is probably (though not neccessarily) the default one
            }
        }

        private string[] SpliterNote(string note, int MaxLength = 800) {
            if (string.IsNullOrEmpty(note))
                return null;
            List<string> fsList = new List<string>();
            // Cuts fixed-size pieces off the front, so 1700 characters give pieces of 800, 800 and
            // 100.
            while (note.Length > MaxLength) {
                fsList.Add(note.Substring(0, MaxLength));
                note = note.Substring(MaxLength);
            }
            if (note.Length > 0)
                fsList.Add(note);
            return fsList.ToArray();
        }

        public FileText(string fileName) {
            if (!File.Exists(fileName))
                throw new FileNotFoundException();
            string note = File.ReadAllText(fileName, GetEncoding(fileName, Encoding.GetEncoding(1253)));

            int pos = note.LastIndexOf('\x1F');
            // A position of 0 counts as not found, so a separator in the first character is
            // ignored and the body before it can never be empty.
            if (pos <= 0)
                pos = note.LastIndexOf('\x1E');
            if (pos <= 0)
                throw new InvalidDataException("No E-Line Token");
            ELine = note.Substring(pos + 1);
            if (string.IsNullOrEmpty(ELine))
                throw new InvalidDataException("E-Line Empty!");
            DataLines = SpliterNote(note.Substring(0, pos));
        }
    }
}
