/*
 * Exception with the fixed message "RESET" and no other data.
 */
using System;

namespace FMUTestUtility
{
    internal class EReset : Exception
    {
        public EReset() : base("RESET")
        {
        }
    }
}
