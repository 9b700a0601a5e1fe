using System;
using System.ComponentModel;
using ExpressSetup;

/// <summary>
/// The wizard's walk: the licence must be accepted and a site named before going on; the progress
/// page sets the site up in the background (the first option creates or reconfigures it, the
/// second assigns its application pool) and the finish page shows what happened.
/// </summary>
public sealed partial class SetupForm
{
    private void wizard_PageChanged(object sender, EventArgs e)
    {
        // Next is also set on entering a page, because the checkbox and text box handlers only
        // fire when their value changes.
        if (wizard.SelectedPage == licensePage)
            wizard.NextEnabled = acceptCheckBox.Checked;
        else if (wizard.SelectedPage == settingsPage)
            wizard.NextEnabled = settingsTextBox.Text.Trim().Length > 0;
        else if (wizard.SelectedPage == progressPage)
        {
            // The progress page cannot be left while the worker runs; RunWorkerAsync throws if the
            // worker is already busy.
            wizard.BackEnabled = wizard.NextEnabled = wizard.CancelEnabled = false;
            // Inputs are copied here, on the UI thread, so the worker never reads controls.
            siteName = settingsTextBox.Text.Trim();
            firstOptionSelected = firstOptionCheckBox.Checked;
            secondOptionSelected = secondOptionCheckBox.Checked;
            backgroundWorker.RunWorkerAsync();
        }
        else if (wizard.SelectedPage == finishPage)
        {
            wizard.BackEnabled = false;
            finishTextBox.Text = setupLog.ToString();
        }
    }

    private void acceptCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        wizard.NextEnabled = acceptCheckBox.Checked;
    }

    private void settingsTextBox_TextChanged(object sender, EventArgs e)
    {
        wizard.NextEnabled = settingsTextBox.Text.Trim().Length > 0;
    }

    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        setupFailed = false;
        setupLog.Clear();
        sitePath = IisHelper.GetInstallDirectory();
        // An empty install directory falls back to the web root path.
        if (sitePath.Length == 0)
            sitePath = IisHelper.FindWebRootPath();
        try
        {
            if (firstOptionSelected)
            {
                if (IisHelper.SiteExists(siteName))
                {
                    IisHelper.ConfigureVirtualDirectory(siteName);
                }
                else
                {
                    string error = IisHelper.CreateSite(siteName, sitePath);
                    // An empty error string means the site was created.
                    setupFailed = error.Length > 0;
                    setupLog.AppendLine(error);
                }
            }
            // Progress reaches 50 even when the first option is off.
            backgroundWorker.ReportProgress(50);
            if (secondOptionSelected)
                IisHelper.AssignAppPool(siteName);
            backgroundWorker.ReportProgress(100);
        }
        catch (Exception ex)
        {
            // Any exception marks the setup failed and adds its message to the log shown on the
            // finish page.
            setupFailed = true;
            setupLog.AppendLine(ex.Message);
        }
    }

    private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        progressBar.Value = e.ProgressPercentage;
    }

    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // RunWorkerCompleted runs on the UI thread, so the page can be switched here.
        wizard.SelectedPage = finishPage;
    }
}
