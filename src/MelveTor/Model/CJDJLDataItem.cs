namespace MelveTor.Model
{
    /// <summary>
    /// One keyword row of the analysis store's second table, read by LuoPanMainDB.Select2 and written by InsertDB2.
    /// </summary>
    public class CJDJLDataItem
    {
        public int PID { get; set; }
        public double avgClickUv { get; set; }
        public double avgPayRate { get; set; }
        public double avgWordClkRate { get; set; }
        public double avgWordSuv { get; set; }
        public string keyword { get; set; }
        public double p4pAmt { get; set; }
        public double relSeWordCnt { get; set; }
    }
}
