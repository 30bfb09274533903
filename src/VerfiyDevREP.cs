/*
 * Parses the device verification reply, keeping field 3 as the verification code.
 */
namespace FMUTestUtility
{
    /// <summary>
    /// Printer Verification Code
    /// </summary>
    public class VerfiyDevREP : BaseResponse
    {
        #region Property

        private string mVerifyCode;
        /// <summary>
        /// Sign code
        /// </summary>
        public string VerifyCode
        {
            get { return mVerifyCode; }
            protected set { mVerifyCode = value; }
        } 
        #endregion

        protected override void SetDatas()
        {
            base.SetDatas();
            // Replies with fewer than four fields are rejected, since field 3 is required.
            if (datas.Length < 4)
                throw new EBadDataFields();
            
            VerifyCode = datas[3];
        }
    }
}
