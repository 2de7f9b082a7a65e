/*
 * Exposes the separator character, path joining and directory extraction of System.IO.Path through
 * IPathWrapper, each member forwarding unchanged.
 */
using System.IO;
using Zalrivel.Utils.Files.Interfaces;

namespace Zalrivel.Utils.Files;

/// <inheritdoc />
public class PathWrapper : IPathWrapper
{
    /// <inheritdoc />
    public char DirectorySeparatorChar => Path.DirectorySeparatorChar;

    /// <inheritdoc />
    public string Combine(string path1, string path2)
    {
        return Path.Combine(path1, path2);
    }

    /// <inheritdoc />
    public string GetDirectoryName(string path)
    {
        // Path.GetDirectoryName gives null for a root path.
        return Path.GetDirectoryName(path);
    }
}
