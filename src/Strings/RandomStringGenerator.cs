/*
 * Builds random strings by picking each character independently from an allowed set, using the
 * cryptographic random number generator.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Strings.Interfaces;

namespace Zalrivel.Utils.Strings;

public class RandomStringGenerator : IRandomStringGenerator
{
	private readonly IRandomFactory _randomFactory;

	public RandomStringGenerator(IRandomFactory randomFactory)
	{
		_randomFactory = randomFactory ?? throw new ArgumentNullException(nameof(randomFactory));
	}

	public string GetRandomString(int length, string validCharacters = "0123456789abcdefghijklmnopqrstuvwxyz")
	{
		if (length <= 0)
		{
			throw new ArgumentException($"{nameof(length)} must be greater than 0");
		}
		// A set made only of whitespace is rejected too.
		if (string.IsNullOrWhiteSpace(validCharacters))
		{
			throw new ArgumentException($"{nameof(validCharacters)} must contain at least one character");
		}

		// Duplicate characters are kept, so a character listed twice is picked twice as often.
		var chars = validCharacters.ToCharArray();
		var numChar = chars.Length;
		var result = new StringBuilder(length);
		for (var i = 0; i < length; i++)
		{
			// GetInt32(n) returns 0 to n-1, so every index is in range and each array slot is
			// equally likely.
			result.Append(chars[RandomNumberGenerator.GetInt32(numChar)]);
		}
		return result.ToString();
	}
}
