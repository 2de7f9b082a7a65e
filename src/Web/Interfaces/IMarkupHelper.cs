namespace Zalrivel.Utils.Web.Interfaces;

/// <summary>
/// Helpers for HTML markup.
/// </summary>
public interface IMarkupHelper
{
	/// <summary>
	/// Removes the tags from HTML; null gives null.
	/// </summary>
	string StripHtml(string html);
}
