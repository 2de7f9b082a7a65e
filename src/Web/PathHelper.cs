/*
 * Answers questions about the current request's URL and the site's files. It rebuilds the request
 * URI from scheme, host, port, path base, path and query, and derives path forms and filtered
 * query strings from it. It resolves app-relative paths with MVC's UrlHelper, maps site paths onto
 * the content root, and Base64-encodes return URLs. The HttpContext is read once, in the
 * constructor.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.Web.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Routing;

namespace Zalrivel.Utils.Web;

public class PathHelper : IPathHelper
{
	private readonly IWebHostEnvironment _webHostEnvironment;
	private readonly IPathWrapper _pathWrapper;
	private readonly HttpContext _httpContext;

	public PathHelper(IWebHostEnvironment webHostEnvironment, IHttpContextAccessor httpContextAccessor, IPathWrapper pathWrapper)
	{
		_webHostEnvironment = webHostEnvironment;
		_pathWrapper = pathWrapper;
		_httpContext = httpContextAccessor.HttpContext;
	}

	/// <summary>
	/// Returns def when the input is blank or not valid Base64, so a malformed value falls back to
	/// the default.
	/// </summary>
	public string DecodeReturnUrl(string encodedUrl, string def = "/")
	{
		if (string.IsNullOrWhiteSpace(encodedUrl))
		{
			return def;
		}

		try
		{
			byte[] bytes = Convert.FromBase64String(encodedUrl);
			return Encoding.UTF8.GetString(bytes);
		}
		catch
		{
		}

		return def;
	}

	/// <summary>
	/// Base64 of the UTF-8 bytes, reversed by DecodeReturnUrl. The output may contain '+', '/' and
	/// '='.
	/// </summary>
	public string GenerateReturnUrl(string url)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(url);
		return Convert.ToBase64String(bytes);
	}

	public string GetCurrentUrl()
	{
		return GetUri().PathAndQuery;
	}

	public string GetCurrentUrlWithoutQueryString()
	{
		return GetUri().AbsolutePath;
	}

	public string GetProtocolAndDomain()
	{
		return $"{_httpContext.Request.Scheme}://{GetUri().Host}";
	}

	/// <summary>
	/// Keys are excluded case-insensitively. Values are URL-encoded but keys are appended as they
	/// are, and several values for one key are joined by the StringValues string conversion.
	/// Example: with exclude "Page", ?page=2&amp;q=a b gives "q=a+b".
	/// </summary>
	public string GetQueryString(params string[] exclude)
	{
		var lcExclude = exclude.Select(x => x.ToLower()).ToList();
		var keys = _httpContext.Request.Query.Keys.Where(x => !lcExclude.Contains(x.ToLower())).ToList();

		StringBuilder sb = new StringBuilder();
		bool first = true;
		foreach (var key in keys)
		{
			if (!first)
			{
				sb.Append("&");
			}
			sb.Append(key);
			sb.Append("=");
			sb.Append(HttpUtility.UrlEncode((string)_httpContext.Request.Query[key]));
			if (first)
			{
				first = false;
			}
		}
		return sb.ToString();
	}

	public string GetRelativeUrl()
	{
		var path = GetCurrentUrlWithoutQueryString();
		// An empty route context is enough for UrlHelper.Content, which only needs the request's
		// path base.
		var urlHelper = new UrlHelper(new ActionContext(_httpContext, new Microsoft.AspNetCore.Routing.RouteData(), new ActionDescriptor()));
		string mainPath = urlHelper.Content("~");

		// Content("~") gives the application's base path, or "" when the site runs at the root.
		if (mainPath == "")
		{
			return path;
		}

		// The base is stripped only where the path starts with it.
		if (path.StartsWith(mainPath))
		{
			return path.Remove(0, mainPath.Length);
		}

		return path;
	}

	public Uri GetUri()
	{
		var uri = new UriBuilder()
		{
			Scheme = _httpContext.Request.Scheme,
			Host = _httpContext.Request.Host.Host,
			Port = _httpContext.Request.Host.Port ?? -1,
			Path = _httpContext.Request.PathBase + _httpContext.Request.Path,
			Query = _httpContext.Request.QueryString.ToUriComponent(),
		}.Uri;
		return uri;
	}

	public bool IsRelativeUrl(string path)
	{
		if (path == null)
		{
			return false;
		}

		// Compares case-insensitively with the current relative URL, so this tells whether path
		// names the current page.
		return GetRelativeUrl().ToLower() == path.ToLower();
	}

	public string MapPath(string path)
	{
		if (string.IsNullOrWhiteSpace(path))
		{
			throw new ArgumentNullException(nameof(path));
		}
		// Only one leading '~' and then one leading '/' are removed before combining. Example:
		// "~/img/a.png" becomes ContentRootPath joined with img/a.png, using the platform
		// separator.
		if (path.StartsWith('~'))
		{
			path = path.Remove(0, 1);
		}
		if (path.StartsWith('/'))
		{
			path = path.Remove(0, 1);
		}
		path = path.Replace('/', _pathWrapper.DirectorySeparatorChar);
		string fullPath = _pathWrapper.Combine(_webHostEnvironment.ContentRootPath, path);
		return fullPath;

	}

	public string ToAbsolute(string url)
	{
		// Resolves "~/" paths against the path base.
		var urlHelper = new UrlHelper(new ActionContext(_httpContext, new Microsoft.AspNetCore.Routing.RouteData(), new ActionDescriptor()));
		string value = urlHelper.Content(url);
		// An empty result, from "~" with no path base, becomes "/".
		if (value == "")
		{
			value = "/";
		}
		return value;
	}
}
