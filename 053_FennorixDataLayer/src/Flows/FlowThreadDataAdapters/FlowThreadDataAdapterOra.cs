/*
 * Reports whether a flow thread is locked. One query unions the flow's IsLocked values from
 * FlowThreadLocks with a constant true row that appears whenever the tenant has any row in
 * FlowBranchingFulfilmentProcessLocks. A tenant-wide branching lock therefore makes every flow of
 * that tenant read as locked.
 */
using System;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowThreadDataAdapters
{
    public class FlowThreadDataAdapterOra : FlowThreadDataAdapter
    {
        public override bool IsLocked(FlowThread thread, DataAccessContext context)
        {
            string query = @"SELECT TOP(1) IsLocked FROM  fennorix.FlowThreadLocks (NOLOCK) WHERE TenantProvidedId ='" +
                TenantId + "' and FlowProvidedId = '" + thread.FlowId + "' AND TenantProvidedId = '" + TenantId + @"'
            UNION
            SELECT TOP(1) CAST(1 AS BIT) as IsLocked
            FROM fennorix.FlowBranchingFulfilmentProcessLocks(NOLOCK) WHERE TenantProvidedId ='" + TenantId + "'";

            IDataReader datareader = null;
            try
            {
                datareader = DataAccessHelper.ExecuteReaderQuery(query, context);

                // Returns true at the first true value; no rows, or only false values, give false.
                while (datareader.Read())
                {
                    if (Convert.ToBoolean(datareader["IsLocked"]))
                    {
                        return true;
                    }
                }

                return false;
            }
            finally
            {
                DataAccessHelper.DisposeResources(datareader);
            }
        }
    }
}
