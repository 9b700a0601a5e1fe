-- The user portal (036, tool FennorixWebSite): its dashboards ask for the tool operation Post.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'Post');
-- The system dashboard that the portal opens as its home page (siteConfiguration defaultHomePageUrl).
INSERT INTO template_custom_dashboard (id, tenant_id, package_id, name)
VALUES ('00000000-0000-0000-0000-000000000001', '8f1c2d3e-0000-4000-8000-000000000001', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Home');
