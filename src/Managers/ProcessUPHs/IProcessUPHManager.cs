using System;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessUPHs
{
    /// <summary>
    /// The total and batch counters: OK and NG parts since each counter's last clear.
    /// </summary>
    public interface IProcessUPHManager
    {
        int ProcessUPH_OK { get; }
        int ProcessUPH_NG { get; }
        int BatchUPH_OK { get; }
        int BatchUPH_NG { get; }

        /// <summary>
        /// Raised with (OK, NG) when the total counter changes.
        /// </summary>
        event EventHandler<Tuple<int, int>> OnProcessUPHRefresh;

        /// <summary>
        /// Raised with (OK, NG) when the batch counter changes.
        /// </summary>
        event EventHandler<Tuple<int, int>> OnBatchUPHRefresh;

        Task ProcessUPHsClear();

        Task BatchUPHsClear();
    }
}
