/*
 * Builds one inactive, transparent circle icon view model per entry of an irrigation model's
 * output activation periods, in order. The constructor fills the list once, and any later
 * PopulateIconList call replaces the whole list through the property setter.
 */
using System.Collections.Generic;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Resx;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Irrigation.SingleDayConfig
{
    public class OutputsConfigViewModel : BaseViewModel
    {
        private List<IconWidgetViewModel> _noSfIconList;
        public List<IconWidgetViewModel> NoSfIconList
        {
            get => _noSfIconList;
            set => SetProperty(ref _noSfIconList, value);
        }
        public OutputsConfigViewModel(IrrigationProgrammingData model)
        {
            PopulateIconList(model.OutputsActivationPeriod);
        }

        public void PopulateIconList(IEnumerable<int> outputs)
        {
            List<IconWidgetViewModel> iconList = new List<IconWidgetViewModel>();
            // Titles are numbered from 1 in enumeration order, so three outputs get the
            // IrrigationOutput resource text followed by 1, 2 and 3.
            int counter = 1;
            foreach (var output in outputs)
            {
                IconWidgetViewModel irrigationOutput = new IconWidgetViewModel
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SC_irriga",
                    Title = AppResources.IrrigationOutput + counter,
                    IsTrasparent = true
                };
                var time = output.ToHMins();

                counter++;

                iconList.Add(irrigationOutput);
            }

            // An empty sequence still assigns an empty list, which clears any earlier icons.
            NoSfIconList = iconList;
        }
    }
}
