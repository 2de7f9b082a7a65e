using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// The template file is read at send time, and a missing file throws an ArgumentException.
/// </summary>
public interface ITemplateEmail
{
    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that comes from a source code directory.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    void SendTemplateEmail(TemplateEmailArgs args, object model = null);

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that comes from a source code directory.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    Task SendTemplateEmailAsync(TemplateEmailArgs args, object model = null);
}
