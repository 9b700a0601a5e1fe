using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Fennorix.Application.Bpm.BusinessLayer;
using Fennorix.Bpmn.Utils;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Client.SecurityServices;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Qframework.Client.Session;
using Qframework.Common.Forms;
using ExportStep = Fennorix.Export.Messages.Templates.TemplateStepMessage;
using ExportConnection = Fennorix.Export.Messages.Templates.TemplateStepConnectionMessage;

/// <summary>
/// The process designer's main window, open while the user's session is: the BPMN graph designer with its error
/// list and property list, the solution tree of the host's packages, and the steps toolbox and mini-map panes. A
/// template version opens from the tree (checked out) and is saved to and checked in on the host; a process is read
/// from and written to BPMN 2.0 XML files.
/// </summary>
internal sealed class FrmMain : Form
{
    private readonly Designer _designer = new Designer();
    private readonly ErrorList _errorList = new ErrorList();
    private readonly PropertyGridControl _properties = new PropertyGridControl();
    private readonly ToolboxDockContent _toolbox = new ToolboxDockContent();
    private readonly StamperPanel _stamper = new StamperPanel();
    private readonly ToolStripStatusLabel _sessionLabel = new ToolStripStatusLabel();
    private readonly TreeView _solutionTree = new TreeView();
    /// <summary>
    /// Names the export and image files until a version is opened or BPMN is imported.
    /// </summary>
    private string _processName = "Process";
    /// <summary>
    /// Null until a version is opened; saving and checking in do nothing then.
    /// </summary>
    private SolutionVersion _version;

    public FrmMain()
    {
        InitializeComponent();
        Text = Application.ProductName;
        _sessionLabel.Text = ToolSession.Session.UserName + " (" + ToolSession.Dispatcher.ServerName + ":" + ToolSession.Dispatcher.Port + ")";
        _designer.Initialize(_toolbox.GetToolbox(), _properties, _stamper.GetStamper(), _errorList);
        _designer.IsBpmn = true;
        // The step classes load after Initialize has given the designer its toolbox.
        _designer.LoadStepsClasses(GetStepClasses(true));
        _designer.LoadStepsInToolbox();
        _designer.EditingInnerShapes += Designer_EditingInnerShapes;
        // Only version nodes open. Package and template nodes give null here, and OpenVersion
        // returns at once.
        _solutionTree.NodeMouseDoubleClick += (s, e) => OpenVersion(e.Node.Tag as SolutionVersion);
        LoadSolution();
    }

    /// <summary>The solution tree: the packages, templates and versions of the host.</summary>
    private void LoadSolution()
    {
        _solutionTree.Nodes.Clear();
        AddNodes(_solutionTree.Nodes, Solution.Load().PackageList);
        _solutionTree.ExpandAll();
    }

    private static void AddNodes(TreeNodeCollection nodes, List<SolutionNode> items)
    {
        foreach (SolutionNode item in items)
        {
            // A star marks any item that is not checked in.
            TreeNode node = nodes.Add(item.Name + (item.CheckoutStatus == CheckoutStatus.CheckedIn ? "" : " *"));
            node.Tag = item;
            AddNodes(node.Nodes, item.Subitems);
        }
    }

    /// <summary>Checks the version out and opens its working copy in the designer.</summary>
    private void OpenVersion(SolutionVersion version)
    {
        if (version == null) return;
        _designer.TemplateToGraph(version.Open());
        _designer.LoadStepsInPropertyGrid();
        // Clears the history after loading, so undo cannot step back past the opened version.
        _designer.ClearHistory();
        // Set only after the graph has loaded. If Open or TemplateToGraph throws, the previously
        // opened version stays the target of save and check-in.
        _version = version;
        _processName = version.Name;
        Text = Application.ProductName + " - " + version.Name;
    }

    private void SaveVersion_Click(object sender, EventArgs e)
    {
        _version?.Save(_designer.GraphToTemplate(true));
    }

    private void CheckInVersion_Click(object sender, EventArgs e)
    {
        if (_version == null) return;
        // Saved first, so the check-in carries the graph as it is in the designer.
        _version.Save(_designer.GraphToTemplate(true));
        _version.CheckIn();
        // Reloaded so the tree drops the star of the version just checked in.
        LoadSolution();
    }

    /// <summary>A sub-process's graph opens in a designer of its own; OK puts the edited graph back into it.</summary>
    private void Designer_EditingInnerShapes(object sender, Qframework.Common.EventArgs<Fennorix.Windows.Controls.GraphDesign.Interfaces.IShapeContainer> e)
    {
        using (var form = new Form { Text = ((Fennorix.Windows.Controls.GraphDesign.Shape)e.Value).Text, ClientSize = new Size(760, 520), StartPosition = FormStartPosition.CenterParent })
        using (var toolbox = new Toolbox { Dock = DockStyle.Left, Width = 200 })
        using (var errors = new ErrorList { Dock = DockStyle.Bottom, Height = 110 })
        {
            var inner = new Designer { Dock = DockStyle.Fill };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Docking runs from the last-added control: ok and errors take the bottom, toolbox
            // takes the left, and inner fills the rest.
            form.Controls.AddRange(new Control[] { inner, toolbox, errors, ok });
            inner.Initialize(toolbox, new PropertyGridControl(), new Fennorix.Windows.Controls.GraphDesign.UI.Stamper(), errors);
            inner.IsBpmn = true;
            inner.LoadStepsClasses(GetStepClasses(true));
            inner.LoadStepsInToolbox();
            inner.LoadInnerSteps(e.Value);
            // Cancel or the close box drops the edits, and the container keeps its earlier
            // content.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                inner.UpdateContainerContent(e.Value, true);
                // Redraws the outer graph with the container's new content.
                _designer.Refresh();
            }
        }
    }

    /// <summary>Ends the program's session, e.g. once the server reports it expired.</summary>
    public void ForceLogout()
    {
        Close();
    }

    /// <summary>The BPMN step classes: the shapes of the designer's assembly, by their step keys.</summary>
    private static List<TemplateStepClassResponse.TemplateClass> GetStepClasses(bool isBpmn)
    {
        // Only types whose namespace starts with Fennorix.Bpmn.Design, sub-namespaces included,
        // and whose step key is not Guid.Empty.
        return typeof(StepDesignBase).Assembly.GetTypes()
            .Where(t => t.Namespace != null && t.Namespace.StartsWith("Fennorix.Bpmn.Design") && StepsManager.GetStepKey(t) != Guid.Empty)
            .Select(t => new TemplateStepClassResponse.TemplateClass { TemplateStepClassId = StepsManager.GetStepKey(t), DesignTypeName = t.FullName, AssemblyName = t.Assembly.GetName().Name })
            .ToList();
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // The panes float beside the main window (DockPanelSuite serves no theme for a dock panel here).
        ShowPane(_toolbox, new Rectangle(Right + 4, Top, 240, 440));
        // The stamper sits under the toolbox. The toolbox spans Top to Top + 440, so the stamper
        // starts 8 pixels below it. Both panes sit 4 pixels right of the window.
        ShowPane(_stamper, new Rectangle(Right + 4, Top + 448, 240, 200));
    }

    private void ShowPane(Form pane, Rectangle bounds)
    {
        // As owned windows, the panes stay above the main window and close with it.
        pane.Owner = this;
        // Manual, so that Show keeps the location set in Bounds.
        pane.StartPosition = FormStartPosition.Manual;
        pane.Bounds = bounds;
        pane.Show();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        base.OnFormClosed(e);
        SessionActions.LogOffUser();
    }

    private void Validate_Click(object sender, EventArgs e)
    {
        _designer.ValidateGraph();
        _designer.LoadErrorList();
    }

    private void ImportBpmn_Click(object sender, EventArgs e)
    {
        using (var dialog = new OpenFileDialog { Filter = "BPMN (*.bpmn)|*.bpmn|XML (*.xml)|*.xml" })
        {
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            PackageMessage package = BpmnXmlHelper.BpmnXmlToTemplate(XDocument.Load(dialog.FileName));
            _processName = package.Name;
            // Only the first sub-package of the imported file goes into the designer.
            _designer.TemplateToGraph(ToVersion(package.SubPackages[0]));
            _designer.LoadStepsInPropertyGrid();
            _designer.ClearHistory();
        }
    }

    private void ExportBpmn_Click(object sender, EventArgs e)
    {
        using (var dialog = new SaveFileDialog { Filter = "BPMN (*.bpmn)|*.bpmn", FileName = _processName + ".bpmn" })
        {
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            // GetStepClasses is passed as a method, for the helper to call with its own flag.
            BpmnXmlHelper.TemplateVersionToBpmnXml(ToPackage(_designer.GraphToTemplate(true)), GetStepClasses).Save(dialog.FileName);
        }
    }

    private void SaveImage_Click(object sender, EventArgs e)
    {
        using (var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png", FileName = _processName + ".png" })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK) _designer.SaveImage(dialog.FileName);
        }
    }

    private void Print_Click(object sender, EventArgs e)
    {
        using (var dialog = new PrintDialog { Document = _designer.GetGraphPrinter(false) })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK) dialog.Document.Print();
        }
    }

    /// <summary>The designer's version as a template export: its graph with every XML as text.</summary>
    private PackageMessage ToPackage(TemplateVersionRequestResponse version)
    {
        // Each export gets a fresh Id. Every XML document of the graph goes out as its OuterXml
        // text.
        return new PackageMessage
        {
            Id = Guid.NewGuid(),
            Name = _processName,
            PackageType = PackageType.Version,
            IsBpmn = true,
            Graph = new GraphMessage
            {
                GraphicConfigurationXml = version.GraphicConfigurationXml.OuterXml,
                Steps = version.Steps.Select(s => new ExportStep
                {
                    Id = s.Id,
                    Name = s.Name,
                    Description = s.Description,
                    TemplateStepClassId = s.TemplateStepClassId,
                    ParentTemplateStepId = s.ParentTemplateStepId ?? Guid.Empty,
                    ConfigurationXml = s.ConfigurationXml.OuterXml,
                    GraphicConfigurationXml = s.GraphicConfigurationXml.OuterXml,
                    ResponsesXml = s.ResponsesXml.OuterXml
                }).ToList(),
                Connections = version.Connections.Select(c => new ExportConnection
                {
                    Id = c.Id,
                    Description = c.Name,
                    FromTemplateStepId = c.FromTemplateStepId,
                    FromTemplateStepConnectorId = c.FromTemplateStepConnectorId,
                    ToTemplateStepId = c.ToTemplateStepId,
                    ToTemplateStepConnectorId = c.ToTemplateStepConnectorId,
                    IsAssociation = c.IsAssociation,
                    GraphicConfigurationXml = c.GraphicConfigurationXml.OuterXml
                }).ToList()
            }
        };
    }

    /// <summary>An imported template as the designer's version.</summary>
    private static TemplateVersionRequestResponse ToVersion(PackageMessage template)
    {
        // Empty XML text gives an empty document rather than a load error; see Xml.
        var version = new TemplateVersionRequestResponse { IsBpmn = true, GraphicConfigurationXml = Xml(template.Graph.GraphicConfigurationXml) };
        // A null parent is exported as Guid.Empty and read back here as null, so top-level steps
        // keep a null parent across an export and import.
        version.Steps.AddRange(template.Graph.Steps.Select(s => new Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage
        {
            Id = s.Id,
            Name = s.Name,
            Description = s.Description,
            TemplateStepClassId = s.TemplateStepClassId,
            ParentTemplateStepId = s.ParentTemplateStepId == Guid.Empty ? (Guid?)null : s.ParentTemplateStepId,
            ConfigurationXml = Xml(s.ConfigurationXml),
            GraphicConfigurationXml = Xml(s.GraphicConfigurationXml),
            ResponsesXml = Xml(s.ResponsesXml)
        }));
        // A connection's Name is exported as Description and read back into Name.
        version.Connections.AddRange(template.Graph.Connections.Select(c => new Fennorix.BusinessLayer.Messages.Templates.Actions.TemplateStepConnectionMessage
        {
            Id = c.Id,
            Name = c.Description,
            FromTemplateStepId = c.FromTemplateStepId,
            FromTemplateStepConnectorId = c.FromTemplateStepConnectorId,
            ToTemplateStepId = c.ToTemplateStepId,
            ToTemplateStepConnectorId = c.ToTemplateStepConnectorId,
            IsAssociation = c.IsAssociation,
            GraphicConfigurationXml = Xml(c.GraphicConfigurationXml)
        }));
        return version;
    }

    private static XmlDocument Xml(string text)
    {
        var doc = new XmlDocument();
        // Null or empty text leaves the document without a root. Its OuterXml is then empty text,
        // which loads back the same way.
        if (!string.IsNullOrEmpty(text)) doc.LoadXml(text);
        return doc;
    }

    /// <summary>
    /// Docking is laid out from the last-added control to the first. The menu, status strip, error
    /// list, properties and tree therefore take their edges before the designer, added first, fills
    /// what is left.
    /// </summary>
    private void InitializeComponent()
    {
        var menu = new MenuStrip();
        var file = new ToolStripMenuItem("&File");
        file.DropDownItems.Add(new ToolStripMenuItem("&Save version", null, SaveVersion_Click, Keys.Control | Keys.S));
        file.DropDownItems.Add(new ToolStripMenuItem("Check &in version", null, CheckInVersion_Click));
        file.DropDownItems.Add(new ToolStripMenuItem("&Refresh solution", null, (s, e) => LoadSolution()));
        file.DropDownItems.Add(new ToolStripSeparator());
        file.DropDownItems.Add(new ToolStripMenuItem("&Import BPMN...", null, ImportBpmn_Click));
        file.DropDownItems.Add(new ToolStripMenuItem("&Export BPMN...", null, ExportBpmn_Click));
        file.DropDownItems.Add(new ToolStripMenuItem("Save &image...", null, SaveImage_Click));
        file.DropDownItems.Add(new ToolStripMenuItem("&Print...", null, Print_Click));
        file.DropDownItems.Add(new ToolStripSeparator());
        file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));
        var edit = new ToolStripMenuItem("&Edit");
        edit.DropDownItems.Add(new ToolStripMenuItem("&Undo", null, (s, e) => _designer.Undo(), Keys.Control | Keys.Z));
        edit.DropDownItems.Add(new ToolStripMenuItem("&Redo", null, (s, e) => _designer.Redo(), Keys.Control | Keys.Y));
        edit.DropDownItems.Add(new ToolStripSeparator());
        edit.DropDownItems.Add(new ToolStripMenuItem("Cu&t", null, (s, e) => _designer.Cut()));
        edit.DropDownItems.Add(new ToolStripMenuItem("&Copy", null, (s, e) => _designer.Copy()));
        edit.DropDownItems.Add(new ToolStripMenuItem("&Paste", null, (s, e) => _designer.Paste()));
        edit.DropDownItems.Add(new ToolStripMenuItem("&Delete", null, (s, e) => _designer.Delete()));
        edit.DropDownItems.Add(new ToolStripMenuItem("Select &all", null, (s, e) => _designer.SelectAll()));
        var process = new ToolStripMenuItem("&Process");
        process.DropDownItems.Add(new ToolStripMenuItem("&Validate", null, Validate_Click, Keys.F6));
        menu.Items.AddRange(new ToolStripItem[] { file, edit, process });

        var status = new StatusStrip();
        status.Items.Add(_sessionLabel);
        _designer.Dock = DockStyle.Fill;
        _errorList.Dock = DockStyle.Bottom;
        _errorList.Height = 130;
        _properties.Dock = DockStyle.Right;
        _properties.Width = 240;
        _solutionTree.Dock = DockStyle.Left;
        _solutionTree.Width = 200;
        Controls.Add(_designer);
        Controls.Add(_solutionTree);
        Controls.Add(_properties);
        Controls.Add(_errorList);
        Controls.Add(status);
        Controls.Add(menu);
        MainMenuStrip = menu;
        ClientSize = new Size(980, 640);
        StartPosition = FormStartPosition.Manual;
        Location = new Point(0, 0);
    }
}
