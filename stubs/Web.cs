// Stand-in for the framework library Ixlelin.Framework.Web (see README): stored statements (ZZUSQL)
// turned into parameterised SELECTs, and the primary-key test of a column.
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Web
{
    public class ZZSQLStatement
    {
        private StreamContext _Trans;
        private string _UID_CODE = "";
        private string _ZZLiveBlock = "";
        private int _Restrict = 0;
        private ZZQLite _oZZQLite = new ZZQLite();
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }
        public ZZQLite oZZQLite
        {
            get { return _oZZQLite; }
            set { _oZZQLite = value; }
        }
        public void Process(string cUSQL_CODE)
        {
            oZZQLite = new ZZQLite();
            oZZQLite.Trans = Trans;
            oZZQLite.Restrict = Restrict;
            foreach (VContexts oRow in ZZGeneral.Select(Trans, "SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
            {
                AttributeMapping oMapping = new AttributeMapping();
                oMapping.TableName = oRow["TABLE_NAME"];
                oMapping.ColumnName = oRow["COLUMN_NAME"];
                oZZQLite.AttributeMappings.Add(oMapping);
            }
        }
    }

    public class ZZQLite
    {
        private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
        private string _SQLStatement = "";
        private List<string> _WHERE = new List<string>();
        private List<object> _VALUES = new List<object>();
        private StreamContext _Trans;
        private int _Restrict = 0;
        public List<AttributeMapping> AttributeMappings
        {
            get { return _AttributeMappings; }
            set { _AttributeMappings = value; }
        }
        public string SQLStatement
        {
            get { return _SQLStatement; }
            set { _SQLStatement = value; }
        }
        internal StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        internal int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }

        /// <summary>
        /// "" : the one column holds the text; ZZLOOKUP_ANY_COLUMN: any of the ';' columns holds it.
        /// Columns are COLUMN or TABLE.COLUMN of the statement; others are passed over.
        /// </summary>
        public void AddXWhereClause(string cKind, string cColumns, string cText)
        {
            if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cText)) return;
            List<string> oTerms = new List<string>();
            foreach (string cColumn in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
            {
                AttributeMapping oMapping = AttributeMappings.Find(o => string.Equals(cColumn, o.ColumnName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(cColumn, o.TableName + "." + o.ColumnName, StringComparison.OrdinalIgnoreCase));
                if (oMapping == null) continue;
                _VALUES.Add(cText);
                oTerms.Add(string.Format(Condition.HOLDS, "@p" + (_VALUES.Count - 1), oMapping.TableName + "." + oMapping.ColumnName));
            }
            if (oTerms.Count > 0) _WHERE.Add("(" + string.Join(" OR ", oTerms) + ")");
        }

        public void Make()
        {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(o => o.TableName + "." + o.ColumnName))
                + " FROM " + string.Join(", ", AttributeMappings.Select(o => o.TableName).Distinct())
                + (_WHERE.Count > 0 ? " WHERE " + string.Join(" AND ", _WHERE) : "")
                + " ORDER BY 1" + (Restrict > 0 ? " LIMIT " + Restrict : "");
            Trans.PARAMETERS[SQLStatement] = _VALUES;
        }
    }

    public class ZZCOLUMN
    {
        private StreamContext _Trans;
        private bool _PK_COLUMN_BIT = false;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public bool PK_COLUMN_BIT
        {
            get { return _PK_COLUMN_BIT; }
            set { _PK_COLUMN_BIT = value; }
        }
        public void getDefault(string cTable, string cColumn)
        {
            PK_COLUMN_BIT = Trans.KeyColumns(cTable).Contains(cColumn.ToUpper());
        }
    }
}
