-- The administrators may use the process-designer site's AI template generator (its READ operation).
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixBPMWeb', 'READ');
