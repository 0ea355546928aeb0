/*
 * Abstract base for ranged attributes, adding a Type string shown in their text.
 */
using System;

namespace MPDeclareUI.Models
{
    abstract class NumericData : DataAttribute
    {
        public String Type { get; set; }
        protected NumericData() : base() { }
    }
}
