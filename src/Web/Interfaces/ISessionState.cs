namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Typed get and set of values kept in the current user's session.
/// </summary>
public interface ISessionState
{
	T Get<T>(string key);

	/// <summary>
	/// Stores the value; null removes the key.
	/// </summary>
	void Set<T>(string key, T obj);
}
