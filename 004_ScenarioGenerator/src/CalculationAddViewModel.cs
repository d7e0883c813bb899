/*
 * Holds the data behind the add-calculation dialog: the four calculation categories, the name
 * being typed, and which template or user-data instrument will seed the new calculation. The name
 * is checked through IDataErrorInfo against names already taken. The constructor proposes a free
 * default name by numbering it.
 */
using InstrumentMx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CalculationAddViewModel : IDataErrorInfo
    {
        public enum _InitBuildType
        {
            None,
            Template,
            UserData
        }

        public List<CalculationCategory> Categories_ { get; set; }

        public Instrument.Template SelectedTemplate_;
        public Instrument SelectedUserData_;
        private string builtInName_ = "NewName";

        public _InitBuildType InitBuildType_;

        /// <summary>
        /// ExistNames_ must be assigned before checkName runs, because checkName looks names up in
        /// it.
        /// </summary>
        public CalculationAddViewModel(List<string> existNames)
        {
            Categories_ = new List<CalculationCategory>();
            ExistNames_ = existNames;
            initialize();

            this.Name_ = checkName(builtInName_);
            InitBuildType_ = _InitBuildType.None;
        }

        /// <summary>
        /// Clears first, so a repeated call leaves exactly four categories. Their order is list
        /// order, so IR is at index 0, the one the view selects first.
        /// </summary>
        public void initialize()
        {
            Categories_.Clear();
            Categories_.Add(new IRCalcCategory());
            Categories_.Add(new EquityCalcCategory());
            Categories_.Add(new FxCalcCategory());
            Categories_.Add(new VolCalcCategory());
        }

        public string Name_ { get; set; }
        public List<string> ExistNames_ { get; set; }

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        public string this[string columnName]
        {
            get
            {
                string result = null;

                if (columnName == "Name_")
                {
                    if (string.IsNullOrEmpty(this.Name_))
                    {
                        result = "Please enter a Name";
                    }
                    // The duplicate check runs second, so its message replaces the empty-name one
                    // if both apply.
                    if (ExistNames_.Contains(Name_))
                    {
                        result = "Name is duplicated.";
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// Appends a counter in parentheses until the name is free: with NewName and NewName(1)
        /// taken, it tries NewName, then NewName(1), then NewName(2), and returns NewName(2).
        /// </summary>
        public string checkName(string str)
        {
            var dupNumber = 1;
            var preFix = str;
            var tempName = preFix;

            while (ExistNames_.Contains(tempName))
            {
                tempName = preFix + "(" + dupNumber + ")";
                ++dupNumber;
            }

            return tempName;
        }
    }
}
