/*
 * Reduces phone numbers to digits and formats them by digit count: 7 to 9 digits give 123-4567, 10
 * add an area code, and more than 10 add a leading country code. FormatPhone always strips first,
 * then slices fields from the right end.
 */
using Zalrivel.Utils.Strings.Interfaces;
using System.Text.RegularExpressions;

namespace Zalrivel.Utils.Strings;

public class PhoneUtils : IPhoneUtils
{
	public string FormatPhone(string phone, bool stripCountry = false)
	{
		if (string.IsNullOrWhiteSpace(phone))
		{
			return "";
		}
		string tempNumber = StripPhone(phone, stripCountry);

		// too short to format, just return the new number
		if (tempNumber.Length < 7)
		{
			return tempNumber;
		}
		// must be international
		bool international = (tempNumber.Length > 10);

		// if has area code
		bool hasArea = (tempNumber.Length >= 10);

		// Example: for 15551234567 (11 digits), firstStart is 4 and secondStart is 7, giving
		// 123-4567. The area code starts at 1, giving (555) 123-4567, and digits 0..1 add the
		// country code, giving +1 (555) 123-4567.
		int firstStart = tempNumber.Length - 7;
		int secondStart = tempNumber.Length - 4;

		string formattedPhone = tempNumber.Substring(firstStart, 3) + "-" + tempNumber.Substring(secondStart);
		if (hasArea)
		{
			int start = tempNumber.Length - 10;
			formattedPhone = "(" + tempNumber.Substring(start, 3) + ") " + formattedPhone;

			if (international && !stripCountry)
			{
				int end = tempNumber.Length - 10;
				formattedPhone = "+" + tempNumber.Substring(0, end) + " " + formattedPhone;
			}
		}

		return formattedPhone;
	}

	public string StripPhone(string phone, bool stripCountry = false)
	{
		if (string.IsNullOrWhiteSpace(phone))
		{
			return "";
		}
		string tempNumber = phone.Trim();
		tempNumber = Regex.Replace(tempNumber, @"[^0-9]", "", RegexOptions.Compiled);
		// Keeps only the last 10 digits, so FormatPhone never reaches its international branch
		// when stripCountry is set.
		if (stripCountry && tempNumber.Length > 10)
		{
			int start = tempNumber.Length - 10;
			tempNumber = tempNumber.Substring(start);
		}
		return tempNumber;
	}

}
