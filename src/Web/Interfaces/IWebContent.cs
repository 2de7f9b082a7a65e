using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Issues HTTP requests and returns the body as text.
/// </summary>
public interface IWebContent
{
	/// <summary>
	/// Sends a GET, POST, PUT or DELETE request and returns the response body.
	/// </summary>
	string GetContent(string url, string method = "GET", IDictionary<string, string> data = null, IDictionary<string, string> headers = null);

	/// <summary>
	/// Sends a GET, POST, PUT or DELETE request and returns the response body.
	/// </summary>
	Task<string> GetContentAsync(string url, string method = "GET", IDictionary<string, string> data = null, IDictionary<string, string> headers = null);
}
