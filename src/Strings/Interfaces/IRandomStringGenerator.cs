namespace Zalrivel.Utils.Strings.Interfaces;

/// <summary>
/// Builds random strings from a caller-supplied alphabet.
/// </summary>
public interface IRandomStringGenerator
{
	/// <summary>
	/// Gets a random string of the given length made of the valid characters.
	/// </summary>
	string GetRandomString(int length, string validCharacters = "0123456789abcdefghijklmnopqrstuvwxyz");
}
