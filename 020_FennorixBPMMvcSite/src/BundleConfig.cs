/*
 * Registers every script and style bundle the site serves, each under the virtual path that views
 * use to request it. RegisterBundles makes one StyleTransformer and one ScriptTransformer from
 * BundleTransformer and shares each across the bundles it is attached to. Each bundle is built,
 * given its files in a fixed order, sometimes given a transformer, and then added to the
 * BundleCollection passed in. Nothing is read back or removed, so the method's only effect is the
 * set of entries it adds.
 */
using BundleTransformer.Core.Transformers;
using System.Web.Optimization;
using Fennorix.Shared.Mvc.Site.Helpers;

namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// Holds no state of its own; all of its work is in RegisterBundles.
    /// </summary>
    public class BundleConfig
    {
        // For more information on Bundling, visit https://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            // A single instance of each transformer is reused. Each bundle that lists one in its
            // Transforms runs it when that bundle's response is built.
            var styleTransformer = new StyleTransformer();
            // Only the qxmlApp script bundle receives this transformer. The other script bundles
            // keep whatever processing JsBundle sets up itself.
            var scriptTransformer = new ScriptTransformer();

            //jQuery bundle
            JsBundle jqueryBundle = new JsBundle("~/mvc/Scripts/jquery-bundle");
            // This list sets the order in which the files reach the bundle. jQuery core is listed
            // first and jQuery UI second because the plugins after them extend the jQuery object
            // and fail if it is not yet defined. The qenterprise.login files are grouped together
            // so their relative order stays fixed. No transformer is added here.
            bundles.Add(jqueryBundle.Include(
                "~/mvc/Scripts/jquery/jquery-3.3.1.min.js",
                "~/mvc/Scripts/jquery/jquery-ui.min.js",
                "~/mvc/Scripts/jquery.blockUI.min.js",
                "~/mvc/Scripts/common.js",
                "~/mvc/Scripts/jquery.easing.js",
                "~/mvc/Scripts/jquery/jq-dynamic-data.js",
                "~/mvc/Scripts/jquery/jquery.stickytableheaders.js",
                "~/mvc/Scripts/jquery/jquery.bootstrap.wizard.min.js",
                "~/mvc/Scripts/jquery/jquery-reports.js",
                "~/mvc/Scripts/jquery/jquery-proc-builder.js",
                "~/mvc/Scripts/jquery/jquery.ba-resize.js",
                "~/mvc/Scripts/jquery/jquery.threadedcomments.js",
                "~/mvc/Scripts/jquery.steps.min.js",
                "~/mvc/Scripts/jquery/jquery.displayname.js",
                "~/mvc/Scripts/jquery/regAccountListDialog.js",
                "~/mvc/Scripts/jquery.tmpl.js",
                "~/mvc/Scripts/jquery/jquery-coe-doer-action.js",
                "~/mvc/Scripts/jquery/jq-onboarding.js",
                "~/mvc/Scripts/jquery/login-items.js",
                "~/mvc/Scripts/jquery/login-save-profile.js",
                "~/mvc/Scripts/jquery/login-save-widgets.js",
                "~/mvc/Scripts/jquery/roll_in.js",
                "~/mvc/Scripts/jquery/jquery.cookie.js",
                "~/mvc/Scripts/jquery/jquery.qgrid.js",
                "~/mvc/Scripts/jquery/jquery.min.wbstrap.js",
                "~/mvc/Scripts/jquery/jquery.qframework.js",
                "~/mvc/Scripts/jquery/jquery.ginrid.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.global.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.declination.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.core.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.wizard.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.room.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.structure.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.field.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.grid.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.addin.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.browser.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.steps.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.scripts.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.validation.js",
                "~/mvc/Scripts/jquery/jquery.alphanumeric.pack.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.data.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.field.autocomplete.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.events.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.api.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.bpm.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.action.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.wizard-window.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.login.window.js",
                "~/mvc/Scripts/jquery/jquery.qenterprise.details.js",
                "~/mvc/Scripts/jquery/jquery.creations.wizard.js",
                "~/mvc/Scripts/jquery/jquery.ldap.js",
                "~/mvc/Scripts/jquery/jquery.captcha.js",
                "~/mvc/Scripts/jquery/jquery.view-token.js",
                "~/mvc/Scripts/jquery/jquery.alert-dialog.js",
                "~/mvc/Scripts/jquery/jquery.mentions.js",
                "~/mvc/Scripts/jquery/jquery.qgrid.browser.js",
                "~/mvc/Scripts/jquery/jquery.dd.tabs.js",
                "~/mvc/Scripts/jquery/jquery.fennorix.structures.js",
                "~/mvc/Scripts/jquery/jquery.fennorix.options.js",
                "~/mvc/Scripts/jquery/jquery.scrolldetection.js",
                "~/mvc/Scripts/jquery/jquery.fennorix.gridster.js",
                "~/mvc/Scripts/jquery/jquery.shell.js",
                "~/mvc/Scripts/jquery/bootstrap.window.js",
                "~/mvc/Scripts/jquery/jquery.window.wrapper.js",
                "~/mvc/Scripts/jquery/login.copy.js",
                "~/mvc/Scripts/jquery/login.close.js",
                "~/mvc/Scripts/arrive.js",
                "~/mvc/Scripts/jquery/bootstrap-multiselect.js",
                "~/mvc/Scripts/jquery/jquery.bootstrap.modal.window.js",
                "~/mvc/Scripts/Shared/qf-script.js",
                "~/mvc/Scripts/Shared/qf-helpers.js"
                ));
            
            //BPMN modeller script bundles
            JsBundle bpmnBundle = new JsBundle("~/mvc/Scripts/bpmn-bundle");
            // The BPMN files are split over two paths. This bundle holds the lib files plus
            // ShortcutActions.js. A page that needs both bundles sets their load order by the
            // order in which it renders the two paths.
            bundles.Add(bpmnBundle.Include(
                "~/mvc/Scripts/bpmn-modeler/lib/Metamodel.js",
                "~/mvc/Scripts/bpmn-modeler/lib/ExecutionDefinitionModel.js",
                "~/mvc/Scripts/bpmn-modeler/lib/BpmnCommon.js",
                "~/mvc/Scripts/bpmn-modeler/lib/BpmnExecution.js",
                "~/mvc/Scripts/bpmn-modeler/public/ShortcutActions.js"
                ));

            // The second BPMN bundle holds the remaining public modeller files. Within it, the
            // listed order is the order they are combined in.
            JsBundle bpmnBundleM1 = new JsBundle("~/mvc/Scripts/bpmn-bundle-m1");
            bundles.Add(bpmnBundleM1.Include(
                "~/mvc/Scripts/bpmn-modeler/public/ShortcutModel.js",
                "~/mvc/Scripts/bpmn-modeler/public/PaletteComponent.js",
                "~/mvc/Scripts/bpmn-modeler/public/DiagramModel.js", 
                "~/mvc/Scripts/bpmn-modeler/public/ContextMenu.js",
                "~/mvc/Scripts/bpmn-modeler/public/DiagramEditor.js"
                ));
            //Situational model & dashboard script bundle
            JsBundle diagramDashboardBundle = new JsBundle("~/mvc/Scripts/diagram-dashboard-bundle");
            // The Bootstrap script comes first so the diagram scripts after it can use it.
            // Bootstrap's JavaScript needs jQuery, and this bundle has none, so a page must load
            // jquery-bundle before this one. jquery.easing.js is also listed in jquery-bundle, so
            // a page rendering both gets it twice.
            bundles.Add(diagramDashboardBundle.Include(
                "~/mvc/Scripts/shell-theme/bootstrap.min.js",
                "~/mvc/Scripts/diagram-dashboard.js",
                "~/mvc/Scripts/Workflow.js",
                "~/mvc/Scripts/diagram-bootstrap-modal.js",
                "~/mvc/Scripts/diagram-situational-model.js",
                "~/mvc/Scripts/diagram-window-list.js",
                "~/mvc/Scripts/diagram.js",
                "~/mvc/Scripts/diagram-directory.js",
                "~/mvc/Scripts/jquery.easing.js",
                "~/mvc/Scripts/jquery/jquery.qfbootgrid.js"
                ));
            // Include returns the bundle itself, so it can be chained straight after the
            // constructor. The variable therefore holds the bundle that gets the transformer and
            // is then registered.
            var jqXmlApplicationBundle = new JsBundle("~/mvc/Scripts/jqXmlApp-bundle")
                .Include("~/mvc/Scripts/jquery/jquery.qxmlApp.js");
            // The transformer is added before the bundle is registered. It only changes the list
            // on this bundle, so no other script bundle is affected.
            jqXmlApplicationBundle.Transforms.Add(scriptTransformer);
            bundles.Add(jqXmlApplicationBundle);

            //-----------------STYLE BUNDLES-------------------------------

            //jQuery UI bundle

            //1) Jquery UI bundle
            var jqueryUIBundle = (new StyleBundle("~/mvc/Content/jquery-ui-bundle"))
                .Include("~/mvc/Content/jquery-ui.min.css")
                .Include("~/mvc/Content/App_Global/App_Themes/theme/jquery-ui.css");
            // The library sheet is included before the theme sheet, so rules in the theme file win
            // where both set the same selector. The shared style transformer is added after the
            // includes.
            jqueryUIBundle.Transforms.Add(styleTransformer);
            bundles.Add(jqueryUIBundle);
            //2)COMMON MASTHEAD
            var commonBundleStyle = (new StyleBundle("~/mvc/Content/common-bundle-style"))
                .Include("~/mvc/Scripts/jquery.steps.css")
                .Include("~/mvc/Scripts/jquery/jquery.dataTables.css")
                .Include("~/mvc/Content/colorscheme_1.css")
                .Include("~/mvc/Content/jquery-coe-doer-action.css")
                .Include("~/assets/css/fontawesome/font-awesome.css")
                .Include("~/mvc/Scripts/jquery/jquery.stickytableheaders.css")
                .Include("~/mvc/Scripts/jquery/jquery-proc-builder.css")
                .Include("~/mvc/Scripts/jquery/jquery-cv-cropper.css")
                .Include("~/mvc/Scripts/jquery/jquery.threadedcomments.css")
                .Include("~/mvc/Content/jquery-delegation.css")
                .Include("~/mvc/Content/jquery-browser.css")
                .Include("~/mvc/Scripts/jquery/jquery.multiselect.css")
                .Include("~/mvc/Scripts/jquery/jquery.multiselect.filter.css")
                .Include("~/mvc/Scripts/Shared/qf-styles.css")
                .Include("~/mvc/Content/fennorix.css");
            // Order within this list decides the CSS cascade. fennorix.css is last so the
            // application's own rules override the plugin and library sheets above it.
            commonBundleStyle.Transforms.Add(styleTransformer);
            // The bundle is registered only after its transformer is attached, so the stored
            // bundle already has that transformer in its list.
            bundles.Add(commonBundleStyle);
            /*THEMES*/
            var shellTheme = (new StyleBundle("~/mvc/Scripts/shell-bundle-style"))
                .Include("~/Assets/Css/Bootstrap.css")
                .Include("~/Assets/Css/bootstrap-theme.css");
            // Bootstrap.css comes before bootstrap-theme.css so the theme sheet's rules override
            // the base ones. This style bundle's virtual path sits under ~/mvc/Scripts, and views
            // must request it by exactly that path.
            shellTheme.Transforms.Add(styleTransformer);
            bundles.Add(shellTheme);
            //3)Diagram dashboard modeller
            Bundle diagramDashBundle = new StyleBundle("~/mvc/Content/diagram-dashboard-bundle");
            // Typed as Bundle rather than StyleBundle, but the object is still a StyleBundle.
            // Include is called inline in Add, and no style transformer is attached.
            bundles.Add(diagramDashBundle.Include("~/mvc/Content/dashboard.css"));
            //4)Diagram situational modeller
            Bundle diagramSituationalBundle = new StyleBundle("~/mvc/Content/diagram-dashboard-bundle-s");
            // Same pattern as the dashboard bundle: one stylesheet and no style transformer. Its
            // path differs from the dashboard one only by the trailing "-s".
            bundles.Add(diagramSituationalBundle.Include("~/mvc/Content/situational.css"));
            //5)WBStrap style bundle
            var wbStrapStyleBundle = (new StyleBundle("~/mvc/Content/wbstrap-bundle"))
                .Include("~/mvc/Scripts/jquery/jquery.qfbootgrid.css")
                .Include("~/mvc/Scripts/jquery/jquery.wbstrap.css");
            // The grid stylesheet comes before the wbstrap one, so the wbstrap rules take
            // precedence for matching selectors.
            wbStrapStyleBundle.Transforms.Add(styleTransformer);
            bundles.Add(wbStrapStyleBundle);
            //6)Declination applications applicability style bundles
            var declinationBootgridApplicabilityBundle = (new StyleBundle("~/mvc/Content/declination-bootgrid-applicability"))
                .Include("~/mvc/Content/applicability-bootgrid.css");
            // A single-file bundle still goes through the shared style transformer. Views refer to
            // this applicability stylesheet only by the bundle path.
            declinationBootgridApplicabilityBundle.Transforms.Add(styleTransformer);
            bundles.Add(declinationBootgridApplicabilityBundle);
            // The file path starts at ~/Content rather than ~/mvc/Content. Include resolves it
            // against the application root exactly as written.
            var declinationBootgridApplicabilityDataCriteriaAccessBundle = (new StyleBundle("~/mvc/Content/declination-bootgrid-applicability-data-access-criteria"))
                .Include("~/Content/applicability-bootgrid-data-criteria-access.css");
            // Uses the same shared style transformer as every other transformed style bundle.
            // Changing the transformer's configuration therefore affects all of them together.
            declinationBootgridApplicabilityDataCriteriaAccessBundle.Transforms.Add(styleTransformer);
            bundles.Add(declinationBootgridApplicabilityDataCriteriaAccessBundle);

            //Jquery qxmlApp bundle
            StyleBundle jqXmlAppStyleBundle = new StyleBundle("~/mvc/Content/jqXmlApp-bundle-style");
            // The style partner of jqXmlApp-bundle, with its file taken from ~/Styles. Unlike the
            // script bundle, it has no transformer added.
            bundles.Add(jqXmlAppStyleBundle.Include("~/Styles/qxmlApp/jquery.qxmlApp.css"));
        }
    }
}
