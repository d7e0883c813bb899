/*
 * Holds the correlation matrix section that sits under a processes section, and keeps its row and
 * column labels in step with the parent's process models. Each process model stands for Factor_
 * labelled entries, named as the model, then the model name plus 1, 2 and so on, and that scheme
 * is used when adding, removing and relabelling entries. Building writes a [CORRELATION] header
 * followed by the matrix's own output. Values can be copied in from another correlation set by
 * upper-cased label, with warnings for anything that is missing.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CorrelationInfo : Section
    {
        public CorrelationData CorrData_ { get; set; }
        public CorrelationInfo()
        {
            SectionName_ = "Correlation";
            Name_ = "Correlation";
            CorrData_ = new CorrelationData();
            Image_ = Application.Current.TryFindResource("corr_section_icon") as System.Windows.Media.Imaging.BitmapImage;
        }

        public int Dim_
        {
            // Counts CorrList_, not Matrix_; the setter ignores its value and only raises the
            // change notification, so assigning anything forces bound views to re-read the count.
            get { return CorrData_.CorrList_.Count; }
            set { RaisePropertyChanged("Dim_"); }
        }

        public override string ScenID()
        {
            return Parent_.ScenID();
        }
        public override string ScenName()
        {
            return Parent_.ScenName();
        }
        public override Control view()
        {
            CorrelationInfoView v = new CorrelationInfoView();
            // Labels are refreshed before the view reads the data, so the view shows the current
            // process names.
            refresh_process_names();
            v.read_correlation(this);
            return v;
        }
        private void refresh_process_names()
        {
            // Parent_ must be a ProcessesSection; otherwise the cast gives null and the call
            // throws.
            System.Collections.Generic.List<ProcessModel> processes = (Parent_ as ProcessesSection).get_processModel();
            System.Collections.Generic.List<string> name_factor = new System.Collections.Generic.List<string>();
            foreach (var p in processes)
            {
                // For example, a model "IR" with Factor_ 3 yields "IR", "IR1", "IR2"; with Factor_
                // 0 it adds nothing.
                for (int i = 0; i < p.Factor_; ++i)
                {
                    string m = p.Name_;
                    if (i >= 1)
                        m += i.ToString();
                    name_factor.Add(m);
                }
            }

            // Cell [i][k] gets row label i and column label k, so Matrix_ must have at least as
            // many rows and cells as there are labels, in the same process order.
            for (int i = 0; i < name_factor.Count; ++i)
            {
                for (int k = 0; k < name_factor.Count; ++k)
                {
                    CorrData_.Matrix_[i].Data_[k].First_ = name_factor[i];
                    CorrData_.Matrix_[i].Data_[k].Second_ = name_factor[k];
                }
            }
        }
        public override string build_contents(BuildError buildError)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("[CORRELATION]");
            sb.AppendLine(CorrData_.build_contents(buildError));
            return sb.ToString();
        }
        public override void editor_build()
        {
            CorrData_.editor_build(KeyMap_);
        }

        public void swapPositionUp(int firstindex_firstfactor_matrixpos, int first_factor,
            int secondindex_firstfactor_matrixpos, int second_factor)
        {
            CorrData_.swapPositionUp(firstindex_firstfactor_matrixpos, first_factor, secondindex_firstfactor_matrixpos, second_factor);
        }

        public void swapPositionDown(int firstindex_firstfactor_matrixpos, int first_factor,
            int secondindex_firstfactor_matrixpos, int second_factor)
        {
            CorrData_.swapPositionDown(firstindex_firstfactor_matrixpos, first_factor, secondindex_firstfactor_matrixpos, second_factor);
        }

        public void addProcessModel(ProcessModel model)
        {
            // Uses the same labelling as refresh_process_names, so the added entries match the
            // labels shown later.
            for (int i = 0; i < model.Factor_; ++i)
            {
                string p = model.Name_;
                if (i >= 1)
                    p += i.ToString();
                CorrData_.addProcessModel(model, p);
            }
        }


        public void removeProcessModel(ProcessModel model)
        {
            for (int i = 0; i < model.Factor_; ++i)
            {
                string p = model.Name_;
                if (i >= 1)
                    p += i.ToString();
                CorrData_.removeProcessModel(model, p);
            }
        }

        public void set_from_marketuserdata(CorrelationData correlationData)
        {
            // Rows of this matrix that the source lacks get a warning. Within a found row, the
            // loop walks the source row's columns, and only cells that exist here receive the
            // source value. Source columns missing here are skipped without a warning.
            foreach (var corrRow in CorrData_.Matrix_)
            {
                string first_index = corrRow.First_.ToUpper();
                var cr = correlationData.GetCorrRow(first_index);
                if (cr != null)
                {
                    foreach (var col in cr.Data_)
                    {
                        
                        string second_index = col.Second_.ToUpper();
                        var c1 = cr.GetCorr(second_index);
                        if (c1 != null)
                        {
                            var c = corrRow.GetCorr(second_index);
                            if (c != null)
                            {
                                c.Value_ = c1.Value_;
                            }
                        }
                        else
                        {
                            MainWindow.OutputViewModel_.addWarning(first_index + " and " + second_index + " data doesn't exist");
                        }
                    }
                }
                else
                {
                    MainWindow.OutputViewModel_.addWarning(first_index + " correlation data doesn't exist at all");
                }
            }
        }
    }
}
