/*
 * Keeps one pending success message and one pending error message in session state. Reading a
 * message clears it unless peek is true, so each message is shown once.
 */
using System;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class SessionUIMessages : IUIMessages
{
	public const string SuccessKey = "Zalrivel.Utils.Web." + nameof(SessionUIMessages) + "." + "Success";
	public const string ErrorKey   = "Zalrivel.Utils.Web." + nameof(SessionUIMessages) + "." + "Error";

	private readonly ISessionState _session;

	public SessionUIMessages(ISessionState session)
	{
		_session = session ?? throw new ArgumentNullException(nameof(session));
	}

	public string GetError(bool peek = false)
	{
		return GetMessage(ErrorKey, peek);
	}

	public string GetSuccess(bool peek = false)
	{
		return GetMessage(SuccessKey, peek);
	}

	public void SetError(string message)
	{
		_session.Set<string>(ErrorKey, message);
	}

	public void SetSuccess(string message)
	{
		_session.Set<string>(SuccessKey, message);
	}

	private string GetMessage(string key, bool peek)
	{
		string result = _session.Get<string>(key);
		if (!peek)
		{
			// Clearing stores an empty string rather than removing the key, so later reads return
			// "" instead of null.
			_session.Set<string>(key, "");
		}
		return result;
	}
}
