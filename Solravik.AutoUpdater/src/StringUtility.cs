using System;

namespace Solravik.AutoUpdater
{
	/// <summary>
	/// This class provies some handy methods for various
	/// operations on strings and data validation.
	/// </summary>
	public sealed class StringUtility
	{
		/// <summary>
		/// Private constructor - this class is not meant to be instantiated.
		/// </summary>
		private StringUtility()
		{
			
		}

		/// <summary>
		/// Determines if an input string contains a non empty value.
		/// </summary>
		/// <param name="input">The string value to test.</param>
		/// <returns>True, if the string has a non empty value in it, false otherwise.</returns>
		public static bool HasAValue(string input)
		{
			return input != null && input.Length > 0;
		}

		/// <summary>
		/// Determines if an input string contains a non empty value.
		/// String is trimmed of spaces prior to testing.
		/// </summary>
		/// <param name="input">The string value to test.</param>
		/// <returns>True, if the string has a non empty value in it, false otherwise.</returns>
		public static bool HasATrimmedValue(string input)
		{
			// Trim removes all leading and trailing whitespace, so "   " gives false here but true
			// in HasAValue.
			return input != null && input.Trim().Length > 0;
		}

		/// <summary>
		/// This method will change the first character of the string
		/// and every character that directly follows a space separator
		/// to upper case, leaving all other characters lower case.
		/// </summary>
		/// <param name="input">The string to convert.</param>
		/// <returns>The converted string.</returns>
		public static string ToSingleWordCase(string input)
		{
			bool isNextCharUpperCase = true;
			string outputString = String.Empty;

			// A null input throws here, and an empty input returns an empty string.
			foreach (char inputChar in input)
			{
				// ToUpper and ToLower follow the current culture.
				outputString += isNextCharUpperCase ?
					char.ToUpper(inputChar).ToString() :
					char.ToLower(inputChar).ToString();

				// Only SpaceSeparator characters raise the next character, so a tab or newline
				// does not; "hello wORLD" becomes "Hello World".
				isNextCharUpperCase = char.GetUnicodeCategory(inputChar) == 
					System.Globalization.UnicodeCategory.SpaceSeparator;
			}

			return outputString;
		}

	}
}
