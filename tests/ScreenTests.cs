/*
 * Drives the deployed screen through Page as a browser would: it opens it under a live block,
 * clicks buttons, tabs and rows, and fills fields. Each result is checked in the returned HTML and
 * in the committed database through Db. Every test starts from the seed. Page objects are
 * snapshots, so clicking on an older page posts that page's fields again; several tests rely on
 * this to branch from one view. Listed reads the list rows' first cells, and Stored reads a column
 * straight from ZNUSERTM.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>
    /// The screen's jobs on the started web host, clicked as in the browser, checked on the page and
    /// in the database.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// Names of the form inputs as they are posted, used with the Page indexer.
        /// </summary>
        const string LOGON_ID = "Txt_ZNUSERTM_LOGON_ID";
        const string NAME = "Txt_ZNUSERTM_USER_NAME01";
        const string QUICK = "Txt_Quick_Data";

        public ScreenTests() { Db.Seed(); }

        static object Stored(string cColumn, string cLOGON_ID)
        {
            return Db.Scalar("SELECT " + cColumn + " FROM ZNUSERTM WHERE LOGON_ID = @p0", cLOGON_ID);
        }
        static string[] Listed(Page oPage)
        {
            // Takes the first cell of every list row whose click event carries RETRIEVE;PICKUP, in
            // page order. A page with no list gives an empty array.
            MatchCollection oRows = Regex.Matches(oPage.Html, "RETRIEVE;PICKUP[^>]*><td>([^<]*)</td>");
            string[] cRows = new string[oRows.Count];
            for (int i = 0; i < oRows.Count; i++) cRows[i] = oRows[i].Groups[1].Value;
            return cRows;
        }

        [Fact]
        public void Open_shows_the_own_row_its_form_toolbar_and_tab()
        {
            // Adds a user-defined check box field C1. The assertion below expects it after the
            // Name field and before E-mail, rendered as an unchecked input named Txt_CDF_C1.
            Db.Run("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, STATUS_CODE, ORDINAL) VALUES ('UID02210A', 'C1', 'L', 'Newsletter', 'UPDATE', 103500)");
            Page oPage = Page.Open("T_FULL");
            Assert.Equal("t_full", oPage[LOGON_ID]);
            Assert.Equal("Full Tester", oPage[NAME]);
            // A freshly opened page is in view mode, so the name is read-only, and Edit is offered
            // but Save is not.
            Assert.False(oPage.Editable(NAME));
            Assert.Contains("<span>English</span>", oPage.Html);
            Assert.Matches("Name \\*</th>.*Newsletter</th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_C1\".*E-mail</th>", oPage.Html);
            Assert.Contains(">Preferences</a>", oPage.Html);
            Assert.Contains(">Edit</button>", oPage.Html);
            Assert.DoesNotContain(">Save</button>", oPage.Html);
            // t_full holds the SECURITY_CODE right and sees the security fields; t_read, without
            // it, does not.
            Assert.Contains("Security code 1", oPage.Html);
            // The live block is kept as a form field, so every later post stays signed in as the
            // same user.
            Assert.Equal("T_FULL", oPage["ZZLiveBlock"]);
            Page oRead = Page.Open("T_READ");
            Assert.DoesNotContain("Security code 1", oRead.Html);
            Assert.Contains("<span>UID02210A</span>", oRead.Html);
        }

        [Fact]
        public void Browse_shows_the_record_or_the_end_reached()
        {
            Page oPage = Page.Open("T_FULL");
            Assert.Contains("No next record", oPage.Click("Next").Html);
            Assert.Contains("No previous record", oPage.Click("Prev").Html);
            Assert.Equal("Full Tester", oPage.Click("Last")[NAME]);
            Db.Run("DELETE FROM ZNUSERTM WHERE LOGON_ID = 't_full'");
            // After the row is deleted behind the page's back, First finds nothing to show.
            Assert.Contains("No record", oPage.Click("First").Html);
        }

        [Fact]
        public void Add_then_Save_stores_the_row_and_refuses_a_missing_name_or_a_taken_key()
        {
            Db.Run("DELETE FROM ZNUSERTM WHERE LOGON_ID = 't_full'");
            // The own row is deleted first so that Add can create it again. The extra query passes
            // the key link on opening.
            Page oPage = Page.Open("T_FULL", "&lnk_ZNUSERTM_LOGON_ID=t_full").Click("Add");
            Assert.Equal("ADDNEW", oPage.Status);
            Assert.Equal("12", oPage["Txt_ZNUSERTM_USER_FONT_SIZE"]);
            Assert.True(oPage.Editable(NAME));
            // Saving with an empty name keeps the page in ADDNEW and shows the missing-value
            // message.
            oPage[NAME] = "";
            oPage = oPage.Click("Save");
            Assert.Contains("A value is missing", oPage.Html);
            Assert.Equal("ADDNEW", oPage.Status);
            oPage[NAME] = "Added";
            oPage = oPage.Click("Save");
            Assert.Equal("VIEW", oPage.Status);
            Assert.Equal("Added", Stored("USER_NAME01", "t_full"));
            Assert.Equal("t_full", Stored("ZADD_USER", "t_full"));
            Assert.Equal("S1", Stored("ZSECURITY_CODE1", "t_full"));
            // Adding the same key a second time is refused, and the page stays in ADDNEW.
            oPage = oPage.Click("Add").Click("Save");
            Assert.Contains("The record exists already", oPage.Html);
            Assert.Equal("ADDNEW", oPage.Status);
        }

        [Fact]
        public void Edit_then_Save_stamps_the_change_and_Cancel_drops_it()
        {
            Page oPage = Page.Open("T_FULL").Click("Edit");
            Assert.Equal("UPDATE", oPage.Status);
            // In UPDATE mode the key stays read-only while the other fields can be edited.
            Assert.False(oPage.Editable(LOGON_ID));
            oPage[NAME] = "Renamed";
            oPage = oPage.Click("Save");
            Assert.Equal("VIEW", oPage.Status);
            // After a successful save the posted event args are cleared, and the change stamp
            // shows the signed-in user.
            Assert.Equal("", oPage["ZZEventArgs"]);
            Assert.Equal("Renamed", Stored("USER_NAME01", "t_full"));
            Assert.Matches("Changed by</th><td colspan=\"1\"><span>t_full</span>", oPage.Html);
            oPage = oPage.Click("Edit");
            oPage[NAME] = "Unsaved";
            // Cancel drops the unsaved name and shows the stored one again.
            oPage = oPage.Click("Cancel");
            Assert.Equal("VIEW", oPage.Status);
            Assert.Equal("Renamed", oPage[NAME]);
        }

        [Fact]
        public void Delete_removes_the_row_then_reloads_with_Next()
        {
            // After deleting, the screen reloads with Next. Since the user may browse only the own
            // row, it reports that there is no next record.
            Page oPage = Page.Open("T_FULL").Click("Delete");
            Assert.Null(Stored("LOGON_ID", "t_full"));
            Assert.Contains("No next record", oPage.Html);
        }

        [Fact]
        public void A_user_defined_button_reaches_OnUserDef_and_takes_its_status()
        {
            // Adds a button to the screen's function bar whose event args begin with USERDEF. The
            // test expects the click to leave the page in UPDATE status with Save offered.
            Db.Run("INSERT INTO ZZBTNS VALUES ('UID02210A_FUNS', 'CARD', 'Print card', 'USERDEF;PRINT;CARD', 'UPDATE', 'VIEW', '', 1)");
            Page oPage = Page.Open("T_FULL").Click("Print card");
            Assert.Equal("UPDATE", oPage.Status);
            Assert.Contains(">Save</button>", oPage.Html);
        }

        [Fact]
        public void Each_job_refuses_a_user_without_its_right_and_changes_nothing()
        {
            // Without ACCESS the screen shows only the refusal, with an empty form and no list.
            Page oNone = Page.Open("T_NONE");
            Assert.Contains("No right to open this screen", oNone.Html);
            Assert.Equal("", oNone[NAME]);
            Assert.Empty(Listed(oNone));
            Page oPage = Page.Open("T_READ");
            // Each refused job is clicked from the same view page oPage. The refusals do not chain
            // through the pages they return.
            Assert.Contains("No right to add", oPage.Click("Add").Click("Save").Html);
            Page oEdit = oPage.Click("Edit");
            oEdit[NAME] = "Renamed";
            Assert.Contains("No right to edit", oEdit.Click("Save").Html);
            Assert.Contains("No right to delete", oPage.Click("Delete").Html);
            Assert.Equal("Read Tester", Stored("USER_NAME01", "t_read"));
        }

        [Fact]
        public void The_list_pages_by_fifteen_and_marks_the_shown_record()
        {
            // Adds twenty rows, t_l01 to t_l20, padded to two digits. A search for "t_l" then
            // fills one page of 15 and leaves t_l16 to t_l20 for the next page.
            Db.Run("INSERT INTO ZNUSERTM (LOGON_ID, USER_NAME01) SELECT 't_l' || lpad(n::text, 2, '0'), 'Listed' FROM generate_series(1, 20) n");
            Page oPage = Page.Open("T_FULL");
            // The row of the record on show carries the ZZPointer class.
            Assert.Matches("<tr class=\"ZZPointer\"[^>]*><td>t_full</td>", oPage.Html);
            Assert.Contains("<th>E-mail</th>", oPage.Html);
            oPage[QUICK] = "t_l";
            oPage = oPage.Click("Search");
            Assert.Equal(15, Listed(oPage).Length);
            // The paging link sets a page field in script before its event; Page.Post copies that
            // value into the form.
            Page oNext = oPage.Click("Next page");
            Assert.Equal(new[] { "t_l16", "t_l17", "t_l18", "t_l19", "t_l20" }, Listed(oNext));
            Assert.Equal("t_l01", Listed(oNext.Click("Previous page"))[0]);
        }

        [Fact]
        public void Picking_a_row_shows_that_record_while_it_is_the_users_own()
        {
            // The link points at t_read, which is not the user's own row, so the form opens with
            // no name.
            Page oPage = Page.Open("T_FULL", "&lnk_ZNUSERTM_LOGON_ID=t_read");
            Assert.Equal("", oPage[NAME]);
            Page oPicked = oPage.Click("t_full");
            Assert.Equal("Full Tester", oPicked[NAME]);
            Assert.Matches("<tr class=\"ZZPointer\"[^>]*><td>t_full</td>", oPicked.Html);
            // Picking another user's row from the list must not show that user's record.
            Assert.NotEqual("Read Tester", oPicked.Click("t_read")[NAME]);
        }

        [Fact]
        public void Quick_search_on_any_column_filters_the_list_and_finds_the_own_row()
        {
            Page oPage = Page.Open("T_FULL");
            // By default the quick search looks in any column, shown as the field value
            // ZZLOOKUP_ANY_COLUMN.
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", oPage["Txt_Quick_Field"]);
            // The name is cleared before searching, so the found record must refill it.
            oPage[NAME] = "";
            // Upper-case text finds the lower-case e-mail, so the match ignores case.
            oPage[QUICK] = "FULL@T";
            Page oFound = oPage.Click("Search");
            Assert.Equal(new[] { "t_full" }, Listed(oFound));
            Assert.Equal("Full Tester", oFound[NAME]);
            oPage[QUICK] = "read tester";
            Assert.Equal(new[] { "t_read" }, Listed(oPage.Click("Search")));
            oPage[QUICK] = "";
            // An empty search text lists every row, at least the three seeded users.
            Assert.True(Listed(oPage.Click("Search")).Length >= 3);
        }

        [Fact]
        public void Quick_search_on_one_column_looks_in_that_column_only()
        {
            // The setting set to 'N' turns the quick field into a drop-down list of single
            // columns.
            Db.Run("INSERT INTO ZZSETTING VALUES ('', 'ZZLOOKUP_ANY_COLUMN', 'N')");
            Page oPage = Page.Open("T_FULL");
            Assert.Contains("<select name=\"Txt_Quick_Field\">", oPage.Html);
            oPage["Txt_Quick_Field"] = "ZNUSERTM.EMAIL_ADDR";
            oPage[QUICK] = "tester";
            // "tester" appears in names but not in e-mail addresses, so the e-mail column alone
            // finds nothing.
            Assert.Empty(Listed(oPage.Click("Search")));
            oPage[QUICK] = "@T.ORG";
            Assert.Equal(new[] { "t_full", "t_none", "t_read" }, Listed(oPage.Click("Search")));
        }

        [Fact]
        public void Switching_tab_brings_back_the_search_and_the_record()
        {
            Page oPage = Page.Open("T_FULL");
            oPage[QUICK] = "full";
            oPage = oPage.Click("Search");
            // The quick text and the key are cleared before the tab click. The test expects the
            // tab page to bring back the earlier search, its list and its record anyway.
            oPage[QUICK] = "";
            oPage[LOGON_ID] = "";
            Page oTab = oPage.Click("Preferences");
            Assert.Equal("full", oTab[QUICK]);
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", oTab["Txt_Quick_Field"]);
            Assert.Equal(new[] { "t_full" }, Listed(oTab));
            Assert.Equal("Full Tester", oTab[NAME]);
        }
    }
}
