/*
 * Holds one panel tab for a view together with its form groups and the property lists grouped
 * under string keys.
 */
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

public class PanelTabViewModel
{
    public PanelTabModel PanelTabModel { get; set; }
    public List<FormGroupModel> Groups { get; set; }
    public Dictionary<string, List<PropertyModel>> Properties { get; set; } = new Dictionary<string, List<PropertyModel>>();

    public PanelTabViewModel()
    {

    }

    /// <summary>
    /// Properties is replaced by the argument, so passing null removes the empty dictionary set by
    /// default.
    /// </summary>
    public PanelTabViewModel(PanelTabModel panelTabModel, List<FormGroupModel> groups, Dictionary<string, List<PropertyModel>> properties)
    {
        PanelTabModel = panelTabModel;
        Groups = groups;
        Properties = properties;
    }
}
