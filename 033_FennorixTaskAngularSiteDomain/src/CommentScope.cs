/// <summary>
/// Holds three comment flags, AllowAddition, ViewCommentHistory and Required, each false unless
/// set.
/// </summary>
public class CommentScope
{
    public bool AllowAddition { get; set; }
    public bool ViewCommentHistory { get; set; }
    public bool Required { get; set; }
}
