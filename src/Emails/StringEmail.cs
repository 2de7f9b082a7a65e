using System.Threading.Tasks;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.RazorEngine.Interfaces;
using Microsoft.Extensions.Logging;

namespace Zalrivel.Utils.Emails;

/// <summary>
/// The body is held in a field between Initialize and the send, so one instance should not send two
/// emails at once.
/// </summary>
public class StringEmail : EmailBase, IStringEmail
{
    private string _body;

    public StringEmail(ISmtpClientBuilder builder, ISmtpSettingsAccessor settings,
        IRazorLightEngineFactory razorLightEngineFactory, ILogger<EmailBase> logger) : base(
        builder, settings, razorLightEngineFactory, logger) 
    { 
    }

    /// <summary>
    /// Sends an email which uses a StringEmailArgs object to get the subject and body of the message.
    /// Most people won't use this class, as it is very simple.
    /// </summary>
    public void SendStringEmail(StringEmailArgs args)
    {
        args = Initialize(args);
        Send(args, null);
    }

    /// <summary>
    /// Sends an email which uses a StringEmailArgs object to get the subject and body of the message.
    /// Most people won't use this class, as it is very simple.
    /// </summary>
    public async Task SendStringEmailAsync(StringEmailArgs args)
    {
        args = Initialize(args);
        await SendAsync(args, null);
    }

    protected override string GetBody(object model = null)
    {
        return _body;
    }

    protected override Task<string> GetBodyAsync(object model = null)
    {
        return Task.FromResult(_body);
    }

    #region Routine methods

    private StringEmailArgs Initialize(StringEmailArgs args)
    {
        args = args ?? throw new System.ArgumentNullException(nameof(args));

        // A blank body is rejected here, before any message is built.
        if (string.IsNullOrWhiteSpace(args.Body))
            throw new System.ArgumentException("Invalid or missing Body");

        _body = args.Body;

        return args;
    }

    #endregion Routine methods
}
