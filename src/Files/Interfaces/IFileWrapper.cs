using System.Threading.Tasks;

namespace Zalrivel.Utils.Files.Interfaces;

/// <summary>
/// Instance wrapper over System.IO.File so file access can be replaced in tests.
/// </summary>
public interface IFileWrapper
{
    /// <summary>
    /// Determines whether the file exists.
    /// </summary>
    bool Exists(string path);

    /// <summary>
    /// Reads all the text of a file.
    /// </summary>
    string ReadAllText(string path);

    /// <summary>
    /// Reads all the text of a file asynchronously.
    /// </summary>
    Task<string> ReadAllTextAsync(string path);
}
