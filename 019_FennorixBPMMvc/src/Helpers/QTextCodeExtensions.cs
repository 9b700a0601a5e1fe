/*
 * Builds the markup for a code editor property as one HTML string. It renders a header with
 * language radio buttons and a hidden theme picker, then an editor div holding the HTML-encoded
 * value, then an empty footer. When the model runs code and is not read-only, it adds an action
 * bar, an output tab strip and a results console. AllowRunningCode is checked at three separate
 * points: it decides whether the results tab, the tab content section and the execute button are
 * added. The chosen language is sent back through a hidden field built from the model's language
 * property.
 */
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Helpers;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Fennorix.BPM.Mvc.Properties;
using QRes = Qframework.Web.Mvc.Properties.Resources;

namespace Fennorix.BPM.Mvc.Helpers
{
    public static class QTextCodeExtensions
    {
        public static MvcHtmlString QTextCode(this HtmlHelper helper, PropertyModel codeEditorModel, string name, int instance, List<KeyValuePair<string, string>> dependencies = null, List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            // A model that is not a CodeEditorModel throws InvalidCastException here.
            var model = (CodeEditorModel)codeEditorModel;

            var containerTag = new TagBuilder("div");
            containerTag.Attributes["class"] = "property";

            var editorHeader = new TagBuilder("div");
            editorHeader.Attributes["class"] = "editor-header";

            var languagesDiv = new TagBuilder("div");
            languagesDiv.Attributes["class"] = "editor-languages";

            // Radio buttons appear only when there is more than one language. With zero or one
            // entry the languages div stays empty, and the language still travels in the hidden
            // field.
            if (model.LanguagesList.Count > 1)
            {
                var languageLabel = new TagBuilder("span")
                {
                    Attributes =
                    {
                        ["class"] = "title"
                    },
                    InnerHtml = model.LanguageEditorText ?? Resources.Language
                }.ToString();

                foreach (var listItem in model.LanguagesList)
                {
                    var dic = new Dictionary<string, object>();
                    dic.Add("class", "editor-languages-radio");
                    // The id is "rbt_{Name}_{Value}" while the radio group name is "rbt_{Name}".
                    // For Name "Script" and value "cs" this gives the id rbt_Script_cs, which the
                    // label below targets, so clicking the label selects that radio.
                    dic.Add("id", "rbt_" + model.Name + "_" + listItem.Value);

                    string radioControl = helper.RadioButton("rbt_" + model.Name, listItem.Value, listItem.Selected, dic).ToString();
                    string radioLabel = helper.Label("rbt_" + model.Name + "_" + listItem.Value, helper.Encode(listItem.Text)).ToString();
                    var option = radioControl + radioLabel;

                    // Each radio and label pair is appended after the title span that
                    // languageLabel started with.
                    languageLabel += option;
                }
                languagesDiv.InnerHtml = languageLabel;
            }

            var themesDiv = new TagBuilder("div");
            themesDiv.Attributes["class"] = "editor-theme";
            // The theme block is rendered hidden. Its dropdown is named "editor-theme" and filled
            // from ThemesList.
            themesDiv.Attributes["style"] = "display: none;";

            var themesLabel = new TagBuilder("span")
            {
                Attributes =
                {
                    ["class"] = "title"
                },
                InnerHtml = Resources.Theme
            }.ToString() + helper.DropDownList("editor-theme", model.ThemesList)?.ToString();

            themesDiv.InnerHtml = themesLabel;

            editorHeader.InnerHtml = languagesDiv.ToString() + themesDiv.ToString();

            // The id joins name and instance, so name "Code" with instance 0 gives
            // SimpleControlValue_Code_0. CreateSanitizedId replaces characters that are not valid
            // in an id. The value is encoded so the code shows as text rather than markup.
            var simpleData = new TagBuilder("div")
            {
                Attributes =
                {
                    ["id"] = TagBuilder.CreateSanitizedId($@"SimpleControlValue_{name}_{instance}"),
                    ["class"] = "editor-data"
                },
                InnerHtml = helper.Encode(model.Value)
            };

            var editor = new TagBuilder("div")
            {
                Attributes =
                {
                    ["class"] = "editor"
                }
            };

            editor.InnerHtml = simpleData.ToString();

            var editorFooter = new TagBuilder("div");
            editorFooter.Attributes["class"] = "editor-footer";

            var extraControlsMarkup = string.Empty;
            // Without RunsCode, or in read-only scope, extraControlsMarkup stays empty and only
            // the header, editor, footer and hidden field are rendered.
            if (model.RunsCode && model.Scope != ItemScope.ReadOnly)
            {
                // This id is the fixed string "CodeOutput" and is not derived from name or
                // instance. The "hide" class starts the tab strip hidden.
                var output = new TagBuilder("ul")
                {
                    Attributes =
                    {
                        ["id"] = "CodeOutput",
                        ["class"] = "editor-log-output hide"
                    }
                };

                // The errors tab is always added and starts with the tab-enabled class.
                var tabCompile = new TagBuilder("li")
                {
                    Attributes =
                    {
                        ["class"] = "tab-button-item tab-enabled"
                    },
                    InnerHtml = "<span>" + QRes.Error + "</span>"
                };

                if (model.AllowRunningCode)
                {
                    var tabOutput = new TagBuilder("li")
                    {
                        Attributes =
                        {
                            ["class"] = "tab-button-item"
                        },
                        InnerHtml = "<span>" + Resources.Results + "</span>"
                    };

                    output.InnerHtml = tabCompile.ToString() + tabOutput.ToString();
                }
                else
                {
                    // With running disabled, only the errors tab is present, and its class becomes
                    // "tab-button-item tab-enabled nothing".
                    tabCompile.Attributes["class"] = tabCompile.Attributes["class"] + " nothing";
                    output.InnerHtml = tabCompile.ToString();
                }

                var outputConsole = new TagBuilder("div")
                {
                    Attributes =
                    {
                        ["class"] = "editor-log-output-console"
                    }
                };

                var resultsContainer = new TagBuilder("div")
                {
                    Attributes =
                    {
                        ["class"] = "editor-log-output-results"
                    }
                };

                // The id is the sanitized name plus "_CodeResultsConsole". The data attributes set
                // the console's starting flags. The values in braces are written into the markup
                // exactly as shown.
                var resultsConsole = new TagBuilder("pre")
                {
                    Attributes =
                    {
                        ["id"] = TagBuilder.CreateSanitizedId(name) + "_CodeResultsConsole",
                        ["class"] = "codeResultsConsole",
                        ["data-editor-status"] = "{userstatus}",
                        ["data-auto-compiling"] = "false",
                        ["data-console-show"] = "false",
                        ["data-compile-errors"] = "false",
                        ["data-execution"] = "false",
                        ["data-running"] = "false",
                        ["data-editor"] = "true",
                        ["data-console"] = "true",
                        ["data-dirty"] = "false",
                        ["data-compiled"] = "true",
                        ["data-enabled"] = "true",
                        ["data-loading-description"] = "{editorloadingdescription}",
                        ["data-loading-image"] = "{editorloadingimage}",
                    }
                };

                if (model.AllowRunningCode)
                {
                    var tabOutputContent = new TagBuilder("section")
                    {
                        Attributes =
                        {
                            ["class"] = "tab-content-item",
                            ["data-type-id"] = string.Empty
                        }
                    };

                    var tabOutputContents = new TagBuilder("div")
                    {
                        Attributes =
                        {
                            ["class"] = "tab-contents"
                        },
                        InnerHtml = tabOutputContent.ToString()
                    };

                    // When running is allowed, the results container starts hidden and is followed
                    // by an empty tab content section. Otherwise the container is visible and is
                    // the console's only child.
                    resultsContainer.Attributes["style"] = "display: none;";
                    resultsContainer.InnerHtml = resultsConsole.ToString();
                    outputConsole.InnerHtml = resultsContainer.ToString() + tabOutputContents.ToString();
                }
                else
                {
                    resultsContainer.InnerHtml = resultsConsole.ToString();
                    outputConsole.InnerHtml = resultsContainer.ToString();
                }

                var actions = new TagBuilder("div")
                {
                    Attributes =
                    {
                        ["class"] = "codeActionsBar"
                    }
                };

                // The compile button is always present. Its data-title comes from resources, while
                // its visible text is the literal "Compile".
                var buttonCompile = new TagBuilder("button")
                {
                    Attributes =
                    {
                        ["type"] = "button",
                        ["class"] = "qAction",
                        ["data-value"] = "compile",
                        ["data-title"] = Resources.Compile
                    },
                    InnerHtml = "Compile"
                };

                actions.InnerHtml = buttonCompile.ToString();

                if (model.AllowRunningCode)
                {
                    var buttonExecute = new TagBuilder("button")
                    {
                        Attributes =
                        {
                            ["type"] = "button",
                            ["class"] = "qAction execute",
                            ["data-value"] = "execute",
                            ["data-title"] = Resources.Execute
                        },
                        InnerHtml = "Execute"
                    };
                    // The execute button is appended after compile with +=, so compile stays
                    // first.
                    actions.InnerHtml += buttonExecute.ToString();
                }

                // Order in the page: action buttons, then the tab strip, then the console.
                extraControlsMarkup = actions.ToString() + output.ToString() + outputConsole.ToString();
            }

            // Language is held in a hidden
            var hiddenLanguage = helper.QHidden(model.LanguagePropertyModel,
                ((InteractionItemModel)model.LanguagePropertyModel).GetBindName(), instance, null, null, null);

            // Concatenating a TagBuilder with a string calls its ToString. The hidden language
            // field is last in the container.
            containerTag.InnerHtml = editorHeader + editor.ToString() + editorFooter.ToString() + extraControlsMarkup + hiddenLanguage;

            return new MvcHtmlString(containerTag.ToString());
        }
    }
}
