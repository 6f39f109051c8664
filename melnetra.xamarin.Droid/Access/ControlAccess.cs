/*
 * Holds static settings and helpers for the Android app: preference storage in one private
 * preference file, app storage paths, a network check, and the download of language data from a
 * SOAP web service into a local SQLite database. SQLiteSetup is the central path. It opens the
 * database at SQLitePath and creates the three tables if they are missing. When online, it either
 * fills them on a first run or, when the service reports a newer version, records that version and
 * rebuilds the language tables. Each Download method builds a fresh ServiceLanguage proxy pointed
 * at url and passes dbHost, dbUser and dbPwd through; the full downloads return flat string arrays
 * that SQLiteSetup cuts into rows of three or four values, using the SQL text and parameter names
 * in SQLiteTable. LanguageTxt is a set of static string fields for UI text.
 */
using System;
using System.Data;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.Droid.Access
{
    /// <summary>
    /// 共用控制帶入參數 提供給 Class 內使用
    /// </summary>
    public class ControlAccess
    {
        /// <summary>
        /// 偵測是否開或關閉網路發送
        /// </summary>
        public static NetworkDetect NetworkDetect { get; set; }

        #region Service
        /// <summary>
        /// Service endpoint given to the ServiceLanguage proxy in every Download method. When the
        /// MELNETRA_LANGUAGE_URL environment variable is set, it replaces the built-in default; the
        /// value is read once, when the class is first used.
        /// </summary>
        public static string url = System.Environment.GetEnvironmentVariable("MELNETRA_LANGUAGE_URL") ?? "https://langservice.example/SqlService/ServiceLanguage.asmx"; // 主機 域名
        /// <summary>
        /// The host, account and password below are not used for any local connection; each
        /// Download call passes them unchanged as arguments to the web service method.
        /// </summary>
        public static string dbHost = "172.17.3.106"; // SQL 主機名稱
        public static string dbUser = "MIS"; // SQL 帳號
        public static string dbPwd = "YOUR_DB_PASSWORD"; // SQL 密碼
        /// <summary>
        /// Name of the private preference file shared by SaveStringToSharePreferences and
        /// GetStringWithSharePreferences; changing it makes values saved under the old name
        /// unreachable.
        /// </summary>
        public static string sharePreferenceName = "MELNETRA_Android";
        public static string KeyLangCode = "keyLangCode";
        public static string KeyLangName = "keyLangName";
        public static string Folder = "MELNETRA";

        /// <summary>
        /// 訊息類型
        /// </summary>
        public enum typeMessage
        {
            MSG,
            EXCEPTION
        }

        public static void LogMessage(string msg, typeMessage type)
        {
        }
        /// <summary>
        /// 儲存 程式運行參數
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static bool SaveStringToSharePreferences(string key, string value)
        {
            // Returns true as soon as the edit is applied. Apply updates the in-memory preferences
            // at once and writes to disk in the background, so a later disk failure is not
            // reported here; an exception while opening or editing gives false.
            try
            {
                // Private mode limits the preference file to this app.
                ISharedPreferences mPreferences = Application.Context.GetSharedPreferences(sharePreferenceName, FileCreationMode.Private);
                var preferEdit = mPreferences.Edit();
                preferEdit.PutString(key, value);
                preferEdit.Apply();
                return true;
            }
            catch (Exception ex)
            {
                ControlAccess.LogMessage("SaveStringToSharePreferences:" + ex.Message, typeMessage.EXCEPTION);
                return false;
            }

        }
        /// <summary>
        /// 取得 程式運行參數
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetStringWithSharePreferences(string key)
        {
            // Starts as null so the catch path returns null, which a caller can tell apart from a
            // normal lookup.
            string value = null;
            try
            {
                ISharedPreferences mPreferences = Application.Context.GetSharedPreferences(sharePreferenceName, FileCreationMode.Private);
                // A key that was never saved yields string.Empty, not null.
                value = mPreferences.GetString(key, string.Empty);
                return value;
            }
            catch (Exception ex)
            {
                ControlAccess.LogMessage("GetStringWithSharePreferences:" + ex.Message, typeMessage.EXCEPTION);
                return value;
            }
        }
        /// <summary>
        ///   取得Andoird本體路徑。
        /// </summary>
        /// <returns></returns>
        public static string PathApplication()
        {
            // On Android, SpecialFolder.Personal maps to the app's private internal files
            // directory; SQLitePath places the database file there.
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }
        /// <summary>
        ///   取得SD卡根目錄位置
        /// </summary>
        /// <returns></returns>
        public static string PathExternalStorage()
        {
            // Absolute path string of the shared external storage root.
            return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
        }
        public static string SQLitePath()
        {
            // Full path of the local database file, built by joining the internal files directory
            // and DBName; SQLiteSetup opens it through a URI=file: connection string.
            return System.IO.Path.Combine(PathApplication(), SQLiteTable.DBName);
        }
        /// <summary>
        ///   偵測網路是否可用。
        /// </summary>
        /// <returns></returns>
        public static bool IsConnect()
        {
            // Any exception, such as one raised when no network is active and ActiveNetworkInfo is
            // null, is caught and ends in false, so callers get a plain yes or no.
            try
            {
                // GetSystemService returns a Java object that must be cast to ConnectivityManager;
                // a null result skips straight to false.
                ConnectivityManager connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Application.ConnectivityService);
                if (connectivityManager != null)
                {
                    NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
                    // Only the currently active network is checked, and a network that is still
                    // connecting counts as not connected.
                    return networkInfo.IsConnected;
                }
            }
            catch (Exception ex)
            {
                LogMessage("IsConnect:" + ex.Message, typeMessage.EXCEPTION);
            }
            return false;
        }

        /// <summary>
        ///   SQLite database create
        /// </summary>
        public static void SQLiteSetup()
        {
            // Declared outside the try so the finally block can close the connection whichever
            // path ends setup.
            SqliteConnection sqliteCon = null;
            // The three CREATE TABLE IF NOT EXISTS statements run as one command, so repeat calls
            // leave existing tables and their rows untouched.
            string createTable = SQLiteTable.CreateTableVersion + SQLiteTable.CreateTableLanguage + SQLiteTable.CreateTableLanguageRef;
            // Picks the newest Language row by UPDATE_TIME. The literal 'Language' matches
            // SQLiteTable.LanguageVerId.
            string txtSQL_Version = "SELECT * FROM APP_VERSION WHERE VER_ID = 'Language' ORDER BY UPDATE_TIME DESC LIMIT 1;";

            try
            {
                // Mono.Data.Sqlite opens the file named after URI=file: and creates an empty
                // database there on a first run.
                sqliteCon = new SqliteConnection("URI=file:" + SQLitePath());
                sqliteCon.Open();
                // If the connection is not open, nothing is created or downloaded and the method
                // only closes the connection.
                if (sqliteCon.State == ConnectionState.Open)
                {
                    SqliteCommand sqliteCmd = sqliteCon.CreateCommand();
                    sqliteCmd.CommandText = createTable;
                    // Tables are created before the network check, so an offline first run still
                    // leaves a valid empty schema for later queries.
                    sqliteCmd.ExecuteNonQuery();
                    sqliteCmd.Dispose();

                    // When offline, the method returns before any transaction starts and keeps
                    // whatever language data is already stored. With no version row written, the
                    // next call again takes the first-run path.
                    if (!IsConnect())
                    {
                        sqliteCon.Close();
                        sqliteCon.Dispose();
                        Toast.MakeText(Application.Context, "未連接網路，無法下載語系", ToastLength.Short).Show();
                        return;
                    }

                    // Downloads and writes share one transaction: a failed download (a null result
                    // throws below) leaves the tables as they were, so the next start tries again.
                    SqliteTransaction transaction = sqliteCon.BeginTransaction();
                    // Reads the newest Language version row to choose between a full first
                    // download and an update check.
                    sqliteCmd = new SqliteCommand(txtSQL_Version, sqliteCon);

                    using (SqliteDataReader readVersion = sqliteCmd.ExecuteReader())
                    {
                        // An empty version table leads to fetching the version list, the language
                        // list, the login references and the menu references, in that order.
                        if (!readVersion.HasRows) //版本體表資料未建立時，執行資料下載。
                        {
                            //下載 版本資訊。
                            string[] version = DownloadVersion(dbHost, dbUser, dbPwd);
                            //版本資訊 新增到 SQLite。
                            sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableVersion, sqliteCon);
                            // The version array is flat, with three values per row. i tracks which
                            // @Value parameter the next element fills; at 3 the row is executed
                            // and a fresh command starts. Example: six elements give two rows,
                            // elements 0 to 2 and 3 to 5. A trailing group shorter than three is
                            // bound but never executed.
                            int i = 1;
                            // A null result from a failed download throws here and ends setup
                            // through the catch, which leaves the transaction uncommitted.
                            for (int j = 0; j < version.Length; j++)
                            {
                                if (i == 3)
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), version[j]));
                                    sqliteCmd.ExecuteNonQuery();

                                    // A new command per row keeps the previous row's parameters
                                    // from carrying into the next insert.
                                    sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableVersion, sqliteCon);
                                    i = 1;
                                }
                                else
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), version[j]));
                                    i++;
                                }
                            }
                            //===========================================================================================================
                            //下載 語系資料。
                            string[] language = DownloadLanguage(dbHost, dbUser, dbPwd);
                            //語系資料 新增到 SQLite。
                            sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguage, sqliteCon);
                            // Language rows are also triples, matching LANG_CODE, LANG_NAME and
                            // CREATE_TIME in InsertTableLanguage.
                            i = 1;
                            for (int j = 0; j < language.Length; j++)
                            {
                                if (i == 3)
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), language[j]));
                                    sqliteCmd.ExecuteNonQuery();

                                    sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguage, sqliteCon);
                                    i = 1;
                                }
                                else
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), language[j]));
                                    i++;
                                }
                            }
                            //===========================================================================================================
                            //下載 [GREENAPP_LangLogin] 登入頁 語系參照檔。
                            string[] languageLogin = DownloadLangLogin(dbHost, dbUser, dbPwd);
                            //登入頁 語系參照檔 新增到 SQLite。
                            sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                            // Reference rows take four values each (LANG_TAG, LANG_CODE,
                            // LANG_TRANSLATE, CREATE_TIME), so a row is executed when i reaches 4.
                            // For example, twelve elements give three rows.
                            i = 1;
                            for (int j = 0; j < languageLogin.Length; j++)
                            {
                                if (i == 4)
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageLogin[j]));
                                    sqliteCmd.ExecuteNonQuery();

                                    sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                    i = 1;
                                }
                                else
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageLogin[j]));
                                    i++;
                                }
                            }
                            //===========================================================================================================
                            //下載 [GREENAPP_LangMenu] 首頁 語系參照檔。
                            string[] languageMenu = DownloadLangMenu(dbHost, dbUser, dbPwd);
                            //首頁 語系參照檔 新增到 SQLite。
                            sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                            // Menu references go into the same APP_LANGUAGE_REFERENCE table as the
                            // login references, in the same four-value layout, so both sets sit
                            // side by side.
                            i = 1;
                            for (int j = 0; j < languageMenu.Length; j++)
                            {
                                if (i == 4)
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageMenu[j]));
                                    sqliteCmd.ExecuteNonQuery();

                                    sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                    i = 1;
                                }
                                else
                                {
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageMenu[j]));
                                    i++;
                                }
                            }
                            //===========================================================================================================
                        }
                        else
                        {
                            //取得系統資料庫的 MAX:資料最新版本。
                            readVersion.Read();
                            // Indexes follow the column order of CreateTableVersion: 0 is Id,
                            // which the update below targets, 1 is VER_ID and 2 is VER_NUM.
                            string id = readVersion[0].ToString();
                            string sqLiteVerId = readVersion[1].ToString();
                            string sqLiteVerValue = readVersion[2].ToString();
                            //下載 與系統資料庫的 MAX:資料最新版本 差異版本資訊。
                            string[] versionLast = DownloadVersionLast(sqLiteVerId, sqLiteVerValue, dbHost, dbUser, dbPwd);
                            // A null result means either the service had no newer version or the
                            // call failed and DownloadVersionLast returned null. In both cases
                            // nothing is written, and the stored data stays as it is.
                            if (versionLast != null) //有更新時。
                            {
                                int i = 1;
                                // versionLast holds one version record as VER_ID, VER_NUM and
                                // UPDATE_TIME. When its id matches the stored one, the newest row
                                // is updated in place; otherwise a new version row is added.
                                if (sqLiteVerId.Equals(versionLast[0])) //版本中已有紀錄時 => 更新版本紀錄時間。
                                {
                                    sqliteCmd = new SqliteCommand(SQLiteTable.UpdateTableVersion, sqliteCon);
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value1", versionLast[0]));
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value2", versionLast[1]));
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value3", versionLast[2]));
                                    // @Id limits the update to the row read above, rather than
                                    // every row with the same VER_ID.
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Id", id));
                                    sqliteCmd.ExecuteNonQuery();
                                }
                                else //版本中尚未紀錄時 => 新增版本記錄。
                                {
                                    sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableVersion, sqliteCon);
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value1", versionLast[0]));
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value2", versionLast[1]));
                                    sqliteCmd.Parameters.Add(new SqliteParameter("@Value3", versionLast[2]));
                                    sqliteCmd.ExecuteNonQuery();
                                }
                                //============================================================================================
                                //釋放資源。
                                readVersion.Close();
                                // The reader is closed before the tables are dropped, so no
                                // statement on this connection is still reading when the schema
                                // changes.
                                readVersion.Dispose();
                                sqliteCmd.Dispose();
                                //============================================================================================
                                //刪除現有資料。
                                sqliteCmd = new SqliteCommand(SQLiteTable.DropTableLanguage, sqliteCon);
                                // Dropping and recreating both language tables clears all old
                                // rows, so the downloads below replace the data instead of adding
                                // to it; the version table is kept.
                                sqliteCmd.ExecuteNonQuery();
                                sqliteCmd = new SqliteCommand(SQLiteTable.DropTableLanguageRef, sqliteCon);
                                sqliteCmd.ExecuteNonQuery();
                                //==============================================================================================
                                //建立語系與語系參照檔資料表。
                                sqliteCmd = new SqliteCommand(SQLiteTable.CreateTableLanguage, sqliteCon);
                                // Recreated from the same statements used at startup, so the
                                // schema matches that of a first run.
                                sqliteCmd.ExecuteNonQuery();
                                sqliteCmd = new SqliteCommand(SQLiteTable.CreateTableLanguageRef, sqliteCon);
                                sqliteCmd.ExecuteNonQuery();
                                //==============================================================================================
                                //重新下載最新語系與語系參照檔資料，並且建立在 DB 中。
                                //下載 語系資料。
                                string[] language = DownloadLanguage(dbHost, dbUser, dbPwd);
                                //語系資料 新增到 SQLite。
                                sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguage, sqliteCon);
                                // From here the rebuild repeats the first-run inserts for
                                // language, login and menu data, but not the version list, because
                                // the version row was already written above.
                                i = 1;
                                for (int j = 0; j < language.Length; j++)
                                {
                                    if (i == 3)
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), language[j]));
                                        sqliteCmd.ExecuteNonQuery();

                                        sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguage, sqliteCon);
                                        i = 1;
                                    }
                                    else
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), language[j]));
                                        i++;
                                    }
                                }
                                //===========================================================================================================
                                //下載 [GREENAPP_LangLogin] 登入頁 語系參照檔。
                                string[] languageLogin = DownloadLangLogin(dbHost, dbUser, dbPwd);
                                //登入頁 語系參照檔 新增到 SQLite。
                                sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                // Same four-value grouping as on the first-run path.
                                i = 1;
                                for (int j = 0; j < languageLogin.Length; j++)
                                {
                                    if (i == 4)
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageLogin[j]));
                                        sqliteCmd.ExecuteNonQuery();

                                        sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                        i = 1;
                                    }
                                    else
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageLogin[j]));
                                        i++;
                                    }
                                }
                                //===========================================================================================================
                                //下載 [GREENAPP_LangMenu] 首頁 語系參照檔。
                                string[] languageMenu = DownloadLangMenu(dbHost, dbUser, dbPwd);
                                //首頁 語系參照檔 新增到 SQLite。
                                sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                i = 1;
                                for (int j = 0; j < languageMenu.Length; j++)
                                {
                                    if (i == 4)
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageMenu[j]));
                                        sqliteCmd.ExecuteNonQuery();

                                        sqliteCmd = new SqliteCommand(SQLiteTable.InsertTableLanguageRef, sqliteCon);
                                        i = 1;
                                    }
                                    else
                                    {
                                        sqliteCmd.Parameters.Add(new SqliteParameter("@Value" + i.ToString(), languageMenu[j]));
                                        i++;
                                    }
                                }
                                //===========================================================================================================
                            }
                        }
                        // On the update path the reader is already closed; on the other paths this
                        // closes it, so no read is pending when the transaction is committed.
                        readVersion.Close();
                        readVersion.Dispose();
                    }
                    // The commit is reached only when every step above finished without an
                    // exception. When versionLast was null, it commits a transaction with no
                    // writes.
                    transaction.Commit();
                    sqliteCmd.Dispose();
                }
                sqliteCon.Close();
                sqliteCon.Dispose();
            }
            catch (Exception ex)
            {
                // The message and stack trace go to LogMessage as EXCEPTION. No error reaches the
                // caller, so the caller cannot tell a failed setup from a finished one.
                LogMessage("SQLiteSetup:" + ex.Message + "/" + ex.StackTrace, typeMessage.EXCEPTION);
            }
            finally
            {

                // Also covers the early and normal returns; closing a connection twice is
                // harmless, and closing it rolls back a transaction left uncommitted.
                if (sqliteCon != null)
                {
                    sqliteCon.Close();
                    sqliteCon.Dispose();
                }
            }
        }
        /// <summary>
        ///     下載版本資料。
        /// </summary>
        /// <param name="host"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string[] DownloadVersion(string host, string user, string password)
        {
            // Each Download method creates its own proxy and sets url before calling, so a changed
            // url takes effect on the next call. Any exception goes to LogMessage and becomes a
            // null return instead of propagating.
            try
            {
                //建立 WebService 的物件
                WebReference.ServiceLanguage ws = new WebReference.ServiceLanguage();
                ws.Url = url;
                return ws.GetVersion(host, user, password);
            }
            catch (Exception ex)
            {
                LogMessage("DownloadVersion:" + ex.Message, typeMessage.EXCEPTION);
            }
            return null;
        }
        /// <summary>
        ///     下載語系資料。
        /// </summary>
        /// <param name="host"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string[] DownloadLanguage(string host, string user, string password)
        {
            // Returns the language list as a flat array, which SQLiteSetup reads three values per
            // row; returns null on failure.
            try
            {
                //建立 WebService 的物件
                WebReference.ServiceLanguage ws = new WebReference.ServiceLanguage();
                ws.Url = url;
                return ws.GetLanguage(host, user, password);
            }
            catch (Exception ex)
            {
                LogMessage("DownloadLanguage:" + ex.Message, typeMessage.EXCEPTION);
            }
            return null;
        }
        /// <summary>
        ///     下載 語系參照檔 [GREENAPP_LangLogin] 登入頁。
        /// </summary>
        /// <param name="host"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string[] DownloadLangLogin(string host, string user, string password)
        {
            // Returns a flat array of login reference rows, which SQLiteSetup reads four values
            // per row; returns null on failure.
            try
            {
                //建立 WebService 的物件
                WebReference.ServiceLanguage ws = new WebReference.ServiceLanguage();
                ws.Url = url;
                return ws.GetLangLogin(host, user, password);
            }
            catch (Exception ex)
            {
                LogMessage("DownloadLangLogin:" + ex.Message, typeMessage.EXCEPTION);
            }
            return null;
        }
        /// <summary>
        ///      下載 語系參照檔 [GREENAPP_LangMenu] 首頁。
        /// </summary>
        /// <param name="host"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string[] DownloadLangMenu(string host, string user, string password)
        {
            // Returns a flat array of menu reference rows in the same four-value layout as the
            // login references; returns null on failure.
            try
            {
                //建立 WebService 的物件
                WebReference.ServiceLanguage ws = new WebReference.ServiceLanguage();
                ws.Url = url;
                return ws.GetLangMenu(host, user, password);
            }
            catch (Exception ex)
            {
                LogMessage("DownloadLangMenu:" + ex.Message, typeMessage.EXCEPTION);
            }
            return null;
        }
        /// <summary>
        ///     與系統資料庫的 MAX:資料最新版本 差異版本資訊。
        /// </summary>
        /// <param name="verId"></param>
        /// <param name="verNo"></param>
        /// <param name="host"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string[] DownloadVersionLast(string verId, string verNo, string host, string user, string password)
        {
            // Passes the stored VER_ID and VER_NUM ahead of the credentials. SQLiteSetup reads a
            // non-null result as a single three-value version record and a null result as no
            // update.
            try
            {
                //建立 WebService 的物件
                WebReference.ServiceLanguage ws = new WebReference.ServiceLanguage();
                ws.Url = url;
                return ws.GetVersionLast(verId, verNo, host, user, password);
            }
            catch (Exception ex)
            {
                LogMessage("DownloadVersionLast:" + ex.Message, typeMessage.EXCEPTION);
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// 應用程式內之使用參數
    /// </summary>
    class LanguageTxt
    {
        //============================= 登入 ==============================
        /// <summary>
        /// 語系代碼
        /// </summary>
        public static string LangCode;
        /// <summary>
        /// 語系名稱
        /// </summary>
        public static string LangName;
        /// <summary>
        /// 帳號
        /// </summary>
        public static string ACC;
        /// <summary>
        /// 密碼
        /// </summary>
        public static string PWD;
        /// <summary>
        ///  語系代碼
        /// </summary>
        public static string LangID;
        /// <summary>
        /// 登入btn
        /// </summary>
        public static string LoginBtn;
        /// <summary>
        /// 忘記密碼
        /// </summary>
        public static string ForgotAD;
        /// <summary>
        ///  修改密碼
        /// </summary>
        public static string ChangeAD;
        /// <summary>
        /// 記住帳密
        /// </summary>
        public static string Remember;
        /// <summary>
        /// Hi。接下来是要加入床位人名
        /// </summary>
        public static string FOOD0005;
        /// <summary>
        /// 猜你喜歡
        /// </summary>
        public static string NOS2002;
        /// <summary>
        /// 其他
        /// </summary>
        public static string OTHER0001;
        /// <summary>
        /// 失敗原因及變更內容
        /// </summary>
        public static string TYGAPP0001;
        /// <summary>
        /// 變更原因及變更內容
        /// </summary>
        public static string TYGAPP0002;
        /// <summary>
        /// 取消原因及取消內容
        /// </summary>
        public static string TYGAPP0003;
        /// <summary>
        /// 變更內容
        /// </summary>
        public static string TYGAPP0004;
        /// <summary>
        /// 失敗事由
        /// </summary>
        public static string TYGAPP0005;
        /// <summary>
        /// 未讀取到資料
        /// </summary>
        public static string TYGAPP0006;
        /// <summary>
        /// 取消
        /// </summary>
        public static string TYGAPP0007;
        /// <summary>
        /// 變更
        /// </summary>
        public static string TYGAPP0008;
        /// <summary>
        /// 版本升級通知
        /// </summary>
        public static string TYGAPP0009;
        /// <summary>
        /// 連線通知
        /// </summary>
        public static string TYGAPP0010;
        /// <summary>
        /// 手機圖示加號(+)功能限制說明
        /// </summary>
        public static string TYGAPP0011;
        /// <summary>
        /// 新增交辦通知
        /// </summary>
        public static string TYGAPP0012;
        /// <summary>
        /// 新增交辦單
        /// </summary>
        public static string TYGAPP0013;
        /// <summary>
        /// 廠商
        /// </summary>
        public static string TYGAPP0014;
        /// <summary>
        /// 麥當勞通知
        /// </summary>
        public static string TYGAPP0015;
        /// <summary>
        /// 麥當勞卡交辦
        /// </summary>
        public static string TYGAPP0016;
        /// <summary>
        /// QR Code掃描設定
        /// </summary>
        public static string TYGAPP0017;
        /// <summary>
        /// 故障回報
        /// </summary>
        public static string TYGAPP0018;
        /// <summary>
        /// 美國旅行注意事項
        /// </summary>
        public static string PUBSYS0003;
        /// <summary>
        /// 交辦編號
        /// </summary>
        public static string PUBSYS0004;
        /// <summary>
        /// 派案給
        /// </summary>
        public static string DEVC0004;
        /// <summary>
        /// 主旨
        /// </summary>
        public static string CSM0014;
        //================================================================
        /// <summary>
        /// 無網路連線或無網路連線權限，無法下載APP更新程式。
        /// </summary>
        public static string TYGAPP0019;
        /// <summary>
        /// 是否安裝？
        /// </summary>
        public static string TYGAPP0020;
        /// <summary>
        /// 開啟瀏覽器安装
        /// </summary>
        public static string TYGAPP0021;
        //================================================================

        /// <summary>
        /// 應用程式
        /// </summary>
        public static string SYS001;
        /// <summary>
        /// 訊息
        /// </summary>
        public static string SYS002;
        /// <summary>
        /// 需求文件
        /// </summary>
        public static string SYS003;
        /// <summary>
        /// 資產盤點
        /// </summary>
        public static string SYS004;
        /// <summary>
        /// 現場辦公
        /// </summary>
        public static string SYS005;
        /// <summary>
        /// 員工資訊
        /// </summary>
        public static string SYS006;
        /// <summary>
        /// APP收集
        /// </summary>
        public static string SYS007;
    }
    /// <summary>
    ///     SQLite Table Info.
    /// </summary>
    public class SQLiteTable
    {
        /// <summary>
        /// Database file name, joined to the internal files directory by ControlAccess.SQLitePath.
        /// </summary>
        public const string DBName = "APP_MELNETRA.db"; // SQLite 資料庫名稱。
        public const string TableVersion = "APP_VERSION"; //版本表 名稱
        public static string InsertTableVersion = "INSERT INTO APP_VERSION(VER_ID, VER_NUM, UPDATE_TIME) VALUES(@Value1, @Value2, @Value3);";
        /// <summary>
        /// Updates a single version row by its Id; SQLiteSetup passes the Id read from the newest
        /// row.
        /// </summary>
        public static string UpdateTableVersion = "UPDATE APP_VERSION SET VER_ID = @Value1, VER_NUM = @Value2, UPDATE_TIME = @Value3 WHERE Id = @Id;";
        public const string LanguageVerId = "Language"; //語系 - Version ID。

        public const string TableLanguage = "APP_LANGUAGE"; //語系表 名稱
        public static string InsertTableLanguage = "INSERT INTO APP_LANGUAGE(LANG_CODE, LANG_NAME, CREATE_TIME) VALUES(@Value1, @Value2, @Value3);";

        public const string TableLanguageRef = "APP_LANGUAGE_REFERENCE"; //語系參照表 名稱
        /// <summary>
        /// Four parameters, which is why the reference loops in SQLiteSetup count i up to 4.
        /// </summary>
        public static string InsertTableLanguageRef = "INSERT INTO APP_LANGUAGE_REFERENCE(LANG_TAG, LANG_CODE, LANG_TRANSLATE, CREATE_TIME) VALUES(@Value1, @Value2, @Value3, @Value4);";

        /// <summary>
        /// The column order here fixes the indexes that SQLiteSetup reads from a SELECT * row.
        /// </summary>
        public const string CreateTableVersion = "CREATE TABLE IF NOT EXISTS APP_VERSION (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, VER_ID TEXT NOT NULL, VER_NUM TEXT NOT NULL, UPDATE_TIME DATETIME);";
        public const string CreateTableLanguage = "CREATE TABLE IF NOT EXISTS APP_LANGUAGE (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, LANG_CODE TEXT NOT NULL, LANG_NAME TEXT NOT NULL, CREATE_TIME DATETIME);";
        /// <summary>
        /// LANG_TRANSLATE is the only text column without NOT NULL, so a reference row may be
        /// stored without a translation.
        /// </summary>
        public const string CreateTableLanguageRef = "CREATE TABLE IF NOT EXISTS APP_LANGUAGE_REFERENCE (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, LANG_TAG TEXT NOT NULL, LANG_CODE TEXT NOT NULL, LANG_TRANSLATE TEXT, CREATE_TIME DATETIME);";

        public const string DropTableVersion = "DROP TABLE IF EXISTS APP_VERSION;";
        /// <summary>
        /// Used on the update path before the language tables are recreated; IF EXISTS keeps the
        /// statement from failing when a table is absent.
        /// </summary>
        public const string DropTableLanguage = "DROP TABLE IF EXISTS APP_LANGUAGE;";
        public const string DropTableLanguageRef = "DROP TABLE IF EXISTS APP_LANGUAGE_REFERENCE;";
        public const string DropTableLanguageAndRef = "DROP TABLE IF EXISTS APP_LANGUAGE,APP_LANGUAGE_REFERENCE;";
    }
}
