/*
 * Shared test plumbing with two parts. Db runs SQL on PostgreSQL through Npgsql, each call on a
 * connection of its own, and Seed resets the test users' rows before every test. Page holds one
 * HTML response of the screen and collects its inputs and drop-downs into Fields. Click finds the
 * ZZEvent call behind a button, tab, link or list row, and Post sends all Fields plus the four
 * event fields back. The result is always a new Page, so earlier pages stay unchanged.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>
    /// The test users' rows, laid anew before each test: t_full holds every right, t_read only ACCESS,
    /// t_none none; each has its own ZNUSERTM row and a live block (T_FULL, T_READ, T_NONE).
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// In the LIKE patterns '\_' stands for a literal underscore, so only logons starting with
        /// "t_" go; the paging test's t_l rows match as well. ZZSETTING and ZZCDF are emptied
        /// whole. Every seeded row starts with ZSECURITY_RIGHT 0, and t_full's data right is 5.
        /// </summary>
        const string SEED = @"
DELETE FROM ZNUSERTM WHERE LOGON_ID LIKE 't\_%'; DELETE FROM ZZLIVE WHERE LOGON_ID LIKE 't\_%';
DELETE FROM ZZDOCSRIGHT WHERE LOGON_ID LIKE 't\_%'; DELETE FROM ZZDATARIGHT WHERE LOGON_ID LIKE 't\_%';
DELETE FROM ZZSETTING; DELETE FROM ZZCDF; DELETE FROM ZZBTNS WHERE BTNS_CODE = 'UID02210A_FUNS';
INSERT INTO ZZLIVE VALUES ('T_FULL', 't_full', 'en'), ('T_READ', 't_read', 'en'), ('T_NONE', 't_none', 'en');
INSERT INTO ZZDOCSRIGHT SELECT 'UID02210A', 't_full', r FROM unnest(ARRAY['ACCESS', 'ADDNEW', 'UPDATE', 'DELETE', 'SECURITY_CODE']) r;
INSERT INTO ZZDOCSRIGHT VALUES ('UID02210A', 't_read', 'ACCESS');
INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('t_full', 'ZNUSERTM', 'S1', 5);
INSERT INTO ZNUSERTM (LOGON_ID, USER_NAME01, EMAIL_ADDR, LOGON_LANG, USER_FONT_SIZE, ZSECURITY_RIGHT) VALUES
  ('t_full', 'Full Tester', 'full@t.org', 'en', 12, 0), ('t_read', 'Read Tester', 'read@t.org', 'ja', 10, 0),
  ('t_none', 'No Rights', 'none@t.org', 'en', 10, 0);";

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["IXLELIN"].ConnectionString; }
        }
        public static void Seed() { Run(SEED); }
        /// <summary>
        /// Runs SQL for its effect and drops whatever single value it returns.
        /// </summary>
        public static void Run(string cSql, params object[] oValues)
        {
            Scalar(cSql, oValues);
        }
        public static object Scalar(string cSql, params object[] oValues)
        {
            using (NpgsqlConnection oConnection = new NpgsqlConnection(ConnectionString))
            {
                oConnection.Open();
                NpgsqlCommand oCommand = new NpgsqlCommand(cSql, oConnection);
                for (int i = 0; i < oValues.Length; i++) oCommand.Parameters.AddWithValue("p" + i, oValues[i]);
                return oCommand.ExecuteScalar();
            }
        }
    }

    /// <summary>
    /// One page of the started screen, posted back as its buttons, tabs and rows would post it.
    /// </summary>
    public class Page
    {
        static readonly string URL = ConfigurationManager.AppSettings["ScreenUrl"];
        public string Html;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();

        /// <summary>
        /// cQuery is appended as it stands, so it must start with '&amp;'.
        /// </summary>
        public static Page Open(string cLiveBlock, string cQuery = "")
        {
            return new Page(new WebClient().DownloadString(URL + "?ZZLiveBlock=" + cLiveBlock + cQuery));
        }
        Page(string cHtml)
        {
            Html = cHtml;
            // The pattern needs the attributes in the order type, name, value. Unchecked check
            // boxes are skipped, as a browser would skip them. Names and values are HTML-decoded.
            foreach (Match oMatch in Regex.Matches(cHtml, "<input type=\"(\\w+)\" name=\"([^\"]*)\" value=\"([^\"]*)\"([^>]*)>"))
                if (oMatch.Groups[1].Value != "checkbox" || oMatch.Groups[4].Value.Contains("checked"))
                    Fields[WebUtility.HtmlDecode(oMatch.Groups[2].Value)] = WebUtility.HtmlDecode(oMatch.Groups[3].Value);
            // The selected option's value is used, or the first option when none is marked.
            // Without a Singleline option the '.' in the pattern does not cross a line break, so a
            // drop-down must be written on one line to be found.
            foreach (Match oMatch in Regex.Matches(cHtml, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>"))
            {
                Match oSelected = Regex.Match(oMatch.Groups[2].Value, "value=\"([^\"]*)\" selected");
                if (!oSelected.Success) oSelected = Regex.Match(oMatch.Groups[2].Value, "value=\"([^\"]*)\"");
                Fields[oMatch.Groups[1].Value] = WebUtility.HtmlDecode(oSelected.Groups[1].Value);
            }
        }
        public string this[string cName]
        {
            // Reading a name the page did not have throws, because Fields is a Dictionary.
            get { return Fields[cName]; }
            set { Fields[cName] = value; }
        }
        public string Status
        {
            get { return Fields["ZZVIEW_STATUS_CODE"]; }
        }
        public bool Editable(string cName)
        {
            // The negative lookahead rejects the tag only when "readonly" appears before its
            // closing '>'.
            return Regex.IsMatch(Html, "<(input type=\"text\"|select) name=\"" + cName + "\"(?![^>]*readonly)");
        }
        /// <summary>
        /// cBefore is the script that runs ahead of the ZZEvent call. For example,
        /// "['PAGE'].value=2" stores "2" under PAGE before the form is built, as the paging links
        /// do.
        /// </summary>
        public Page Post(string cArgs, string cStatus, string cOpts, string cBefore = "")
        {
            Match oPage = Regex.Match(cBefore, "\\['(\\w+)'\\]\\.value=(\\d+)");
            if (oPage.Success) Fields[oPage.Groups[1].Value] = oPage.Groups[2].Value;
            NameValueCollection oForm = new NameValueCollection();
            foreach (KeyValuePair<string, string> oField in Fields) oForm[oField.Key] = oField.Value;
            oForm["ZZEventArgs"] = cArgs;
            oForm["ZZEventStatus"] = cStatus;
            // The stage is echoed from the page's own ZZVIEW_STAGEU_CODE field.
            oForm["ZZEventStage"] = Fields["ZZVIEW_STAGEU_CODE"];
            oForm["ZZEventOpts"] = cOpts;
            return new Page(Encoding.UTF8.GetString(new WebClient().UploadValues(URL, "POST", oForm)));
        }
        /// <summary>
        /// Clicks the button, tab or link whose text is cText, or the list row holding the cell cText.
        /// </summary>
        public Page Click(string cText)
        {
            // Matches onclick="…ZZEvent('args','status','opts');return false;" with its quotes
            // encoded as &#39;. The first group keeps the script before the call.
            string cCall = "onclick=\"([^\"]*)ZZEvent\\(&#39;([^\"]*?)&#39;,&#39;([^\"]*?)&#39;,&#39;([^\"]*?)&#39;\\);return false;\"";
            // A button, tab or link must have exactly cText right after its onclick attribute.
            // Failing that, a list row whose first cell is cText is clicked.
            Match oMatch = Regex.Match(Html, cCall + ">" + Regex.Escape(cText) + "<");
            if (!oMatch.Success) oMatch = Regex.Match(Html, "<tr[^>]*" + cCall + "><td>" + Regex.Escape(cText) + "</td>");
            Assert.True(oMatch.Success, "nothing to click: " + cText);
            // After decoding, cParts holds: [0] the script before the call, [1] the args, [2] the
            // status, [3] the opts.
            string[] cParts = oMatch.Groups.Cast<Group>().Skip(1).Select(o => WebUtility.HtmlDecode(o.Value)).ToArray();
            return Post(cParts[1], cParts[2], cParts[3], cParts[0]);
        }
    }
}
