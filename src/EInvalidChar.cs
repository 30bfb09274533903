/*
 * Exception whose message names the byte value that was rejected.
 */
using System;
using System.Linq;

namespace FMUTestUtility
{
    internal class EInvalidChar : Exception
    {
        public EInvalidChar(byte b) : base(string.Concat("Invalid char value: ", b))
        {
        }
    }
}
