/*
 * Performs a regex replace whose replacement text comes from an async function, awaited once per
 * match in order.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Strings;

public static class AsyncRegexReplace
{
	public static async Task<string> ReplaceAsync(this Regex regex, string input, System.Func<Match, Task<string>> replacementFn)
	{
		var sb = new StringBuilder();
		var lastIndex = 0;

		foreach (Match match in regex.Matches(input))
		{
			sb.Append(input, lastIndex, match.Index - lastIndex)
				.Append(await replacementFn(match).ConfigureAwait(false));

			lastIndex = match.Index + match.Length;
		}

		// Appends the text after the last match, or the whole input if nothing matched.
		sb.Append(input, lastIndex, input.Length - lastIndex);

		return sb.ToString();
	}
}
