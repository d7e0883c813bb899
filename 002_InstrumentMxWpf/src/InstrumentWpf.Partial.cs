/*
 * Picks and builds the WPF view for an instrument model. view(Instrument) checks InstType_ against
 * each known instrument type and builds the matching view, filling it through setViewModel. It
 * does this either by hand or through the generic helper, which does the same construct-then-set
 * steps for any view type.
 */
using InstrumentMx;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class InstrumentWpf
    {
        /// <summary>
        /// The new() constraint lets the helper build the view itself; the view is filled through
        /// ISetViewModel before it is returned.
        /// </summary>
        public static Control view<InstT, InstT_View>(InstT vm) where InstT_View : Control, ISetViewModel<InstT>, new()
        {
            InstT_View instView = new InstT_View();
            instView.setViewModel(vm);
            return instView;
        }

        /// <summary>
        /// Each instrument type with a view gets it; any other InstType_ gets NotImplementedView.
        /// Each cast throws if InstType_ disagrees with the concrete class.
        /// </summary>
        public static Control view(Instrument instrument)
        {
            Control view = new NotImplementedView();

            // A null instrument throws here, because InstType_ is read before any check.
            if(instrument.InstType_ == InstrumentTypeEum.FixedBond)
            {
                var fixedBondView = new FixedBondView();
                fixedBondView.setViewModel((FixedBond)instrument);
                view = fixedBondView;
            }
            else if(instrument.InstType_ == InstrumentTypeEum.VanillaEqIndexOption)
            {
                var vanillaEqIndexOptionView = new VanillaEqIndexOptionView();
                vanillaEqIndexOptionView.setViewModel((VanillaEqIndexOption)instrument);
                view = vanillaEqIndexOptionView;
            }
            else if(instrument.InstType_ == InstrumentTypeEum.VanillaSwap)
            {
                // Same steps as the two blocks above, done through the generic helper.
                view = InstrumentWpf.view<VanillaSwap, VanillaSwapView>((VanillaSwap)instrument);
            }
            else if(instrument.InstType_ == InstrumentTypeEum.VanillaFloatingBond)
            {
                view = InstrumentWpf.view<VanillaFloatingBond, VanillaFloatingBondView>((VanillaFloatingBond)instrument);
            }
            
            return view;
        }
    }
}
