/*
 * Tests turning Oracle schema definitions into SQL Server DDL: a full run over a sample schema
 * compared with expected.sql, and DbColumn.GenerateSQL cases for type mapping, nullability with
 * defaults, and identity marking. Cases set the Global fields they rely on before building
 * objects, since Global is static state shared by every test.
 */
using System;
using System.IO;
using Xunit;

namespace obtelin.TranslateSQL.Tests
{
    public class TranslationTests
    {
        /// <summary>
        /// Reads the sample schema that stubs/start-oracle-standin.sh loads, with Global set as
        /// btnStart_Click sets it, twice in a row as two Starts do.
        /// </summary>
        [Fact]
        public void TranslatesTheSampleSchemaTwiceInARow()
        {
            Global.UserName = "test1";
            Global.UserPassword = "test1pw";
            Global.ServerName = "localhost";
            // GetTempFileName creates a fresh empty file, which both runs write and the test
            // deletes at the end.
            Global.OutputFile = Path.GetTempFileName();
            Global.IdentityColumns = "ORDER_ITEM.ORDER_ID";
            Global.ConvertNumbers = true;

            string expected = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "expected.sql"));

            // Each run builds a new DbSchema; the second run must yield the same file, so output
            // that appends or carries state over from the first run fails.
            for (int run = 0; run < 2; run++)
            {
                DbSchema schema = new DbSchema();
                schema.GetDefinition();
                schema.GenerateSQL();

                // Carriage returns are stripped so the comparison does not depend on the line
                // endings the writer uses.
                Assert.Equal(expected, File.ReadAllText(Global.OutputFile).Replace("\r\n", "\n"));
            }

            File.Delete(Global.OutputFile);
        }

        /// <summary>
        /// Conversion maps integers by precision: 2 and 4 give smallint, 9 gives int, 10 gives
        /// bigint, and 19 stays numeric(19, 0); scale 2 makes float(10). Precision 0 gives
        /// float(38) when converting and numeric(38, 19) when not.
        /// </summary>
        [Theory]
        [InlineData("NUMBER", 2, 0, true, "smallint")]
        [InlineData("NUMBER", 4, 0, true, "smallint")]
        [InlineData("NUMBER", 9, 0, true, "int")]
        [InlineData("NUMBER", 10, 0, true, "bigint")]
        [InlineData("NUMBER", 19, 0, true, "numeric(19, 0)")]
        [InlineData("NUMBER", 10, 2, true, "float(10)")]
        [InlineData("NUMBER", 0, 0, true, "float(38)")]
        [InlineData("NUMBER", 0, 0, false, "numeric(38, 19)")]
        [InlineData("BINARY_FLOAT", 0, 0, false, "float(24)")]
        [InlineData("BINARY_DOUBLE", 0, 0, false, "float(53)")]
        public void MapsOracleTypes(string type, int precision, int scale, bool convertNumbers, string expected)
        {
            Global.ConvertNumbers = convertNumbers;
            Global.IdentityColumns = "";

            // The fourth argument is the length, as the varchar(10) case shows; "Y" makes the
            // column NULL.
            DbColumn column = new DbColumn("X", new DbTable("T"), type, 22, precision, scale, "", "Y");

            Assert.Equal("[X]  " + expected + " NULL", column.GenerateSQL());
        }

        /// <summary>
        /// The lowercase "user " with a trailing space still becomes SYSTEM_USER, so defaults match
        /// regardless of case and outer spaces; an empty default adds no DEFAULT clause.
        /// </summary>
        [Theory]
        [InlineData("SYSDATE", "Y", " NULL DEFAULT GETDATE()")]
        [InlineData("user ", "N", " NOT NULL DEFAULT SYSTEM_USER")]
        [InlineData("'open'", "Y", " NULL DEFAULT 'open'")]
        [InlineData("", "N", " NOT NULL")]
        public void WritesNullabilityAndDefaults(string defaultValue, string nullable, string expected)
        {
            Global.IdentityColumns = "";

            DbColumn column = new DbColumn("X", new DbTable("T"), "VARCHAR2", 10, 0, 0, defaultValue, nullable);

            Assert.Equal("[X]  varchar(10)" + expected, column.GenerateSQL());
        }

        [Fact]
        public void MarksIdentityOnlyTheColumnsThatALineNames()
        {
            Global.ConvertNumbers = false;
            // Entries are table.column on separate lines and match regardless of case; ORDER.ID
            // stays plain because the table must match too, not just the column name.
            Global.IdentityColumns = "customer.id\r\nORDER_ITEM.ORDER_ID";

            DbColumn orderId = new DbColumn("ID", new DbTable("ORDER"), "NUMBER", 22, 10, 0, "", "N");
            DbColumn orderItemOrderId = new DbColumn("ORDER_ID", new DbTable("ORDER_ITEM"), "NUMBER", 22, 10, 0, "", "N");
            DbColumn customerId = new DbColumn("ID", new DbTable("CUSTOMER"), "NUMBER", 22, 10, 0, "", "N");

            Assert.Equal("[ID]  numeric(10, 0) NOT NULL", orderId.GenerateSQL());
            Assert.Equal("[ORDER_ID]  numeric(10, 0) IDENTITY(1,1) NOT NULL", orderItemOrderId.GenerateSQL());
            Assert.Equal("[ID]  numeric(10, 0) IDENTITY(1,1) NOT NULL", customerId.GenerateSQL());
        }
    }
}
