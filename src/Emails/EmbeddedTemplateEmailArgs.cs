/*
 * Adds the embedded resource that EmbeddedTemplateEmail requires and renders as the body template.
 */
using Zalrivel.Utils.Files.Interfaces;

namespace Zalrivel.Utils.Emails;

public class EmbeddedTemplateEmailArgs : EmailArgs
{
    #region Public Properties

    public virtual IEmbeddedResource Template { get; set; }

    #endregion Public Properties
}
