/*
 * Adds the file path that TemplateEmail reads its Razor template from.
 */
namespace Zalrivel.Utils.Emails;

public class TemplateEmailArgs : EmailArgs
{
    #region Public Properties

    public string TemplatePath { get; set; }

    #endregion Public Properties
}
