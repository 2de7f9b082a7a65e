namespace Zalrivel.Utils.Files.Interfaces;

/// <summary>
/// A text resource embedded in an assembly.
/// </summary>
public interface IEmbeddedResource
{
    /// <summary>
    /// Gets the resource's text.
    /// </summary>
    string GetString();
}
