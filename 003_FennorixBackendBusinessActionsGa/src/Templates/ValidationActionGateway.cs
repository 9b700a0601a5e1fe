/*
 * Returns a package's validations or its inherited validations. In both cases it hands the whole
 * request to a ValidationAction newly created from the gateway's ActionId.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class ValidationActionGateway : BaseGateway
	{
		ValidationAction ValidationAction
		{
			get
			{
                return new ValidationAction(ActionId);
			}
		}

		public List<ValidationMessage> GetValidations(SimplePackageRequestResponse req)
		{
            return ValidationAction.GetValidations(req);
		}

		public List<ValidationMessage> GetInheritedValidations(SimplePackageRequestResponse req)
		{
			return ValidationAction.GetInheritedValidations(req);
		}

    }
}
