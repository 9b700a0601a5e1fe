/*
 * These tests check the JSON that ControllersHelper writes for OK and error replies. They also
 * check that each JsonHelper serialization form reads back through DeserializeObject. The last
 * test checks that a "$type" naming a product model is honoured while one naming a framework
 * collection throws.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Xunit;

namespace Qframework.Web.Tests
{
    public class JsonTests
    {
        [Fact]
        public void OkAndErrorRepliesHaveTheScriptsShape()
        {
            var ok = JObject.Parse(ControllersHelper.SerializeOkJson(null, new SimpleSecurityRoleModel { Name = "Readers", MemberType = SecurityRoleType.Normal }));
            var error = JObject.Parse(ControllersHelper.SerializeErrorJson(null, "The name is taken", new[] { "Name" }));

            // The reply's keys, and the model's properties under "data", come out camel-cased, and
            // the enum is written as its name.
            Assert.Equal("OK", (string)ok["result"]);
            Assert.Equal(string.Empty, (string)ok["message"]);
            Assert.Equal("Readers", (string)ok["data"]["name"]);
            Assert.Equal("Normal", (string)ok["data"]["memberType"]);
            Assert.Equal("Error", (string)error["result"]);
            Assert.Equal("The name is taken", (string)error["message"]);
            Assert.Equal("Name", (string)error["errors"][0]);
            // A JObject indexer gives null only for an absent key, since a JSON null would be a
            // JValue; so the error reply has no "data" key at all.
            Assert.Null(error["data"]);
        }

        [Fact]
        public void ModelsRoundTripThroughEachForm()
        {
            // A name of "</script>" makes any escaping visible in the serialized text.
            var role = new SecurityRoleModel { Id = Guid.NewGuid(), Name = "</script>", MemberType = SecurityRoleType.Normal };
            role.SecurityOperationsDenied.Add(new SecurityOperationModel { ItemId = "BPM", Operation = "Read", AccessLevel = AccessLevel.Deny });

            foreach (var json in new[] { JsonHelper.SerializeObject(role), JsonHelper.SerializeObjectWithoutCamel(role), JsonHelper.SerializeObjectWithoutCamelAndEscape(role) })
            {
                var back = JsonHelper.DeserializeObject<SecurityRoleModel>(json);
                Assert.Equal(role.Id, back.Id);
                Assert.Equal(role.Name, back.Name);
                Assert.Equal(role.SecurityOperationsDenied, back.SecurityOperationsDenied);
            }

            // Of the three forms, only the escaping one is required to leave out the literal
            // "</script>".
            Assert.DoesNotContain("</script>", JsonHelper.SerializeObjectWithoutCamelAndEscape(role));
            Assert.Contains("\"name\":", JsonHelper.SerializeObjectLowercase(role));
        }

        [Fact]
        public void TypeNamesAreReadForTheProductsOwnTypesOnly()
        {
            // The JSON uses single quotes, which Newtonsoft accepts; TypeNameHandling.Auto lets
            // "$type" choose the concrete type behind object.
            var role = JsonHelper.DeserializeObject<object>("{'$type':'Qframework.Web.Mvc.Models.SimpleSecurityRoleModel, Qframework.Web.Mvc','Name':'Readers'}", TypeNameHandling.Auto);

            Assert.Equal("Readers", Assert.IsType<SimpleSecurityRoleModel>(role).Name);
            Assert.Throws<JsonSerializationException>(() => JsonHelper.DeserializeObject<object>("{'$type':'System.Collections.ArrayList, mscorlib','$values':['Readers']}", TypeNameHandling.Auto));
        }
    }
}
