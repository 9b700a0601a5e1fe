/*
 * Fetches a data domain's source data through the domain manager and turns its first table into
 * key/value options for the caller, returned with a localized success message.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain;
using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.Domain.DataDomain;

namespace Fennorix.Task.Angular.Site.Application.DataDomain
{
    public class DataDomainAppService : FennorixTaskAngularSiteAppServiceBase, IDataDomainAppService
    {
        private readonly IDataDomainManager _dataDomainManager;

        public DataDomainAppService(IDataDomainManager dataDomainManager)
        {
            _dataDomainManager = dataDomainManager;
        }

        public async Task<EntityActionResultDto<DataDomainSourceDataOutputDto>> GetDataDomainSourceData
            (Guid domainId, Guid versionId, string filter)
        {        
            var domainData = await _dataDomainManager.GetDataDomainSourceData(domainId, versionId, filter);
        
            var result = new DataDomainSourceDataOutputDto { DomainId = domainId };
           
            // Only the first table is read. Each row supplies its first column as the key and its
            // second as the value, so a row of ("A1", "Alpha") becomes the option A1 → Alpha.
            // Casting a non-string value, including DBNull, throws InvalidCastException.
            foreach (var sourceData in domainData.Data.Tables[0].Rows)
            {
                result.Options.Add(new System.Collections.Generic.KeyValuePair<string, string>(
                    (string)((System.Data.DataRow)sourceData).ItemArray[0],
                    (string)((System.Data.DataRow)sourceData).ItemArray[1]));
            }
        
            return new EntityActionResultDto<DataDomainSourceDataOutputDto>()
            {
                Message = Localize("DomainDataSourceObtainedSuccessfully"),
                Entity = result
            };
        }
    }
}
