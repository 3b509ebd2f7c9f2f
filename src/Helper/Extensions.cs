/*
 * Maps phone-type labels to numeric string codes and back through one string extension method.
 */
using System.Security.Cryptography;
using System.Windows;

using AccountApplication.Model;

namespace AccountApplication.Helper
{
	public static class Extensions
	{
		/// <summary>
		/// With reverse true, codes "1" to "6" become their labels and any other input becomes
		/// "other"; with reverse false, labels become codes and anything unknown becomes "7", which
		/// maps back to "other".
		/// </summary>
		public static string PhoneTypeConverter(this string input, bool reverse)
		{
			if (reverse)
				switch (input)
				{
					case "1": return "main";
					case "2": return "switchboard";
					case "3": return "bookkeeper";
					case "4": return "controller";
					case "5": return "direct";
					case "6": return "investor-relations";
					default: return "other";
				}
			else
				switch (input)
				{
					case "main": return "1";
					case "switchboard": return "2";
					case "bookkeeper": return "3";
					case "controller": return "4";
					case "direct": return "5";
					case "investor-relations": return "6";
					default: return "7";
				}
		}
	}
}
