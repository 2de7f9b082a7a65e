/*
 * Checks for and reads files by passing each call straight to System.IO.File, so a fake
 * IFileWrapper can stand in.
 */
using System.IO;
using System.Threading.Tasks;
using Zalrivel.Utils.Files.Interfaces;

namespace Zalrivel.Utils.Files;

/// <inheritdoc />
public class FileWrapper : IFileWrapper
{
    /// <inheritdoc />
    public bool Exists(string path)
    {
        return File.Exists(path);
    }

    /// <inheritdoc />
    public string ReadAllText(string path)
    {
        return File.ReadAllText(path);
    }

    /// <inheritdoc />
    public Task<string> ReadAllTextAsync(string path)
    {
        // Returns File's task as is, without awaiting it here.
        return File.ReadAllTextAsync(path);
    }
}
