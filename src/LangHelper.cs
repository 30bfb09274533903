/*
 * Turns device reply codes into readable messages. A code is two-character uppercase hex text, and
 * each known code is looked up by key in the assembly's FMUTestUtility.Resources resources. When
 * the resource set or key is absent, the built-in English text is used instead. The ReplyCode
 * overload formats the enum value and goes through the same switch, so both entry points give
 * identical results for the same code.
 */
using System;
using System.Resources;
using System.Reflection;

namespace FMUTestUtility
{
    class LangHelper
    {
        /// <summary>
        /// Created once and shared by all calls; resource sets are loaded on demand when Get first
        /// asks for a string.
        /// </summary>
        static ResourceManager resManager = new ResourceManager("FMUTestUtility.Resources", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Any failure, including a missing resource set, is swallowed and returns defValue; so
        /// does a missing key, for which GetString returns null.
        /// </summary>
        private static T Get<T>(string key, T defValue)
        {
            try
            {
                // GetString with only a key uses the current UI culture, so the message follows
                // the calling thread's language setting.
                string str = resManager.GetString(key);
                if (str == null)
                    return defValue;
                // With T as string, ChangeType returns the text unchanged. Any other T is
                // converted, and a failed conversion falls back to defValue.
                return (T)Convert.ChangeType(str, typeof(T));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// The enum value is written as the two-digit hex text, such as "0A", that the switch below
        /// expects.
        /// </summary>
        public static string GetString(ReplyCode replyCode)
        {
            // Values above 255 give three or more digits, fall to the default branch and come back
            // as that text.
            return GetString(((int)replyCode).ToString("X2"));
        }

        public static string GetString(string sCode)
        {
            // Matching is exact and case-sensitive, so 0a falls to the default branch rather than
            // matching 0A.
            switch (sCode)
            {
                // 00 returns null, so callers get no message for this code.
                case "00":
                    return null;
                case "01":
                    return Get("Wrongnumberoffields", "Wrong number of fields");
                case "02":
                    return Get("Fieldtoolong", "Field too long");
                case "03":
                    return Get("Fieldtoosmall", "Field too small");
                case "04":
                    return Get("Fieldfixedsizemismatch", "Field fixed size mismatch");
                case "05":
                    return Get("Fieldrangeortypecheckfailed", "Field rangeor type check failed");
                case "06":
                    return Get("Badrequestcode", "Badr equest code");
                // 07, 08 and 09 share one message.
                case "07":
                case "08":
                case "09":
                    return Get("Printingtypebad", "Printing type bad");
                case "0A":
                    return Get("Cannotexecutewithdayopen", "Cannot execute with day open");
                case "0B":
                    return Get("RTCprogrammingrequiresjumper", "RTC programming requires jumper");
                case "0C":
                    return Get("RTCdateortimeinvalid", "RTC date or time invalid");
                case "0D":
                    return Get("Norecordsinfiscalperiod", "No records in fiscal period");
                case "0E":
                    return Get("Deviceisbusyinanothertask", "Device is busy in another task");
                case "0F":
                    return Get("Nomoreheaderrecordsallowed", "No more header records allowed");
                case "10":
                    return Get("Cannotexecutewithblockopen", "Cannot execute with block open");
                case "11":
                    return Get("BlockNotOpen", "Block Not Open");
                case "12":
                    return Get("Baddatastream", "Bad data stream");
                case "13":
                    return Get("Badsignaturefield", "Bad signature field");
                case "14":
                    return Get("Zclosuretimelimit", "Zclosure time limit");
                case "15":
                    return Get("Zclosurenotfound", "Zclosure not found");
                case "16":
                    return Get("Zclosurerecordbad", "Zclosure record bad");
                case "17":
                    return Get("Userbrowsinginprogress", "Userbrowsing in progress");
                case "18":
                    return Get("Signaturedailylimitreached", "Signature daily limit reached");
                case "19":
                    return Get("Printerpaperenddetected", "Printer paper end detected");
                case "1A":
                    return Get("Printerisoffline", "Printer is offline");
                case "1B":
                    return Get("Fiscalunitisoffline", "Fiscal unit is offline");
                case "1C":
                    return Get("Fatalhardwareerror", "Fatal hardware error");
                case "1D":
                    return Get("Fiscalunitisfull", "Fiscal unitis full");
                case "1E":
                    return Get("Nodatapassedforsignature", "No data passed for signature");
                case "1F":
                    return Get("Signaturedoesnotexist", "Signature does not exist");
                case "20":
                    return Get("Batteryfaultdetected", "Battery fault detected");
                case "21":
                    return Get("Recoveryinprogress", "Recovery in progress");
                case "22":
                    return Get("RecoveryonlyafterCMOSreset", "Recovery only after CMOS reset");
                case "23":
                    return Get("RealTimeClockneedsprogramming", "RealTime Clock needs programming");
                case "24":
                    return Get("Zclosuredatewarning", "Zclosure date warning");
                case "25":
                    return Get("Badcharacterinstream", "Bad character in stream");
                case "26":                                                        
                    return Get("LASTZNOSENDTOSERVER", "LAST Z NO SEND TO SERVER");
                // 26 is followed directly by 2A; codes 27 to 29 have no case and come back as
                // their own code text.
                case "2A":                                                        
                    return Get("ERR_SyncTimeErr", "Sync Time Error");
                case "2B":                                       
                    return Get("ERR_SyncTime30Err", "Sync Time 30 Error");
                case "2C":
                    return Get("ERR_SyncOptionNoOpen", "Sync Option No Open");
                case "2D":
                    return Get("ERR_EAmount", "E-Amounts Error");
                // PD is not hex, so it can only arrive through the string overload.
                case "PD":
                    return Get("Printerconnectfailure", "Printer connect failure");
                // Unknown codes are returned unchanged, for example 3F gives 3F. So the result is
                // null only for 00.
                default:
                    return sCode;
            }
        }
    }
}
