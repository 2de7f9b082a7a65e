using System.Text.RegularExpressions;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class MarkupHelper : IMarkupHelper
{
	public string StripHtml(string html)
	{
		if (html == null)
		{
			return null;
		}

		// Lazy match removes each tag separately; Singleline lets '.' match newlines inside a tag.
		return Regex.Replace(html, "<.*?>", string.Empty, RegexOptions.Singleline);
	}
}
