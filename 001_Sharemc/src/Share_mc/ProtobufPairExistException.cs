/*
 * Exception type adding nothing but a message constructor over Exception.
 */
using System;

namespace Share_mc
{
    public class ProtobufPairExistException: Exception
    {
        public ProtobufPairExistException(string message) : base(message)
        {
        }
    }
}
