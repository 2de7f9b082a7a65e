namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Typed get and set of values that live as long as the current request.
/// </summary>
public interface IRequestStorage
{
	T Get<T>(string key);

	void Set<T>(string key, T obj);
}
