/*
 * Stores typed values in the ASP.NET Core session as JSON strings through the JSON provider. A
 * missing key reads as the type's default, and setting null removes the key.
 */
using System;
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Web.Interfaces;
using Microsoft.AspNetCore.Http;

namespace Zalrivel.Utils.Web;

public class SessionState : ISessionState
{
	private readonly HttpContext _context;
	private readonly IJsonProvider _jsonProvider;

	public SessionState(IHttpContextAccessor httpContextAccessor, IJsonProvider jsonProvider)
	{
		_context = httpContextAccessor.HttpContext;
		_jsonProvider = jsonProvider;
	}

	public T Get<T>(string key)
	{
		if (string.IsNullOrWhiteSpace(key))
		{
			throw new ArgumentNullException(nameof(key));
		}

		// Session must be configured for the request, or accessing Session throws.
		string json = _context.Session.GetString(key);
		if (json == null)
		{
			return default;
		}
		return _jsonProvider.Decode<T>(json, false);
	}

	public void Set<T>(string key, T obj)
	{
		if (string.IsNullOrWhiteSpace(key))
		{
			throw new ArgumentNullException(nameof(key));
		}

		if (obj == null)
		{
			_context.Session.Remove(key);
			return;
		}

		string json = _jsonProvider.Encode(obj, false);
		_context.Session.SetString(key, json);
	}
}
