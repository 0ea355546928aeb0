using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MPDeclareUI.Models;

namespace MPDeclareUI
{
    /// <summary>
    /// Writes and reads a model as a .decl file: one statement a line (see shared/model-and-generator.md).
    /// </summary>
    static class Storage
    {
        private static readonly Regex activityLine = new Regex(@"^activity (.+)$");
        private static readonly Regex bindLine = new Regex(@"^bind (.+?): (.+)$");
        private static readonly Regex constraintLine = new Regex(@"^(\w+)\[(.+?)(?:, (.+))?\] \|(.*)$");
        private static readonly Regex numericLine = new Regex(@"^(.+?): (integer|float) between (\S+) and (\S+)$");
        private static readonly Regex enumLine = new Regex(@"^(.+?): (.+)$");

        public static void Save(DeclareModel model, String fileName)
        {
            var lines = model.Activities.Select(i => "activity " + i.Name).ToList();
            foreach (var data in model.Data.Values)
            {
                if (data is EnumData enumData)
                    lines.Add(String.Format("{0}: {1}", enumData.Name, String.Join(", ", enumData.Values)));
                if (data is IntegerData integerData)
                    lines.Add(String.Format(CultureInfo.InvariantCulture, "{0}: integer between {1} and {2}", integerData.Name, integerData.From, integerData.To));
                if (data is FloatData floatData)
                    lines.Add(String.Format(CultureInfo.InvariantCulture, "{0}: float between {1:R} and {2:R}", floatData.Name, floatData.From, floatData.To));
            }
            lines.AddRange(model.Activities
                .Where(i => i.Data.Any())
                .Select(i => String.Format("bind {0}: {1}", i.Name, String.Join(", ", i.Data.Select(j => j.Name)))));
            lines.AddRange(model.Constraints.Select(i => i.Code));
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Reads a model file and hands its activities, then its data attributes, then its bindings
        /// (activity, attribute), then its constraints to the callbacks.
        /// </summary>
        public static Error Load(String fileName, Func<String, Error> addActivity, Action<DataAttribute> addData, Action<String, String> bind, Action<ConstraintDefinition> addConstraint)
        {
            String[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (Exception ex)
            {
                return Error.Fail(ex.Message);
            }

            // (order of the statement's kind, line number, what to do)
            var steps = new List<Tuple<int, int, Func<Error>>>();
            for (int n = 0; n < lines.Length; n++)
            {
                if (String.IsNullOrWhiteSpace(lines[n])) continue;

                Tuple<int, Func<Error>> step;
                try
                {
                    step = Parse(lines[n], addActivity, addData, bind, addConstraint);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    step = null;
                }
                if (step == null)
                    return Error.Fail(String.Format("Line {0} is not of the format: {1}", n + 1, lines[n]));
                steps.Add(Tuple.Create(step.Item1, n + 1, step.Item2));
            }

            foreach (var step in steps.OrderBy(i => i.Item1))
            {
                Error result;
                try
                {
                    result = step.Item3();
                }
                catch (Exception ex)
                {
                    result = Error.Fail(ex.Message);
                }
                if (result.IsError)
                    return Error.Fail(String.Format("Line {0}: {1}", step.Item2, result.Message));
            }
            return Error.Success;
        }

        private static Tuple<int, Func<Error>> Parse(String line, Func<String, Error> addActivity, Action<DataAttribute> addData, Action<String, String> bind, Action<ConstraintDefinition> addConstraint)
        {
            Match m;
            if ((m = activityLine.Match(line)).Success)
            {
                var name = m.Groups[1].Value;
                return Tuple.Create<int, Func<Error>>(0, () => addActivity(name));
            }

            if ((m = bindLine.Match(line)).Success)
            {
                var activity = m.Groups[1].Value;
                var names = SplitList(m.Groups[2].Value);
                return Step(2, () => names.ForEach(i => bind(activity, i)));
            }

            if ((m = constraintLine.Match(line)).Success)
            {
                var constraint = new ConstraintDefinition { Name = m.Groups[1].Value, A = m.Groups[2].Value, funcA = m.Groups[4].Value };
                if (m.Groups[3].Success)
                {
                    int n;
                    constraint.HasNumericParam = int.TryParse(m.Groups[3].Value, NumberStyles.None, CultureInfo.InvariantCulture, out n);
                    constraint.N = n;
                    if (!constraint.HasNumericParam)
                    {
                        var functions = constraint.funcA.Split(new[] { " |" }, 2, StringSplitOptions.None);
                        if (functions.Length != 2) return null;
                        constraint.B = m.Groups[3].Value;
                        constraint.funcA = functions[0];
                        constraint.funcB = functions[1];
                    }
                }
                return Step(3, () => addConstraint(constraint));
            }

            DataAttribute data = null;
            if ((m = numericLine.Match(line)).Success)
            {
                String name = m.Groups[1].Value, from = m.Groups[3].Value, to = m.Groups[4].Value;
                if (m.Groups[2].Value == "integer")
                    data = new IntegerData { Name = name, Type = "integer", From = int.Parse(from, CultureInfo.InvariantCulture), To = int.Parse(to, CultureInfo.InvariantCulture) };
                else
                    data = new FloatData { Name = name, Type = "float", From = double.Parse(from, CultureInfo.InvariantCulture), To = double.Parse(to, CultureInfo.InvariantCulture) };
            }
            else if ((m = enumLine.Match(line)).Success)
            {
                data = new EnumData { Name = m.Groups[1].Value, Values = SplitList(m.Groups[2].Value) };
            }
            return data == null ? null : Step(1, () => addData(data));
        }

        private static Tuple<int, Func<Error>> Step(int order, Action action)
        {
            return Tuple.Create<int, Func<Error>>(order, () => { action(); return Error.Success; });
        }

        private static List<String> SplitList(String list)
        {
            return list.Split(new[] { ", " }, StringSplitOptions.None).ToList();
        }
    }
}
