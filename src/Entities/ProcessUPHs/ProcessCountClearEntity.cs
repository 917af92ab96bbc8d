using System;

namespace Garretor.Dispenser.Entities.ProcessUPHs
{
    /// <summary>
    /// The last clear time of a parts counter, a row of the table ProcessCountClearEntity.
    /// </summary>
    public class ProcessCountClearEntity
    {
        public string Name { get; set; }
        public DateTime ClearTime { get; set; }
    }
}
