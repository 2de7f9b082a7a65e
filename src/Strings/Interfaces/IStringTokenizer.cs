using System.Collections.Generic;

namespace Zalrivel.Utils.Strings.Interfaces
{
    /// <summary>Helper to handle common string tokenization operations.</summary>
    public interface IStringTokenizer
    {
        /// <summary>Splits lowercased content into tokens, keeping the whole content as a token too when it splits.</summary>
        /// <param name="content">The content to tokenize.</param>
        /// <param name="splitOnRegex">The pattern that separates tokens.</param>
        IList<string> Tokenize(string content, string splitOnRegex = "[^A-Za-z0-9]");
    }
}
