/*
 * The application's entry point. It enables visual styles, may override the UI culture from app
 * settings, and installs a handler for unhandled UI-thread exceptions. It then runs the main form
 * only if the user logs on. The handler shows a warning or an error depending on the exception
 * type.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using Fennorix.Application.Bpa;
using Fennorix.Client.SecurityServices;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Forms;


/// <summary>
/// Main program
/// </summary>
static class Program
{
    private static FrmMain mainForm;
    
    /// <summary>
    /// Main application method
    /// </summary>
    [STAThread]
    static void Main()
    {

        Application.EnableVisualStyles ();
        Application.SetCompatibleTextRenderingDefault (false);

        // Change UI culture if expected
        if (Convert.ToBoolean(ConfigurationManager.AppSettings["forceRegionalLanguage"]))
        {
            // When forceRegionalLanguage is true, UI text follows the regional formatting culture.
            // A missing setting converts to false.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        // Forces UI language with forced language value
        if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["forceUiLanguage"]))
        {
            // This runs after the regional override, so a forceUiLanguage value takes precedence.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ConfigurationManager.AppSettings["forceUiLanguage"]);
        }

        MessageBoxHelper.MessageBoxCaption = AppResources.GetStringResource27();

        Application.ThreadException += Application_ThreadException;

        FormHelpProvider.Initialize (@".\Help\Q-Flow_User_Manual_6_1_en-US.chm");

        // If logon fails, Main returns without ever creating or running a form.
        if(SessionActions.LogOnUser("BPA"))
        {   
            mainForm = new FrmMain ();
            Application.Run(mainForm);
        }

    }
    
    private static void Application_ThreadException (object sender, ThreadExceptionEventArgs e)
    {
        if (e.Exception is FunctionalException)
        {
            MessageBoxHelper.ShowWarning (e.Exception.Message);

            // mainForm stays null until logon succeeds, so a logout is forced only once the form
            // exists.
            if (e.Exception is SessionExpiredException && mainForm != null)
            {
                mainForm.ForceLogout();
            }
        }
        else if (e.Exception is TechnicalException)
        {
            MessageBoxHelper.ShowError (AppResources.GetStringResource33());
        }
        else
        {
            // Only unexpected exceptions are traced; functional and technical ones just show a
            // message.
            Tracer.Instance.Trace (AppResources.GetStringResource39(), e.Exception);
            MessageBoxHelper.ShowError (AppResources.GetStringResource39());
        }
    }

}
