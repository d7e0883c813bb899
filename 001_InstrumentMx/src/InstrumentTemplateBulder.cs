/*
 * Base for per-type template builders, where load_type fills InstTemplateList_ and view hands the
 * builder to a view. The new-instrument command later reads SelectedTemplate_ and ReferenceDate_,
 * which starts as the creation time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace InstrumentMx
{
    public abstract class InstrumentTemplateBulder
    {
        public abstract void load_type();

        public InstrumentTemplateBulder()
        {
            InstTemplateList_ = new List<Instrument.Template>();
            ReferenceDate_ = DateTime.Now;
        }

        public DateTime ReferenceDate_ { get; set; }

        public List<Instrument.Template> InstTemplateList_ { get; set; }
        public Instrument.Template SelectedTemplate_ { get; set; }

        public Control view()
        {
            InstrumentTemplateBulderView view = new InstrumentTemplateBulderView();
            view.read_loader(this);
            return view;
        }
    }
}
