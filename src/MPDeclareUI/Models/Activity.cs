/*
 * Holds a named activity and the data attributes attached to it, keyed by attribute name. The
 * attributes sit in an observable collection, so an ItemsControl bound through BindData refreshes
 * when entries change. Adding an attribute with a name already present replaces the old entry.
 * Each add and remove keeps the shared attribute's RefCount in step through the wrapper's
 * Unreference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace MPDeclareUI.Models
{
    public class Activity
    {
        public String Name { get; set; }

        private ObservableCollection<AttributeWrapper> data { get; set; }

        public Activity()
        {
            data = new ObservableCollection<AttributeWrapper>();
        }
        public IEnumerable<AttributeWrapper> Data { get => data; }

        public void BindData(ItemsControl item)
        {
            item.ItemsSource = data;
        }

        public bool ContainsData(String name)
        {
            return data.Any(i => i.Name == name);
        }

        public void AddData(AttributeWrapper data)
        {
            data.Parent = this;
            // The old wrapper is unreferenced before the new one is stored, so each name is
            // counted once per activity.
            var other = this.data.FirstOrDefault(i => i.Name == data.Name);
            if (other != null)
            {
                other.Unreference();
                this.data.Remove(other);
            }
            this.data.Add(data);
        }
        
        public void RemoveData(String name)
        {
            // First throws InvalidOperationException when no attached attribute has this name.
            var other = data.First(i => i.Name == name);
            other.Unreference();
            data.Remove(other);
        }
        
        public override string ToString()
        {
            return Name;
        }

        internal void NotifyDataUpdate(String name)
        {
            data.FirstOrDefault(i => i.Name == name)?.NotifyUpdate();
        }
    }
}
