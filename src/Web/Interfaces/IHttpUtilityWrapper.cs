/*
 * Declares instance counterparts of HttpUtility's encoding, decoding and query-parsing members, so
 * callers depend on an interface instead of the static class.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Instance wrapper over HttpUtility so callers can substitute it in tests.
/// </summary>
public interface IHttpUtilityWrapper
{
	string HtmlAttributeEncode(string s);

	void HtmlAttributeEncode(string s, TextWriter output);

	string HtmlDecode(string s);

	void HtmlDecode(string s, TextWriter output);

	string HtmlEncode(string s);

	string HtmlEncode(object value);

	void HtmlEncode(string s, TextWriter output);

	string JavaScriptStringEncode(string value);

	/// <summary>
	/// With addDoubleQuotes true, HttpUtility wraps the encoded result in double quotes.
	/// </summary>
	string JavaScriptStringEncode(string value, bool addDoubleQuotes);

	/// <summary>
	/// HttpUtility reads the query as UTF-8 unless the overload taking an Encoding is used.
	/// </summary>
	NameValueCollection ParseQueryString(string query);

	NameValueCollection ParseQueryString(string query, Encoding encoding);

	/// <summary>
	/// Decodes count bytes starting at offset with the given encoding.
	/// </summary>
	string UrlDecode(byte[] bytes, int offset, int count, Encoding e);

	string UrlDecode(string str);

	string UrlDecode(string str, Encoding e);

	string UrlDecode(byte[] bytes, Encoding e);

	byte[] UrlDecodeToBytes(byte[] bytes, int offset, int count);

	byte[] UrlDecodeToBytes(byte[] bytes);

	byte[] UrlDecodeToBytes(string str, Encoding e);

	byte[] UrlDecodeToBytes(string str);

	string UrlEncode(string str);

	string UrlEncode(string str, Encoding e);

	string UrlEncode(byte[] bytes);

	string UrlEncode(byte[] bytes, int offset, int count);

	byte[] UrlEncodeToBytes(string str);

	byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count);

	byte[] UrlEncodeToBytes(byte[] bytes);

	byte[] UrlEncodeToBytes(string str, Encoding e);

	/// <summary>
	/// HttpUtility's UrlPathEncode writes a space as %20, where UrlEncode writes a plus sign.
	/// </summary>
	string UrlPathEncode(string str);
}
