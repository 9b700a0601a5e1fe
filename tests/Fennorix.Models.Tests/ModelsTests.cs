using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Newtonsoft.Json;
using Qframework.Common;
using Xunit;

namespace Fennorix.Models.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void ExtendedPropertiesComeBackAsListModelsOnlyForTheListType()
        {
            // Three entries: a List with items, a Number that also has items, and "list" in lower
            // case.
            string json = "{\"NodeProperties\":[" +
                "{\"Key\":\"color\",\"Text\":\"Color\",\"Type\":\"List\",\"ListItems\":[{\"Key\":\"r\",\"Text\":\"Red\"}]}," +
                "{\"Key\":\"size\",\"Text\":\"Size\",\"Type\":\"Number\",\"ListItems\":[{\"Key\":\"x\",\"Text\":\"X\"}]}," +
                "{\"Key\":\"kind\",\"Text\":\"Kind\",\"Type\":\"list\"}]}";

            List<ExtendedPropertyModel> properties = JsonConvert.DeserializeObject<ExtendedPropertiesModel>(json).NodeProperties;

            var list = Assert.IsType<ListPropertyModel>(properties[0]);
            Assert.Equal("color", list.Key);
            Assert.Equal(ExtendedPropertyDataType.List, list.Type);
            Assert.Equal("Red", Assert.Single(list.ListItems).Text);
            // ListItems in the JSON do not make a Number property a list model.
            Assert.IsType<ExtendedPropertyModel>(properties[1]);
            Assert.Equal(ExtendedPropertyDataType.Number, properties[1].Type);
            // The type is matched by its exact member name only.
            Assert.IsType<ExtendedPropertyModel>(properties[2]);
        }

        [Fact]
        public void SenderConfigurationsNeedTheStoredPasswordOnlyWhenAUserHasNone()
        {
            var sender = new CustomSenderConfigurationModel
            {
                Configuration = new ExchangeWSConfigurationModel { UserName = "svc", Password = "" }
            };
            // A user name with an empty password reports that the stored password is needed.
            Assert.True(sender.Configuration.NeedsToRetrieveStoredPassword());
            sender.Configuration.SetSenderConfigurationPassword("stored");
            Assert.False(sender.Configuration.NeedsToRetrieveStoredPassword());
            Assert.Equal("stored", ((ExchangeWSConfigurationModel)sender.Configuration).Password);

            // With no user name no password is needed, even a null one.
            Assert.False(new ExchangeWSConfigurationModel { UserName = null, Password = null }.NeedsToRetrieveStoredPassword());
            // The SMTP panel shows the stored password as a mask, which a save sends back.
            Assert.True(new SMTPConfigurationModel { UserName = "svc", Password = "**********" }.NeedsToRetrieveStoredPassword());

            // MAPI keeps its password in ProfilePassword, so the base methods are the common way
            // to read and set it.
            SenderConfigurationModel mapi = new ExtendedMAPIConfigurationModel { ProfileName = "Outlook", ProfilePassword = null };
            Assert.True(mapi.NeedsToRetrieveStoredPassword());
            mapi.SetSenderConfigurationPassword("p");
            Assert.Equal("p", mapi.GetSenderConfigurationPassword());
        }
    }
}
