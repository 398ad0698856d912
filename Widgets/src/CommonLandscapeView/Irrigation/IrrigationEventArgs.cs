using System;
using ByMeLib.DataModel;

namespace Widgets.CommonLandscapeView.Irrigation {
    /// <summary>
    /// Irrigation event arguments.
    /// </summary>
    public class IrrigationEventArgs : EventArgs {
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public IrrigationProgrammingData Model { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="IrrigationEventArgs"/> class.
        /// </summary>
        public IrrigationEventArgs() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="IrrigationEventArgs"/> class.
        /// </summary>
        /// <param name="model">Model.</param>
        public IrrigationEventArgs(IrrigationProgrammingData model) {
            // Model may be null when the parameterless constructor is used.
            this.Model = model;
        }
    }
}
