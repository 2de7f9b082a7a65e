using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalrivel.Utils.Data.Interfaces;

namespace Zalrivel.Utils.Data;

public class ScriptSplitter : IScriptSplitter
{
    /// <summary>
    /// Splits a MS SQL script by GO statements.
    ///
    /// Can be used in conjunction with the .NET MS SQL connector.
    /// This method removes whitespace lines beginning with the word GO.  It ignores case.
    /// </summary>
    /// <param name="scriptContent">The SQL script to be split.</param>
    /// <returns>A list of SQL scripts split by GO.</returns>
    public IList<string> SplitScript(string scriptContent)
    {
        if (string.IsNullOrWhiteSpace(scriptContent)) return new List<string>();

        // Multiline makes ^ and $ match at each line, so only a line holding just GO (plus spaces)
        // separates batches; "GO 5" or GO followed by a comment does not.
        var regex = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        // Pieces that are blank, such as text before a leading GO, are dropped, and the other
        // pieces keep their surrounding newlines.
        return regex.Split(scriptContent).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
    }
}
