namespace Fennorix.Form.ApplicationContracts.Session.OutputDtos;

public class CurrentUserOutputDto
{
    public Guid UserId { get; set; }
    public string? UserName { get; set; }
    public string? Email { get; set; }
}
