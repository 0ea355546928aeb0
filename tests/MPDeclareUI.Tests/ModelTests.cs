using System;
using System.Linq;
using MPDeclareUI.Models;
using Xunit;

namespace MPDeclareUI.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ConstraintTextAndDescriptionFollowItsType()
        {
            var constraints = Window.Example().Model.Constraints;

            Assert.Equal(new[] { "Init[Apply for trip] |", "Existence[Book transport, 2] |A.Price > 10", "Response[Apply for trip, Book transport] | |B.TransportType is Car" },
                constraints.Select(i => i.Code));
            Assert.Equal(new[] { "Activity Apply for trip is always the first", "Activity Book transport should occur at least 2 times", "Activity Apply for trip should be followed by activity Book transport" },
                constraints.Select(i => i.Description));
        }

        [Fact]
        public void DataAreEqualByNameKindAndValues()
        {
            var transport = new EnumData { Name = "TransportType" };
            transport.Values.AddRange(new[] { "Car", "Train" });
            var reordered = new EnumData { Name = "TransportType" };
            reordered.Values.AddRange(new[] { "Train", "Car" });
            var other = new EnumData { Name = "TransportType" };
            other.Values.AddRange(new[] { "Car", "Plane" });

            Assert.Equal(transport, reordered);
            Assert.NotEqual(transport, other);
            Assert.Equal(new IntegerData { Name = "Price", From = 0, To = 10 }, new IntegerData { Name = "Price", From = 0, To = 10 });
            Assert.NotEqual(new IntegerData { Name = "Price", From = 0, To = 10 }, new IntegerData { Name = "Price", From = 0, To = 11 });
            Assert.NotEqual<DataAttribute>(new IntegerData { Name = "Price", From = 0, To = 10 }, new FloatData { Name = "Price", From = 0, To = 10 });
        }

        [Fact]
        public void AnAttributeCountsTheActivitiesThatBindIt()
        {
            var model = Window.Example().Model;

            Assert.Equal(new[] { 0, 2, 1, 1 }, model.Data.Values.Select(i => i.RefCount));

            model.Activities[2].AddData(new AttributeWrapper(model.Data, "TransportType"));
            Assert.Equal(2, model.Data["TransportType"].RefCount);

            model.Activities[2].RemoveData("TransportType");

            Assert.Equal(1, model.Data["TransportType"].RefCount);
            Assert.False(model.Activities[2].ContainsData("TransportType"));
        }
    }
}
