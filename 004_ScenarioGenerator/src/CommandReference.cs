/*
 * Wraps another ICommand in a Freezable so it can be declared in XAML resources and bound, and
 * forwards CanExecute and Execute to whatever Command currently holds. Subscribers to
 * CanExecuteChanged are kept in one delegate. OnCommandChanged moves that delegate from the old
 * command to the new one whenever the Command property changes.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// Provides a generalized Command.
    /// </summary>
    public class CommandReference : Freezable, ICommand
    {
        private EventHandler canExecuteChangedHandlers_;

        /// <summary>
        /// Runs on each change of the Command dependency property. A null old or new value is
        /// skipped, so both setting and clearing Command are handled.
        /// </summary>
        static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var commandReference = d as CommandReference;
            var oldCommand = e.OldValue as ICommand;
            var newCommand = e.NewValue as ICommand;

            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= commandReference.canExecuteChangedHandlers_;
            }

            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference.canExecuteChangedHandlers_;
            }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference), new PropertyMetadata(OnCommandChanged));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool CanExecute(object parameter)
        {
            // With no Command set, this reports false, so bound controls stay disabled.
            return Command != null && Command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChangedHandlers_ += value; }
            remove { canExecuteChangedHandlers_ -= value; }
        }

        /// <summary>
        /// Freezable needs this factory to create new instances when the object is cloned or
        /// frozen.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
