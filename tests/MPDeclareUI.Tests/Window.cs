using System;
using System.Collections.Generic;
using System.Linq;
using MPDeclareUI;
using MPDeclareUI.Models;

namespace MPDeclareUI.Tests
{
    /// <summary>
    /// The joins that MainWindow makes between the model classes and Storage, without its controls.
    /// </summary>
    class Window
    {
        public DeclareModel Model { get; } = new DeclareModel();

        private static readonly List<ConstraintType> constraintTypes = new List<ConstraintType>
        {
            new ConstraintType("Init", "Init", "Activity {0} is always the first", false, false),
            new ConstraintType("Existence", "Existence", "Activity {0} should occur at least once", false, false),
            new ConstraintType("Existence", "Existence N", "Activity {0} should occur at least {1} times", true, false),
            new ConstraintType("Response", "Response", "Activity {0} should be followed by activity {1}", false, true),
        };

        public static readonly String[] ExampleLines =
        {
            "activity Apply for trip",
            "activity Book transport",
            "activity Pay",
            "Unused: x, y",
            "TransportType: Car, Plane, Train",
            "Price: integer between 0 and 1000",
            "Angle: float between 0.5 and 90",
            "bind Book transport: TransportType, Price",
            "bind Pay: TransportType, Angle",
            "Init[Apply for trip] |",
            "Existence[Book transport, 2] |A.Price > 10",
            "Response[Apply for trip, Book transport] | |B.TransportType is Car",
        };

        /// <summary>The model of ExampleLines, built as the window's buttons build it.</summary>
        public static Window Example()
        {
            var window = new Window();
            foreach (var name in new[] { "Apply for trip", "Book transport", "Pay" })
                window.AddActivity(name);
            var book = window.Model.Activities[1];
            var pay = window.Model.Activities[2];
            var unused = new EnumData { Name = "Unused" };
            unused.Values.AddRange(new[] { "x", "y" });
            var transport = new EnumData { Name = "TransportType" };
            transport.Values.AddRange(new[] { "Car", "Plane", "Train" });
            window.AddAndBind(book, unused);
            book.RemoveData("Unused");
            window.AddAndBind(book, transport);
            window.AddAndBind(book, new IntegerData { Name = "Price", Type = "integer", From = 0, To = 1000 });
            window.AddAndBind(pay, transport);
            window.AddAndBind(pay, new FloatData { Name = "Angle", Type = "float", From = 0.5, To = 90 });
            window.AddConstraint("Init", false, "Apply for trip", "", null, "", 0);
            window.AddConstraint("Existence", true, "Book transport", "A.Price > 10", null, "", 2);
            window.AddConstraint("Response", false, "Apply for trip", "", "Book transport", "B.TransportType is Car", 0);
            return window;
        }

        public Error Import(String fileName)
        {
            return Storage.Load(fileName,
                i => AddActivity(i),
                i => AddData(i),
                (i, j) => BindData(Model.Activities.First(x => x.Name == i), Model.Data[j]),
                i => AddConstraint(i.Name, i.HasNumericParam, i.A, i.funcA, i.B, i.funcB, i.N));
        }

        private Error AddActivity(String name)
        {
            if (Model.Activities.Any(i => i.Name == name)) return Error.Fail(String.Format("Activity {0} already exists", name));
            Model.Activities.Add(new Activity { Name = name });
            return Error.Success;
        }

        private void AddAndBind(Activity activity, DataAttribute data)
        {
            AddData(data);
            BindData(activity, data);
        }

        private void AddData(DataAttribute data)
        {
            Model.Data[data.Name] = data;
        }

        private void BindData(Activity activity, DataAttribute data)
        {
            activity.AddData(new AttributeWrapper(Model.Data, data.Name));
        }

        private void AddConstraint(String type, bool hasNumericParam, String a, String funcA, String b, String funcB, int n)
        {
            Model.Constraints.Add(new Constraint(
                constraintTypes.First(x => x.Name == type && x.HasNumericParam == hasNumericParam),
                Model.Activities.First(x => x.Name == a), funcA,
                Model.Activities.FirstOrDefault(x => x.Name == b), funcB, n));
        }
    }
}
