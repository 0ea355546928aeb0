/*
 * Abstract base for named data attributes, with a usage count kept by wrappers.
 */
using System;

namespace MPDeclareUI.Models
{
    public abstract class DataAttribute
    {
        public int RefCount { get; set; }
        public String Name { get; set; }

        protected DataAttribute() { }
    }
}
