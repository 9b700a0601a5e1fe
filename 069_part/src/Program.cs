using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Fennorix.Client.SecurityServices;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Forms;

/// <summary>
/// The process designer's start: the user logs on to the back-end host as the BPA does, then the main window opens.
/// </summary>
static class Program
{
    private static FrmMain mainForm;

    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // A missing setting reads as null, which converts to false.
        if (Convert.ToBoolean(ConfigurationManager.AppSettings["forceRegionalLanguage"]))
        {
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        // Applied after forceRegionalLanguage, so a named UI language wins over the regional one.
        if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["forceUiLanguage"]))
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ConfigurationManager.AppSettings["forceUiLanguage"]);
        }

        MessageBoxHelper.MessageBoxCaption = Application.ProductName;
        // Attached before logon and the main window, so both report their errors through this
        // handler.
        Application.ThreadException += Application_ThreadException;
        if (SessionActions.LogOnUser("BPM"))
        {
            // Kept so that the exception handler can force a logout.
            mainForm = new FrmMain();
            Application.Run(mainForm);
        }
    }

    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        if (e.Exception is FunctionalException)
        {
            MessageBoxHelper.ShowWarning(e.Exception.Message);
            // mainForm is still null while logon runs, so an expiry at that point only shows the
            // warning.
            if (e.Exception is SessionExpiredException && mainForm != null)
            {
                mainForm.ForceLogout();
            }
        }
        else
        {
            Tracer.Instance.Trace(e.Exception.Message, e.Exception);
            MessageBoxHelper.ShowError(e.Exception.Message);
        }
    }
}
