public sealed partial class FlowThreadsForm
{
    /// <summary>
    /// A parameterless constructor; FrmMain opens this form with the flow's arguments instead.
    /// </summary>
    public FlowThreadsForm()
    {
        InitializeComponent();
    }
}
