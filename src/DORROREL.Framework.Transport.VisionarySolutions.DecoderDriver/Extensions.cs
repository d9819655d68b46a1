/*
 * Helpers for the decoder driver. Truncate trims text and then cuts it to a maximum length. Read
 * and ReadEnum take one value from a parsed reply group and keep the current value when the key is
 * missing or does not parse.
 */
namespace JallaNex;

internal static class Extensions
{
	/// <summary>
	/// Null or empty text comes back unchanged, and whitespace-only text becomes empty; "  abcd "
	/// with a maxLength of 2 gives "ab".
	/// </summary>
	internal static string Truncate(this string value, int maxLength)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}

		var trimmed = value.Trim();
		return trimmed.Length > maxLength ? trimmed.Substring(0, maxLength) : trimmed;
	}

	internal static T Read<T>(this IReadOnlyDictionary<string, string> data, string key, T current) where T : IParsable<T>
	{
		return data.TryGetValue(key, out var value) && T.TryParse(value, null, out var parsed) ? parsed : current;
	}

	internal static T ReadEnum<T>(this IReadOnlyDictionary<string, string> data, string key, T current) where T : struct, Enum
	{
		// Matching ignores case, so a lowercase value from the device still parses.
		return data.TryGetValue(key, out var value) && Enum.TryParse<T>(value, true, out var parsed) ? parsed : current;
	}
}
