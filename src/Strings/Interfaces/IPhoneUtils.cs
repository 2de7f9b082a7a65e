namespace Zalrivel.Utils.Strings.Interfaces;

/// <summary>
/// Formats and strips phone numbers.
/// </summary>
public interface IPhoneUtils
{
	/// <summary>
	/// Formats as "+C (AAA) PPP-NNNN", e.g. 14155550123 gives "+1 (415) 555-0123"; only digits are
	/// kept.
	/// </summary>
	string FormatPhone(string phone, bool stripCountry = false);

	/// <summary>
	/// Keeps only the digits of a phone number, and with stripCountry only its last ten.
	/// </summary>
	string StripPhone(string phone, bool stripCountry = false);
}
