/*
 * Static helpers run SQL against SQLite database files through SQLiteDBHelper, with the file path
 * passed on each call. They create the main and custom databases, read rows for a base-word id
 * into XGSSCModel or CJDJLDataItem lists, and batch-insert such lists as SM entries of one
 * SQLTModel sent through ExecuteNonQuery2. Other helpers add history rows, query and change
 * opponent records, and walk category parents. Each call opens its own helper and no state is kept
 * between calls. Some methods return false, 0 or null on failure, while others let exceptions
 * reach the caller.
 */
using MelveTor.Model;
using SyveVan.HelperClass;
using CalsaRo.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace MelveTor.Core
{
    public class LuoPanMainDB
    {
        /// <summary>
        /// Returns false if creating the file or any of the three statements throws. The statements
        /// run in order and stop at the first failure, so later ones are not attempted.
        /// </summary>
        public static bool CreateMainDB(string path)
        {
            try
            {
                SQLiteDBHelper.CreateDB(path);
            }
            catch (Exception)
            {
                return false;
            }
            string sql1 =Ao.pV.znn( 132);
            string sql2 = Ao.pV.znn( 504);
            string sql3 = Ao.pV.znn( 1406);
            try
            {
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                db.ExecuteNonQuery(sql1, null, true);
                db.ExecuteNonQuery(sql2, null, true);
                db.ExecuteNonQuery(sql3, null, true);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <param name="path">分析库位置</param>
        /// <param name="pid">基础词Id</param>
        public static List<XGSSCModel> Select1(string path, string pid)
        {
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            string sql = Ao.pV.znn( 1964) + pid;

            DataTable dt = db.ExecuteDataTable(sql, null, true);
            List<XGSSCModel> dataItems = new List<XGSSCModel>();
            // A null or empty table gives an empty list, never null.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    dataItems.Add(new XGSSCModel
                    {
                        PID = Convert.ToInt32(item[Ao.pV.znn( 2032)]),
                        clickHot = Convert.ToDouble(item[Ao.pV.znn( 2042)]),
                        clickRate = Convert.ToDouble(item[Ao.pV.znn( 2062)]),
                        clickUv = Convert.ToDouble(item[Ao.pV.znn( 2084)]),
                        keyword = item[Ao.pV.znn( 2102)].ToString(),
                        onlineGoodsCnt = Convert.ToInt32(item[Ao.pV.znn( 2120)]),
                        p4pAmt = Convert.ToDouble(item[Ao.pV.znn( 2152)]),
                        payConvRate = Convert.ToDouble(item[Ao.pV.znn( 2168)]),
                        shv = Convert.ToDouble(item[Ao.pV.znn( 2194)]),
                        spvRatio = Convert.ToDouble(item[Ao.pV.znn( 2204)]),
                        SPVRatioNow = Convert.ToDouble(item[Ao.pV.znn( 2224)]),
                        suv = Convert.ToDouble(item[Ao.pV.znn( 2250)]),
                        tmClickRatio = Convert.ToDouble(item[Ao.pV.znn( 2260)]),
                        tradeIndex = Convert.ToDouble(item[Ao.pV.znn( 2288)])

                    });
                }
            }
            return dataItems;
        }

        /// <param name="path">分析库位置</param>
        /// <param name="pid">基础词Id</param>
        public static List<CJDJLDataItem> Select2(string path, string pid)
        {
            // Same pattern as Select1 with a smaller field set, and the same rules for DBNull
            // columns and empty results.
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            string sql = Ao.pV.znn( 2312) + pid;

            DataTable dt = db.ExecuteDataTable(sql, null, true);
            List<CJDJLDataItem> dataItems = new List<CJDJLDataItem>();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    dataItems.Add(new CJDJLDataItem
                    {
                        PID = Convert.ToInt32(item[Ao.pV.znn( 2032)]),
                        avgClickUv = Convert.ToDouble(item[Ao.pV.znn( 2380)]),
                        avgPayRate = Convert.ToDouble(item[Ao.pV.znn( 2404)]),
                        avgWordClkRate = Convert.ToDouble(item[Ao.pV.znn( 2428)]),
                        avgWordSuv = Convert.ToDouble(item[Ao.pV.znn( 2460)]),
                        keyword = item[Ao.pV.znn( 2102)].ToString(),
                        p4pAmt = Convert.ToDouble(item[Ao.pV.znn( 2152)]),
                        relSeWordCnt = Convert.ToDouble(item[Ao.pV.znn( 2484)])
                    });
                }
            }
            return dataItems;
        }

        /// <summary>
        /// Runs three statements, each with pid appended, in order. With no catch, an exception
        /// stops the remaining statements and reaches the caller.
        /// </summary>
        public static void Delete(string path, string pid)
        {
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            string sql = Ao.pV.znn( 2512) + pid;
            db.ExecuteNonQuery(sql, null, true);
            sql = Ao.pV.znn( 2574) + pid;
            db.ExecuteNonQuery(sql, null, true);
            sql = Ao.pV.znn( 2636) + pid;
            db.ExecuteNonQuery(sql, null, true);
        }

        /// <summary>
        /// A null list returns 0 without opening the database. Each item adds one SM holding the
        /// shared statement and its 15 parameters, including pid. The whole batch goes to a single
        /// ExecuteNonQuery2 call, whose result is returned.
        /// </summary>
        public static int InsertDB(List<XGSSCModel> items, string path, int pid)
        {
            if (items == null) return 0;
            SQLTModel sqlt = new SQLTModel();
            sqlt.ES = new List<SM>();
            foreach (XGSSCModel item in items)
            {
                // The statement text is the same for every item, and only the parameter values
                // change.
                string sql = Ao.pV.znn( 2694);
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                                    new SQLiteParameter(Ao.pV.znn( 3218), item.suv),
                                    new SQLiteParameter(Ao.pV.znn( 3230), item.shv),
                                    new SQLiteParameter(Ao.pV.znn( 3242), item.clickRate),
                                    new SQLiteParameter(Ao.pV.znn( 3266), item.tmClickRatio),
                                    new SQLiteParameter(Ao.pV.znn( 3296), item.onlineGoodsCnt),
                                    new SQLiteParameter(Ao.pV.znn( 3330), item.p4pAmt),
                                    new SQLiteParameter(Ao.pV.znn( 3348), item.clickUv),
                                    new SQLiteParameter(Ao.pV.znn( 3368), item.clickHot),
                                    new SQLiteParameter(Ao.pV.znn( 3390), item.tradeIndex),
                                    new SQLiteParameter(Ao.pV.znn( 3416), item.payConvRate),
                                    new SQLiteParameter(Ao.pV.znn( 3444), item.spvRatio),
                                    new SQLiteParameter(Ao.pV.znn( 3466), item.SPVRatioNow),
                                    new SQLiteParameter(Ao.pV.znn( 3494), item.keyword),
                                    new SQLiteParameter(Ao.pV.znn( 3514), item.bgl),
                                    new SQLiteParameter(Ao.pV.znn( 3526), pid)
                    };
                sqlt.ES.Add(new SM { SP = parameters.ToList(), SQLS = sql });
            }
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            return db.ExecuteNonQuery2(sqlt);
        }

        /// <summary>
        /// Same batching as InsertDB with 8 parameters per item. It reuses InsertDB's
        /// parameter-name strings for p4pAmt, keyword and pid.
        /// </summary>
        public static int InsertDB2(List<CJDJLDataItem> items, string path, int pid)
        {
            if (items == null) return 0;
            SQLTModel sqlt = new SQLTModel();
            sqlt.ES = new List<SM>();
            foreach (CJDJLDataItem item in items)
            {
                string sql = Ao.pV.znn( 3538);
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                                    new SQLiteParameter(Ao.pV.znn( 3864), item.avgPayRate),
                                    new SQLiteParameter(Ao.pV.znn( 3890), item.avgClickUv),
                                    new SQLiteParameter(Ao.pV.znn( 3916), item.avgWordSuv),
                                    new SQLiteParameter(Ao.pV.znn( 3942), item.relSeWordCnt),
                                    new SQLiteParameter(Ao.pV.znn( 3972), item.avgWordClkRate),
                                    new SQLiteParameter(Ao.pV.znn( 3330), item.p4pAmt),
                                    new SQLiteParameter(Ao.pV.znn( 3494), item.keyword),
                                    new SQLiteParameter(Ao.pV.znn( 3526), pid)
                    };
                sqlt.ES.Add(new SM { SP = parameters.ToList(), SQLS = sql });
            }
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            return db.ExecuteNonQuery2(sqlt);
        }

        /// <summary>
        /// Inserts one row with five parameters. Only if a row was affected, it runs a fixed scalar
        /// query on a fresh helper and returns that value as an int. Otherwise it returns 0.
        /// </summary>
        public static int InsertHistory(string lx, string zd, string zq, DateTime CreateTime, string keyword, string path)
        {
            string sql = Ao.pV.znn( 4006);
            SQLiteParameter[] parameters = new SQLiteParameter[]{
                                    new SQLiteParameter(Ao.pV.znn( 4220), lx),
                                    new SQLiteParameter(Ao.pV.znn( 4230), zd),
                                    new SQLiteParameter(Ao.pV.znn( 4240), zq),
                                    new SQLiteParameter(Ao.pV.znn( 4250), CreateTime),
                                    new SQLiteParameter(Ao.pV.znn( 3494), keyword)
                    };
            int count = new SQLiteDBHelper(path).ExecuteNonQuery(sql, parameters, true);
            if (count > 0)
            {
                return Convert.ToInt32(new SQLiteDBHelper(path).ExecuteScalar(Ao.pV.znn( 4276), null, true));
            }
            return 0;
        }

        /// <summary>
        /// 获取所有分类名称
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllSelectType(string path,string where = "")
        {
            // A prefix is added only to a non-empty filter, so an empty string queries without
            // one. A null where throws NullReferenceException before the try.
            if (where.Length > 0)
            {
                where = Ao.pV.znn( 4328) + where;
            }
            string sql = Ao.pV.znn( 4346) + where;
            try
            {
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                return db.ExecuteDataTable(sql, null, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the query from the field list and whereStr as given, with "*" by default. Any
        /// failure returns null, so callers must check for null.
        /// </summary>
        public static DataTable GetLuoPanMain(string path,string whereStr, string field = "*")
        {
            string sql = Ao.pV.znn( 4400) + field + Ao.pV.znn( 4418) + whereStr;
            try
            {
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                return db.ExecuteDataTable(sql, null, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one fixed statement with no catch, so failures reach the caller.
        /// </summary>
        public static void ClearOpponent(string path)
        {
            string sql = Ao.pV.znn( 4468);
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            db.ExecuteNonQuery(sql, null, true);
        }

        public static void DeleteOpponentById(string path,string id)
        {
            string sql = Ao.pV.znn( 4512) + id;
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            db.ExecuteNonQuery(sql, null, true);
        }

        /// <summary>
        /// Every occurrence of one fixed string in tag is replaced by another, and that first
        /// string is appended after tag. The scalar result is converted to int, and a null tag
        /// throws.
        /// </summary>
        public static int CheckOpponentTagIsExists(string path, string tag)
        {
            string sql = Ao.pV.znn( 4576) + tag.Replace(Ao.pV.znn( 4678), Ao.pV.znn( 4684)) + Ao.pV.znn( 4678);
            SQLiteDBHelper db = new SQLiteDBHelper(path);
            return Convert.ToInt32(db.ExecuteScalar(sql, null, true));
        }

        /// <summary>
        /// Both ids are trimmed but tag is not. Returns the affected-row count, or 0 if anything
        /// throws.
        /// </summary>
        public static int InsertOpponent(string path,string myId,string opponentId,string tag)
        {
            try
            {
                string sql = Ao.pV.znn( 4692);
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                                    new SQLiteParameter(Ao.pV.znn( 4826), myId.Trim()),
                                    new SQLiteParameter(Ao.pV.znn( 4840), opponentId.Trim()),
                                    new SQLiteParameter(Ao.pV.znn( 4866), tag)
                    };
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                return db.ExecuteNonQuery(sql, parameters, true);
            }
            catch
            {
                return 0;
            }
        }

        public static DataTable GetAllOpponent(string path)
        {
            string sql = Ao.pV.znn( 4894);
            try
            {
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                return db.ExecuteDataTable(sql, null, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取对手信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOpponent(string path, string where, string field = "*")
        {
            // Same shape as GetLuoPanMain, using the same leading fragment but a different middle
            // fragment.
            string sql = Ao.pV.znn( 4400) + field + Ao.pV.znn( 4942) + where;
            try
            {
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                return db.ExecuteDataTable(sql, null, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Recursive walk up a category chain in a database under the application startup folder,
        /// not a path argument. Each found row's value is put in front of cats, joined by a
        /// separator. For example, parentId 5 may give row "A" with parent 2, then "B" with parent
        /// 0, so the result is B, sep, A. If no row matches, cats is returned unchanged.
        /// </summary>
        static string GetParentCategory(string cats, int parentId)
        {
            string sql = string.Format(Ao.pV.znn( 4988), parentId);
            SQLiteDBHelper db = new SQLiteDBHelper(System.Windows.Forms.Application.StartupPath + Ao.pV.znn( 5116));
            DataTable dt = db.ExecuteDataTable(sql, null, true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string cat = dt.Rows[0][Ao.pV.znn( 5144)].ToString();
                if (cats.Length == 0)
                {
                    cats = cat;
                }
                else
                {
                    cats = cat + Ao.pV.znn( 5156) + cats;
                }
                int pId = Convert.ToInt32(dt.Rows[0][Ao.pV.znn( 5166)]);
                if (pId != 0)
                {
                    cats = GetParentCategory(cats, pId);
                }
            }
            return cats;
        }

        /// <summary>
        /// Creates the file and runs one statement. Any exception is shown in a message box and not
        /// returned to the caller.
        /// </summary>
        public static void CreateCustomDB(string path)
        {
            try
            {
                SQLiteDBHelper.CreateDB(path);
                string sql = Ao.pV.znn( 5190);
                SQLiteDBHelper db = new SQLiteDBHelper(path);
                db.ExecuteNonQuery(sql, null, true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
    }
}
