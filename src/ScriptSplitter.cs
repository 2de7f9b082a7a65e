/*
 * Cuts script text into batches at lines holding only the word GO, in any case, and returns the
 * non-blank batches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalrivel.Utils.Data.Interfaces;

namespace Zalrivel.Utils
{
    public class ScriptSplitter : IScriptSplitter
    {
        public IList<string> SplitScript(string scriptContent)
        {
            if (string.IsNullOrWhiteSpace(scriptContent))
            {
                return new List<string>();
            }
            // Multiline lets ^ and $ match at each line break, so GO must stand alone on its line.
            var regex = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // The GO lines are dropped, and so are empty pieces, such as the one before a leading
            // GO.
            return regex.Split(scriptContent).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
        }
    }
}
