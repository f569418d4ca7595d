/*
 * xUnit tests that build statements with SqlQueryBuilder over Customer and Purchase and compare
 * the exact SQL and parameter values. AssertSql checks the values as a sequence, so a change in
 * the order of parameter numbering fails a test as surely as a change in the text. The cases cover
 * predicates, Select, OrderBy, Page, Count, joins, Insert, Update, table renaming and the Oracle
 * parameter prefix.
 */
using System;
using System.Collections.Generic;
using DalveTec.Core.Enums;
using DalveTec.Core.TypeSafe;
using DalveTec.Core.TypeSafe.Domain;
using Xunit;

namespace DalveTec.Tests
{
    /// <summary>
    /// ParentId gives a nullable column for the HasValue cases and for NULL values in Insert and
    /// Update.
    /// </summary>
    public class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        public bool IsActive { get; set; }
        public int? ParentId { get; set; }
        public CurrencyCodes Currency { get; set; }
    }

    public class Purchase
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public decimal Total { get; set; }
        public DateTime Date { get; set; }
    }

    public class TypeSafeTests
    {
        static SqlQueryBuilder<Customer> Customers() => new SqlQueryBuilder<Customer>();

        static void AssertSql<T>(string sql, SqlQueryBuilder<T> builder, params object[] parameters)
        {
            Assert.Equal(sql, builder.ToString());
            Assert.Equal(parameters, builder.Parameters.Values);
        }

        [Fact]
        public void WhereFromAPredicate()
        {
            var name = "Ann";
            // Three && terms are grouped from the left, so the first two get parentheses, and the
            // captured name becomes a parameter.
            AssertSql("SELECT * FROM Customer t0 WHERE (t0.Age >= @p0 AND t0.Age <= @p1) AND t0.Name <> @p2",
                Customers().Where(x => x.Age >= 18 && x.Age <= 30 && x.Name != name), 18, 30, "Ann");
            // A bare bool member compares with the literal 1 and uses no parameter, while the
            // explicit == false on the next case does use one.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.IsActive = 1 AND t0.Name = @p0",
                Customers().Where(x => x.IsActive && x.Name == "Ann"), "Ann");
            AssertSql("SELECT * FROM Customer t0 WHERE t0.IsActive = @p0", Customers().Where(x => x.IsActive == false), false);
            var other = new Customer { Id = 5, Age = 40 };
            string nothing = null;
            var active = true;
            // A captured member is read for its value, 40, and a captured null prints as the
            // literal NULL and takes no number.
            AssertSql("SELECT * FROM Customer t0 WHERE (t0.Age = @p0 AND t0.Name = NULL) AND t0.IsActive = @p1",
                Customers().Where(x => x.Age == other.Age && x.Name == nothing && x.IsActive == active), 40, true);
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Name <> @p0", Customers().Where(x => x.Name != string.Empty), "");
            // A conditional expression becomes CASE WHEN, and its constant branch is numbered
            // before the right-hand side.
            AssertSql("SELECT * FROM Customer t0 WHERE CASE WHEN t0.IsActive = 1 THEN t0.Name ELSE @p0 END = @p1",
                Customers().Where(x => (x.IsActive ? x.Name : "gone") == "Ann"), "gone", "Ann");
        }

        [Fact]
        public void NotWithBoolHasValueAndContains()
        {
            var ids = new List<int> { 1, 2, 3 };
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Id NOT IN (@p0,@p1,@p2)", Customers().Where(x => !ids.Contains(x.Id)), 1, 2, 3);
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Id IN (@p0,@p1,@p2) AND t0.IsActive = 0",
                Customers().Where(x => ids.Contains(x.Id) && !x.IsActive), 1, 2, 3);
            AssertSql("SELECT * FROM Customer t0 WHERE t0.IsActive = 1 AND t0.Id NOT IN (@p0,@p1,@p2)",
                Customers().Where(x => x.IsActive && !ids.Contains(x.Id)), 1, 2, 3);
            // Negating a bool gives = 0, and negating HasValue gives IS NULL.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.IsActive = 0 OR t0.ParentId IS NULL",
                Customers().Where(x => !x.IsActive || !x.ParentId.HasValue));
            AssertSql("SELECT * FROM Customer t0 WHERE t0.ParentId IS NOT NULL", Customers().Where(x => x.ParentId.HasValue));
            AssertSql("SELECT * FROM Customer t0 WHERE t0.IsActive = 0", Customers().Where(x => !x.IsActive));
            var set = new HashSet<int> { 4 };
            var array = new[] { 5, 6 };
            // Contains on a HashSet or an array works like List.Contains.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Id IN (@p0) OR t0.Id NOT IN (@p1,@p2)",
                Customers().Where(x => set.Contains(x.Id) || !array.Contains(x.Id)), 4, 5, 6);
            var none = new List<int>();
            // An empty list gives a subquery with no rows, so NOT IN holds for every row and no
            // parameter is added.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Id NOT IN (SELECT NULL WHERE 1 = 0)", Customers().Where(x => !none.Contains(x.Id)));
        }

        [Fact]
        public void NestedGroupsEnumsAndMethodCalls()
        {
            var currency = CurrencyCodes.USD;
            // The enum constant is sent as its integer, 2 for EUR, and the OR group keeps its
            // parentheses.
            AssertSql("SELECT * FROM Customer t0 WHERE (t0.Age > @p0 OR t0.Age < @p1) AND t0.Currency = @p2",
                Customers().Where(x => (x.Age > 60 || x.Age < 18) && x.Currency == CurrencyCodes.EUR), 60, 18, 2);
            // string.IsNullOrEmpty expands inline with no parameter, and the captured USD is sent
            // as 1.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Currency = @p0 OR (t0.Age > @p1 AND (t0.Name IS NULL OR t0.Name = ''))",
                Customers().Where(x => x.Currency == currency || (x.Age > 1 && string.IsNullOrEmpty(x.Name))), 1, 1);
            var day = new DateTime(2020, 1, 2);
            // Convert.ToDateTime on a column becomes a CONVERT to a 10-character text; the
            // expected text has two spaces after WHERE.
            AssertSql("SELECT * FROM Purchase t0 WHERE  (CONVERT(VARCHAR(10),t0.Date ,110)) = @p0",
                new SqlQueryBuilder<Purchase>().Where(x => Convert.ToDateTime(x.Date) == day), day);
        }

        [Fact]
        public void UnknownExpressionsThrow()
        {
            // Unsupported nodes throw while Where runs, before ToString, and the message names the
            // node type.
            var e = Assert.Throws<SqlQueryBuilderException>(() => Customers().Where(x => (object)x.Name is string));
            Assert.Contains("TypeIs", e.Message);
            Assert.Throws<SqlQueryBuilderException>(() => Customers().Where(x => x.Age * 2 > 10));
        }

        [Fact]
        public void SelectOrderByAndPage()
        {
            // Parameters follow call order: the 18 and "Ann" from Where, then skip and take from
            // Page.
            AssertSql("SELECT t0.Id, t0.Name FROM Customer t0 WHERE t0.Age > @p0 AND t0.Name = @p1 ORDER BY t0.Name DESC OFFSET @p2 ROWS FETCH NEXT @p3 ROWS ONLY",
                Customers().Select(x => new { x.Id, x.Name }).Where(x => x.Age > 18 && x.Name == "Ann").OrderBy(x => x.Name, OrderByDirections.Desc).Page(10, 5),
                18, "Ann", 10, 5);
            // Without a direction argument, OrderBy writes ASC.
            AssertSql("SELECT t0.Age FROM Customer t0 ORDER BY t0.Age ASC", Customers().Select(x => x.Age).OrderBy(x => x.Age));
        }

        [Fact]
        public void CountAndJoins()
        {
            // Count replaces the field list, and the ON clause qualifies both sides, t0 for
            // Customer and t1 for Purchase.
            AssertSql("SELECT COUNT(*) FROM Customer t0 LEFT OUTER JOIN Purchase t1 ON t0.Id = t1.CustomerId WHERE t0.IsActive = 1 AND t0.Name = @p0",
                Customers().Count().Join<Purchase>((c, p) => c.Id == p.CustomerId, JoinTypes.Outer, JoinDirections.Left).Where(x => x.IsActive && x.Name == "Ann"),
                "Ann");
            // The default join is INNER, and an extra ON term adds a parameter.
            AssertSql("SELECT * FROM Customer t0 INNER JOIN Purchase t1 ON t0.Id = t1.CustomerId AND t1.Total > @p0",
                Customers().Join<Purchase>((c, p) => c.Id == p.CustomerId && p.Total > 100m), 100m);
            Assert.Contains(" RIGHT OUTER JOIN Purchase t1 ",
                Customers().Join<Purchase>((c, p) => c.Id == p.CustomerId, JoinTypes.Outer, JoinDirections.Right).ToString());
        }

        [Fact]
        public void InsertAnEntity()
        {
            var customer = new Customer { Id = 7, Name = "Ann", Age = 30, IsActive = true, Currency = CurrencyCodes.USD };
            // Id is excluded and ParentId is null, printing NULL without a number, so the
            // placeholders run from @p0 to @p3; USD goes in as 1.
            AssertSql("INSERT INTO Customer (Name, Age, IsActive, ParentId, Currency) VALUES (@p0, @p1, @p2, NULL, @p3); SELECT SCOPE_IDENTITY()",
                Customers().Insert(customer, true, IncludeExclude.Exclude, x => new { x.Id }), "Ann", 30, true, 1);
            AssertSql("INSERT INTO Customer (Id, Name) VALUES (@p0, @p1)",
                Customers().Insert(customer, false, IncludeExclude.Include, x => new { x.Id, x.Name }), 7, "Ann");
        }

        [Fact]
        public void UpdateAnEntity()
        {
            var customer = new Customer { Id = 7, Name = "Ann", Age = 30 };
            // Update values are numbered first and the Where value after them, and the WHERE
            // column has no alias.
            AssertSql("UPDATE Customer SET Name = @p0 WHERE Id = @p1",
                Customers().Update(customer, IncludeExclude.Include, x => new { x.Name }).Where(x => x.Id == 7), "Ann", 7);
            // Excluding Currency keeps the other five columns, and the unset IsActive goes in as
            // false.
            AssertSql("UPDATE Customer SET Id = @p0, Name = @p1, Age = @p2, IsActive = @p3, ParentId = NULL WHERE Id = @p4",
                Customers().Update(customer, IncludeExclude.Exclude, x => new { x.Currency }).Where(x => x.Id == 7), 7, "Ann", 30, false, 7);
        }

        [Fact]
        public void TableNamesAndDatabaseTypes()
        {
            var builder = Customers().ChangeTableName("Customer", "TblCustomer");
            Assert.Equal("SELECT * FROM TblCustomer t0", builder.ToString());
            // Renaming the same table a second time throws.
            Assert.Throws<SqlQueryBuilderException>(() => builder.ChangeTableName("Customer", "Other"));
            AssertSql("UPDATE TblCustomer SET Name = @p0",
                Customers().ChangeTableName("Customer", "TblCustomer").Update(new Customer { Name = "B" }, IncludeExclude.Include, x => new { x.Name }), "B");
            // The Oracle builder prefixes parameters with a colon.
            AssertSql("SELECT * FROM Customer t0 WHERE t0.Age > :p0 AND t0.Name = :p1",
                new SqlQueryBuilder<Customer>(DatabaseTypes.Oracle).Where(x => x.Age > 1 && x.Name == "B"), 1, "B");
        }
    }
}
