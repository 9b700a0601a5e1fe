/*
 * Registers a Windows event log source during setup, naming it from the "ToolName" install
 * parameter. Each install phase sets that name on a nested EventLogInstaller before the base
 * Installer runs its child installers.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;

namespace Fennorix.Installers.CustomActions.Tools
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling discover and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class EventSourceInstaller : Installer
    {
        private System.Diagnostics.EventLogInstaller eventLogInstaller;

        public EventSourceInstaller()
        {
            eventLogInstaller = new System.Diagnostics.EventLogInstaller();
            // Being a child installer makes every base phase call run it.
            this.Installers.Add(eventLogInstaller);
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The name is read here, not in the constructor, because Context parameters exist only
            // once a phase runs.
            SetToolName();
            base.Install(stateSaver);
        }

        public override void Commit(System.Collections.IDictionary savedState)
        {
            SetToolName();
            base.Commit(savedState);
        }

        public override void Rollback(System.Collections.IDictionary savedState)
        {
            SetToolName();
            base.Rollback(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            SetToolName();
            base.Uninstall(savedState);
        }

        private void SetToolName()
        {
            // A missing or empty parameter falls through to the fixed default name.
            if (!String.IsNullOrEmpty(Context.Parameters["ToolName"]))
            {
                eventLogInstaller.Source = Context.Parameters["ToolName"];
            }
            else
            {
                eventLogInstaller.Source = "Q-flow";
            }
        }
    }
}
