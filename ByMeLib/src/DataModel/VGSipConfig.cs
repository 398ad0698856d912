namespace ByMeLib.DataModel
{
    /// <summary>
    /// Has no primary key, so each added instance is a separate record.
    /// </summary>
    public class VGSipConfig: Realms.RealmObject
    {
        public VGSipConfig()
        {
            // Override constructor for [Preserve] attribute.
            // Xamarin.iOS will not preserve default constructors.
        }

        #region Properties
        public string Domain { get; set; }

        #endregion
    }
}
