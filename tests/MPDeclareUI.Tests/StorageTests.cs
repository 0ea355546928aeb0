using System;
using System.IO;
using System.Linq;
using MPDeclareUI;
using MPDeclareUI.Models;
using Xunit;

namespace MPDeclareUI.Tests
{
    public class StorageTests : IDisposable
    {
        private readonly String folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public StorageTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExportWritesEveryStatementOfTheModel()
        {
            var file = Path.Combine(folder, "model.decl");

            Storage.Save(Window.Example().Model, file);

            Assert.Equal(Window.ExampleLines, File.ReadAllLines(file));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(7)]
        public void ImportGivesBackTheExportedModelWhateverTheOrderOfTheLines(int bindingsFirst)
        {
            var file = Path.Combine(folder, "model.decl");
            File.WriteAllLines(file, Window.ExampleLines.Skip(bindingsFirst).Concat(Window.ExampleLines.Take(bindingsFirst)));
            var window = new Window();

            var result = window.Import(file);

            Assert.True(result.IsSuccess, result.Message);
            var expected = Window.Example().Model;
            var model = window.Model;
            Assert.Equal(expected.Activities.Select(i => i.Name), model.Activities.Select(i => i.Name));
            Assert.Equal(expected.Data, model.Data);
            Assert.Equal(new[] { "integer", "float" }, model.Data.Values.OfType<NumericData>().Select(i => i.Type));
            Assert.Equal(expected.Activities.Select(i => String.Join(",", i.Data.Select(j => j.Name))),
                model.Activities.Select(i => String.Join(",", i.Data.Select(j => j.Name))));
            Assert.Equal(expected.Constraints.Select(i => i.Code), model.Constraints.Select(i => i.Code));
        }

        [Theory]
        [InlineData("activity A\nPrice: integer between 1 and ten\n", "Line 2 is not of the format: Price: integer between 1 and ten")]
        [InlineData("activity A\nResponse[A, B] |A.Price > 1\n", "Line 2 is not of the format: Response[A, B] |A.Price > 1")]
        [InlineData("activity A\nJust words\n", "Line 2 is not of the format: Just words")]
        [InlineData("activity A\nInit[B] |\n", "Line 2: ")]
        [InlineData("activity A\nbind A: Price\n", "Line 2: ")]
        [InlineData("activity A\nactivity A\n", "Line 2: Activity A already exists")]
        public void ImportFailsOnWhatItCannotRead(String text, String message)
        {
            var file = Path.Combine(folder, "bad.decl");
            File.WriteAllText(file, text);

            var result = new Window().Import(file);

            Assert.True(result.IsError);
            Assert.StartsWith(message, result.Message);
        }

        [Fact]
        public void ImportOfAMissingFileFails()
        {
            Assert.True(new Window().Import(Path.Combine(folder, "none.decl")).IsError);
        }
    }
}
