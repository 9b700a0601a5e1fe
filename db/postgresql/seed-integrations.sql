-- The integration component classes every tenant's templates can use: the design view the
-- designer opens for each and the type whose generator writes a template operation's code.
INSERT INTO template_integration_class (id, tenant_id, friendly_name, assembly_name, assembly_version, design_type_name, design_view_name) VALUES
('5b0e7c1e-3f1a-4d0e-9a51-0d1b2c3d4e01', NULL, 'Database', 'Fennorix.ComponentIntegration.DatabaseIntegration', NULL, 'Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseComponent', 'DatabaseIntegration'),
('5b0e7c1e-3f1a-4d0e-9a51-0d1b2c3d4e02', NULL, 'REST web service', 'Fennorix.ComponentIntegration.RestWebServiceIntegration', NULL, 'Fennorix.ComponentIntegration.RestWebServiceIntegration.RestWebServiceComponent', 'RestWebServiceIntegration'),
('5b0e7c1e-3f1a-4d0e-9a51-0d1b2c3d4e03', NULL, 'SharePoint list', 'Fennorix.ComponentIntegration.SharePointIntegration', NULL, 'Fennorix.ComponentIntegration.SharePointIntegration.SharePointComponent', 'SharePointIntegration'),
('5b0e7c1e-3f1a-4d0e-9a51-0d1b2c3d4e04', NULL, 'SharePoint Online list', 'Fennorix.ComponentIntegration.SharePointIntegration', NULL, 'Fennorix.ComponentIntegration.SharePointIntegration.SharePointOnlineComponent', 'SharePointOnlineIntegration');
