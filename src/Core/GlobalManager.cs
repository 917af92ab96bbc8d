using FreeSql;
using System.Collections.Generic;

namespace Garretor.Dispenser.Core
{
    /// <summary>
    /// What the whole program shares: the local database and the managers, by name.
    /// </summary>
    public class GlobalManager
    {
        public static GlobalManager Instance { get; } = new GlobalManager();

        private readonly Dictionary<string, object> _managers = new Dictionary<string, object>();

        public IFreeSql FreeSql { get; set; }

        public void AddManager(string name, object manager)
        {
            _managers[name] = manager;
        }

        public T GetManager<T>(string name)
        {
            return (T)_managers[name];
        }
    }
}
