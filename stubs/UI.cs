// Stand-in for the framework library Ixlelin.Framework.UI (see README): controls that write their own
// HTML, the form, option lists, tabs, toolbars, the record list and the window that writes the page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Web;

namespace Ixlelin.Framework.UI
{
    public abstract class AComponent
    {
        private string _Name = "";
        private string _Text = "";
        private string _Caption = "";
        private int _Length = 0;
        private int _Height = 0;
        private int _Decimal_Point = 0;
        private string _STATUS_CODE = "";
        private bool _Compulsory = false;
        private int _COLSPAN = 1;
        private int _ROWSPAN = 1;
        private int _Index = 0;
        private bool _NEW_LINE = false;
        private bool _NEW_CELL = false;
        private bool _LINE_REVEAL = false;
        private string _OnBlurEvents = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private string _DEPEND = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; }
        }
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }
        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        public int Decimal_Point
        {
            get { return _Decimal_Point; }
            set { _Decimal_Point = value; }
        }
        /// <summary>
        /// Comma list of the view statuses in which the control is editable; HIDDEN: posted, not shown.
        /// </summary>
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }
        public bool Compulsory
        {
            get { return _Compulsory; }
            set { _Compulsory = value; }
        }
        public int COLSPAN
        {
            get { return _COLSPAN; }
            set { _COLSPAN = value; }
        }
        public int ROWSPAN
        {
            get { return _ROWSPAN; }
            set { _ROWSPAN = value; }
        }
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        public bool NEW_LINE
        {
            get { return _NEW_LINE; }
            set { _NEW_LINE = value; }
        }
        public bool NEW_CELL
        {
            get { return _NEW_CELL; }
            set { _NEW_CELL = value; }
        }
        public bool LINE_REVEAL
        {
            get { return _LINE_REVEAL; }
            set { _LINE_REVEAL = value; }
        }
        public string OnBlurEvents
        {
            get { return _OnBlurEvents; }
            set { _OnBlurEvents = value; }
        }
        /// <summary>
        /// When set, the view status this control follows instead of the window's.
        /// </summary>
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }
        /// <summary>
        /// The control this one depends on (table ZZDEPEND), written on it as data-depend.
        /// </summary>
        internal string DEPEND
        {
            get { return _DEPEND; }
            set { _DEPEND = value; }
        }
        internal virtual bool Posted
        {
            get { return true; }
        }
        internal string Attributes
        {
            get
            {
                return (DEPEND != "" ? " data-depend=\"" + HttpUtility.HtmlAttributeEncode(DEPEND) + "\"" : "")
                    + (OnBlurEvents != "" ? " onblur=\"" + HttpUtility.HtmlAttributeEncode(OnBlurEvents) + "\"" : "");
            }
        }
        internal void WriteInput(HtmlTextWriter oWriter, string cType, string cValue, string cExtra)
        {
            oWriter.Write("<input type=\"" + cType + "\" name=\"" + Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\"" + cExtra + Attributes + " />");
        }
        /// <summary>
        /// Writes the control; one that isn't editable is written read-only and still posted.
        /// </summary>
        internal abstract void Render(HtmlTextWriter oWriter, bool bEditable);
    }

    public class WebTextBox : AComponent
    {
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            WriteInput(oWriter, "text", Text, (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (bEditable ? "" : " readonly=\"readonly\""));
        }
    }

    public class WebDigitBox : WebTextBox { }

    public class WebFloatBox : WebTextBox { }

    public class WebDateBox : WebTextBox { }

    public class WebCheckBox : AComponent
    {
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            WriteInput(oWriter, "checkbox", "Y", (Text == "Y" ? " checked=\"checked\"" : "") + (bEditable ? "" : " onclick=\"return false;\""));
        }
    }

    public class WebHideBox : AComponent
    {
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            WriteInput(oWriter, "hidden", Text, "");
        }
    }

    public class WebCaption : AComponent
    {
        internal override bool Posted
        {
            get { return false; }
        }
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            oWriter.Write("<span>" + HttpUtility.HtmlEncode(Text) + "</span>");
        }
    }

    public class WebOption : AComponent
    {
        private List<KeyValuePair<string, string>> _Option = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> Option
        {
            get { return _Option; }
            set { _Option = value; }
        }
        public void Add(string cKey, string cCaption)
        {
            _Option.Add(new KeyValuePair<string, string>(cKey, cCaption));
        }
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            if (!bEditable)
            {
                WriteInput(oWriter, "hidden", Text, "");
                oWriter.Write("<span>" + HttpUtility.HtmlEncode(Option.Where(o => o.Key == Text).Select(o => o.Value).FirstOrDefault() ?? Text) + "</span>");
                return;
            }
            oWriter.Write("<select name=\"" + Name + "\"" + Attributes + ">");
            foreach (KeyValuePair<string, string> oOption in Option)
                oWriter.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(oOption.Key) + "\"" + (oOption.Key == Text ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(oOption.Value) + "</option>");
            oWriter.Write("</select>");
        }
    }

    /// <summary>
    /// The quick search: its text box, its column list (XWebOption) and a button sending RETRIEVE;LOOKUP.
    /// </summary>
    public class WebLookup : AComponent
    {
        private string _UGET_CODE = "";
        private StreamContext _Trans;
        private string _DbName = "";
        private WebOption _XWebOption = new WebOption();
        public WebLookup() { Name = "Txt_Quick_Data"; }
        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }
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
        public WebOption XWebOption
        {
            get { return _XWebOption; }
            set { _XWebOption = value; }
        }
        internal override void Render(HtmlTextWriter oWriter, bool bEditable)
        {
            oWriter.Write("<div class=\"lookup\">");
            WriteInput(oWriter, "text", Text, "");
            // A hidden list still sends a column: the chosen one, else the first, as a select would.
            if (XWebOption.STATUS_CODE == "HIDDEN")
                XWebOption.WriteInput(oWriter, "hidden", XWebOption.Text != "" || XWebOption.Option.Count == 0 ? XWebOption.Text : XWebOption.Option[0].Key, "");
            else
                XWebOption.Render(oWriter, true);
            oWriter.Write("<button type=\"button\"" + Window.OnClick("RETRIEVE;LOOKUP", "", "") + ">Search</button></div>");
        }
    }

    public class XForm
    {
        private string _UID_CODE = "";
        private string _DbName = "";
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        /// <summary>
        /// The controls in Index order, then the display-only items in the order added.
        /// </summary>
        internal List<AComponent> Objects
        {
            get { return _Objects.OrderBy(o => o.Index).Concat(_AuthObjects).ToList(); }
        }
        public void AddObject(AComponent oComponent) { _Objects.Add(oComponent); }
        public void AuthObject(AComponent oComponent) { _AuthObjects.Add(oComponent); }
        public void AddXDepend(List<VContexts> oDepends)
        {
            foreach (VContexts oDepend in oDepends)
                foreach (AComponent oComponent in Objects.Where(o => o.Name == oDepend["CONTROL_NAME"])) oComponent.DEPEND = oDepend["DEPEND_NAME"];
        }
        internal void Render(HtmlTextWriter oWriter, string cVIEW_STATUS_CODE)
        {
            oWriter.Write("<table class=\"XForm\"><tr>");
            bool bFirst = true;
            foreach (AComponent oComponent in Objects.Where(o => o.STATUS_CODE != "HIDDEN"))
            {
                if (oComponent.NEW_LINE && !bFirst) oWriter.Write("</tr><tr>");
                bFirst = false;
                string cStatus = oComponent.VIEW_STATUS_CODE != "" ? oComponent.VIEW_STATUS_CODE : cVIEW_STATUS_CODE;
                oWriter.Write("<th>" + HttpUtility.HtmlEncode(oComponent.Caption) + (oComponent.Compulsory ? " *" : "") + "</th><td colspan=\"" + oComponent.COLSPAN + "\">");
                oComponent.Render(oWriter, Window.InStatus(oComponent.STATUS_CODE, cStatus));
                oWriter.Write("</td>");
            }
            oWriter.Write("</tr></table>");
            foreach (AComponent oComponent in Objects.Where(o => o.STATUS_CODE == "HIDDEN")) oComponent.WriteInput(oWriter, "hidden", oComponent.Text, "");
        }
    }

    public class XOption
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private string _OPT_CODE = "";
        private List<KeyValuePair<string, string>> _Option = new List<KeyValuePair<string, string>>();
        public string OPT_CODE
        {
            get { return _OPT_CODE; }
            set { _OPT_CODE = value; }
        }
        public List<KeyValuePair<string, string>> Option
        {
            get { return _Option; }
            set { _Option = value; }
        }
        public void Process()
        {
            Option = ZZGeneral.Select(Trans, "SELECT OPT_KEY, OPT_NAME FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE)
                .Select(o => new KeyValuePair<string, string>(o["OPT_KEY"], o["OPT_NAME"])).ToList();
        }
    }

    public class XDepend
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private List<VContexts> _Depends = new List<VContexts>();
        public List<VContexts> Depends
        {
            get { return _Depends; }
            set { _Depends = value; }
        }
        public void Process()
        {
            Depends = ZZGeneral.Select(Trans, "SELECT CONTROL_NAME, DEPEND_NAME FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }

    public class ZZCDF
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private List<VContexts> _ZZCDFS = new List<VContexts>();
        public List<VContexts> ZZCDFS
        {
            get { return _ZZCDFS; }
            set { _ZZCDFS = value; }
        }
        public void Process()
        {
            ZZCDFS = ZZGeneral.Select(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    public class dbTab
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private WebPanels _Panels = new WebPanels();
        public WebPanels Panels
        {
            get { return _Panels; }
            set { _Panels = value; }
        }
        public void Create()
        {
            Panels = new WebPanels();
            Panels.TABS = ZZGeneral.Select(Trans, "SELECT TAB_CODE, TAB_NAME FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>
    /// The screen's tabs and its panel values, which go out and come back in hidden fields.
    /// </summary>
    public class WebPanels
    {
        private List<VContexts> _TABS = new List<VContexts>();
        private VContexts _VALUES = new VContexts();
        internal List<VContexts> TABS
        {
            get { return _TABS; }
            set { _TABS = value; }
        }
        internal Dictionary<string, string> VALUES
        {
            get { return _VALUES.VALUES; }
        }
        public string this[string cPanel, string cKey]
        {
            get { return _VALUES[cPanel + "|" + cKey]; }
            set { _VALUES[cPanel + "|" + cKey] = value; }
        }
        /// <summary>
        /// A value holding "name=value" pairs joined by '|', read as a VContexts.
        /// </summary>
        public VContexts getVContexts(string cPanel, string cKey)
        {
            Spliter oSpliter = new Spliter(this[cPanel, cKey]);
            oSpliter.Split();
            return oSpliter.VALUES;
        }
    }

    /// <summary>
    /// A set of buttons: rows of ZZBTNS.
    /// </summary>
    public class WebBTNS : List<VContexts> { }

    public class dbToolbar
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private string _BTNS_CODE = "";
        private string _DATA_STATUS_CODE = "";
        private WebBTNS _XWebBTNS = new WebBTNS();
        public string BTNS_CODE
        {
            get { return _BTNS_CODE; }
            set { _BTNS_CODE = value; }
        }
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        public WebBTNS XWebBTNS
        {
            get { return _XWebBTNS; }
            set { _XWebBTNS = value; }
        }
        /// <summary>
        /// The rows of each ';' set whose data status is empty or the record's.
        /// </summary>
        public void Process()
        {
            XWebBTNS = new WebBTNS();
            foreach (string cCode in BTNS_CODE.Split(';'))
                XWebBTNS.AddRange(ZZGeneral.Select(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND DATA_STATUS_CODE IN ('', @p1) ORDER BY ORDINAL", cCode, DATA_STATUS_CODE));
        }
    }

    public class ZZBTNS : dbToolbar
    {
        private string _BTN_CLASS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        public string BTN_CLASS_CODE
        {
            get { return _BTN_CLASS_CODE; }
            set { _BTN_CLASS_CODE = value; }
        }
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }
        public WebBTNS BTNS
        {
            get { return XWebBTNS; }
        }
    }

    /// <summary>
    /// The record list of statement USQL_CODE, PageSize rows a page; a row sends RETRIEVE;PICKUP with
    /// its PK_DATA while the view status is in STATUS_CODE.
    /// </summary>
    public class WebCellsPanel
    {
        private string _ZZMUKI_EDITION = "";
        private string _Name = "";
        private string _UID_CODE = "";
        private string _USQL_CODE = "";
        private string _STATUS_CODE = "";
        private bool _IsRender = true;
        private string _DbName = "";
        private int _PageSize = 15;
        private bool _WxfLook_Up = false;
        private StreamContext _Trans;
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private string _ZZEventArgs = "";
        private string _Pointer_Value = "";
        private VContexts _VIEW_STATUS = new VContexts();
        private int _PAGE = 0;
        private string _ZZLOGON_ID = "";
        private List<string[]> _CLAUSES = new List<string[]>();
        private Wxf _Wxf = new Wxf();
        public string ZZMUKI_EDITION
        {
            get { return _ZZMUKI_EDITION; }
            set { _ZZMUKI_EDITION = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        public string USQL_CODE
        {
            get { return _USQL_CODE; }
            set { _USQL_CODE = value; }
        }
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }
        public bool IsRender
        {
            get { return _IsRender; }
            set { _IsRender = value; }
        }
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        public bool WxfLook_Up
        {
            get { return _WxfLook_Up; }
            set { _WxfLook_Up = value; }
        }
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        public string Pointer_Value
        {
            get { return _Pointer_Value; }
            set { _Pointer_Value = value; }
        }
        public VContexts VIEW_STATUS
        {
            get { return _VIEW_STATUS; }
            set { _VIEW_STATUS = value; }
        }

        /// <summary>
        /// Reads the page asked for and the signed-in user, whose ACCESS right the list needs.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            _PAGE = new XConvert().ToInt(ZZGeneral.XRequest(Name + "_PAGE"));
            _ZZLOGON_ID = XLiveManagement.getInstance()[ZZGeneral.XRequest("ZZLiveBlock")].getValue("LOGON_ID");
        }
        public void AddXWhereClause(string cKind, string cColumns, string cText)
        {
            _CLAUSES.Add(new string[] { cKind, cColumns, cText });
        }
        public void Process()
        {
            _Wxf = new Wxf();
            ZZDocsPermission oPermission = new ZZDocsPermission();
            oPermission.Trans = Trans;
            if (!oPermission.AccessRight(UID_CODE, _ZZLOGON_ID, "ACCESS")) return;
            ZZSQLStatement oStatement = new ZZSQLStatement();
            oStatement.Trans = Trans;
            oStatement.UID_CODE = UID_CODE;
            oStatement.Process(USQL_CODE);
            ZZQLite oZZQLite = oStatement.oZZQLite;
            foreach (string[] cClause in _CLAUSES) oZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
            oZZQLite.Make();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = Trans;
            QueryRows oQueryRows = new QueryRows(Trans);
            oQueryRows.CommandText = oZZQLite.SQLStatement;
            oQueryRows.Open();
            _Wxf.XDeclareStart();
            oZZQLite.AttributeMappings.ForEach(_Wxf.XDeclare);
            _Wxf.XDeclareFinal();
            for (; !oQueryRows.EOF; oQueryRows.MoveNext())
            {
                _Wxf.AddNew();
                List<string> oPK = new List<string>();
                for (int i = 0; i < _Wxf.Columns.Count; i++)
                {
                    _Wxf[_Wxf.Columns[i].Name] = oQueryRows[i];
                    oZZCOLUMN.getDefault(_Wxf.Columns[i].TableName, _Wxf.Columns[i].ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT) oPK.Add(ZZGeneral.Base64Encoder(_Wxf.Columns[i].ColumnName + "=" + oQueryRows[i]));
                }
                _Wxf.PK_DATA = string.Join("|", oPK);
                _Wxf.Update();
            }
            oQueryRows.Close();
        }

        internal void Render(HtmlTextWriter oWriter, ZZCaptions oCaptions)
        {
            if (!IsRender) return;
            int nPages = Math.Max(1, (_Wxf.Rows.Count + PageSize - 1) / PageSize);
            int nPage = Math.Min(Math.Max(_PAGE, 0), nPages - 1);
            bool bPick = Window.InStatus(STATUS_CODE, VIEW_STATUS_CODE);
            oWriter.Write("<table class=\"" + Name + "\"><tr>");
            foreach (AttributeMapping oColumn in _Wxf.Columns) oWriter.Write("<th>" + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + oColumn.ColumnName)) + "</th>");
            oWriter.Write("</tr>");
            foreach (VContexts oRow in _Wxf.Rows.Skip(nPage * PageSize).Take(PageSize))
            {
                oWriter.Write("<tr" + (oRow["PK_DATA"] == Pointer_Value ? " class=\"ZZPointer\"" : "") + (bPick ? Window.OnClick("RETRIEVE;PICKUP", VIEW_STATUS_CODE, oRow["PK_DATA"]) : "") + ">");
                foreach (AttributeMapping oColumn in _Wxf.Columns) oWriter.Write("<td>" + HttpUtility.HtmlEncode(oRow[oColumn.Name]) + "</td>");
                oWriter.Write("</tr>");
            }
            oWriter.Write("</table>");
            string cPage = "document.forms[0]['" + Name + "_PAGE'].value=";
            if (nPage > 0) oWriter.Write("<a href=\"#\"" + Window.OnClick("", VIEW_STATUS_CODE, "", cPage + (nPage - 1) + ";") + ">Previous page</a> ");
            oWriter.Write("Page " + (nPage + 1) + " of " + nPages);
            if (nPage < nPages - 1) oWriter.Write(" <a href=\"#\"" + Window.OnClick("", VIEW_STATUS_CODE, "", cPage + (nPage + 1) + ";") + ">Next page</a>");
            oWriter.Write("<input type=\"hidden\" name=\"" + Name + "_PAGE\" value=\"" + nPage + "\" />");
        }
    }

    /// <summary>
    /// Writes the page: tabs, toolbars, messages, the form, the quick search, the list and the
    /// hidden fields (status store, panel values, and the event fields, always empty).
    /// </summary>
    public class Window
    {
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";
        private string _LOGON_LANG = "";
        private string _DbName = "";
        private string _UID_CODE = "";
        private string _Template = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private XStatus _WindowsStatus = new XStatus();
        private List<LogisticException> _Exceptions = new List<LogisticException>();
        private WebPanels _Panels = new WebPanels();
        private XForm _WebForm = new XForm();
        private List<WebBTNS> _ToolBars = new List<WebBTNS>();
        private WebLookup _WebLookup;
        private WebCellsPanel _WebCellsPanel;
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
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        /// <summary>
        /// "" is the plain built-in page, the only one this window writes.
        /// </summary>
        public string Template
        {
            get { return _Template; }
            set { _Template = value; }
        }
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }
        public XStatus WindowsStatus
        {
            get { return _WindowsStatus; }
            set { _WindowsStatus = value; }
        }
        public List<LogisticException> Exceptions
        {
            get { return _Exceptions; }
            set { _Exceptions = value; }
        }
        public void AddPanels(WebPanels oPanels) { _Panels = oPanels; }
        public void AddWebForm(XForm oWebForm) { _WebForm = oWebForm; }
        public void AddToolBar(WebBTNS oWebBTNS) { _ToolBars.Add(oWebBTNS); }
        public void AddWebLookup(WebLookup oWebLookup) { _WebLookup = oWebLookup; }
        public void AddCellsPanel(WebCellsPanel oWebCellsPanel) { _WebCellsPanel = oWebCellsPanel; }

        // An empty view status counts as VIEW.
        internal static bool InStatus(string cSTATUS_CODE, string cVIEW_STATUS_CODE)
        {
            return ("," + cSTATUS_CODE + ",").Contains("," + (cVIEW_STATUS_CODE == "" ? "VIEW" : cVIEW_STATUS_CODE) + ",");
        }
        internal static string OnClick(string cArgs, string cStatus, string cOpts, string cBefore = "")
        {
            string cScript = cBefore + "ZZEvent('" + HttpUtility.JavaScriptStringEncode(cArgs) + "','" + HttpUtility.JavaScriptStringEncode(cStatus) + "','" + HttpUtility.JavaScriptStringEncode(cOpts) + "');return false;";
            return " onclick=\"" + HttpUtility.HtmlAttributeEncode(cScript) + "\"";
        }
        private static void WriteHidden(HtmlTextWriter oWriter, string cName, string cValue)
        {
            oWriter.Write("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(cName) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\" />");
        }

        /// <summary>
        /// On a post, loads the posted value of every control, the search box and the panel values.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            if (objHttpContext.Request.HttpMethod != "POST") return;
            System.Collections.Specialized.NameValueCollection oForm = objHttpContext.Request.Form;
            List<AComponent> oControls = _WebForm.Objects;
            if (_WebLookup != null) oControls.AddRange(new AComponent[] { _WebLookup, _WebLookup.XWebOption });
            foreach (AComponent oControl in oControls.Where(o => o.Posted)) oControl.Text = oForm[oControl.Name] ?? "";
            foreach (string cKey in oForm.AllKeys.Where(o => o != null && o.StartsWith("ZZPanel|")))
            {
                string[] cParts = cKey.Split('|');
                _Panels[cParts[1], cParts[2]] = oForm[cKey];
            }
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            ZZCaptions oCaptions = new ZZCaptions();
            oCaptions.DbName = DbName;
            oCaptions.LoadCaption();
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + UID_CODE + "</title><script>function ZZEvent(a,s,o){var f=document.forms[0];"
                + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventStage.value='" + HttpUtility.JavaScriptStringEncode(VIEW_STAGEU_CODE) + "';f.ZZEventOpts.value=o;f.submit();}</script></head>"
                + "<body><form method=\"post\" action=\"" + UID_CODE + ".aspx\"><div class=\"tabs\">");
            foreach (VContexts oTab in _Panels.TABS) objTextWriter.Write("<a href=\"#\"" + OnClick("RETRIEVE;ACTIVETAB", VIEW_STATUS_CODE, "") + ">" + HttpUtility.HtmlEncode(oTab["TAB_NAME"]) + "</a> ");
            objTextWriter.Write("</div>");
            foreach (WebBTNS oWebBTNS in _ToolBars)
            {
                objTextWriter.Write("<div class=\"toolbar\">");
                foreach (VContexts oButton in oWebBTNS.Where(o => InStatus(o["STATUS_CODE"], VIEW_STATUS_CODE)))
                    objTextWriter.Write("<button type=\"button\"" + OnClick(oButton["EVENT_ARGS"], oButton["EVENT_STATUS"], "") + ">" + HttpUtility.HtmlEncode(oButton["BTN_NAME"]) + "</button> ");
                objTextWriter.Write("</div>");
            }
            foreach (LogisticException oException in Exceptions)
                objTextWriter.Write("<p class=\"message\">" + HttpUtility.HtmlEncode(oException.Name + ": " + oCaptions.Caption(UID_CODE, oException.Logistic) + " " + oException.Refx) + "</p>");
            _WebForm.Render(objTextWriter, VIEW_STATUS_CODE);
            if (_WebLookup != null) _WebLookup.Render(objTextWriter, true);
            if (_WebCellsPanel != null) _WebCellsPanel.Render(objTextWriter, oCaptions);
            string[] cEvents = new string[] { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };
            foreach (KeyValuePair<string, string> oValue in WindowsStatus.VALUES.Where(o => !cEvents.Contains(o.Key))) WriteHidden(objTextWriter, oValue.Key, oValue.Value);
            foreach (string cEvent in cEvents) WriteHidden(objTextWriter, cEvent, "");
            foreach (KeyValuePair<string, string> oValue in _Panels.VALUES) WriteHidden(objTextWriter, "ZZPanel|" + oValue.Key, oValue.Value);
            objTextWriter.Write("</form></body></html>");
        }
    }
}
