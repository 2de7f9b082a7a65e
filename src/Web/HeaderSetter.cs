/*
 * Copies a header dictionary onto an outgoing request, routing Content-Type to the content
 * headers, where HttpRequestMessage keeps it.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class HeaderSetter : IHeaderSetter
{
	public void SetHeader(HttpRequestMessage request, IDictionary<string, string> headers)
	{
		if (headers == null)
		{
			return;
		}

		foreach (KeyValuePair<string, string> header in headers)
		{
			// The match ignores case and surrounding spaces, and it needs request.Content to
			// exist.
			if (header.Key.Trim().ToLower() == "content-type")
			{
				request.Content.Headers.ContentType = new MediaTypeHeaderValue(header.Value);
				continue;
			}
			request.Headers.Add(header.Key, header.Value);
		}
	}
}
