/*
 * Callback signatures for logging text with an error flag and for a boolean hook.
 */
namespace FMUTestUtility {
    public delegate void DelegateLog(bool error, string text);

    public delegate bool DelegateOnPrintZero();
}
