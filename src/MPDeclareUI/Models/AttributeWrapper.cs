/*
 * Wraps one entry of the shared name-to-attribute dictionary so an activity can display it and
 * count its uses. Construction increments RefCount and Unreference decrements it, so each dropped
 * wrapper must be unreferenced once. NotifyUpdate makes bindings re-read DisplayName.
 */
using System;
using System.Collections.Generic;

namespace MPDeclareUI.Models
{
    public class AttributeWrapper : System.ComponentModel.INotifyPropertyChanged
    {
        private Dictionary<String, DataAttribute> attributes;
        public String Name { get; set; }
        public String DisplayName { get => ToString(); }
        public Activity Parent { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public AttributeWrapper(Dictionary<String, DataAttribute> attributes, String name)
        {
            this.attributes = attributes;
            this.Name = name;
            // The dictionary indexer throws KeyNotFoundException if the name is not already a key.
            attributes[Name].RefCount++;
        }

        public override String ToString()
        {
            return attributes[Name]?.ToString();
        }

        public void Unreference()
        {
            attributes[Name].RefCount--;
        }

        internal void NotifyUpdate()
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("DisplayName"));
        }
    }
}
