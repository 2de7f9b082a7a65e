/*
 * Adds the literal body text that StringEmail sends, which must be non-blank.
 */
namespace Zalrivel.Utils.Emails;

public class StringEmailArgs : EmailArgs
{
    #region Public Properties

    public virtual string Body { get; set; }

    #endregion Public Properties
}
