-- Seed of a fresh install: one tenant and its administrator (login "administrator", password
-- "Fennorix.2026"; the hash is PBKDF2-SHA1, 10000 iterations, as PasswordHasher stores it).
INSERT INTO tenant (id, name, url_domain, language, is_default, is_active)
VALUES ('8f1c2d3e-0000-4000-8000-000000000001', 'Default', 'localhost', 'en-US', true, true);

INSERT INTO app_user (id, tenant_id, login_name, name, email, password_hash)
VALUES ('8f1c2d3e-0000-4000-8000-000000000002', '8f1c2d3e-0000-4000-8000-000000000001',
        'administrator', 'Administrator', 'administrator@localhost',
        'pbkdf2-sha1$10000$XzyaHnstTGqODxorPE1ebw==$ue9VSXAv7hOG3xpItkOFbPgfJtlF0zgVgFoLvjYm/RY=');

INSERT INTO security_role (id, tenant_id, name)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', '8f1c2d3e-0000-4000-8000-000000000001', 'Administrators');

INSERT INTO security_role_member (role_id, user_id)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', '8f1c2d3e-0000-4000-8000-000000000002');

INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
SELECT '8f1c2d3e-0000-4000-8000-000000000003', tool, operation
FROM (VALUES ('BPA'), ('FennorixWebSite'), ('FennorixBPMWeb'), ('FennorixGARVAVIK'), ('FennorixSAMWeb')) AS tools (tool),
     (VALUES ('AccessTool'), ('Read'), ('Write'), ('ManageSecurity'), ('ManageConfiguration')) AS operations (operation);
