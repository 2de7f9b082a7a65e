/*
 * Provides regex-based helpers for splitting camel case, extracting words and building URL
 * segments.
 */
using Zalrivel.Utils.Strings.Interfaces;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalrivel.Utils.Strings
{
    /// <summary>Shared helper functions to handle common string functions</summary>
    public class StringHelper : IStringHelper
    {
        #region Public methods

        /// <inheritdoc />
        public string ConvertCamelCaseToSentence(string input)
        {
            input = input ?? throw new ArgumentNullException(nameof(input));
            input = input.Trim();
            // Inserts a space before each non-lowercase character followed by a lowercase letter,
            // and before each run of non-lowercase characters not followed by lowercase letters,
            // so "helloWorld" becomes "hello World"; the next line collapses any doubled spaces
            // this creates.
            var result = Regex.Replace(input, @"([^a-z]+(?![a-z]+))|([^a-z][a-z])", " $0");
            result = Regex.Replace(result, @"\s{2,}", " ");
            return result.Trim();
        }

        /// <inheritdoc />
        public string[] GetWords(string input)
        {
            var matches = Regex.Matches(input, @"\b[\w']*\b");

            // Empty matches are dropped and each word is cut at its first apostrophe, so "don't
            // stop" yields "don" and "stop".
            return matches.Cast<Match>().Where(m => !string.IsNullOrEmpty(m.Value)).Select(m => TrimSuffix(m.Value)).ToArray();
        }

        /// <inheritdoc />
        public string TransformForUrl(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return "";
            }

            text = text.Trim();

            // Each run of characters other than letters, digits, underscore and - ! $ ' ( ) = @
            // becomes one hyphen, so "Hello World & More" gives "hello-world-more".
            var result = Regex.Replace(text, @"[^\w\-\!\$\'\(\)\=\@\d_]+", "-");

            return result.ToLower();
        }

        /// <inheritdoc />
        public string TrimSuffix(string word)
        {
            var apostropheLocation = word.IndexOf('\'');
            if (apostropheLocation != -1)
            {
                word = word[0..apostropheLocation];
            }
            return word;
        }

        /// <inheritdoc />
        public string TryTrim(string stringToTrim, string def = null)
        {
            return stringToTrim == null ? def : stringToTrim.Trim();
        }

        #endregion Public methods
    }
}
