/*
 * Bit flags for table creation. AllImplicit (3) equals ImplicitPk (1) OR ImplicitIndex (2), and
 * None (0) sets no bit.
 */
using System;

namespace RoverGo.Infrastructure.DataAccess.SQLite
{
    [Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPk = 1,
        ImplicitIndex = 2,
        AllImplicit = 3,
        AutoIncPk = 4
    }
}
