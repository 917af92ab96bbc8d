namespace Garretor.Dispenser.Enums
{
    /// <summary>
    /// Which results the timeline chart shows.
    /// </summary>
    public enum ProcessChartType
    {
        OkNg,
        Ok,
        Ng
    }
}
