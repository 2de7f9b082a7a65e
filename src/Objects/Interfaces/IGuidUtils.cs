using System;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Creates GUIDs.</summary>
    public interface IGuidUtils
    {
        /// <summary>Gets a GUID that sorts after the ones created before it under SQL Server's uniqueidentifier ordering.</summary>
        Guid GetSequential();
    }
}
