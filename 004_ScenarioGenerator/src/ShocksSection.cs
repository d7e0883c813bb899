/*
 * Groups a scenario's shocks as child sections in SectionList_. On build it writes each child's
 * text between the #SHOCKINFO and #SHOCKINFO_END marker lines. The number shown beside the section
 * name counts only VariableShock children. add_shock and remove_shock keep ChildCount_ in step
 * with that count, and they rebuild the view only if view() has already created one. ScenID and
 * ScenName read from the parent, which must be a ScenarioInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class ShocksSection : Section
    {
        public ShocksSection()
        {
            SectionName_ = "Shocks";
            Name_ = "Shocks";
            // The command object is bound to this section so that it acts on these shocks.
            AddShockSummaryCommand_ = new AddShockSummaryCommand(this);

            // TryFindResource returns null for a missing key, and the cast also yields null for a
            // non-bitmap resource, leaving Image_ null.
            Image_ = Application.Current.TryFindResource("shocks_section_icon") as BitmapImage;
            CountVisiblility_ = true;
        }

        // 메인 섹션의 이름 우측에 count를 나타냄
        public int ShockNum_
        {
            get
            {
                // Only VariableShock children are counted. For example, two VariableShocks and one
                // ProcessShock give 2.
                return get_variableShocks().Count();
            }
            set
            {
                // The assigned value is discarded; any assignment only raises PropertyChanged so
                // bindings re-read the computed count.
                RaisePropertyChanged("ShockNum_");
            }
        }

        public override string ScenID()
        {
            // Parent_ must be a ScenarioInfo here; any other parent type throws
            // InvalidCastException.
            return ((ScenarioInfo)Parent_).ID_;
        }

        public override string ScenName()
        {
            return ((ScenarioInfo)Parent_).Name_;
        }

        #region Command
        public AddShockSummaryCommand AddShockSummaryCommand_
        {
            get;
            set;
        }

        public RelayCommand _addShockSummaryCommand;
        public System.Windows.Input.ICommand AddShockSummaryCommand
        {
            get
            {
                // Created once on first read. Both lambdas read AddShockSummaryCommand_ at call
                // time, so they use whatever command object the property holds then.
                if (_addShockSummaryCommand == null)
                    _addShockSummaryCommand = new RelayCommand(param => { this.AddShockSummaryCommand_.Execute(param); }, param => { return this.AddShockSummaryCommand_.CanExecute(param); });
                return _addShockSummaryCommand;
            }
        }
        #endregion

        public override string build_contents(BuildError buildError)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                // Output is the start marker, then each child's text in list order exactly as
                // returned, then the end marker; with no children only the two marker lines are
                // produced.
                builder.AppendLine("#SHOCKINFO");
                foreach (Section section in SectionList_)
                {
                    builder.Append(section.build_contents(buildError));
                }
                builder.AppendLine("#SHOCKINFO_END");
            }
            catch (Exception e)
            {
                // The wrapping exception carries the text built so far, i.e. the output of every
                // child before the one that failed.
                throw new BuildContentsException(e) { BuildContents_ = builder.ToString() };
            }
            return builder.ToString();
        }

        public override void editor_build()
        {
            // Children build first; ChildCount_ is refreshed from the computed count afterwards.
            foreach (Section section in SectionList_)
                section.editor_build();
            ChildCount_ = ShockNum_;
        }

        #region Override Methods

        public override System.Windows.Controls.Control view()
        {
            // A new view is created on every call and kept in View_; add_shock and remove_shock
            // refresh whichever view was stored last.
            View_ = new ShocksSectionView();
            IsViewLoaded_ = true;
            ((ShocksSectionView)View_).read_shocks(this);

            return View_;
        }
        #endregion

        // 해당 class의 특정 member 변수를 조회해, 그 <> 안의 값을 가진 객체만 따로 뽑아
        // 별도의 list로 return한다.
        public List<ProcessShock> get_processShocks()
        {
            // Filters by runtime type and casts. Each call returns a new list, so changing that
            // list does not change sectionList_.
            var archetypes = sectionList_
                .Where(n => n is ProcessShock)
                .Select(n => ((ProcessShock)n));

            return archetypes.ToList();
        }

        public List<VariableShock> get_variableShocks()
        {
            var archetypes = sectionList_
                .Where(n => n is VariableShock)
                .Select(n => ((VariableShock)n));

            return archetypes.ToList();
        }

        public void add_shock(Shock s)
        {
            // The duplicate check runs against every child's name, not only shocks, before
            // anything changes. On a clash NameDuplicationException is thrown and the list stays
            // as it was.
            List<string> existNames = sectionList_.Select(n => n.Name_).ToList();
            bool duplication = NameDuplicationCheck.NameContain(existNames, s.Name_);
            if (duplication)
            {
                throw new NameDuplicationException(s.Name_);
            }

            SectionList_.Add(s);
            // Parent_ links the added shock back to this section.
            s.Parent_ = this;
            // ChildCount_ follows the VariableShock count, so adding a ProcessShock leaves it
            // unchanged.
            ChildCount_ = ShockNum_;

            // View_ is only set once view() has run; rebinding makes the new shock appear in the
            // list.
            if (View_ != null)
            {
                ((ShocksSectionView)View_).read_shocks(this);
            }
        }

        public void remove_shock(Shock s)
        {
            // Removing a shock that is not in the list changes nothing, but the count and the view
            // are still refreshed.
            SectionList_.Remove(s);
            ChildCount_ = ShockNum_;

            if (View_ != null)
            {
                ((ShocksSectionView)View_).read_shocks(this);
            }
        }
    }
}
