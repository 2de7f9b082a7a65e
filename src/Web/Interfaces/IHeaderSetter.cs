using System.Collections.Generic;
using System.Net.Http;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Sets headers on an outgoing request.
/// </summary>
public interface IHeaderSetter
{
	/// <summary>
	/// Adds the headers to the request; Content-Type goes on the request's content.
	/// </summary>
	void SetHeader(HttpRequestMessage request, IDictionary<string, string> headers);
}
