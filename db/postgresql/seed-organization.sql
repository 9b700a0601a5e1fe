-- Organization area seed of a fresh install: the tenant's root node (OrganizationNodeRequest.RootNodeId)
-- holding the administrator, the default calendar, the administrators' role as a system role that
-- may do every operation on the whole tree, and the users' system role that opens the web site and
-- uses its operations (a work queue's lists ask for ToolConfiguration, the dashboards for Post).
INSERT INTO organization_node (id, tenant_id, parent_id, name, description)
VALUES ('11111111-1111-1111-1111-111111111111', '8f1c2d3e-0000-4000-8000-000000000001', NULL, 'Organization', 'Root node');

UPDATE app_user SET node_id = '11111111-1111-1111-1111-111111111111'
WHERE tenant_id = '8f1c2d3e-0000-4000-8000-000000000001';

UPDATE security_role SET is_system = true, description = 'System administrators'
WHERE id = '8f1c2d3e-0000-4000-8000-000000000003';

INSERT INTO security_role_node_operation (role_id, node_id, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', '11111111-1111-1111-1111-111111111111', operation
FROM (VALUES ('Read'), ('Create'), ('Update'), ('Delete'), ('Statistics'), ('UpdatePermissions'), ('ManageSecurity'), ('Assign')) AS operations (operation);

INSERT INTO calendar (id, tenant_id, name, description, is_default)
VALUES ('8f1c2d3e-0000-4000-8000-000000000004', '8f1c2d3e-0000-4000-8000-000000000001', 'Default', 'Monday to Friday', true);

INSERT INTO security_role (id, tenant_id, name, description, is_system)
VALUES ('8f1c2d3e-0000-4000-8000-000000000005', '8f1c2d3e-0000-4000-8000-000000000001', 'Users', 'Users of the web site', true);

INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000005', 'FennorixWebSite', 'AccessTool'),
       ('8f1c2d3e-0000-4000-8000-000000000005', 'FennorixWebSite', 'Read'),
       ('8f1c2d3e-0000-4000-8000-000000000005', 'FennorixWebSite', 'WebSite'),
       ('8f1c2d3e-0000-4000-8000-000000000005', 'FennorixWebSite', 'ToolConfiguration'),
       ('8f1c2d3e-0000-4000-8000-000000000005', 'FennorixWebSite', 'Post');
-- The users do on the root package what the portal's views, My tasks, task and flow pages, charts, KPIs,
-- dashboards and start form ask of it; the settings and security pages' operations stay the administrators'.
INSERT INTO security_role_package_operation (role_id, package_id, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000005', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', operation
FROM unnest(string_to_array('Read,Publish,View,EditPackage,EditTemplate,MyTask,ViewSelfFlow,SendToFlow,ReadTemplateConfiguration,CreatePublish,GetTemplateDiffData,ReadGraphQuery', ',')) AS operation;

-- The platform's own users' provider, which the sites' logon pages list and preselect.
INSERT INTO security_provider (id, tenant_id, name, directory_type, enabled, fqdn, netbios_name, is_default)
VALUES ('8f1c2d3e-0000-4000-8000-000000000007', '8f1c2d3e-0000-4000-8000-000000000001', 'Fennorix', 'Fennorix', true, 'localhost', 'FENNORIX', true);

-- The administrators may use the web site's operations of the Backend API.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'WebSite'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'ToolConfiguration');
-- The administrators may do every package operation on the root package.
INSERT INTO security_role_package_operation (role_id, package_id, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', operation
FROM unnest(string_to_array('CreateSubItem,EditItem,DeleteItem,ViewItem,AuditItem,ManageSecurity,ManageViews,ManageLinks,ManageSidebarMenu,ManageFlows,ManageWebParts,StartFlow,RespondTask,DelegateTask,DrillDown,ViewStats,ManageCharts,ManageKpis,ManageCustomDashboards,StartFlowAsGuest,RespondTaskAsGuest,Read,Edit,Open,Respond,GetPlayerInfo,GetTemplateDiffData,FullPermission,EditPackage,EditTemplate,MyTask,SendToFlow,ReadTemplateConfiguration,ReadGraphQuery,CreatePublish,ManageDashboards,EditSystemFlowConfiguration,View,Run,Publish,RunAsGuest,PublishAsGuest,Export,READ,Update,Create,Delete,AssignSecurity,EditSystemDashboards,ManagePersonalPreferences,ViewSelfFlow,FennorixFlowsAdmin,EditCustomizationSettings,ViewChart,ManageListView,ViewKpi,ViewDashboard,PackageProperties,DoOperationToFlowsAndTasks,Preview,PackageView,PackageManage,PackageModify,PackageDelete,PackagePublish,CaseContribute,CaseOwn,FormCaseArchiving', ',')) AS operation;
