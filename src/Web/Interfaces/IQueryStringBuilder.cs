using System.Collections.Generic;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Builds URLs with query strings.
/// </summary>
public interface IQueryStringBuilder
{
	/// <summary>
	/// Appends the data to the URL's query string as encoded pairs.
	/// </summary>
	string GetNewUrl(string url, IDictionary<string, string> data);
}
