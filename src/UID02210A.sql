-- Schema of screen UID02210A on PostgreSQL, with the screen's configuration rows.
-- The installation's own tables (users' rows, live blocks, rights) are kept when this is loaded again.
CREATE TABLE IF NOT EXISTS ZNUSERTM (LOGON_ID varchar(10) PRIMARY KEY, USER_NAME01 varchar(30), EMAIL_ADDR varchar(30),
  LOGON_LANG varchar(12), USER_FONT_SIZE int, USER_DATE_FMT varchar(10), USER_DATE_SEP varchar(1),
  ZADD_DATE timestamp, ZADD_USER varchar(10), ZCHG_DATE timestamp, ZCHG_USER varchar(10),
  ZSECURITY_CODE1 varchar(10), ZSECURITY_CODE2 varchar(10), ZSECURITY_CODE3 varchar(10),
  ZSECURITY_CODE4 varchar(10), ZSECURITY_CODE5 varchar(10), ZSECURITY_CODE6 varchar(10), ZSECURITY_RIGHT int);
CREATE TABLE IF NOT EXISTS ZZLIVE (LIVE_BLOCK varchar(64) PRIMARY KEY, LOGON_ID varchar(10) NOT NULL, LOGON_LANG varchar(12) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS ZZDOCSRIGHT (UID_CODE varchar(20), LOGON_ID varchar(10), RIGHT_CODE varchar(20), PRIMARY KEY (UID_CODE, LOGON_ID, RIGHT_CODE));
CREATE TABLE IF NOT EXISTS ZZDATARIGHT (LOGON_ID varchar(10), TABLE_NAME varchar(30),
  SECURITY_CODE1 varchar(10) DEFAULT '', SECURITY_CODE2 varchar(10) DEFAULT '', SECURITY_CODE3 varchar(10) DEFAULT '',
  SECURITY_CODE4 varchar(10) DEFAULT '', SECURITY_CODE5 varchar(10) DEFAULT '', SECURITY_CODE6 varchar(10) DEFAULT '',
  SECURITY_RIGHT int NOT NULL DEFAULT 0, PRIMARY KEY (LOGON_ID, TABLE_NAME));

DROP TABLE IF EXISTS ZZCAPTION, ZZSETTING, ZZDEFAULT, ZZOPTION, ZZUSQL, ZZCDF, ZZDEPEND, ZZTAB, ZZBTNS;
CREATE TABLE ZZCAPTION (UID_CODE varchar(20), LABEL_ID varchar(40), CAPTION varchar(80), PRIMARY KEY (UID_CODE, LABEL_ID));
CREATE TABLE ZZSETTING (LOGON_ID varchar(10) DEFAULT '', SETTING_CODE varchar(40), SETTING_VALUE varchar(40), PRIMARY KEY (LOGON_ID, SETTING_CODE));
CREATE TABLE ZZDEFAULT (UID_CODE varchar(20), COLUMN_NAME varchar(40), DEFAULT_VALUE varchar(80), PRIMARY KEY (UID_CODE, COLUMN_NAME));
CREATE TABLE ZZOPTION (OPT_CODE varchar(40), OPT_KEY varchar(20), OPT_NAME varchar(80), ORDINAL int, PRIMARY KEY (OPT_CODE, OPT_KEY));
CREATE TABLE ZZUSQL (USQL_CODE varchar(20), TABLE_NAME varchar(30), COLUMN_NAME varchar(30), ORDINAL int, PRIMARY KEY (USQL_CODE, TABLE_NAME, COLUMN_NAME));
-- CDF_TP_CODE: D date, L check box, N number, else text.
CREATE TABLE ZZCDF (UID_CODE varchar(20), CDF_CODE varchar(20), CDF_TP_CODE varchar(1) DEFAULT '', CDF_LENGTH int DEFAULT 0,
  DECIMAL_POINT int DEFAULT 0, STATUS_CODE varchar(40) DEFAULT '', COLUMN_NULLABLE varchar(1) DEFAULT 'Y', LABEL_ID varchar(40) DEFAULT '',
  CDF_NAME01 varchar(80) DEFAULT '', ORDINAL int DEFAULT 0, PRIMARY KEY (UID_CODE, CDF_CODE));
CREATE TABLE ZZDEPEND (UID_CODE varchar(20), CONTROL_NAME varchar(40), DEPEND_NAME varchar(40), PRIMARY KEY (UID_CODE, CONTROL_NAME));
CREATE TABLE ZZTAB (UID_CODE varchar(20), TAB_CODE varchar(20), TAB_NAME varchar(80), ORDINAL int, PRIMARY KEY (UID_CODE, TAB_CODE));
-- A button sends EVENT_ARGS and moves to EVENT_STATUS; it is shown in the view statuses of
-- STATUS_CODE, and only for a record whose data status is DATA_STATUS_CODE when that isn't empty.
CREATE TABLE ZZBTNS (BTNS_CODE varchar(20), BTN_CODE varchar(20), BTN_NAME varchar(40), EVENT_ARGS varchar(60), EVENT_STATUS varchar(20),
  STATUS_CODE varchar(40), DATA_STATUS_CODE varchar(20) DEFAULT '', ORDINAL int, PRIMARY KEY (BTNS_CODE, BTN_CODE));

INSERT INTO ZZCAPTION VALUES
  ('UID02210A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'), ('UID02210A', 'lbl_LOGON_ID', 'Logon ID'),
  ('UID02210A', 'lbl_USER_NAME01', 'Name'), ('UID02210A', 'lbl_EMAIL_ADDR', 'E-mail'),
  ('UID02210A', 'lbl_LOGON_LANG', 'Language'), ('UID02210A', 'lbl_USER_FONT_SIZE', 'Font size'),
  ('UID02210A', 'lbl_USER_DATE_FMT', 'Date format'), ('UID02210A', 'lbl_USER_DATE_SEP', 'Date separator'),
  ('UID02210A', 'lbl_USECURITY_CODE1', 'Security code 1'), ('UID02210A', 'lbl_USECURITY_CODE2', 'Security code 2'),
  ('UID02210A', 'lbl_USECURITY_CODE3', 'Security code 3'), ('UID02210A', 'lbl_USECURITY_CODE4', 'Security code 4'),
  ('UID02210A', 'lbl_USECURITY_CODE5', 'Security code 5'), ('UID02210A', 'lbl_USECURITY_CODE6', 'Security code 6'),
  ('UID02210A', 'lbl_USECURITY_RIGHT', 'Security right'), ('UID02210A', 'lbl_USTAGE_CODE', 'Stage'),
  ('UID02210A', 'lbl_UZADD_DATE', 'Added on'), ('UID02210A', 'lbl_UZADD_USER', 'Added by'),
  ('UID02210A', 'lbl_UZCHG_DATE', 'Changed on'), ('UID02210A', 'lbl_UZCHG_USER', 'Changed by'),
  ('UID02210A', 'lbl_UXDIR_CODE', 'Directory'), ('UID02210A', 'lbl_XUID_CODE', 'Screen'),
  ('UID02210A', 'DataEOF', 'No next record'), ('UID02210A', 'DataBOF', 'No previous record'),
  ('UID02210A', 'DataBlank', 'No record'), ('UID02210A', 'DataExist', 'The record exists already'),
  ('UID02210A', 'DataMiss', 'A value is missing'), ('UID02210A', 'DataNotFd', 'The record is not found'),
  ('UID02210A', 'NotAccessRight', 'No right to open this screen'), ('UID02210A', 'NotAddnewRight', 'No right to add'),
  ('UID02210A', 'NotUpdateRight', 'No right to edit'), ('UID02210A', 'NotDeleteRight', 'No right to delete');
INSERT INTO ZZDEFAULT VALUES ('UID02210A', 'LOGON_LANG', 'en'), ('UID02210A', 'USER_FONT_SIZE', '12'),
  ('UID02210A', 'USER_DATE_FMT', 'yyyy/MM/dd'), ('UID02210A', 'USER_DATE_SEP', '/');
INSERT INTO ZZOPTION VALUES ('OPT_LOGON_LANG', 'en', 'English', 1), ('OPT_LOGON_LANG', 'zh-TW', 'Chinese (Traditional)', 2),
  ('OPT_LOGON_LANG', 'ja', 'Japanese', 3), ('OPT_USER_DATE_FMT', 'yyyy/MM/dd', 'yyyy/MM/dd', 1),
  ('OPT_USER_DATE_FMT', 'dd/MM/yyyy', 'dd/MM/yyyy', 2), ('OPT_USER_DATE_FMT', 'MM/dd/yyyy', 'MM/dd/yyyy', 3);
INSERT INTO ZZUSQL VALUES ('QID02210A', 'ZNUSERTM', 'LOGON_ID', 1), ('QID02210A', 'ZNUSERTM', 'USER_NAME01', 2),
  ('QID02210A', 'ZNUSERTM', 'EMAIL_ADDR', 3), ('QID02210A', 'ZNUSERTM', 'LOGON_LANG', 4), ('QID02210A', 'ZNUSERTM', 'USER_FONT_SIZE', 5),
  ('QID02210A', 'ZNUSERTM', 'USER_DATE_FMT', 6), ('QID02210A', 'ZNUSERTM', 'USER_DATE_SEP', 7);
INSERT INTO ZZTAB VALUES ('UID02210A', 'UID02210A', 'Preferences', 1);
INSERT INTO ZZBTNS VALUES
  ('UPDATE_ONE', 'FIRST', 'First', 'RETRIEVE;FIRST', 'VIEW', 'VIEW', '', 1),
  ('UPDATE_ONE', 'PREV', 'Prev', 'RETRIEVE;PREV', 'VIEW', 'VIEW', '', 2),
  ('UPDATE_ONE', 'NEXT', 'Next', 'RETRIEVE;NEXT', 'VIEW', 'VIEW', '', 3),
  ('UPDATE_ONE', 'LAST', 'Last', 'RETRIEVE;LAST', 'VIEW', 'VIEW', '', 4),
  ('UPDATE_ONE', 'ADD', 'Add', 'DEFAULT', 'ADDNEW', 'VIEW', '', 5),
  ('UPDATE_ONE', 'EDIT', 'Edit', '', 'UPDATE', 'VIEW', 'Verified', 6),
  ('UPDATE_ONE', 'DELETE', 'Delete', 'DELETE', 'VIEW', 'VIEW', 'Verified', 7),
  ('UPDATE_ONE', 'SAVE', 'Save', 'SAVE', 'VIEW', 'ADDNEW,UPDATE', '', 8),
  ('UPDATE_ONE', 'CANCEL', 'Cancel', 'RETRIEVE;CANCEL', 'VIEW', 'ADDNEW,UPDATE', '', 9);
