 /*
  * Abstract base for shocks held in a ShocksSection. It adds a category name with change
  * notification and validates Name_ through IDataErrorInfo against the sibling variable shocks.
  * Scenario id and name come from the parent section.
  */
 using System;
 using System.Linq;
 using System.ComponentModel;
 
 namespace ScenarioGenerator
 {
     /// <summary>
     /// Section Parent_ = ShocksSection
     /// </summary>
     public abstract class Shock : Section, IDataErrorInfo
     {
         protected string categoryName_;


         public string CategoryName_
         {
             get { return categoryName_; }
             set
             {
                 if (categoryName_ != value)
                 {
                     categoryName_ = value;
                     RaisePropertyChanged("CategoryName_");
                 }
             }
         }

         #region IDataErrorInfo members
         public string Error
         {
             get { return null; }
         }

         /// <summary>
         /// Only the Name_ column is checked. An empty name or a name that another shock already
         /// uses gives an error, and null means valid.
         /// </summary>
         public string this[string columnName]
         {
             get
             {
                 string result = null;

                 if (columnName == "Name_")
                 {
                     // Requires Parent_ to be a ShocksSection. Only the names from
                     // get_variableShocks are compared, and this shock is excluded so that it does
                     // not clash with its own name.
                     var otherNames = ((ShocksSection)Parent_).get_variableShocks().Where(v => v != this).Select(v => v.Name_);
                     if (string.IsNullOrEmpty(Name_))
                     {
                         result = "Please enter a Name";
                     }
                     else if (otherNames.Contains(Name_))
                     {
                         result = "Name is duplicated.";
                     }
                 }
                 return result;
             }
         }
         #endregion

         #region override
         /// <summary>
         /// Both overrides pass the call on to the parent, so a shock reports the scenario of its
         /// ShocksSection.
         /// </summary>
         public override string ScenID()
         {
             return Parent_.ScenID();
         }

         public override string ScenName()
         {
             return Parent_.ScenName();
         }
         #endregion 
 
     }
 }
