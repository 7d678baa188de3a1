/*
 * Exercises the UID02210AM model directly against the database, with no web host involved. The
 * constructor reseeds the rows, and Model opens a writable StreamContext and keeps it in oTrans.
 * Stored reads rows back through that same transaction, so it must follow a Model call, and
 * Dispose closes it. Each test drives one job (Retrieves, AddNew, Update, Delete, Default, Search)
 * and checks either the returned entity, its exception codes joined by Messages, or the stored
 * row. The three seeded users t_full, t_read and t_none carry different rights.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>
    /// UID02210AM alone against PostgreSQL, as UID02210AUI joins it; each test's writes stay in its
    /// own transaction, which is never committed.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Holds the transaction of the model built last. A test that calls Model twice replaces
        /// it, so Stored then reads through the newer one and Dispose closes only that one.
        /// </summary>
        StreamContext oTrans;

        /// <summary>
        /// xUnit makes a new instance for every test, so every test starts from freshly seeded
        /// rows.
        /// </summary>
        public ModelTests() { Db.Seed(); }
        public void Dispose()
        {
            if (oTrans != null) oTrans.Close();
        }

        /// <summary>
        /// The transaction is made writable so AddNew, Update and Delete can store rows. Trans and
        /// ZZLOGON_ID are set before Initialize, so Initialize already sees the user and the
        /// transaction.
        /// </summary>
        UID02210AM Model(string cLOGON_ID)
        {
            oTrans = new StreamContext(ZZGeneral.DbName());
            oTrans.Writeable = true;
            UID02210AM oModel = new UID02210AM();
            oModel.Trans = oTrans;
            oModel.ZZLOGON_ID = cLOGON_ID;
            oModel.Initialize();
            return oModel;
        }
        static UID02210AE Entity(string cLOGON_ID, string cUSER_NAME01 = "Name")
        {
            UID02210AE oEntity = new UID02210AE();
            oEntity.LOGON_ID = cLOGON_ID;
            oEntity.USER_NAME01 = cUSER_NAME01;
            return oEntity;
        }
        static XEventArgs Args(string cUDEF_CODE)
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.UDEF_CODE = cUDEF_CODE;
            return oArgs;
        }
        /// <summary>
        /// Looks the row up by key through oTrans. A missing row leaves Verified false, which the
        /// tests use to prove that nothing was stored.
        /// </summary>
        ZNUSERTMEntity Stored(string cLOGON_ID)
        {
            ZNUSERTMEntity oEntity = new ZNUSERTMEntity();
            oEntity.LOGON_ID = cLOGON_ID;
            oTrans.RetrieveEntity(oEntity);
            return oEntity;
        }
        /// <summary>
        /// Joins the Logistic codes in order with commas. No exceptions gives an empty string; two
        /// missing values give "DataMiss,DataMiss".
        /// </summary>
        static string Messages(UID02210AE oEntity)
        {
            return string.Join(",", oEntity.Exceptions.Select(o => o.Logistic));
        }

        [Fact]
        public void Retrieves_loads_the_signed_in_users_own_row()
        {
            // An empty UDEF code loads the signed-in user's own row. The 12 is the font size
            // seeded for t_full.
            UID02210AE oEntity = Model("t_full").Retrieves(Args(""), new UID02210AE());
            Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
            Assert.Equal("Full Tester", oEntity.USER_NAME01);
            Assert.Equal(12, oEntity.USER_FONT_SIZE);
        }

        [Fact]
        public void Browse_codes_stay_on_the_own_row_and_report_each_end()
        {
            UID02210AM oModel = Model("t_full");
            // FIRST and LAST both land on t_full, because the own row is the only one the user may
            // browse.
            Assert.Equal("t_full", oModel.Retrieves(Args("FIRST"), new UID02210AE()).LOGON_ID);
            Assert.Equal("t_full", oModel.Retrieves(Args("LAST"), new UID02210AE()).LOGON_ID);
            // Moving on from that single row reports DataEOF for NEXT and DataBOF for PREV instead
            // of another row.
            Assert.Equal("DataEOF", Messages(oModel.Retrieves(Args("NEXT"), Entity("t_full"))));
            Assert.Equal("DataBOF", Messages(oModel.Retrieves(Args("PREV"), Entity("t_full"))));
            Assert.Equal("t_full", oModel.Retrieves(Args("ACTIVETAB"), Entity("t_full")).LOGON_ID);
            // Asking for another user's row gives Unproven rather than its data.
            Assert.Equal("Unproven", oModel.Retrieves(Args(""), Entity("t_read")).DATA_STATUS_CODE);
            // Db.Run commits on its own connection. The fresh model built next therefore finds no
            // row, and FIRST reports DataBlank.
            Db.Run("DELETE FROM ZNUSERTM WHERE LOGON_ID = 't_full'");
            Assert.Equal("DataBlank", Messages(Model("t_full").Retrieves(Args("FIRST"), new UID02210AE())));
            Assert.Equal("Verified", Model("t_full").Retrieves(Args("CANCEL"), new UID02210AE()).DATA_STATUS_CODE);
        }

        [Fact]
        public void Lookup_ors_the_columns_and_keeps_the_own_row_rule()
        {
            UID02210AM oModel = Model("t_full");
            // Builds LOOKUP args with the column list and the text in Data, and returns only the
            // resulting status.
            Func<string, string, string> Lookup = (cColumns, cText) =>
            {
                XEventArgs oArgs = Args("LOOKUP");
                oArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
                oArgs.Data["LOOKUP_DATA"] = cText;
                return oModel.Retrieves(oArgs, new UID02210AE()).DATA_STATUS_CODE;
            };
            // The column list starts with ';', so its first entry is empty. The rest name three
            // columns that are searched together.
            string cAny = ";ZNUSERTM.LOGON_ID;ZNUSERTM.USER_NAME01;ZNUSERTM.EMAIL_ADDR";
            // The text is upper case while the seeded e-mail is lower case, so a Verified result
            // shows the match ignores case.
            Assert.Equal("Verified", Lookup(cAny, "FULL@T"));
            Assert.Equal("Verified", Lookup("ZNUSERTM.USER_NAME01", "tester"));
            // The same text that matched the name gives Unproven here, because only the one named
            // column is searched.
            Assert.Equal("Unproven", Lookup("ZNUSERTM.EMAIL_ADDR", "tester"));
            // The text matches t_read's row, yet the own-row rule still leaves t_full's model with
            // Unproven.
            Assert.Equal("Unproven", Lookup(cAny, "read@t"));
        }

        [Fact]
        public void AddNew_stores_the_row_with_its_audit_and_security_codes()
        {
            // The key is passed with spaces around it, and Stored finds it as "t_add". This shows
            // the key is trimmed before storing.
            UID02210AE oEntity = Model("t_full").AddNew(Entity(" t_add ", "Added"));
            Assert.Empty(oEntity.Exceptions);
            ZNUSERTMEntity oStored = Stored("t_add");
            Assert.True(oStored.Verified);
            // ZADD_USER is the signed-in user. Security code S1 and right 5 are the values seeded
            // for t_full in ZZDATARIGHT.
            Assert.Equal("t_full", oStored.ZADD_USER);
            Assert.True(oStored.ZADD_DATE > DateTime.Now.AddMinutes(-5));
            Assert.Equal("S1", oStored.ZSECURITY_CODE1);
            Assert.Equal(5, oStored.ZSECURITY_RIGHT);
            // A new row has no change stamp yet, so ZCHG_DATE stays at DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, oStored.ZCHG_DATE);
        }

        [Fact]
        public void AddNew_refuses_an_existing_key_and_a_missing_name()
        {
            UID02210AM oModel = Model("t_full");
            // t_read already exists, so it gives DataExist; an empty name gives DataMiss.
            Assert.Equal("DataExist", Messages(oModel.AddNew(Entity("t_read"))));
            Assert.Equal("DataMiss", Messages(oModel.AddNew(Entity("t_add", ""))));
            // Neither refused add may leave a row behind.
            Assert.False(Stored("t_add").Verified);
        }

        [Fact]
        public void Update_stamps_the_change_on_the_own_row_only()
        {
            UID02210AM oModel = Model("t_full");
            UID02210AE oEntity = oModel.Update(Entity("t_full", "Renamed"));
            Assert.Empty(oEntity.Exceptions);
            // The change stamp is returned on the entity as well as written to the row.
            Assert.Equal("t_full", oEntity.UZCHG_USER);
            Assert.Equal("Renamed", Stored("t_full").USER_NAME01);
            // Another user's row is reported as not found, not as a rights error.
            Assert.Equal("DataNotFd", Messages(oModel.Update(Entity("t_read"))));
            // An empty key and an empty name raise one DataMiss each, in that order.
            Assert.Equal("DataMiss,DataMiss", Messages(oModel.Update(Entity("", ""))));
        }

        [Fact]
        public void Delete_removes_the_own_row_only()
        {
            UID02210AM oModel = Model("t_full");
            Assert.Equal("DataNotFd", Messages(oModel.Delete(Entity("t_read"))));
            Assert.Equal("DataMiss", Messages(oModel.Delete(Entity(""))));
            Assert.Empty(oModel.Delete(Entity("t_full")).Exceptions);
            // Only t_full's row goes; t_read's row must still be there.
            Assert.False(Stored("t_full").Verified);
            Assert.True(Stored("t_read").Verified);
        }

        [Fact]
        public void Default_takes_the_screens_defaults_and_keeps_the_rest()
        {
            // LOGON_LANG, USER_FONT_SIZE and USER_DATE_FMT come back as the screen's defaults,
            // while the name passed in survives.
            UID02210AE oEntity = Model("t_full").Default(Entity("t_full", "Kept"));
            Assert.Equal("en", oEntity.LOGON_LANG);
            Assert.Equal(12, oEntity.USER_FONT_SIZE);
            Assert.Equal("yyyy/MM/dd", oEntity.USER_DATE_FMT);
            Assert.Equal("Kept", oEntity.USER_NAME01);
        }

        [Fact]
        public void Each_job_refuses_a_user_without_its_right()
        {
            // t_none holds no ACCESS right, so even reading and searching are refused.
            Assert.Equal("NotAccessRight", Messages(Model("t_none").Retrieves(Args(""), new UID02210AE())));
            Assert.Equal("NotAccessRight", Messages(Model("t_none").Search(Args(""), new UID02210AE())));
            // t_read holds ACCESS only, so each writing job is refused with its own code.
            UID02210AM oModel = Model("t_read");
            Assert.Equal("NotAddnewRight", Messages(oModel.AddNew(Entity("t_add"))));
            Assert.Equal("NotUpdateRight", Messages(oModel.Update(Entity("t_read", "Renamed"))));
            Assert.Equal("NotDeleteRight", Messages(oModel.Delete(Entity("t_read"))));
            // The refusals must not have written anything.
            Assert.False(Stored("t_add").Verified);
            Assert.Equal("Read Tester", Stored("t_read").USER_NAME01);
        }

        [Fact]
        public void Rows_above_the_users_security_right_are_out_of_reach()
        {
            // Raises the row's ZSECURITY_RIGHT to 6, above the 5 granted to t_full, which puts the
            // row out of reach. The value is then reset to 5, and 5 against 5 is in reach again.
            Db.Run("UPDATE ZNUSERTM SET ZSECURITY_RIGHT = 6 WHERE LOGON_ID = 't_full'");
            UID02210AM oModel = Model("t_full");
            Assert.Equal("Unproven", oModel.Retrieves(Args(""), new UID02210AE()).DATA_STATUS_CODE);
            Assert.Equal("DataNotFd", Messages(oModel.Update(Entity("t_full"))));
            Db.Run("UPDATE ZNUSERTM SET ZSECURITY_RIGHT = 5 WHERE LOGON_ID = 't_full'");
            Assert.Equal("Verified", Model("t_full").Retrieves(Args(""), new UID02210AE()).DATA_STATUS_CODE);
        }

        [Fact]
        public void Search_fills_the_matching_rows_with_a_PK_DATA_that_Spliter_reads_back()
        {
            XEventArgs oArgs = Args("");
            // Top caps the number of rows returned.
            oArgs.Top = 5;
            // The filters are numbered T/V pairs: column, then text. t_read's language is "ja", so
            // the LOGON_LANG filter leaves only t_full and t_none. The listing is not limited to
            // the searching user's own row.
            oArgs.Data["T1"] = "LOGON_ID";
            oArgs.Data["V1"] = "t_";
            oArgs.Data["T2"] = "ZNUSERTM.EMAIL_ADDR";
            oArgs.Data["V2"] = "@T.ORG";
            oArgs.Data["T3"] = "ZNUSERTM.LOGON_LANG";
            oArgs.Data["V3"] = "en";
            Wxf oWxf = Model("t_read").Search(oArgs, new UID02210AE()).Wxf;
            Assert.Equal(new[] { "t_full", "t_none" }, oWxf.Rows.Select(o => o["LOGON_ID"]));
            // PK_DATA holds key=value pairs separated by '|', with Base64 values. Spliter splits
            // and decodes them back to LOGON_ID.
            Spliter oSpliter = new Spliter(oWxf.Rows[0]["PK_DATA"]);
            oSpliter.Separator = '|';
            oSpliter.Separatorb = '=';
            oSpliter.DecodeBase64 = true;
            oSpliter.Split();
            Assert.Equal("t_full", oSpliter["LOGON_ID"]);
            // An entity built with the same key yields the same PK_DATA string as the search row.
            Assert.Equal(Entity("t_full").PK_DATA, oWxf.Rows[0]["PK_DATA"]);
            oArgs.Top = 1;
            // With Top = 1 only one of the two matching rows is returned.
            Assert.Single(Model("t_read").Search(oArgs, new UID02210AE()).Wxf.Rows);
        }
    }
}
