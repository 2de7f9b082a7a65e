using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.RazorEngine.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails;

/// <summary>
/// The template and key are kept in fields by Initialize, so concurrent sends on one instance
/// overwrite each other's state.
/// </summary>
public class EmbeddedTemplateEmail : EmailBase, IEmbeddedTemplateEmail
{
    private IEmbeddedResource _template;
    /// <summary>
    /// Used as the Razor cache key; passing the same key with different templates can reuse a
    /// compiled template.
    /// </summary>
    private Guid _key;

    public EmbeddedTemplateEmail(ISmtpClientBuilder builder, ISmtpSettingsAccessor settings, IRazorLightEngineFactory razorLightEngineFactory, ILogger<EmailBase> logger)
        : base(builder, settings, razorLightEngineFactory, logger)
    {
    }

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that is embedded in the binary.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    public void SendTemplateEmail(EmbeddedTemplateEmailArgs args, object model = null, Guid? key = null)
    {
        Initialize(args, key);
        Send(args, model);
    }

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that is embedded in the binary.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    public async Task SendTemplateEmailAsync(EmbeddedTemplateEmailArgs args, object model = null, Guid? key = null)
    {
        Initialize(args, key);
        await SendAsync(args, model);
    }

    #region Routine methods

    protected override string GetBody(object model = null)
    {
        var template = GetTemplateContent();

        var task = _razorLightEngineFactory
            .GetEngine()
            .CompileRenderStringAsync(_key.ToString(), template, model);

        task.Wait();

        return task.Result;
    }

    protected override Task<string> GetBodyAsync(object model = null)
    {
        // Reads the embedded resource synchronously even on the async path.
        var template = GetTemplateContent();

        return _razorLightEngineFactory
            .GetEngine()
            .CompileRenderStringAsync(_key.ToString(), template, model);
    }

    protected override string GetTemplateContent()
    {
        if (_template == null)
            throw new ArgumentNullException(nameof(_template), "Template is not set");

        return _template.GetString();
    }

    private void Initialize(EmbeddedTemplateEmailArgs args, Guid? key)
    {
        if (args == null)
            throw new ArgumentNullException(nameof(args));

        // Checked here so a missing template fails before any message is built.
        if (args.Template == null)
            throw new NullReferenceException("Embedded resource template is not set.");

        // Without a caller key, each send gets a fresh GUID and the template is compiled again.
        if (key == null)
        {
            _key = Guid.NewGuid();
        }
        else
        {
            _key = key.Value;
        }

        _template = args.Template;
    }

    #endregion Routine methods
}
