using System;

namespace MPDeclareUI.Models
{
    public class Constraint2
    {
        public String Name { get; set; }
        public String A { get; set; }
        public String dataA { get; set; }
        public String B { get; set; }
        public String dataB { get; set; }
        public int N { get; set; }

        public bool HasNumericParam { get; set; }

        public Constraint2() { }
        
    }
}
