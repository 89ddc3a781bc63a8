/*
 * Bit flags for opening a SQLite database, combined with bitwise OR. Every member is a single bit
 * except ProtectionCompleteUntilFirstUserAuthentication.
 */
using System;

namespace RoverGo.Infrastructure.DataAccess.SQLite
{
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 32768,
        FullMutex = 65536,
        SharedCache = 131072,
        PrivateCache = 262144,
        ProtectionComplete = 1048576,
        ProtectionCompleteUnlessOpen = 2097152,
        /// <summary>
        /// 3145728 is 1048576 plus 2097152, so this value sets both the ProtectionComplete and
        /// ProtectionCompleteUnlessOpen bits, and a HasFlag test for either one returns true.
        /// </summary>
        ProtectionCompleteUntilFirstUserAuthentication = 3145728,
        ProtectionNone = 4194304
    }
}
