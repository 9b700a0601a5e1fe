-- The root of the default tenant's package tree (NewPackageRequest.RootPackageId).
INSERT INTO package (id, tenant_id, container_id, package_type, name, description, owner_id, created_by, modified_by)
VALUES ('e4e28a10-960c-4078-bec7-6f9a3f93e940', '8f1c2d3e-0000-4000-8000-000000000001', NULL, 'Container', 'Root', '',
        '8f1c2d3e-0000-4000-8000-000000000002', '8f1c2d3e-0000-4000-8000-000000000002', '8f1c2d3e-0000-4000-8000-000000000002');
