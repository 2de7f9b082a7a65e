/*
 * Instance wrapper that forwards each call unchanged to the matching static System.Web.HttpUtility
 * method, so HTML, JavaScript and URL encoding can be reached through an interface.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web;

public class HttpUtilityWrapper : IHttpUtilityWrapper
{
	/// <summary>
	/// Encodes text for use inside an HTML attribute value, for example quotes, ampersands and
	/// angle brackets.
	/// </summary>
	public string HtmlAttributeEncode(string s)
	{
		return HttpUtility.HtmlAttributeEncode(s);
	}

	/// <summary>
	/// TextWriter overloads write the encoded or decoded text to output instead of returning it.
	/// </summary>
	public void HtmlAttributeEncode(string s, TextWriter output)
	{
		HttpUtility.HtmlAttributeEncode(s, output);
	}

	public string HtmlDecode(string s)
	{
		return HttpUtility.HtmlDecode(s);
	}

	public void HtmlDecode(string s, TextWriter output)
	{
		HttpUtility.HtmlDecode(s, output);
	}

	public string HtmlEncode(string s)
	{
		return HttpUtility.HtmlEncode(s);
	}

	public string HtmlEncode(object value)
	{
		return HttpUtility.HtmlEncode(value);
	}

	public void HtmlEncode(string s, TextWriter output)
	{
		HttpUtility.HtmlEncode(s, output);
	}

	public string JavaScriptStringEncode(string value)
	{
		return HttpUtility.JavaScriptStringEncode(value);
	}

	/// <summary>
	/// When addDoubleQuotes is true, the encoded result is wrapped in double quotes.
	/// </summary>
	public string JavaScriptStringEncode(string value, bool addDoubleQuotes)
	{
		return HttpUtility.JavaScriptStringEncode(value, addDoubleQuotes);
	}

	/// <summary>
	/// Splits a query string into a name-to-values collection; a name that repeats keeps all its
	/// values.
	/// </summary>
	public NameValueCollection ParseQueryString(string query)
	{
		return HttpUtility.ParseQueryString(query);
	}

	public NameValueCollection ParseQueryString(string query, Encoding encoding)
	{
		return HttpUtility.ParseQueryString(query, encoding);
	}

	/// <summary>
	/// Decodes only count bytes, starting at offset, using the given encoding.
	/// </summary>
	public string UrlDecode(byte[] bytes, int offset, int count, Encoding e)
	{
		return HttpUtility.UrlDecode(bytes, offset, count, e);
	}

	/// <summary>
	/// Overloads without an Encoding argument decode as UTF-8. A '+' becomes a space and %xx
	/// escapes become characters.
	/// </summary>
	public string UrlDecode(string str)
	{
		return HttpUtility.UrlDecode(str);
	}

	public string UrlDecode(string str, Encoding e)
	{
		return HttpUtility.UrlDecode(str, e);
	}

	public string UrlDecode(byte[] bytes, Encoding e)
	{
		return HttpUtility.UrlDecode(bytes, e);
	}

	public byte[] UrlDecodeToBytes(byte[] bytes, int offset, int count)
	{
		return HttpUtility.UrlDecodeToBytes(bytes, offset, count);
	}

	public byte[] UrlDecodeToBytes(byte[] bytes)
	{
		return HttpUtility.UrlDecodeToBytes(bytes);
	}

	public byte[] UrlDecodeToBytes(string str, Encoding e)
	{
		return HttpUtility.UrlDecodeToBytes(str, e);
	}

	public byte[] UrlDecodeToBytes(string str)
	{
		return HttpUtility.UrlDecodeToBytes(str);
	}

	/// <summary>
	/// Spaces become '+' here; UrlPathEncode below writes them as %20 instead.
	/// </summary>
	public string UrlEncode(string str)
	{
		return HttpUtility.UrlEncode(str);
	}

	public string UrlEncode(string str, Encoding e)
	{
		return HttpUtility.UrlEncode(str, e);
	}

	public string UrlEncode(byte[] bytes)
	{
		return HttpUtility.UrlEncode(bytes);
	}

	public string UrlEncode(byte[] bytes, int offset, int count)
	{
		return HttpUtility.UrlEncode(bytes, offset, count);
	}

	/// <summary>
	/// The ToBytes variants return the encoded result as bytes rather than as a string.
	/// </summary>
	public byte[] UrlEncodeToBytes(string str)
	{
		return HttpUtility.UrlEncodeToBytes(str);
	}

	public byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count)
	{
		return HttpUtility.UrlEncodeToBytes(bytes, offset, count);
	}

	public byte[] UrlEncodeToBytes(byte[] bytes)
	{
		return HttpUtility.UrlEncodeToBytes(bytes);
	}

	public byte[] UrlEncodeToBytes(string str, Encoding e)
	{
		return HttpUtility.UrlEncodeToBytes(str, e);
	}

	/// <summary>
	/// Encodes characters such as spaces for use in a URL path and leaves path separators as they
	/// are.
	/// </summary>
	public string UrlPathEncode(string str)
	{
		return HttpUtility.UrlPathEncode(str);
	}
}
