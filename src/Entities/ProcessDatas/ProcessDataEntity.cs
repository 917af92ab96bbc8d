using Garretor.Dispenser.Enums;
using System;

namespace Garretor.Dispenser.Entities.ProcessDatas
{
    /// <summary>
    /// One process record of the machine, a row of the table ProcessDataEntity.
    /// </summary>
    public class ProcessDataEntity
    {
        public long Id { get; set; }
        public string ProcessId { get; set; }
        public string UnitId { get; set; }
        public DateTime ProcessStartTime { get; set; }
        public DateTime? ProcessEndTime { get; set; }
        public ProcessResultType ProcessResult { get; set; }
    }
}
