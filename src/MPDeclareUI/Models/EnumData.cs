/*
 * An enumerated attribute with a list of allowed string values, printed as Name : {v1, v2}.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MPDeclareUI.Models
{
    class EnumData : DataAttribute
    {
        public EnumData()
        {
            Values = new List<String>();
        }


        public List<String> Values { get; set; }

        public override string ToString()
        {
            return String.Format("{0} : {{{1}}}", Name , String.Join(", ", Values));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is EnumData))
                return false;

            var other = obj as EnumData;

            // Order does not matter: {x, y} equals {y, x} because both counts are 2 and their
            // intersection has 2 items.
            return (Name == other.Name
                && Values.Count == other.Values.Count
                && Values.Intersect(other.Values).Count() == Values.Count);
        }

        public override int GetHashCode()
        {
            // Only the name and value count feed the hash, so reordered lists hash alike.
            return Name.GetHashCode() + Values.Count;
        }
    }
}
