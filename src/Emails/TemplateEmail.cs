using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.RazorEngine.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails;

/// <summary>
/// Stores the args in a field for the template lookup, so concurrent sends on one instance can
/// overwrite each other's path.
/// </summary>
public class TemplateEmail : EmailBase, ITemplateEmail
{
    private TemplateEmailArgs _args;
    private readonly IFileWrapper _fileWrapper;

    public TemplateEmail(IFileWrapper fileWrapper, ISmtpClientBuilder clientBuilder, ISmtpSettingsAccessor settingsAccessor,
        IRazorLightEngineFactory razorLightEngineFactory, ILogger<EmailBase> logger) : base(clientBuilder, settingsAccessor, razorLightEngineFactory,
        logger)
    {
        if (fileWrapper == null)
            throw new ArgumentNullException(nameof(fileWrapper));

        _fileWrapper = fileWrapper;
    }

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that comes from a source code directory.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    public void SendTemplateEmail(TemplateEmailArgs args, object model = null)
    {
        Initialize(args);
        Send(args, model);
    }

    /// <summary>
    /// Sends a template email.  This email type will use a pre-built template that comes from a source code directory.
    /// 
    /// This email class allows you to pass in a Model.  The model will be passed to a Razor engine and the resulting file will be rendered instead of the raw template.
    /// If your template is not a Razor template, and is just plain HTML, simply do not pass in a model.
    /// The tokens need to look like "Hello, @Model.Name", or you might get exceptions.
    /// </summary>
    public async Task SendTemplateEmailAsync(TemplateEmailArgs args, object model = null)
    {
        Initialize(args);
        await SendAsync(args, model);
    }

    #region Routine methods

    protected override string GetTemplateContent()
    {
        // The existence check and the read are separate calls, so a file removed between them
        // fails inside ReadAllText.
        if (!_fileWrapper.Exists(_args.TemplatePath))
            throw new ArgumentException("Could not find template at " + _args.TemplatePath);
        
        return _fileWrapper.ReadAllText(_args.TemplatePath);
    }

    protected override Task<string> GetTemplateContentAsync()
    {
        if (!_fileWrapper.Exists(_args.TemplatePath))
            throw new ArgumentException("Could not find template at " + _args.TemplatePath);
        
        return _fileWrapper.ReadAllTextAsync(_args.TemplatePath);
    }

    private void Initialize(TemplateEmailArgs args)
    {
        if (args == null)
            throw new ArgumentNullException(nameof(args));

        // Only blankness is checked here; whether the file exists is checked when the body is
        // rendered.
        if (string.IsNullOrWhiteSpace(args.TemplatePath))
            throw new ArgumentException("Missing template path");

        _args = args;
    }

    #endregion Routine methods
}
