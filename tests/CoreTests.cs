/*
 * xUnit tests that fix the behaviour of the core helpers: EnumManager descriptions, parsing and
 * picker lists, the guard extensions and their handler forms, loose conversion with TryConvertTo,
 * the Properties and CorrectForDatabase pipeline, anonymous type detection, and the exception and
 * attribute types. Colors, ComboItem, IOwner and Account serve only as inputs. Assert.Throws in
 * xUnit matches the exact exception type, so a helper that started throwing a subclass would fail
 * these tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DalveTec.Core;
using DalveTec.Core.Attributes;
using DalveTec.Core.Enums;
using DalveTec.Core.Exceptions;
using DalveTec.Core.Extensions;
using Xunit;

namespace DalveTec.Tests
{
    /// <summary>
    /// Red and Green have a culture-less description plus a tr-TR one, Hidden is marked Exclude,
    /// and Plain has no attribute, so each lookup rule has a case.
    /// </summary>
    public enum Colors
    {
        [StringValue("Bright red"), StringValue("Kırmızı", "tr-TR")]
        Red = 0,
        [StringValue("Grass green"), StringValue("Yeşil", "tr-TR")]
        Green = 1,
        [StringValue("Hidden one", Exclude = true)]
        Hidden = 2,
        Plain = 3
    }

    /// <summary>
    /// Target type of EnumToCombo; the test reads its key and value back.
    /// </summary>
    public class ComboItem : IComboData<string, int>
    {
        public string key { get; set; }
        public int value { get; set; }
    }

    public interface IOwner { }

    /// <summary>
    /// The three attributes are read back in ExceptionsAndMarkers. The properties give one case for
    /// each rule of Properties: string, Nullable&lt;int&gt;, DateTime, nullable enum, interface,
    /// List`1 and a class.
    /// </summary>
    [ContextInfo(ApplicationDataTypes.Dapper)]
    [RepositoryInfo(RepositoryTypes.Custom, ApplicationDataTypes.EF)]
    [ConverterInfo(typeof(int), typeof(string))]
    public class Account
    {
        public string Name { get; set; }
        public int? Age { get; set; }
        public DateTime Created { get; set; }
        public CurrencyCodes? Currency { get; set; }
        public IOwner Owner { get; set; }
        public List<int> Ids { get; set; }
        public Account Parent { get; set; }
    }

    public class CoreTests
    {
        [Fact]
        public void EnumDescriptionsOfTheProjectEnums()
        {
            Assert.Equal("EUR", EnumManager<CurrencyCodes>.GetDescription(CurrencyCodes.EUR));
            Assert.Equal("Entity Framework", EnumManager<ApplicationDataTypes>.GetDescription(2));
            Assert.Equal("Production", EnumManager<ApplicationEnvironments>.GetDescription("prod"));
            Assert.Equal("Custom", EnumManager<RepositoryTypes>.GetDescription(RepositoryTypes.Custom, "en-US"));
            Assert.Equal("ChangeLog", EnumManager<DbContextDatabases>.GetName(3));
            Assert.Equal(2, EnumManager<DbContextDatabases>.GetValue<int>(DbContextDatabases.YonsisDb));
            Assert.Equal("3", EnumManager<ApplicationDataTypes>.GetValueAsString(ApplicationDataTypes.Dapper));
            Assert.Equal(ApplicationDataTypes.Memory, EnumManager<ApplicationDataTypes>.Parse(1));
            Assert.Equal(ApplicationEnvironments.Dev, EnumManager<ApplicationEnvironments>.TryParse("dev", ApplicationEnvironments.None));
            var all = new List<CurrencyCodes>();
            // Foreach visits the values in declaration order.
            EnumManager<CurrencyCodes>.Foreach(all.Add);
            Assert.Equal(new[] { CurrencyCodes.TL, CurrencyCodes.USD, CurrencyCodes.EUR }, all);
        }

        [Fact]
        public void DescriptionInALanguageFallsBackToTheName()
        {
            Assert.Equal("Kırmızı", EnumManager<Colors>.GetDescription(Colors.Red, "tr-TR"));
            Assert.Equal("Yeşil", EnumManager<Colors>.GetDescription(1, "tr-TR"));
            // A culture with no matching attribute returns the member name, not the culture-less
            // text "Bright red".
            Assert.Equal("Red", EnumManager<Colors>.GetDescription(Colors.Red, "de-DE"));
            // Hidden has no tr-TR attribute either, so it also falls back to its name.
            Assert.Equal("Hidden", EnumManager<Colors>.GetDescription(2, "tr-TR"));
            Assert.Equal("Plain", EnumManager<Colors>.GetDescription(Colors.Plain));
        }

        [Fact]
        public void ParseErrorsAndTryParseDefault()
        {
            Assert.Equal(Colors.Green, EnumManager<Colors>.TryParse("Violet", Colors.Green));
            Assert.Throws<ArgumentException>(() => EnumManager<Colors>.Parse("Violet"));
            // Asking for the value as a string fails with a plain Exception.
            Assert.Throws<Exception>(() => EnumManager<Colors>.GetValue<string>(Colors.Red));
        }

        [Fact]
        public void EnumListsForPickers()
        {
            var turkish = EnumManager<Colors>.GetList("tr-TR");
            // Hidden is dropped because of Exclude and Plain appears under its name, so three
            // entries remain.
            Assert.Equal(new Dictionary<string, int> { { "Kırmızı", 0 }, { "Yeşil", 1 }, { "Plain", 3 } }, turkish);
            var withBoolean = EnumManager<Colors>.GetListWithBoolean("tr-TR");
            // The flag is false for Red, whose value is 0, and true for Green, whose value is 1.
            Assert.False(withBoolean["Kırmızı"]);
            Assert.True(withBoolean["Yeşil"]);
            var combo = EnumManager<CurrencyCodes>.GetList().EnumToCombo<ComboItem>().ToList();
            Assert.Equal(new[] { "TL", "USD", "EUR" }, combo.Select(p => p.key));
            // Keys are the descriptions and values are the underlying integers, in declaration
            // order.
            Assert.Equal(new[] { 0, 1, 2 }, combo.Select(p => p.value));
        }

        [Fact]
        public void ExcludedValuesAndFilters()
        {
            Assert.DoesNotContain("Hidden one", EnumManager<Colors>.GetList("en-US").Keys);
            // Passing true as the second argument brings excluded entries back under their
            // description; for en-US the culture-less description is used.
            Assert.Equal(2, EnumManager<Colors>.GetList("en-US", true)["Hidden one"]);
            var filtered = EnumManager<Colors>.GetList(p => p.Description.StartsWith("G") ? p.Description.ToUpper() : null);
            // "Bright red" maps to null and is left out, Hidden stays excluded, and Plain appears
            // under its name even though the filter returns null for it.
            Assert.Equal(new[] { "GRASS GREEN", "Plain" }, filtered.Keys);
        }

        [Fact]
        public void GuardsThrowTheirExceptions()
        {
            object nothing = null;
            Assert.Throws<ArgumentNullException>(() => nothing.NotNull());
            Assert.Throws<InvalidOperationException>(() => nothing.NotNull<InvalidOperationException>("id {0}", 5));
            // The message reads "no user 7", so the null is not a format argument. It sits where
            // the other overloads take a handler, and with no handler the guard throws.
            Assert.Equal("no user 7", Assert.Throws<ValidationException>(() => nothing.NotNull("no user {0}", null, 7)).Message);
            // An empty string counts as missing, not only null.
            Assert.Throws<ArgumentNullException>(() => "".NotNullOrEmpty("name"));
            Assert.Throws<FormatException>(() => "".NotNullOrEmpty<FormatException>("name"));
            Assert.Equal("bad 1", Assert.Throws<ValidationException>(() => false.IsTrue("bad {0}", 1)).Message);
            Assert.Throws<ArgumentNullException>(() => new object[] { 1, null }.NoNullElements());
            Assert.Throws<ArgumentNullException>(() => new List<int?> { 1, null }.NoNullElements());
            Assert.Throws<ValidationException>(() => new List<int>().NotEmpty());
            // A null list fails NotEmpty just as an empty one does, with the given message.
            Assert.Equal("none", Assert.Throws<ValidationException>(() => ((List<int>)null).NotEmpty("none")).Message);
            Assert.True("".IsStringNullOrEmpty());
            Assert.True("a".IsNotNullOrEmpty());
        }

        [Fact]
        public void GuardsPassGoodValuesAndHandleReplacesTheThrow()
        {
            object nothing = null;
            var handled = new List<object>();
            // With a handler, the guards call it with the failing value instead of throwing, and
            // all three calls hand over null.
            nothing.NotNull(handled.Add);
            nothing.NotNull<InvalidOperationException>("", handled.Add);
            nothing.NotNull("msg", handled.Add);
            Assert.Equal(3, handled.Count);
            Assert.All(handled, Assert.Null);

            // The remaining calls pass valid values, and the test fails if any of them throws.
            new object().NotNull();
            "a".NotNullOrEmpty("name");
            true.IsTrue("never");
            new object[] { 1, "a" }.NoNullElements();
            new List<int> { 1 }.NotEmpty();
        }

        [Fact]
        public void LooseConversion()
        {
            Assert.True("1,234.5".IsNumeric());
            Assert.False("abc".IsNumeric());
            Assert.False(((object)null).IsNumeric());
            // The target type is inferred from the default, int here.
            Assert.Equal(42, "42".TryConvertTo(0));
            Assert.Equal(7, "7".TryConvertTo<int?>(null));
            Assert.Equal(2.5m, "2.5".TryConvertTo(0m));
            // Boolean text is matched regardless of case.
            Assert.True("TRUE".TryConvertTo(false));
            Assert.Equal("x", ((object)"x").TryConvertTo("d"));
        }

        [Fact]
        public void ConversionFallsBackToTheDefault()
        {
            // A fraction is not truncated into an int; the default comes back.
            Assert.Equal(-1, "12.5".TryConvertTo(-1));
            Assert.Equal(-1, "abc".TryConvertTo(-1));
            Assert.Equal(-1, ((object)null).TryConvertTo(-1));
            // An empty string gives the default even when the target type is string.
            Assert.Equal("d", "".TryConvertTo("d"));
            // A member name held as object is not parsed into the enum, so the default Green comes
            // back.
            Assert.Equal(Colors.Green, ((object)"Red").TryConvertTo(Colors.Green));
            Assert.Null("nope".TryConvertTo<DateTime?>(null));
            // Even a well-formed date yields null for DateTimeOffset?.
            Assert.Null("2020-01-02".TryConvertTo<DateTimeOffset?>(null));
        }

        [Fact]
        public void ConversionReadsADottedFractionInACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            // Switches the current culture to comma decimals to show that "1.5" is still read as
            // one and a half; the finally block restores the culture for later tests.
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.Equal(1.5m, "1.5".TryConvertTo(0m));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EntityToStorageRecords()
        {
            var account = new Account { Name = "Ann", Age = 30, Created = new DateTime(2020, 1, 2), Currency = CurrencyCodes.EUR, Ids = new List<int>() };
            // CorrectForDatabase is applied to each record, which turns the nullable enum into its
            // integer.
            var records = account.Properties().Select(p => p.CorrectForDatabase()).ToDictionary(p => p.Name);

            // Ids is missing because properties of type List`1 are skipped.
            Assert.Equal(new[] { "Name", "Age", "Created", "Currency", "Owner", "Parent" }, records.Keys);
            // PropertyDTO.ToString gives the name, the type and a Nullable marker; Age shows Int32
            // because Nullable<int> is unwrapped.
            Assert.Equal("Age [Int32] [Nullable]", records["Age"].ToString());
            Assert.Equal("Created [DateTime] []", records["Created"].ToString());
            // EUR is stored as 2, while ValueType still names the enum.
            Assert.Equal(2, records["Currency"].Value);
            Assert.Equal("CurrencyCodes", records["Currency"].ValueType);
            Assert.True(records["Currency"].IsPrimitive);
            Assert.True(records["Name"].Nullable);
            Assert.False(records["Parent"].IsPrimitive);

            var xml = new StringWriter();
            // The serializer writes Name, ValueType and Nullable as attributes and Value as an
            // element.
            new XmlSerializer(typeof(PropertyDTO)).Serialize(xml, records["Age"]);
            Assert.Contains("Name=\"Age\"", xml.ToString());
            Assert.Contains("ValueType=\"Int32\"", xml.ToString());
            Assert.Contains("Nullable=\"true\"", xml.ToString());
            Assert.Contains(">30</Value>", xml.ToString());
        }

        [Fact]
        public void PropertyRulesForInterfacesMinDateAndNulls()
        {
            // Only Owner is set, so Created keeps DateTime.MinValue and Currency stays null.
            var records = new Account { Owner = new Owner() }.Properties().ToDictionary(p => p.Name);

            Assert.Equal("String", records["Owner"].ValueType);
            // The interface property reads as an empty string even though Owner holds an object.
            Assert.Equal("", records["Owner"].Value);
            Assert.True(records["Owner"].Nullable);
            Assert.Null(records["Created"].Value);
            Assert.True(records["Created"].Nullable);
            // CorrectForDatabase leaves a null enum value null.
            Assert.Null(records["Currency"].CorrectForDatabase().Value);
            Assert.True(typeof(Account).GetProperty("Age").IsNullable());
            Assert.False(typeof(Account).GetProperty("Name").IsNullable());
            Assert.True(typeof(Guid).IsDotNetPirimitive());
            Assert.False(typeof(byte[]).IsDotNetPirimitive());
            // ToList forces the enumeration in which the null check runs.
            Assert.Throws<ArgumentNullException>(() => ((Account)null).Properties().ToList());
        }

        class Owner : IOwner { }

        [Fact]
        public void AnonymousTypes()
        {
            var anonymous = new { Id = 1, Name = "a" }.GetType();
            Assert.True(anonymous.IsAnonymousType());
            Assert.False(typeof(Account).IsAnonymousType());
            Assert.StartsWith("f__AnonymousType", anonymous.AnonymousSupportedTypeName());
            Assert.DoesNotContain("`", anonymous.AnonymousSupportedTypeName());
            Assert.Equal("Account", typeof(Account).AnonymousSupportedTypeName());
            Assert.Throws<ArgumentNullException>(() => ((Type)null).IsAnonymousType());
        }

        [Fact]
        public void ExceptionsAndMarkers()
        {
            var e = new ServiceAdaptorException("Service {0} failed with {1}", "orders", 500);
            Assert.Equal("Service orders failed with 500", e.Message);
            Assert.IsAssignableFrom<IDalveTecException>(e);
            Assert.IsAssignableFrom<IDalveTecException>(new ValidationException("v"));
            // The constructor taking a message and an inner exception keeps the inner exception as
            // given.
            Assert.Same(e, new ServiceAdaptorException("outer", e).InnerException);

            var type = typeof(Account);
            Assert.Equal(ApplicationDataTypes.Dapper, ((ContextInfoAttribute)Attribute.GetCustomAttribute(type, typeof(ContextInfoAttribute))).DataType);
            var repository = (RepositoryInfoAttribute)Attribute.GetCustomAttribute(type, typeof(RepositoryInfoAttribute));
            Assert.Equal(RepositoryTypes.Custom, repository.RepositoryType);
            Assert.Equal(ApplicationDataTypes.EF, repository.DataType);
            var converter = (ConverterInfoAttribute)Attribute.GetCustomAttribute(type, typeof(ConverterInfoAttribute));
            Assert.Equal(typeof(int), converter.FromType);
            Assert.Equal(typeof(string), converter.ToType);
        }
    }
}
