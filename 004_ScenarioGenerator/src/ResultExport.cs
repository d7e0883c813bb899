/*
 * Saves a ResultInfoFile to disk in one of several formats. The abstract base has two entry
 * points: export_as takes a path from a save dialog, and export builds a timestamped path under
 * SystemVariable.ExportPath_. Both hand a FileInfo to the subclass's build_file, then log the path
 * to MainWindow.OutputViewModel_ and show a message box. Each subclass sets Name_, ExportType_ and
 * FilterString_ in its constructor, and FilterString_ is both the dialog filter and the source of
 * the extension. The text exporters write each item of result.DataList_ as one line of its
 * Values_.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using _Excel = Microsoft.Office.Interop.Excel;

namespace ScenarioGenerator

{
    public abstract class ResultExport
    {

        public enum _ExportType
        {
            Csv,
            /// <summary>
            /// 엑셀 펑션 호출 함수 포함
            /// </summary>
            ExcelFunction,
            Text,
            Python
        }

        public string Name_ { get; set; }
        /// <summary>
        /// Uses the "label (*.ext)|*.ext" form; export takes the text after the last '*' as the
        /// extension, so "csv (*.csv)|*.csv" gives ".csv".
        /// </summary>
        public string FilterString_ { get; set; }
        /// <summary>
        /// The Xlsx exporter maps to ExcelFunction, not to a type of its own.
        /// </summary>
        public _ExportType ExportType_ { get; set; }
        /// <summary>
        /// ui에서 선택이 가능한지 확인
        /// </summary>
        public bool IsSelectable_ { get; set; }

        /// <summary>
        /// 다른 이름으로 저장하기
        /// </summary>
        /// <param name="result"></param>
        public void export_as(ResultInfoFile result)
        {

            SaveFileDialog fi = new SaveFileDialog();

            // The dialog opens in the same folder that export writes into.
            fi.InitialDirectory = SystemVariable.ExportPath_;
            fi.Filter = FilterString_;

            // ShowDialog returns bool?, so a cancel (false) or a null result both skip writing and
            // reporting.
            if (fi.ShowDialog() == true)
            {
                var fia = new FileInfo(fi.FileName);
                build_file(fia, result);

               MainWindow.OutputViewModel_.addOutput("file path -> " + fi.FileName);

               MessageBox.Show("export complete");
               MainWindow.OutputViewModel_.addOutput("export complete....");



            }



        }

        /// <summary>
        /// 저장하기
        /// </summary>
        /// <param name="result"></param>
        public void export(ResultInfoFile result)
        {
            // Path is ExportPath_\REF_DT__REF_INDEX_CD__timestamp with the extension of the
            // exporter's filter (.csv, .xlsx, .txt, .py), so two exports of the same result in one
            // second share a name and the second overwrites the first.
            var fileName = SystemVariable.ExportPath_ 
                +"\\"+result.REF_DT_
                + "_" + result.REF_INDEX_CD_
                    + "_"+DateTime.Now.ToString("yyyyMMddHHmmss") + FilterString_.Substring(FilterString_.LastIndexOf('*') + 1);
            var fi = new FileInfo(fileName);
            build_file(fi, result);

            MainWindow.OutputViewModel_.addOutput("file path -> " + fi.FullName);
            MessageBox.Show("export complete");
            MainWindow.OutputViewModel_.addOutput("export complete....");


        }


        /// <summary>
        /// Implementations create or overwrite the file at fi; the path is already settled by
        /// export or export_as.
        /// </summary>
        protected abstract void build_file(FileInfo fi,ResultInfoFile result);
    }




    public class ResultExportToExcelCsv : ResultExport
    {
        public ResultExportToExcelCsv()
        {
            Name_ = "Csv";
            ExportType_ = _ExportType.Csv;
            FilterString_= "csv (*.csv)|*.csv";
        }

        protected override void build_file(FileInfo fi,ResultInfoFile result)
        {
            // StreamWriter(path) overwrites any existing file and writes UTF-8 by default.
            var sw = new StreamWriter(fi.FullName);


            /// generate file variable
            
            for (int j = 0; j<result.DataList_.Count; ++j)
            {
                for (int c = 0; c < result.DataList_[j].Values_.Length; ++c)
                {
                    // Each value uses its default string form and is followed by a comma, so every
                    // line ends with a trailing comma.
                    sw.Write(result.DataList_[j].Values_[c]);
                    sw.Write(",");
                }
                sw.WriteLine();
            }
            sw.Close();



        }
    }


    public class ResultExportToExcelXlsx : ResultExport
    {
        public ResultExportToExcelXlsx()
        {
            Name_ = "Xlsx";
            ExportType_ = _ExportType.ExcelFunction;
            FilterString_ = "xlsx (*.xlsx)|*.xlsx";
        }
        protected override void build_file(FileInfo fi,ResultInfoFile result)
        {


            
            // Starts a new Excel instance through COM; DisplayAlerts off stops prompts such as the
            // one Excel raises when a sheet is deleted.
            _Excel.Application app_ = new _Excel.Application();
            app_.DisplayAlerts = false;


            _Excel.Workbook wb_ = app_.Workbooks.Add();
            _Excel.Worksheet wsh_ = wb_.ActiveSheet;
            wsh_.Name = "main";


            /// 첫시트는 항상 active
            _Excel.Worksheet tempsheet = wb_.Worksheets[wb_.Worksheets.Count];
            // The last sheet is removed twice, so how many sheets remain depends on how many the
            // new workbook started with.
            tempsheet.Delete();

            _Excel.Worksheet tempsheet1 = wb_.Worksheets[wb_.Worksheets.Count];
            tempsheet1.Delete();



            // Before is omitted and After is the last sheet, so the new sheet is appended at the
            // end.
            wb_.Worksheets.Add(Type.Missing, wb_.Worksheets[wb_.Worksheets.Count]);


            /// generate file variable

            double[,] dd = new double[1, 100];

            _Excel.Range crange = (_Excel.Range)wsh_.Cells[1, 1];

            _Excel.Range arange = (_Excel.Range)wsh_.Cells[1, 100];
            // A single row spanning columns 1 to 100 (A1:CV1), the same shape as the 1x100 array
            // dd.
            _Excel.Range outRange = (_Excel.Range)wsh_.get_Range(crange, arange);





            wsh_.Activate();


            // Writes the whole array in one COM call; dd is freshly allocated, so every cell
            // receives 0.
            outRange.set_Value(Type.Missing, dd);


            // Leaves the workbook open in the visible Excel window; fi and result are not used in
            // this method.
            app_.Visible = true;

            crange = null;



        }
    }
    
    public class ResultExportToPy : ResultExport
    {
        public ResultExportToPy()
        {
            Name_ = "Python";
            ExportType_ = _ExportType.Python;
            FilterString_ = "Python (*.py)|*.py";
        }

        protected override void build_file(FileInfo fi, ResultInfoFile result)
        {
            var sw = new StreamWriter(fi.FullName);
            sw.WriteLine("# coding=utf-8");
            // Only these two header lines are written before the file is closed.
            sw.WriteLine("import xenarixpy as xen");
            sw.Close();

 
        }
    }




    public class ResultExportToText: ResultExport
    {
        public ResultExportToText()
        {
            Name_ = "Text";
            ExportType_ = _ExportType.Text;
            FilterString_ = "txt (*.txt)|*.txt";
        }
        protected override void build_file(FileInfo fi,ResultInfoFile result)
        {
            var sw = new StreamWriter(fi.FullName);


            /// generate file variable

            for (int j = 0; j < result.DataList_.Count; ++j)
            {
                for (int c = 0; c < result.DataList_[j].Values_.Length; ++c)
                {
                    sw.Write(result.DataList_[j].Values_[c]);
                    // Same row loop as the CSV exporter, with '|' after every value, including the
                    // last one on each line.
                    sw.Write("|");
                }
                sw.WriteLine();
            }
            sw.Close();

        }
    }


}
