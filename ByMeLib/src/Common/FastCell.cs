using Xamarin.Forms;

namespace ByMeLib.Common
{
    /// <summary>
    /// ViewCell whose views are built once: PrepareCell runs InitializeCell a single time, after which
    /// the cell is only given other items through its BindingContext. A renderer can so keep a built
    /// cell and reuse its platform view for the next item.
    /// </summary>
    public abstract class FastCell : ViewCell
    {
        public bool IsInitialized { get; private set; }

        public void PrepareCell()
        {
            if (IsInitialized)
                return;
            InitializeCell();
            IsInitialized = true;
        }

        /// <summary>Builds the cell's views and bindings.</summary>
        protected abstract void InitializeCell();
    }
}
