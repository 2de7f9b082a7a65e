using System;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// Passing the same key across calls lets the Razor engine reuse a compiled template that was
/// cached under that key.
/// </summary>
public interface IEmbeddedTemplateEmail
{
    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that is embedded in the binary.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    void SendTemplateEmail(EmbeddedTemplateEmailArgs args, object model = null, Guid? key = null);

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that is embedded in the binary.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    Task SendTemplateEmailAsync(EmbeddedTemplateEmailArgs args, object model = null, Guid? key = null);
}
