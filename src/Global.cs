/*
 * Holds the program's shared state and helpers as static members: the run parameters the main form
 * sets, the OLE DB connection string built from them, registry storage of settings under the
 * current user, message boxes titled with the program name, and a command-line debug switch. The
 * parameters must be set before GetConnection, which reads them through ConnectionString. The
 * nested Debug class parses the command line once, on first use, and keeps the result for the
 * process lifetime.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;

namespace obtelin.TranslateSQL
{
    public class Global
    {
        public const string PROGRAM_NAME = "TranslateSQL";
		
        protected static string _sUserName;
        protected static string _sUserPassword;
        protected static string _sServerName;
        protected static string _sOutputFile;
        protected static bool _sConvertNumbers;
        protected static string _sIdentityColumns;
		
        /// <summary>
        /// A lazily created single instance that records every command-line argument as a symbol;
        /// those symbols count only when some argument equals Debug exactly.
        /// </summary>
        protected class Debug
        {
            protected static Debug msInstance;
            protected bool mIsDebugging;
            protected System.Collections.Hashtable mDebugSymbols;

            protected Debug()
            {
                // GetCommandLineArgs puts the executable path first, so that path is recorded as a
                // symbol too.
                string[] szArgs = System.Environment.GetCommandLineArgs();
                mDebugSymbols = new System.Collections.Hashtable();
                mIsDebugging = false;
                for (int i = 0; i < szArgs.Length; ++i)
                {
                    mDebugSymbols[szArgs[i]] = true;
                    if (szArgs[i] == "Debug")
                        mIsDebugging = true;
                }
            }

            public static Debug Instance
            {
                get
                {
                    if (msInstance == null)
                        msInstance = new Debug();

                    return msInstance;
                }
            }

            public static bool Debugging
            {
                get
                {
                    return Instance.mIsDebugging;
                }
            }

            /// <summary>
            /// Returns false whenever Debug was not passed: with the arguments Debug and Trace,
            /// SymbolExists("Trace") is true, but with Trace alone it is false.
            /// </summary>
            public static bool SymbolExists(string symbol)
            {
                if (!Debugging)
                    return false;

                return Instance.mDebugSymbols.Contains(symbol);
            }
        }

        /// <summary>
        /// The protected constructor keeps outside code from creating instances; every member is
        /// used statically.
        /// </summary>
        protected Global()
        {
		
        }

        public static bool DebugSymbol(string symbol)
        {
            return Debug.SymbolExists(symbol);
        }

        /// <summary>
        /// Opens a new OLE DB connection from the current ConnectionString and returns it already
        /// open; the caller owns it and must close or dispose it. Open throws if the provider or
        /// the credentials fail.
        /// </summary>
        public static System.Data.OleDb.OleDbConnection GetConnection()
        {

            System.Data.OleDb.OleDbConnection connection = new System.Data.OleDb.OleDbConnection(ConnectionString);

            connection.Open();
			
            return connection;
        }

        static int Max(int a, int b) { if (a > b) return a; else return b; }
        static int Min(int a, int b) { if (a < b) return a; else return b; }
        static float Max(float a, float b) { if (a > b) return a; else return b; }
        static float Min(float a, float b) { if (a < b) return a; else return b; }

        #region MessageBox

        public static DialogResult AskYesNo(Form ownerForm, string question, MessageBoxIcon icon)
        {
            return MessageBox.Show(ownerForm, question, PROGRAM_NAME, MessageBoxButtons.YesNo, icon);
        }

        public static DialogResult AskYesNo(Form ownerForm, string question)
        {
            return MessageBox.Show(ownerForm, question, PROGRAM_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult AskYesNoCancel(Form ownerForm, string question, MessageBoxIcon icon)
        {
            return MessageBox.Show(ownerForm, question, PROGRAM_NAME, MessageBoxButtons.YesNoCancel, icon);
        }

        public static DialogResult AskYesNoCancel(Form ownerForm, string question)
        {
            return MessageBox.Show(ownerForm, question, PROGRAM_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Each error box puts the exception message below a first line, which is either Error or
        /// the caller's context.
        /// </summary>
        public static void ShowError(Form ownerForm, Exception ex)
        {
            MessageBox.Show(ownerForm, "Error\n" + ex.Message, PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(Form ownerForm, string context, Exception ex)
        {
            MessageBox.Show(ownerForm, context + "\n" + ex.Message, PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(Form ownerForm, string context, Exception ex, string appendText)
        {
            MessageBox.Show(ownerForm, context + "\n" + ex.Message + "\n" + appendText, PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowExclamation(Form ownerForm, string message)
        {
            MessageBox.Show(ownerForm, message, PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion

        #region Registry

        /// <summary>
        /// Reads from the program's key in the current user's hive, with one subkey per section; a
        /// missing subkey and a missing value both yield default_value. Any registry error is
        /// rethrown as a plain Exception whose message starts with the method name, so the original
        /// exception type is lost.
        /// </summary>
        public static object GetSetting(string section, string key, object default_value)
        {
            try
            {
                using (RegistryKey program = Registry.CurrentUser.OpenSubKey(@"Software\obtelin.net\TranslateSQL\"+section))
                {
                    if (program != null)
                        return program.GetValue(key, default_value);
                    else
                        return default_value;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Global.GetSetting() - " + ex.Message);
            }
        }

        public static string GetSetting(string section, string key, string default_value)
        {
            // The cast throws if the stored value is not text, for example an integer value.
            return (string)GetSetting(section, key, (object)default_value);
        }

        public static int GetSetting(string section, string key, int default_value)
        {
            // Needs an integer value; a value stored as text fails the unboxing cast, and that
            // error is outside GetSetting's wrapping.
            return (int)GetSetting(section, key, (object)default_value);
        }

        /// <summary>
        /// The null default lets a missing value be told apart from a stored one. Matching is exact
        /// and case-sensitive: True gives true, while true, 1 or any other text gives false.
        /// </summary>
        public static bool GetSetting(string section, string key, bool default_value)
        {
            string val = GetSetting(section, key, (string)null);
            if (val == null)
                return default_value;
            else
            {
                if (val == "True")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Opens Software under the current user for writing, creates the program and section
        /// subkeys or opens them if present, and writes the value. The registry API stores an int
        /// as a number and other values such as a bool as their text, e.g. True. Errors are wrapped
        /// the same way as in GetSetting.
        /// </summary>
        public static void SaveSetting(string section, string key, object val)
        {
            try
            {
                using (RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true))
                using (RegistryKey program = software.CreateSubKey(@"obtelin.net\TranslateSQL\" + section))
                    program.SetValue(key, val);
            }
            catch (Exception ex)
            {
                throw new Exception("Global.SaveSetting() - " + ex.Message);
            }
        }

        #endregion

        #region Properties

        public static string UserName
        {
            get
            {
                return _sUserName;
            }
            set
            {
                _sUserName = value;
            }
        }
        /// <summary>
        /// Write-only; the password is read back only through ConnectionString.
        /// </summary>
        public static string UserPassword
        {
            set
            {
                _sUserPassword = value;
            }
        }

        public static string ServerName
        {
            get
            {
                return _sServerName;
            }
            set
            {
                _sServerName = value;
            }
        }

        /// <summary>
        /// Built afresh on each read from the user name, password and server fields, so it reflects
        /// their latest values; Data Source takes the server name.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return "Provider=OraOLEDB.Oracle.1;Password=" + _sUserPassword + ";Persist Security Info=True;User ID=" + _sUserName + ";Data Source=" + _sServerName + ";Extended Properties=\"\"";
            }
        }
		
        public static string OutputFile
        {
            get
            {
                return _sOutputFile;
            }
            set
            {
                _sOutputFile = value;
            }
        }

        public static bool ConvertNumbers
        {
            get
            {
                return _sConvertNumbers;
            }
            set
            {
                _sConvertNumbers = value;
            }
        }
		
        /// <summary>
        /// Holds the raw text of the identity box, lines as typed; it is not split here.
        /// </summary>
        public static string IdentityColumns
        {
            get
            {
                return _sIdentityColumns;
            }
            set
            {
                _sIdentityColumns = value;
            }
        }

        #endregion

    }
}
