/*
 * Lowercases and splits text into tokens. When the split yields more than one part, the whole
 * trimmed text is added as an extra token, so "Hello World" gives "hello", "world" and "hello
 * world". Blank parts are dropped and duplicates are kept.
 */
using Zalrivel.Utils.Strings.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalrivel.Utils.Strings
{
    /// <summary>Helper to handle common string tokenization operations.</summary>
    public class StringTokenizer : IStringTokenizer
    {
        #region Public methods

        /// <inheritdoc />
        public IList<string> Tokenize(string content, string splitOnRegex = "[^A-Za-z0-9]")
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return new List<string>();
            }

            var trimmedContent = content.Trim().ToLower();

            var parts = Regex.Split(trimmedContent, splitOnRegex).Select(x => x.Trim()).ToList();
            if (parts.Count > 1)
            {
                parts.Add(trimmedContent);
            }

            return parts.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
        }

        #endregion Public methods
    }
}
