using FreeSql;
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Entities.ProcessUPHs;
using Garretor.Dispenser.Enums;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessUPHs
{
    /// <summary>
    /// Each counter counts the OK and NG records that ended at or after its last clear; the clear
    /// times live in the table ProcessCountClearEntity.
    /// </summary>
    public class ProcessUPHManager : IProcessUPHManager
    {
        private const string ProcessCounter = "Process";
        private const string BatchCounter = "Batch";

        private readonly IFreeSql _freeSql;

        public ProcessUPHManager(IFreeSql freeSql)
        {
            _freeSql = freeSql;
            (ProcessUPH_OK, ProcessUPH_NG) = (CountSinceClear(ProcessCounter, ProcessResultType.OK), CountSinceClear(ProcessCounter, ProcessResultType.NG));
            (BatchUPH_OK, BatchUPH_NG) = (CountSinceClear(BatchCounter, ProcessResultType.OK), CountSinceClear(BatchCounter, ProcessResultType.NG));
        }

        public int ProcessUPH_OK { get; private set; }
        public int ProcessUPH_NG { get; private set; }
        public int BatchUPH_OK { get; private set; }
        public int BatchUPH_NG { get; private set; }

        public event EventHandler<Tuple<int, int>> OnProcessUPHRefresh;
        public event EventHandler<Tuple<int, int>> OnBatchUPHRefresh;

        public async Task ProcessUPHsClear()
        {
            await Task.Run(() => StoreClearTime(ProcessCounter));
            ProcessUPH_OK = 0;
            ProcessUPH_NG = 0;
            OnProcessUPHRefresh?.Invoke(this, Tuple.Create(ProcessUPH_OK, ProcessUPH_NG));
        }

        public async Task BatchUPHsClear()
        {
            await Task.Run(() => StoreClearTime(BatchCounter));
            BatchUPH_OK = 0;
            BatchUPH_NG = 0;
            OnBatchUPHRefresh?.Invoke(this, Tuple.Create(BatchUPH_OK, BatchUPH_NG));
        }

        private void StoreClearTime(string counter)
        {
            _freeSql.InsertOrUpdate<ProcessCountClearEntity>()
                .SetSource(new ProcessCountClearEntity { Name = counter, ClearTime = DateTime.Now })
                .ExecuteAffrows();
        }

        private int CountSinceClear(string counter, ProcessResultType result)
        {
            ProcessCountClearEntity clear = _freeSql.Select<ProcessCountClearEntity>().Where(c => c.Name == counter).ToList().FirstOrDefault();
            ISelect<ProcessDataEntity> select = _freeSql.Select<ProcessDataEntity>().Where(w => w.ProcessResult == result);
            if (clear != null)
            {
                DateTime clearTime = clear.ClearTime;
                select = select.Where(w => w.ProcessEndTime >= clearTime);
            }
            return (int)select.Count();
        }
    }
}
