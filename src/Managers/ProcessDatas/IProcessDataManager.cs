using FreeSql;
using Garretor.Dispenser.Entities.ProcessDatas;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessDatas
{
    public interface IProcessDataManager
    {
        /// <summary>
        /// One page of the records that match, in the given order, and the count of all that match.
        /// </summary>
        Task<(List<ProcessDataEntity>, long)> GetListAndCountAsync(Expression<Func<ProcessDataEntity, bool>> predicate,
            Func<ISelect<ProcessDataEntity>, ISelect<ProcessDataEntity>> orderBy, int pageIndex, int pageSize);
    }
}
