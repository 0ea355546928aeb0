using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MPDeclareUI;
using Xunit;

namespace MPDeclareUI.Tests
{
    /// <summary>
    /// Runs Integration against the generator stand-in that the build puts beside the tests.
    /// </summary>
    public class IntegrationTests : IDisposable
    {
        private readonly String folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public IntegrationTests()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CheckFunctionPassesTheGeneratorsVerdict()
        {
            Assert.True(Integration.CheckFunction("not (A.TransportType is Car and B.Price > 100)").IsSuccess);

            var result = Integration.CheckFunction("A.Price > ten");

            Assert.True(result.IsError);
            Assert.Equal("Expected a number at column 11, found 'ten'", result.Message);
        }

        [Fact]
        public void GenerateWritesALogOfTheModel()
        {
            var window = Window.Example();
            window.Model.Activities[0].Name = "Apply_for_trip";
            var model = Path.Combine(folder, "im tmp");
            var log = Path.Combine(folder, "my log.xes");
            Storage.Save(window.Model, model);

            Integration.CreateAlloyLog(2, 4, 6, model, log, true, true, true, 1, 2, 3, true);

            XNamespace xes = "http://www.xes-standard.org/";
            var traces = XDocument.Load(log).Root.Elements(xes + "trace").ToList();
            Assert.Equal(6, traces.Count);
            Assert.Equal(new[] { 2, 3, 4, 2, 3, 4 }, traces.Select(i => i.Elements(xes + "event").Count()));
            var events = traces.SelectMany(i => i.Elements(xes + "event")).ToList();
            foreach (var e in events)
            {
                var values = e.Elements().ToDictionary(i => i.Attribute("key").Value, i => i.Attribute("value").Value);
                var name = values["concept:name"];
                Assert.Contains(name, new[] { "Apply for trip", "Book transport", "Pay" });
                Assert.Equal(name == "Apply for trip" ? 1 : 3, values.Count);
                if (name != "Apply for trip")
                    Assert.Contains(values["TransportType"], new[] { "Car", "Plane", "Train" });
                if (name == "Book transport")
                    Assert.InRange(int.Parse(values["Price"]), 0, 1000);
                if (name == "Pay")
                    Assert.InRange(double.Parse(values["Angle"], System.Globalization.CultureInfo.InvariantCulture), 0.5, 90);
            }
        }

        [Fact]
        public void GenerateThrowsWithTheGeneratorsReason()
        {
            var model = Path.Combine(folder, "im.tmp");
            Storage.Save(Window.Example().Model, model);

            var error = Assert.Throws<InvalidOperationException>(() =>
                Integration.CreateAlloyLog(5, 4, 1, model, Path.Combine(folder, "log.xes"), false, false, false, 0, 0, 0, false));

            Assert.Equal("Min length 5 is above max length 4", error.Message);
        }
    }
}
