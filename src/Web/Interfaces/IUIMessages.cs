namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// One-shot success and error messages for the user interface.
/// </summary>
public interface IUIMessages
{
	/// <summary>
	/// Gets the error message; unless peek is set, reading it clears it.
	/// </summary>
	string GetError(bool peek = false);

	/// <summary>
	/// Gets the success message; unless peek is set, reading it clears it.
	/// </summary>
	string GetSuccess(bool peek = false);

	void SetError(string message);

	void SetSuccess(string message);
}
