/*
 * Runs one-time startup for this assembly: each type the reflection helper returns for
 * RyUshortEnum gets its private StaticInit called by name, then RyErrorCode.Common_DtoNull is
 * read, then the same is done for RyByteEnum types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Utility;

namespace Share_mc
{
    public static class RyShareMcStart
    {
        public static void LibInit()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Dictionary<string, Type> typeDictionary = RyReflection.GetTypeDictionary<RyUshortEnum>(assembly);
            foreach (var type in typeDictionary.Values)
            {
                RyReflection.CallPrivateStaticMethod(type, "StaticInit");
            }

            // Reads one base error code between the two passes; the value is never used.
            RyErrorCode s = RyErrorCode.Common_DtoNull;

            typeDictionary = RyReflection.GetTypeDictionary<RyByteEnum>(assembly);
            foreach (var type in typeDictionary.Values)
            {
                RyReflection.CallPrivateStaticMethod(type, "StaticInit");
            }
        }
    }
}
