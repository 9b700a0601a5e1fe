/*
 * An about dialog that appends the session's tool version to its title and disposes its component
 * container along with the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Qframework.Client.Session;


sealed partial class AboutForm : Form
{
    private IContainer components;

    public AboutForm()
    {
        InitializeComponent();

        // Add version in the title
        String sToolVersion = ToolSession.ToolVersion;
        // This must follow InitializeComponent, which sets the base title being extended.
        this.Text = this.Text + " " + sToolVersion;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
