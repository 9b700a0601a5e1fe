// WebSiteController imports both message namespaces that hold a TemplateStepMessage; its template
// step operation returns the business-layer one, as PackageActionGateway names it.
global using TemplateStepMessage = Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage;
