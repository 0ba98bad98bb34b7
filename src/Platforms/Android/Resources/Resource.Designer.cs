#pragma warning disable 1591

namespace TalleRex {
	
	
	/// <summary>
	/// Class containing all references to resources in the
	/// project. Generated at compile time.
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
		
		public Resource() {
		}
	}
}
#pragma warning restore 1591
