/*
 * Turns one input process model into report fragments: an HTML section rendered from a Razor
 * template, a JavaScript block of data arrays read from result files, and JavaScript rendered from
 * a shared template. GetModel picks the subclass from the type string. build_report must then run,
 * because it first creates RenderData, whose derived variable names are used both by template
 * rendering and by the data arrays. Result files are chosen from XenResultInfo_ by shock name,
 * calculation kind and model name, and a missing file yields a JavaScript comment in place of its
 * array.
 */
using Newtonsoft.Json;
using RazorEngine;
using RazorEngine.Text;
using RazorEngine.Templating;
using System;
using System.IO;
using System.Linq;
using XenCommon;
using XenInstallerDLL;
using XenReportBuilder.Javascript.Lib;

namespace XenReportBuilder
{
    public abstract class ProcessModel
    {
        /// <summary>
        /// Model name from the input; it matches result files by REF_INDEX_CD_ and, with
        /// parentheses removed, prefixes every JavaScript variable name.
        /// </summary>
        public string Name_;
        /// <summary>
        /// Model type string; it selects the HTML template file named Type_ + ".html" and is part
        /// of the Razor cache key.
        /// </summary>
        public string Type_;
        
        public XenResultInfo XenResultInfo_;

        /// <summary>
        /// Example: "a(b)" gives "ab", which can serve as an identifier prefix.
        /// </summary>
        public static string NameConvert(string name)
        {
            return name.Replace("(", "").Replace(")", "");
        }

        public ProcessModel(XenResultInfo XenResultInfo)
        {
            XenResultInfo_ = XenResultInfo;
        }

        #region report properties
        public string Html_ { get; set; }
        public JavaScriptCodePiece ModelDataJs_ { get; set; }
        public JavaScriptCodePiece ModelJs_ { get; set; }
        public RenderData RenderData_ { get; set; }

        #endregion

        #region build method
        //builder view html / cs / js
        public void build_report()
        {
            // RenderData must exist before the three steps below, since each one reads its
            // variable names or passes it to Razor.
            RenderData_ = new RenderData(this);

            Html_ = model_html();
            ModelDataJs_ = model_data_js();
            ModelJs_ = model_js();
        }
        /// <summary>
        /// Uses the template named after Type_ in the model template directory and falls back to
        /// model_default_html_template.html, then renders it with RenderData_ as the model.
        /// </summary>
        protected virtual string model_html()
        {
            string modelFile = Path.Combine(
               SystemVariables.Arguments_.reportInfo.ReportModelTemplateFilesDir, 
               Type_ + ".html");
            if (!File.Exists(modelFile))
                modelFile = Path.Combine(
               SystemVariables.Arguments_.reportInfo.ReportModelTemplateFilesDir,
                "model_default_html_template.html");
            string content = File.ReadAllText(modelFile);
            // Templates are compiled and cached under this key, and putting both name and type
            // into it keeps each model's entry separate.
            string result = Engine.Razor.RunCompile(content, Name_ + "_" + Type_ + "_modelKey", null, RenderData_);
            return result;
        }

        /// <summary>
        /// Joins the analytic, average and random-draw blocks in that order, and each block
        /// contributes either a var line or a warning comment.
        /// </summary>
        protected virtual JavaScriptCodePiece model_data_js()
        {
            JavaScriptCodeBlock modelJs = new JavaScriptCodeBlock();
            modelJs.add_code_piece(_analytic_data_js());
            modelJs.add_code_piece(_average_data_js());
            modelJs.add_code_piece(_randomz_data_js());
            return modelJs;
        }

        protected virtual JavaScriptCodePiece model_js()
        {
            Program.Logger_.add_log("model js template -> generating...");
            string modelJsTemplateContents =
                File.ReadAllText(Path.Combine(SystemVariables.Arguments_.reportInfo.ReportModelTemplateFilesDir, SystemVariables.Arguments_.reportInfo.ReportModelDefaultTemplateJsFileName));
            // Every model renders the same file under one fixed key, and only RenderData_ differs
            // between calls.
            string result = Engine.Razor.RunCompile(modelJsTemplateContents, "modeljsKey", null, RenderData_);
            RawStrJavaScriptCodePiece raw = new RawStrJavaScriptCodePiece();
            raw.Contents_ = result;
            return raw;
        }

        #endregion

        /// <summary>
        /// Takes the first BASE-shock result with calculation UNCONDITIONALEXPECTATION for this
        /// model and emits its Average_ series as the array named by AnalyticDataVName. Example:
        /// model "r(1)" gives var r1_analytic_data = [...].
        /// </summary>
        protected virtual JavaScriptCodePiece _analytic_data_js()
        {
            JavaScriptCodeBlock analyticDataJs = new JavaScriptCodeBlock();

            XenResultFile file = XenResultInfo_.ResultInfoFileList_.Where(
            resultFile => resultFile.SHOCK_NAME_ == "BASE"
            && resultFile.CALCULATION_ == "UNCONDITIONALEXPECTATION"
            && resultFile.REF_INDEX_CD_ == Name_).FirstOrDefault();
            if (file != null)
            {
                // The file is read and analysed before Average_ is taken, and all the data methods
                // keep this order.
                file.read_file();
                file.analysis();
                Tuple<string, JavaScriptVariable._Type, object> tuple =
                    new Tuple<string, JavaScriptVariable._Type, object>(RenderData_.AnalyticDataVName, JavaScriptVariable._Type.Array, file.Average_);
                analyticDataJs.add_variable(tuple);
            }
            else
            {
                analyticDataJs.add_warning("no data exist : " + Name_ + "_ BASE");
            }

            return analyticDataJs;
        }
        /// <summary>
        /// Same lookup with an empty calculation string, which selects the BASE result that has no
        /// calculation kind; its Average_ becomes the AverDataVName array.
        /// </summary>
        protected virtual JavaScriptCodePiece _average_data_js()
        {
            JavaScriptCodeBlock averDataJs = new JavaScriptCodeBlock();
            XenResultFile file = XenResultInfo_.ResultInfoFileList_.Where(
            resultFile => resultFile.SHOCK_NAME_ == "BASE"
            && resultFile.CALCULATION_ == ""
            && resultFile.REF_INDEX_CD_ == Name_).FirstOrDefault();
            if (file != null)
            {
                file.read_file();
                file.analysis();
                Tuple<string, JavaScriptVariable._Type, object> tuple =
                    new Tuple<string, JavaScriptVariable._Type, object>(RenderData_.AverDataVName, JavaScriptVariable._Type.Array, file.Average_);
                averDataJs.add_variable(tuple);
            }
            else
            {
                averDataJs.add_warning("no data exist : " + Name_ + "_ BASE");
            }

            return averDataJs;
        }

        protected virtual JavaScriptCodePiece _analytic_aver_diff_data_js()
        {
            JavaScriptCodeBlock diffAnalyticAverDataJs = new JavaScriptCodeBlock();
            XenResultFile file = XenResultInfo_.ResultInfoFileList_.Where(
            resultFile => resultFile.SHOCK_NAME_ == "BASE"
            && resultFile.CALCULATION_ == ""
            && resultFile.REF_INDEX_CD_ == Name_).FirstOrDefault();
            if (file != null)
            {
                file.read_file();
                file.analysis();
                Tuple<string, JavaScriptVariable._Type, object> tuple =
                    new Tuple<string, JavaScriptVariable._Type, object>(RenderData_.AverDataVName, JavaScriptVariable._Type.Array, file.Average_);
                diffAnalyticAverDataJs.add_variable(tuple);
            }
            else
            {
                diffAnalyticAverDataJs.add_warning("no data exist : " + Name_ + "_ BASE");
            }

            return diffAnalyticAverDataJs;
        }
        /// <summary>
        /// Selects the BASE result with calculation RANDOMZ and emits its Average_ as the
        /// RandomDataVName array.
        /// </summary>
        protected virtual JavaScriptCodePiece _randomz_data_js()
        {
            JavaScriptCodeBlock randomDataJs = new JavaScriptCodeBlock();
            XenResultFile file = XenResultInfo_.ResultInfoFileList_.Where(
            resultFile => resultFile.CALCULATION_ == "RANDOMZ"
            && resultFile.SHOCK_NAME_ == "BASE"
            && resultFile.REF_INDEX_CD_ == Name_).FirstOrDefault();
            if (file != null)
            {
                file.read_file();
                file.analysis();
                Tuple<string, JavaScriptVariable._Type, object> tuple =
                    new Tuple<string, JavaScriptVariable._Type, object>(RenderData_.RandomDataVName, JavaScriptVariable._Type.Array, file.Average_);
                randomDataJs.add_variable(tuple);
            }
            else
            {
                randomDataJs.add_warning("no data exist : " + Name_ + "_ BASE");
            }

            return randomDataJs;
        }

        /// <summary>
        /// Maps type "GBM" to GBM and "HW1F" to HW1F. Every other type, null included, also yields
        /// a GBM, which then renders through Type_.html or the default template.
        /// </summary>
        public static ProcessModel GetModel(InputDataJson.Model model, XenResultInfo resultInfo)
        {
            if (model.type == "GBM")
            {
                GBM gBM = new GBM(resultInfo);
                gBM.Name_ = model.name;
                gBM.Type_ = model.type;
                return gBM;
            }
            else if (model.type == "HW1F")
            {
                HW1F hW1F = new HW1F(resultInfo);
                hW1F.Name_ = model.name;
                hW1F.Type_ = model.type;
                return hW1F;
            }
            else // for testing
            {
                GBM gBM = new GBM(resultInfo);
                gBM.Name_ = model.name;
                gBM.Type_ = model.type;
                return gBM;
            }
        }

        #region subclasses for views
        /// <summary>
        /// View model passed to the Razor templates. Its constructor derives all names at once, so
        /// later changes to the model's Name_ do not reach it.
        /// </summary>
        public class RenderData
        {
            public RenderData(ProcessModel processModel)
            {
                ProcessModel_ = processModel;
                build();
            }
            private void build()
            {
                // Example: Name_ "x(1)" gives Name "x1", AnalyticDataVName "x1_analytic_data",
                // AverDataVName "x1_aver_data" and RandomDataVName "x1_randomz_data", and the data
                // arrays are declared under these names.
                Name = NameConvert(ProcessModel_.Name_);
                AnalyticAverName = Name + "_analytic_aver";
                AnalyticDataVName = Name + "_analytic_data";
                AverDataVName = Name + "_aver_data";
                AnalyticAverDiffDataVName = Name + "_analytic_aver_diff_data";
                RandomZName = Name + "_randomz";
                RandomDataVName = Name + "_randomz_data";
                
            }
            #region data attributes
            public ProcessModel ProcessModel_ { get; set; }
            public string Name { get; set; }
            public string AnalyticAverName { get; set; }
            public string AnalyticDataVName { get; set; }
            public string AverDataVName { get; set; }
            public string AnalyticAverDiffDataVName { get; set;  }
            public string RandomZName { get; set; }
            public string RandomDataVName { get; set; }



            #endregion


        }

        #endregion

    }

    /// <summary>
    /// Renders an inline notice naming the type instead of reading a template file, while data and
    /// model JavaScript still come from the base class.
    /// </summary>
    public class Unknown : ProcessModel
    {
        public Unknown(XenResultInfo xenResultInfo) : base(xenResultInfo) { }
        protected override string model_html()
        {
            return @"<div>unknown model type : " + Type_ + @"</div>";
        }
    }

    public class GBM : ProcessModel
    {
        public GBM(XenResultInfo xenResultInfo) : base(xenResultInfo) { }
    }

    public class HW1F : ProcessModel
    {
        public HW1F(XenResultInfo xenResultInfo) : base(xenResultInfo) { }
    }


}
