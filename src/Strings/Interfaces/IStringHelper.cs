namespace Zalrivel.Utils.Strings.Interfaces
{
    /// <summary>Shared helper functions to handle common string functions</summary>
    public interface IStringHelper
    {
        /// <summary>Converts camel case text to a sentence, i.e. "HTMLParser" gives "HTML Parser".</summary>
        string ConvertCamelCaseToSentence(string input);

        /// <summary>Gets the words of the input, each cut at its first apostrophe.</summary>
        string[] GetWords(string input);

        /// <summary>Transforms text into a lowercase URL segment, with hyphens for runs of other characters.</summary>
        string TransformForUrl(string text);

        /// <summary>Cuts a word at its first apostrophe.</summary>
        string TrimSuffix(string word);

        /// <summary>Trims the string, or gives the default when it is null.</summary>
        string TryTrim(string stringToTrim, string def = null);
    }
}
