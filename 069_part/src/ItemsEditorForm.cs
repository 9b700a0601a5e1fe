using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fennorix.Application.Bpm.BusinessLayer;

/// <summary>
/// The items editor: the template parameters, data domains, bots and worklets of a checked-out package in one list, the
/// selected one in the property grid beside it. Its rows save their changes through the editor's project explorer and
/// worklet store.
/// </summary>
public class ItemsEditorForm : Form
{
	private readonly ProjectExplorer projectExplorer;
	private readonly WorkletStore workletStore;
	private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
	private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 280 };

	public ItemsEditorForm(ProjectExplorer projectExplorer, WorkletStore workletStore)
	{
		this.projectExplorer = projectExplorer;
		this.workletStore = workletStore;
		list.Columns.Add("Name", 160);
		list.Columns.Add("Description", 240);
		Add(projectExplorer.TemplateParameters, () => new TemplateParameterListItem());
		Add(projectExplorer.Domains, () => new DataDomainListItem());
		Add(projectExplorer.Bots, () => new BotListItem());
		Add(workletStore.Worklets, () => new WorkletListViewItem());
		list.SelectedIndexChanged += (sender, e) => grid.SelectedObject = list.SelectedItems.Count == 0 ? null : ((ConfigurableListItem)list.SelectedItems[0]).Properties;
		Controls.Add(list);
		Controls.Add(grid);
		ClientSize = new System.Drawing.Size(720, 400);
	}

	private void Add<T>(List<T> items, Func<ConfigurableListItem> newRow) where T : ProjectItem
	{
		foreach (T item in items)
		{
			ConfigurableListItem row = newRow();
			row.Object = item;
			list.Items.Add(row);
		}
	}

	public ProjectExplorer GetProjectExplorer()
	{
		return projectExplorer;
	}

	public WorkletStore GetWorkletStore()
	{
		return workletStore;
	}
}
