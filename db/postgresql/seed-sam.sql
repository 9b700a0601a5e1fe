-- The system admin site's notification sender, tenant, tool security and statistics pages ask for these tool operations: the administrators hold them.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'FennorixSAMWeb', operation
FROM (VALUES ('ShowListView'), ('EditItems'), ('Create'), ('ToolPermissionsManagement'), ('ViewTools')) AS operations (operation);
-- Its extended properties and services status pages ask for these.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'FennorixSAMWeb', operation
FROM (VALUES ('Consultation'), ('Update'), ('History')) AS operations (operation);
-- The installation's back-end host (002), which serves the business actions over tcp on port 7777.
INSERT INTO registered_service (id, service, namespace, server_location, connection_port, protocol, path)
VALUES ('5e0c1a2b-0000-4000-8000-000000000001', 'Fennorix.BackEnd.HostService', 'Fennorix.BackEnd.BusinessActions', '127.0.0.1', 7777, 'TCP', NULL);
