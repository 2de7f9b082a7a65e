/*
 * Appends dictionary pairs to a URL as URL-encoded query parameters, starting with '?' or '&'
 * depending on whether the URL already has a query.
 */
using System.Collections.Generic;
using System.Web;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class QueryStringBuilder : IQueryStringBuilder
{
	public string GetNewUrl(string url, IDictionary<string, string> data)
	{
		// nothing to add
		if (data == null)
		{
			return url;
		}

		bool first = true;
		foreach (var pair in data)
		{
			if (first)
			{
				// Example: "/a?x=1" with {y: "b c"} gives "/a?x=1&y=b+c".
				if (url.Contains("?"))
				{
					url += "&";
				}
				else
				{
					url += "?";
				}
				first = false;
			}
			else
			{
				url += "&";
			}
			url += HttpUtility.UrlEncode(pair.Key) + "=" + HttpUtility.UrlEncode(pair.Value);
		}
		return url;
	}
}
