#pragma warning disable 1591

namespace Presentation {
	
	
	/// <summary>
	/// Class containing all the designer created code-behind static identifiers to reference the matching xml resource file.
	/// </summary>
	public partial class Resource {

		public partial class Style
		{
			
			/// <summary>
			/// Runs once before any member of Style is first used, so resource ids are refreshed
			/// before they are read.
			/// </summary>
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Only static identifiers live here, so the class is never instantiated.
			/// </summary>
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
