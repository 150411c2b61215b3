namespace WpfContainerPlan
{
	/// <summary>
    /// Defines level of zooming provided by control
	/// </summary>
	public enum ZoomLevel
    {

		/// <summary>
        /// Zoom level when user sees all the containers in the terminal at one
                           /// </summary>
        FullOverview = 1,

		/// <summary>
        /// Zoom level when user sees all the containers on one slice
                           /// </summary>
        Slice = 2,

		/// <summary>
        /// Zoom level when user sees containers on the slice, but one location on bigger scale
                           /// </summary>
        DetailedSlice
    }
}
