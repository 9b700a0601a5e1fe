/*
 * Event data that carries a solution node, an optional template item type, and checked and enabled
 * flags that handlers can read and set through paired getter and setter methods; a sealed subtype
 * adds a Guid that is set after construction.
 */
using System;

public class SolutionNodeEventArgs : EventArgs
{
    private Fennorix.Application.Bpm.BusinessLayer.SolutionNode solutionNode;

    private Fennorix.Common.TemplateItemType templateItemType;

    private bool isChecked;

    /// <summary>
    /// Enabled starts true and checked starts false, so a handler only changes a flag it means to
    /// alter.
    /// </summary>
    private bool isEnabled = true;

    /// <summary>
    /// The template item type keeps its enum default here.
    /// </summary>
    public SolutionNodeEventArgs(Fennorix.Application.Bpm.BusinessLayer.SolutionNode node)
        => solutionNode = node;

    public SolutionNodeEventArgs(Fennorix.Application.Bpm.BusinessLayer.SolutionNode node, Fennorix.Common.TemplateItemType itemType)
    {
        solutionNode = node;
        templateItemType = itemType;
    }

    public bool IsEnabled()
        => isEnabled;

    public void IsEnabled(bool value)
        => isEnabled = value;

    public bool IsChecked()
        => isChecked;

    public void IsChecked(bool value)
        => isChecked = value;

    /// <summary>
    /// This reads the node's name, so constructing with a null node makes this call throw.
    /// </summary>
    public string GetSolutionName()
        => solutionNode.Name;

    public Fennorix.Application.Bpm.BusinessLayer.SolutionNode GetSolutionNode()
        => solutionNode;

    public Fennorix.Common.TemplateItemType GetTemplateItemType()
        => templateItemType;
}

public sealed class IdentifiedNodeEventArgs : SolutionNodeEventArgs
{
    /// <summary>
    /// The id stays Guid.Empty until Id(Guid) is called, because the constructor never sets it.
    /// </summary>
    private Guid id;

    public IdentifiedNodeEventArgs(Fennorix.Application.Bpm.BusinessLayer.SolutionNode node)
        : base(node)
    {
    }

    public Guid Id()
        => id;

    public void Id(Guid value)
        => id = value;
}
