using System;
using System.Diagnostics;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// Rows the tests need that no portal operation makes yet (templates, flows), written with psql
    /// into the database the README creates.
    /// </summary>
    public static class Database
    {
        public const string TenantId = "8f1c2d3e-0000-4000-8000-000000000001";
        public const string AdministratorId = "8f1c2d3e-0000-4000-8000-000000000002";
        public const string RootPackageId = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        /// <summary>
        /// A template in the root package, named as given, with its production version and a flow
        /// of that version whose task waits for the administrator; the task's step is a user task of the
        /// version that offers the given responses.
        /// </summary>
        public static (string Template, string Version, string Flow, string Step, string StepTo) AddTemplateWithATask(string templateName, string taskName, params string[] responses)
        {
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString(), flow = Guid.NewGuid().ToString(), step = Guid.NewGuid().ToString(), stepTo = Guid.NewGuid().ToString(), templateStep = Guid.NewGuid().ToString();
            string configuration = "<UserTaskConfiguration><FinalResponses>" + string.Concat(System.Linq.Enumerable.Select(responses, r => "<string>" + r + "</string>")) + "</FinalResponses></UserTaskConfiguration>";
            Run($@"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES
                     ('{template}', '{TenantId}', '{RootPackageId}', 'Template', '{templateName}'),
                     ('{version}', '{TenantId}', '{template}', 'Version', 'V1');
                   INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}');
                   INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);
                   INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow}', '{TenantId}', '{version}', 'A flow', 0, '{AdministratorId}');
                   INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{step}', '{flow}', '{templateStep}', '{taskName}', 0);
                   INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{stepTo}', '{step}', '{flow}', '{AdministratorId}', 0);
                   INSERT INTO template_step (id, tenant_id, version_id, step_class_id, name, configuration) VALUES
                     ('{templateStep}', '{TenantId}', '{version}', '636d110f-0277-4cbb-9d81-d4ee38c9873d', '{taskName}', '{configuration}');");
            return (template, version, flow, step, stepTo);
        }

        /// <summary>
        /// A data domain of the root package whose list source holds the given keys and texts.
        /// </summary>
        public static string AddListDomain(string name, params (string Key, string Value)[] items)
        {
            string domain = Guid.NewGuid().ToString();
            string records = string.Concat(System.Linq.Enumerable.Select(items, i => $"<Record><Value>{i.Value}</Value><Key>{i.Key}</Key></Record>"));
            Run($@"INSERT INTO data_domain (id, tenant_id, package_id, name, data_type, domain_type, data_source_type, data_source_configuration) VALUES
                     ('{domain}', '{TenantId}', '{RootPackageId}', '{name}', 'System.String', 'ComboBox', 'List', '<Configuration><Crumbs /><Plugin /><RecordType>{records}</RecordType></Configuration>');");
            return domain;
        }

        /// <summary>
        /// A chart item on the seed's home dashboard; returns the chart's id.
        /// </summary>
        public static string AddChartToTheHomeDashboard()
        {
            string chart = Guid.NewGuid().ToString();
            Run($@"INSERT INTO template_custom_dashboard_item (id, tenant_id, dashboard_id, item_type, item_id, position_x, position_y, width, height)
                   VALUES ('{Guid.NewGuid()}', '{TenantId}', '00000000-0000-0000-0000-000000000001', 1, '{chart}', 0, 0, 6, 4);");
            return chart;
        }

        /// <summary>
        /// A data item of the version, named as given, holding the value in the flow.
        /// </summary>
        public static void AddDataItem(string version, string flow, string name, string value)
        {
            string data = Guid.NewGuid().ToString();
            Run($@"INSERT INTO template_data (id, tenant_id, package_id, name) VALUES ('{data}', '{TenantId}', '{version}', '{name}');
                   INSERT INTO flow_data (flow_id, template_data_id, position, value) VALUES ('{flow}', '{data}', 0, '{value}');");
        }

        private static void Run(string sql)
        {
            var start = new ProcessStartInfo("psql", "-h 127.0.0.1 -U fennorix -d fennorix -v ON_ERROR_STOP=1 -q")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["PGPASSWORD"] = "fennorix";
            using (var psql = Process.Start(start))
            {
                psql.StandardInput.Write(sql);
                psql.StandardInput.Close();
                string error = psql.StandardError.ReadToEnd();
                psql.WaitForExit();
                if (psql.ExitCode != 0)
                    throw new InvalidOperationException(error);
            }
        }
    }
}
