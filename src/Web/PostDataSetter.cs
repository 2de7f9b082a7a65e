/*
 * Sets a request body from a dictionary: a value under the empty key is sent alone as raw text,
 * otherwise all pairs are form-URL-encoded.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class PostDataSetter : IPostDataSetter
{
	public void SetPostData(HttpRequestMessage request, IDictionary<string, string> data)
	{
		if (data == null)
		{
			return;
		}

		if (data.ContainsKey(""))
		{
			request.Content = new StringContent(data[""]);
		}
		else
		{
			request.Content = new FormUrlEncodedContent(data);
		}
	}
}
