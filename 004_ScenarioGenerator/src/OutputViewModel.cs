/*
 * Collects the log and per-run progress shown while scenarios are generated. setOutputScenarioInfo
 * builds, in order, one LogOutput tab and one group of RunItem rows per scenario: a Base row plus
 * one row per variable shock. addGenerateStatus then parses status lines to update those rows by
 * group index and run number. Log appends and scrolling are queued with Dispatcher.BeginInvoke, so
 * they run on the thread that created the model. log_view must be called before anything that
 * scrolls or selects tabs, as those steps use LogView_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;

namespace ScenarioGenerator
{
    public class OutputViewModel : DispatcherObject, System.ComponentModel.INotifyPropertyChanged, IView
    {
        #region INotifyPropertyChanged メンバ

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // プロパティ変更通知イベントの発行
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Prefix of every log line; only the constructor sets it, so lines read "1&gt; ...".
        /// </summary>
        int outputCount_;

        public OutputViewModel()
        {
            outputCount_ = 1;
            RunItems_ = new ObservableCollection<RunItem>();
            LogOutPutList_ = new ObservableCollection<LogOutput>();
            GenOrderedRunItems_ = new List<List<RunItem>>();
            LogEntries_ = new ObservableCollection<LogEntry>();
            LogEntries_.Add(new LogEntry() { Message = System.DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " - initialzed." });
        }

        public ObservableCollection<LogEntry> LogEntries_ { get; set; }

        public ObservableCollection<RunItem> RunItems_ { get; set; }

        /// <summary>
        /// 生成するスケジュール順に、生成するシナリオシートをグループ化したリスト
        /// </summary>
        public List<List<RunItem>> GenOrderedRunItems_ { get; set; }

        public ObservableCollection<LogOutput> LogOutPutList_ { get; set; }

        public TextBlock textBlock_ { get; set; }
        public LogView LogView_ { get; set; }
        public ScrollViewer ScrollViewer_ { get; set; }
        public IEnumerable<ScrollViewer> ScenarioScrollViewerList_ { get; set; }


        /// <summary>
        /// 例外情報の追加
        /// </summary>
        public void addException(Exception e)
        {
            // Queued on the dispatcher like addOutput, but it does not scroll to the end.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                LogEntries_.Add(new LogEntry() { Message = outputCount_ + "> " + System.DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " - " + e.Message });
            }));
        }

        /// <summary>
        /// 出力情報の追加
        /// </summary>
        public void addOutput(string str)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                // Each line is the counter, "> ", the current time as yyyyMMdd HH:mm:ss, " - " and
                // then the text.
                LogEntries_.Add(new LogEntry() { Message = outputCount_ + "> " + System.DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " - " + str });
                scrollToEnd();
            }));
        }

        /// <summary>
        /// スクロールの更新
        /// </summary>
        private void scrollToEnd()
        {
            // LogView_ comes from log_view; this runs inside addOutput's dispatcher callback.
            LogView_.scrollViewer_.ScrollToEnd(); 

            if ( ScenarioScrollViewerList_ != null )
                foreach ( var ss in ScenarioScrollViewerList_ )
                    ss.ScrollToEnd();
        }

        /// <summary>
        /// 生成の状態情報を追加
        /// </summary>
        public void addGenerateStatus(int scenario_gen_order, string str)
        {
            try
            {
                // ログ自体は詳細と一緒の情報で出力して、詳細の方では見た目を整える処理を入れる
                string[] strarray = str.Split(' ');
                // A first token such as "3>" marks a progress line for run 3 of the group, with
                // the progress value as the fourth space-separated token.
                if (strarray[0].Contains(">"))
                {
                    int scen_no = System.Convert.ToInt32(strarray[0].Replace(">", ""));
                    double progress = System.Convert.ToDouble(strarray[3]);
                    // Run numbers are 1-based within the group, so run 3 is index 2.
                    GenOrderedRunItems_[scenario_gen_order][scen_no - 1].Progress_ = progress;
                }

                // Marker lines "-- N shockName" and "-- N outputs" record when run N starts and
                // when it ends.
                if (strarray[0] == "--")
                {
                    int scen_no = System.Convert.ToInt32(strarray[1]);
                    if (strarray[2] == "shockName")
                    {
                        GenOrderedRunItems_[scenario_gen_order][scen_no - 1].Start_ = System.DateTime.Now;
                    }
                    else if (strarray[2] == "outputs")
                    {
                        GenOrderedRunItems_[scenario_gen_order][scen_no - 1].End_ = System.DateTime.Now;
                        // Elapsed time since Start_ is formatted as hh:mm:ss; for example, 75
                        // seconds gives "00:01:15".
                        GenOrderedRunItems_[scenario_gen_order][scen_no - 1].CalcTime_ = (System.DateTime.Now - GenOrderedRunItems_[scenario_gen_order][scen_no - 1].Start_).ToString(@"hh\:mm\:ss");
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                addOutput(str);
                // Tabs were added in the same order as the groups, so the group index also picks
                // the right tab.
                LogOutPutList_[scenario_gen_order].addOutput(str);
            }
        }

        /// <summary>
        /// 出力の情報をクリアする
        /// </summary>
        public void clearOutput()
        {
            LogEntries_.Clear();
        }

        /// <summary>
        /// 出力するシナリオ情報を記録する
        /// 
        /// 1. 出力するシナリオ情報のクリア
        /// 2. 出力するシナリオ情報のセット
        /// </summary>
        public void setOutputScenarioInfo(List<ScenarioInfo> scenInfoList)
        {

            // The earlier run's log, tabs and rows are dropped before the new set is built.
            LogEntries_.Clear();
            LogOutPutList_.Clear();
            GenOrderedRunItems_.Clear();
            RunItems_.Clear();

            // Numbering continues across scenarios: a first scenario with two shocks gets 1 to 3,
            // and the next scenario starts at 4.
            int no = 1;

            foreach (var scenInfo in scenInfoList)
            {
                LogOutPutList_.Add(new LogOutput() { Header_ = scenInfo.ScenID_, Dispatcher_ = Dispatcher });
                List<RunItem> genRunItems = new List<RunItem>();

                // Each scenario's Base row comes first, so its shock rows follow it in group
                // order.
                var runItem = new RunItem() { No_ = no,ScenSet_= scenInfo.ScenSetName_, ScenID_ = scenInfo.ScenID_, ResultID_ = scenInfo.enviromentSection().getResultID(), ScenNum_ = System.Convert.ToDouble(scenInfo.enviromentSection().getScenarioNum()), ShockName_ = "Base", Progress_=0.0, Start_ = new DateTime(), End_ = new DateTime(), CalcTime_ = "" };
                RunItems_.Add(runItem);
                genRunItems.Add(runItem);
                no++;

                foreach (var shock in scenInfo.shocksSection().get_variableShocks())
                {
                    runItem = new RunItem() { No_ = no, ScenSet_ = scenInfo.ScenSetName_, ScenID_ = scenInfo.ScenID_, ResultID_ = scenInfo.enviromentSection().getResultID(), ScenNum_ = System.Convert.ToDouble(scenInfo.enviromentSection().getScenarioNum()), ShockName_ = shock.Name_, Progress_ = 0, Start_ = new DateTime(), End_ = new DateTime(), CalcTime_ = "" };
                    RunItems_.Add(runItem);
                    genRunItems.Add(runItem);
                    no++;
                }

                GenOrderedRunItems_.Add(genRunItems);
            }

            // Requires log_view to have set LogView_; the scroll viewers found here are also
            // scrolled by scrollToEnd.
            ScenarioScrollViewerList_ = StaticMethodForView.FindVisualChildren<ScrollViewer>(LogView_.logsTc_);

            // The selection is queued through the dispatcher rather than set directly, so the
            // first tab is selected in a later dispatcher pass.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                LogView_.logsTc_.SelectedIndex = 0;
            }));
        }

        /// <summary>
        /// 画面に出力していたログを、あらかじめ決められたパスに出力する。
        /// 例外処理なし
        /// </summary>
        public void dumpToFile()
        {
            // A relative name, so the file lands in the process's current directory and is
            // overwritten each time.
            var path = "log.txt";

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (var log in LogEntries_)
            {
                sb.AppendLine(log.Message);
            }

            System.IO.File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// Start time per job name; calling startJob again with the same name replaces the earlier
        /// time.
        /// </summary>
        Dictionary<string, DateTime> JobStartTimes = new Dictionary<string, DateTime>();

        public void startJob(string jobName)
        {
            JobStartTimes[jobName] = System.DateTime.Now;
            addOutput(jobName + " : job start");
        }

        public void endJob(string jobName)
        {
            // endJob and failJob need a prior startJob with the same name, or the dictionary
            // lookup throws KeyNotFoundException.
            var elaps = System.DateTime.Now - JobStartTimes[jobName];
            var elapsStr = elaps.ToString();
            addOutput(jobName + " : job end , time ( " + elapsStr + " )");
        }

        public void failJob(string jobName, string message)
        {
            var elaps = System.DateTime.Now - JobStartTimes[jobName];
            var elapsStr = elaps.ToString();
            addOutput(jobName + " : job fail , " + message);
        }

        /// <summary>
        /// Each call builds a new OutputView bound to this same model.
        /// </summary>
        public Control view()
        {
            var v = new OutputView();
            v.setViewModel(this);
            return v;
        }

        public Control log_view()
        {
            // A new LogView replaces any earlier one, so scrolling and tab selection follow the
            // latest view.
            LogView_ = new LogView();
            LogView_.setViewModel(this);
            ScrollViewer_ = LogView_.scrollViewer_;
            return LogView_;

        }

        public void addWarning(string message)
        {
            addOutput("warning : " + message);
        }


    }
}
