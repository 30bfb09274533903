/*
 * Turns a reply already split into string fields into typed response objects. Assigning Datas
 * stores the array and calls the virtual SetDatas, where each subclass first runs the base parse
 * of the three leading fields and then reads its own fields at fixed positions from index 3. Any
 * exception during that parse surfaces as EBadDataFields. ToText serializes the object to compact
 * JSON without the base properties.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace FMUTestUtility
{
    public class BaseResponse
    {
        [JsonIgnore]
        public RetCode Code { get; set; }

        /// <summary>
        /// Raw fields of the last assignment, read by the subclasses in SetDatas.
        /// </summary>
        protected string[] datas;
        [JsonIgnore]
        public string[] Datas 
        {
            get { return datas; }
            set 
            {
                // The array is stored before parsing, so after a failed parse Datas still returns
                // the rejected fields and the properties may mix new and old values.
                datas = value;
                // Every exception from SetDatas, including parse errors and bad indexes, is
                // replaced by a fresh EBadDataFields, so the original exception and its message
                // are lost.
                try
                {
                    SetDatas();
                }
                catch { throw new EBadDataFields(); }
            }
        }

        protected virtual void SetDatas()
        {
            if (datas == null || datas.Length < 3)
                throw new EBadDataFields();
                
            // Field 0 is hex, so "1A" gives ReplyCode 26; a value with no named enum member is
            // still cast.
            this.ReplyCode = (ReplyCode)int.Parse(datas[0], System.Globalization.NumberStyles.AllowHexSpecifier);
            // Fields 1 and 2 are the hex low and high bytes of the status: "05" and "01" give 5 +
            // (1 << 8) = 261.
            StatusCode = int.Parse(datas[1],System.Globalization.NumberStyles.AllowHexSpecifier ) + (int.Parse(datas[2], System.Globalization.NumberStyles.AllowHexSpecifier)<<8);
        }

        [JsonIgnore]
        public ReplyCode ReplyCode { get; protected set; }
        [JsonIgnore]
        public int StatusCode { get; protected set; }

        public virtual string ToText()
        {
            // Code, Datas, ReplyCode and StatusCode are JsonIgnore, so the JSON holds only
            // subclass properties and a plain BaseResponse serializes as {}.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.None);
        }
    }

    public class DateTimeREP : BaseResponse
    {
        public string DateTime { get; protected set; }

        protected override void SetDatas()
        {
            base.SetDatas();
            if (datas == null || datas.Length < 4)
                throw new EBadDataFields();
            // Joins fields 3 and 4 with one space, so "a" and "b" give "a b".
            DateTime = string.Format("{0} {1}", datas[3], datas[4]);
        }
    }

    public class SummaryStatusREP : BaseResponse
    {
        public string LastZClosureNumber { get; protected set; }
        public string TotalProgressiveNumberOfSignatures { get; protected set; }
        public string DialyNumberOfSignatures { get; protected set; }
        public string CurrentSignatureBlockCount { get; protected set; }
        public string RemainingDialySignatures { get; protected set; }

        protected override void SetDatas()
        {
            base.SetDatas();
            if (datas == null || datas.Length < 8)
                throw new EBadDataFields();
            
            // Fields 3 to 7 are copied as strings without parsing.
            LastZClosureNumber = datas[3];
            TotalProgressiveNumberOfSignatures = datas[4];
            DialyNumberOfSignatures = datas[5];
            CurrentSignatureBlockCount = datas[6];
            RemainingDialySignatures = datas[7];
        }
    }

    public class DeviceSNREP : BaseResponse
    {
        public bool SignHasTotalGst { get; protected set; }
        public string SerialNum { get; protected set; }

        protected override void SetDatas()
        {
            base.SetDatas();
            if (datas == null || datas.Length < 4)
                throw new EBadDataFields();
            SerialNum = datas[3];
            // True only when a fifth field exists and is not exactly "0", so "00" or "" count as
            // true.
            SignHasTotalGst = datas.Length > 4 && !"0".Equals(datas[4]);
        }
    }

    public class SignBeginingREP : BaseResponse
    {
        public string DateTime { get; protected set; }
        public string SerialNumberOfDailyTaxReceipts { get; protected set; }
        public string SerialNumberOfProgressiveTaxReceipts { get; protected set; }
        public string RegisterSN { get; protected set; }
        public string ZNumber { get; protected set; }

        protected override void SetDatas()
        {
            base.SetDatas();
            if (datas == null || datas.Length < 9)
                throw new EBadDataFields();

            // Field 3 is the progressive number and field 4 the daily number, the reverse of the
            // property declaration order.
            SerialNumberOfProgressiveTaxReceipts = datas[3];
            SerialNumberOfDailyTaxReceipts = datas[4];
            // Takes field 5 in two-character pairs from last to first, prefixes "20" and appends
            // field 6: "123456" and "789" give "20563412789". Field 5 needs at least six
            // characters, or Substring throws and the setter reports EBadDataFields.
            DateTime = string.Format("20{0}{1}{2}{3}", datas[5].Substring(4, 2), datas[5].Substring(2, 2), datas[5].Substring(0, 2), datas[6]);
            RegisterSN = datas[7];
            ZNumber = datas[8];
        }

    }

    public class SignatureREP : BaseResponse
    {
        public string ProgressiveNumber { get; protected set; }
        public string DailySignNumber { get; protected set; }
        public string SignDate { get; protected set; }
        public string SignTime { get; protected set; }
        public string Signature { get; protected set; }
        public string ESign { get; protected set; }
        public string DeviceSN { get; protected set; }
        public string NextZNum { get; protected set; }

        protected override void SetDatas()
        {
            base.SetDatas();
            // Needs fields 3 to 10 beyond the base three; all are kept as unparsed strings.
            if (datas == null || datas.Length < 11)
                throw new EBadDataFields();
            
            ProgressiveNumber = datas[3];
            DailySignNumber = datas[4];
            SignDate = datas[5];
            SignTime = datas[6];
            Signature = datas[7];
            ESign = datas[8];
            DeviceSN = datas[9];
            NextZNum = datas[10];
        }
    }

    public class VersionREP : BaseResponse
    {
        public string Version { get; protected set; }
        protected override void SetDatas()
        {
            base.SetDatas();
            StringBuilder sb = new StringBuilder();
            // Appends each field from index 3 with a leading backslash, so fields "1" and "02"
            // give "\1\02"; with only three fields Version is empty.
            for (int i = 3, nCount = datas.Length; i < nCount; i++)
                sb.AppendFormat(@"\{0}", datas[i]);
            Version = sb.ToString();
        }
    }

}
