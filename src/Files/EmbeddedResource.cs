using System;
using System.IO;
using System.Reflection;
using Zalrivel.Utils.Files.Interfaces;

namespace Zalrivel.Utils.Files;

/// <summary>
/// A text resource embedded in an assembly, found by its manifest resource name, i.e.
/// "MyApp.Templates.Welcome.cshtml".
/// </summary>
public class EmbeddedResource : IEmbeddedResource
{
    private readonly Assembly _assembly;
    private readonly string _resourceName;

    public EmbeddedResource(Assembly assembly, string resourceName)
    {
        _assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
        _resourceName = resourceName ?? throw new ArgumentNullException(nameof(resourceName));
    }

    /// <inheritdoc />
    public string GetString()
    {
        using (var stream = _assembly.GetManifestResourceStream(_resourceName))
        using (var reader = new StreamReader(stream))
        {
            return reader.ReadToEnd();
        }
    }
}
