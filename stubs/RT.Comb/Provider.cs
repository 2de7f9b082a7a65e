// Stand-in for RT.Comb, which is not served here: hands on to UUIDNext, whose SQL Server flavour
// gives GUIDs that sort by creation time under SQL Server's uniqueidentifier ordering.
using System;
using UUIDNext;

namespace RT.Comb
{
    public static class Provider
    {
        public static class Sql
        {
            public static Guid Create()
            {
                return Uuid.NewDatabaseFriendly(Database.SqlServer);
            }
        }
    }
}
