using System.Collections.Generic;

namespace CalsaRo.Model
{
    /// <summary>
    /// A batch of statements that SQLiteDBHelper.ExecuteNonQuery2 runs in one transaction.
    /// </summary>
    public class SQLTModel
    {
        public List<SM> ES { get; set; }
    }
}
