/*
 * Hands out one static HttpClient shared by every instance and caller, so connections are reused.
 */
using System.Net.Http;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class WebRequestFactory : IWebRequestFactory
{
	private static readonly HttpClient _httpClient = new HttpClient();
	public HttpClient GetWebRequest()
	{
		return _httpClient;
	}
}
