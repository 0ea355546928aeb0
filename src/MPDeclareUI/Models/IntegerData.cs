/*
 * An integer attribute with a From..To range, printed as Name : Type [From..To]. Two instances are
 * equal when their names and both bounds match.
 */
using System;

namespace MPDeclareUI.Models
{
    class IntegerData : NumericData
    {
       
        public int From { get; set; }
        public int To { get; set; }        
        
        public override string ToString()
        {
            return String.Format("{0} : {1} [{2}..{3}]", Name, Type, From, To);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is IntegerData))
                return false;

            var other = obj as IntegerData;
            
           return (Name == other.Name
                && From == other.From
                && To == other.To);
        }

        public override int GetHashCode()
        {
            // From 1, To 10 adds 65535 + 10 = 65545 to the name's hash, while From 10, To 1 adds
            // 655351.
            return Name.GetHashCode() + 65535 * From + To;
        }
    }
}
