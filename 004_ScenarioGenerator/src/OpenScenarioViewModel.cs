/*
 * Loads the stored scenario rows into DAOList_ for the open-scenario dialog and keeps the row the
 * user picks in SelectedDAO_. Ancestor_ is the main view model passed in at construction.
 */
using System.Collections.Generic;
using System.Data;
using DatabaseLayer;

namespace ScenarioGenerator
{
    /// <summary>
    /// The scenarios stored in the database, for the open-scenario dialog.
    /// </summary>
    public class OpenScenarioViewModel
    {
        public OpenScenarioViewModel(ScenarioGeneratorViewModel ancestor)
        {
            DAOList_ = new List<clsSCENARIO_GEN_TXT_TB>();
            Ancestor_ = ancestor;
        }

        public ScenarioGeneratorViewModel Ancestor_ { get; set; }

        public List<clsSCENARIO_GEN_TXT_TB> DAOList_ { get; set; }
        public clsSCENARIO_GEN_TXT_TB SelectedDAO_ { get; set; }

        public void data_load_db()
        {
            // Clearing first means a reload replaces the list rather than adding to it.
            DAOList_.Clear();
            var tb = new clsSCENARIO_GEN_TXT_TB();
            // Create turns each row the query returns into one DAO, kept in the order the rows
            // come back.
            foreach (DataRow row in tb.Select().Select())
                DAOList_.Add(clsSCENARIO_GEN_TXT_TB.Create(row));
        }
    }
}
