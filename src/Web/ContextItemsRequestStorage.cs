/*
 * Stores typed values in the current request's HttpContext.Items, so they last only for that
 * request.
 */
using Zalrivel.Utils.Web.Interfaces;
using Microsoft.AspNetCore.Http;

namespace Zalrivel.Utils.Web;

public class ContextItemsRequestStorage : IRequestStorage
{
	private readonly HttpContext _context;

	public ContextItemsRequestStorage(IHttpContextAccessor httpContextAccessor)
	{
		_context = httpContextAccessor.HttpContext;
	}

	public T Get<T>(string key)
	{
		object value = _context.Items[key];
		if (value == null)
		{
			return default;
		}
		// A stored value of another type throws InvalidCastException here.
		return (T)value;
	}

	public void Set<T>(string key, T obj)
	{
		_context.Items[key] = obj;
	}
}
