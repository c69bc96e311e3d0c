/*
 * Exercises the utility classes: command line parsing, lenient conversions that fall back to
 * defaults, the double and date comparers, and the operating system description.
 */
using System;
using Certes.AuctionIntelligence.Common;
using Certes.Util;
using Xunit;

// Mono's Windows Forms keeps to one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Certes.Tests
{
	public class UtilTests
	{
		[Fact]
		public void CommandLineArgumentsParsesSwitchesAndValues()
		{
			// Keys match without regard to case, and a later switch does not replace an earlier
			// one, so "a" stays True. A bare switch becomes True, and a following word that is not
			// a switch becomes its value. Quotes are stripped, and only the first colon splits the
			// name from the value. The leading word without a switch is ignored, which leaves six
			// keys.
			CommandLineArguments args = new CommandLineArguments(new[] {
				"stray", "-a", "--b", "next value", "/c=\"quoted\"", "-name:'x:y'", "-a=again", "-dir", "C:\\temp", "-Last" });
			Assert.Equal("True", args["a"]);
			Assert.Equal("next value", args["B"]);
			Assert.Equal("quoted", args["c"]);
			Assert.Equal("x:y", args["name"]);
			Assert.Equal("C:\\temp", args["dir"]);
			Assert.Equal("True", args["last"]);
			Assert.Null(args["stray"]);
			Assert.Equal(6, args.Count);
		}

		[Fact]
		public void ConvertExConvertsOrFallsBack()
		{
			// Thousands separators, a sign and an exponent still count as numeric, while null does
			// not.
			Assert.True(ConvertEx.IsNumeric("-1,234.5e2"));
			Assert.False(ConvertEx.IsNumeric("abc"));
			Assert.False(ConvertEx.IsNumeric(null));
			Assert.True(ConvertEx.SafeToBoolean("True"));
			Assert.True(ConvertEx.SafeToBoolean("1"));
			// Only "True" and "1" convert to true here; "2" and null both give false.
			Assert.False(ConvertEx.SafeToBoolean("2"));
			Assert.False(ConvertEx.SafeToBoolean(null));
			Assert.Equal(2.5, ConvertEx.SafeToDouble("2.5"));
			Assert.Equal(0, ConvertEx.SafeToDouble(null));
			Assert.Equal(42, ConvertEx.SafeToInt32("42"));
			// "1,5" does not convert to Int32 and gives 0 instead of throwing.
			Assert.Equal(0, ConvertEx.SafeToInt32("1,5"));
			Assert.Equal(9000000000L, ConvertEx.SafeToInt64("9000000000"));
			Assert.Equal(0, ConvertEx.SafeToInt64("x"));
			Assert.Equal("", ConvertEx.SafeToString(null));
			// All five XML special characters are escaped, and null becomes an empty string.
			Assert.Equal("&lt;a href=&quot;x&quot;&gt;&amp;&apos;", ConvertEx.SafeToXmlContent("<a href=\"x\">&'"));
			Assert.Equal("", ConvertEx.SafeToXmlContent(null));
		}

		[Fact]
		public void ComparersOrderValuesAndRejectOthers()
		{
			// Each comparer accepts strings or typed values on either side. A string that cannot
			// be parsed throws ArgumentException, while null sorts below a date just after
			// DateTime.MinValue.
			Assert.True(new DoubleComparer().Compare("10", 9) > 0);
			Assert.Equal(0, new DoubleComparer().Compare("2.5", 2.5));
			Assert.Throws<ArgumentException>(() => new DoubleComparer().Compare("x", 1));
			Assert.True(new DateTimeComparer().Compare("2026-2-1", "2026-12-24") < 0);
			Assert.True(new DateTimeComparer().Compare(null, DateTime.MinValue.AddDays(1)) < 0);
			Assert.Throws<ArgumentException>(() => new DateTimeComparer().Compare("x", DateTime.Now));
		}

		[Fact]
		public void OperatingSystemExNamesUnmatchedSystemUninitialized()
		{
			// A new object has matched no system, so OS reads Unknown and every Is flag is false,
			// while GetVersionInfo still returns the running version.
			OperatingSystemEx os = new OperatingSystemEx();
			Assert.Equal("Unknown", os.OS);
			Assert.False(os.IsWin9x || os.IsWinNT || os.IsWin2K || os.IsWinXP || os.IsWin2003);
			Assert.Equal(Environment.OSVersion.Version, os.GetVersionInfo());
			Assert.Equal('●', CommonConstants.TEXT_PASSWORD_CHAR);
		}
	}
}
