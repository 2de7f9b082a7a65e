namespace Zalrivel.Utils.Collections;

/// <summary>
/// A generic US state object.  This object can be altered for international support.
/// </summary>
public class State
{
    #region Public Properties

    /// <summary>
    /// Plain holder with no validation of the name or the abbreviation.
    /// </summary>
    public string Name { get; set; }

    public string Abbreviation { get; set; }

    #endregion Public Properties
}
