using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// The body is sent as the literal text, and a blank body throws an ArgumentException.
/// </summary>
public interface IStringEmail
{
    /// <summary>
    /// Sends an email which uses a StringEmailArgs object to get the subject and body of the message.
    /// Most people won't use this class, as it is very simple.
    /// </summary>
    void SendStringEmail(StringEmailArgs args);

    /// <summary>
    /// Sends an email which uses a StringEmailArgs object to get the subject and body of the message.
    /// Most people won't use this class, as it is very simple.
    /// </summary>
    Task SendStringEmailAsync(StringEmailArgs args);
}
