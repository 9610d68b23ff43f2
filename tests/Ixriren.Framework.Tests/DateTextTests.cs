/*
 * Checks week numbering and text helpers by their results: week data for dates under the default
 * and the named week definitions, a scanner with a save point, an indenting builder, string
 * helpers, and a key-value option string. Each test builds its input inline and compares a
 * rendered value or the id of the thrown error. The tests share no state and can run in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using Ixriren.Framework.Text;
using Ixriren.Framework.Tools;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class DateTextTests
    {
        [Fact]
        public void DateToWeekGivesIsoWeeksByDefault()
        {
            // Friday 2021-01-01 lies in the week that began Monday 2020-12-28. That week holds
            // Thursday 2020-12-31, so it belongs to 2020 as week 53, and Friday is day 5.
            Assert.Equal(new WeekData(2020, 53, 5), DateHelper.DateToWeek(new DateTime(2021, 1, 1)));
            // The WeekData operators must accept a null left side: null equals null and differs
            // from a real week.
            WeekData none = null;
            Assert.True(none == null);
            Assert.True(none != DateHelper.DateToWeek(new DateTime(2021, 1, 1)));
            int year;
            // Monday 2019-12-30 starts the week that holds Thursday 2020-01-02, so the result is
            // week 1 and the out year is 2020, not the calendar year of the date.
            Assert.Equal(1, DateHelper.WeekNumber(new DateTime(2019, 12, 30), out year));
            Assert.Equal(2020, year);
        }

        [Fact]
        public void WeekNumberWithoutWeek53FoldsItIntoWeek1OfTheNextYear()
        {
            int year;
            // 2026 begins on a Thursday, so it has 53 ISO weeks and Thursday 2026-12-31 falls in
            // week 53. When the last argument is false, that week is reported as week 1 of 2027.
            Assert.Equal(1, DateHelper.WeekNumber(new DateTime(2026, 12, 31), out year, false));
            Assert.Equal(2027, year);
            Assert.Equal(53, DateHelper.WeekNumber(new DateTime(2026, 12, 31), out year, true));
            Assert.Equal(2026, year);
        }

        /// <summary>
        /// Each row uses a key of WellKnownWeekNumberParameters. For example, under
        /// WeekDefSun1stJan, Sunday 2021-12-26 opens the week that holds January 1, so it is 2022
        /// week 1 day 1. Under WeekDefUKTaxWeeks the year starts on 2020-04-06; 2021-04-05 is 364
        /// days later, past 52 full weeks, so it is week 53 day 1 of 2020.
        /// </summary>
        [Theory]
        [InlineData("WeekDefMon4thJan", "2019-12-29", 2019, 52, 7)]
        [InlineData("WeekDefMon4thJan", "2018-12-31", 2019, 1, 1)]
        [InlineData("WeekDefMon4thJan", "2016-01-03", 2015, 53, 7)]
        [InlineData("WeekDefMon4thJan", "2020-06-15", 2020, 25, 1)]
        [InlineData("WeekDefSun1stJan", "2021-12-25", 2021, 52, 7)]
        [InlineData("WeekDefSun1stJan", "2021-12-26", 2022, 1, 1)]
        [InlineData("WeekDefSun1stJan", "2022-01-01", 2022, 1, 7)]
        [InlineData("WeekDefMon7thJan", "2021-01-03", 2020, 52, 7)]
        [InlineData("WeekDefMon7thJan", "2021-01-04", 2021, 1, 1)]
        [InlineData("WeekDefSat4thJan", "2021-01-01", 2020, 52, 7)]
        [InlineData("WeekDefUKTaxWeeks", "2020-04-06", 2020, 1, 1)]
        [InlineData("WeekDefUKTaxWeeks", "2020-04-20", 2020, 3, 1)]
        [InlineData("WeekDefUKTaxWeeks", "2021-04-05", 2020, 53, 1)]
        public void WeekDefinitionsAcrossYearBoundaries(string definition, string date, int year, int week, int day)
        {
            var parameters = DateHelper.WellKnownWeekNumberParameters[definition];
            var data = DateHelper.DateToWeek(DateTime.Parse(date, CultureInfo.InvariantCulture), parameters);
            // The rendered form holds year, week and day together, so one comparison checks all
            // three fields.
            Assert.Equal(string.Format("y{0} w{1} d{2}", year, week, day), data.ToString());
        }

        [Fact]
        public void TextScannerReadsTokens()
        {
            var scanner = new TextScanner("  key = value;next");
            scanner.SkipWhiteSpace();
            // Until stops before the delimiter and keeps the blank in front of it. The = is left
            // for Getch to consume.
            Assert.Equal("key ", scanner.Until('='));
            scanner.Getch('=');
            // The save point is just after =, so RestorePoint returns to the blank before value,
            // and Peek(1) looks one character further without moving.
            scanner.SavePoint();
            scanner.Skip(char.IsWhiteSpace);
            Assert.Equal("value", scanner.Until(c => c == ';'));
            scanner.RestorePoint();
            Assert.Equal(' ', scanner.Peek());
            Assert.Equal('v', scanner.Peek(1));
            // Seven characters are skipped (the blank, value and the semicolon), which leaves the
            // position at n.
            scanner.Skip(7);
            // No semicolon is left, so Until reads to the end of the text and the scanner reaches
            // end of file.
            Assert.Equal("next", scanner.Until(';'));
            Assert.True(scanner.Eof());
            // Peeking past the end gives the NUL character, while Getch at the end throws.
            Assert.Equal('\0', scanner.Peek(1));
            Assert.Throws<InvalidOperationException>(() => scanner.Getch());
            scanner.Reset();
            // After Reset the first character is a blank, so a Getch that expects x throws.
            Assert.Throws<InvalidOperationException>(() => scanner.Getch('x'));

            Assert.Equal("textToScan", Assert.Throws<ArgumentNullException>(() => new TextScanner((string)null)).ParamName);
            Assert.Equal("textToScan", Assert.Throws<ArgumentNullException>(() => new TextScanner((char[])null)).ParamName);
        }

        [Fact]
        public void IndentedStringBuilderIndentsLines()
        {
            var builder = new IndentedStringBuilder { IndentChars = "  " };
            // Each call returns the builder. IndentChars is added once per level, so two levels
            // give four spaces. The second Unindent after c finds level zero and leaves it there
            // without throwing.
            builder.AppendLine("a").Indent().Indent().AppendLineFormat(CultureInfo.InvariantCulture, "{0:0.0}", 1.5).Unindent().AppendLine("c").Unindent().Unindent().AppendLine("d");
            // The empty last part stands for the line break that the final AppendLine writes after
            // d.
            Assert.Equal(string.Join(Environment.NewLine, "a", "    1.5", "  c", "d", ""), builder.ToString());
        }

        [Fact]
        public void StringExtensionCutsCountsAndUnformats()
        {
            Assert.Equal("b::c", "a::b::c".SubstringAfter("::"));
            Assert.Equal("a", "a::b::c".SubstringBefore("::"));
            Assert.Equal("", "abc".SubstringAfter('x'));
            // Matches do not overlap: aaaa holds aa at 0 and 2, which gives 2, not 3.
            Assert.Equal(2, "aaaa".Count("aa"));
            Assert.Equal(new[] { "a", "b" }, "a,,b".Split(',', StringSplitOptions.RemoveEmptyEntries));
            // Unformat reverses the pattern: {0} captures 12, and the doubled braces are literal
            // braces around {1}, so x y comes back without them.
            Assert.Equal(new[] { "12", "x y" }, "Item 12 is {x y}".Unformat("Item {0} is {{{1}}}"));
            Assert.Throws<FormatException>(() => "Other".Unformat("Item {0}").ToList());
            Assert.Equal("00FF10", new byte[] { 0, 255, 16 }.BinaryToHex());
            Assert.Equal("é!", "é!".GetBytes().GetString());
            // The text is cut at the first NUL character.
            Assert.Equal("ab", "ab\0cd".FixUnmanaged());
        }

        [Fact]
        public void OptionStringBuilderReadsAndWritesOptions()
        {
            var options = new OptionStringBuilder("Server=host;Port=81");
            // Option names match regardless of case, and the value is converted to the requested
            // type.
            Assert.Equal(81, options.GetOption<int>("port"));
            // Blanks around the requested name are ignored, as well as case.
            Assert.True(options.OptionExists(" SERVER "));
            options.SetOption("Debug", true);
            options.RemoveOption("Server");
            // Removing an entry keeps the order of the others, a new option is appended at the
            // end, and a bool is written as True.
            Assert.Equal("Port=81;Debug=True", options.ToString());
            Assert.True(new OptionStringBuilder(options.ToString()).GetOption<bool>("debug"));

            int missing;
            Assert.False(options.TryGetOption("none", out missing));
            Assert.Equal("CBP50132", Assert.Throws<CbpException>(() => options.GetOption<int>("none")).CbpErrorId);
            // An entry without = makes the whole string fail to parse.
            Assert.Equal("CBP50115", Assert.Throws<CbpException>(() => new OptionStringBuilder("a=1;b")).CbpErrorId);
            Assert.Equal("CBP50116", Assert.Throws<CbpException>(() => options.SetOption("", 1)).CbpErrorId);
            // A byte array and a decimal are both refused as values, with the same error id.
            Assert.Equal("CBP50122", Assert.Throws<CbpException>(() => options.SetOption("Key", new byte[] { 1 })).CbpErrorId);
            Assert.Equal("CBP50122", Assert.Throws<CbpException>(() => options.SetOption("Key", 1.5m)).CbpErrorId);
        }
    }
}
