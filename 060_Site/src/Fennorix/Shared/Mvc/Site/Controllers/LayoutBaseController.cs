namespace Fennorix.Shared.Mvc.Site.Controllers
{
  using System;
  using System.IO;
  using System.Web.Mvc;

  using Fennorix.Mvc.SessionManagement;

  using Qframework.Web.Mvc.SessionManagement;
  using System.Text.RegularExpressions;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Threading;

  /// <summary>
  /// Base controller for layout related actions.
  /// </summary>
  /// <typeparam name="T">
  /// The type of the session manager.
  /// </typeparam>
  /// <typeparam name="U">
  /// The type of the session.
  /// </typeparam>
  public abstract class LayoutBaseController<T, U> : Controller
    where T : FennorixSessionBaseManager<U>
    where U : FennorixSessionBase
  {
    /// <summary>
    /// The session manager.
    /// </summary>
    private T sessionManager;

    /// <summary>
    /// Gets or sets the session manager.
    /// </summary>
    /// <value>
    /// The session manager.
    /// </value>
    protected T SessionManager
    {
      get
      {
        return this.sessionManager;
      }

      set
      {
        this.sessionManager = value;
      }
    }

    /// <summary>
    /// Return the FileResult of image generated from logged user's name
    /// </summary>
    /// <returns></returns>
    public ActionResult GetCircleWithUserNameInitials()
    {
      var userName = this.SessionManager.SessionInformation.UserName;
      // Collapsing whitespace runs and trimming stops Split from yielding empty entries between or
      // around words. An empty name still yields one empty entry, which the length check below
      // skips.
      userName = Regex.Replace(userName, @"\s+", @" ").Trim();
      var userNameSplit = userName.Split(' ');

      var initials = String.Empty;
      // Only the first two words count. For example, "anna maria lopez" gives "am", which is drawn
      // as "AM".
      for (var i = 0; i < userNameSplit.Length && i < 2; i++)
      {
        if (userNameSplit[i].Length > 0)
        {
          initials += userNameSplit[i][0].ToString();
        }
      }


      // draw a new Bitmap
      using (var bitmap = new Bitmap(192, 192))
      {
        // Define a graphics interface from the original bitmap
        using (var graphics = Graphics.FromImage(bitmap))
        {
          // With both alignments centred, the point passed to DrawString is the centre of the
          // text, not its top-left corner.
          var sf = new StringFormat();
          sf.Alignment = StringAlignment.Center;
          sf.LineAlignment = StringAlignment.Center;

          // texte font
          var fontText = new Font("Arial", userNameSplit.Length == 1 ? 100 : 90, FontStyle.Bold, GraphicsUnit.Pixel);

          // texte Brush
          var brushText = new SolidBrush(Color.WhiteSmoke);

          // fill background with transparent color
          graphics.Clear(Color.Transparent);

          graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
          graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

          // A single-word name gives one letter, drawn at 100 px instead of 90 px.
          graphics.DrawString(initials.ToUpper(), fontText, brushText, 100, 100, sf);
          graphics.Flush();
        }
        // Save as PNG
        using (MemoryStream memoryStream = new MemoryStream())
        {
          // PNG keeps the transparent background from Clear. ToArray copies the bytes, so the
          // stream can be disposed before the result is sent.
          bitmap.Save(memoryStream, ImageFormat.Png);
          return this.File(memoryStream.ToArray(), "image/png");
        }
      }
    }

    #region Protected methods 

    /// <summary>
    /// Adds an additional reference (usually the CacellationToken given by parent task or yourself) and 
    /// <see cref="HttpResponseBase.ClientDisconnectedToken"/> to an existing CancellationToken.
    /// </summary>
    /// <param name="cancellationToken">The Task cancellation token or a self created one.</param>
    /// <returns>
    /// A combined token that cancels if "<see cref="HttpResponseBase.ClientDisconnectedToken"/> OR <paramref name="cancellationToken"/> 
    /// gets cancelled.
    /// </returns>
    protected CancellationToken LinkCancellationAndDisconnectedToken(CancellationToken cancellationToken)
    {
      var abortToken = base.Response.ClientDisconnectedToken;
      // The returned token cancels when either the given token or the client disconnect token
      // cancels. An input that is already cancelled gives an already cancelled token.
      var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, abortToken);
      return linkedTokenSource.Token;
    }

    #endregion
  }
}
