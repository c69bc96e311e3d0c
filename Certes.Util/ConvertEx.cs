/*
 * Converts arbitrary objects to numbers, booleans, strings or XML-escaped text without throwing.
 * On failure each method returns false, 0 or an empty string.
 */
using System;
using System.Globalization;

namespace Certes.Util
{
	/// <summary>
	/// Summary description for ConvertEx.
	/// </summary>
	public class ConvertEx
	{
		/// <summary>
		/// Determines whether the specified object is numeric.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object is numeric; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsNumeric(object o)
		{
			try
			{
				// NumberStyles.Any under the current culture accepts signs, currency symbols,
				// thousands separators and exponents.
				double.Parse(o.ToString(), NumberStyles.Any);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Safes to bool.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>Object as boolean value</returns>
		public static bool SafeToBoolean(object o)
		{
			try
			{
				bool b = bool.Parse(o.ToString());

				return b;
			}
			catch (Exception)
			{
				// Text other than "true" or "false" falls back to integer conversion. So "1" and 1
				// give true, and anything else, null included, gives false.
				if (SafeToInt32(o) == 1)
					return true;
				else
					return false;
			}
		}

		public static double SafeToDouble(object o)
		{
			try
			{
				// Null input or text that cannot be parsed returns 0.
				double i = double.Parse(o.ToString(), NumberStyles.Any);

				return i;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Safes to int.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>Object as int value</returns>
		public static int SafeToInt32(object o)
		{
			try
			{
				// A new NumberFormatInfo uses invariant symbols, so "1,5" fails instead of being
				// read with a local decimal comma. Text that is not a whole number, or is out of
				// range, returns 0.
				int i = Convert.ToInt32(o, new NumberFormatInfo());

				return i;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Safes to int64.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>Object as int64 value</returns>
		public static long SafeToInt64(object o)
		{
			try
			{
				long i = Convert.ToInt64(o, new NumberFormatInfo());

				return i;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Safes to string.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>Object as string value</returns>
		public static string SafeToString(object o)
		{
			try
			{
				// Convert.ToString returns an empty string for null.
				string s = Convert.ToString(o);

				return s;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Safes to XML content.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>Object as an XML encoded string</returns>
		public static string SafeToXmlContent(object o)
		{
			try
			{
				string s = o.ToString();

				// The ampersand must be replaced first; otherwise the ampersands added by the
				// later replacements would be escaped again, and "<" would end as "&amp;lt;".
				s = s.Replace("&", "&amp;");
				s = s.Replace("\"", "&quot;");
				s = s.Replace("\'", "&apos;");
				s = s.Replace("<", "&lt;");
				s = s.Replace(">", "&gt;");

				return s;
			}
			catch 
			{ 
				return string.Empty;
			}
		}
	}

}
