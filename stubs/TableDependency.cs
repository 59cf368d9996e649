// Stand-in for SqlTableDependency (it watches SQL Server through Service Broker; there is no SQL Server
// here): only the members the project calls. Start begins no watch, so OnChanged is never raised.
using System;
using System.Linq.Expressions;

namespace TableDependency
{
    public class ModelToTableMapper<T>
    {
        public ModelToTableMapper<T> AddMapping(Expression<Func<T, object>> property, string columnName)
        {
            return this;
        }
    }
}

namespace TableDependency.EventArgs
{
    public class RecordChangedEventArgs<T> : System.EventArgs
    {
        public T Entity { get; set; }
    }
}

namespace TableDependency.SqlClient
{
    public class SqlTableDependency<T>
    {
        public SqlTableDependency(string connectionString, string tableName, string schemaName, ModelToTableMapper<T> mapper)
        {
        }

        public event EventHandler<TableDependency.EventArgs.RecordChangedEventArgs<T>> OnChanged;

        public void Start(int timeOut, int watchDogTimeOut)
        {
        }
    }
}
