/*
 * Exception with the fixed message "Connect Error" and no other data.
 */
using System;

namespace FMUTestUtility
{
    internal class EConnect : Exception
    {
        public EConnect() : base("Connect Error")
        {
        }
    }
}
