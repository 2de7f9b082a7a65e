/*
 * Returns COMB GUIDs from RT.Comb's SQL Server provider, which embed a timestamp so that values
 * created later sort later.
 */
using Zalrivel.Utils.Objects.Interfaces;
using System;
using RtComb = RT.Comb.Provider;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class GuidUtils : IGuidUtils
    {
        /// <inheritdoc />
        public Guid GetSequential()
        {
            return RtComb.Sql.Create();
        }
    }
}
