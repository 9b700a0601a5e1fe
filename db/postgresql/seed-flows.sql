-- Seed of the flows area: the Default tenant's mail sender, through the SMTP server on
-- 127.0.0.1:2525 (Debian's python3-aiosmtpd, as the README starts it).
INSERT INTO notification_sender (id, tenant_id, name, type, enabled, configuration)
VALUES ('8f1c2d3e-0000-4000-8000-000000000101', '8f1c2d3e-0000-4000-8000-000000000001', 'Default', 4, true,
        '{"Host":"127.0.0.1","Port":2525,"EnableSsl":false,"SystemEmail":"notifications@localhost","SystemUserName":"Fennorix"}');

-- The task site works with the portal's session: the administrators start flows and respond to
-- tasks there (the Backend API's TaskAngular operations ask for the Designer operation).
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixWebSite', 'Designer');
