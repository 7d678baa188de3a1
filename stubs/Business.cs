// Stand-in for the framework library Ixlelin.Framework.Business (see README): the request handler,
// rights, defaults and settings, read from the framework's tables.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";
        private string _ZZLOGON_ID = "";
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
    }

    /// <summary>
    /// The page's IHttpHandler: OnInit, Process (dispatches ZZEventArgs), Render.
    /// </summary>
    public abstract class BaseAction : IHttpHandler
    {
        private StreamContext _Trans;
        private string _DbName = "";
        private string _ZZEventArgs = "";
        private string _ZZVIEW_STATUS_CODE = "";
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        public bool IsReusable
        {
            get { return false; }
        }

        public abstract void OnRetrieve(string cDefined_Code);
        public abstract void OnDefault();
        public abstract void OnUpdate();
        public abstract void OnAddNew();
        public abstract void OnDelete();
        public abstract void OnUserDef(string cAction_Code, string cDefined_Code);
        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void Render(HtmlTextWriter objTextWriter);

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            OnInit(objHttpContext);
            Process();
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(objTextWriter);
            objTextWriter.Flush();
        }

        public virtual void Process()
        {
            string[] cArgs = (ZZEventArgs + ";;").Split(';');
            switch (cArgs[0])
            {
                case "":
                    OnRetrieve("");
                    break;
                case "RETRIEVE":
                    OnRetrieve(cArgs[1]);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "SAVE":
                    if (ZZVIEW_STATUS_CODE == "ADDNEW") OnAddNew();
                    else if (ZZVIEW_STATUS_CODE == "UPDATE") OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                case "USERDEF":
                    OnUserDef(cArgs[1], cArgs[2]);
                    break;
            }
        }
    }

    public class XEventArgs
    {
        private string _UDEF_CODE = "";
        private VContexts _Data = new VContexts();
        private int _Top = 0;
        private string _Events = "";
        private string _STATUS_CODE = "";
        private string _Sender = "";
        public string UDEF_CODE
        {
            get { return _UDEF_CODE; }
            set { _UDEF_CODE = value; }
        }
        public VContexts Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }
        public string Events
        {
            get { return _Events; }
            set { _Events = value; }
        }
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }
        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }
    }

    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return ZZGeneral.Select(Trans, "SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
        }
    }

    /// <summary>
    /// Row security: a user with a ZZDATARIGHT row for the table sees rows whose ZSECURITY_RIGHT is
    /// at most the user's SECURITY_RIGHT; a user without one is not limited.
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        private string _TABLE_NAME = "";
        private VContexts _ACCESS_AUTH = new VContexts();
        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set { _TABLE_NAME = value; }
        }
        public VContexts ACCESS_AUTH
        {
            get { return _ACCESS_AUTH; }
            set { _ACCESS_AUTH = value; }
        }
        public void DataAccessRight()
        {
            List<VContexts> oRows = ZZGeneral.Select(Trans, "SELECT * FROM ZZDATARIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
            ACCESS_AUTH = oRows.Count > 0 ? oRows[0] : new VContexts();
        }
        public void AccessCondition(Condition oCondition)
        {
            if (ACCESS_AUTH.Count > 0) oCondition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
        }
        public void UpdateCondition(Condition oCondition) { AccessCondition(oCondition); }
        public void DeleteCondition(Condition oCondition) { AccessCondition(oCondition); }
    }

    public class ZZDefault : BLogic
    {
        private string _UID_CODE = "";
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public string getDefault(string cColumn, string cValue)
        {
            List<VContexts> oRows = ZZGeneral.Select(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
            return oRows.Count > 0 ? oRows[0]["DEFAULT_VALUE"] : cValue;
        }
        public int getDefault(string cColumn, int nValue)
        {
            string cValue = getDefault(cColumn, (string)null);
            return cValue == null ? nValue : new XConvert().ToInt(cValue);
        }
    }

    /// <summary>
    /// A setting of the user (LOGON_ID) or of everyone (LOGON_ID ''); the user's wins.
    /// </summary>
    public class ZZSetting : BLogic
    {
        public bool getBoolean(string cName, string cDefault)
        {
            List<VContexts> oRows = ZZGeneral.Select(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0 AND LOGON_ID IN ('', @p1) ORDER BY LOGON_ID DESC", cName, ZZLOGON_ID);
            VContexts oValue = new VContexts();
            oValue["VALUE"] = oRows.Count > 0 ? oRows[0]["SETTING_VALUE"] : cDefault;
            return oValue.getBoolean("VALUE");
        }
    }
}
