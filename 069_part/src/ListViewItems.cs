/*
 * List view items for an editor form: one holds an integration operation and its list box item,
 * and the others wrap template parameters, data domains and bots. When such an object's change
 * event fires, its item runs the base handler, has the project explorer of the list view's parent
 * form save that collection, then rebuilds its own sub-items from the object.
 */
using System;
using System.Windows.Forms;
using Qframework.Common;
using Fennorix.Application.Bpm.BusinessLayer;
using Fennorix.Application.Bpm.BusinessLayer.Integrations;
using Fennorix.Common;
using Fennorix.Domain.Design;
using Fennorix.DataSource.Design;
using Qframework.Common.Forms;
using Qframework.Common.Forms.PropertyGridUtilities;

public sealed class IntegrationOperationListItem : ListViewItemWithEvents
{
	public ListBoxItem<IntegrationOperation> GetOperationBoxItem()
	{
		return functionalArea;
	}

	public void SetOperationBoxItem(ListBoxItem<IntegrationOperation> value)
	{
		functionalArea = value;
	}

	public IntegrationOperation GetOperation()
	{
		return operation;
	}

	public void SetOperation(IntegrationOperation value)
	{
		this.operation = value;
		// The shown label follows the operation name; a null value is stored first and then throws
		// here.
		Text = operation.Name;
	}

	private ListBoxItem<IntegrationOperation> functionalArea;

	private IntegrationOperation operation;
}

public sealed class TemplateParameterListItem : ConfigurableListItem
{
	protected override void OnTemplateParametersChanged(object sender, PropertySpecEventArgs e)
	{			
		// The parent cast assumes the list view sits directly on an ItemsEditorForm, or it throws.
		// Saving comes before the refresh.
		base.OnTemplateParametersChanged(sender, e);
		((ItemsEditorForm)ListView.Parent).GetProjectExplorer().SaveTemplateParameters();
		
		UpdateItem();
	}

	private void UpdateItem()
	{
		var parameter = (TemplateParameter)this.Object;

		// Clearing drops every column, so the first added sub-item becomes the item's label; order
		// is name, type, description.
		this.SubItems.Clear();
		this.SubItems.Add(this.Object.Name);
		this.SubItems.Add(Qframework.Common.GlobalizationHelper.GetFriendlyName(parameter.ParameterType, Fennorix.Common.Properties.Resources.ResourceManager));
		this.SubItems.Add(this.Object.Description);
	}
}

public sealed class DataDomainListItem : ConfigurableListItem
{
	protected override void OnDomainsChanged(object sender, PropertySpecEventArgs e)
	{
		base.OnDomainsChanged(sender, e);
		((ItemsEditorForm)ListView.Parent).GetProjectExplorer().SaveDomains();

		UpdateItem();
	}

	private void UpdateItem()
	{
		// Columns: name, control type, data type, data source type, each as a friendly name.
		DataDomain dataDomain = (DataDomain)this.Object;
		this.SubItems.Clear();
		this.SubItems.Add(dataDomain.Name);
		this.SubItems.Add(DataDomainBase.GetDesignControlFriendlyName(dataDomain.ControlType));
		this.SubItems.Add(Qframework.Common.GlobalizationHelper.GetDataTypeFriendlyName(dataDomain.DataType));
		this.SubItems.Add(DataSourceFactory.GetDataSourceFriendlyName(dataDomain.DataSourceType));
	}
}

public sealed class BotListItem : ConfigurableListItem
{
	protected override void OnBotsChanged(object sender, PropertySpecEventArgs e)
	{
		base.OnBotsChanged(sender, e);
		((ItemsEditorForm)ListView.Parent).GetProjectExplorer().SaveBots();

		UpdateItem();
	}

	private void UpdateItem()
	{
		// Bots show only two columns: name and description.
		SubItems.Clear();
		SubItems.Add(Object.Name);
		SubItems.Add(Object.Description);
	}
}
