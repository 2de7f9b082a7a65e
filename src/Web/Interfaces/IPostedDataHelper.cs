using System.Collections.Generic;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Reads typed values from the data posted with the current request.
/// </summary>
public interface IPostedDataHelper
{
	/// <summary>
	/// Copies the posted form into a dictionary of values by key.
	/// </summary>
	Dictionary<string, string[]> BuildGenericPostDataFromRequest();

	/// <summary>
	/// Missing key or unparsable text gives def; only "true"/"false" (any case) parse.
	/// </summary>
	bool GetBool(IDictionary<string, string[]> postedData, string key, bool def = false);

	IList<bool> GetBoolArray(IDictionary<string, string[]> postedData, string key, bool defElem = false);

	/// <summary>
	/// Missing, empty or out-of-range numbers give def.
	/// </summary>
	int GetInt(IDictionary<string, string[]> postedData, string key, int def = 0);

	IList<int> GetIntArray(IDictionary<string, string[]> postedData, string key, int defElem = 0);

	/// <summary>
	/// Whitespace-only values count as missing and return def.
	/// </summary>
	string GetString(IDictionary<string, string[]> postedData, string key, string def = null);

	IList<string> GetStringArray(IDictionary<string, string[]> postedData, string key, string defElem = null);

	/// <summary>
	/// Builds objects from fields posted as key.index listing indices and key[i].Prop per property.
	/// </summary>
	IList<T> GetComplexObjectList<T>(IDictionary<string, string[]> postedData, string key);
}
