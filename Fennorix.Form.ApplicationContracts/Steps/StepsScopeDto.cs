namespace Fennorix.Form.ApplicationContracts.Steps;

public class StepsScopeDto
{
    public List<StepDataDto> Steps { get; set; } = [];
}
