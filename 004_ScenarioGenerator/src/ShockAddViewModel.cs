 /*
  * Backs the add-shock dialog: it holds the name being entered, the names already taken and the
  * lists of candidate shocks. IDataErrorInfo checks Name_ against ExistNames_. initialize fills
  * VariableShockList_ with one shock for each of four template types, each parented to the given
  * ShocksSection.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.ComponentModel;
 
 namespace ScenarioGenerator
 {
     /// <summary>
     /// Section Parent_ = ShocksSection
     /// Section Childs_ = Empty
     /// </summary>
     public class ShockAddViewModel : IDataErrorInfo
     {
         /// <summary>
         /// The list passed in is stored by reference, not copied, and a null list makes the Name_
         /// validation throw.
         /// </summary>
         public ShockAddViewModel(List<string> existNames)
         {
             ProcessShockList_ = new List<ProcessShock>();
             VariableShockList_ = new List<VariableShock>();
             ExistNames_ = existNames;
         }
 
         public string Name_ { get; set; }
         public List<string> ExistNames_ { get; set; }
 
         #region IDataErrorInfo members
         public string Error
         {
             get { return null; }
         }
 
         public string this[string columnName]
         {
             get
             {
                 string result = null;
 
                 // Only the Name_ column is validated; null means no error.
                 if (columnName == "Name_")
                 {
                     if (string.IsNullOrEmpty(Name_))
                     {
                         result = "Please enter a Name";
                     }
                     // Not an else-if, so a duplicate message replaces the empty-name one: with
                     // Name_ "" and "" in ExistNames_, the result is "Name is duplicated.".
                     if (ExistNames_.Contains(Name_))
                     {
                         result = "Name is duplicated.";
                     }
                 }
                 return result;
             }
         }
         #endregion
 
         public ShocksSection ShocksSection_ { get; set; }
         public ProcessesSection ProcessesSection_ { get; set; }
 
         public List<ProcessShock> ProcessShockList_ { get; set; }
         public List<VariableShock> VariableShockList_ { get; set; }
 
         /// <summary>
         /// Appends to VariableShockList_ rather than replacing it, so two calls leave eight
         /// shocks. Only ProcessesSection_ is stored; ShocksSection_ is left unchanged.
         /// </summary>
         public void initialize(ShocksSection shocksSection, ProcessesSection processesSection, VariablesSection variablesSection)
         {
             ProcessesSection_ = processesSection;
 
             var variableShockType = new List<VariableShock._ShockTemplateType>()
             {
                 VariableShock._ShockTemplateType.AddUp,
                 VariableShock._ShockTemplateType.AddDown,
                 VariableShock._ShockTemplateType.MulUp,
                 VariableShock._ShockTemplateType.MulDown
             };
 
             foreach (var type in variableShockType)
             {
                 var shock = VariableShock.GetShock(type, variablesSection);
                 // Setting the parent lets each shock's Name_ validation cast Parent_ to
                 // ShocksSection.
                 shock.setParent(shocksSection);
                 VariableShockList_.Add(shock);
             }
         }
    }
 }
