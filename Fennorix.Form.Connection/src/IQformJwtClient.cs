using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// The operations of the form-designer service on the forms of a template version.
    /// </summary>
    public interface IQformJwtClient
    {
        Task UndoCheckOut(Guid tenantId, Guid versionId);

        /// <summary>
        /// Checks the version's forms in; gives the data and roles the steps require that their
        /// forms lack.
        /// </summary>
        Task<List<MissingElementDto>> CheckIn(Guid tenantId, Guid versionId, List<StepRequirementsDto> steps);

        Task<List<GuidItemMapping>> CloneCustomForm(CloneFennorixFormDto cloneFennorixFormDto);

        Task<string> GetCustomFormContentAsync(Guid formId);

        Task<List<GuidItemMapping>> ImportCustomForms(ImportVersionDto importVersionDto);
    }
}
