-- The system admin site's notification sender, tenant, tool security and statistics pages ask for these tool operations: the administrators hold them.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'FennorixSAMWeb', operation
FROM (VALUES ('ShowListView'), ('EditItems'), ('Create'), ('ToolPermissionsManagement'), ('ViewTools')) AS operations (operation);
