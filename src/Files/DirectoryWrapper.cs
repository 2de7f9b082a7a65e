/*
 * Lists matching files through System.IO.Directory behind an interface that tests can replace.
 */
using System.IO;
using Zalrivel.Utils.Files.Interfaces;

namespace Zalrivel.Utils.Files;

/// <inheritdoc />
public class DirectoryWrapper : IDirectoryWrapper
{
    /// <inheritdoc />
    public string[] GetFiles(string path, string searchPattern)
    {
        return Directory.GetFiles(path, searchPattern);
    }
}
