/*
 * Holds the shared state of a database integration call: the target object name, the owning
 * integration class, and the database component taken from that class. It also keeps an argument
 * list and a schema data set, both built only when first read. Subclasses supply ReadArguments,
 * MemberName, GenerateCode and Clone, and the base class calls ReadArguments only on the first
 * read of Arguments. The target name is quoted for SQL by SqlFriendlyTargetName and for generated
 * code by CodeFriendlyTargetName.
 */
using System.Collections.Generic;
using System.Data;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
    public abstract partial class DatabaseIntegrationCall : IIntegrationCall
    {
        private DataSet tableSchema;
        /// <summary>
        /// Built on first read and then cached. The result of selecting every row of the target
        /// comes first, followed by a copy of each table returned by the INFORMATION_SCHEMA.TABLES
        /// query, which leaves out system views.
        /// </summary>
        public DataSet TableSchema
        {
            get
            {
                DataTable table;
                if (tableSchema == null)
                {
                    tableSchema = DatabaseComponent.ExecuteQuery("SELECT * FROM " + SqlFriendlyTargetName);
                    foreach (DataTable dt in DatabaseComponent.ExecuteQuery("SELECT TABLE_CATALOG + '].[' + TABLE_SCHEMA + '].[' + TABLE_NAME AS CatalogSchema, TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE <> 'SYSTEM VIEW'").Tables)
                    {
                        table = dt;
                        // A DataTable can belong to only one DataSet, so adding the table the
                        // query returned would throw; a copy is added instead.
                        tableSchema.Tables.Add(table.Copy());
                    }
                }
                return tableSchema;
            }
        }
        private DatabaseComponent databaseComponent;
        /// <summary>
        /// Arguments start as null so the subclass's ReadArguments runs only when Arguments is
        /// first read. The direct cast throws InvalidCastException if the class's Component is not
        /// a DatabaseComponent.
        /// </summary>
        protected DatabaseIntegrationCall(string targetName, DatabaseIntegrationClass componentClass)
        {
            this.integrationClass = componentClass;
            this.targetName = targetName;
            this.arguments = null;
            this.databaseComponent = (DatabaseComponent)componentClass.Component;
        }

        protected DatabaseComponent DatabaseComponent
        {
            get { return this.databaseComponent; }
            set { this.databaseComponent = value; }
        }

        private DatabaseIntegrationClass integrationClass;
        protected DatabaseIntegrationClass IntegrationClass
        {
            get { return this.integrationClass; }
            set { this.integrationClass = value; }
        }

        private string targetName;
        protected string TargetName
        {
            get { return this.targetName; }
            set { this.targetName = value; }
        }
        /// <summary>
        /// Brackets each dot-separated part that contains a space. For example, dbo.Order Details
        /// becomes dbo.[Order Details], while dbo.Orders stays as it is.
        /// </summary>
        protected string SqlFriendlyTargetName
        {
            get
            {
                string[] splitTargetName = this.targetName.Split('.');
                for (int i = 0; i < splitTargetName.Length; i++)
                {
                    if(splitTargetName[i].Contains(" "))
                    {
                        splitTargetName[i] = @"[" + splitTargetName[i] + @"]";
                    }
                }
                return string.Join(".", splitTargetName);
            }
        }
        protected string CodeFriendlyTargetName
        {
            // Swaps the brackets for double quotes, so dbo.[Order Details] becomes dbo."Order
            // Details".
            get { return this.SqlFriendlyTargetName.Replace("[", @"""").Replace("]", @""""); }
        }

        #region Arguments
            protected abstract List<IIntegrationArgument> ReadArguments();
            private List<IIntegrationArgument> arguments;
            public List<IIntegrationArgument> Arguments
            {
                get
                {
                    // A null list, whether left by the constructor or set through the setter, is
                    // replaced by ReadArguments on the next read, so assigning null forces the
                    // arguments to be read again.
                    if (this.arguments == null) { this.arguments = this.ReadArguments(); }
                    return this.arguments;
                }
                set { this.arguments = value; }
            }
        #endregion

        public IIntegrationClass ComponentClass
        {
            get { return this.integrationClass; }
        }
        public abstract string MemberName { get; }
        public abstract string GenerateCode();
        public abstract IIntegrationCall Clone();
    }
}
