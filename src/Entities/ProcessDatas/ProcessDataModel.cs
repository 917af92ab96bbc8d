using Garretor.Dispenser.Enums;
using System;

namespace Garretor.Dispenser.Entities.ProcessDatas
{
    /// <summary>
    /// A row of the process data grid; the property names are the grid columns' DataPropertyNames.
    /// </summary>
    public class ProcessDataModel
    {
        public int RowNum { get; set; }
        public string ProcessId { get; set; }
        public string UnitId { get; set; }
        public DateTime ProcessStartTime { get; set; }
        public DateTime? ProcessEndTime { get; set; }
        public string ProcessingTime { get; set; }
        public ProcessResultType ProcessResult { get; set; }
    }
}
