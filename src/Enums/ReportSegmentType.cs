namespace Garretor.Dispenser.Enums
{
    /// <summary>
    /// The time segments of the reports. The UPH report names them by their segment, the process
    /// report by their report; both names stand for the same value.
    /// </summary>
    public enum ReportSegmentType : ushort
    {
        Hour1 = 0,
        Day1 = 1,
        Week1 = 2,
        Month1 = 3,
        HalfMonth1 = 4,
        每180分钟 = Hour1,
        日报 = Day1,
        周报 = Week1,
        月报 = Month1,
        时间区间 = HalfMonth1
    }
}
