/*
 * A typed DataSet with one table, MyConnection, holding an int ConnectionID column and a string
 * ConnectionString column. Its table and column names match the elements the tests write to
 * Connections.xml. The nested table and row classes make the rows come out as MyConnectionRow, so
 * the typed properties can be read.
 */
namespace cyteTra.Common
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// The typed DataSet of Connections.xml: one MyConnection row for each connection.
    /// </summary>
    public class MyConnections : DataSet
    {
        public MyConnections() : base("MyConnections")
        {
            // The table is added here so the MyConnection property can find it by that name.
            this.Tables.Add(new MyConnectionDataTable());
        }

        public MyConnectionDataTable MyConnection
        {
            get { return (MyConnectionDataTable)this.Tables["MyConnection"]; }
        }

        public class MyConnectionDataTable : DataTable
        {
            public MyConnectionDataTable() : base("MyConnection")
            {
                this.Columns.Add("ConnectionID", typeof(int));
                this.Columns.Add("ConnectionString", typeof(string));
            }

            /// <summary>
            /// DataTable does not implement IEnumerable, so this public method lets foreach run
            /// over the rows.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(MyConnectionRow);
            }

            /// <summary>
            /// Together with GetRowType, this makes every row created or loaded a MyConnectionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MyConnectionRow(builder);
            }
        }

        public class MyConnectionRow : DataRow
        {
            internal MyConnectionRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ConnectionID
            {
                get { return (int)this["ConnectionID"]; }
            }

            public string ConnectionString
            {
                get { return (string)this["ConnectionString"]; }
            }
        }
    }
}
