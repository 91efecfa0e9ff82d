/*
 * Reads an Oracle schema through OleDb from the user_* dictionary views and writes an equivalent
 * SQL Server script to Global.OutputFile. DbSchema.GetDefinition loads tables with their columns,
 * then indexes, primary keys, unique constraints, foreign keys and check constraints, and each
 * step finds objects read earlier by name through the static DbDictionary, so that order matters.
 * Each DbObject renders its own SQL text in GenerateSQL. DbSchema.GenerateSQL writes them in
 * dependency order: foreign-key drops, tables, keys, indexes, foreign keys, then checks. Columns
 * of unsupported types are dropped while loading, and objects that depend on them write empty
 * strings.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace obtelin.TranslateSQL
{
    /// <summary>
    /// Base of the schema objects: holds the Oracle name, which is never changed after construction
    /// and serves both as the DbDictionary lookup key and, bracketed, as the SQL Server identifier.
    /// </summary>
    public abstract class DbObject
    {
        private string  _name;

        public DbObject(string name)
        {
            _name = name;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Brackets the name as a SQL Server delimited identifier, so a name such as ORDER that is
        /// a reserved word becomes [ORDER] and stays usable.
        /// </summary>
        public string GetWrappedName()
        {
            return "[" + _name + "]";
        }

        /// <summary>
        /// Implementations return an empty string when the object cannot be written, and callers
        /// write that string as is, so nothing appears for it.
        /// </summary>
        public abstract string GenerateSQL();
    }

    /// <summary>
    /// One table column: its Oracle type is mapped to a DataType once, in the constructor, and
    /// GenerateSQL renders it as one column line of CREATE TABLE.
    /// </summary>
    public class DbColumn : DbObject
    {
        /// <summary>
        /// Target SQL Server types. Other marks a column whose Oracle type has no mapping, and
        /// DbTable leaves such a column out. The constructor never chooses TinyInt.
        /// </summary>
        public enum DataType
        {
            Char = 0,
            NChar = 1,
            VarChar = 2,
            NVarChar = 3,
            TinyInt = 4,
            SmallInt = 5,
            Int = 6,
            BigInt = 7,
            Float = 8,
            Numeric = 9,
            Date = 10,
            BLOB = 11,
            CLOB = 12,
            NCLOB = 13,
            Raw = 14,
            Other = 15
        }

        /// <summary>
        /// Owning table, used in the unsupported-type warning and to match identity entries written
        /// as table.column.
        /// </summary>
        protected DbTable   _table;
        protected DataType  _type;
        protected int       _length;
        /// <summary>
        /// Digits of the number; set to 38 when Oracle reports neither precision nor scale, and
        /// replaced with 24 or 53 for the binary float types.
        /// </summary>
        protected int       _precision;
        protected int       _scale;        
        /// <summary>
        /// Trimmed Oracle default expression, empty when the column has none.
        /// </summary>
        protected string    _defaultValue;
        protected bool      _nullable;
      
        /// <summary>
        /// precision and scale arrive as 0 when Oracle's values are null, because the reading query
        /// wraps them in NVL. nullable is Oracle's Y/N flag, and only exactly "Y" gives a nullable
        /// column.
        /// </summary>
        public DbColumn(string name, DbTable table, string type, int length, int precision, int scale, string defaultValue, string nullable)
            : base(name)
        {
            // A NUMBER with no declared precision or scale arrives as 0 and 0 and gets 38 and 19.
            // Traced: without ConvertNumbers it becomes numeric(38, 19); with it, scale 19 is
            // nonzero, so it becomes float(38). Other types get the same values and never use
            // them.
            if (precision == 0 && scale == 0)
            {
                precision = 38;
                scale = 19;
            }

            this._table = table;
            this._length = length;
            this._precision = precision;
            this._scale = scale;            
            // Trimming lets a default made only of whitespace count as none in GenerateSQL. A
            // missing default must be passed as an empty string, because Trim on null throws.
            this._defaultValue = defaultValue.Trim();
            this._nullable = (nullable == "Y" ? true : false);

            // Oracle reports TIMESTAMP with its fractional precision, as TIMESTAMP(6), which is
            // dropped here so the type matches TIMESTAMP.
            switch (Regex.Replace(type, @"^TIMESTAMP\(\d\)$", "TIMESTAMP"))
            {
                case "CHAR":
                    _type = DataType.Char;
                    break;
                case "NCHAR":
                    _type = DataType.NChar;
                    break;
                case "NVARCHAR2":
                    _type = DataType.NVarChar;
                    break;
                case "VARCHAR2":
                    _type = DataType.VarChar;
                    break;
                // With ConvertNumbers set, whole numbers get the smallest integer type whose
                // digits fit, negatives included: precision 1-4 gives smallint, 5-9 int, 10-18
                // bigint, and 19 or more stays numeric. For example NUMBER(10) becomes bigint
                // because 10 digits can exceed int's range. Any nonzero scale becomes float,
                // written with the stored precision.
                case "NUMBER":
                    if (Global.ConvertNumbers == true)
                    {
                        if (scale == 0)
                        {
                            if (precision > 18)
                                _type = DataType.Numeric;
                            else
                            if (precision > 9)
                                _type = DataType.BigInt;
                            else
                            if (precision > 4)
                                _type = DataType.Int;
                            else
                                _type = DataType.SmallInt;
                        }
                        else
                        {
                            _type = DataType.Float;
                        }
                    }
                    else
                    {
                        _type = DataType.Numeric;
                    }
                    break;
                // 24 and 53 are the SQL Server float precisions for 4-byte and 8-byte values,
                // which match Oracle's single and double binary floats.
                case "BINARY_FLOAT":
                    _type = DataType.Float;
                    _precision = 24;
                    break;
                case "BINARY_DOUBLE":
                    _type = DataType.Float;
                    _precision = 53;
                    break;
                // Oracle DATE also holds a time of day, so it goes to datetime together with
                // TIMESTAMP.
                case "DATE":
                case "TIMESTAMP":
                    _type = DataType.Date;
                    break;
                // LONG RAW joins BLOB and LONG joins CLOB, so they render as image and text.
                case "LONG RAW":
                case "BLOB":
                    _type = DataType.BLOB;
                    break;
                case "LONG":
                case "CLOB":
                    _type = DataType.CLOB;
                    break;
                case "NCLOB":
                    _type = DataType.NCLOB;
                    break;
                case "RAW":
                    _type = DataType.Raw;
                    break;
                // The warning names the column. Other makes DbTable.DbGetDefinition leave the
                // column out, so any later lookup of it by name returns null.
                default:
                    MessageBox.Show(null, _table.Name + "." + Name + " is a '" + type + "' column, which is an unsupported type - the column will be skipped", "CopySchema", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _type = DataType.Other;
                    break;                
            }
        }
        
        /// <summary>
        /// Builds one column definition from the bracketed name, the type with its length or
        /// precision, an optional IDENTITY, NULL or NOT NULL, and an optional DEFAULT. For example,
        /// a NUMBER(6) column QTY that is not null with default 0, read with ConvertNumbers set,
        /// renders as [QTY], int, NOT NULL and DEFAULT 0.
        /// </summary>
        public override string GenerateSQL()
        {
            string  strSQL = GetWrappedName() + " ";

            switch (_type)
            {
                case DataType.Char:
                    strSQL += " char(" + _length + ")";
                    break;
                case DataType.NChar:
                    strSQL += " nchar(" + _length + ")";
                    break;
                case DataType.VarChar:
                    strSQL += " varchar(" + _length + ")";
                    break;
                case DataType.NVarChar:
                    strSQL += " nvarchar(" + _length + ")";
                    break;
                case DataType.TinyInt:
                    strSQL += " tinyint";
                    break;
                case DataType.SmallInt:
                    strSQL += " smallint";
                    break;
                case DataType.Int:
                    strSQL += " int";
                    break;
                case DataType.BigInt:
                    strSQL += " bigint";
                    break;
                case DataType.Float:
                    // Float carries _precision, so BINARY_DOUBLE gives float(53) and NUMBER(10,2)
                    // read with ConvertNumbers gives float(10).
                    strSQL += " float(" + _precision + ")";
                    break;
                case DataType.Numeric:
                    // Numeric keeps Oracle's precision and scale: NUMBER(12,2) read without
                    // ConvertNumbers gives numeric(12, 2).
                    strSQL += " numeric(" + _precision + ", " + _scale + ")";
                    break;
                case DataType.Date:
                    strSQL += " datetime";
                    break;
                case DataType.BLOB:
                    strSQL += " image";
                    break;
                case DataType.CLOB:
                    strSQL += " text";
                    break;
                case DataType.NCLOB:
                    strSQL += " ntext";
                    break;
                case DataType.Raw:
                    // RAW uses data_length, Oracle's size in bytes, as the varbinary size.
                    strSQL += " varbinary(" + _length + ")";
                    break;
                default:
                    // DbTable drops Other columns before GenerateSQL is called, so a column loaded
                    // through DbTable does not reach this branch.
                    throw new Exception("invalid datatype in DbColumn.GenerateSQL()");
            }

            // Global.IdentityColumns holds one table.column a line; the column is IDENTITY(1,1)
            // when a line names it, case-insensitively, whatever the lines end with.
            foreach (string line in Global.IdentityColumns.Split('\n'))
            {
                if (String.Compare(line.Trim(), _table.Name + "." + Name, true) == 0)
                {                
                    // The first matching line is enough, and breaking keeps IDENTITY from being
                    // added twice when a name is listed more than once.
                    strSQL += " IDENTITY(1,1)";
                    break;
                }
            }

            if (_nullable == true)            
                strSQL += " NULL";            
            else
                strSQL += " NOT NULL";            

            if (_defaultValue != "")
            {
                strSQL += " DEFAULT ";
                // Only a default that is exactly SYSDATE or USER, in any letter case, is
                // translated. Any other text, such as 0, 'N' or a longer expression, is copied as
                // written.
                switch (_defaultValue.ToUpper())
                {
                    case "SYSDATE":
                        strSQL += "GETDATE()";
                        break;
                    case "USER":
                        strSQL += "SYSTEM_USER";
                        break;
                    default:
                        strSQL += _defaultValue;
                        break;
                }
            }

            return strSQL;            
        }

        /// <summary>
        /// Columns are equal when their names match, whatever their tables, so same-named columns
        /// of two tables compare equal. obj must be a DbColumn, or the cast throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) 
                return false;

            DbColumn objAsColumn = (DbColumn) obj;
            
            if (this.Name == objAsColumn.Name)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }


        /// <summary>
        /// Handles a null left side without calling Equals: two nulls are equal, and a null and a
        /// column are not. Otherwise Equals decides by name.
        /// </summary>
        public static bool operator== (DbColumn n1, DbColumn n2)
        {
            if (object.ReferenceEquals (null, n1))
                if (object.ReferenceEquals (null, n2))
                    return true;
                else
                    return false;

            return n1.Equals (n2);
        }

        /// <summary>
        /// Exact negation of ==, with the same handling of null.
        /// </summary>
        public static bool operator != (DbColumn n1, DbColumn n2)
        {
            if (object.ReferenceEquals (null, n1))
                if (object.ReferenceEquals (null, n2))
                    return false;
                else
                    return true;

            return !n1.Equals (n2);
        }

        public DbTable Table
        {
            get
            {
                return _table;
            }
        }

        public DataType Type
        {
            get
            {
                return _type;
            }
        }

        public int Length
        {
            get
            {
                return _length;
            }
        }

        public int Scale
        {
            get
            {
                return _scale;
            }
        }

        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
        }

        public bool Nullable
        {
            get
            {
                return _nullable;
            }

            // DbSchema.GetCheckConstraints sets this after the column is read, when Oracle stores
            // a NOT NULL check for the column.
            set
            {
                _nullable = value;
            }
        }
    }

    /// <summary>
    /// An Oracle check condition, other than a single-column NOT NULL, written as a CHECK
    /// constraint on its table.
    /// </summary>
    public class DbConstraintCheck : DbObject
    {
        protected DbTable       _table;
        protected string        _check;

        public DbConstraintCheck(string name, DbTable table, string check)
            : base(name)
        {
            this._table = table;
            this._check = check;
        }

        /// <summary>
        /// The condition text goes into CHECK(...) verbatim. For example, check CK_QTY on ORDERS
        /// with condition QTY &gt; 0 gives ALTER TABLE [ORDERS] ADD CONSTRAINT [CK_QTY] CHECK(QTY
        /// &gt; 0), followed by GO.
        /// </summary>
        public override string GenerateSQL()
        {
            string  strSql;

            strSql = "ALTER TABLE " + _table.GetWrappedName();
            strSql += " ADD CONSTRAINT " + GetWrappedName() + " CHECK(" + _check + ")\r\nGO\r\n";

            return strSql;
        }
    }

    /// <summary>
    /// A foreign key. Its own columns are read from Oracle at construction, and the referenced
    /// columns come from the primary key object it is given.
    /// </summary>
    public class DbConstraintFK : DbObject
    {
        protected DbTable           _table;
        protected ArrayList         _columns;
        /// <summary>
        /// Found by the referenced constraint's name among primary keys only, so it is null when
        /// the reference is a unique constraint or any other name not stored there.
        /// </summary>
        protected DbConstraintPrimary    _primaryKey;

        public DbConstraintFK(string name, DbTable table, DbConstraintPrimary primaryKey)
            : base(name)
        {
            this._table = table;
            this._primaryKey = primaryKey;
            _columns = new ArrayList();

            // Queries during construction, so the table's columns must already be loaded for
            // GetColumn to resolve them.
            DbGetColumns();
        }

        /// <summary>
        /// Reads the key columns in position order and resolves each against the table, so the nth
        /// column pairs with the nth referenced column. A column the table skipped is stored as
        /// null, which GenerateSQL checks for.
        /// </summary>
        protected void DbGetColumns()
        {
            OleDbConnection         conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand            cmd = new OleDbCommand("SELECT column_name FROM user_cons_columns " +      
                                                    "WHERE constraint_name = ? ORDER BY position", conn);
            OleDbDataReader         rdr;

            // OleDb binds ? markers by position, so the parameter name here is only a placeholder.
            cmd.Parameters.AddWithValue("?", this.Name);

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                _columns.Add(_table.GetColumn(rdr.GetString(0)));
            }

            rdr.Close();
            conn.Close();
            
        }

        /// <summary>
        /// Returns an empty string when the referenced key is not a primary key that
        /// FindPrimaryKey found, such as a unique constraint, when either side has no columns, or
        /// when one of its columns was skipped, so a key that could not be resolved writes nothing
        /// instead of invalid SQL.
        /// </summary>
        public override string GenerateSQL()
        {
            if (_primaryKey == null || _primaryKey.Index.Columns.Count == 0)            
                return "";

            if (_columns.Count == 0 || _columns.Contains(null))
                return "";

            string  strSql;
            DbColumn                    column;
            DbIndex.IndexColumn         indexColumn;

            // For example, FK_EMP_DEPT on EMP(DEPT_ID) referencing DEPT's key on ID renders ALTER
            // TABLE [EMP] ADD CONSTRAINT [FK_EMP_DEPT] FOREIGN KEY([DEPT_ID]) REFERENCES
            // [DEPT]([ID]), then GO.
            strSql = "ALTER TABLE " + _table.GetWrappedName();
            strSql += " ADD CONSTRAINT " + GetWrappedName();
            strSql += " FOREIGN KEY";
            strSql += "(";
            column = (DbColumn) _columns[0];
            strSql += column.GetWrappedName();
            for (int i = 1; i < _columns.Count; i++)
            {
                column = (DbColumn) _columns[i];
                strSql += ", " + column.GetWrappedName();
            }
            strSql += ")";

            // Referenced columns come from the primary key's index in its column order and are
            // paired by position with this key's columns.
            strSql += " REFERENCES " + _primaryKey.Table.GetWrappedName() + "(";
            indexColumn = (DbIndex.IndexColumn) _primaryKey.Index.Columns[0];
            strSql += indexColumn.column.GetWrappedName();
            for (int i = 1; i < _primaryKey.Index.Columns.Count; i++)
            {
                indexColumn = (DbIndex.IndexColumn) _primaryKey.Index.Columns[i];
                strSql += ", " + indexColumn.column.GetWrappedName();
            }
            
            strSql += ")";
            strSql += "\r\nGO\r\n";

            return strSql;
        }

        /// <summary>
        /// Emits a drop that runs only if a constraint with this name exists, so the script can run
        /// against a database with or without the schema. DbSchema writes these first so that the
        /// tables they reference can be dropped.
        /// </summary>
        public string GenerateDropSQL()
        {
            string strSql = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].";
            strSql += GetWrappedName();
            strSql += "') and OBJECTPROPERTY(id, N'IsConstraint') = 1)";
            strSql += "alter table " + _table.GetWrappedName();
           
            strSql += " drop constraint [" + Name + "]";            
            strSql += "\r\nGO\r\n";

            return strSql;
        }


    }

    /// <summary>
    /// A primary key built on the index Oracle uses for it; its columns and clustering come from
    /// that index.
    /// </summary>
    public class DbConstraintPrimary : DbObject
    {
        protected DbTable           _table;
        protected DbIndex           _index;

        public DbConstraintPrimary(string name, DbTable table, DbIndex index)
            : base(name)
        {
            this._table = table;
            this._index = index;
        }

        public override string GenerateSQL()
        {
            // An index that lost its columns because one of them was skipped writes no key.
            if (_index.Columns.Count == 0)            
                return "";
            
            string                      strSql;
            DbIndex.IndexColumn         indexColumn;

            strSql = "ALTER TABLE " + _table.GetWrappedName();
            strSql += " ADD CONSTRAINT " + GetWrappedName();
            strSql += " PRIMARY KEY";
            // A key whose index was read as IOT - TOP becomes CLUSTERED, and any other key becomes
            // NONCLUSTERED.
            strSql += (_index.isIOT == true ? " CLUSTERED": " NONCLUSTERED");
            strSql += "(";
            indexColumn = (DbIndex.IndexColumn) _index.Columns[0];
            strSql += indexColumn.column.GetWrappedName();
            for (int i = 1; i < _index.Columns.Count; i++)
            {
                indexColumn = (DbIndex.IndexColumn) _index.Columns[i];
                strSql += ", " + indexColumn.column.GetWrappedName();
            }
            strSql += ")";
            
            strSql += "\r\nGO\r\n";

            return strSql;
        }

        /// <summary>
        /// DbConstraintFK reads the referenced columns through this.
        /// </summary>
        public DbIndex Index
        {
            get
            {
                return _index;
            }
        }

        public DbTable Table
        {
            get
            {
                return _table;
            }
        }
    }

    /// <summary>
    /// Same shape as the primary key but with UNIQUE. DbSchema writes it instead of any index that
    /// has the constraint's name.
    /// </summary>
    public class DbConstraintUnique : DbObject
    {
        protected DbTable       _table;
        protected DbIndex       _index;

        public DbConstraintUnique(string name, DbTable table, DbIndex index)
            : base(name)
        {
            this._table = table;
            this._index = index;
        }

        /// <summary>
        /// Follows DbConstraintPrimary.GenerateSQL, including the empty result for an index with no
        /// columns.
        /// </summary>
        public override string GenerateSQL()
        {
            if (_index.Columns.Count == 0)            
                return "";

            string                      strSql;
            DbIndex.IndexColumn         indexColumn;

            strSql = "ALTER TABLE " + _table.GetWrappedName();
            strSql += " ADD CONSTRAINT " + GetWrappedName();
            strSql += " UNIQUE";
            strSql += (_index.isIOT == true ? " CLUSTERED": " NONCLUSTERED");
            strSql += "(";
            indexColumn = (DbIndex.IndexColumn) _index.Columns[0];
            strSql += indexColumn.column.GetWrappedName();
            for (int i = 1; i < _index.Columns.Count; i++)
            {
                indexColumn = (DbIndex.IndexColumn) _index.Columns[i];
                strSql += ", " + indexColumn.column.GetWrappedName();
            }
            strSql += ")";
            
            strSql += "\r\nGO\r\n";

            return strSql;
        }        
    }

    /// <summary>
    /// Static registry keyed by name, through which each loading step finds objects read earlier.
    /// Primary keys and unique constraints get their own tables. Tables, indexes and any other
    /// object share one table, so a table and an index with the same name collide.
    /// </summary>
    public class DbDictionary
    {
        private Hashtable hash;
        private Hashtable primaryKeys;
        private Hashtable uniqueConstraints;
        /// <summary>
        /// The shared instance. Each new DbDictionary replaces it, and DbSchema.GetDefinition uses
        /// that to start from empty tables.
        /// </summary>
        private static DbDictionary __instance;

        public DbDictionary()
        {
            __instance = this;
            hash = new Hashtable();
            primaryKeys =  new Hashtable();
            uniqueConstraints = new Hashtable();
        }

        /// <summary>
        /// Creates an instance on first use if none exists yet.
        /// </summary>
        private static DbDictionary Instance
        {
            get
            {
                if (__instance == null)
                    __instance = new DbDictionary();
            return __instance;
            }
        }

        /// <summary>
        /// Dispatch is on the exact runtime type. Hashtable.Add throws on a name already present in
        /// the chosen table.
        /// </summary>
        public static void Add(DbObject o)
        {
            if (o.GetType() == (typeof(DbConstraintPrimary)))
            {
                Instance.primaryKeys.Add(o.Name, o);
            }
            else            
            if (o.GetType() == typeof(DbConstraintUnique))
            {
                Instance.uniqueConstraints.Add(o.Name, o);
            }
            else            
            {
                Instance.hash.Add(o.Name, o);
            }
        }

        /// <summary>
        /// Returns null for a name that is not stored. It reads __instance directly, so a
        /// DbDictionary must already exist, and GetDefinition creates one. Keys match
        /// case-sensitively.
        /// </summary>
        public static DbObject Find(string name)
        {
            return (DbObject) __instance.hash[name];
        }
        
        /// <summary>
        /// Keyed by constraint name and null when the name is absent. Foreign keys and the index
        /// filter in DbSchema.GenerateSQL rely on that null.
        /// </summary>
        public static DbConstraintPrimary FindPrimaryKey(string name)
        {
            return (DbConstraintPrimary) Instance.primaryKeys[name];
        }

        public static DbConstraintUnique FindUniqueConstraint(string name)
        {
            return (DbConstraintUnique) Instance.uniqueConstraints[name];
        }
    }



    /// <summary>
    /// An Oracle index. Its flags are set at construction from user_indexes, and DbGetDefinition
    /// fills its columns afterward.
    /// </summary>
    public class DbIndex : DbObject
    {
        private DbTable     _table;
        private bool        _isUnique;
        private bool        _isIOT;
        private ArrayList   _columns;

        public DbIndex(string name, DbTable table, string uniqueness, string indexType)
            : base(name)
        {
            _columns = new ArrayList();

            if (uniqueness == "UNIQUE")
                _isUnique = true;
            else
                _isUnique = false;

            // Only NORMAL and IOT - TOP are expected. Any other index type is reported in a
            // message box and treated as nonclustered.
            if (indexType == "NORMAL")
                _isIOT = false;
            else
            if (indexType == "IOT - TOP")
                _isIOT = true;
            else
            {
                MessageBox.Show("Index '" + Name + "' has unknown index_type '" + indexType + "'");
                _isIOT = false;
            }

            _table = table;
        }

        /// <summary>
        /// One index key column and its sort direction.
        /// </summary>
        public class IndexColumn
        {
            public DbColumn     column;
            public bool         isAscending;
        }

        /// <summary>
        /// Must run after the table's columns are loaded, because each column name is resolved
        /// through DbTable.GetColumn.
        /// </summary>
        public virtual void DbGetDefinition()
        {
            OleDbConnection         conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand            cmd = new OleDbCommand("SELECT column_name, descend FROM user_ind_columns " +
                                                        "WHERE index_name = ? " +
                                                        "ORDER BY column_position", conn);
            OleDbDataReader         rdr;

            cmd.Parameters.AddWithValue("?", Name);

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                IndexColumn column = new IndexColumn();
                column.column = _table.GetColumn(rdr.GetString(0));
                // Anything other than exactly ASC in descend is taken as descending.
                column.isAscending = (rdr.GetString(1) == "ASC" ? true : false);

                // A column not in the table, such as a skipped unsupported column or the hidden
                // column of a function-based index, leaves the index with no columns, so it and its
                // key write nothing.
                if (column.column == null)
                {
                    _columns.Clear();
                    break;
                }

                _columns.Add(column);
            }

            rdr.Close();
            conn.Close();            
        }

        /// <summary>
        /// For example, a unique index IX_EMP_CODE on EMP(CODE ASC) renders CREATE UNIQUE
        /// NONCLUSTERED INDEX with its bracketed name on [EMP]([CODE] ASC), then GO. An index with
        /// no columns writes nothing.
        /// </summary>
        public override string GenerateSQL()
        {
            if (_columns.Count == 0)
                return "";

            string  strSql;

            strSql = "CREATE" + (_isUnique == true ? " UNIQUE" : "");
            strSql += (_isIOT == true ? " CLUSTERED": " NONCLUSTERED");
            strSql += " INDEX " + GetWrappedName();
            strSql += "ON " + _table.GetWrappedName() + "(";

            IndexColumn indexColumn = (IndexColumn) _columns[0];
            strSql += indexColumn.column.GetWrappedName();
            strSql += (indexColumn.isAscending == true ? " ASC" : " DESC");
           
            for (int i = 1; i < _columns.Count; i++)
            {
                indexColumn = (IndexColumn) _columns[i];
                strSql += ", " + indexColumn.column.GetWrappedName();
                strSql += (indexColumn.isAscending == true ? " ASC" : " DESC");
            }

            strSql += ")";
            strSql += "\r\nGO\r\n";

            return strSql;
        }

        public ArrayList Columns
        {
            get
            {
                return _columns;
            }
        }

        public bool isIOT
        {
            get
            {
                return _isIOT;
            }
        }

    }

    /// <summary>
    /// Holds every object read from one Oracle schema, in lists kept in read order, and writes them
    /// to one script.
    /// </summary>
    public class DbSchema
    {
        private ArrayList   _tables;
        private ArrayList   _indexes;
        private ArrayList   _primaryKeys;
        private ArrayList   _uniqueConstraints;
        private ArrayList   _FKs;
        private ArrayList   _checkConstraints;

        public DbSchema()
        {
            _tables = new ArrayList();
            _indexes = new ArrayList();
            _primaryKeys = new ArrayList();
            _uniqueConstraints = new ArrayList();
            _FKs = new ArrayList();
            _checkConstraints = new ArrayList();
        }

        /// <summary>
        /// Steps run in dependency order: indexes look up tables, primary and unique keys look up
        /// tables and indexes, foreign keys look up tables and primary keys, and checks look up
        /// tables and columns. In another order those lookups would return null.
        /// </summary>
        public void GetDefinition()
        {
            // A new dictionary becomes the shared one, so each reading starts empty.
            new DbDictionary();
            GetTables();
            GetIndexes();
            GetPrimaryKeys();
            GetUniqueConstraints();
            GetForeignKeys();
            GetCheckConstraints();
        }

        /// <summary>
        /// Reads all table names and closes that reader before loading columns, so each table's
        /// query runs on its own connection with no reader left open here.
        /// </summary>
        private void GetTables()
        {
            OleDbConnection conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand    cmd = new OleDbCommand("SELECT table_name FROM user_tables", conn);
            OleDbDataReader rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                DbTable table = new DbTable(rdr.GetString(0));

                DbDictionary.Add(table);
                _tables.Add(table);
            }

            rdr.Close();
            conn.Close();

            foreach(DbTable table in _tables)
            {
                table.DbGetDefinition();
            }
        }        

        /// <summary>
        /// The query leaves out LOB indexes. Each index is registered under its name so that keys
        /// can find it, and its columns are read in a second pass after the reader closes.
        /// </summary>
        private void GetIndexes()
        {
            OleDbConnection conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand    cmd = new OleDbCommand("SELECT index_name, table_name, uniqueness, index_type " +
                                                    "FROM user_indexes WHERE index_type != 'LOB'", conn);
            OleDbDataReader rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                // The table is found by name, so an index on a table that user_tables did not list
                // gets a null table.
                DbIndex index = new DbIndex(rdr.GetString(0), (DbTable) DbDictionary.Find(rdr.GetString(1)), 
                                                rdr.GetString(2), rdr.GetString(3));

                DbDictionary.Add (index);
                _indexes.Add(index);
            }

            rdr.Close();
            conn.Close();

            foreach (DbIndex index in _indexes)
            {
                index.DbGetDefinition();
            }
        }

        private void GetPrimaryKeys()
        {
            OleDbConnection         conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand            cmd = new OleDbCommand("SELECT constraint_name, table_name, index_name FROM user_constraints " +
                                                            "WHERE constraint_type = 'P'", conn);
            OleDbDataReader         rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                // The index is looked up by the index_name Oracle reports for the key, and that
                // lookup gives the key its columns and clustering.
                DbConstraintPrimary primaryKey = new DbConstraintPrimary(rdr.GetString(0), (DbTable) DbDictionary.Find(rdr.GetString(1)), 
                                                (DbIndex) DbDictionary.Find(rdr.GetString(2)));
                DbDictionary.Add (primaryKey);
                _primaryKeys.Add(primaryKey);
            }

            rdr.Close();
            conn.Close();
        }       

        private void GetUniqueConstraints()
        {
            OleDbConnection conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand    cmd = new OleDbCommand("SELECT constraint_name, table_name, index_name FROM user_constraints " +
                                                            "WHERE constraint_type = 'U'", conn);
            OleDbDataReader         rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                DbConstraintUnique uniqueConstraint = new DbConstraintUnique(rdr.GetString(0), (DbTable) DbDictionary.Find(rdr.GetString(1)), 
                                                    (DbIndex) DbDictionary.Find(rdr.GetString(2)));
                DbDictionary.Add (uniqueConstraint);
                _uniqueConstraints.Add(uniqueConstraint);
            }

            rdr.Close();
            conn.Close();
        }      

        private void GetForeignKeys()
        {
            OleDbConnection conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand    cmd = new OleDbCommand("SELECT constraint_name, table_name, r_constraint_name FROM user_constraints " +
                                                    "WHERE constraint_type = 'R'", conn);
            OleDbDataReader rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                // Foreign keys are not registered in DbDictionary. r_constraint_name is the
                // referenced key, searched only among primary keys. Each key reads its own columns
                // on a separate connection while this reader stays open.
                DbConstraintFK FK = new DbConstraintFK(rdr.GetString(0), (DbTable) DbDictionary.Find(rdr.GetString(1)), 
                                                DbDictionary.FindPrimaryKey(rdr.GetString(2)));

                _FKs.Add(FK);
            }

            rdr.Close();
            conn.Close();
        }      

        private void GetCheckConstraints()
        {   
            // Oracle stores NOT NULL as a check constraint of the form "COLUMN" IS NOT NULL. These
            // are turned into NOT NULL on the column instead of a CHECK, and the double-quoted
            // name in the text is taken as the column; any other condition stays a CHECK.
            Regex   rgx1 = new Regex("^\"[^\"]*\" IS NOT NULL$", RegexOptions.IgnoreCase);
            // The lazy match stops at the first closing quote, so only the text between the first
            // pair of quotes is taken.
            Regex   rgx2 = new Regex("\".*?\"");
            Match   mt;

            OleDbConnection conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand    cmd = new OleDbCommand("SELECT constraint_name, table_name, search_condition FROM user_constraints " +
                                                    "WHERE constraint_type = 'C'", conn);
            OleDbDataReader rdr;

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {
                mt = rgx1.Match(rdr.GetString(2));
                if (mt.Success)
                {
                    mt = rgx2.Match(rdr.GetString(2));
                    if (mt.Success)
                    {
                        // Strips the surrounding quotes, so "HIRE_DATE" becomes HIRE_DATE, then
                        // looks the name up case-sensitively on the table. A skipped column is
                        // ignored.
                        string columnName = mt.Value.Substring(1, mt.Value.Length -2);
                        DbTable table = (DbTable) DbDictionary.Find(rdr.GetString(1));
                        DbColumn column = table.GetColumn(columnName);
                        if (column != null)
                            column.Nullable = false;
                    }
                    else
                    {
                        MessageBox.Show("Failed to find the matching pair of double quotes");
                    }

                    // Whether or not the name was found, a NOT NULL check never produces a CHECK
                    // constraint.
                    continue;
                }

                DbConstraintCheck check = new DbConstraintCheck(rdr.GetString(0), (DbTable) DbDictionary.Find(rdr.GetString(1)), rdr.GetString(2));
                _checkConstraints.Add(check);
            }

            rdr.Close();
            conn.Close();
        }

        /// <summary>
        /// Overwrites Global.OutputFile. Guarded foreign-key drops come first so old tables can be
        /// dropped, then CREATE TABLE statements, then primary and unique keys on the new tables,
        /// then the remaining indexes, then foreign keys once the referenced keys exist, then
        /// checks.
        /// </summary>
        public void GenerateSQL()
        {
            FileInfo    info = new FileInfo(Global.OutputFile);
            StreamWriter writer = info.CreateText();

            foreach (DbConstraintFK FK in _FKs)
            {
                writer.Write(FK.GenerateDropSQL());
            }

            foreach (DbTable table in _tables)
            {
                writer.Write(table.GenerateSQL());
            }            

            foreach (DbConstraintPrimary pk in _primaryKeys)
            {                
                writer.Write(pk.GenerateSQL());
            }

            foreach (DbConstraintUnique unique in _uniqueConstraints)
            {                
                writer.Write(unique.GenerateSQL());
            }            

            foreach (DbIndex index in _indexes)
            {
                // An index is written only when no primary key and no unique constraint has the
                // same name, because creating such a constraint in SQL Server builds its own
                // index.
                if (DbDictionary.FindPrimaryKey(index.Name) == null)

                if (DbDictionary.FindUniqueConstraint(index.Name) == null)
                {
                    writer.Write(index.GenerateSQL());
                }
            }

            foreach (DbConstraintFK FK in _FKs)
            {
                writer.Write(FK.GenerateSQL());
            }

            foreach (DbConstraintCheck check in _checkConstraints)
            {
                writer.Write(check.GenerateSQL());
            }         

            writer.Close();
        }        
    }

    /// <summary>
    /// A table and its supported columns, in Oracle column order.
    /// </summary>
    public class DbTable : DbObject
    {
        protected  ArrayList    _columns;

        public DbTable(string name)
            : base(name)
        {
            _columns = new ArrayList();
        }

        /// <summary>
        /// Reads the columns with null precision and scale turned into 0 and a null default passed
        /// as an empty string. Columns of type Other are not kept, so later lookups of them return
        /// null.
        /// </summary>
        public virtual void DbGetDefinition()
        {
            OleDbConnection         conn = new OleDbConnection(Global.ConnectionString);
            OleDbCommand            cmd = new OleDbCommand("SELECT column_name, data_type, data_length, " +
                                                                "NVL(data_precision,0) as data_precision, NVL(data_scale,0) as data_scale, " +
                                                                "data_default, nullable FROM user_tab_columns " +
                                                                "WHERE table_name = ? ORDER BY column_id", conn);
            OleDbDataReader         rdr;
            DbColumn                column;

            cmd.Parameters.AddWithValue("?", Name);

            conn.Open();
            rdr = cmd.ExecuteReader();

            while(rdr.Read())
            {             
                // (string name, DbTable table, string type, int length, int precision, int scale, string defaultValue, string nullable)
                column = new DbColumn(rdr.GetString(0),                                                          // name
                                        this,                                                                    // table,
                                        rdr.GetString(1),                                                        // type
                                        (int) rdr.GetDecimal(2),                                                 // length
                                        (int) rdr.GetDecimal(3),                                                 // precision
                                        (int) rdr.GetDecimal(4),                                                 // scale
                                        (rdr.IsDBNull(5) == true ? "" : rdr.GetString(5)),                       // defaultValue
                                        rdr.GetString(6));                                                       // nullable

                if (column.Type != DbColumn.DataType.Other)
                    _columns.Add(column);
            }

            rdr.Close();
            conn.Close();
        }

        /// <summary>
        /// Linear, case-sensitive search by exact name. Returns null when the column is missing or
        /// was skipped, and callers check for that.
        /// </summary>
        public DbColumn GetColumn(string name)
        {
            foreach (DbColumn column in _columns)
            {
                if (column.Name == name)
                    return column;
            }

            return null;
        }

        /// <summary>
        /// Returns nothing for a table with no supported columns. Otherwise it writes a guarded
        /// drop of the dbo table, then CREATE TABLE with one column definition per line separated
        /// by commas. For table T with columns A and B that gives the drop guard, CREATE TABLE
        /// [T](, A's line, a comma, B's line, ) and GO.
        /// </summary>
        public override string GenerateSQL()
        {
            if (_columns.Count == 0)            
                return "";            

            DbColumn                column;
            StringBuilder           ret=new StringBuilder();

            // The existence check and the drop both name the dbo owner.
            ret.Append("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].");
            ret.Append(GetWrappedName());
            ret.Append("') and OBJECTPROPERTY(id, N'IsUserTable') = 1)");
            ret.Append("drop table [dbo].[" + Name + "]\r\nGO\r\n\r\n");

            ret.Append("CREATE TABLE " + GetWrappedName() + "(\r\n");

            column = (DbColumn) _columns[0];
            ret.Append(column.GenerateSQL());

            for(int i = 1; i < _columns.Count; i++)            
            {
                ret.Append(",\r\n");
                column = (DbColumn) _columns[i];
                ret.Append(column.GenerateSQL());
            }

            ret.Append(")\r\nGO\r\n\r\n");
            
            return ret.ToString();
        }

        /// <summary>
        /// Returns the list itself, so changes made through it change the table's columns.
        /// </summary>
        public ArrayList Columns
        {
            get
            {
                return _columns;
            }
        }
    }



}
