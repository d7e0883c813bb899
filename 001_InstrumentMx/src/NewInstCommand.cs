/*
 * Provides an always-executable command base and a generic command that fills an existing
 * instrument from a user-chosen template. Execute opens a modal window centred on the main window,
 * applies the popup effect to the main window, and shows the builder's view. On a true result with
 * a selected template, it rebuilds the passed instrument from the builder's reference date. It
 * then clears the effect.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace InstrumentMx
{
    public abstract class NewInstCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public abstract void Execute(object parameter);
    }

    public class NewInstTCommand<T, T_Builder> : NewInstCommand where T : Instrument, new() where T_Builder : InstrumentTemplateBulder, new()
    {
        // first we need a template selector.
        public override void Execute(object parameter)
        {
            T inst = parameter as T;
            // The parameter must be a T; anything else, null included, throws.
            if (inst == null) { throw new Exception("instrument is null"); }
            MetroWindow mw = new MetroWindow();
            mw.Width = 600;
            mw.Height = 400;
            mw.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            mw.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            mw.BorderThickness = new Thickness(1);

            WindowPositionHelper.center_position(SystemSettings.MainWindow_, mw);
            WindowEffectHelper.popup_effect(SystemSettings.MainWindow_);

            T_Builder builder = new T_Builder();
            builder.load_type();
            mw.Content = builder.view();
            var result = mw.ShowDialog();
            // Cancelling, or closing without a selection, leaves the instrument unchanged.
            if (result == true && builder.SelectedTemplate_ != null)
            {
                builder.SelectedTemplate_.build_instrument(inst, builder.ReferenceDate_);
            }
            WindowEffectHelper.popup_effect_clear(SystemSettings.MainWindow_);
        }
    }
}
