using System.Collections.Generic;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow;
using Widgets.ByMeListWidget.ByMeRowWidget.AddNewRow;
using Xamarin.Forms;
using Xunit;
using Measures = ByMeLib.Constants.UIMeasure.ByMeList;

namespace MobileByMe.Tests.Widgets
{
    public class ListTemplateTests
    {
        public ListTemplateTests()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            // The spans a row's grid takes from the device's measures.
            Measures.TextsSpan = 2;
            Measures.BorderSpan = 5;
        }

        [Fact]
        public void EachRowKindGetsItsOwnRowAndUnmappedKindsThePlainOne()
        {
            var selector = new ByMeListTemplateSelector();

            Assert.IsType<SceneryRow>(selector.SelectTemplate(new SceneryRowModel(), null).CreateContent());
            Assert.IsType<AddNewRow>(selector.SelectTemplate(new AddNewRowModel(), null).CreateContent());
            // A kind the switch does not map, and a missing item, fall back to the plain row.
            Assert.IsType<Row>(selector.SelectTemplate(new RowModel(RowCategory.LOADS_LIMITATION_ROW), null).CreateContent());
            Assert.IsType<Row>(selector.SelectTemplate(null, null).CreateContent());
            // The same template comes back for every item of a kind, as recycling lists need.
            Assert.Same(selector.SelectTemplate(new SceneryRowModel(), null), selector.SelectTemplate(new SceneryRowModel(), null));
        }

        [Fact]
        public void SceneryRowTapNamesTheSceneryToTheList()
        {
            var list = new ByMeList();
            ByMeRowIconTapped tapped = null;
            list.IconTapped += (s, e) => tapped = e;
            var row = new TappableSceneryRow { BindingContext = new SceneryRowModel { IdSf = 42 }, Parent = list };

            row.TapEdit();

            var e = Assert.IsType<SceneryRowIconTapped>(tapped);
            Assert.Equal(RowButton.SecondRightButton, e.Id);
            Assert.Equal(42, e.IdSf);
        }

        [Fact]
        public void RowShowsItsModelsTextsAsTheyChange()
        {
            var model = new SceneryRowModel { MainTextFormattedString = new List<(string, Color)> { ("Night", Color.White) } };
            var row = new SceneryRow { BindingContext = model };
            var view = row.FastCellReusableRowView;
            Assert.Equal("Night", view.MainFormattedString.ToString());

            // A list that edits a row sets its texts anew, on the main thread where bindings apply.
            Device.InvokeOnMainThreadAsync(() =>
            {
                model.MainText = new List<(string, Color)> { ("Late", Color.White), (" night", Color.Yellow) };
                model.DescriptionHtml = "<b>Living room</b>";
            }).Wait();
            Assert.Equal("Late night", view.MainFormattedString.ToString());
            Assert.True(view.DescriptionTextHtml.IsVisible);
            Assert.False(view.DescriptionText.IsVisible);
        }

        class TappableSceneryRow : SceneryRow
        {
            public void TapEdit() => SecondRightButton_Clicked(this, null);
        }
    }
}
