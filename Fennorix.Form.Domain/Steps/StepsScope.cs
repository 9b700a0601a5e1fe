namespace Fennorix.Form.Domain.Steps;

public class StepsScope
{
    public List<StepData> Steps { get; set; } = [];
}
