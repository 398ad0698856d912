/*
 * Sets font sizes and absolute-layout positions for the climate zone page's controls in three
 * device variants: small tablet, big tablet and mobile. Each Setup method first assigns font
 * sizes. It then passes each control, the page's _width and _height, and four fractional values to
 * Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage. Most of those calls are guarded by the
 * control's IsVisible, so visibility must already be decided, and _width and _height filled in,
 * before a Setup method runs. A branch on _isMitsubishi, _isLg or _isDaikin picks an arrangement
 * with room for the change-position button. Two click handlers forward to stored commands.
 */
using System.Windows.Input;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Widgets.Common;
using static ByMeLib.Constants;
using ByMeLib.Helper;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage : ByMeContentPage
    {
        /// <summary>
        /// Tablet arrangement for the smaller tablet size. It shares its control set and font tiers
        /// with SetupBigTabletLayout, and only the fractions differ, so a control added to one
        /// tablet method usually needs a matching call in the other.
        /// </summary>
        private void SetupSmallTabletLayout()
        {
            // Fonts use three tiers. Big is used for the title, the mode, duration and temperature
            // values, and the error label. Medium is used for the button captions and the fan
            // speed. Micro is used for the small captions above mode, duration and temperature.
            // These assignments do not check visibility, so hidden labels are resized too.
            _titleLabel.FontSize = UIMeasure.BigFontSize_Default;
            _modeLabel.FontSize = UIMeasure.BigFontSize_Default;
            _durationLabel.FontSize = UIMeasure.BigFontSize_Default;
            _temperatureLabel.FontSize = UIMeasure.BigFontSize_Default;
            _editButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _changePositionButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _onOffButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _fanSpeedLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _modeTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _durationTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _temperatureTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _errorLabel.FontSize = UIMeasure.BigFontSize_Default;

            // Only visible controls are moved. A hidden control keeps whatever bounds it had
            // before, so if it becomes visible later, a Setup method has to run again to place it.
            if (_workingModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_workingModeButton, _width, _height, 0.666, 0.027, 0.048, 0.048);

            if (_durationTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationTitleLabel, _width, _height, 0.41, 0.188, 0.188, 0.037);
            // The duration value passes -1 and an extra true argument where its caption above
            // passes a fixed 0.188. The temperature value, the error label and the title use the
            // same -1/true pattern in every layout.
            if (_durationLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationLabel, _width, _height, 0.41, 0.225, -1, 0.188, true);

            // In this branch the edit and change-position buttons are placed side by side.
            // Change-position takes the column at 0.641 and edit moves left to 0.466. In the else
            // branch, edit alone takes 0.641. Each caption sits below its button (0.281 against
            // 0.15) and starts a little to the left of it, for example 0.598 for the button at
            // 0.641.
            if (_isMitsubishi || _isLg || _isDaikin)
            {
                if (_changePositionButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButtonLabel, _width, _height, 0.598, 0.281, 0.165, 0.084);
                if (_changePositionButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButton, _width, _height, 0.641, 0.15, 0.07, 0.117);

                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.42, 0.281, 0.165, 0.084);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.466, 0.15, 0.07, 0.117);

                if (_fanSpeedSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedSlider, _width, _height, 0.14, 0.679, 0.527, 0.084);
                if (_fanSpeedLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedLabel, _width, _height, 0.32, 0.796, 0.165, 0.084);

                // The temperature slider and plus button start further left in this branch (0.14
                // and 0.62) than in the else branch (0.236 and 0.816). The minus button is set
                // after the branch at 0.113 for both cases, so only the right-hand end moves.
                if (_temperatureSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureSlider, _width, _height, 0.14, 0.421, 0.527, 0.084);
                if (_plusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusButton, _width, _height, 0.62, 0.404, 0.07, 0.117);

                // _outStatusButton is placed without a visibility check. Its spot differs by
                // branch: 0.86, 0.022 here, against 0.834, 0.045 in the else branch.
                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_outStatusButton, _width, _height, 0.86, 0.022, 0.024, 0.057);
            }
            else
            {
                // Without the change-position button, edit and its caption take the column that
                // change-position uses in the branch above (0.598 and 0.641).
                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.598, 0.281, 0.165, 0.084);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.641, 0.15, 0.07, 0.117);

                if (_fanSpeedSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedSlider, _width, _height, 0.14, 0.679, 0.527, 0.084);
                if (_fanSpeedLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedLabel, _width, _height, 0.335, 0.796, 0.165, 0.084);

                if (_temperatureSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureSlider, _width, _height, 0.236, 0.421, 0.527, 0.084);
                if (_plusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusButton, _width, _height, 0.816, 0.404, 0.07, 0.117);

                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_outStatusButton, _width, _height, 0.834, 0.045, 0.031, 0.057);
            }

            if (_minusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusButton, _width, _height, 0.113, 0.404, 0.07, 0.117);

            // _autoFanButton stays at 0.816 in both branches. In the else branch this matches the
            // temperature plus button's first value, so the two line up in one column. The fan
            // plus button stays at 0.62 in both branches.
            if (_autoFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_autoFanButton, _width, _height, 0.816, 0.663, 0.07, 0.117);
            if (_minusFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusFanButton, _width, _height, 0.113, 0.663, 0.07, 0.117);
            if (_plusFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusFanButton, _width, _height, 0.62, 0.663, 0.07, 0.117);

            if (_temperatureTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureTitleLabel, _width, _height, 0.063, 0.676, 0.188, 0.037);
            if (_temperatureLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureLabel, _width, _height, 0.063, 0.710, -1, 0.266, true);

            // From here on the error, title, mode, on/off, over-mode and mid-season controls are
            // positioned regardless of IsVisible. _titleLabel passes -1 for both trailing size
            // values, together with two true flags.
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_errorLabel, _width, _height, 0.9, 0.019, -1, 0.060, true);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_titleLabel, _width, _height, 0.15, 0.045, -1, -1, true, true);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeLabel, _width, _height, 0.060, 0.225, 0.30, 0.057);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeTitleLabel, _width, _height, 0.060, 0.188, 0.188, 0.037);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButtonLabel, _width, _height, 0.77, 0.281, 0.165, 0.084);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_overModeButton, _width, _height, 0.782, 0.045, 0.031, 0.057);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButton, _width, _height, 0.816, 0.148, 0.070, 0.117);

            // In the else branch, the mid-season button at 0.73, the over-mode button at 0.782 and
            // the out-status button at 0.834 sit 0.052 apart on the row at 0.045. In the vendor
            // branch, the out-status button moves to 0.86, 0.022 instead.
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_midSeasonModeButton, _width, _height, 0.73, 0.045, 0.031, 0.057);
        }

        /// <summary>
        /// Uses the same controls and font tiers as the small tablet layout, with tighter
        /// fractions. The temperature and fan sliders use 0.439 instead of 0.527 for their third
        /// value, and most first values are smaller.
        /// </summary>
        private void SetupBigTabletLayout()
        {
            _titleLabel.FontSize = UIMeasure.BigFontSize_Default;
            _modeLabel.FontSize = UIMeasure.BigFontSize_Default;
            _durationLabel.FontSize = UIMeasure.BigFontSize_Default;
            _temperatureLabel.FontSize = UIMeasure.BigFontSize_Default;
            _editButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _changePositionButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _onOffButtonLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _fanSpeedLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _modeTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _durationTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _temperatureTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _errorLabel.FontSize = UIMeasure.BigFontSize_Default;

            // The working mode button here uses 0.604 and 0.039 by 0.045, compared with 0.666 and
            // 0.048 by 0.048 on the small tablet.
            if (_workingModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_workingModeButton, _width, _height, 0.604, 0.027, 0.039, 0.045);

            if (_durationTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationTitleLabel, _width, _height, 0.391, 0.188, 0.188, 0.037);
            if (_durationLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationLabel, _width, _height, 0.391, 0.233, -1, 0.188, true);

            // As on the small tablet, edit (0.418) sits left of change-position (0.566) in this
            // branch. Unlike the small tablet, _outStatusButton is set after the branch at one
            // spot for both cases.
            if (_isMitsubishi || _isLg || _isDaikin)
            {
                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.370, 0.281, 0.165, 0.084);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.418, 0.150, 0.07, 0.117);

                if (_changePositionButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButtonLabel, _width, _height, 0.521, 0.281, 0.165, 0.084);
                if (_changePositionButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButton, _width, _height, 0.566, 0.15, 0.07, 0.117);

                if (_fanSpeedSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedSlider, _width, _height, 0.16, 0.679, 0.439, 0.084);
                if (_fanSpeedLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedLabel, _width, _height, 0.296, 0.796, 0.165, 0.084);

                if (_temperatureSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureSlider, _width, _height, 0.16, 0.421, 0.439, 0.084);
                if (_plusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusButton, _width, _height, 0.566, 0.404, 0.07, 0.117);
            }
            else
            {
                // Without the change-position button, edit moves to 0.568, within 0.002 of where
                // change-position sits in the branch above (0.566).
                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.52, 0.281, 0.165, 0.084);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.568, 0.15, 0.07, 0.117);

                if (_fanSpeedSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedSlider, _width, _height, 0.16, 0.679, 0.439, 0.084);
                if (_fanSpeedLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedLabel, _width, _height, 0.296, 0.796, 0.165, 0.084);

                // The temperature slider starts at 0.223 here and at 0.16 in the vendor branch.
                // The plus button follows it, at 0.714 against 0.566. The fan slider keeps 0.16 in
                // both branches.
                if (_temperatureSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureSlider, _width, _height, 0.223, 0.421, 0.439, 0.084);
                if (_plusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusButton, _width, _height, 0.714, 0.404, 0.07, 0.117);
            }

            if (_minusButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusButton, _width, _height, 0.12, 0.404, 0.07, 0.117);

            if (_autoFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_autoFanButton, _width, _height, 0.714, 0.663, 0.07, 0.117);
            if (_minusFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusFanButton, _width, _height, 0.12, 0.663, 0.07, 0.117);
            if (_plusFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusFanButton, _width, _height, 0.566, 0.663, 0.07, 0.117);

            // The temperature caption and value sit lower here (0.76 and 0.794) than on the small
            // tablet (0.676 and 0.710). Their first value, 0.074, matches neither slider start.
            if (_temperatureTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureTitleLabel, _width, _height, 0.074, 0.76, 0.188, 0.037);
            if (_temperatureLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureLabel, _width, _height, 0.074, 0.794, -1, 0.266, true);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_errorLabel, _width, _height, 0.808, 0.02, -1, 0.060, true);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_titleLabel, _width, _height, 0.022, 0.042, -1, -1, true, true);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeLabel, _width, _height, 0.07, 0.233, 0.295, 0.058);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeTitleLabel, _width, _height, 0.07, 0.188, 0.188, 0.037);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButtonLabel, _width, _height, 0.657, 0.281, 0.165, 0.084);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_overModeButton, _width, _height, 0.691, 0.022, 0.031, 0.057);
            // In this layout the status row at 0.022 reads mid-season at 0.606, over-mode at 0.691
            // and out-status at 0.776, each 0.085 apart.
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_outStatusButton, _width, _height, 0.776, 0.022, 0.024, 0.057);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButton, _width, _height, 0.705, 0.148, 0.07, 0.117);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_midSeasonModeButton, _width, _height, 0.606, 0.022, 0.031, 0.057);
        }

        /// <summary>
        /// Phone arrangement. It uses smaller fonts and hides _titleLabel and _layoutLine. It
        /// positions the separate Portrait plus and minus buttons rather than _plusButton,
        /// _minusButton, _plusFanButton and _minusFanButton, which are not moved here. Neither
        /// tablet method sets _titleLabel or _layoutLine back to visible.
        /// </summary>
        private void SetupMobileLayout()
        {
            // The mobile layout drops a tier from the tablet fonts. The temperature and error use
            // Medium instead of Big, and the button captions use Small instead of Medium.
            // _titleLabel gets no size because it is hidden below.
            _modeLabel.FontSize = UIMeasure.BigFontSize_Default;
            _durationLabel.FontSize = UIMeasure.BigFontSize_Default;
            _temperatureLabel.FontSize = UIMeasure.MediumFontSize_Default;
            _editButtonLabel.FontSize = UIMeasure.SmallFontSize_Default;
            _changePositionButtonLabel.FontSize = UIMeasure.SmallFontSize_Default;
            _onOffButtonLabel.FontSize = UIMeasure.SmallFontSize_Default;
            _fanSpeedLabel.FontSize = UIMeasure.SmallFontSize_Default;
            _modeTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _durationTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _temperatureTitleLabel.FontSize = UIMeasure.MicroFontSize_Default;
            _errorLabel.FontSize = UIMeasure.MediumFontSize_Default;

            // Only the mobile layout recolors these three captions. The tablet methods leave
            // TextColor as it is.
            _modeTitleLabel.TextColor = UIHelper.TextLightGray;
            _durationTitleLabel.TextColor = UIHelper.TextLightGray;
            _temperatureTitleLabel.TextColor = UIHelper.TextLightGray;

            _titleLabel.IsVisible = false;

            _layoutLine.IsVisible = false;

            // The working mode button is 0.7 wide here and starts at 0.081 on row 0.266. The
            // over-mode, out-status and mid-season buttons are also placed on that row.
            if (_workingModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_workingModeButton, _width, _height, 0.081, 0.266, 0.7, 0.039);

            if (_durationTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationTitleLabel, _width, _height, 0.069, 0.325, 0.278, 0.025);
            if (_durationLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_durationLabel, _width, _height, 0.069, 0.370, -1, 0.038, true);

            // The vendor branch changes both the status-button order on row 0.266 and the edit
            // button's column. The on/off button and its caption are placed after the branch, so
            // they do not depend on it.
            if (_isMitsubishi || _isLg || _isDaikin)
            {
                // The three status buttons share row 0.266 with size 0.070 by 0.043. In this
                // branch the order is over-mode 0.081, out-status 0.2, mid-season 0.319. In the
                // else branch it is out-status 0.069, over-mode 0.224, mid-season 0.45.
                if (_overModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_overModeButton, _width, _height, 0.081, 0.266, 0.070, 0.043);

                // Edit sits at 0.462 and change-position at 0.739 in this branch. Without
                // change-position, edit takes 0.739, the same column used by the on/off and auto
                // fan buttons.
                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.376, 0.419, 0.306, 0.05);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.462, 0.339, 0.133, 0.075);

                if (_changePositionButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButtonLabel, _width, _height, 0.653, 0.419, 0.306, 0.05);
                if (_changePositionButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_changePositionButton, _width, _height, 0.739, 0.339, 0.133, 0.075);

                if (_midSeasonModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_midSeasonModeButton, _width, _height, 0.319, 0.266, 0.070, 0.043);
                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_outStatusButton, _width, _height, 0.2, 0.266, 0.070, 0.043);
            }
            else
            {
                if (_overModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_overModeButton, _width, _height, 0.224, 0.266, 0.07, 0.043);

                if (_editButtonLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButtonLabel, _width, _height, 0.653, 0.419, 0.306, 0.05);
                if (_editButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_editButton, _width, _height, 0.739, 0.339, 0.133, 0.075);

                if (_midSeasonModeButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_midSeasonModeButton, _width, _height, 0.45, 0.266, 0.070, 0.043);
                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_outStatusButton, _width, _height, 0.069, 0.266, 0.070, 0.043);
            }

            if (_fanSpeedLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedLabel, _width, _height, 0.347, 0.767, 0.306, 0.05);
            // The portrait minus buttons sit at 0 and the plus buttons at 0.9, each 0.100 wide.
            // This brackets the sliders that start at 0.15.
            if (_minusFanButtonPortrait.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusFanButtonPortrait, _width, _height, 0, 0.685, 0.100, 0.075);
            if (_plusFanButtonPortrait.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusFanButtonPortrait, _width, _height, 0.9, 0.685, 0.100, 0.075);

            // The temperature buttons at 0.5 and the fan buttons at 0.685 sit level with their
            // sliders at 0.510 and 0.69. The fan speed caption at 0.767 goes below them.
            if (_minusButtonPortrait.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_minusButtonPortrait, _width, _height, 0, 0.5, 0.100, 0.075);
            if (_plusButtonPortrait.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_plusButtonPortrait, _width, _height, 0.9, 0.5, 0.100, 0.075);

            if (_autoFanButton.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_autoFanButton, _width, _height, 0.739, 0.850, 0.133, 0.075);

            if (_temperatureSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureSlider, _width, _height, 0.15, 0.510, 0.7, 0.06);
            if (_fanSpeedSlider.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_fanSpeedSlider, _width, _height, 0.15, 0.69, 0.7, 0.06);

            if (_temperatureTitleLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureTitleLabel, _width, _height, 0.069, 0.320, -1, 0.025, true);
            if (_temperatureLabel.IsVisible) Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_temperatureLabel, _width, _height, 0.069, 0.363, -1, 0.105, true);

            // Unlike the tablet layouts, the error label gets a fixed 0.120 and no trailing flag.
            // It sits in the status row at 0.272, between the status buttons.
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_errorLabel, _width, _height, 0.31, 0.272, 0.120, 0.043);

            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeLabel, _width, _height, 0.069, 0.2, 0.63, 0.047);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_modeTitleLabel, _width, _height, 0.069, 0.17, 0.3, 0.025);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButton, _width, _height, 0.739, 0.183, 0.133, 0.075);
            Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_onOffButtonLabel, _width, _height, 0.653, 0.263, 0.306, 0.05);
        }

        /// <summary>
        /// Both handlers call their stored command with a null parameter. The null-conditional call
        /// means a click does nothing when no command has been assigned.
        /// </summary>
        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        /// <summary>
        /// Works like the close handler, but uses _acceptCommand. The click event arguments are
        /// ignored.
        /// </summary>
        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand?.Execute(null);
        }
    }
}
