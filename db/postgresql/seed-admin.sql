-- The system admin site (059, tool FennorixSAMWeb) asks for these operations on its pages: the administrators hold them.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'FennorixSAMWeb', operation
FROM (VALUES ('None'), ('View'), ('Add'), ('Edit'), ('Modification'), ('Monitoring')) AS operations (operation);
