using System;
using Fennorix.ComponentIntegration;
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.Common;
using Qframework.Common.Forms;

/// <summary>
/// List view item to display an Integration Argument
/// </summary>
public sealed class ArgumentListItem : ListViewItemWithEvents
{
	private Guid itemId;
	private IIntegrationArgument argument;
	private IIntegrationCall call;

	/// <summary>
	/// Create a new item associated to an Integration Call
	/// </summary>
	public ArgumentListItem(IIntegrationCall call, Guid id)
	{
		this.itemId = id;
		this.call = call;
		this.Text = this.call.MemberName;
	}

	/// <summary>
	/// Create a new item to display an Integration Argument
	/// </summary>
	public ArgumentListItem(bool showName, IIntegrationArgument selectedArgument, Guid id) : this
		(
			selectedArgument.IntegrationCall,
			id
		)
	{
		this.argument = selectedArgument;
		// The call name is set by the chained constructor first, so blanking it here leaves only
		// the argument columns.
		if(showName == false)
		{
			this.Text = string.Empty;
		}

		// SubItems 1 to 4 must already exist when this runs; the base class must create them, or
		// these indexers throw.
		this.SubItems[1].Text = selectedArgument.DisplayName;
		this.SubItems[2].Text = selectedArgument.DataType == null ?
			string.Empty : selectedArgument.DataType.ToString();
		this.SubItems[3].Text = GlobalizationHelper.GetFriendlyName(selectedArgument.ArgumentDirection, LocalizedStrings.GetResourceManager());
		this.SubItems[4].Text = selectedArgument.Parameter == null ?
			string.Empty : this.argument.Parameter.Name;
	}

	/// <summary>
	/// Returns the parent integration call
	/// </summary>
	public IIntegrationCall GetCall()
	{
		return this.call;
	}

	/// <summary>
	/// Returns the integration argument associated with this item
	/// or null
	/// </summary>
	public IIntegrationArgument GetArgument()
	{
		return this.argument;
	}

	/// <summary>
	/// Returns the parameter that the argument is linked against
	/// </summary>
	public IntegrationParameter GetParameter()
	{
		// Throws if the item was made with the call-only constructor, since the argument is then
		// null.
		return this.argument.Parameter;
	}

	/// <summary>
	/// Set the parameter that the argument is linked against
	/// </summary>
	public void SetParameter(IntegrationParameter parameter)
	{
		// Writes through to the shared argument object, so the link changes for every holder of
		// that argument, not only this row.
		this.argument.Parameter = parameter;
		// Keep this in step with the constructor so a null parameter shows blank in column 4
		// rather than throwing.
		this.SubItems[4].Text = parameter == null ?
			string.Empty : parameter.Name;
	}

	/// <summary>
	/// Returns the unique identifier of this item
	/// </summary>
	public Guid GetItemId()
	{
		return this.itemId;
	}
}
