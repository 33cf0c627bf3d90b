/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace Share_mc
{
    public class ProtobufPairDontExistException:Exception
    {
        public ProtobufPairDontExistException(string message) : base(message)
        {
        }
    }
}
