namespace Zalrivel.Utils.Files.Interfaces;

/// <summary>
/// Instance wrapper over System.IO.Directory so directory listing can be replaced in tests.
/// </summary>
public interface IDirectoryWrapper
{
    /// <summary>
    /// Gets the paths of the files in a directory that match the search pattern.
    /// </summary>
    string[] GetFiles(string path, string searchPattern);
}
