namespace Zalrivel.Utils.Files.Interfaces;

/// <summary>
/// Instance wrapper over System.IO.Path so path handling can be replaced in tests.
/// </summary>
public interface IPathWrapper
{
    /// <summary>
    /// The character that separates directories in a path.
    /// </summary>
    char DirectorySeparatorChar { get; }

    /// <summary>
    /// Combines two strings into a path.
    /// </summary>
    string Combine(string path1, string path2);

    /// <summary>
    /// Gets the directory part of a path.
    /// </summary>
    string GetDirectoryName(string path);
}
