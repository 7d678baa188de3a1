/*
 * Builds and renders a web form and a search grid for one record of logon id, name, e-mail,
 * language, font size, date format and date separator, plus extra fields defined by ZZCDF rows.
 * OnInit must run first on each request. It reads the status values from the request, creates the
 * shared StreamContext, configures every control and adds the form, lookup and grid to oWindow.
 * setValue copies the inputs into the UID02210AE entity and getValue copies the entity back into
 * the controls. Render then adds the toolbars, turns the search column and text into a grid where
 * clause, and writes the window to the HtmlTextWriter.
 */
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;
using System;
using System.Web;
using System.Web.UI;
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// The field controls are created along with the instance and configured in OnInit.
	/// _UID02210AEntity is the single record passed between those controls and callers.
	/// </summary>
	public class UID02210AV
	{
		/// <summary>
		/// Tag passed to the ZZTrace calls in OnInit and Render.
		/// </summary>
		const string ZFILE_NAME = "UID02210AV";
		/// <summary>
		/// Passed to the cells panel as ZZMUKI_EDITION in OnInit.
		/// </summary>
		const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Created in OnInit; every control is added to it before it is handed to oWindow.
		/// </summary>
		private XForm oXForm;
		/// <summary>
		/// Built in OnInit from DbName and given to the converter, permissions, tab, options,
		/// dependencies, toolbars and grid, so they all work through the same context.
		/// </summary>
		private StreamContext Trans;
		/// <summary>
		/// This default instance is replaced in OnInit by the panels that the dbTab builds for
		/// UID_CODE.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Per-request status values. They are loaded from the HttpContext in OnInit, read by
		/// setValue for IsPostBack, and written back in Render before being handed to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// _WebLookup holds the typed search text and _WebOption the chosen search column. Render
		/// turns the pair into a where clause on the grid.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		
		private Window oWindow = new Window();
		/// <summary>
		/// Replaced in Render by the buttons of the UPDATE_ONE toolbar.
		/// </summary>
		private WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// Grid bound to query QID02210A with a page size of 15, configured in OnInit and processed
		/// in Render.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		private string _ATVT_CODE = "";
		/// <summary>
		/// OnInit sets it to the same value again. It is the key used for captions, permissions,
		/// options, dependencies and toolbars.
		/// </summary>
		private string UID_CODE = "UID02210A";
		private string _DbName = "";
		private string _DATA_STATUS_CODE = "NONE";
		private string _LOGON_LANG = "";
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";
		/// <summary>
		/// Receives the live block and Trans in OnInit, before setValue or getValue use it for
		/// conversions.
		/// </summary>
		private XConvert _Convert = new XConvert();
		/// <summary>
		/// Public list handed to oWindow in Render.
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
		private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// setValue fills this record from the inputs and getValue copies it back. Render reads its
		/// DATA_STATUS_CODE for the toolbars and its PK_DATA for the grid.
		/// </summary>
		private UID02210AE _UID02210AEntity = new UID02210AE();
		/// <summary>
		/// Read-only captions for the security and audit columns. getValue always fills their text,
		/// but OnInit adds them to the form only when the logon id has the SECURITY_CODE access
		/// right.
		/// </summary>
		private WebCaption objZNUSERTM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objZNUSERTM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objZNUSERTM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objZNUSERTM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objZNUSERTM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objZNUSERTM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objZNUSERTM_UZADD_DATE = new WebCaption();
		private WebCaption objZNUSERTM_UZADD_USER = new WebCaption();
		private WebCaption objZNUSERTM_UZCHG_DATE = new WebCaption();
		private WebCaption objZNUSERTM_UZCHG_USER = new WebCaption();
        private WebCaption objZNUSERTM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objZNUSERTM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden box; OnInit gives it STATUS_CODE HIDDEN.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		private WebCaption objZNUSERTM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Collects the controls built from the ZZCDF rows in OnInit, in row order.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();
		/// <summary>
		/// Editable inputs. setValue reads them into the entity and getValue writes the entity
		/// back.
		/// </summary>
		private WebTextBox objZNUSERTM_LOGON_ID = new WebTextBox();
		private WebTextBox objZNUSERTM_USER_NAME01 = new WebTextBox();
		private WebTextBox objZNUSERTM_EMAIL_ADDR = new WebTextBox();
		private WebOption objZNUSERTM_LOGON_LANG = new WebOption();
		private WebDigitBox objZNUSERTM_USER_FONT_SIZE = new WebDigitBox();
		private WebOption objZNUSERTM_USER_DATE_FMT = new WebOption();
		private WebTextBox objZNUSERTM_USER_DATE_SEP = new WebTextBox();
		
		public UID02210AV() {}
		#region Method.UID02210A.setValue.begin

        public void setValue()
        {
            // The text box value comes first; on a first request it may be replaced by the request
            // value below.
            this._UID02210AEntity.LOGON_ID = this._Convert.ToString(this.objZNUSERTM_LOGON_ID.Text);
            // An empty IsPostBack status marks a request that is not a post-back. Only then may a
            // non-empty lnk_ZNUSERTM_LOGON_ID request value choose the logon id; an empty one
            // keeps the text box value.
            if (this._STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ZNUSERTM_LOGON_ID") != "")
                {
                    this._UID02210AEntity.LOGON_ID = ZZGeneral.XRequest("lnk_ZNUSERTM_LOGON_ID");
                }
            }
            this._UID02210AEntity.USER_NAME01 = this._Convert.ToString(this.objZNUSERTM_USER_NAME01.Text);
            this._UID02210AEntity.EMAIL_ADDR = this._Convert.ToString(this.objZNUSERTM_EMAIL_ADDR.Text);
            this._UID02210AEntity.LOGON_LANG = this._Convert.ToString(this.objZNUSERTM_LOGON_LANG.Text);
            // Font size is the only numeric input and goes through ToInt. The security and audit
            // values are display only and are not read back here.
            this._UID02210AEntity.USER_FONT_SIZE = this._Convert.ToInt(this.objZNUSERTM_USER_FONT_SIZE.Text);
            this._UID02210AEntity.USER_DATE_FMT = this._Convert.ToString(this.objZNUSERTM_USER_DATE_FMT.Text);
            this._UID02210AEntity.USER_DATE_SEP = this._Convert.ToString(this.objZNUSERTM_USER_DATE_SEP.Text);
        }
		#endregion Method.UID02210A.setValue.end
		#region Method.UID02210A.getValue.begin

        /// <summary>
        /// Copies the entity into the controls. It covers the same inputs as setValue in reverse,
        /// plus the display-only security and audit captions.
        /// </summary>
        public void getValue()
        {
            // Also publishes the logon id in the panels under the key UID02210A, XLOGON_ID.
            this.objWebPanels["UID02210A", "XLOGON_ID"] = this._Convert.ToString(this._UID02210AEntity.LOGON_ID);
            this.objZNUSERTM_LOGON_ID.Text = this._Convert.ToString(this._UID02210AEntity.LOGON_ID);
            this.objZNUSERTM_USER_NAME01.Text = this._Convert.ToString(this._UID02210AEntity.USER_NAME01);
            this.objZNUSERTM_EMAIL_ADDR.Text = this._Convert.ToString(this._UID02210AEntity.EMAIL_ADDR);
            this.objZNUSERTM_LOGON_LANG.Text = this._Convert.ToString(this._UID02210AEntity.LOGON_LANG);
            this.objZNUSERTM_USER_FONT_SIZE.Text = this._Convert.ToString(this._UID02210AEntity.USER_FONT_SIZE);
            this.objZNUSERTM_USER_DATE_FMT.Text = this._Convert.ToString(this._UID02210AEntity.USER_DATE_FMT);
            this.objZNUSERTM_USER_DATE_SEP.Text = this._Convert.ToString(this._UID02210AEntity.USER_DATE_SEP);
            // The security and audit strings are assigned directly without _Convert.
            // USECURITY_RIGHT is the one value formatted with ToString.
            this.objZNUSERTM_USECURITY_CODE1.Text = this._UID02210AEntity.USECURITY_CODE1;
            this.objZNUSERTM_USECURITY_CODE2.Text = this._UID02210AEntity.USECURITY_CODE2;
            this.objZNUSERTM_USECURITY_CODE3.Text = this._UID02210AEntity.USECURITY_CODE3;
            this.objZNUSERTM_USECURITY_CODE4.Text = this._UID02210AEntity.USECURITY_CODE4;
            this.objZNUSERTM_USECURITY_CODE5.Text = this._UID02210AEntity.USECURITY_CODE5;
            this.objZNUSERTM_USECURITY_CODE6.Text = this._UID02210AEntity.USECURITY_CODE6;
            this.objZNUSERTM_USECURITY_RIGHT.Text = this._UID02210AEntity.USECURITY_RIGHT.ToString();
            this.objZNUSERTM_UZADD_DATE.Text = this._UID02210AEntity.UZADD_DATE;
            this.objZNUSERTM_UZADD_USER.Text = this._UID02210AEntity.UZADD_USER;
            this.objZNUSERTM_UZCHG_DATE.Text = this._UID02210AEntity.UZCHG_DATE;
            this.objZNUSERTM_UZCHG_USER.Text = this._UID02210AEntity.UZCHG_USER;
        }
		#endregion Method.UID02210A.getValue.end
        /// <summary>
        /// Wires the status, context, controls, lookup and grid that setValue, getValue and Render
        /// rely on, so it has to be called before them.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            UID_CODE = "UID02210A";
            // Sets the DbName property, from which Trans and the helpers below take their
            // database.
            DbName = ZZGeneral.DbName();
            // Loads the status from the request; the keys read below and IsPostBack in setValue
            // depend on this.
            _STATUS_DATA.OnInit(objHttpContext);
            // Publishes the screen and query codes. ZZUSQL_CODE matches the USQL_CODE given to the
            // grid later.
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02210A";
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            Trans = new StreamContext(DbName);
            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
            XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
            objXLiveManagement.DbName = DbName;
            // The logon id comes from the live block named by ZZLiveBlock and is used later for
            // the SECURITY_CODE access check.
            ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
            // A language from the status takes priority; the live block value is only a fallback
            // when the status holds an empty one.
            if (LOGON_LANG == "")
            {
                LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            }
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            // Captions are recreated with DbName and loaded once, before any Caption lookup below.
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;
            _DocsPermission.Trans = Trans;
            dbTab objdbTab = new dbTab();
            objdbTab.UID_CODE = UID_CODE;
            objdbTab.Trans = Trans;
            // Create builds the panels for UID_CODE; they replace the default objWebPanels and are
            // attached to the window.
            objdbTab.Create();
            objWebPanels = objdbTab.Panels;
            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;
            ZZSetting objZZSetting = new ZZSetting();
            objZZSetting.Trans = Trans;
            _Captions.LoadCaption();
            // Options for the quick search field; each entry pairs a column key with its caption.
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            // When the ZZLOOKUP_ANY_COLUMN setting is true, an any-column entry is added first and
            // the option's STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN. Otherwise STATUS_CODE
            // stays VIEW.
            if (objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES"))
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // The six searchable columns. Render builds its any-column clause from the same six,
            // so a column added here should be added there as well.
            _WebOption.Add("ZNUSERTM.LOGON_ID", _Captions.Caption(UID_CODE, "lbl_LOGON_ID"));
            _WebOption.Add("ZNUSERTM.USER_NAME01", _Captions.Caption(UID_CODE, "lbl_USER_NAME01"));
            _WebOption.Add("ZNUSERTM.EMAIL_ADDR", _Captions.Caption(UID_CODE, "lbl_EMAIL_ADDR"));
            _WebOption.Add("ZNUSERTM.LOGON_LANG", _Captions.Caption(UID_CODE, "lbl_LOGON_LANG"));
            _WebOption.Add("ZNUSERTM.USER_DATE_FMT", _Captions.Caption(UID_CODE, "lbl_USER_DATE_FMT"));
            _WebOption.Add("ZNUSERTM.USER_DATE_SEP", _Captions.Caption(UID_CODE, "lbl_USER_DATE_SEP"));
            // The lookup uses query QDD02210A and takes _WebOption as its column chooser.
            _WebLookup.UGET_CODE = "QDD02210A";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            // One XOption, XDepend and ZZCDF are used per screen, each keyed by UID_CODE and
            // sharing Trans.
            XOption objXOption = new XOption();
            objXOption.UID_CODE = UID_CODE;
            objXOption.Trans = Trans;
            XDepend objXDepend = new XDepend();
            objXDepend.UID_CODE = UID_CODE;
            objXDepend.Trans = Trans;
            ZZCDF objZZCDF = new ZZCDF();
            objZZCDF.UID_CODE = UID_CODE;
            objZZCDF.Trans = Trans;
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
            // Each input is set up the same way: name, length, status, compulsory flag, caption,
            // spans, Index and line placement, then it is added to oXForm. LOGON_ID has an empty
            // STATUS_CODE, the other inputs use ADDNEW,UPDATE, and only USER_NAME01 is compulsory.
            objZNUSERTM_LOGON_ID.Name = "Txt_ZNUSERTM_LOGON_ID";
            objZNUSERTM_LOGON_ID.OnBlurEvents = "";
            objZNUSERTM_LOGON_ID.Length = 10;
            objZNUSERTM_LOGON_ID.Height = 0;
            objZNUSERTM_LOGON_ID.Decimal_Point = 0;
            objZNUSERTM_LOGON_ID.STATUS_CODE = "";
            objZNUSERTM_LOGON_ID.Compulsory = false;
            objZNUSERTM_LOGON_ID.Caption = _Captions.Caption(UID_CODE, "lbl_LOGON_ID");
            objZNUSERTM_LOGON_ID.COLSPAN = 1;
            objZNUSERTM_LOGON_ID.ROWSPAN = 1;
            // The fixed inputs' Index values step by 1000, from 102000 for LOGON_ID to 108000 for
            // USER_DATE_SEP.
            objZNUSERTM_LOGON_ID.Index = 102000;
            objZNUSERTM_LOGON_ID.NEW_LINE = true;
            objZNUSERTM_LOGON_ID.NEW_CELL = true;
            objZNUSERTM_LOGON_ID.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_LOGON_ID);
            objZNUSERTM_USER_NAME01.Name = "Txt_ZNUSERTM_USER_NAME01";
            objZNUSERTM_USER_NAME01.OnBlurEvents = "";
            objZNUSERTM_USER_NAME01.Length = 30;
            objZNUSERTM_USER_NAME01.Height = 0;
            objZNUSERTM_USER_NAME01.Decimal_Point = 0;
            objZNUSERTM_USER_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_USER_NAME01.Compulsory = true;
            objZNUSERTM_USER_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_USER_NAME01");
            // Name and e-mail span 4 columns; the other inputs span 1.
            objZNUSERTM_USER_NAME01.COLSPAN = 4;
            objZNUSERTM_USER_NAME01.ROWSPAN = 1;
            objZNUSERTM_USER_NAME01.Index = 103000;
            objZNUSERTM_USER_NAME01.NEW_LINE = true;
            objZNUSERTM_USER_NAME01.NEW_CELL = true;
            objZNUSERTM_USER_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_USER_NAME01);
            objZNUSERTM_EMAIL_ADDR.Name = "Txt_ZNUSERTM_EMAIL_ADDR";
            objZNUSERTM_EMAIL_ADDR.OnBlurEvents = "";
            objZNUSERTM_EMAIL_ADDR.Length = 30;
            objZNUSERTM_EMAIL_ADDR.Height = 0;
            objZNUSERTM_EMAIL_ADDR.Decimal_Point = 0;
            objZNUSERTM_EMAIL_ADDR.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_EMAIL_ADDR.Compulsory = false;
            objZNUSERTM_EMAIL_ADDR.Caption = _Captions.Caption(UID_CODE, "lbl_EMAIL_ADDR");
            objZNUSERTM_EMAIL_ADDR.COLSPAN = 4;
            objZNUSERTM_EMAIL_ADDR.ROWSPAN = 1;
            objZNUSERTM_EMAIL_ADDR.Index = 104000;
            objZNUSERTM_EMAIL_ADDR.NEW_LINE = true;
            objZNUSERTM_EMAIL_ADDR.NEW_CELL = true;
            objZNUSERTM_EMAIL_ADDR.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_EMAIL_ADDR);
            objZNUSERTM_LOGON_LANG.Name = "Txt_ZNUSERTM_LOGON_LANG";
            objZNUSERTM_LOGON_LANG.OnBlurEvents = "";
            objZNUSERTM_LOGON_LANG.Length = 12;
            objZNUSERTM_LOGON_LANG.Height = 0;
            objZNUSERTM_LOGON_LANG.Decimal_Point = 0;
            objZNUSERTM_LOGON_LANG.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_LOGON_LANG.Compulsory = false;
            objZNUSERTM_LOGON_LANG.Caption = _Captions.Caption(UID_CODE, "lbl_LOGON_LANG");
            objZNUSERTM_LOGON_LANG.COLSPAN = 1;
            objZNUSERTM_LOGON_LANG.ROWSPAN = 1;
            objZNUSERTM_LOGON_LANG.Index = 105000;
            objZNUSERTM_LOGON_LANG.NEW_LINE = true;
            objZNUSERTM_LOGON_LANG.NEW_CELL = true;
            objZNUSERTM_LOGON_LANG.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_LOGON_LANG);
            // The same XOption is reused. Its Option is read right after each Process, before
            // OPT_CODE changes, so each list comes from its own option code.
            objXOption.OPT_CODE = "OPT_LOGON_LANG";
            objXOption.Process();
            objZNUSERTM_LOGON_LANG.Option = objXOption.Option;
            objZNUSERTM_USER_FONT_SIZE.Name = "Txt_ZNUSERTM_USER_FONT_SIZE";
            objZNUSERTM_USER_FONT_SIZE.OnBlurEvents = "";
            objZNUSERTM_USER_FONT_SIZE.Length = 3;
            objZNUSERTM_USER_FONT_SIZE.Height = 0;
            objZNUSERTM_USER_FONT_SIZE.Decimal_Point = 0;
            objZNUSERTM_USER_FONT_SIZE.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_USER_FONT_SIZE.Compulsory = false;
            objZNUSERTM_USER_FONT_SIZE.Caption = _Captions.Caption(UID_CODE, "lbl_USER_FONT_SIZE");
            objZNUSERTM_USER_FONT_SIZE.COLSPAN = 1;
            objZNUSERTM_USER_FONT_SIZE.ROWSPAN = 1;
            objZNUSERTM_USER_FONT_SIZE.Index = 106000;
            objZNUSERTM_USER_FONT_SIZE.NEW_LINE = false;
            objZNUSERTM_USER_FONT_SIZE.NEW_CELL = true;
            objZNUSERTM_USER_FONT_SIZE.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_USER_FONT_SIZE);
            objZNUSERTM_USER_DATE_FMT.Name = "Txt_ZNUSERTM_USER_DATE_FMT";
            objZNUSERTM_USER_DATE_FMT.OnBlurEvents = "";
            objZNUSERTM_USER_DATE_FMT.Length = 10;
            objZNUSERTM_USER_DATE_FMT.Height = 0;
            objZNUSERTM_USER_DATE_FMT.Decimal_Point = 0;
            objZNUSERTM_USER_DATE_FMT.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_USER_DATE_FMT.Compulsory = false;
            objZNUSERTM_USER_DATE_FMT.Caption = _Captions.Caption(UID_CODE, "lbl_USER_DATE_FMT");
            objZNUSERTM_USER_DATE_FMT.COLSPAN = 1;
            objZNUSERTM_USER_DATE_FMT.ROWSPAN = 1;
            objZNUSERTM_USER_DATE_FMT.Index = 107000;
            objZNUSERTM_USER_DATE_FMT.NEW_LINE = true;
            objZNUSERTM_USER_DATE_FMT.NEW_CELL = true;
            objZNUSERTM_USER_DATE_FMT.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_USER_DATE_FMT);
            objXOption.OPT_CODE = "OPT_USER_DATE_FMT";
            objXOption.Process();
            objZNUSERTM_USER_DATE_FMT.Option = objXOption.Option;
            objZNUSERTM_USER_DATE_SEP.Name = "Txt_ZNUSERTM_USER_DATE_SEP";
            objZNUSERTM_USER_DATE_SEP.OnBlurEvents = "";
            objZNUSERTM_USER_DATE_SEP.Length = 1;
            objZNUSERTM_USER_DATE_SEP.Height = 0;
            objZNUSERTM_USER_DATE_SEP.Decimal_Point = 0;
            objZNUSERTM_USER_DATE_SEP.STATUS_CODE = "ADDNEW,UPDATE";
            objZNUSERTM_USER_DATE_SEP.Compulsory = false;
            objZNUSERTM_USER_DATE_SEP.Caption = _Captions.Caption(UID_CODE, "lbl_USER_DATE_SEP");
            objZNUSERTM_USER_DATE_SEP.COLSPAN = 1;
            objZNUSERTM_USER_DATE_SEP.ROWSPAN = 1;
            objZNUSERTM_USER_DATE_SEP.Index = 108000;
            objZNUSERTM_USER_DATE_SEP.NEW_LINE = false;
            objZNUSERTM_USER_DATE_SEP.NEW_CELL = true;
            objZNUSERTM_USER_DATE_SEP.LINE_REVEAL = false;
            oXForm.AddObject(objZNUSERTM_USER_DATE_SEP);
            // Process loads the ZZCDF rows; each row becomes one extra control, added to the form
            // after the fixed inputs.
            objZZCDF.Process();
            foreach (VContexts xRow in objZZCDF.ZZCDFS)
            {
                AComponent objAComponent;
                // CDF_TP_CODE picks the control type. D gives a date box, L a check box and N a
                // float box; any other value, including empty, gives a text box.
                if (xRow.getValue("CDF_TP_CODE") == "D")
                {
                    objAComponent = new WebDateBox();
                }
                else if (xRow.getValue("CDF_TP_CODE") == "L")
                {
                    objAComponent = new WebCheckBox();
                }
                else if (xRow.getValue("CDF_TP_CODE") == "N")
                {
                    objAComponent = new WebFloatBox();
                }
                else
                {
                    objAComponent = new WebTextBox();
                }
                // The name is Txt_CDF_ followed by CDF_CODE, so CDF_CODE AB1 gives Txt_CDF_AB1.
                // Height is fixed at 1, while length, decimals and status come from the row.
                objAComponent.Name = "Txt_CDF_" + xRow.getValue("CDF_CODE");
                objAComponent.Length = xRow.getInteger("CDF_LENGTH");
                objAComponent.Height = 1;
                objAComponent.Decimal_Point = xRow.getInteger("DECIMAL_POINT");
                objAComponent.STATUS_CODE = xRow.getValue("STATUS_CODE");
                // A nullable column gives an optional control and a non-nullable one a compulsory
                // control.
                objAComponent.Compulsory = !xRow.getBoolean("COLUMN_NULLABLE");
                // A row with a LABEL_ID gets its caption through _Captions; without one, the
                // CDF_NAME01 text is used as is.
                if (xRow.getValue("LABEL_ID") != "")
                {
                    objAComponent.Caption = _Captions.Caption(UID_CODE, xRow.getValue("LABEL_ID"));
                }
                else
                {
                    objAComponent.Caption = xRow.getValue("CDF_NAME01");
                }
                objAComponent.COLSPAN = 1;
                objAComponent.ROWSPAN = 1;
                // Index is the row's ORDINAL, not the 1000-step scheme of the fixed inputs.
                objAComponent.Index = xRow.getInteger("ORDINAL");
                objAComponent.NEW_LINE = true;
                objAComponent.NEW_CELL = true;
                objAComponent.LINE_REVEAL = false;
                _ZZCDFElect.Add(objAComponent);
                oXForm.AddObject(objAComponent);
            }
            // Only with the SECURITY_CODE right for ZZLOGON_ID are the security and audit captions
            // added, through AuthObject rather than AddObject. NEW_LINE is set to true on the
            // first caption of each pair: codes 1 and 2, 3 and 4, 5 and 6, right with stage, add
            // date with add user, change date with change user.
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            {
                objZNUSERTM_USECURITY_CODE1.NEW_LINE = true;
                objZNUSERTM_USECURITY_CODE1.Name = "Txt_ZNUSERTM_USECURITY_CODE1";
                objZNUSERTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE1);
                objZNUSERTM_USECURITY_CODE2.Name = "Txt_ZNUSERTM_USECURITY_CODE2";
                objZNUSERTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE2);
                objZNUSERTM_USECURITY_CODE3.NEW_LINE = true;
                objZNUSERTM_USECURITY_CODE3.Name = "Txt_ZNUSERTM_USECURITY_CODE3";
                objZNUSERTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE3);
                objZNUSERTM_USECURITY_CODE4.Name = "Txt_ZNUSERTM_USECURITY_CODE4";
                objZNUSERTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE4);
                objZNUSERTM_USECURITY_CODE5.NEW_LINE = true;
                objZNUSERTM_USECURITY_CODE5.Name = "Txt_ZNUSERTM_USECURITY_CODE5";
                objZNUSERTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE5);
                objZNUSERTM_USECURITY_CODE6.Name = "Txt_ZNUSERTM_USECURITY_CODE6";
                objZNUSERTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(objZNUSERTM_USECURITY_CODE6);
                objZNUSERTM_USECURITY_RIGHT.NEW_LINE = true;
                objZNUSERTM_USECURITY_RIGHT.Name = "Txt_ZNUSERTM_USECURITY_RIGHT";
                objZNUSERTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(objZNUSERTM_USECURITY_RIGHT);
                // USTAGE_CODE gets its text in Render from ZZVIEW_STAGEU_CODE, not from the
                // entity.
                objZNUSERTM_USTAGE_CODE.NEW_LINE = false;
                objZNUSERTM_USTAGE_CODE.Name = "Txt_ZNUSERTM_USTAGE_CODE";
                objZNUSERTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(objZNUSERTM_USTAGE_CODE);
                objZNUSERTM_UZADD_DATE.NEW_LINE = true;
                objZNUSERTM_UZADD_DATE.Name = "Txt_ZNUSERTM_UZADD_DATE";
                objZNUSERTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(objZNUSERTM_UZADD_DATE);
                objZNUSERTM_UZADD_USER.Name = "Txt_ZNUSERTM_UZADD_USER";
                objZNUSERTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(objZNUSERTM_UZADD_USER);
                objZNUSERTM_UZCHG_DATE.NEW_LINE = true;
                objZNUSERTM_UZCHG_DATE.Name = "Txt_ZNUSERTM_UZCHG_DATE";
                objZNUSERTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(objZNUSERTM_UZCHG_DATE);
                objZNUSERTM_UZCHG_USER.Name = "Txt_ZNUSERTM_UZCHG_USER";
                objZNUSERTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(objZNUSERTM_UZCHG_USER);
            }
            // Hidden box with Index 102002, which falls between LOGON_ID at 102000 and USER_NAME01
            // at 103000.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // The screen code caption is added outside the permission check, with its text fixed
            // to UID_CODE.
            objZNUSERTM_XUID_CODE.NEW_LINE = true;
            objZNUSERTM_XUID_CODE.Name = "Txt_ZNUSERTM_XUID_CODE";
            objZNUSERTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objZNUSERTM_XUID_CODE.Text = UID_CODE;
            oXForm.AuthObject(objZNUSERTM_XUID_CODE);
            _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            // Dependencies for UID_CODE are loaded once all controls are on the form; only then
            // does the form join the window.
            objXDepend.Process();
            oXForm.AddXDepend(objXDepend.Depends);
            oWindow.AddWebForm(oXForm);
            // OnInit is called on the grid once its codes, page size and DbName are set.
            // WxfLook_Up is set after that call.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02210A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            oWindow.DbName = DbName;
            oWindow.AddWebLookup(_WebLookup);
            oWindow.AddCellsPanel(_WebCellsPanel);
            // The window's OnInit runs last, once panels, form, lookup and grid have all been
            // added to it.
            oWindow.OnInit(objHttpContext);
        }

        /// <summary>
        /// Needs OnInit to have run, for Trans, the window and the grid. The entity must already be
        /// set, because the toolbars read its DATA_STATUS_CODE and the grid its PK_DATA.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // The view stage is published in the panels under the key UID02210A, stage.
            objWebPanels["UID02210A", "stage"] = ZZVIEW_STAGEU_CODE;
            // The standard UPDATE_ONE toolbar. Its buttons are kept and added to the window last,
            // after the FUNS and PRINT groups.
            dbToolbar objdbToolbar = new dbToolbar();
            objdbToolbar.BTNS_CODE = "UPDATE_ONE;";
            objdbToolbar.UID_CODE = UID_CODE;
            objdbToolbar.Trans = Trans;
            objdbToolbar.DATA_STATUS_CODE = _UID02210AEntity.DATA_STATUS_CODE;
            objdbToolbar.Process();
            objWebBTNS = objdbToolbar.XWebBTNS;
            // FUNS buttons from UID02210A_FUNS and Basic_VFS, added only when Process yields a
            // non-null BTNS.
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = "UID02210A_FUNS;Basic_VFS";
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.BTN_CLASS_CODE = "FUNS";
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = _UID02210AEntity.DATA_STATUS_CODE;
            objZZBTNS.Process();
						
            if (objZZBTNS.BTNS != null)
            {
                oWindow.AddToolBar(objZZBTNS.BTNS);
	}
            // PRINT buttons also receive the view stage; like FUNS, they are skipped when BTNS is
            // null.
            ZZBTNS objZZBTN = new ZZBTNS();
            objZZBTN.BTNS_CODE = "ADVANCE;UID02210A";
            objZZBTN.UID_CODE = UID_CODE;
            objZZBTN.BTN_CLASS_CODE = "PRINT";
            objZZBTN.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objZZBTN.Trans = Trans;
            objZZBTN.DATA_STATUS_CODE = _UID02210AEntity.DATA_STATUS_CODE;
            objZZBTN.Process();
            if (objZZBTN.BTNS != null)
            {
                oWindow.AddToolBar(objZZBTN.BTNS);
	}
            oWindow.AddToolBar(objWebBTNS);
            // Stage
            objZNUSERTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

            // View status and stage are written back into the status, so the _STATUS_DATA handed
            // to the window below holds the current values.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            // Before Process, the grid gets Trans, the view codes, the event args and the entity's
            // PK_DATA as Pointer_Value.
            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            _WebCellsPanel.Pointer_Value = _UID02210AEntity.PK_DATA;
            // A where clause is added only when both a search column and a search text are set.
            if (_WebCellsPanel.USQL_CODE != "")
            {
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {
                    string objZZLOOKUP_CLAUSE = "";
                    // Builds the any-column list with each of the six columns prefixed by a
                    // semicolon, giving ;ZNUSERTM.LOGON_ID;ZNUSERTM.USER_NAME01 and so on, with a
                    // leading separator.
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.LOGON_ID";
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.USER_NAME01";
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.EMAIL_ADDR";
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.LOGON_LANG";
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.USER_DATE_FMT";
                    objZZLOOKUP_CLAUSE += ";ZNUSERTM.USER_DATE_SEP";
                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                    // Option text containing a semicolon is already a column list and is passed as
                    // is under ZZLOOKUP_ANY_COLUMN. The exact value ZZLOOKUP_ANY_COLUMN expands to
                    // the six-column list. Any other value is one column with an empty key, so
                    // option ZNUSERTM.EMAIL_ADDR with text abc adds a clause with key empty,
                    // column ZNUSERTM.EMAIL_ADDR and value abc.
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else
                    {
                        if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                        {
                            _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", objZZLOOKUP_CLAUSE, _WebLookup.Text);
                        }
                        else
                        {
                            _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                        }
                    }
                }
            }
            // Process comes after any where clause has been added to the grid.
            _WebCellsPanel.Process();
            // The window gets the updated status, the screen code, an empty Template, Trans and
            // Exceptions before it renders into the writer.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = UID_CODE;
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }
		
        /// <summary>
        /// Record shared with callers; set it before Render so the toolbars and grid read the
        /// intended record.
        /// </summary>
        public UID02210AE Entity
        {
            get { return _UID02210AEntity; }
            set { _UID02210AEntity = value; }
        }
        /// <summary>
        /// Search text, stored in _WebLookup. Render uses it only together with a non-empty
        /// ZZWebOption.
        /// </summary>
        public string ZZLookup
        {
            set { _WebLookup.Text = value; }
            get { return _WebLookup.Text; }
        }
        /// <summary>
        /// Search column or column list, stored in _WebOption; Render treats a semicolon-separated
        /// list and the value ZZLOOKUP_ANY_COLUMN specially.
        /// </summary>
        public string ZZWebOption
        {
            get { return _WebOption.Text; }
            set { _WebOption.Text = value; }
        }
        /// <summary>
        /// After OnInit these are the dbTab panels attached to the window. getValue and Render
        /// write their keys into whichever panels are held here.
        /// </summary>
        public WebPanels ZZPanels
        {
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }
        /// <summary>
        /// OnInit sets it from ZZGeneral.DbName(), overwriting any earlier value.
        /// </summary>
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        /// <summary>
        /// OnInit overwrites this, the ZZEvent values and the ZZVIEW values from the status. Render
        /// writes ZZVIEW_STATUS_CODE and ZZVIEW_STAGEU_CODE back to it.
        /// </summary>
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        /// <summary>
        /// Filled from the live block in OnInit and used for the SECURITY_CODE access check.
        /// </summary>
        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
        public string ZZEventOpts
        {
            get { return _ZZEventOpts;}
            set { _ZZEventOpts = value;}
        }
        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        public string ZZVIEW_STAGEU_CODE
        {
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }
        public string ZZEventStatus
        {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }
        public string ZZEventStage
        {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        /// <summary>
        /// Taken from the status, or from the live block when the status value is empty, and passed
        /// to the window.
        /// </summary>
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Starts as NONE. The toolbars in Render use the entity's DATA_STATUS_CODE, not this
        /// value.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
    }
	
}
