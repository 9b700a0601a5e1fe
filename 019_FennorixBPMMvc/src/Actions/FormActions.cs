/*
 * Creates a form on the Qform service from a template version. CreateQform gets a client bound to
 * the stored auth cookie and the session's tenant, maps the version id and name into a
 * CreateFormInputDto, sends it, and returns the new object's id. The connection field is static,
 * so every instance shares it.
 */
using System;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.SessionManagement;
using Fennorix.Form.Connection;
using Fennorix.Form.Dtos.Input;

namespace Fennorix.BPM.Mvc.Actions
{
    public class FormActions : BPMActions
    {
        private readonly string _authCookie;

        private static QformConnection _connection;

        public FormActions(BPMSessionManager sessionManager, string authCookie) : base(sessionManager)
        {
            _authCookie = authCookie;
        }

        public async Task<Guid?> CreateQform(Guid versionId, string formName)
        {
            var client = GetQformClient();

            var createFormInputDto = MapInput(versionId, formName);

            var result = await client.CreateQform(createFormInputDto);

            // ObjectId is passed through as a nullable Guid, so callers must handle a null id.
            return result.ObjectId;
        }

        private QformClient GetQformClient()
        {
            return _connection.GetClient(_authCookie, SessionManager.SessionTenantId);
        }

        private CreateFormInputDto MapInput(Guid versionId, string name)
        {
            var createFormInputDto = new CreateFormInputDto
            {
                TemplateVersionId = versionId,
                TenantId = SessionManager.SessionTenantId,
                Name = name
            };

            return createFormInputDto;
        }
    }
}
