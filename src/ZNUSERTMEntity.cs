/*
 * Maps one row of table ZNUSERTM onto an object. Each public property is backed by a private field
 * and tagged with an AttributeMapping that names the table and a column spelled the same as the
 * property. Every field starts at a fixed default: "" for text, 0 for numbers and
 * DateTime.MinValue for dates. A new instance therefore reads as an empty row rather than as
 * nulls. No property checks what it is given, so any value set is stored and read back unchanged.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Table ZNUSERTM, a user's own preferences; LOGON_ID is its primary key.
    /// </summary>
    public class ZNUSERTMEntity : Dot.StreamObject.EntityObject
    {
        /// <summary>
        /// The key starts as "", so a new instance carries no key until the caller sets one. The
        /// setter accepts any string, null included, and after a null the getter returns null
        /// instead of the empty default.
        /// </summary>
        private string _LOGON_ID = "";
        /// <summary>
        /// TableName and ColumnName are literal strings repeated on every property. Renaming a
        /// property leaves its column unchanged, and a renamed column has to be edited here by
        /// hand.
        /// </summary>
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LOGON_ID")]
        public string LOGON_ID
        {
            get { return _LOGON_ID; }
            set { _LOGON_ID = value; }
        }
        private string _USER_NAME01 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_NAME01")]
        public string USER_NAME01
        {
            get { return _USER_NAME01; }
            set { _USER_NAME01 = value; }
        }
        private string _EMAIL_ADDR = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "EMAIL_ADDR")]
        public string EMAIL_ADDR
        {
            get { return _EMAIL_ADDR; }
            set { _EMAIL_ADDR = value; }
        }
        private string _LOGON_LANG = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LOGON_LANG")]
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        /// <summary>
        /// 0 is the value a new instance carries. Nothing bounds the setter, so a negative or very
        /// large size is stored as given.
        /// </summary>
        private int _USER_FONT_SIZE = 0;
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_FONT_SIZE")]
        public int USER_FONT_SIZE
        {
            get { return _USER_FONT_SIZE; }
            set { _USER_FONT_SIZE = value; }
        }
        /// <summary>
        /// USER_DATE_FMT and USER_DATE_SEP are free text. Neither the format nor the separator is
        /// checked when it is set.
        /// </summary>
        private string _USER_DATE_FMT = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_DATE_FMT")]
        public string USER_DATE_FMT
        {
            get { return _USER_DATE_FMT; }
            set { _USER_DATE_FMT = value; }
        }
        private string _USER_DATE_SEP = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_DATE_SEP")]
        public string USER_DATE_SEP
        {
            get { return _USER_DATE_SEP; }
            set { _USER_DATE_SEP = value; }
        }
        /// <summary>
        /// A DateTime can't hold null, so DateTime.MinValue is the value a new instance carries
        /// until a date is assigned. ZCHG_DATE below starts from the same default.
        /// </summary>
        private System.DateTime _ZADD_DATE = System.DateTime.MinValue;
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZADD_DATE")]
        public System.DateTime ZADD_DATE
        {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }
        private string _ZADD_USER = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }
        private System.DateTime _ZCHG_DATE = System.DateTime.MinValue;
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZCHG_DATE")]
        public System.DateTime ZCHG_DATE
        {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }
        private string _ZCHG_USER = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }
        /// <summary>
        /// The six ZSECURITY_CODE properties are alike: text columns that each default to "" and
        /// take any value without checks.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }
        private string _ZSECURITY_CODE2 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }
        private string _ZSECURITY_CODE3 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }
        private string _ZSECURITY_CODE4 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }
        private string _ZSECURITY_CODE5 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }
        private string _ZSECURITY_CODE6 = "";
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }
        /// <summary>
        /// An int that starts at 0 and that nothing here bounds. Whatever reads this column decides
        /// which values are allowed.
        /// </summary>
        private int _ZSECURITY_RIGHT = 0;
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
        /// <summary>
        /// Does no work of its own. Field initializers have already given every field its default
        /// before this constructor body runs.
        /// </summary>
        public ZNUSERTMEntity() : base() { }
    }
}
