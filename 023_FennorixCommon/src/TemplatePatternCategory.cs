/*
 * Template pattern categories; Empty is default 0, and values follow declaration order.
 */
namespace Fennorix.Common;

public enum TemplatePatternCategory
{
    Empty,
    Analytics,
    Compliance,
    CustomerService,
    Finance,
    HR,
    IT,
    Legal,
    Logistics,
    Marketing,
    Operations,
    Procurement,
    ProductManagement,
    ProjectManagement,
    Quality,
    RiskManagement,
    Sales,
    Other,
    Sample,
    File
}
