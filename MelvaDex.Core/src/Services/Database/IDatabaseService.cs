using System.Collections.Generic;
using Realms;

namespace MelvaDex.Core.Services.Database
{
    public interface IDatabaseService<T> where T : RealmObject
    {
        void Create(T entity);

        void Create(IEnumerable<T> entities);

        void Delete(T entity);

        /// <summary>
        /// Returns null when no object has this primary key.
        /// </summary>
        T Read(string id);

        IList<T> Read();

        void Clear();
    }
}
