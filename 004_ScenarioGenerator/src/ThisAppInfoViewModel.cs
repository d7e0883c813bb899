using System;
using System.Collections.Generic;

using System.Windows.Controls;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public class ThisAppInfoViewModel : IView
    {
        public List<Update> UpdateList_ { get; set; }
        public string ThisVersionStr_
            { get { return ThisVersion_.ToString(); } }

        public ThisAppInfoViewModel()
        {
            UpdateList_ = new List<Update>();
            initialize();
        }

        private void initialize()
        {
            // Clearing first means that running initialize again does not add duplicate entries.
            UpdateList_.Clear();
            Update update = 
                new Update(new Version(1, 0, 0, 0));
            update.ContentsList_.Add(new UpdateContents()
            { Text_ = "Initial Version" });
            UpdateList_.Add(update);                

        }

        public Control view()
        {
            ThisAppInfoView tav = new ThisAppInfoView();
            tav.setViewModel(this);
            return tav;
        }

        /// <summary>
        /// Static, so every instance and ThisVersionStr_ share this one value.
        /// </summary>
        public static Version ThisVersion_ = new Version(1, 0, 5);
    }

    public class UpdateContents
    {
        public UpdateContents()
        {
            Text_ = "this is test update contents";
        }
        public string Text_ { get; set; }
    }

    public class Update
    {
        /// <summary>
        /// The parameterless constructor adds two placeholder entries, while Update(Version) starts
        /// with an empty list, which is the one initialize uses.
        /// </summary>
        public Update()
        {
            Version_ = new Version(1, 0, 0, 0);
            ContentsList_ = new List<UpdateContents>();
            ContentsList_.Add(new UpdateContents()
                { Text_ = "test update contents1" });
            ContentsList_.Add(new UpdateContents()
                { Text_ = "test update contents2" });
        }
        public Update(Version version)
        {
            Version_ = version;
            ContentsList_ = new List<UpdateContents>();
        }

        public Version Version_ { get; set; }
        public List<UpdateContents> ContentsList_ { get; set; }
    }
}
