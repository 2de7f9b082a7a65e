using System.Net.Http;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Gives the HttpClient that requests are sent with.
/// </summary>
public interface IWebRequestFactory
{
	HttpClient GetWebRequest();
}
