-- The user portal (036, tool FennorixWebSite): its dashboards ask for the tool operation Post, its
-- tool settings page for EditSettings.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'Post'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'EditSettings');
-- The system views the portal's links name (LayoutHelper.GetMenuItemUrl's MyTasks, the flow's
-- active tasks of ViewsController.ShowActiveTasks): the user's tasks (ViewType MyTasks, 11) and
-- the tasks overview (TasksOverview, 33), a row linked to its task.
INSERT INTO template_list_item (id, tenant_id, item_kind, package_id, name, item_type, is_system, definition)
SELECT id::uuid, '8f1c2d3e-0000-4000-8000-000000000001', 'View', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', name, item_type, true,
       '<?xml version="1.0" encoding="utf-16"?><TemplateView PageSize="10" PageButtonCount="0"><Columns>'
       || '<ListColumnAppearance Id="TaskName" HorizontalAlign="NotSet"><Name>Task</Name></ListColumnAppearance>'
       || '<ListColumnAppearance Id="FlowName" HorizontalAlign="NotSet"><Name>Flow</Name></ListColumnAppearance>'
       || '</Columns><SortConditions /><FilterExpression Operator="And"><Conditions /><Expressions /></FilterExpression>'
       || '<ParameterConditions /><PerformRecursiveQuery>false</PerformRecursiveQuery></TemplateView>'
FROM (VALUES ('7f04bb9f-b599-4e09-a1e7-66a29027d4b7', 'My tasks', 11),
             ('00000000-0000-0000-0000-000000000003', 'Tasks overview', 33)) AS v (id, name, item_type);
-- The system dashboard that the portal opens as its home page (siteConfiguration defaultHomePageUrl),
-- showing the user's tasks (DashboardItemType View, 0).
INSERT INTO template_custom_dashboard (id, tenant_id, package_id, name)
VALUES ('00000000-0000-0000-0000-000000000001', '8f1c2d3e-0000-4000-8000-000000000001', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Home');
INSERT INTO template_custom_dashboard_item (id, tenant_id, dashboard_id, item_type, item_id, position_x, position_y, width, height)
VALUES ('00000000-0000-0000-0000-000000000011', '8f1c2d3e-0000-4000-8000-000000000001', '00000000-0000-0000-0000-000000000001', 0,
        '7f04bb9f-b599-4e09-a1e7-66a29027d4b7', 0, 0, 12, 6);
