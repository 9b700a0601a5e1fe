using System;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Validation = Fennorix.BusinessLayer.Templates.Items.Validation;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// A package's item by its id, as the designer's item panels open it: a bot, event handler,
    /// integration, validation or worklet (with the package that declares it), a data domain or a
    /// custom form. An item not stored yet (one new in a working copy) is answered empty under its
    /// id, as a role is, so that the panel of a new item saves.
    /// </summary>
    public class TemplateItemAction : BaseActionWithSession
    {
        public TemplateItemAction(Guid actionId)
            : base(actionId)
        {
        }

        public Bot GetBot(Guid id) => Find(DataAdapterFactory.Instance.GetBotDataAdapter(TenantId), id);

        public TemplateEventHandler GetTemplateEventHandler(Guid id) => Find(DataAdapterFactory.Instance.GetTemplateEventHandlerDataAdapter(TenantId), id);

        public TemplateIntegration GetTemplateIntegration(Guid id) => Find(DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(TenantId), id);

        public Validation GetValidation(Guid id) => Find(DataAdapterFactory.Instance.GetValidationDataAdapter(TenantId), id);

        public TemplateWorklet GetTemplateWorklet(Guid id) => Find(DataAdapterFactory.Instance.GetTemplateWorkletDataAdapter(TenantId), id);

        public DataDomain GetDataDomain(Guid id) => Fill(DataAdapterFactory.Instance.GetDataDomainDataAdapter(TenantId), new DataDomain(id));

        public CustomForm GetCustomForm(Guid id) => Fill(DataAdapterFactory.Instance.GetCustomFormDataAdapter(TenantId), new CustomForm(id));

        private static T Find<T>(PackageItemDataAdapter<T> items, Guid id) where T : PackageItem, new()
        {
            using (var context = new DataAccessContext())
                return items.GetItem(id, context) ?? new T { Id = id };
        }

        private static T Fill<T>(GenericDataAdapter<T> items, T item)
        {
            try
            {
                using (var context = new DataAccessContext())
                    items.Fill(item, context);
            }
            catch (ObjectNotFoundException)
            {
            }
            return item;
        }
    }
}
