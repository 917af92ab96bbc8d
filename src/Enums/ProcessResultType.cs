namespace Garretor.Dispenser.Enums
{
    /// <summary>
    /// The result of a process record, stored as an integer; any other value is neither OK nor NG.
    /// </summary>
    public enum ProcessResultType
    {
        OK = 1,
        NG = 2
    }
}
