using FreeSql;
using Garretor.Dispenser.Entities.ProcessDatas;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessDatas
{
    public class ProcessDataManager : IProcessDataManager
    {
        private readonly IFreeSql _freeSql;

        public ProcessDataManager(IFreeSql freeSql)
        {
            _freeSql = freeSql;
        }

        public async Task<(List<ProcessDataEntity>, long)> GetListAndCountAsync(Expression<Func<ProcessDataEntity, bool>> predicate,
            Func<ISelect<ProcessDataEntity>, ISelect<ProcessDataEntity>> orderBy, int pageIndex, int pageSize)
        {
            long count = await _freeSql.Select<ProcessDataEntity>().Where(predicate).CountAsync();
            List<ProcessDataEntity> list = await orderBy(_freeSql.Select<ProcessDataEntity>().Where(predicate))
                .Page(pageIndex, pageSize).ToListAsync();
            return (list, count);
        }
    }
}
