-- The root of the default tenant's package tree (NewPackageRequest.RootPackageId).
INSERT INTO package (id, tenant_id, container_id, package_type, name, description, owner_id, created_by, modified_by)
VALUES ('e4e28a10-960c-4078-bec7-6f9a3f93e940', '8f1c2d3e-0000-4000-8000-000000000001', NULL, 'Container', 'Root', '',
        '8f1c2d3e-0000-4000-8000-000000000002', '8f1c2d3e-0000-4000-8000-000000000002', '8f1c2d3e-0000-4000-8000-000000000002');
-- The BPMN step classes under the ids the designer gives its elements (GraphXmlHelper.GetTemplateStepClass).
INSERT INTO template_step_class (id, friendly_name, assembly_name, runtime_type_name, is_bpmn) VALUES
    ('ec77ba3a-a703-4608-9809-38c5e39293b0', 'ServiceTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.ServiceTask, Fennorix.Bpmn.RunTime', true),
    ('da0d6d1f-022f-4afa-aefb-4f8966649a9d', 'CallActivity', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.CallActivity, Fennorix.Bpmn.RunTime', true),
    ('801e43e4-eac0-4749-adec-147c9e5a8c24', 'ScriptTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.ScriptTask, Fennorix.Bpmn.RunTime', true),
    ('7ec9dc75-2470-4587-9e4b-9af47398b5a8', 'SubProcess', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.SubProcess, Fennorix.Bpmn.RunTime', true),
    ('636d110f-0277-4cbb-9d81-d4ee38c9873d', 'UserTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.UserTask, Fennorix.Bpmn.RunTime', true),
    ('e6baba14-45b5-4d76-846e-a4fa4d5994e5', 'TimerIntermediateEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.TimerIntermediateEvent, Fennorix.Bpmn.RunTime', true),
    ('014046d5-775e-413e-943b-29145835e6fa', 'CatchSignalIntermediateEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.CatchSignalIntermediateEvent, Fennorix.Bpmn.RunTime', true),
    ('6460fd7e-4763-4951-b886-5705257286db', 'TerminateEndEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.TerminateEndEvent, Fennorix.Bpmn.RunTime', true),
    ('da487400-7393-4892-a6fb-27e605333473', 'EndEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.EndEvent, Fennorix.Bpmn.RunTime', true),
    ('75b892fc-e2bc-4f5b-bef8-7512b94c2309', 'ThrowSignalIntermediateEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.ThrowSignalIntermediateEvent, Fennorix.Bpmn.RunTime', true),
    ('1f16ae27-d2fa-4680-b36a-214e64d5fb3f', 'IntermediateEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.IntermediateEvent, Fennorix.Bpmn.RunTime', true),
    ('3fecc993-74d6-47e6-a656-cbb0ffdee215', 'StartEvent', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Events.StartEvent, Fennorix.Bpmn.RunTime', true),
    ('4fadfe9d-4ded-411a-9b7e-5b6a9401d073', 'ExclusiveGateway', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Gateways.ExclusiveGateway, Fennorix.Bpmn.RunTime', true),
    ('fdc90524-a634-49ca-8547-6962ee673ac7', 'InclusiveGateway', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Gateways.InclusiveGateway, Fennorix.Bpmn.RunTime', true),
    ('284d88d9-42ef-46e9-8a9c-007335f400cc', 'ParallelGateway', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Gateways.ParallelGateway, Fennorix.Bpmn.RunTime', true),
    ('1ba9f5c0-93a0-460b-8f8b-62b2f696b247', 'Group', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Artifacts.Group, Fennorix.Bpmn.RunTime', true),
    ('db9bb73d-e878-47ba-8401-0678b00de793', 'DataObjectReference', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Artifacts.DataObjectReference, Fennorix.Bpmn.RunTime', true),
    ('b7f78a18-ad4b-43cc-b492-8c0a5ae4f7a6', 'DataStoreReference', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Artifacts.DataStoreReference, Fennorix.Bpmn.RunTime', true),
    ('9b557fe2-1b3e-435c-bd7f-029faeaa803a', 'TextAnnotation', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Artifacts.TextAnnotation, Fennorix.Bpmn.RunTime', true),
    ('cd494e22-3198-4e36-a473-f454d0deb1d1', 'AsyncServiceTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.AsyncServiceTask, Fennorix.Bpmn.RunTime', true),
    ('be665563-92ff-4a3b-8991-77c325a30685', 'FormulaTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.FormulaTask, Fennorix.Bpmn.RunTime', true),
    ('f5ce371d-10e6-4a60-aa7a-8b156c073842', 'UserNotificationTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.UserNotificationTask, Fennorix.Bpmn.RunTime', true),
    ('9f12ffde-20ec-4c2b-82f4-b5577eedccc2', 'MailTask', 'Fennorix.Bpmn.RunTime', 'Fennorix.Bpmn.RunTime.Activities.MailTask, Fennorix.Bpmn.RunTime', true);
-- The administrators may edit template versions in the form designer of the process-designer site.
INSERT INTO security_role_tool_operation (role_id, tool_name, operation)
VALUES ('8f1c2d3e-0000-4000-8000-000000000003', 'FennorixBPMWeb', 'Designer');
