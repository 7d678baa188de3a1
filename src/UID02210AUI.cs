/*
 * Acts as the controller for the user-settings page, passing a UID02210AE entity between the view
 * (UID02210AV) and the model (UID02210AM). OnInit initialises the view and copies its database
 * name, event arguments and logon id across. Process later opens a writeable StreamContext on that
 * database and gives it to the model before running the base processing. Each handler calls the
 * matching model method and stores the model's exception list on the view. Add, update, delete and
 * default commit only when that list is empty, and only then replace the view's entity and copy
 * the event status and stage into the view status. Render pulls the values back and draws the
 * view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;

using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	public class UID02210AUI : Ixlelin.Framework.Business.BaseAction
	{
		private const string ZFILE_NAME = "UID02210AC";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Shared by OnRetrieve and OnUserDef, so the UDEF_CODE and Data entries set by one call
		/// remain on the object for later calls in the same instance.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID02210AM _UID02210AM = new UID02210AM() ; // Model
		private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();
		private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		private Ixlelin.Framework.ZZCaptions _Captions = new ZZCaptions();
		private UID02210AV _UID02210AV = new UID02210AV() ; // View
		
/// <summary>
/// 取得資料
/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			// The view's current entity is passed to the model as the search input, and the
			// branches below may change its LOGON_ID first.
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02210AE iUID02210AE = _UID02210AV.Entity;
			if (cDefined_Code=="LOOKUP")
			{
			// An empty column option falls to the else branch, which searches LOGON_ID but saves
			// the empty option as the panel column.
			if (_UID02210AV.ZZWebOption!="")
			{
			if (_UID02210AV.ZZWebOption!="ZZLOOKUP_ANY_COLUMN")
			{
			_XEventArgs.Data["LOOKUP_DATA"] = _UID02210AV.ZZLookup;
			_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02210AV.ZZWebOption; // 99/12/04
			_UID02210AV.ZZPanels["UID02210A","lookup"] = _UID02210AV.ZZLookup;
			_UID02210AV.ZZPanels["UID02210A","column"] = _UID02210AV.ZZWebOption; // 99/12/04
			}
			else
			{
			// Builds the any-column list with a leading separator, giving
			// ";ZNUSERTM.LOGON_ID;ZNUSERTM.USER_NAME01;…;ZNUSERTM.USER_DATE_SEP" for the six
			// string columns.
			string bZZLOOKUP_ANY_COLUMN = "";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.LOGON_ID";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.USER_NAME01";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.EMAIL_ADDR";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.LOGON_LANG";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.USER_DATE_FMT";
			bZZLOOKUP_ANY_COLUMN+=";"+"ZNUSERTM.USER_DATE_SEP";
			_XEventArgs.Data["LOOKUP_DATA"] = _UID02210AV.ZZLookup;
			_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = bZZLOOKUP_ANY_COLUMN;
			_UID02210AV.ZZPanels["UID02210A","lookup"] = _UID02210AV.ZZLookup;
			// The panel keeps the marker rather than the expanded list, so a later ACTIVETAB
			// restores the marker into ZZWebOption and the list is rebuilt on the next lookup.
			_UID02210AV.ZZPanels["UID02210A","column"] = "ZZLOOKUP_ANY_COLUMN";
			}
			}
			else
			{
			_XEventArgs.Data["LOOKUP_DATA"] = _UID02210AV.ZZLookup;
			_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "LOGON_ID";
			_UID02210AV.ZZPanels["UID02210A","lookup"] = _UID02210AV.ZZLookup;
			_UID02210AV.ZZPanels["UID02210A","column"] = _UID02210AV.ZZWebOption; // 99/12/07
			}
			}
			else if (cDefined_Code=="PICKUP")
			{
			// The event options are split into key=value pairs on '|' and '=' with Base64
			// decoding, and only the LOGON_ID pair is used as the key to fetch.
			Spliter nSpliter = new Spliter(_UID02210AV.ZZEventOpts);
			nSpliter.Separator='|';
			nSpliter.Separatorb='=';
			nSpliter.DecodeBase64 = true;
			nSpliter.Split();
			iUID02210AE.LOGON_ID = nSpliter["LOGON_ID"];
			}
			else if (cDefined_Code=="ACTIVETAB")
			{
			// Restores the lookup text, column, stage, view status and last LOGON_ID saved in the
			// "UID02210A" panel context, so switching tabs fetches the same record again.
			_UID02210AV.ZZLookup = _UID02210AV.ZZPanels["UID02210A","lookup"]; // 99/10/02
			_UID02210AV.ZZWebOption = _UID02210AV.ZZPanels["UID02210A","column"]; // 99/10/02
			_UID02210AV.ZZEventStage = _UID02210AV.ZZPanels["UID02210A","stage"];
			oWebWxfPanel.VIEW_STATUS = _UID02210AV.ZZPanels.getVContexts("UID02210A","view_status");
			iUID02210AE.LOGON_ID = _UID02210AV.ZZPanels["UID02210A","XLOGON_ID"];
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE1 ");
			// Any other code, such as "NEXT" from OnDelete, reaches the model with no extra setup.
			// No commit is made on any retrieve path.
			UID02210AE nUID02210AE = _UID02210AM.Retrieves(_XEventArgs, iUID02210AE); // Model Data!
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+nUID02210AE.DATA_STATUS_CODE);
			foreach(LogisticException oLogisticException in nUID02210AE.Exceptions)
			ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions "+oLogisticException.Name+" - "+oLogisticException.Logistic+" - "+oLogisticException.Refx);
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count "+nUID02210AE.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME,nUID02210AE.LOGON_ID);
			// Both branches apply the same rule: the view takes the result only when it is
			// "Verified", and otherwise keeps its entity.
			if (cDefined_Code=="LOOKUP")
			{
			if (nUID02210AE.DATA_STATUS_CODE=="Verified")
			{
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			}
			else
			{
			if (nUID02210AE.DATA_STATUS_CODE=="Verified")
			{
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			}
			// Set on every path, so the view always shows the latest retrieve's exceptions, even
			// an empty list.
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
			return;
		}
		
/// <summary>
/// 傳回初始值
/// </summary>
		public override void OnDefault()
		{
			// The model builds initial values from the entity currently on the view.
			UID02210AE nUID02210AE = _UID02210AM.Default(_UID02210AV.Entity);
			if (nUID02210AE.Exceptions.Count==0)
			{
			// Commits through the Trans that Process created and shared with the model.
			Trans.Commit(); // 99/10/20
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
			return;
		}
		
/// <summary>
/// 更新資料
/// </summary>
		public override void OnUpdate()
		{
			// Update, AddNew and Delete run inside the same transaction; a non-empty exception
			// list skips Commit and leaves the view's entity unchanged.
			UID02210AE nUID02210AE = _UID02210AM.Update(_UID02210AV.Entity);
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+nUID02210AE.DATA_STATUS_CODE);
			foreach(LogisticException oLogisticException in nUID02210AE.Exceptions)
			ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions "+oLogisticException.Name+" - "+oLogisticException.Logistic+" - "+oLogisticException.Refx);
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count "+nUID02210AE.Exceptions.Count);
			if (nUID02210AE.Exceptions.Count==0)
			{
			Trans.Commit(); // 99/10/20
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
			return;
		}
		
/// <summary>
/// AddNew
/// </summary>
		public override void OnAddNew()
		{
			UID02210AE nUID02210AE = _UID02210AM.AddNew(_UID02210AV.Entity);
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+nUID02210AE.DATA_STATUS_CODE);
			foreach(LogisticException oLogisticException in nUID02210AE.Exceptions)
			ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions "+oLogisticException.Name+" - "+oLogisticException.Logistic+" - "+oLogisticException.Refx);
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count "+nUID02210AE.Exceptions.Count);
			if (nUID02210AE.Exceptions.Count==0)
			{
			Trans.Commit(); // 99/10/20
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
			return;
		}
		
/// <summary>
/// 刪除
/// </summary>
		public override void OnDelete()
		{
			UID02210AE nUID02210AE = _UID02210AM.Delete(_UID02210AV.Entity);
			if (nUID02210AE.Exceptions.Count==0)
			{
			Trans.Commit();
			// After the commit, the view is refreshed with the record the model returns for
			// "NEXT". That call sets the view's exceptions itself, and then the assignment below
			// overwrites them with the delete's empty list.
			OnRetrieve("NEXT"); 
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			}
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
			return;
		}
		
/// <summary>
/// 使用者自訂事件
/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			// Sends the action, the current view status and the sender name "UID02210A" to the
			// model. Unlike update, add and delete, this handler issues no Commit.
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;							// 99/12/06
			_XEventArgs.STATUS_CODE = _UID02210AV.ZZVIEW_STATUS_CODE;	// 99/12/06
			_XEventArgs.Sender = "UID02210A";							// 99/12/06
			UID02210AE nUID02210AE = _UID02210AM.UserDefine(_XEventArgs, _UID02210AV.Entity);
			if (nUID02210AE.Exceptions.Count==0)
			{
			_UID02210AV.Entity = nUID02210AE;
			_UID02210AV.ZZVIEW_STATUS_CODE = _UID02210AV.ZZEventStatus;	// 99/10/13
			_UID02210AV.ZZVIEW_STAGEU_CODE = _UID02210AV.ZZEventStage;
			ZZTrace.Debug(ZFILE_NAME, cAction_Code+","+cDefined_Code);
			}
			_UID02210AV.Exceptions = nUID02210AE.Exceptions;
		}
		
/// <summary>
/// Controler區段
/// </summary>
		public override void Process()
		{
			try
			{
			// Each Process call builds its own writeable StreamContext from the DbName copied in
			// OnInit, so OnInit must run first.
			Trans = new StreamContext(DbName);
			Trans.Writeable = true;
			// The model shares this transaction, so the Commit or RollBack here covers the model's
			// database work.
			_UID02210AM.Trans = Trans;
			_UID02210AM.ZZLiveBlock = _UID02210AV.ZZLiveBlock;
			_UID02210AM.Initialize();
			base.Process();
			ZZTrace.Debug(ZFILE_NAME,"Process");
			}
			catch (LogisticException bx)
			{
			// Business exceptions are shown on the view and roll back the transaction. Other
			// exceptions below are only traced and add nothing to the view's exception list.
			_UID02210AV.Exceptions.Add(bx);
			ZZTrace.Error(ZFILE_NAME,bx);
			try
			{
			// A failing rollback is traced and swallowed so that the finally block still closes
			// the transaction.
			Trans.RollBack();
			}
			catch(Exception ex)
			{
			ZZTrace.Error(ZFILE_NAME, ex);
			}
			}
			catch (Exception x)
			{
			ZZTrace.Error(ZFILE_NAME,x);
			try
			{
			Trans.RollBack();
			}
			catch{}
			}
			finally
			{
			// Runs on success and failure alike, closing the transaction after any commit or
			// rollback.
			Trans.Close();
			ZZTrace.Debug(ZFILE_NAME,"Finally");
			}
		}
		
/// <summary>
/// 開新頁(View初始化)
/// </summary>
		public override void OnInit(HttpContext objHttpContext)
		{
			// The view is initialised before its DbName, event arguments, status and logon id are
			// read, because those values come from that initialisation.
			_UID02210AV.OnInit(objHttpContext);
			DbName = _UID02210AV.DbName;
			ZZEventArgs = _UID02210AV.ZZEventArgs;
			ZZVIEW_STATUS_CODE = _UID02210AV.ZZVIEW_STATUS_CODE;
			_UID02210AM.ZZLOGON_ID = _UID02210AV.ZZLOGON_ID;
			_UID02210AV.setValue();
		}

/// <summary>
/// 畫面
/// </summary>
		// Output Components
		public override void Render(HtmlTextWriter objTextWriter)
		{
			// Collects the view's values before drawing, mirroring setValue at the end of OnInit.
			_UID02210AV.getValue();
			_UID02210AV.Render(objTextWriter);
		}

	}
}
