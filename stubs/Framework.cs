// Stand-in for the framework library Ixlelin.Framework (see README): captions, the request's status
// store, and XLiveManagement, which stands in for the sign-in service by reading table ZZLIVE.
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    public class ZZCaptions
    {
        private string _DbName = "";
        private List<VContexts> _CAPTIONS = new List<VContexts>();
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        public void LoadCaption()
        {
            _CAPTIONS = ZZGeneral.Select(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION");
        }
        public string Caption(string cUID_CODE, string cLabel)
        {
            VContexts oRow = _CAPTIONS.Find(o => o["UID_CODE"] == cUID_CODE && o["LABEL_ID"] == cLabel);
            return oRow == null ? cLabel : oRow["CAPTION"];
        }
    }

    /// <summary>
    /// The request's status store: a key set in this request, else the posted or query value, else "".
    /// Every key read or set is written back by the window.
    /// </summary>
    public class XStatus
    {
        private HttpContext _Context;
        private VContexts _VALUES = new VContexts();
        public void OnInit(HttpContext oContext) { _Context = oContext; }
        public string this[string cKey]
        {
            get
            {
                if (!_VALUES.VALUES.ContainsKey(cKey))
                    _VALUES[cKey] = cKey == "IsPostBack" ? (_Context.Request.HttpMethod == "POST" ? "Y" : "") : ZZGeneral.XRequest(cKey);
                return _VALUES[cKey];
            }
            set { _VALUES[cKey] = value; }
        }
        internal Dictionary<string, string> VALUES
        {
            get { return _VALUES.VALUES; }
        }
    }

    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        private string _DbName = "";
        public static XLiveManagement getInstance() { return _Instance; }
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        /// <summary>
        /// The live block's row of ZZLIVE (LOGON_ID, LOGON_LANG); empty when the block is unknown.
        /// </summary>
        public VContexts this[string cBlock]
        {
            get
            {
                List<VContexts> oRows = ZZGeneral.Select(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cBlock);
                return oRows.Count > 0 ? oRows[0] : new VContexts();
            }
        }
    }
}
