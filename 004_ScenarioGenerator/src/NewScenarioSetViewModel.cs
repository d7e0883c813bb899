/*
 * data_load_db fills DAOList_ with one entry per row of the template table, and get_scenarioList
 * hands a template's SCENARIOSET_ID to a LoadViewModel built on Ancestor_.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using DatabaseLayer;

namespace ScenarioGenerator
{
    /// <summary>
    /// The scenario set templates stored in the database, for the new-set dialog. A template's
    /// scenarios are loaded like a stored set's.
    /// </summary>
    public class NewScenarioSetViewModel
    {
        public NewScenarioSetViewModel(ScenarioGeneratorViewModel ancestor)
        {
            DAOList_ = new List<clsSCENARIO_SET_TEMPLATE_INFO_TB>();
            Ancestor_ = ancestor;
        }

        public ScenarioGeneratorViewModel Ancestor_ { get; set; }

        public List<clsSCENARIO_SET_TEMPLATE_INFO_TB> DAOList_ { get; set; }
        public clsSCENARIO_SET_TEMPLATE_INFO_TB SelectedDAO_ { get; set; }

        public void data_load_db()
        {
            // The list is cleared first, so calling this again replaces the entries instead of
            // adding duplicates.
            DAOList_.Clear();
            var tb = new clsSCENARIO_SET_TEMPLATE_INFO_TB();
            foreach (DataRow row in tb.Select().Select())
                DAOList_.Add(clsSCENARIO_SET_TEMPLATE_INFO_TB.Create(row));
        }

        public ObservableCollection<ScenarioInfo> get_scenarioList(clsSCENARIO_SET_TEMPLATE_INFO_TB clstb)
        {
            // Each call builds a fresh LoadViewModel; the template's SCENARIOSET_ID picks which
            // stored scenarios are returned.
            return new LoadViewModel(Ancestor_).get_scenarioList(clstb.SCENARIOSET_ID);
        }
    }
}
