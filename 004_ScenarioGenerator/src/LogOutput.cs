/*
 * Collects timestamped log lines for binding. LogOutput keeps an ObservableCollection of LogEntry
 * items. addOutput does not add to that collection directly: it posts each add onto the
 * Dispatcher_ supplied by the caller, so the add runs later on that dispatcher's thread. LogEntry
 * sends its own change notifications through the application's dispatcher.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Threading;


namespace ScenarioGenerator
{
    public class LogEntry : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The notification is queued asynchronously on Application.Current's dispatcher, so
            // handlers run later on the UI thread and not inside the caller. It fails with a
            // NullReferenceException if there is no current Application.
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)
                (() =>
                {
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            )); 
        }

        public DateTime DateTime { get; set; }
        public int Index { get; set; }
        public string Message { get; set; }
    }

    public class LogOutput : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { var temp = PropertyChanged; if (temp != null) { temp(this, new PropertyChangedEventArgs(propertyName)); } }


        public LogOutput()
        {
            ScenarioLogEntries_ = new ObservableCollection<LogEntry>();
        }

        public SolidColorBrush StatusColor_ { get; set; }
        public string Header_ { get; set; }
        public ObservableCollection<LogEntry> ScenarioLogEntries_ { get; set; }

        public void addOutput(string str)
        {
            Dispatcher_.BeginInvoke((Action)
                (() =>
                {
                    // The text is the current local time in year-month-day plus
                    // hours:minutes:seconds form, then " - ", then the message. DateTime and Index
                    // on the new entry keep their default values.
                    ScenarioLogEntries_.Add(new LogEntry() { Message = DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " - " + str });
                }
                ));
        }

        /// <summary>
        /// This must be assigned before addOutput is called, because a null Dispatcher_ throws a
        /// NullReferenceException there.
        /// </summary>
        public Dispatcher Dispatcher_ { get; set; }
    }
}
