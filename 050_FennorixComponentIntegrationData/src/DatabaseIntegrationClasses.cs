/*
 * Exposes a database component to the integration layer as three generated classes: queries,
 * stored procedures and upserts. Each class lists one call for each row of a component table. The
 * abstract base holds the component and supplies empty initialization and ending code and a null
 * instance string. Subclasses set the component in their constructors and build new call objects
 * on every GetMembers call.
 */
using Fennorix.ComponentIntegration.Interfaces;
using System;
using System.Collections.Generic;
using Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
    public abstract class DatabaseIntegrationClass : IIntegrationClass
    {
        private DatabaseComponent component;

        public abstract string ClassName { get; }

        public abstract IEnumerable<IIntegrationCall> GetMembers();

        public DatabaseComponent DatabaseComponent { get => component; set => component = value; }

        /// <summary>
        /// Returns the same object as DatabaseComponent, typed as the interface.
        /// </summary>
        public IIntegrationComponent Component => DatabaseComponent;

        public string InstanceString => null;

        /// <summary>
        /// Both hooks return empty text, so these classes add no setup or closing code around their
        /// members.
        /// </summary>
        public string InitializationCode() => string.Empty;

        public string EndingCode() => string.Empty;
    }
}
namespace Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationClasses
{
    public class QueriesClass : DatabaseIntegrationClass
    {
        /// <summary>
        /// GetMembers dereferences the stored component, so a null component fails there with
        /// NullReferenceException, not here.
        /// </summary>
        public QueriesClass(DatabaseComponent component)
        {
            DatabaseComponent = component;
        }

        public override string ClassName
        {
            get
            {
                return "Queries";
            }
        }
        public override IEnumerable<IIntegrationCall> GetMembers()
        {
            List<IIntegrationCall> members = new List<IIntegrationCall>();
            // Names each QueryCall from the TableColumnName cell of a row in the first table of
            // Tables; a DBNull cell yields an empty name.
            foreach (System.Data.DataRow queryRow in DatabaseComponent.Tables.Tables[0].Rows)
            {
                members.Add(new DatabaseIntegrationCalls.QueryCall(queryRow[DatabaseIntegrationCall.TableColumnName].ToString(), this));
            }
            return members;
        }
    }

    public class StoredProceduresClass : DatabaseIntegrationClass
    {
        public StoredProceduresClass(DatabaseComponent component)
        {
            DatabaseComponent = component;
        }

        public override string ClassName => "Procedures";

        public override IEnumerable<IIntegrationCall> GetMembers()
        {
            var members = new List<IIntegrationCall>();
            foreach (System.Data.DataRow dr in this.DatabaseComponent.Procedures.Tables[0].Rows)
            {
                // Convert.ToString turns a DBNull "Name" cell into an empty string, so such a row
                // still yields a call.
                members.Add(new DatabaseIntegrationCalls.StoredProcedureCall(Convert.ToString(dr["Name"]), this));
            }
            return members;
        }
    }

    public class UpsertsClass : DatabaseIntegrationClass
    {
        public UpsertsClass(DatabaseComponent component)
        {
            DatabaseComponent = component;
        }

        public override string ClassName
        {
            get
            {
                return "Upserts";
            }
        }
        /// <summary>
        /// Walks the same rows as QueriesClass, so each table row yields both a QueryCall and an
        /// UpsertCall with the same target name.
        /// </summary>
        public override IEnumerable<IIntegrationCall> GetMembers()
        {
            List<IIntegrationCall> members = new List<IIntegrationCall>();
            foreach (System.Data.DataRow queryRow in DatabaseComponent.Tables.Tables[0].Rows)
            {
                members.Add(new DatabaseIntegrationCalls.UpsertCall(queryRow[DatabaseIntegrationCall.TableColumnName].ToString(), this));
            }
            return members;
        }
    }
}
