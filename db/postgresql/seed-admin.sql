-- The admin sites ask for these tool operations on their pages: the administrators hold them.
-- The system admin site (059, tool FennorixSAMWeb).
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', 'FennorixSAMWeb', operation
FROM (VALUES ('None'), ('View'), ('Add'), ('Edit'), ('Modification'), ('Monitoring')) AS operations (operation);
-- The organization admin site (058, tool FennorixGARVAVIK): its security role, calendar, security provider and settings pages and home indicators.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'ReadOnly'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'Admin'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'View'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'EditProperties'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'Audit'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'Consultation'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixGARVAVIK', 'ChangeToolProperties');
-- Its node properties page saves a node the administrator may Edit.
INSERT INTO security_role_node_operation (role_id, node_id, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', '11111111-1111-1111-1111-111111111111', 'Edit');
