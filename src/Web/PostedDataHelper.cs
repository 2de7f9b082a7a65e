/*
 * Reads posted form fields into a name-to-values dictionary and pulls typed values back out, using
 * defaults for missing or unparsable input. Single getters use the first value of a key, and array
 * getters convert each value separately. GetComplexObjectList rebuilds objects from indexed field
 * names. Missing keys and null arrays act as empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Zalrivel.Utils.Web.Interfaces;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace Zalrivel.Utils.Web;

public class PostedDataHelper : IPostedDataHelper
{
	private readonly HttpContext _context;

	public PostedDataHelper(IHttpContextAccessor httpContextAccessor)
	{
		_context = httpContextAccessor.HttpContext;
	}

	/// <summary>
	/// Reading Request.Form needs a form content type on the request. Each key's StringValues
	/// converts to an array holding all its values.
	/// </summary>
	public Dictionary<string, string[]> BuildGenericPostDataFromRequest()
	{
		var request = _context.Request;
		var postedData = new Dictionary<string, string[]>();
		foreach (var key in request.Form.Keys)
		{
			postedData[key] = request.Form[key];
		}
		return postedData;
	}

	/// <summary>
	/// An empty or unparsable value returns def. TryParse accepts "true" or "false" in any case,
	/// but not "on" or "1".
	/// </summary>
	public bool GetBool(IDictionary<string, string[]> postedData, string key, bool def = false)
	{
		ValidateArgs(postedData, key);
		string value = GetSingleValue(postedData, key);
		bool result;
		if (!Boolean.TryParse(value, out result))
		{
			return def;
		}

		return result;
	}

	/// <summary>
	/// Unparsable elements become defElem, so the list keeps the posted length and order.
	/// </summary>
	public IList<bool> GetBoolArray(IDictionary<string, string[]> postedData, string key, bool defElem = false)
	{
		ValidateArgs(postedData, key);

		string[] values = GetArrayValue(postedData, key);
		var list = new List<bool>();
		foreach (var value in values)
		{
			bool result;
			if (!Boolean.TryParse(value, out result))
			{
				result = defElem;
			}

			list.Add(result);
		}

		return list;
	}

	/// <summary>
	/// Overflow such as "9999999999" fails TryParse and also yields def.
	/// </summary>
	public int GetInt(IDictionary<string, string[]> postedData, string key, int def = 0)
	{
		ValidateArgs(postedData, key);
		string value = GetSingleValue(postedData, key);
		int result;
		if (!Int32.TryParse(value, out result))
		{
			result = def;
		}

		return result;
	}

	public IList<int> GetIntArray(IDictionary<string, string[]> postedData, string key, int defElem = 0)
	{
		ValidateArgs(postedData, key);

		string[] values = GetArrayValue(postedData, key);
		var list = new List<int>();
		foreach (var value in values)
		{
			int result;
			if (!Int32.TryParse(value, out result))
			{
				result = defElem;
			}

			list.Add(result);
		}

		return list;
	}

	/// <summary>
	/// Blank or whitespace-only values become def; other values are returned untrimmed.
	/// </summary>
	public string GetString(IDictionary<string, string[]> postedData, string key, string def = null)
	{
		ValidateArgs(postedData, key);
		string value = GetSingleValue(postedData, key);
		if (string.IsNullOrWhiteSpace(value))
		{
			value = def;
		}
		return value;
	}

	public IList<string> GetStringArray(IDictionary<string, string[]> postedData, string key, string defElem = null)
	{
		ValidateArgs(postedData, key);

		string[] values = GetArrayValue(postedData, key);

		var list = new List<string>();
		foreach (var value in values)
		{
			string newValue = "";
			if (string.IsNullOrWhiteSpace(value))
			{
				newValue = defElem;
			}
			else
			{
				newValue = value;
			}

			list.Add(newValue);
		}
		return list;
	}

	/// <summary>
	/// Expects fields such as items.index = [0, 3] with items[0].Name and items[3].Name. One T is
	/// created per index value through its parameterless constructor, in the posted order.
	/// </summary>
	public IList<T> GetComplexObjectList<T>(IDictionary<string, string[]> postedData, string key)
	{
		ValidateArgs(postedData, key);

		var keyIndices = GetStringArray(postedData, key + ".index");
		var results = new List<T>();
		foreach (var keyIndex in keyIndices)
		{
			T obj = Activator.CreateInstance<T>();
			var objType = typeof(T);
			// DeclaredOnly skips inherited properties, so those are never filled.
			var properties = objType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			foreach (var property in properties)
			{
				string postKey = $"{key}[{keyIndex}].{property.Name}";
				string postValue = GetString(postedData, postKey);
				// Missing or blank fields leave the property at its default.
				if (postValue != null)
				{
					// Values that fail enum parsing or type conversion are skipped, leaving that
					// property unset.
					try
					{
						object actualValue = null;
						if (property.PropertyType.IsEnum)
						{
							actualValue = Enum.Parse(property.PropertyType, postValue);
						}
						else
						{
							actualValue = Convert.ChangeType(postValue, property.PropertyType);
						}
						property.SetValue(obj, actualValue);
					}
					catch
					{
					}
				}
			}
			results.Add(obj);
		}

		return results;
	}

	/// <summary>
	/// Returns an empty string, not null, for a missing key, so the parse calls fail and fall back
	/// to their defaults.
	/// </summary>
	private string GetSingleValue(IDictionary<string, string[]> postedData, string key)
	{
		var values = GetArrayValue(postedData, key);
		if (values.Length > 0)
		{
			return values[0];
		}

		return "";
	}

	private string[] GetArrayValue(IDictionary<string, string[]> postedData, string key)
	{
		if (postedData.ContainsKey(key))
		{
			var value = postedData[key];
			if (value != null)
			{
				return value;
			}
		}

		return new string[0];
	}

	/// <summary>
	/// Throws ArgumentNullException for a null dictionary or a blank key.
	/// </summary>
	private void ValidateArgs(IDictionary<string, string[]> postedData, string key)
	{
		postedData = postedData ?? throw new ArgumentNullException(nameof(postedData));
		if (string.IsNullOrWhiteSpace(key))
		{
			throw new ArgumentNullException(nameof(key));
		}
	}
}
