/*
 * Exceptions for device error replies. The message is looked up through LangHelper from the code,
 * and the code is kept as a hex string that ReplyCode parses back into the enum. EBadDataFields
 * always carries EBadDataStream.
 */
using System;
using System.Text;

namespace FMUTestUtility
{
    internal class EDevice : Exception
    {
        private string d;

        public string ErrorCode
        {
            get => d;
            private set => d = value;
        }
        public ReplyCode ReplyCode
        {
            get
            {
                try
                {
                    // Parses ErrorCode as hex, so "1A" gives 26; a null or non-hex code makes the
                    // parse throw, which maps to EUnKnown.
                    return (ReplyCode)int.Parse(ErrorCode, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                catch
                {
                    return ReplyCode.EUnKnown;
                }
            }
        }


        public EDevice(string errorCode) : base(LangHelper.GetString(errorCode))
        {
            ErrorCode = errorCode;
        }

        public EDevice(ReplyCode replyCode) : base(LangHelper.GetString(replyCode))
        {
            // Formats the code as at least two uppercase hex digits, so 10 becomes "0A" and
            // ReplyCode can parse it back.
            ErrorCode = string.Format("{0:X2}", (int)replyCode);
        }

    }
    internal class EBadDataFields : EDevice
    {
        public EBadDataFields() : base(ReplyCode.EBadDataStream)
        {

        }
    }
}
