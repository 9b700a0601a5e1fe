/*
 * Registers the site's script and stylesheet bundles, each under a "~/Bundles/..." virtual path
 * that views can render by name. RegisterBundles first builds twelve layout style bundles through
 * CreateSiteLayoutStyleBundle, one for each of six colors in a light and a dark skin. It then adds
 * page-level script and style bundles for layouts, tables, dashboards, custom forms, KPI pages and
 * BPMN graph viewers. One StyleTransformer instance is created at the start and shared by the
 * twelve layout bundles and the KPI editing style bundle. Nothing is kept between calls; every
 * bundle created goes into the collection passed in.
 */
using BundleTransformer.Core.Transformers;
using System.Web.Optimization;
using Fennorix.Shared.Mvc.Site.Helpers;

namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// Has only static members; RegisterBundles is its sole public entry point and
    /// CreateSiteLayoutStyleBundle is a private builder it calls.
    /// </summary>
    public class BundleConfig
    {
        // For more information on Bundling, visit http://go.microsoft.com/fwlink/?LinkId=254725
        public static void RegisterBundles(BundleCollection bundles)
        {
            // This single instance is passed to every CreateSiteLayoutStyleBundle call and later
            // appended to the KPI editing style bundle, so thirteen bundles share it. StyleBundle
            // already brings its own CSS minification transform, and this transformer is added
            // after it in each of those bundles' Transforms lists.
            StyleTransformer styleTransformer = new StyleTransformer();

            #region domain style bundles

            // Each skin bundle pairs an AdminLTE skin file with a color theme file. Example:
            // "_blacklight" gets skin-black-light.min.css and then theme-black.min.css, appended
            // after the 16 common layout files, 18 files in all.
            Bundle lightSkinBundle = CreateSiteLayoutStyleBundle(
                    "~/Bundles/siteLayoutCSS_blacklight",
                    styleTransformer,
                    "~/Content/adminLTE/skins/skin-black-light.min.css",
                    "~/Content/themes/theme-black.min.css");

            // No "light" in the path suffix, so this is the dark counterpart of the bundle above.
            // It lists the same theme file and differs only in the skin file. The variable name
            // darkSkinBundle covers black only; the other colors name their dark variant just by
            // color.
            Bundle darkSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_black",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-black.min.css",
                "~/Content/themes/theme-black.min.css");

            // Blue, green, purple, red and yellow repeat the black pattern: a "<color>light" path
            // with the -light skin, then a plain "<color>" path with the same theme file.
            Bundle bluelightSkinBundle = CreateSiteLayoutStyleBundle(
                    "~/Bundles/siteLayoutCSS_bluelight",
                    styleTransformer,
                    "~/Content/adminLTE/skins/skin-blue-light.min.css",
                    "~/Content/themes/theme-blue.min.css");

            Bundle blueSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_blue",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-blue.min.css",
                "~/Content/themes/theme-blue.min.css");

            // Editing a theme file path here affects one bundle only; the light and dark bundles
            // of a color each list their theme file separately.
            Bundle greenlightSkinBundle = CreateSiteLayoutStyleBundle(
                    "~/Bundles/siteLayoutCSS_greenlight",
                    styleTransformer,
                    "~/Content/adminLTE/skins/skin-green-light.min.css",
                    "~/Content/themes/theme-green.min.css");

            Bundle greenSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_green",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-green.min.css",
                "~/Content/themes/theme-green.min.css");

            Bundle purplelightSkinBundle = CreateSiteLayoutStyleBundle(
                    "~/Bundles/siteLayoutCSS_purplelight",
                    styleTransformer,
                    "~/Content/adminLTE/skins/skin-purple-light.min.css",
                    "~/Content/themes/theme-purple.min.css");

            Bundle purpleSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_purple",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-purple.min.css",
                "~/Content/themes/theme-purple.min.css");

            Bundle redlightSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_redlight",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-red-light.min.css",
                "~/Content/themes/theme-red.min.css");

            Bundle redSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_red",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-red.min.css",
                "~/Content/themes/theme-red.min.css");

            Bundle yellowlightSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_yellowlight",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-yellow-light.min.css",
                "~/Content/themes/theme-yellow.min.css");

            Bundle yellowSkinBundle = CreateSiteLayoutStyleBundle(
                "~/Bundles/siteLayoutCSS_yellow",
                styleTransformer,
                "~/Content/adminLTE/skins/skin-yellow.min.css",
                "~/Content/themes/theme-yellow.min.css");

            // Building a bundle does not register it, so a new skin needs both a
            // CreateSiteLayoutStyleBundle call above and an Add here.
            bundles.Add(lightSkinBundle);
            bundles.Add(darkSkinBundle);
            bundles.Add(bluelightSkinBundle);
            bundles.Add(blueSkinBundle);
            bundles.Add(greenlightSkinBundle);
            bundles.Add(greenSkinBundle);
            bundles.Add(purplelightSkinBundle);
            bundles.Add(purpleSkinBundle);
            bundles.Add(redlightSkinBundle);
            bundles.Add(redSkinBundle);
            bundles.Add(yellowlightSkinBundle);
            bundles.Add(yellowSkinBundle);

            #endregion

            // The "AnonymousSiteLayout" bundle carries jQuery, jQuery UI, Bootstrap and the
            // AdminLTE base scripts, plus the login view helper and manager and the validator
            // plugin. It has none of the menu, Firebase, notification or moment scripts that
            // siteLayout has. jQuery comes first because the files after it are jQuery plugins or
            // code built on jQuery.
            bundles.Add(new JsBundle("~/Bundles/AnonymousSiteLayout").Include(
                    "~/Scripts/jquery-3.1.1.min.js",
                    "~/Scripts/jquery-ui.min.js",
                    "~/Scripts/bootstrap.min.js",
                    "~/Scripts/jquery-confirm.min.js",
                    "~/Scripts/adminLTE/jquery.slimscroll.js",
                    "~/Scripts/adminLTE/app.min.js",
                    "~/Scripts/lobibox/lobibox.js",
                    "~/Scripts/modernizr.custom.63321.js",
                    "~/Scripts/jquery.dropdown.js",
                    "~/Scripts/bootstrap-validator/validator.js",
                    "~/Scripts/js/common/loginViewHelper.js",
                    "~/Scripts/js/common/loginViewManager.js",
                    "~/Scripts/faviconLogic.js",
                    "~/Scripts/QGlobal.js",
                    "~/Scripts/js/common/domValidator.js"));

            // Main layout script bundle, listed in load order: jQuery, then jQuery UI and
            // Bootstrap, then plugins, then site scripts. firebase-app.js precedes
            // firebase-messaging.js, and moment-with-locales.js precedes
            // moment-timezone-with-data.js, because in each pair the later file extends the
            // earlier library. QMenuStorage.js is listed before QMenu.js.
            bundles.Add(new JsBundle("~/Bundles/siteLayout").Include(
                    "~/Scripts/jquery-3.1.1.min.js",
                    "~/Scripts/jquery-ui.min.js",
                    "~/Scripts/bootstrap.min.js",
                    "~/Scripts/jquery.tokenize.js",
                    "~/Scripts/jquery-confirm.min.js",
                    "~/Scripts/adminLTE/plugins/pace.js",
                    "~/Scripts/adminLTE/jquery.slimscroll.js",
                    "~/Scripts/adminLTE/app.min.js",
                    "~/Scripts/lobibox/lobibox.js",
                    "~/Scripts/modernizr.custom.63321.js",
                    "~/Scripts/jquery.dropdown.js",
                    "~/Scripts/QGlobal.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/localStorageHelper.js",
                    "~/Scripts/Plotly/uint8ClampedArray.min.js",
                    "~/Scripts/firebase/firebase-app.js",
                    "~/Scripts/firebase/firebase-messaging.js",
                    "~/Scripts/QNotificationSubscriber.js",
                    "~/Scripts/js/common/fennoRixEnums.js",
                    "~/Scripts/js/common/serviceWorkerManager.js",
                    "~/Scripts/js/common/cookieMessageManager.js",
                    "~/Scripts/js/common/userTimeZoneManager.js",
                    // Site: Menu
                    "~/Scripts/QMenuStorage.js",
                    "~/Scripts/QMenu.js",
                    // Site: Controls
                    "~/Scripts/QSiteControls.js",
                    // Site: Others
                    "~/Scripts/js/common/domValidator.js",
                    "~/Scripts/js/common/myPendingTasksHelper.js",
                    // SignalR
                    "~/Scripts/quickResponseHelper.js",
                    // Favicon logic
                    "~/Scripts/faviconLogic.js",
                    // IndxedDB Helper
                    "~/Scripts/js/common/indexedDBHelper.js",
                    "~/Scripts/loader/main-page-loader-player.js")
            );

            // Full list-page bundle. The bootstrap-table core precedes its locale files and
            // extensions, the three query-builder files end with query-builder.js, and QWebList.js
            // comes last so that every library before it is already loaded. It holds no jQuery or
            // Bootstrap, so those have to be on the page first, as the siteLayout bundle provides
            // them.
            bundles.Add(new JsBundle("~/Bundles/tableFull").Include(
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/export/bootstrap-table-export.js",
                    "~/Scripts/bootstrap-table/tableExport.js",
                    "~/Scripts/bootstrap-table/tableExport/libs/js-xlsx/xlsx.core.min.js",
                    "~/Scripts/bootstrap-table/extensions/mobile/bootstrap-table-mobile.js",
                    "~/Scripts/bootstrap-table/extensions/multiple-search/bootstrap-table-multiple-search.min.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/daterangepicker.js",
                    "~/Scripts/bootstrap-datetimepicker.min.js",
                    "~/Scripts/jquery-queryBuilder/jQuery.extendext.min.js",
                    "~/Scripts/jquery-queryBuilder/doT.min.js",
                    "~/Scripts/jquery-queryBuilder/query-builder.js",
                    "~/Scripts/jquery.contextMenu.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/QWebList.js"));

            // Style companion to tableFull: context menu, tokenize, date picker, bootstrap-table
            // and query-builder styles, with QFilters.css last so its rules follow the library
            // styles.
            bundles.Add(new StyleBundle("~/Bundles/tableFullCSS").Include(
                    "~/Content/jquery.contextMenu.min.css",
                    "~/Content/jquery.tokenize.css",
                    "~/Content/daterangepicker.css",
                    "~/Content/bootstrap-datetimepicker.min.css",
                    "~/Content/bootstrap-table/bootstrap-table.css",
                    "~/Content/jquery-queryBuilder/query-builder.qtheme.css",
                    "~/Content/QFilters.css"));

            // Dashboard bundle: the tableFull list without bootstrap-datetimepicker, with
            // accent-neutralise moved into the KPI group. After it come the chart libraries, with
            // Raphael ahead of JustGage, which draws with it, and the KPI grid scripts. lodash and
            // touch-punch precede gridstack.all.js, and QCustomDashboard.js is last.
            bundles.Add(new JsBundle("~/Bundles/dashboard").Include(
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/export/bootstrap-table-export.js",
                    "~/Scripts/bootstrap-table/tableExport.js",
                    "~/Scripts/bootstrap-table/tableExport/libs/js-xlsx/xlsx.core.min.js",
                    "~/Scripts/bootstrap-table/extensions/mobile/bootstrap-table-mobile.js",
                    "~/Scripts/bootstrap-table/extensions/multiple-search/bootstrap-table-multiple-search.min.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/daterangepicker.js",
                    "~/Scripts/jquery-queryBuilder/jQuery.extendext.min.js",
                    "~/Scripts/jquery-queryBuilder/doT.min.js",
                    "~/Scripts/jquery-queryBuilder/query-builder.js",
                    "~/Scripts/jquery.contextMenu.js",
                    "~/Scripts/QWebList.js",

                    // Charts
                    "~/Scripts/raphael-2.1.4.min.js",
                    "~/Scripts/thermometerBar.js",
                    "~/Scripts/justgage.js",
                    "~/Scripts/Plotly/plotly.js",

                    // KPI
                    "~/Scripts/lodash.min.js",
                    "~/Scripts/jquery.ui.touch-punch.min.js",
                    "~/Scripts/gridstack/gridstack.all.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/js/kpi/displayGauge.js",
                    "~/Scripts/QCustomDashboard.js"));


            // Dashboard styles: context menu and bootstrap-table, plus both gridstack stylesheets,
            // with the base file ahead of the extra one.
            bundles.Add(new StyleBundle("~/Bundles/dashboardCSS").Include(
                    "~/Content/jquery.contextMenu.css",
                    "~/Content/bootstrap-table/bootstrap-table.css",
                    // gridstack
                    "~/Content/gridstack.min.css",
                    "~/Content/gridstack-extra.min.css"));

            // The only bundle here with the bootstrap-table cookie extension. It has no moment,
            // export, mobile or query-builder scripts.
            bundles.Add(new JsBundle("~/Bundles/tableListView").Include(
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js",
                    "~/Scripts/bootstrap-table/extensions/cookie/bootstrap-table-cookie.min.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/jquery.contextMenu.js"));

            // Smaller table bundle. moment and moment-timezone come first, then bootstrap-table
            // with its locales, mobile, accent-neutralise and toolbar. There is no context menu or
            // QWebList.
            bundles.Add(new JsBundle("~/Bundles/tableSimple").Include(
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/mobile/bootstrap-table-mobile.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js"));

            // Minimal table styles: the context menu and bootstrap-table only.
            bundles.Add(new StyleBundle("~/Bundles/tableSimpleCSS").Include(
                    "~/Content/jquery.contextMenu.min.css",
                    "~/Content/bootstrap-table/bootstrap-table.css"));

            // Custom form pages get a self-contained bundle. It repeats most of the siteLayout
            // head, from jQuery through userTimeZoneManager and QMenu. It then adds TinyMCE, file
            // input, numeric and date inputs, bootstrap-table, validation, the guided tour,
            // ScriptHost.js and the form components. It uses the CustomForms copy of
            // daterangepicker.js rather than the one directly under Scripts. tinymce.min.js
            // precedes its theme file, and fileinput.js precedes its two locale files.
            bundles.Add(new JsBundle("~/Bundles/customForm").Include(
                    "~/Scripts/jquery-3.1.1.min.js",
                    "~/Scripts/jquery-ui.min.js",
                    "~/Scripts/bootstrap.min.js",
                    "~/Scripts/jquery.tokenize.js",
                    "~/Scripts/jquery-confirm.min.js",
                    "~/Scripts/adminLTE/plugins/pace.js",
                    "~/Scripts/adminLTE/jquery.slimscroll.js",
                    "~/Scripts/adminLTE/app.min.js",
                    "~/Scripts/lobibox/lobibox.js",
                    "~/Scripts/modernizr.custom.63321.js",
                    "~/Scripts/jquery.dropdown.js",
                    "~/Scripts/QGlobal.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/localStorageHelper.js",
                    "~/Scripts/firebase/firebase-app.js",
                    "~/Scripts/firebase/firebase-messaging.js",
                    "~/Scripts/QNotificationSubscriber.js",
                    "~/Scripts/QMenuStorage.js",
                    "~/Scripts/js/common/fennoRixEnums.js",
                    "~/Scripts/js/common/serviceWorkerManager.js",
                    "~/Scripts/js/common/cookieMessageManager.js",
                    "~/Scripts/js/common/userTimeZoneManager.js",
                    "~/Scripts/QMenu.js",
                    "~/Scripts/tinymce/tinymce.min.js",
                    "~/Scripts/tinymce/themes/modern/theme.min.js",
                    "~/Scripts/bootstrap-fileinput/fileinput.js",
                    "~/Scripts/bootstrap-fileinput/fileinput_locale_es.js",
                    "~/Scripts/bootstrap-fileinput/fileinput_locale_pt.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/numeral/numeral.js",
                        "~/Scripts/CustomForms/daterangepicker.js",
                    "~/Scripts/bootstrap-datetimepicker.min.js",
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    // Vertical Navigation
                    "~/Scripts/verticalNavigation.js",
                    // Validation
                    "~/Scripts/bootstrap-validator/validator.js",
                    // Guided Tour
                    "~/Scripts/bootstrap-tour.js",
                    // CustomForm base code
                    "~/Scripts/CustomForms/ScriptHost.js",
                    // CustomForm components
                    "~/Scripts/jquery.contextMenu.js",
                    "~/Scripts/jquery-ui.min.js", // although QWebList includes it, in this bundle it must be placed after jquery.contextMenu.js (isue #40025)
                    "~/Scripts/QWebList.js",
                    "~/Scripts/CustomForms/FennoRixCommon.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",

                    "~/Scripts/CustomForms/QAttachments.js",                    
                    // SignalR
                    "~/Scripts/js/common/myPendingTasksHelper.js",
                    "~/Scripts/quickResponseHelper.js",
                    // Favicon logic
                    "~/Scripts/faviconLogic.js",
                    "~/Scripts/js/common/indexedDBHelper.js"));

            // Same sequence as customForm, except that it drops pace.js, myPendingTasksHelper.js
            // and quickResponseHelper.js and ends with the reCAPTCHA validation and iFrame helper
            // scripts. The two lists are written out separately, so an edit to one does not reach
            // the other.
            bundles.Add(new JsBundle("~/Bundles/customFormGuest").Include(
                    "~/Scripts/jquery-3.1.1.min.js",
                    "~/Scripts/jquery-ui.min.js",
                    "~/Scripts/bootstrap.min.js",
                    "~/Scripts/jquery.tokenize.js",
                    "~/Scripts/jquery-confirm.min.js",
                    "~/Scripts/adminLTE/jquery.slimscroll.js",
                    "~/Scripts/adminLTE/app.min.js",
                    "~/Scripts/lobibox/lobibox.js",
                    "~/Scripts/modernizr.custom.63321.js",
                    "~/Scripts/jquery.dropdown.js",
                    "~/Scripts/QGlobal.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/localStorageHelper.js",
                    "~/Scripts/firebase/firebase-app.js",
                    "~/Scripts/firebase/firebase-messaging.js",
                    "~/Scripts/QNotificationSubscriber.js",
                    "~/Scripts/QMenuStorage.js",
                    "~/Scripts/js/common/fennoRixEnums.js",
                    "~/Scripts/js/common/serviceWorkerManager.js",
                    "~/Scripts/js/common/cookieMessageManager.js",
                    "~/Scripts/js/common/userTimeZoneManager.js",
                    "~/Scripts/QMenu.js",
                    "~/Scripts/tinymce/tinymce.min.js",
                    "~/Scripts/tinymce/themes/modern/theme.min.js",
                    "~/Scripts/bootstrap-fileinput/fileinput.js",
                    "~/Scripts/bootstrap-fileinput/fileinput_locale_es.js",
                    "~/Scripts/bootstrap-fileinput/fileinput_locale_pt.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/numeral/numeral.js",
                        "~/Scripts/CustomForms/daterangepicker.js",
                    "~/Scripts/bootstrap-datetimepicker.min.js",
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    // Vertical Navigation
                    "~/Scripts/verticalNavigation.js",
                    // Validation
                    "~/Scripts/bootstrap-validator/validator.js",
                    // Guided Tour
                    "~/Scripts/bootstrap-tour.js",
                    // CustomForm base code
                    "~/Scripts/CustomForms/ScriptHost.js",
                    // CustomForm components
                    "~/Scripts/jquery.contextMenu.js",
                    // although QWebList includes it, in this bundle it must be placed after jquery.contextMenu.js (isue #40025)
                    "~/Scripts/jquery-ui.min.js",
                    "~/Scripts/QWebList.js",
                    "~/Scripts/CustomForms/FennoRixCommon.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/CustomForms/QAttachments.js",
                    // Favicon logic.
                    "~/Scripts/faviconLogic.js",
                    // IndexedDBHelper
                    "~/Scripts/js/common/indexedDBHelper.js",
                    
                    // reCAPTCHA validation
                    "~/Scripts/CustomForms/reCAPTCHAValidation.js",
                    // iFrame integration.
                    "~/Scripts/CustomForms/iFrameFormHelper.js"));

            // Uses the CustomForms copy of daterangepicker.css, as the custom form script bundles
            // use the CustomForms daterangepicker.js. QCustomForm.css is last, so its rules follow
            // the library and navigation styles.
            bundles.Add(new StyleBundle("~/Bundles/customFormCSS").Include(
                    "~/Content/CustomForms/daterangepicker.css",
                    "~/Content/bootstrap-datetimepicker.min.css",
                    "~/Content/bootstrap-dialog.min.css",
                    "~/Content/bootstrap-fileinput/fileinput.css",
                    "~/Content/bootstrap-tour.min.css",
                    "~/Content/jquery.contextMenu.css",
                    "~/Content/jquery-ui.min.css",
                    // Vertical Navigation
                    "~/Content/verticalNavigation.css",
                    "~/Content/QCustomForm.css"));

            // Unlike the bundles above, this one is built into a variable so the shared
            // transformer can be appended to its Transforms before it is registered. Its file list
            // matches tableFullCSS up to the query-builder theme, then adds iCheck, color picker
            // and jstree styles, with QFilters.css last.
            var editKpiCSS = new StyleBundle("~/Bundles/editKpiCSS").Include(
                "~/Content/jquery.contextMenu.min.css",
                "~/Content/jquery.tokenize.css",
                "~/Content/daterangepicker.css",
                "~/Content/bootstrap-datetimepicker.min.css",
                "~/Content/bootstrap-table/bootstrap-table.css",
                // Please note: custom Filters replace QueryBuilder.
                "~/Content/jquery-queryBuilder/query-builder.qtheme.css",
                // icheck
                "~/Content/adminLTE/plugins/iCheck/minimal/blue.css",
                // color piker
                "~/Content/adminLTE/plugins/colorPicker/bootstrap-colorpicker.min.css",
                // jstree
                "~/Content/jstree/themes/default/style.min.css",
                "~/Content/QFilters.css"
            );
            // The same StyleTransformer object the twelve layout bundles use. No other page-level
            // bundle in this method receives it.
            editKpiCSS.Transforms.Add(styleTransformer);

            bundles.Add(editKpiCSS);

            // KPI editing scripts: the tableFull libraries plus iCheck, color picker and jstree,
            // then the formula scripts, with QKpiSettings.js last. It starts with touch-punch and
            // lodash and holds no jQuery, jQuery UI or Bootstrap, so those have to be on the page
            // already. touch-punch patches jQuery UI and needs it loaded first.
            bundles.Add(new JsBundle("~/Bundles/editKpi").Include(
                    "~/Scripts/jquery.ui.touch-punch.min.js",
                    "~/Scripts/lodash.min.js",
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/export/bootstrap-table-export.js",
                    "~/Scripts/bootstrap-table/tableExport.js",
                    "~/Scripts/bootstrap-table/tableExport/libs/js-xlsx/xlsx.core.min.js",
                    "~/Scripts/bootstrap-table/extensions/mobile/bootstrap-table-mobile.js",
                    "~/Scripts/bootstrap-table/extensions/multiple-search/bootstrap-table-multiple-search.min.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js",
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/daterangepicker.js",
                    "~/Scripts/jquery-queryBuilder/jQuery.extendext.min.js",
                    "~/Scripts/jquery-queryBuilder/doT.min.js",
                    "~/Scripts/jquery-queryBuilder/query-builder.js",
                    "~/Scripts/jquery.contextMenu.js",
                    "~/Scripts/QWebList.js",
                    "~/scripts/bootstrap-datetimepicker.min.js",
                    // icheck
                    "~/Scripts/adminLTE/plugins/icheck.min.js",
                    // color picker
                    "~/Scripts/adminLTE/plugins/bootstrap-colorpicker.min.js",
                    // jstree
                    "~/Scripts/jstree.js",
                    // Inmediate solution to Class EnumFormulaType ambigous references. 
                    // Another solution would be more elegant renaming Class EnumFormulaType.
                    "~/Scripts/QFormulaHelper.js",
                    "~/Scripts/QManageFormulas.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/QKpiSettings.js"));

            // KPI display scripts: moment, date pickers, autoNumeric and query-builder ahead of
            // QWebList.js and QDisplayKpi.js. Here doT.min.js is listed before
            // jQuery.extendext.min.js, the reverse of the other bundles, and both still precede
            // query-builder.js. No bootstrap-table file is included.
            bundles.Add(new JsBundle("~/Bundles/displayKpi").Include(
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/daterangepicker.js",
                    "~/Scripts/autoNumeric/autoNumeric.js",
                    "~/Scripts/bootstrap-datetimepicker.min.js",
                    "~/Scripts/jquery-queryBuilder/doT.min.js",
                    "~/Scripts/jquery-queryBuilder/jQuery.extendext.min.js",
                    "~/Scripts/jquery-queryBuilder/query-builder.js",
                    "~/Scripts/QWebList.js",
                    "~/Scripts/QDisplayKpi.js"));

            // KPI display styles: date picker and query-builder styles, with QFilters.css last.
            bundles.Add(new StyleBundle("~/Bundles/displayKpiCSS").Include(
                    "~/Content/daterangepicker.css",
                    "~/Content/bootstrap-datetimepicker.min.css",
                    "~/Content/jquery-queryBuilder/query-builder.qtheme.css",
                    "~/Content/QFilters.css"));

            // Formula display scripts: the same table files as tableSimple, with toolbar and
            // accent-neutralise swapped, then lodash, QWebList.js and FormulaHelper.js last.
            // FormulaHelper.js is a different file from the QFormulaHelper.js listed in editKpi.
            bundles.Add(new JsBundle("~/Bundles/displayFormula").Include(
                    "~/Scripts/moment-with-locales.js",
                    "~/Scripts/moment-timezone-with-data.js",
                    "~/Scripts/bootstrap-table/bootstrap-table.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-es.js",
                    "~/Scripts/bootstrap-table/locale/bootstrap-table-pt.js",
                    "~/Scripts/bootstrap-table/extensions/mobile/bootstrap-table-mobile.js",
                    "~/Scripts/bootstrap-table/extensions/toolbar/bootstrap-table-toolbar.min.js",
                    "~/Scripts/bootstrap-table/extensions/accent-neutralise/bootstrap-table-accent-neutralise.js",
                    "~/Scripts/lodash.min.js",
                    "~/Scripts/QWebList.js",
                    "~/Scripts/FormulaHelper.js"));

            // BPMN diagram styles from the linked bpmnIo folder, with graph.css last so its rules
            // follow them.
            bundles.Add(new StyleBundle("~/Bundles/displayBpmnGraphCSS").Include(
                    "~/Content/linked/bpmnIo/bpmn-codes.css",
                    "~/Content/linked/bpmnIo/bpmn-embedded.css",
                    "~/Content/linked/bpmnIo/bpmn.css",
                    "~/Content/linked/bpmnIo/diagram-js.css",
                    "~/Content/graph.css"));

            // The navigated viewer library is listed first, so displayBpmnGraph.js loads after it.
            bundles.Add(new JsBundle("~/Bundles/displayBpmnGraph").Include(
                    "~/Scripts/js/bpmnIo/bpmn-navigated-viewer.js",
                    "~/Scripts/js/graph/displayBpmnGraph.js"));            

            // The flow variant adds fennorixConstants before the graph scripts.
            // displayFlowBpmnGraph.js is placed after displayBpmnGraph.js.
            bundles.Add(new JsBundle("~/Bundles/displayFlowBpmnGraph").Include(
                    "~/Scripts/js/bpmnIo/bpmn-navigated-viewer.js",
                    "~/Scripts/js/common/fennorixConstants.js",
                    "~/Scripts/js/graph/displayBpmnGraph.js",
                    "~/Scripts/js/graph/displayFlowBpmnGraph.js"));
        }

        /// <summary>
        /// Builds one layout style bundle from the 16 common files and then the extra files in
        /// argument order, and appends the shared transformer. It does not register the result; the
        /// caller adds it to the collection. Each call creates a new StyleBundle, so the twelve
        /// bundles share no file list, only the transformer object.
        /// </summary>
        private static Bundle CreateSiteLayoutStyleBundle(string bundleName, StyleTransformer styleTransformer, params string[] styles)
        {
            // Common base for every skin, in cascade order. Third-party plugin and framework
            // styles come first, then AdminLTE and theme-styles, then the site's own sheets,
            // ending with layoutBaseStyles. Include returns the same bundle, so the stored result
            // is the one the loop below extends.
            Bundle siteLayoutStyleBundle = new StyleBundle(bundleName).Include(
                    "~/Content/jquery.tokenize.css",
                    "~/Content/jquery-ui.min.css",
                    // Maintained on disk - css is on Installation manager
                    "~/Content/bootstrap.min.css",
                    // Style used by AdminLTE and Bootstrap.
                    "~/Content/font-awesome.min.css",
                    "~/Content/jquery-confirm.min.css",
                    // Layout predefined styles
                    "~/Content/lobibox/Lobibox.min.css",
                    "~/Content/adminLTE/AdminLTE.css",
                    "~/Content/themes/theme-styles.min.css",
                    // Changes action menu styles.
                    "~/Content/dropDownStyles.css",
                    "~/Content/qflowicons.css",
                    // New Mockup layout            
                    "~/Content/QLayout.css",
                    // header new styles.
                    "~/Content/headerStyles.min.css",
                    // necessary for applications with security groups
                    "~/Content/FennoRixCommon.css",
                    // last styles to load.
                    "~/Content/main.css",
                    // sign in buttons
                    "~/Content/SignInButtons/SignInButtons.min.css",
                    // Site Layout
                    "~/Content/linked/site/layoutBaseStyles.min.css");         

                // Appends the skin and theme files after the common base, so they follow main.css
                // and layoutBaseStyles in the combined output and override earlier rules of equal
                // specificity. With no extra arguments the loop does nothing and the bundle holds
                // only the 16 base files. Passing null explicitly for styles makes foreach throw
                // NullReferenceException.
                foreach (string style in styles)
                {
                    // Included one at a time in argument order. Every call in RegisterBundles
                    // passes the skin file before the theme file, so theme rules come after skin
                    // rules.
                    siteLayoutStyleBundle.Include(style);
                }

            // Every bundle built here receives the same transformer object. This method neither
            // copies nor configures it, so any setting on it applies to all thirteen bundles that
            // hold it.
            siteLayoutStyleBundle.Transforms.Add(styleTransformer);

            // Returned unregistered. RegisterBundles keeps the twelve results in locals and adds
            // them all together after the last one is built.
            return siteLayoutStyleBundle;
        }
    }    
}
