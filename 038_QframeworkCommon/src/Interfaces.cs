/*
 * Declares small generic contracts. One reads and writes a single property of an object through an
 * accessor. The other two run a named remote action, either with typed request and response or
 * with plain objects.
 */
using System.ServiceModel;

namespace Qframework.Common
{
	#region IPropertyAccessor

	public interface IPropertyAccessor<TObjectType, TPropertyType>
	{
		TPropertyType GetProperty(TObjectType objectTypeInstance);
		void SetProperty(TObjectType objectTypeInstance, TPropertyType propertyTypeInstance);
	}

	#endregion

	#region IRemoteServiceAction

	public interface IRemoteServiceActionStronglyTyped<TRequestType, TResponseType>
	{
		TResponseType Execute(string actionName, TRequestType request);
	}

	public interface IRemoteServiceActionUntyped
	{
		object Execute(string actionName, object request);
	}

	#endregion
}
