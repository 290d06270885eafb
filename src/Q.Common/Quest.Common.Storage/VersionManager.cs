/*
 * Hands out increasing version numbers per type argument: each closed VersionManager<T> has its
 * own counter and lock, so the first call for a type returns 1 and the next returns 2.
 */
using System;

namespace Quest.Common.Storage
{
    public static class VersionManager<TType>
    {
        public static int GetNextVersion()
        {
            lock (ms_syncObj)
            {
                return ++ms_currentVersion;
            }
        }

        public static Type GetControledType()
        {
            return typeof(TType);
        }

        private static readonly Object ms_syncObj = new object();
        private static int ms_currentVersion;
    }
}
