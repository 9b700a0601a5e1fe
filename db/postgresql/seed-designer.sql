-- The process designer desktop (069) logs on as the tool BPM: the administrators may use it.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'BPM', operation
FROM (VALUES ('AccessTool'), ('Read'), ('Write'), ('ManageSecurity'), ('ManageConfiguration')) AS operations (operation);
