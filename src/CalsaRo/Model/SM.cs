using System.Collections.Generic;
using System.Data.SQLite;

namespace CalsaRo.Model
{
    /// <summary>
    /// One statement of a SQLTModel batch with its parameters.
    /// </summary>
    public class SM
    {
        public List<SQLiteParameter> SP { get; set; }
        public string SQLS { get; set; }
    }
}
