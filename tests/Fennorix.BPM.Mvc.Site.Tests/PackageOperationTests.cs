using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.PackageOperations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles;
using Newtonsoft.Json;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class PackageOperationTests
    {
        private static List<PackageOperationModel> Read(string json)
        {
            return JsonConvert.DeserializeObject<List<PackageOperationModel>>(json, new PackageOperationConverter());
        }

        [Fact]
        public void ADataItemAndARoleEditedInThePanelsBecomeTheirOperationRequests()
        {
            var domain = Guid.NewGuid();

            var operations = Read("[{'operationType':'TemplateData','itemAction':'Create','templateData':[{'name':'Amount','label':'Amount','dataDomainId':'" + domain + "','isArray':true}]}," +
                                  "{'operationType':'TemplateRoles','itemAction':'Create','templateRoles':[{'name':'Approver','isMultiUser':true}]}]");

            var data = Assert.IsType<CreateTemplateDataOperationMessage>(operations[0].ToRequest());
            var roles = Assert.IsType<CreateTemplateRolesOperationMessage>(operations[1].ToRequest());
            Assert.Equal("Amount", Assert.Single(data.TemplateData).Name);
            Assert.Equal(domain, data.TemplateData[0].DataDomainId);
            Assert.True(data.TemplateData[0].IsArray);
            Assert.Equal("Approver", Assert.Single(roles.TemplateRoles).Name);
            Assert.True(roles.TemplateRoles[0].IsMultiUser);
        }

        [Fact]
        public void AnOperationWithoutItsTypeOrWithAnUnknownActionIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => Read("[{'itemAction':'Create','templateData':[]}]"));
            Assert.ThrowsAny<ArgumentException>(() => Read("[{'operationType':'TemplateData','itemAction':'Publish'}]"));
        }
    }
}
