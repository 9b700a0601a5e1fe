using System.Linq;
using System.Reflection;
using Fennorix.Application.Bpm.BusinessLayer;
using Qframework.Common.Forms;
using Qframework.Common.Forms.PropertyGridUtilities;

/// <summary>
/// A row of the items editor's list: shows a package item and edits its properties in the property grid through its
/// property bag. A value set in the grid goes to the change handler of the item's kind, which writes it into the item.
/// </summary>
public class ConfigurableListItem : ListViewItemWithEvents
{
	private ProjectItem item;

	public ConfigurableListItem()
	{
		Properties.GetValue += (sender, e) => e.Value = item.GetType().GetProperty(e.Property.Id).GetValue(item);
		Properties.SetValue += Properties_SetValue;
	}

	/// <summary>The item's properties, as the property grid shows them.</summary>
	public PropertyBag Properties { get; } = new PropertyBag();

	/// <summary>The item the row shows; setting it fills the row and the property bag.</summary>
	public ProjectItem Object
	{
		get { return item; }
		set
		{
			item = value;
			Text = item.Name;
			SubItems.Add(item.Description);
			Properties.Properties.Clear();
			foreach (PropertyInfo property in item.GetType().GetProperties().Where(p => p.CanWrite && p.Name != nameof(ProjectItem.Id)))
				Properties.Properties.Add(new PropertySpec(property.Name, property.Name, property.PropertyType.AssemblyQualifiedName, item.GetType().Name, property.Name, null));
		}
	}

	public ProjectItem GetControlItem()
	{
		return item;
	}

	private void Properties_SetValue(object sender, PropertySpecEventArgs e)
	{
		if (item is TemplateParameter) OnTemplateParametersChanged(sender, e);
		else if (item is DataDomain) OnDomainsChanged(sender, e);
		else if (item is Bot) OnBotsChanged(sender, e);
		else OnPropertyValueChanged(sender, e);
	}

	private void Apply(PropertySpecEventArgs e)
	{
		item.GetType().GetProperty(e.Property.Id).SetValue(item, e.Value);
	}

	protected virtual void OnPropertyValueChanged(object sender, PropertySpecEventArgs e)
	{
		Apply(e);
	}

	protected virtual void OnTemplateParametersChanged(object sender, PropertySpecEventArgs e)
	{
		Apply(e);
	}

	protected virtual void OnDomainsChanged(object sender, PropertySpecEventArgs e)
	{
		Apply(e);
	}

	protected virtual void OnBotsChanged(object sender, PropertySpecEventArgs e)
	{
		Apply(e);
	}
}
