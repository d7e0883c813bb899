/*
 * Holds the data for the process-model add dialog: the category lists, the proposed name and the
 * names already taken. It checks that name through IDataErrorInfo and builds its own bound view.
 */
#region using ディレクティブ
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace ScenarioGenerator
{
    public class ProcessModelAddViewModel:IDataErrorInfo, IView
    {
        public List<ProcessModelCategory> Categories_ { get; set; }

        public ProcessModelAddViewModel(List<string> existNames)
        {
            Categories_ = new List<ProcessModelCategory>();
            // ExistNames_ is set before checkName runs because checkName reads it.
            ExistNames_ = existNames;
            initialize();
            Name_ = checkName(builtInName_);
        }

        public void initialize(){
            // The list is cleared first, so calling initialize again does not add the categories
            // twice.
            Categories_.Clear();
            Categories_.Add(new IRCategory());
            Categories_.Add(new EquityCategory());
            Categories_.Add(new FxCategory());
        }

        public string Name_ { get; set; }
        public List<string> ExistNames_ { get; set; }
        #region IDataErrorInfo メンバ

        public string Error{
            get { return null; }
        }
        /// <summary>
        /// Only the "Name_" column is validated, and any other column returns null, meaning valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                if (columnName == "Name_")
                {
                    if (string.IsNullOrEmpty(Name_))
                    {
                        result = "Please enter a Name";
                    }
                    // The duplicate check runs after the empty check, so its message wins, for
                    // example when Name_ is "" and ExistNames_ contains "".
                    if (ExistNames_.Contains(Name_))
                    {
                        result = "Name is duplicated.";
                    }
                }

                return result;
            }
        }

        #endregion
        private string builtInName_ = "NewCalc";
        public string checkName(string str)
        {
            return NameDuplicationCheck.NewName(ExistNames_, str);
        }

        #region IView メンバ
        public Control view()
        {
            ProcessModelAddView view = new ProcessModelAddView();
            view.setViewModel(this);
            return view;
        }
        #endregion
    }
}
