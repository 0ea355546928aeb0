/*
 * A plain settable record of a constraint's type name, activity names, condition strings, count
 * and numeric-count flag, built through the parameterless constructor.
 */
using System;

namespace MPDeclareUI.Models
{
    public class ConstraintDefinition
    {
        public String Name { get; set; }
        public String A { get; set; }
        public String funcA { get; set; }
        public String B { get; set; }
        public String funcB { get; set; }
        public int N { get; set; }

        public bool HasNumericParam { get; set; }

        public ConstraintDefinition() { }
        
    }
}
