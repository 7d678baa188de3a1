/*
 * Business logic for a screen that lists, steps through, adds, updates and deletes rows of the
 * ZNUSERTM user table, keyed by LOGON_ID and holding name, e-mail, language, font size and date
 * format and separator. Each public operation first checks the document right for UID02210A and
 * then works through the shared transaction. Failures never throw here; they are added as
 * LogisticException entries to the entity's Exceptions, and callers must check that list.
 * Initialize must run after the framework sets ZZLiveBlock, Trans and ZZLOGON_ID, because it
 * copies them into the helper objects that the other methods use. Whenever ZZLOGON_ID is
 * non-empty, lookups, updates and deletes are also limited to rows whose LOGON_ID equals it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Web;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel {
	/// <summary>
	/// Works on UID02210AE screen entities and maps their fields to and from ZNUSERTMEntity rows,
	/// copying each field by hand in both directions.
	/// </summary>
	public class UID02210AM : BLogic {
	
		/// <summary>
		/// Used as the tag for the ZZTrace.Debug calls in Retrieves.
		/// </summary>
		private const string ZFILE_NAME = "UID02210AM";
		
		private const string IXLELIN_EDITION = "MIN" ;
		
		/// <summary>
		/// These two fields are shared by Update and Delete, which overwrite them on each call;
		/// Retrieves builds its own local retriever but still stores that retriever's root
		/// condition in objCondition.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		private Condition objCondition;
		
		/// <summary>
		/// Supplies the per-field values used by Default, looked up under the UID code set in the
		/// constructor.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();
		private XConvert   _Convert = new XConvert();
		
		
		/// <summary>
		/// 初始化構造函數
		/// </summary>
		public UID02210AM() {
			// The defaults helper needs this code before any getDefault call in Default.
			objDefault.UID_CODE = "UID02210A" ;
		}
		
		/// <summary>
		/// The shared context has to be set before any other method runs, since every helper reads
		/// Trans and the logon id from the copies made here.
		/// </summary>
		public void Initialize() {
			objDefault.ZZLiveBlock = this.ZZLiveBlock ;
			objDefault.Trans = this.Trans ;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID ;
			
			_Convert.ZZLiveBlock = this.ZZLiveBlock ;
			_Convert.Trans = this.Trans ;
			
			_DataPermission.ZZLiveBlock = this.ZZLiveBlock ;
			_DataPermission.Trans = this.Trans ;
			_DataPermission.TABLE_NAME = "ZNUSERTM" ;
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID ;
			// Computes the data rights for ZNUSERTM once; Retrieves, Update and Delete later apply
			// them through AccessCondition, UpdateCondition and DeleteCondition.
			_DataPermission.DataAccessRight();
			
			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock ;
			_DocsPermission.Trans = this.Trans ;
			
			_Setting.ZZLOGON_ID = this.ZZLOGON_ID ;
			_Setting.Trans = this.Trans ;
		}
		
		/// <summary>
		/// Changes the entity in place and returns the same instance: LOGON_ID is trimmed, and an
		/// empty USER_NAME01 adds a DataMiss error rather than throwing.
		/// </summary>
		public UID02210AE Verify( UID02210AE _Entity ) {
			
			_Entity.LOGON_ID = _Entity.LOGON_ID.Trim() ;
			if( Util.IsNullOrEmpty( _Entity.USER_NAME01 ) )
				_Entity.Exceptions.Add( new LogisticException("USER_NAME01","DataMiss","") ) ;
			
			return _Entity ;
		}
		
		/// <summary>
		/// Returns a new list that holds the same entity instances in input order; an empty input
		/// gives an empty list.
		/// </summary>
		public List<UID02210AE> Verify( List<UID02210AE> _Entitys ) {
			List<UID02210AE> _Temps = new List<UID02210AE>();
			foreach(UID02210AE _Entity in _Entitys) {
				_Temps.Add( Verify(_Entity) ) ;
			}
			return _Temps ;
		}
		
		/// <summary>
		/// Each field is replaced by the getDefault result for its name, with the current value
		/// passed in, so the outcome depends entirely on objDefault.
		/// </summary>
		public UID02210AE Default( UID02210AE _Entity ) {
			
			_Entity.LOGON_ID = objDefault.getDefault("LOGON_ID", _Entity.LOGON_ID ) ;
			_Entity.USER_NAME01 = objDefault.getDefault("USER_NAME01", _Entity.USER_NAME01 ) ;
			_Entity.EMAIL_ADDR = objDefault.getDefault("EMAIL_ADDR", _Entity.EMAIL_ADDR ) ;
			_Entity.LOGON_LANG = objDefault.getDefault("LOGON_LANG", _Entity.LOGON_LANG ) ;
			_Entity.USER_FONT_SIZE = objDefault.getDefault("USER_FONT_SIZE", _Entity.USER_FONT_SIZE ) ;
			_Entity.USER_DATE_FMT = objDefault.getDefault("USER_DATE_FMT", _Entity.USER_DATE_FMT ) ;
			_Entity.USER_DATE_SEP = objDefault.getDefault("USER_DATE_SEP", _Entity.USER_DATE_SEP ) ;
			return _Entity ;
		}
		
		public List<UID02210AE> Default( List<UID02210AE> _Entitys ) {
			List<UID02210AE> _Temps = new List<UID02210AE>();
			foreach(UID02210AE _Entity in _Entitys) {
				_Temps.Add( Default(_Entity) ) ;
			}
			return _Temps ;
		}
		
		/// <summary>
		/// Builds a result grid from the QID02210A statement, filtered by up to three column/value
		/// pairs (T1/V1 to T3/V3) from the event data, and stores it on the entity's Wxf.
		/// </summary>
		public UID02210AE Search(XEventArgs objEventArgs, UID02210AE _Entity ) {
			if( !_DocsPermission.AccessRight( "UID02210A", this.ZZLOGON_ID, "ACCESS") ) {
				_Entity.Exceptions.Add( new LogisticException("UID02210A","NotAccessRight","") ) ;
				return _Entity ;
			}
			ZZSQLStatement _ZZSQLStatement = new ZZSQLStatement();
			_ZZSQLStatement.Trans = this.Trans ;
			_ZZSQLStatement.UID_CODE = "UID02210A" ;
			_ZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock ;
			// The statement is limited to one row more than QueryRows will read, e.g. Top 20 gives
			// Restrict 21.
			_ZZSQLStatement.Restrict = objEventArgs.Top + 1 ;
			_ZZSQLStatement.Process("QID02210A");

		
			ZZQLite objZZQLite = _ZZSQLStatement.oZZQLite ;
			
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"] ) ;
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"] ) ;
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"] ) ;
			
			objZZQLite.Make() ;
			
			QueryRows objQueryRows = new QueryRows(this.Trans);
			objQueryRows.CommandText = objZZQLite.SQLStatement ;
			objQueryRows.Top = objEventArgs.Top ;
			objQueryRows.Open();
			
			Wxf _Wxf = new Wxf();
			_Wxf.XDeclareStart();
			// Grid columns are declared in AttributeMappings order, which is the same order used
			// below to read each row.
			foreach(AttributeMapping objAM in objZZQLite.AttributeMappings) {
				_Wxf.XDeclare(objAM) ;
			}
			_Wxf.XDeclareFinal();
			
			ZZCOLUMN oZZCOLUMN = new ZZCOLUMN() ;
			oZZCOLUMN.Trans = this.Trans ;
			
			string PK_DATA ;
			object obj ;
			int m ;
			while(!objQueryRows.EOF) {
				PK_DATA = "" ;
				_Wxf.AddNew();
				m = 0 ;
				// Values are read by position m, so the mapping order must match the column order
				// of the generated SQL.
				foreach(AttributeMapping objAM in objZZQLite.AttributeMappings) {
					obj = objQueryRows[m] ;
					_Wxf[objAM.Name] = obj ;
					// Reloads column metadata for each mapping, only to learn whether this column
					// is part of the primary key.
					oZZCOLUMN.getDefault(objAM.TableName, objAM.ColumnName);
					if( oZZCOLUMN.PK_COLUMN_BIT ) {
						// Keys are joined with "|", and the separator goes only before the second
						// and later parts; a row with key columns LOGON_ID=abc and X=1 gives
						// Base64("LOGON_ID=abc")|Base64("X=1").
						if ( PK_DATA != "" ) PK_DATA += "|" ;
						PK_DATA += ZZGeneral.Base64Encoder(objAM.ColumnName+"="+obj) ;
					}
					m++ ;
				}
				
				_Wxf.PK_DATA = PK_DATA ;
				_Wxf.Update();
				objQueryRows.MoveNext();
			}
			objQueryRows.Close();
			_Entity.Wxf = _Wxf ;
			return _Entity ;
		}
		
		/// <summary>
		/// Loads one ZNUSERTM row into the entity, chosen by the navigation code in UDEF_CODE; only
		/// the first returned row is used, so the sort direction decides which neighbour is picked.
		/// </summary>
		public UID02210AE Retrieves(XEventArgs objEventArgs, UID02210AE _Entity ) {
			if( !_DocsPermission.AccessRight( "UID02210A", this.ZZLOGON_ID, "ACCESS") ) {
				_Entity.Exceptions.Add( new LogisticException("UID02210A","NotAccessRight","") ) ;
				return _Entity ;
			}
			
			List<UID02210AE> _Entities = new List<UID02210AE>() ;
			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
			objRetrieveEntity.Top = objEventArgs.Top ;
			objCondition = objRetrieveEntity.NewCondition() ;
			
			// Sort direction comes from the ZZOrderByAsc setting, read with "YES" as its default.
			bool ZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc","YES") ;
			switch( objEventArgs.UDEF_CODE ) {
				case "FIRST" :
					 objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					break ;
				case "LAST" :
					 // LAST reverses the sort, so the first returned row is the last one in
					 // configured order.
					 objRetrieveEntity.OrderBy("LOGON_ID", !ZZOrderByAsc);
					break ;
				case "NEXT" :
					// A non-empty P_DATA takes the place of LOGON_ID as the starting point for
					// NEXT.
					if( _Entity.P_DATA == "" ) {
						if(ZZOrderByAsc)
							objCondition.GreaterThan("LOGON_ID", _Entity.LOGON_ID);
						else
							objCondition.LessThan("LOGON_ID", _Entity.LOGON_ID);
					} else {
						if(ZZOrderByAsc)
							objCondition.GreaterThan("LOGON_ID", _Entity.P_DATA);
						else
							objCondition.LessThan("LOGON_ID", _Entity.P_DATA);
					}
					objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					
					break ;
				// With ids a, b, c in ascending mode and current id c, the condition keeps a and b
				// and the reversed sort puts b first, giving the nearest previous row.
				case "PREV" :
					if(ZZOrderByAsc)
						objCondition.LessThan("LOGON_ID", _Entity.LOGON_ID);
					else
						objCondition.GreaterThan("LOGON_ID", _Entity.LOGON_ID);
					objRetrieveEntity.OrderBy("LOGON_ID", !ZZOrderByAsc);
					break ;	
				case "CANCEL" :
					objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					break ;	
				case "LOOKUP" :
					ZZTrace.Debug( ZFILE_NAME, "LOOKUP_COLUMN_NAME["+objEventArgs.Data["LOOKUP_COLUMN_NAME"] );
					ZZTrace.Debug( ZFILE_NAME, "LOOKUP_DATA["+objEventArgs.Data["LOOKUP_DATA"] );
					string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"] ;
					string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"] ;
					// The added ";" always leaves an empty last entry: "A;B" becomes "A;B;", which
					// splits into A, B and "", and the loop passes all three to Expression.
					LOOKUP_COLUMN_NAME += ";" ;
					string[] LOOKUP_COLUMN_NAMES = LOOKUP_COLUMN_NAME.Split(';');
					for(int i=0;i<LOOKUP_COLUMN_NAMES.Length;i++) { 
						string COLUMN_NAME = LOOKUP_COLUMN_NAMES[i] ;
						// With more than one event data entry, each column gets its own child
						// condition; otherwise each expression goes straight onto the root
						// condition.
						if( objEventArgs.Data.Count > 1 ) {
							Condition condition = objCondition.NewCondition();
							condition.Expression( COLUMN_NAME, LOOKUP_DATA) ;
						} else {
							objCondition.Expression( COLUMN_NAME, LOOKUP_DATA) ;
						}
						
					}
					objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					break ;
				case "ACTIVETAB" :  //也是查詢
					if(_Entity.LOGON_ID != "") {
						objCondition.Equals("LOGON_ID",_Entity.LOGON_ID);
					}
					objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					break;
				default  :
					if(_Entity.LOGON_ID != "") {
						objCondition.Equals("LOGON_ID",_Entity.LOGON_ID);
					}
					objRetrieveEntity.OrderBy("LOGON_ID", ZZOrderByAsc);
					break;	
			}
			
			// Combined with the branch conditions above, this keeps the lookup to the logged-on
			// user's own LOGON_ID.
			if( !String.IsNullOrEmpty(this.ZZLOGON_ID) ) objCondition.Equals("LOGON_ID", this.ZZLOGON_ID) ;
			
			_DataPermission.AccessCondition(objCondition);
			List<ZNUSERTMEntity> objEntities = Trans.RetrieveEntitys<ZNUSERTMEntity>(objRetrieveEntity);
			ZZTrace.Debug( ZFILE_NAME, "123456["+objEntities.Count );

			// An empty result maps to a code per action: NEXT gives DataEOF, PREV gives DataBOF,
			// and FIRST or LAST gives DataBlank. LOOKUP and ACTIVETAB leave the entity unchanged,
			// and CANCEL only marks it Verified.
			if(objEntities.Count == 0 && objEventArgs.UDEF_CODE == "NEXT" ) {
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataEOF","DataEOF"));
				return _Entity ;
			} else if(objEntities.Count == 0 && objEventArgs.UDEF_CODE == "PREV" ) {
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataBOF","DataBOF"));
				return _Entity ;
			} else if(objEntities.Count == 0 && ( objEventArgs.UDEF_CODE == "FIRST"  || objEventArgs.UDEF_CODE == "LAST" ) ) {
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataBlank","DataBlank"));
				return _Entity ;
			} else if(objEntities.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP" ) {
			} else if(objEntities.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") {
				
			} else if(objEntities.Count == 0 ) { //ADDNEW CANCEL
				if(objEventArgs.UDEF_CODE == "CANCEL") {	
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			} else {
				// The audit dates are turned into display strings through _Convert, and the six
				// security codes are copied so the screen can show them.
				ZNUSERTMEntity objEntity = objEntities[0] ;
				ZZTrace.IXLELIN_DEBUG_LOG = true ;
				_Entity.LOGON_ID = objEntity.LOGON_ID ;
				_Entity.USER_NAME01 = objEntity.USER_NAME01 ;
				_Entity.EMAIL_ADDR = objEntity.EMAIL_ADDR ;
				_Entity.LOGON_LANG = objEntity.LOGON_LANG ;
				_Entity.USER_FONT_SIZE = objEntity.USER_FONT_SIZE ;
				_Entity.USER_DATE_FMT = objEntity.USER_DATE_FMT ;
				_Entity.USER_DATE_SEP = objEntity.USER_DATE_SEP ;
				
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE) ;
				_Entity.UZADD_USER = objEntity.ZADD_USER ;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE) ;
				_Entity.UZCHG_USER = objEntity.ZCHG_USER ;
				
				_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1 ;
				_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2 ;
				_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3 ;
				_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4 ;
				_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5 ;
				_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6 ;
				
				_Entity.DATA_STATUS_CODE = "Verified";
			}
			
			return _Entity ;
		}
		
		/// <summary>
		/// Checks the ADDNEW right, runs Verify, rejects a LOGON_ID that already exists, then
		/// stamps audit and security data and saves a new row.
		/// </summary>
		public UID02210AE AddNew( UID02210AE _Entity ) {
			if( !_DocsPermission.AccessRight( "UID02210A", this.ZZLOGON_ID, "ADDNEW") ) {
				_Entity.Exceptions.Add( new LogisticException("UID02210A","NotAddnewRight", "") ) ;
				return _Entity ;
			}
			_Entity.ATVT_CODE = "ADDNEW" ;
			_Entity = Verify(_Entity) ;
			if( _Entity.Exceptions.Count > 0 ) return _Entity ;
			
			ZNUSERTMEntity objEntity = new ZNUSERTMEntity() ;
			objEntity.LOGON_ID = _Entity.LOGON_ID ;
			// RetrieveEntity fills objEntity by its LOGON_ID, and Verified being true means a row
			// with that id already exists.
			Trans.RetrieveEntity(objEntity) ;
			if(objEntity.Verified) {
				_Entity.Exceptions.Add( new LogisticException("LOGON_ID","DataExist", _Entity.LOGON_ID) ) ;
				return _Entity ;
			}
			objEntity.ZADD_DATE = System.DateTime.Now ;
			objEntity.ZADD_USER = this.ZZLOGON_ID ;
			
			// Data rights are computed again here, so ACCESS_AUTH holds the security codes and
			// right that the new row is given.
			_DataPermission.TABLE_NAME = "ZNUSERTM" ;
			_DataPermission.DataAccessRight();
			
			objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1") ;
			objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2") ;
			objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3") ;
			objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4") ;
			objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5") ;
			objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6") ;
			objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT") ;
			
			// The change audit fields are copied as the new row holds them, since only the add
			// date and user were set above.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE) ;
			_Entity.UZADD_USER = objEntity.ZADD_USER ;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE) ;
			_Entity.UZCHG_USER = objEntity.ZCHG_USER ;
			
			_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1 ;
			_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2 ;
			_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3 ;
			_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4 ;
			_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5 ;
			_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6 ;
			
			objEntity.LOGON_ID = _Entity.LOGON_ID ;
			objEntity.USER_NAME01 = _Entity.USER_NAME01 ;
			objEntity.EMAIL_ADDR = _Entity.EMAIL_ADDR ;
			objEntity.LOGON_LANG = _Entity.LOGON_LANG ;
			objEntity.USER_FONT_SIZE = _Entity.USER_FONT_SIZE ;
			objEntity.USER_DATE_FMT = _Entity.USER_DATE_FMT ;
			objEntity.USER_DATE_SEP = _Entity.USER_DATE_SEP ;
			
			// The row is saved only after every check has passed, so an error return never writes
			// anything.
			Trans.SaveChanges(objEntity) ;
			_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity ;
		}
		
		
		/// <summary>
		/// An empty LOGON_ID and a missing USER_NAME01 can both be reported together, because
		/// Verify still runs before the single check of Exceptions.
		/// </summary>
		public UID02210AE Update( UID02210AE _Entity ) {
			if( !_DocsPermission.AccessRight( "UID02210A", this.ZZLOGON_ID, "UPDATE") ) {
				_Entity.Exceptions.Add( new LogisticException("UID02210A","NotUpdateRight","") ) ;
				return _Entity ;
			}
			_Entity.ATVT_CODE = "UPDATE" ;
			if( _Entity.LOGON_ID == "" ) {
				_Entity.Exceptions.Add( new LogisticException("LOGON_ID","DataMiss", "") ) ;
			}
			_Entity = Verify(_Entity) ;
			if( _Entity.Exceptions.Count > 0 ) return _Entity ;

			objRetrieveEntity = new CriteriaRetrieve( typeof(ZNUSERTMEntity) );
			
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals( "LOGON_ID", _Entity.LOGON_ID ) ;
			if( !String.IsNullOrEmpty(this.ZZLOGON_ID) ) objCondition.Equals("LOGON_ID", this.ZZLOGON_ID) ;
			// The row must satisfy the LOGON_ID match, the logon restriction and the update data
			// rights; otherwise RetrieveEntity yields null or an unverified entity, and both
			// report DataNotFd.
			_DataPermission.UpdateCondition(objCondition);
			
			EntityObject objEntity = Trans.RetrieveEntity( objRetrieveEntity );
			
			if ( objEntity != null) {
				ZNUSERTMEntity Entity = (ZNUSERTMEntity) objEntity;
				if(Entity.Verified) {
					Entity.ZCHG_DATE = System.DateTime.Now ;
					Entity.ZCHG_USER = this.ZZLOGON_ID ;
					Entity.LOGON_ID = _Entity.LOGON_ID ;
					Entity.USER_NAME01 = _Entity.USER_NAME01 ;
					Entity.EMAIL_ADDR = _Entity.EMAIL_ADDR ;
					Entity.LOGON_LANG = _Entity.LOGON_LANG ;
					Entity.USER_FONT_SIZE = _Entity.USER_FONT_SIZE ;
					Entity.USER_DATE_FMT = _Entity.USER_DATE_FMT ;
					Entity.USER_DATE_SEP = _Entity.USER_DATE_SEP ;

					// The audit fields are read back after SaveChanges, so the screen shows the
					// change stamp just written.
					Trans.SaveChanges(Entity) ;
					
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE) ;
					_Entity.UZADD_USER = Entity.ZADD_USER ;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE) ;
					_Entity.UZCHG_USER = Entity.ZCHG_USER ;
					
					_Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1 ;
					_Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2 ;
					_Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3 ;
					_Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4 ;
					_Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5 ;
					_Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6 ;
						
					_Entity.DATA_STATUS_CODE = "Verified";
				} else {
					_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd","") ) ;
				}
			} else {
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd","") ) ;
			}
			return _Entity ;
		}
		
		/// <summary>
		/// Deletes the row matching LOGON_ID under the same logon restriction and delete data
		/// rights; Verify is not run.
		/// </summary>
		public UID02210AE Delete( UID02210AE _Entity ) {
			if( !_DocsPermission.AccessRight( "UID02210A", this.ZZLOGON_ID, "DELETE") ) {
				_Entity.Exceptions.Add( new LogisticException("UID02210A","NotDeleteRight","") ) ;
				return _Entity ;
			}
			_Entity.ATVT_CODE = "DELETE" ;
			if( _Entity.LOGON_ID == "" ) {
				_Entity.Exceptions.Add( new LogisticException("LOGON_ID","DataMiss","") ) ;
				return _Entity ;
			}
		
			objRetrieveEntity = new CriteriaRetrieve( typeof(ZNUSERTMEntity) );
			
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals( "LOGON_ID", _Entity.LOGON_ID ) ;
			if( !String.IsNullOrEmpty(this.ZZLOGON_ID) ) objCondition.Equals("LOGON_ID", this.ZZLOGON_ID) ;
			_DataPermission.DeleteCondition(objCondition);
			
			EntityObject objEntity = Trans.RetrieveEntity( objRetrieveEntity );
			
			if ( objEntity != null) {
				if(objEntity.Verified) {
					// On success the entity gets no status change, so an empty Exceptions list is
					// the only sign that the delete happened.
					Trans.DeleteEntity(objEntity);
				} else {
					_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd","") ) ;
					return _Entity ;
				}
			} else {
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd","") ) ;
			}

			return _Entity ;
		}
		
		/// <summary>
		/// Returns the entity unchanged whatever the event arguments hold.
		/// </summary>
		public UID02210AE UserDefine( XEventArgs objEventArgs, UID02210AE _Entity ) {
			return _Entity;
		}

	}
}
