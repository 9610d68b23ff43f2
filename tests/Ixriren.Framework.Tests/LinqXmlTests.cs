/*
 * Checks the LINQ, expression and XML helpers. It covers paging and outer joins over enumerables
 * and queryables, composing predicate expressions, schema validation with error positions, typed
 * XPath and attribute reads, an XSL include resolved from embedded resources, and XML
 * serialization of a dictionary. Write puts each schema test document in a GUID-named temporary
 * file, and that test deletes the files in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Ixriren.Framework.Collections.Generic;
using Ixriren.Framework.Linq;
using Ixriren.Framework.Linq.Expressions;
using Ixriren.Framework.Xml;
using Ixriren.Framework.Xml.Linq;
using Ixriren.Framework.Xml.XPath;
using Ixriren.Framework.Xml.Xsl;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class LinqXmlTests
    {
        [Fact]
        public void PaginateCutsPagesAndJoinsKeepUnmatchedSides()
        {
            // Seven items in pages of three give pages 0, 1 and 2, holding 3, 3 and 1 items.
            var pages = Enumerable.Range(1, 7).Paginate(3).ToList();
            Assert.Equal(new[] { 0, 1, 2 }, pages.Select(p => p.PageNumber));
            Assert.Equal(new[] { 7 }, pages[2]);
            Assert.Empty(new int[0].Paginate(3));
            // A page size of zero is refused. ToList forces the enumeration so that the error is
            // raised inside the assertion.
            Assert.Throws<ArgumentOutOfRangeException>(() => new[] { 1 }.Paginate(0).ToList());

            var left = new[] { 1, 2 };
            var right = new[] { "2", "3" };
            // Left keys are the ints, and right keys are parsed from the strings. 1 has no match
            // and pairs with null, which gives 1-.
            Assert.Equal(new[] { "1-", "2-2" }, left.LeftJoin(right, l => l, int.Parse, (l, r) => l + "-" + r));
            // An unmatched right row gets the default left value 0, so 3 gives 0-3.
            Assert.Equal(new[] { "2-2", "0-3" }, left.RightJoin(right, l => l, int.Parse, (l, r) => l + "-" + r));
            // The full join gives the left rows in order with their matches, followed by the right
            // rows that had no match.
            Assert.Equal(new[] { "1-", "2-2", "0-3" }, left.FullJoin(right, l => l, int.Parse, (l, r) => l + "-" + r));
            Assert.Equal(new[] { "1-", "2-2", "0-3" }, left.AsQueryable().FullJoin(right.AsQueryable(), l => l, r => int.Parse(r), (l, r) => l + "-" + r));
            // A repeated key keeps its equal rows, and a result without value equality is not doubled.
            var repeated = new[] { 1, 2, 2 };
            Assert.Equal(new[] { "1-", "2-2", "2-2", "0-3" }, repeated.FullJoin(right, l => l, int.Parse, (l, r) => l + "-" + r));
            Assert.Equal(4, repeated.AsQueryable().FullJoin(right.AsQueryable(), l => l, r => int.Parse(r), (l, r) => new object[] { l, r }).Count());
        }

        [Fact]
        public void QueryableFiltersComposeExpressions()
        {
            var numbers = Enumerable.Range(1, 10).AsQueryable();
            Expression<Func<int, bool>> even = n => n % 2 == 0;
            Expression<Func<int, bool>> small = x => x < 5;

            // And combines the two bodies even though their parameters are named n and x. Only 2
            // and 4 are both even and below 5.
            Assert.Equal(new[] { 2, 4 }, numbers.Where(even.And(small)));
            Assert.Equal(new[] { 1, 2, 3, 4, 6, 8, 10 }, numbers.Where(even.Or(small)));
            Assert.Equal(new[] { 2, 4 }, numbers.WhereAll(new[] { even, small }));
            // A number is kept when any value passes the predicate. Multiples of 3 give 3, 6 and
            // 9, and multiples of 5 give 10, because 5 is excluded.
            Assert.Equal(new[] { 3, 6, 9, 10 }, numbers.WhereAny(new[] { 3, 5 }, (n, d) => n % d == 0 && n != 5));
            // Every value must pass: only 10 divides by both 2 and 5.
            Assert.Equal(new[] { 10 }, numbers.WhereAll(new[] { 2, 5 }, (n, d) => n % d == 0));
            // The selector is applied before matching: n + 1 equals 3 or 8 for n = 2 and 7.
            Assert.Equal(new[] { 2, 7 }, numbers.WhereIn(n => n + 1, 3, 8));
            // Integer division maps 1 to 3 to 0, 4 to 7 to 1 and 8 to 10 to 2, so only 1, 2 and 3
            // are kept.
            Assert.Equal(new[] { 1, 2, 3 }, numbers.WhereNotIn(n => n / 4, 1, 2));

            // An empty list of predicates or values is refused with an error, instead of matching
            // everything or nothing.
            Assert.Equal("CBP50120", Assert.Throws<CbpException>(() => numbers.WhereAny(new Expression<Func<int, bool>>[0])).CbpErrorId);
            Assert.Equal("CBP50119", Assert.Throws<CbpException>(() => numbers.WhereAll(new int[0], (n, d) => n == d)).CbpErrorId);
        }

        private static string Write(string name, string text)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void SchemaValidatorReportsDocumentErrorsWhereTheyAre()
        {
            // The schema allows only int values in n. The newlines put the invalid element on a
            // known line.
            var xsd = Write(".xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>\n<xs:element name='root'><xs:complexType><xs:sequence>\n<xs:element name='n' type='xs:int' maxOccurs='unbounded'/>\n</xs:sequence></xs:complexType></xs:element></xs:schema>");
            var good = Write(".xml", "<root><n>1</n></root>");
            var bad = Write(".xml", "<root>\n<n>1</n>\n   <n>x</n></root>");
            var broken = Write(".xml", "<root><n>1</n>");
            try
            {
                Assert.False(XmlSchemaValidator.Check(xsd, good).HasErrors);

                var result = XmlSchemaValidator.Check(xsd, bad);
                Assert.True(result.HasErrors);
                var error = Assert.Single(result.Errors);
                Assert.Equal("XML", error.Target);
                Assert.Equal(3, error.LineNumber);
                Assert.True(error.LinePosition > 1);

                // A document that is not well formed is reported as an XML error, not thrown,
                // while a missing file throws.
                Assert.Equal("XML", Assert.Single(XmlSchemaValidator.Check(xsd, broken).Errors).Target);
                Assert.Equal("CBP50114", Assert.Throws<CbpException>(() => XmlSchemaValidator.Check(xsd, bad + ".none")).CbpErrorId);
            }
            finally
            {
                foreach (var file in new[] { xsd, good, bad, broken })
                    File.Delete(file);
            }
        }

        public enum Color
        {
            Red,
            Blue
        }

        [Fact]
        public void XPathAndAttributeHelpersConvertValues()
        {
            var element = XElement.Parse("<root count='3' color='Blue'><n>1</n><n>2</n><d>2020-01-02T03:04:05</d></root>");
            Assert.Equal(new[] { 1, 2 }, element.XPathSelectValues<int>("n"));
            // Numeric and boolean XPath results are converted to the requested type: two n
            // elements plus one gives 3.
            Assert.Equal(3m, element.XPathSelectValue<decimal>("count(n) + 1"));
            Assert.True(element.XPathSelectValue<bool>("count(n) = 2"));
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), element.XPathSelectValue<DateTime>("d"));
            Assert.Equal(3, element.XPathSelectValue<int>("@count"));
            // A path that selects nothing gives the default value of the type.
            Assert.Equal(0, element.XPathSelectValue<int>("missing"));
            Assert.Throws<NotSupportedException>(() => element.XPathSelectValue<Uri>("n"));

            // Attribute text is parsed into the enum by name, and a missing attribute gives the
            // supplied default, or null when none is given.
            Assert.Equal(Color.Blue, element.GetAttributeValue<Color>("color"));
            Assert.Equal(7, element.GetAttributeValue("none", 7));
            Assert.Null(element.GetAttributeValue("none"));
        }

        [Fact]
        public void XslTransformIncludesAnEmbeddedStylesheet()
        {
            // The main stylesheet matches only root. The item template comes from Common.xsl,
            // which the resolver loads from the test assembly's embedded resources. Judging by the
            // expected output, that template writes entry with the value doubled: 2 becomes 4 and
            // 5 becomes 10.
            var stylesheet = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>"
                + "<xsl:include href='embedded:///Common.xsl'/>"
                + "<xsl:template match='/root'><list><xsl:apply-templates select='item'/></list></xsl:template>"
                + "</xsl:stylesheet>";
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(stylesheet)))
                transform.Load(reader, XsltSettings.Default, new XmlEmbeddedResourceResolver(typeof(LinqXmlTests).Assembly));

            var result = transform.Transform(XElement.Parse("<root><item name='a'>2</item><item name='b'>5</item></root>"));
            Assert.Equal("<list><entry name=\"a\">4</entry><entry name=\"b\">10</entry></list>", result.ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void SerializableDictionaryRoundTripsThroughXml()
        {
            var dictionary = new SerializableDictionary<string, int> { { "one", 1 }, { "two", 2 } };
            var serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            var text = new StringWriter();
            serializer.Serialize(text, dictionary);

            var read = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(text.ToString()));
            // Sorting both sides by key makes the comparison independent of the order of entries.
            Assert.Equal(dictionary.OrderBy(p => p.Key), read.OrderBy(p => p.Key));
            // An empty Dictionary element reads as an empty dictionary.
            Assert.Empty((SerializableDictionary<string, int>)serializer.Deserialize(new StringReader("<Dictionary/>")));
        }
    }
}
