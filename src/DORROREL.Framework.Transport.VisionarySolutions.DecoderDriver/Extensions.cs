namespace JallaNex;

internal static class Extensions
{
	internal static string Truncate(this string value, int maxLength)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}

		var trimmed = value.Trim();
		return trimmed.Length > maxLength ? trimmed.Substring(0, maxLength) : trimmed;
	}
}
