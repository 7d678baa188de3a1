// Stand-in for the framework library Ixlelin.Framework.Util (see README).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public class LogisticException : Exception
    {
        private string _Name;
        private string _Logistic;
        private string _Refx;
        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            _Name = cName;
            _Logistic = cLogistic;
            _Refx = cRefx;
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Logistic
        {
            get { return _Logistic; }
            set { _Logistic = value; }
        }
        public string Refx
        {
            get { return _Refx; }
            set { _Refx = value; }
        }
    }

    /// <summary>
    /// Rows with declared columns; each row is a VContexts that also holds its PK_DATA.
    /// </summary>
    public class Wxf
    {
        private List<AttributeMapping> _Columns = new List<AttributeMapping>();
        private List<VContexts> _Rows = new List<VContexts>();
        private VContexts _Row = new VContexts();
        public List<AttributeMapping> Columns
        {
            get { return _Columns; }
        }
        public List<VContexts> Rows
        {
            get { return _Rows; }
        }
        public object this[string cName]
        {
            set { _Row[cName] = Convert.ToString(value); }
        }
        public string PK_DATA
        {
            get { return _Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }
        public void XDeclareStart()
        {
            _Columns = new List<AttributeMapping>();
            _Rows = new List<VContexts>();
        }
        public void XDeclare(AttributeMapping oMapping) { _Columns.Add(oMapping); }
        public void XDeclareFinal() { }
        public void AddNew() { _Row = new VContexts(); }
        public void Update() { _Rows.Add(_Row); }
    }

    public class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }
        public static string XRequest(string cName)
        {
            HttpContext oContext = HttpContext.Current;
            if (oContext == null) return "";
            return oContext.Request.Form[cName] ?? oContext.Request.QueryString[cName] ?? "";
        }
        // The framework's own tables are read as rows of named text values.
        internal static List<VContexts> Select(StreamContext oTrans, string cSql, params object[] oValues)
        {
            List<string> oNames = new List<string>();
            List<VContexts> oRows = new List<VContexts>();
            foreach (object[] oRow in oTrans.Execute(cSql, new List<object>(oValues), oNames))
            {
                VContexts oContexts = new VContexts();
                for (int i = 0; i < oNames.Count; i++) oContexts[oNames[i]] = Convert.ToString(oRow[i]);
                oRows.Add(oContexts);
            }
            return oRows;
        }
    }

    public class ZZTrace
    {
        private static bool _IXLELIN_DEBUG_LOG = false;
        public static bool IXLELIN_DEBUG_LOG
        {
            get { return _IXLELIN_DEBUG_LOG; }
            set { _IXLELIN_DEBUG_LOG = value; }
        }
        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + ": " + cText);
        }
        public static void Error(string cFile, object oError)
        {
            Console.Error.WriteLine(cFile + ": " + oError);
        }
    }

    public class XConvert
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public string ToString(object oValue)
        {
            return Convert.ToString(oValue);
        }
        public int ToInt(string cText)
        {
            int nValue;
            return int.TryParse(cText, out nValue) ? nValue : 0;
        }
        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public class Util
    {
        public static bool IsNullOrEmpty(string cText)
        {
            return string.IsNullOrEmpty(cText);
        }
    }

    /// <summary>
    /// Splits "name=value" pieces joined by Separator; with DecodeBase64 each piece is Base64 first.
    /// </summary>
    public class Spliter
    {
        private string _TEXT;
        private char _Separator = '|';
        private char _Separatorb = '=';
        private bool _DecodeBase64 = false;
        private VContexts _VALUES = new VContexts();
        public Spliter(string cText) { _TEXT = cText ?? ""; }
        public char Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }
        public char Separatorb
        {
            get { return _Separatorb; }
            set { _Separatorb = value; }
        }
        public bool DecodeBase64
        {
            get { return _DecodeBase64; }
            set { _DecodeBase64 = value; }
        }
        public string this[string cName]
        {
            get { return _VALUES[cName]; }
        }
        internal VContexts VALUES
        {
            get { return _VALUES; }
        }
        public void Split()
        {
            _VALUES = new VContexts();
            foreach (string cPiece in _TEXT.Split(Separator))
            {
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)) : cPiece;
                int nAt = cPair.IndexOf(Separatorb);
                if (nAt > 0) _VALUES[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1);
            }
        }
    }

    /// <summary>
    /// One row of named text values; a missing name reads as "".
    /// </summary>
    public class VContexts
    {
        private Dictionary<string, string> _VALUES = new Dictionary<string, string>();
        public string this[string cName]
        {
            get
            {
                string cValue;
                return cName != null && _VALUES.TryGetValue(cName, out cValue) ? cValue : "";
            }
            set { _VALUES[cName] = value ?? ""; }
        }
        public int Count
        {
            get { return _VALUES.Count; }
        }
        internal Dictionary<string, string> VALUES
        {
            get { return _VALUES; }
        }
        public string getValue(string cName)
        {
            return this[cName];
        }
        public int getInteger(string cName)
        {
            return new XConvert().ToInt(this[cName]);
        }
        public bool getBoolean(string cName)
        {
            string cValue = this[cName].Trim().ToUpper();
            return cValue == "Y" || cValue == "YES" || cValue == "TRUE" || cValue == "1";
        }
    }
}
