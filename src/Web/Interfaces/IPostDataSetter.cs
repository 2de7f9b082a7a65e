using System.Collections.Generic;
using System.Net.Http;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Sets the body of an outgoing request.
/// </summary>
public interface IPostDataSetter
{
	/// <summary>
	/// Sends the data form-urlencoded, or the value of the "" key as the raw body.
	/// </summary>
	void SetPostData(HttpRequestMessage request, IDictionary<string, string> data);
}
