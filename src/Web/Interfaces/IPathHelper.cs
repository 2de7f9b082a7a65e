using System;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// URL and path helpers for the current request.
/// </summary>
public interface IPathHelper
{
	/// <summary>
	/// Decodes a return URL made by GenerateReturnUrl; a blank or bad value gives def.
	/// </summary>
	string DecodeReturnUrl(string encodedUrl, string def = "/");

	/// <summary>
	/// Encodes a URL so it can travel as a return URL.
	/// </summary>
	string GenerateReturnUrl(string url);

	/// <summary>
	/// Gets the current path and query string.
	/// </summary>
	string GetCurrentUrl();

	string GetCurrentUrlWithoutQueryString();

	/// <summary>
	/// Gets the scheme and host, i.e. "https://example.com".
	/// </summary>
	string GetProtocolAndDomain();

	/// <summary>
	/// Gets the current query string without the excluded keys.
	/// </summary>
	string GetQueryString(params string[] exclude);

	/// <summary>
	/// Gets the current path without the application's path base.
	/// </summary>
	string GetRelativeUrl();

	Uri GetUri();

	/// <summary>
	/// True when the path is the current relative URL.
	/// </summary>
	bool IsRelativeUrl(string path);

	/// <summary>
	/// Maps a virtual path such as "~/img/a.png" to a file path under the content root.
	/// </summary>
	string MapPath(string path);

	/// <summary>
	/// Resolves a "~/" URL against the application's path base.
	/// </summary>
	string ToAbsolute(string url);
}
