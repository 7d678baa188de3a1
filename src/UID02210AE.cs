/*
 * Holds one user-settings record as it moves between the page, its controller and the model, using
 * string or int backing fields with defaults. The seven tagged properties, from LOGON_ID to
 * USER_DATE_SEP, map to columns of table ZNUSERTM. The untagged ones carry processing state: a
 * data status, a list of exceptions, activity codes, security codes and add/change audit fields.
 * The controller reads DATA_STATUS_CODE and Exceptions to decide whether a returned record
 * replaces the one on screen. PK_DATA rebuilds the record key as Base64 text of
 * "LOGON_ID=<value>".
 */
using System.Data.SqlClient;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    public class UID02210AE : Dot.StreamObject.EntityObject
    {
        /// <summary>
        /// Mapped string fields start as "" rather than null, so a record that was never filled
        /// still reads as empty text.
        /// </summary>
        private string _LOGON_ID = "";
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
        /// This is the only mapped numeric column, and it defaults to 0. The controller's
        /// any-column lookup list leaves it out and names only the six string columns.
        /// </summary>
        private int _USER_FONT_SIZE = 0;
        [Dot.StreamObject.AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_FONT_SIZE")]
        public int USER_FONT_SIZE
        {
            get { return _USER_FONT_SIZE; }
            set { _USER_FONT_SIZE = value; }
        }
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
        /// Starts as "Unproven". The controller copies a retrieved record onto the view only when
        /// this reads "Verified", so any other value leaves the screen's current record in place.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        /// <summary>
        /// A public, mutable list. The controller commits only when it is empty after an add,
        /// update, delete or default, and it always hands this list to the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }
        /// <summary>
        /// Backing fields placed after their properties still get their initial values before the
        /// constructor body runs, so the defaults hold.
        /// </summary>
        private string _DATA_ATVT_CODE = "";
        private string _DATA_STATUS_CODE = "Unproven";
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
		private string _ATVT_CODE = "";
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }
        private string _P_DATA = "";
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }
        /// <summary>
        /// Created with the entity, so the property is non-null unless a caller assigns null.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        /// <summary>
        /// Read-only and computed on each read from the current LOGON_ID. For LOGON_ID "abc", the
        /// text "LOGON_ID=abc" is Base64-encoded. The PICKUP path reads key LOGON_ID from
        /// Base64-decoded, '='-separated pairs, which is the same key=value form.
        /// </summary>
        public string PK_DATA
        {
			get { return ZZGeneral.Base64Encoder("LOGON_ID=" + LOGON_ID); }
        }
        /// <summary>
        /// The six security codes are plain strings with no column mapping.
        /// </summary>
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        private string _USECURITY_CODE6 = "";
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        /// <summary>
        /// Unlike the other numeric field, this one starts at 50 rather than 0.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// The add and change date and user fields are kept as strings, not date types, and have no
        /// column mapping.
        /// </summary>
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        private string _UZADD_DATE = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }
        private string _UZADD_USER = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }
        private string _UZCHG_DATE = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        private string _UZCHG_USER = "";
        /// <summary>
        /// Adds nothing beyond the base constructor; all state comes from the field initializers
        /// above.
        /// </summary>
        public UID02210AE() : base() { }
    }
}
