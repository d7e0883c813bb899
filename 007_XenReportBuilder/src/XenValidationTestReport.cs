/*
 * Builds a validation report as one HTML file plus a data script and a main script, from Razor
 * templates and a result set's INPUTINFO.json. report_generate drives the sequence: it stores the
 * arguments, loads result info, renders the three templates into ReportHtml_ and the two
 * JavaScript holders, then _report_contents_build adds a Main tab and one tab and content pane per
 * model while collecting each model's script pieces. The template helpers and output_write read
 * Argments_.reportInfo, so they only work after report_generate has set Argments_. test_build and
 * test_edit only produce sample markup.
 */
using System;
using System.IO;
using XenCommon;
using HtmlAgilityPack;
using Newtonsoft.Json;
using RazorEngine.Templating;

namespace XenReportBuilder
{
    public class XenValidationTestReport
    {
        public XenValidationTestReportSettings Settings_ { get; set; }
        public HtmlDocument ReportHtml_ { get; set; }
        public JavaScript DataJavaScript_ { get; set; }
        public JavaScript ReportJavaScript_ { get; set; }

        public XenResultInfo XenResultInfo_ { get; set; }
        public ValidTestArguments Argments_ { get; set; }

        public RenderData RenderData_ { get; set; }

        public XenValidationTestReport(XenValidationTestReportSettings reportSettings)
        {
            ReportHtml_         = new HtmlDocument();
            DataJavaScript_     = new JavaScript();
            ReportJavaScript_   = new JavaScript();

            Settings_           = reportSettings;

            RenderData_         = new RenderData(this);
        }
        /// <summary>
        /// Model handed to the main summary template; it keeps a reference back to the report so
        /// the template can reach the rest of it.
        /// </summary>
        public class RenderData
        {
            public RenderData(XenValidationTestReport owner)
            {
                Owner_ = owner;
                // At this point the owner's Argments_ is still unset, because the constructor
                // builds RenderData before any arguments exist; report_generate fills it in later.
                Argments = owner.Argments_;
                // Taken when the report object is constructed, not when report_generate runs.
                ReportGenTime = DateTime.Now;
            }

            public XenValidationTestReport Owner_ { get; set; }
            public ValidTestArguments Argments { get; set; }
            public DateTime ReportGenTime { get; set; }

            /// <summary>
            /// Stays null until _report_contents_build deserializes INPUTINFO.json, which happens
            /// before the summary template is rendered.
            /// </summary>
            public InputDataJson InputData { get; set; }
        }

        public void report_generate(ValidTestArguments argments)
        {
            this.Argments_ = argments;
            // Refreshes the copy taken in the constructor so templates reading RenderData_ see
            // these arguments.
            this.RenderData_.Argments = argments;

            this.XenResultInfo_ = new XenResultInfo(argments.resultInfo.SetName, argments.resultInfo.ScenName, argments.resultInfo.ResultName);
            // Must be loaded before the content build, because common_data_js reads TimeGrid_ from
            // it.
            XenResultInfo_.load_from_resultinfofile();

            // The templates are rendered only after Argments_ is set, since their file paths come
            // from it; the HTML must be loaded before the content build queries this DOM.
            ReportHtml_.LoadHtml(_report_main_template_html());
            DataJavaScript_.LoadJs(_report_data_template_js());
            ReportJavaScript_.LoadJs(_report_main_template_js());

            _report_contents_build();

            // CreateDirectory also creates missing parent directories; an existing directory is
            // left as is.
            if (!Directory.Exists(argments.reportInfo.ReportOutputFilesDir)) {
                Directory.CreateDirectory(argments.reportInfo.ReportOutputFilesDir);
            }
            // WriteContentTo serializes the whole DOM, including the tabs and panes added during
            // the content build.
            output_write(argments.reportInfo.ReportOutputHtmlFileName, ReportHtml_.DocumentNode.WriteContentTo());
            output_write(argments.reportInfo.ReportDataOutputJsFileName, DataJavaScript_.code_generate());
            output_write(argments.reportInfo.ReportMainOutputJsFileName, ReportJavaScript_.code_generate());
        }


        private void _report_contents_build()
        {
            var resultpath = this.Argments_.result_path();
            // The path is joined with a backslash, so a result path "R\\set1" gives
            // "R\\set1\\INPUTINFO.json".
            var path_inputinfo = resultpath + "\\INPUTINFO.json";
            // A missing input file aborts the report before any output file is written.
            if (!File.Exists(path_inputinfo)) {
                throw new FileNotFoundException("INPUTINFO.json does not exist", path_inputinfo);
            }
            var content_inputinfo = File.ReadAllText(path_inputinfo);
            this.RenderData_.InputData = JsonConvert.DeserializeObject<InputDataJson>(content_inputinfo);

            // The rendered main template must contain a list inside a div and a div whose id
            // contains 'model_tab_content'; otherwise SelectSingleNode returns null and adding
            // children fails.
            var html_models_ul      = ReportHtml_.DocumentNode.SelectSingleNode("//body//div//ul");
            var html_models_divs    = ReportHtml_.DocumentNode.SelectSingleNode("//body//div//div[contains(@id,'model_tab_content')]");
            // The Main tab is marked active, so it is the one shown first.
            string li_main          = "<li class=\"active\"><a data-toggle=\"tab\" href=\"#" + "Main" + "\">" + "Main" + "</a></li>" + "\\n";
            HtmlNode node_li_main   = HtmlNode.CreateNode(li_main);
            html_models_ul.ChildNodes.Add(node_li_main);

            // Rendered here rather than with the other templates because it needs InputData, which
            // was set just above.
            HtmlNode node_main_model = HtmlNode.CreateNode(_report_model_main_summary_template_html());
            html_models_divs.ChildNodes.Add(node_main_model);

            // The shared data block goes in first, so it precedes every model's data in the data
            // script.
            DataJavaScript_.CodePieces_.Add(common_data_js());

            // Each model adds one tab, one content pane and one piece to each script, in the order
            // of the models collection.
            foreach (var model_kv in this.RenderData_.InputData.processes.models){
                Program.Logger_.add_log(model_kv.Value.name + " " + model_kv.Value.type + " -> generating...");
                try {
            // GetModel picks the model object from the input entry and the loaded result info.
            var model               = ProcessModel.GetModel(
                                model_kv.Value,
                                this.XenResultInfo_);

                    model.build_report();

                    // The model's name serves both as the tab label and as the '#' link target the
                    // tab switches to.
                    string li           = "<li><a data-toggle=\"tab\" href=\"#" + model.RenderData_.Name + "\">" + model.RenderData_.Name + "</a></li>" + "\n";
                    HtmlNode node_li    = HtmlNode.CreateNode(li);
                    html_models_ul.ChildNodes.Add(node_li);
                    // HtmlNode.CreateNode builds one node from the markup, so Html_ is expected to
                    // have a single root element.
                    HtmlNode node       = HtmlNode.CreateNode(model.Html_);
                    html_models_divs.ChildNodes.Add(node);

                    DataJavaScript_.CodePieces_.Add(model.ModelDataJs_);
                    ReportJavaScript_.CodePieces_.Add(model.ModelJs_);
                } catch (Exception ex) {
                    Program.Logger_.add_log(model_kv.Value.name + " " + model_kv.Value.type + " -> fail...");
                    // Rethrowing stops the loop at the first failing model, so later models are
                    // skipped and no files are written.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Declares the array variable t_grid holding the result's time grid times, which all
        /// models' data can share.
        /// </summary>
        private JavaScriptCodePiece common_data_js()
        {
            var js = new JavaScriptCodeBlock();
            js.add_variable("t_grid", JavaScriptVariable._Type.Array, XenResultInfo_.TimeGrid_.Times_);
            return js;
        }

        private string _report_main_template_html()
        {
            Program.Logger_.add_log("report html template -> generating...");

            string temp_content = File.ReadAllText(Path.Combine(this.Argments_.reportInfo.ReportTemplateFilesDir, this.Argments_.reportInfo.ReportTemplateHtmlFileName));
            // The report object itself is the template model, under a fixed cache key distinct
            // from the other templates.
            var result = RazorEngine.Engine.Razor.RunCompile(temp_content, "mainreportKey", null, (object)this);
            return result;
        }
        private string _report_model_main_summary_template_html()
        {
            Program.Logger_.add_log("report html template -> generating...");

            string temp_content = File.ReadAllText(Path.Combine(this.Argments_.reportInfo.ReportModelTemplateFilesDir,
                                                               this.Argments_.reportInfo.ReportModelMainSummaryTemplateHtmlFileName));
            // Unlike the other templates, this one receives RenderData_ as its model.
            var result = RazorEngine.Engine.Razor.RunCompile(temp_content, "mainsummaryreportKey", null, (object)this.RenderData_);
            return result;
        }
        private string _report_data_template_js()
        {
            Program.Logger_.add_log("report data js template -> generating...");

            string temp_content = File.ReadAllText(Path.Combine(this.Argments_.reportInfo.ReportTemplateFilesDir, this.Argments_.reportInfo.ReportDataTemplateJsFileName));
            var result = RazorEngine.Engine.Razor.RunCompile(temp_content, "reportdatajsKey", null, (object)this);
            return result;
        }
        private string _report_main_template_js()
        {
            Program.Logger_.add_log("report main js template -> generating...");

            string temp_content = File.ReadAllText(Path.Combine(this.Argments_.reportInfo.ReportTemplateFilesDir, this.Argments_.reportInfo.ReportMainTemplateJsFileName));
            var result = RazorEngine.Engine.Razor.RunCompile(temp_content, "reportmainjsKey", null, (object)this);
            return result;
        }

        /// <summary>
        /// Writes into the report output directory; File.WriteAllText replaces an existing file of
        /// the same name.
        /// </summary>
        private void output_write(string filename, string contents)
        {
            string filepath = Path.Combine(this.Argments_.reportInfo.ReportOutputFilesDir, filename);
            File.WriteAllText(filepath, contents);
            Program.Logger_.add_log(filename + " save done. : " + filepath);
        }

        // test
        public string test_build()
        {
            // Builds sample markup: a classed div holding a link that contains an image with id
            // "testid", followed by text.
            StringWriter stringWriter = new StringWriter();

            string content = "test";

            using (var writer = new System.Web.UI.HtmlTextWriter(stringWriter))
            {
                string ClassName = "ClassName";
                string Url = "http://www.dotnetperls.com/";
                string ImageUrl = "image.jpg";

                // 1.) Open two tags, render them.
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Class, ClassName);
                writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);

                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Href, Url);
                writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);

                // 2.) Render the image tag.
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, ImageUrl);
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Width, "60");
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Height, "60");
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Alt, "");
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Id, "testid");
                writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Img);
                writer.RenderEndTag();

                // 3.) Render a string.
                writer.Write(content);

                // 4.) End the tags.
                writer.RenderEndTag();
                writer.RenderEndTag();
            }

            return stringWriter.ToString();
        }
        public string test_edit()
        {
            HtmlDocument html = new HtmlDocument();
            // Relies on test_build giving the image the id "testid"; GetElementbyId returns null
            // if no element has it.
            html.LoadHtml(test_build());

            var node = html.GetElementbyId("testid");
            var node_test = HtmlNode.CreateNode("<p>testppp</p>");

            node.ChildNodes.Add(node_test);

            return html.Text;
        }
    }
}
