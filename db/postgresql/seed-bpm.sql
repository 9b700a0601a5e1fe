-- The administrators may use the Backend API's web site operations from the process-designer site, and its templates gallery.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixBPMWeb', 'WebSite'),
       ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixBPMWeb', 'Templates');
