/*
 * Sends an HTTP request and returns the response body as text, synchronously or asynchronously.
 * Both paths build the request the same way: data goes into the query string for GET or into the
 * body for POST and PUT, and headers are applied last. The factory's client then sends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class WebContent : IWebContent
{
	private readonly IWebRequestFactory _webRequestFactory;
	private readonly IQueryStringBuilder _queryStringBuilder;
	private readonly IPostDataSetter _postDataSetter;
	private readonly IHeaderSetter _headerSetter;

	/// <summary>
	/// Every dependency is required, and a null one throws at construction.
	/// </summary>
	public WebContent(IWebRequestFactory webRequestFactory, IQueryStringBuilder queryStringBuilder, IPostDataSetter postDataSetter, IHeaderSetter headerSetter)
	{
		if (webRequestFactory == null)
		{
			throw new ArgumentNullException(nameof(webRequestFactory));
		}
		if (queryStringBuilder == null)
		{
			throw new ArgumentNullException(nameof(queryStringBuilder));
		}
		if (postDataSetter == null)
		{
			throw new ArgumentNullException(nameof(postDataSetter));
		}
		if (headerSetter == null)
		{
			throw new ArgumentNullException(nameof(headerSetter));
		}

		_webRequestFactory = webRequestFactory;
		_queryStringBuilder = queryStringBuilder;
		_postDataSetter = postDataSetter;
		_headerSetter = headerSetter;
	}

	/// <summary>
	/// Error status codes do not throw; their body text is returned like any other.
	/// </summary>
	public string GetContent(string url, string method = "GET", IDictionary<string, string> data = null, IDictionary<string, string> headers = null)
	{
		HttpRequestMessage request = GetMessage(url, method, data, headers);

		// send the request and return the stream
		using (HttpResponseMessage response = _webRequestFactory.GetWebRequest().Send(request))
		{
			using (HttpContent content = response.Content)
			{
				// StreamReader detects the encoding from a byte-order mark and otherwise reads
				// UTF-8, regardless of the charset in Content-Type.
				using (StreamReader sr = new StreamReader(content.ReadAsStream()))
				{
					return sr.ReadToEnd();
				}
			}
		}
	}

	public async Task<string> GetContentAsync(string url, string method = "GET", IDictionary<string, string> data = null, IDictionary<string, string> headers = null)
	{
		HttpRequestMessage request = GetMessage(url, method, data, headers);

		// send the request and return the stream
		using (HttpResponseMessage response = await _webRequestFactory.GetWebRequest().SendAsync(request))
		{
			using (HttpContent content = response.Content)
			{
				var stream = await content.ReadAsStreamAsync();
				using (StreamReader sr = new StreamReader(stream))
				{
					return await sr.ReadToEndAsync();
				}
			}
		}
	}

	/// <summary>
	/// Only GET, POST, PUT and DELETE are mapped; any other name, such as PATCH, is sent as GET.
	/// </summary>
	private HttpMethod GetMethodFromString(string method)
	{
		if (string.IsNullOrWhiteSpace(method))
		{
			return HttpMethod.Get;
		}
		method = method.ToLower().Trim();

		switch (method)
		{
			case "post":
				return HttpMethod.Post;

			case "put":
				return HttpMethod.Put;

			case "delete":
				return HttpMethod.Delete;

			default:
				return HttpMethod.Get;
		}
	}

	/// <summary>
	/// The checks below use the trimmed upper-case name, so " post " counts as POST. new Uri(url)
	/// requires an absolute URL.
	/// </summary>
	private HttpRequestMessage GetMessage(string url, string method, IDictionary<string, string> data, IDictionary<string, string> headers)
	{
		// make local variable uppercase
		method = method.Trim().ToUpper();

		if (method == "GET")
		{
			// For GET, data goes into the query string; for DELETE it is not sent at all.
			url = _queryStringBuilder.GetNewUrl(url, data);
		}

		// build the request
		var request = new HttpRequestMessage
		{
			Method = GetMethodFromString(method),
			RequestUri = new Uri(url),
		};

		// The body must be attached before headers, so a Content-Type header finds request.Content
		// to set.
		if (method == "POST" || method == "PUT")
		{
			_postDataSetter.SetPostData(request, data);
		}

		_headerSetter.SetHeader(request, headers);
		return request;
	}
}
