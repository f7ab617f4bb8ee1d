namespace MelveTor.Model
{
    /// <summary>
    /// 相关搜索词：one keyword row of the analysis store, read by LuoPanMainDB.Select1 and written by InsertDB.
    /// </summary>
    public class XGSSCModel
    {
        public int PID { get; set; }
        public double clickHot { get; set; }
        public double clickRate { get; set; }
        public double clickUv { get; set; }
        public string keyword { get; set; }
        public int onlineGoodsCnt { get; set; }
        public double p4pAmt { get; set; }
        public double payConvRate { get; set; }
        public double shv { get; set; }
        public double spvRatio { get; set; }
        public double SPVRatioNow { get; set; }
        public double suv { get; set; }
        public double tmClickRatio { get; set; }
        public double tradeIndex { get; set; }
        public double bgl { get; set; }
    }
}
