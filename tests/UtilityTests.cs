/*
 * Tests the utility services taken from one shared container built by AddZalrivelUtils, plus a few
 * classes constructed directly to show they behave like their container-resolved versions. Each
 * Fact gives fixed inputs to one group of services and asserts exact outputs, including the
 * results for empty, null, duplicate and unreadable input. The container is static, so any service
 * with singleton lifetime keeps its state from one Fact to the next, and cache keys should not
 * overlap between tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalrivel.Utils.Data.Interfaces;
using Zalrivel.Utils.Dates;
using Zalrivel.Utils.Dates.Interfaces;
using Zalrivel.Utils.Encryption.Interfaces;
using Zalrivel.Utils.Objects;
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Pdf.Interfaces;
using Zalrivel.Utils.Strings;
using Zalrivel.Utils.Strings.Interfaces;

namespace Zalrivel.Utils.Tests;

public class UtilityTests
{
    /// <summary>
    /// Built once when the class is first used and shared by every test, rather than built fresh
    /// for each Fact.
    /// </summary>
    private static readonly ServiceProvider Services = BuildServices();

    private static ServiceProvider BuildServices()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddZalrivelUtils();
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// GetRequiredService throws when a type is not registered, so a missing registration fails the
    /// test at resolution instead of surfacing later as a null.
    /// </summary>
    private static T Get<T>() => Services.GetRequiredService<T>();

    /// <summary>
    /// Plain model for the JSON and cached-instance checks; its capitalised property names make
    /// camel-case encoding visible in the output.
    /// </summary>
    public class Person
    {
        public string FirstName { get; set; }
        public int Age { get; set; }
    }

    [Fact]
    public void ScriptSplittersSplitOnLinesHoldingOnlyGo()
    {
        // The script has a lower-case separator, a GO inside a string literal and a padded GO
        // line. Splitting happens only on whole lines, with case and surrounding whitespace
        // ignored, so the quoted text stays inside the second batch.
        const string script = "SELECT 1\ngo\nSELECT 'GO 5'\n  GO  \n";

        // Batches are trimmed before comparing, so only their content is asserted, not the
        // whitespace around it.
        Assert.Equal(new[] { "SELECT 1", "SELECT 'GO 5'" }, Get<IScriptSplitter>().SplitScript(script).Select(x => x.Trim()));
        Assert.Equal(new[] { "SELECT 1", "SELECT 'GO 5'" }, new ScriptSplitter().SplitScript(script).Select(x => x.Trim()));
        // A whitespace-only script and a null script both yield no batches at all, not one empty
        // batch.
        Assert.Empty(Get<IScriptSplitter>().SplitScript(" \n "));
        Assert.Empty(new ScriptSplitter().SplitScript(null));
    }

    [Fact]
    public void DateUtilsAndTimeZoneReaderWorkOnCalendarValues()
    {
        var dates = Get<IDateUtils>();
        // A Local-kind value with seconds and milliseconds, so each helper's truncation and Kind
        // handling show up in its result.
        var wednesday = new DateTime(2026, 12, 16, 14, 30, 45, 500, DateTimeKind.Local);

        // The clock reading is kept as it is, without any conversion, while seconds and
        // milliseconds become zero and the requested kind is stamped on.
        Assert.Equal(new DateTime(2026, 12, 16, 14, 30, 0, DateTimeKind.Utc), dates.DropSeconds(wednesday, DateTimeKind.Utc));
        Assert.Equal(DateTimeKind.Utc, dates.DropSeconds(wednesday, DateTimeKind.Utc).Kind);
        // The date comes from the first argument and the time of day from the second, so the
        // placeholder year-1 date is discarded.
        Assert.Equal(new DateTime(2026, 12, 16, 9, 5, 7), dates.GetCombined(wednesday, new DateTime(1, 1, 1, 9, 5, 7)));
        // The time down to the second is kept but the milliseconds are dropped, whereas
        // GetFirstDayOfWeek on the next line keeps the 500 ms.
        Assert.Equal(new DateTime(2026, 12, 1, 14, 30, 45), dates.GetFirstDayOfMonth(wednesday));
        // Weeks start on Sunday: the Wednesday moves back three days, and a value that is already
        // a Sunday comes back unchanged.
        Assert.Equal(new DateTime(2026, 12, 13, 14, 30, 45, 500), dates.GetFirstDayOfWeek(wednesday));
        Assert.Equal(new DateTime(2026, 12, 13), dates.GetFirstDayOfWeek(new DateTime(2026, 12, 13)));
        // The month count ignores argument order: thirteen calendar months apart gives 13 either
        // way, and two days in the same month give 0.
        Assert.Equal((13, 13, 0), (dates.GetMonthDiff(new DateTime(2025, 11, 30), wednesday),
            dates.GetMonthDiff(wednesday, new DateTime(2025, 11, 30)), dates.GetMonthDiff(new DateTime(2026, 12, 1), wednesday)));
        var zones = Get<ITimeZoneReader>();
        // Takes whichever zone the system lists first, so the test relies on no particular zone ID
        // being installed.
        var zoneId = zones.GetTimeZoneList().First().Id;
        // An unknown ID and a whitespace ID are both reported as invalid; neither throws.
        Assert.Equal((true, false, false), (zones.IsValidId(zoneId), zones.IsValidId("Nowhere/Atlantis"), zones.IsValidId(" ")));
    }

    [Fact]
    public async Task StreamEncryptionRoundTripsAndRefusesWhatItCannotRead()
    {
        var encryption = Get<IStreamEncryption>();
        // "Secret text. " repeated 200 times gives 13 × 200 = 2600 bytes of plaintext.
        var plain = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Secret text. ", 200)));
        var encrypted = new MemoryStream();
        await encryption.EncryptStreamAsync(new MemoryStream(plain), encrypted, "key-1");
        var cipher = encrypted.ToArray();

        var decrypted = new MemoryStream();
        await encryption.DecryptStreamAsync(new MemoryStream(cipher), decrypted, "key-1");
        Assert.Equal(plain, decrypted.ToArray());
        // Encrypted and raw data are told apart from the stream contents alone, without the key.
        Assert.True(await encryption.GetIsEncryptedAsync(new MemoryStream(cipher)));
        Assert.False(await encryption.GetIsEncryptedAsync(new MemoryStream(plain)));
        // Reports the plaintext length, 2600, from the encrypted stream and the key.
        Assert.Equal(plain.Length, await encryption.GetDecryptedSize(new MemoryStream(cipher), "key-1"));
        using (var reader = new StreamReader(await encryption.GetDecryptionStreamAsync(new MemoryStream(cipher), "key-1")))
        {
            Assert.Equal(Encoding.UTF8.GetString(plain), reader.ReadToEnd());
        }
        var wrongKey = new MemoryStream();
        // A wrong key may either throw CryptographicException or write wrong bytes; the assertion
        // accepts either outcome, provided the plaintext is not recovered.
        var error = await Record.ExceptionAsync(() => encryption.DecryptStreamAsync(new MemoryStream(cipher), wrongKey, "key-2"));
        Assert.True(error is CryptographicException || !wrongKey.ToArray().SequenceEqual(plain));
        // ThrowsAsync<Exception> requires the exact base Exception type, so unencrypted input must
        // be refused with a plain Exception and not a subclass.
        await Assert.ThrowsAsync<Exception>(() => encryption.DecryptStreamAsync(new MemoryStream(plain), new MemoryStream(), "key-1"));
        await Assert.ThrowsAsync<Exception>(() => encryption.GetDecryptionStreamAsync(new MemoryStream(plain), "key-1"));
    }

    [Fact]
    public void FormFillerFlattensTheFormWithItsValues()
    {
        // Builds a two-field AcroForm PDF in memory; the PDF is complete in the stream only after
        // the using block disposes the document.
        var form = new MemoryStream();
        using (var document = new Document())
        {
            var writer = PdfWriter.GetInstance(document, form);
            document.Open();
            document.Add(new Paragraph("Application"));
            foreach (var (name, top) in new[] { ("FullName", 700), ("City", 660) })
            {
                // Each field is a 250 × 24 point box at the given height, and its name is the key
                // that FillForm matches against.
                writer.AddAnnotation(new TextField(writer, new Rectangle(50, top, 300, top + 24), name).GetTextField());
            }
        }

        // The key with no matching field checks that such values are ignored rather than causing
        // an error.
        var filled = Get<IFormFiller>().FillForm(new MemoryStream(form.ToArray()),
            new Dictionary<string, string> { ["FullName"] = "Ann Smith", ["City"] = "Lisbon", ["NoSuchField"] = "x" });

        var reader = new PdfReader(filled.ToArray());
        // No AcroForm fields are left, which shows the form was flattened.
        Assert.Empty(reader.AcroFields.Fields);
        // Joins the decoded bytes of every stream object so the values can be found as PDF string
        // literals; the range starts at 1 because xref entry 0 is the free-list head. Latin1 maps
        // each byte to one character.
        var content = string.Concat(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PrStream>()
            .Select(x => Encoding.Latin1.GetString(PdfReader.GetStreamBytes(x))));
        Assert.Contains("(Ann Smith)", content);
        Assert.Contains("(Lisbon)", content);
    }

    [Fact]
    public async Task StringUtilitiesFormatSplitAndReplace()
    {
        var phone = Get<IPhoneUtils>();
        var text = Get<IStringHelper>();

        // Seven digits give the local form and ten get the area code in parentheses. Eleven digits
        // starting with 1 also get a +1 prefix, unless the second argument asks for it to be
        // dropped.
        Assert.Equal(("555-0123", "(415) 555-0123", "+1 (415) 555-0123", "(415) 555-0123"), (phone.FormatPhone("555.0123"),
            phone.FormatPhone("415 555 0123"), phone.FormatPhone("1-415-555-0123"), phone.FormatPhone("1-415-555-0123", true)));
        // Only digits are kept, the leading country 1 is optionally removed, and blank input gives
        // an empty string.
        Assert.Equal(("14155550123", "4155550123", ""), (phone.StripPhone("+1 (415) 555-0123"), phone.StripPhone("+1 (415) 555-0123", true), phone.StripPhone(" ")));
        // A run of capitals stays as one word, a new word starts where a capital comes before a
        // lower-case letter, and outer spaces are trimmed.
        Assert.Equal("HTML Parser Settings", text.ConvertCamelCaseToSentence(" HTMLParserSettings "));
        // Words split at the apostrophe as well, and punctuation is dropped.
        Assert.Equal(new[] { "Don", "stop", "me", "now" }, text.GetWords("Don't stop me, now!"));
        // Text is lower-cased, commas and ampersands are removed, apostrophes and dollar signs are
        // kept, words are joined by single hyphens, and null becomes empty.
        Assert.Equal(("hello-world-it's-$5", ""), (text.TransformForUrl(" Hello, World & it's $5 "), text.TransformForUrl(null)));
        // TrimSuffix cuts from the apostrophe onward; TryTrim trims its input and returns the
        // supplied fallback for null.
        Assert.Equal(("don", "x", "none"), (text.TrimSuffix("don't"), text.TryTrim(" x "), text.TryTrim(null, "none")));
        // The lower-cased parts split at the hyphen come first, followed by the whole hyphenated
        // term.
        Assert.Equal(new[] { "ab", "cd", "ab-cd" }, Get<IStringTokenizer>().Tokenize(" AB-cd "));
        Assert.Empty(Get<IStringTokenizer>().Tokenize(null));
        // The async evaluator is awaited once per match: "0" becomes "1" and "11" becomes "22",
        // and the text between matches is kept.
        Assert.Equal("a=1, b=22", await new Regex("[0-9]+").ReplaceAsync("a=0, b=11", async m => { await Task.Yield(); return m.Value.Replace('1', '2').Replace('0', '1'); }));
        var random = Get<IRandomStringGenerator>();
        // Output has exactly the requested length and uses only the supplied alphabet; by default
        // the alphabet is digits and lower-case letters.
        Assert.Matches("^[ab]{12}$", random.GetRandomString(12, "ab"));
        Assert.Matches("^[0-9a-z]{6}$", random.GetRandomString(6));
        // A length of zero and an alphabet made only of whitespace are both refused with exactly
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => random.GetRandomString(0));
        Assert.Throws<ArgumentException>(() => random.GetRandomString(3, " "));
    }

    [Fact]
    public void InstanceHelperCreatesTypesWithTheirDependenciesFromTheContainer()
    {
        var helper = Get<IInstanceHelper>();

        // One overload takes an assembly-qualified type name as a string; the other takes the Type
        // itself.
        var reader = helper.GetInstance<ITimeZoneReader>("Zalrivel.Utils.Dates.TimeZoneReader,Zalrivel.Utils");
        var generator = helper.GetInstance<IRandomStringGenerator>(typeof(RandomStringGenerator));

        Assert.IsType<TimeZoneReader>(reader);
        // Shows that the created instance is usable, not only constructed.
        Assert.Equal(4, generator.GetRandomString(4).Length);
        // Null name, blank name, unresolvable name and null Type each fail with their own exact
        // exception type; an unknown type name surfaces as NullReferenceException.
        Assert.Throws<ArgumentNullException>(() => helper.GetInstance<object>((string)null));
        Assert.Throws<ArgumentException>(() => helper.GetInstance<object>(" "));
        Assert.Throws<NullReferenceException>(() => helper.GetInstance<object>("No.Such.Type,Zalrivel.Utils"));
        Assert.Throws<ArgumentNullException>(() => helper.GetInstance<object>((Type)null));
    }

    [Fact]
    public void ObjectUtilitiesEncodeCacheAndGenerate()
    {
        var json = Get<IJsonProvider>();
        // By default property names are written as declared; passing true switches them to camel
        // case.
        Assert.Equal("{\"FirstName\":\"Ann\",\"Age\":3}", json.Encode(new Person { FirstName = "Ann", Age = 3 }));
        Assert.Equal("{\"firstName\":\"Ann\",\"age\":3}", json.Encode(new Person { FirstName = "Ann", Age = 3 }, true));
        // With the camel-case flag "firstName" binds to FirstName. Without it the name does not
        // match and FirstName stays null.
        Assert.Equal("Bob", json.Decode<Person>("{\"firstName\":\"Bob\"}", true).FirstName);
        Assert.Null(json.Decode<Person>("{\"firstName\":\"Bob\"}").FirstName);
        Assert.Equal(5, ((Person)json.Decode("{\"Age\":5}", typeof(Person))).Age);

        var cache = Get<IObjectCacheContainer>();
        // Keys are trimmed, so " a " and "a" are the same entry, and adding an existing key throws
        // InvalidOperationException.
        cache.AddItem(" a ", "first");
        Assert.Equal("first", cache.GetItem("a"));
        Assert.Throws<InvalidOperationException>(() => cache.AddItem("a", "second"));
        var created = 0;
        // The factory runs only on a miss: " b" trims to the existing key and returns the first
        // value, so created stays at 1.
        Assert.Equal(("made", "made"), (cache.AddAndGet("b", () => { created++; return "made"; }), cache.AddAndGet(" b", () => { created++; return "again"; })));
        Assert.Equal(1, created);
        // A null returned by the factory is cached too; the second call returns null without
        // running its factory, so created reaches only 2.
        Assert.Equal(((object)null, (object)null), (cache.AddAndGet("user:7", () => { created++; return null; }), cache.AddAndGet("user:7", () => { created++; return "again"; })));
        Assert.Equal(2, created);
        // An unknown key reads back as null rather than throwing.
        Assert.Null(cache.GetItem("c"));
        // The subclass gives access to the protected GetInstance, which returns one instance per
        // key.
        var instances = new PersonContainer();
        Assert.Same(instances.Get("x"), instances.Get("x"));
        Assert.NotSame(instances.Get("x"), instances.Get("y"));

        // Fifty sequential GUIDs must already be in SqlGuid order, which is SQL Server's
        // uniqueidentifier ordering, and must all be distinct.
        var guids = Enumerable.Range(0, 50).Select(x => Get<IGuidUtils>().GetSequential()).ToList();
        Assert.Equal(guids, guids.OrderBy(x => new SqlGuid(x)));
        Assert.Equal(50, guids.Distinct().Count());
        // Equal seeds give equal sequences, while two unseeded generators made one after another
        // must differ within their first five values.
        Assert.Equal(Get<IRandomFactory>().CreateRandom(7).Next(), Get<IRandomFactory>().CreateRandom(7).Next());
        var random = Get<IRandomFactory>();
        var (first, second) = (random.CreateRandom(), random.CreateRandom());
        Assert.NotEqual(Enumerable.Range(0, 5).Select(x => first.Next()), Enumerable.Range(0, 5).Select(x => second.Next()));
    }

    [Fact]
    public void AssemblyUtilitiesFindTheLibrarysTypes()
    {
        var types = Get<ILoadableTypeReader>().GetTypesFromAllAssemblies();
        // ConfigureServices serves as a marker for the library's assembly.
        var library = typeof(ConfigureServices).Assembly;

        Assert.Contains(types, x => x.FullName == typeof(ConfigureServices).FullName);
        Assert.Contains(library, Get<IAppDomainWrapper>().GetAssemblies());
        // Returns the library's assembly and not the test assembly, because the call runs inside
        // the library.
        Assert.Same(library, Get<IAssemblyWrapper>().GetExecutingAssembly());
        // The type name comes first, followed by a comma, a space and the assembly name.
        Assert.Equal("Zalrivel.Utils.ConfigureServices, Zalrivel.Utils", Get<IAssemblyWrapper>().CreateQualifiedName("Zalrivel.Utils", "Zalrivel.Utils.ConfigureServices"));
    }

    /// <summary>
    /// Exposes the protected cache lookup with Person as the cached type.
    /// </summary>
    private class PersonContainer : CachedInstanceContainer
    {
        public Person Get(string key) => GetInstance<Person>(key);
    }
}
