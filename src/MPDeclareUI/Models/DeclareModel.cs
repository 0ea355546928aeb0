/*
 * Top-level container for a model. It holds observable activity and constraint lists for UI
 * binding, plus a name-keyed attribute dictionary that activity wrappers index into and count
 * references on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MPDeclareUI.Models
{
    class DeclareModel
    {
        public DeclareModel()
        {
            Activities = new ObservableCollection<Activity>();
            Data = new Dictionary<String, DataAttribute>();
            Constraints = new ObservableCollection<Constraint>();
        }

        public ObservableCollection<Activity> Activities { get; set; }

        public Dictionary<String, DataAttribute> Data { get; set; }

        public ObservableCollection<Constraint> Constraints { get; set; }
    }
}
