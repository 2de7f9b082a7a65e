using System.Collections.Generic;

namespace Zalrivel.Utils.Data.Interfaces;

/// <summary>
/// Returns an empty list for blank input and never returns null.
/// </summary>
public interface IScriptSplitter
{
    /// <summary>
    /// Splits a SQL script by GO statements.  This method removes whitespace lines beginning with the word GO.  It ignores case.
    /// </summary>
    /// <param name="scriptContent">The SQL script to be split.</param>
    /// <returns>A list of SQL scripts split by GO.</returns>
    IList<string> SplitScript(string scriptContent);
}
