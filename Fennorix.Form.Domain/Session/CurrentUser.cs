namespace Fennorix.Form.Domain.Session;

public class CurrentUser
{
    public Guid UserId { get; set; }
    public string? UserName { get; set; }
    public string? Email { get; set; }
}
