-- A pattern a new template can be made from (the designer's home tab and new-template page list it): the XML of an
-- exported template with one data item and one role.
INSERT INTO template_pattern (id, name, is_bpmn, is_version, category, visibility_order, pattern_xml) VALUES
('b1e2c3d4-0000-4000-8000-000000000001', 'Approval', true, false, 'Other', 1,
'<PackageMessage>
  <Id>b1e2c3d4-0000-4000-8000-000000000011</Id>
  <PackageType>Template</PackageType>
  <Name>Approval</Name>
  <IsBpmn>true</IsBpmn>
  <Data><TemplateDataMessage><diffgr:diffgram xmlns:msdata="urn:schemas-microsoft-com:xml-msdata" xmlns:diffgr="urn:schemas-microsoft-com:xml-diffgram-v1"><TemplateDataMessage>
    <TemplateData diffgr:id="TemplateData1" msdata:rowOrder="0"><Id>b1e2c3d4-0000-4000-8000-000000000012</Id><IsArray>false</IsArray><Name>Document</Name><Description>The document to approve</Description><TabOrder>0</TabOrder></TemplateData>
  </TemplateDataMessage></diffgr:diffgram></TemplateDataMessage></Data>
  <Roles><TemplateRoleMessage><diffgr:diffgram xmlns:msdata="urn:schemas-microsoft-com:xml-msdata" xmlns:diffgr="urn:schemas-microsoft-com:xml-diffgram-v1"><TemplateRoleMessage>
    <TemplateRole diffgr:id="TemplateRole1" msdata:rowOrder="0"><Id>b1e2c3d4-0000-4000-8000-000000000013</Id><IsSystem>false</IsSystem><IsMultiUser>false</IsMultiUser><RestrictsMemberSelection>false</RestrictsMemberSelection><Rule>None</Rule><Name>Approver</Name><Description>Who approves the document</Description><TabOrder>0</TabOrder></TemplateRole>
  </TemplateRoleMessage></diffgr:diffgram></TemplateRoleMessage></Roles>
</PackageMessage>');
