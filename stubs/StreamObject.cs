// Stand-in for the Dot.StreamObject data layer (see README): entities, criteria and queries on
// PostgreSQL through Npgsql, every value sent as a parameter.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace Dot.StreamObject
{
    public class EntityObject
    {
        private bool _Verified = false;
        public bool Verified
        {
            get { return _Verified; }
            set { _Verified = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _TableName = "";
        private string _ColumnName = "";
        private string _Name = "";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
        public string Name
        {
            get { return _Name != "" ? _Name : _ColumnName; }
            set { _Name = value; }
        }
    }

    public class Condition
    {
        // {1} is the column, {0} the text's parameter.
        internal const string HOLDS = "strpos(lower(CAST({1} AS text)), lower({0})) > 0";
        private List<string> _COLUMNS;
        private List<string> _TERMS = new List<string>();
        private List<object> _VALUES = new List<object>();
        private List<Condition> _CHILDREN = new List<Condition>();

        internal Condition(List<string> oColumns) { _COLUMNS = oColumns; }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition(_COLUMNS);
            _CHILDREN.Add(oCondition);
            return oCondition;
        }
        public void Equals(string cColumn, object oValue) { AddTerm(cColumn, "{1} = {0}", oValue); }
        public void GreaterThan(string cColumn, object oValue) { AddTerm(cColumn, "{1} > {0}", oValue); }
        public void LessThan(string cColumn, object oValue) { AddTerm(cColumn, "{1} < {0}", oValue); }
        public void Expression(string cColumn, string cText) { AddTerm(cColumn, HOLDS, cText); }

        // The mapped column that COLUMN or TABLE.COLUMN names, else "".
        internal string Column(string cColumn)
        {
            string cName = cColumn.Substring(cColumn.LastIndexOf('.') + 1).ToUpper();
            return _COLUMNS.Contains(cName) ? cName : "";
        }
        private void AddTerm(string cColumn, string cFormat, object oValue)
        {
            string cName = Column(cColumn);
            if (cName == "") return;
            _TERMS.Add(string.Format(cFormat, "{0}", cName));
            _VALUES.Add(oValue);
        }

        // Terms are ANDed; the children are ORed together and that group is ANDed with the terms.
        internal string ToSql(List<object> oValues)
        {
            List<string> oParts = new List<string>();
            for (int i = 0; i < _TERMS.Count; i++)
            {
                oValues.Add(_VALUES[i]);
                oParts.Add(string.Format(_TERMS[i], "@p" + (oValues.Count - 1)));
            }
            List<string> oGroup = new List<string>();
            foreach (Condition oChild in _CHILDREN)
            {
                string cSql = oChild.ToSql(oValues);
                if (cSql != "") oGroup.Add(cSql);
            }
            if (oGroup.Count > 0) oParts.Add("(" + string.Join(" OR ", oGroup) + ")");
            return oParts.Count == 0 ? "" : "(" + string.Join(" AND ", oParts) + ")";
        }
    }

    public class CriteriaRetrieve
    {
        private Type _EntityType;
        private int _Top = 0;
        private Condition _Condition;
        private List<string> _ORDER_BY = new List<string>();

        public CriteriaRetrieve(Type oEntityType)
        {
            _EntityType = oEntityType;
            _Condition = new Condition(StreamContext.ColumnNames(oEntityType));
        }
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }
        internal Type EntityType
        {
            get { return _EntityType; }
        }
        public Condition NewCondition()
        {
            _Condition = new Condition(StreamContext.ColumnNames(_EntityType));
            return _Condition;
        }
        public void OrderBy(string cColumn, bool bAscending)
        {
            string cName = _Condition.Column(cColumn);
            if (cName != "") _ORDER_BY.Add(cName + (bAscending ? " ASC" : " DESC"));
        }
        internal string Where(List<object> oValues)
        {
            return _Condition.ToSql(oValues);
        }
        internal string OrderByText
        {
            get { return string.Join(", ", _ORDER_BY); }
        }
    }

    public class StreamContext
    {
        private string _CONNECTION_STRING;
        private bool _Writeable = false;
        private NpgsqlConnection _Connection;
        private NpgsqlTransaction _Transaction;
        private Dictionary<string, List<string>> _KEYS = new Dictionary<string, List<string>>();
        private Dictionary<string, List<object>> _PARAMETERS = new Dictionary<string, List<object>>();

        public StreamContext(string cDbName)
        {
            _CONNECTION_STRING = ConfigurationManager.ConnectionStrings[cDbName].ConnectionString;
        }
        public bool Writeable
        {
            get { return _Writeable; }
            set { _Writeable = value; }
        }
        // The parameter values of each SQL text that ZZQLite made, for QueryRows.
        internal Dictionary<string, List<object>> PARAMETERS
        {
            get { return _PARAMETERS; }
        }

        public void Commit()
        {
            if (_Transaction != null) _Transaction.Commit();
            _Transaction = null;
        }
        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
        }
        public void Close()
        {
            RollBack();
            if (_Connection != null) _Connection.Close();
            _Connection = null;
        }

        public void RetrieveEntity(EntityObject oEntity)
        {
            List<object> oValues = new List<object>();
            List<object[]> oRows = Execute(SelectSql(oEntity.GetType(), KeyWhere(oEntity, oValues), "", 1), oValues, null);
            if (oRows.Count > 0) Fill(oEntity, oRows[0]);
        }
        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            List<EntityObject> oEntities = Retrieve(oCriteria, 1);
            return oEntities.Count > 0 ? oEntities[0] : null;
        }
        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
        {
            return Retrieve(oCriteria, oCriteria.Top).Cast<T>().ToList();
        }
        public void SaveChanges(EntityObject oEntity)
        {
            List<object> oValues = new List<object>();
            List<string> oKeys = KeyColumns(TableName(oEntity.GetType()));
            List<string> oNames = new List<string>();
            foreach (PropertyInfo oProperty in Mapped(oEntity.GetType()))
            {
                if (oEntity.Verified && oKeys.Contains(ColumnName(oProperty))) continue;
                oValues.Add(oProperty.GetValue(oEntity));
                oNames.Add(ColumnName(oProperty));
            }
            string cSql;
            if (oEntity.Verified)
            {
                cSql = "UPDATE " + TableName(oEntity.GetType()) + " SET " + string.Join(", ", oNames.Select((c, i) => c + " = @p" + i));
                cSql += " WHERE " + KeyWhere(oEntity, oValues);
            }
            else
            {
                cSql = "INSERT INTO " + TableName(oEntity.GetType()) + " (" + string.Join(", ", oNames) + ") VALUES (" + string.Join(", ", oNames.Select((c, i) => "@p" + i)) + ")";
            }
            Execute(cSql, oValues, null);
            oEntity.Verified = true;
        }
        public void DeleteEntity(EntityObject oEntity)
        {
            List<object> oValues = new List<object>();
            Execute("DELETE FROM " + TableName(oEntity.GetType()) + " WHERE " + KeyWhere(oEntity, oValues), oValues, null);
            oEntity.Verified = false;
        }

        // The table's primary key columns, upper case, as the database holds them.
        internal List<string> KeyColumns(string cTable)
        {
            if (!_KEYS.ContainsKey(cTable))
            {
                _KEYS[cTable] = Execute("SELECT a.attname FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY(i.indkey) WHERE i.indisprimary AND i.indrelid = to_regclass(@p0)",
                    new List<object> { cTable.ToLower() }, null).Select(o => o[0].ToString().ToUpper()).ToList();
            }
            return _KEYS[cTable];
        }

        // Runs one statement; a context that isn't Writeable opens and closes a connection for it.
        internal List<object[]> Execute(string cSql, List<object> oValues, List<string> oNames)
        {
            NpgsqlConnection oConnection = _Connection;
            if (!Writeable || oConnection == null)
            {
                oConnection = new NpgsqlConnection(_CONNECTION_STRING);
                oConnection.Open();
            }
            if (Writeable)
            {
                _Connection = oConnection;
                if (_Transaction == null) _Transaction = oConnection.BeginTransaction();
            }
            try
            {
                using (NpgsqlCommand oCommand = new NpgsqlCommand(cSql, oConnection, _Transaction))
                {
                    for (int i = 0; i < oValues.Count; i++)
                    {
                        bool bNull = oValues[i] == null || oValues[i] is DateTime && (DateTime)oValues[i] == DateTime.MinValue;
                        oCommand.Parameters.AddWithValue("p" + i, bNull ? DBNull.Value : oValues[i]);
                    }
                    List<object[]> oRows = new List<object[]>();
                    using (NpgsqlDataReader oReader = oCommand.ExecuteReader())
                    {
                        for (int i = 0; oNames != null && i < oReader.FieldCount; i++) oNames.Add(oReader.GetName(i).ToUpper());
                        while (oReader.Read())
                        {
                            object[] oRow = new object[oReader.FieldCount];
                            oReader.GetValues(oRow);
                            oRows.Add(oRow);
                        }
                    }
                    return oRows;
                }
            }
            finally
            {
                if (!Writeable) oConnection.Close();
            }
        }

        internal static List<string> ColumnNames(Type oType)
        {
            return Mapped(oType).Select(ColumnName).ToList();
        }
        private static List<PropertyInfo> Mapped(Type oType)
        {
            return oType.GetProperties().Where(o => o.GetCustomAttribute<AttributeMapping>() != null).ToList();
        }
        private static string ColumnName(PropertyInfo oProperty)
        {
            return oProperty.GetCustomAttribute<AttributeMapping>().ColumnName.ToUpper();
        }
        private static string TableName(Type oType)
        {
            return Mapped(oType)[0].GetCustomAttribute<AttributeMapping>().TableName;
        }
        private static string SelectSql(Type oType, string cWhere, string cOrderBy, int nTop)
        {
            return "SELECT " + string.Join(", ", ColumnNames(oType)) + " FROM " + TableName(oType)
                + (cWhere != "" ? " WHERE " + cWhere : "") + (cOrderBy != "" ? " ORDER BY " + cOrderBy : "") + (nTop > 0 ? " LIMIT " + nTop : "");
        }
        private string KeyWhere(EntityObject oEntity, List<object> oValues)
        {
            List<string> oTerms = new List<string>();
            List<string> oKeys = KeyColumns(TableName(oEntity.GetType()));
            foreach (PropertyInfo oProperty in Mapped(oEntity.GetType()).Where(o => oKeys.Contains(ColumnName(o))))
            {
                oValues.Add(oProperty.GetValue(oEntity));
                oTerms.Add(ColumnName(oProperty) + " = @p" + (oValues.Count - 1));
            }
            return string.Join(" AND ", oTerms);
        }
        private List<EntityObject> Retrieve(CriteriaRetrieve oCriteria, int nTop)
        {
            List<object> oValues = new List<object>();
            List<EntityObject> oEntities = new List<EntityObject>();
            foreach (object[] oRow in Execute(SelectSql(oCriteria.EntityType, oCriteria.Where(oValues), oCriteria.OrderByText, nTop), oValues, null))
            {
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(oCriteria.EntityType);
                Fill(oEntity, oRow);
                oEntities.Add(oEntity);
            }
            return oEntities;
        }
        // NULL reads back as "", 0 or DateTime.MinValue.
        private static void Fill(EntityObject oEntity, object[] oRow)
        {
            List<PropertyInfo> oProperties = Mapped(oEntity.GetType());
            for (int i = 0; i < oProperties.Count; i++)
            {
                Type oType = oProperties[i].PropertyType;
                object oValue = oRow[i] is DBNull ? (oType == typeof(string) ? "" : Activator.CreateInstance(oType)) : Convert.ChangeType(oRow[i], oType);
                oProperties[i].SetValue(oEntity, oValue);
            }
            oEntity.Verified = true;
        }
    }

    public class QueryRows
    {
        private StreamContext _Trans;
        private string _CommandText = "";
        private int _Top = 0;
        private List<object[]> _ROWS = new List<object[]>();
        private int _POSITION = 0;

        public QueryRows(StreamContext oTrans) { _Trans = oTrans; }
        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }
        public bool EOF
        {
            get { return _POSITION >= _ROWS.Count; }
        }
        public object this[int nIndex]
        {
            get { return _ROWS[_POSITION][nIndex]; }
        }
        public void Open()
        {
            List<object> oValues;
            if (!_Trans.PARAMETERS.TryGetValue(CommandText, out oValues)) oValues = new List<object>();
            _ROWS = _Trans.Execute(CommandText, oValues, null);
            if (Top > 0 && _ROWS.Count > Top) _ROWS.RemoveRange(Top, _ROWS.Count - Top);
            _POSITION = 0;
        }
        public void MoveNext() { _POSITION++; }
        public void Close() { _ROWS = new List<object[]>(); }
    }
}
