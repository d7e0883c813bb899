/*
 * Maps MAST_BOOKINFO, a book list in which a book can point to a parent through PARENT_BOOK_CD,
 * and adds deletion, re-parenting and a lookup of books that lack a KRW cash master. DeleteBookCD
 * and UpdateParent act on the BOOK_CD already set on this object, so set it (and PARENT_BOOK_CD
 * for UpdateParent) before the call.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_BOOKINFO.</summary>
    public class clsMAST_BOOKINFO_TB : clsTB_Base<clsMAST_BOOKINFO_TB>
    {
        public string BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string BOOK_NM { get { return Get<string>(); } set { Set(value); } }
        public string PARENT_BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string OPEN_DT { get { return Get<string>(); } set { Set(value); } }
        public string CLOSE_DT { get { return Get<string>(); } set { Set(value); } }
        public string DESCRIPTION { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Deletes the book BOOK_CD.</summary>
        public int DeleteBookCD()
        {
            return execute("DELETE FROM " + TableName_ + " WHERE BOOK_CD = @p0", BOOK_CD);
        }

        /// <summary>Sets PARENT_BOOK_CD of the book BOOK_CD.</summary>
        public int UpdateParent()
        {
            return update_by(new[] { "BOOK_CD" }, new[] { "PARENT_BOOK_CD" });
        }

        /// <summary>Books that have no KRW cash master (FP_MASTER_TYP 7000) yet.</summary>
        public DataTable SelectBookNoKRWCash()
        {
            // The currency is passed as @p0, and type 7000 is matched per book. A book whose only
            // 7000 row is in USD is therefore still listed, while a book with a 7000 row in KRW is
            // dropped.
            return query("SELECT " + select_list() + " FROM " + TableName_ + " b WHERE NOT EXISTS (SELECT 1 FROM MAST_FP_INSTRUMENT m"
                         + " WHERE m.BOOK_CD = b.BOOK_CD AND m.FP_MASTER_TYP = 7000 AND m.CURR = @p0) ORDER BY BOOK_CD", "KRW");
        }
    }
}
